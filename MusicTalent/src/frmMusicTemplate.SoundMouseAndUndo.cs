/*
 * Handles mouse and keyboard work on the note controls of a score panel (panel1) and records undo
 * snapshots for it. A note being placed is held in the shared field userControl1x; when it is
 * released outside cursor mode, userControl11_MouseUp02 snaps it to a line, builds its Name and
 * Tag, adds it to panel1 and to the page's list box, sounds it, and records an undo step. In
 * cursor mode, MouseDown hit-tests the click and updates the selection through Op_MouseDown and
 * Op_MouseDown2, MouseMove drags the selection or (with Ctrl) resizes one note, and MouseUp
 * records what changed. State is shared through static fields on MusicTalent such as
 * p_is_mouse_down, p_is_in_cursor_mode, p_selected_ctl_names and the undo arrays. Each undo step
 * is built in two calls: SetUndoControls first stores the "old" snapshot in the next slot, then
 * SetUndoAddings or SetUndoChanges fills the "new" tags of that same slot and marks it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MyControls;

namespace MusicTalent
{
    public partial class frmMusicTemplate : Form
    {
        #region frmMusicTemplate

        //添加了到group表就得执行此函数，
        public void userControl11_MouseUp02()
        {
            // x and y start as the dropped note's current panel Left/Top. They are later turned
            // into a centre x with scroll added and a line-snapped y.
            int x = userControl1x.Left;
            int y = userControl1x.Top;
            //鼠标左键在panel1放开
            MusicTalent.p_is_in_cursor_mode = true;//do to need set cursor mode;
            // A drop is refused only when another control sits at exactly the same Left and Top.
            // The name test keeps the note from matching itself if it is already in the panel;
            // overlaps at other offsets are still accepted.
            bool is_place_valid = true;
            foreach (System.Windows.Forms.Control ctl in panel1.Controls)
            {

                if (x == ctl.Left && y == ctl.Top && ctl.Name != userControl1x.Name)
                {
                    is_place_valid = false;
                    break;
                }
            }
            if (is_place_valid)
            {
                // x is moved to the note's centre for the line lookup and the Name. width2 is
                // taken off again when the Tag is built, so the Tag stores the left edge.
                int width2 = userControl1x.Width / 2;
                int symbol_top = userControl1x.Sound_symbol_top;

                x += width2;

                // The lookup returns a comma string. Column 1 is the page sequence and column 2
                // the snapped top y; the negative offset of symbol top plus 4 makes it search
                // upward from the drop point.
                int page_seqn;
                string s, GroupID;
                int i;
                double change_to_key_value;
                //y值以下，
                GroupID = MyGetPosYInfoAfterMultiPage(y, -symbol_top - 4, false);//向上找
                //接受转返回的行与组
                page_seqn = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(GroupID, 1, ","));
                //得到的组与行GroupNoAndLineNo;               
                y = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(GroupID, 2, ","));

                //增加panel左滚动条量
                x += panel1.HorizontalScroll.Value;
                // Only Top is snapped. Left stays where the note was dropped, while the
                // scroll-adjusted x goes into the Name and the Tag.
                userControl1x.Top = y;
                // Clamps the centre x to the sum of the three left margins. For example, with
                // margins 30, 10 and 5, any x below 45 becomes 45.
                if (x < MusicTalent.p_margin_left + MusicTalent.p_ext_margin_left2 + MusicTalent.p_ext_margin_left1)
                {
                    x = MusicTalent.p_margin_left + MusicTalent.p_ext_margin_left2 + MusicTalent.p_ext_margin_left1;
                }
                // The page number is padded to two digits (3 becomes "03") for the Tag. The same
                // string, parsed back, indexes p_ListBoxS.
                s = Convert.ToString(page_seqn);
                s = s.PadLeft(2, '0');
                // The Name joins "SOUND:", the symbol, a timestamp and the centre x. Other code
                // relies on this to find the control in panel1.Controls.
                userControl1x.Name = "SOUND:" + userControl1x.MusicSymbol + "_" + MusicTalent.GetYYMMDD_HHMMSSMS() + "_" + x.ToString();

                // Length in quarter units: 1 plus 0.5 per dot level, then times 4 divided by
                // DevidedBy. For one dot and DevidedBy 8 this gives 1.5 * 4 / 8 = 0.75.
                change_to_key_value = 1.0;
                for (i = 1; i <= userControl1x.AttachingPoint; i++)
                {
                    change_to_key_value = change_to_key_value + Math.Pow(0.5, i);

                }
                change_to_key_value = change_to_key_value * 4.0 / userControl1x.DevidedBy;
                // Tag layout is page, fixed-width left, fixed-width top, 3-digit width, length.
                // Column 0 (the page) is what Op_MouseDown2 and the track-number code read back.
                userControl1x.Tag = s + "," + MusicTalent.GetFixedNumeric(x - width2, MusicTalent.p_xy_fixed_len) + ","
                    + MusicTalent.GetFixedNumeric(y, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(userControl1x.Width, 3) + "," + change_to_key_value;

                // Clears the selection box and resets the note to the default colours before it
                // joins the panel.
                userControl1x.DisplayBox = 0;
                userControl1x.ForeColor_LeftDecorate = MusicTalent.p_def1_cForeColor_LeftDecorate;
                userControl1x.ForeColor_RightDecorate = MusicTalent.p_def1_cForeColor_RightDecorate;
                userControl1x.ForeColor_Symbol = MusicTalent.p_def1_cForeColor_Symbol;
                userControl1x.ForeColor_UnderScore = MusicTalent.p_def1_cForeColor_UnderScore;
                userControl1x.ForeColor_Word = MusicTalent.p_def1_cForeColor_Word;
                userControl1x.Enabled = true;//由测试softSings.cs而启用
                panel1.Controls.Add(userControl1x);
                // The page's list box holds "Tag@Name" entries. Op_MouseDown2 reads the name back
                // from the part after "@", and the entry's position gives its order within the
                // page.
                MusicTalent.p_ListBoxS[Convert.ToInt16(s)].Items.Add(userControl1x.Tag + "@" + userControl1x.Name);

                //非播放中，且非音跳则播放此声音；
                string sound_12345670;
                // The symbol is stored as the current sound even when no audio is played.
                sound_12345670 = userControl1x.MusicSymbol;

                MusicTalent.p_cur_sound_12345670 = sound_12345670;
                // Only symbols found in "1234567" are sounded, and only while sound is not hidden.
                // Rests and other symbols are placed silently.
                if (MusicTalent.p_is_hide_sound == false && "1234567".IndexOf(sound_12345670) >= 0)
                {
                    // Builds the tone description from the default key, the current octave level
                    // and half-step shift, a quarter of the per-beat delta time, the default
                    // volume and the default tempo. The result names the MIDI file to play.
                    string soundValueAndSpeed = MusicTalent.GetSoundValueAndSpeed(MusicTalent.GetBaseTone(MusicTalent.p_def_tone_base + "_" + MusicTalent.p_def_big_tone_base), 60, Convert.ToInt16(sound_12345670),
                               MusicTalent.p_cur_sound_level8, MusicTalent.p_cur_half_up_down, MusicTalent.p_def_delta_time_per_beat4 / 4,
                               0, MusicTalent.p_def_sound_volume, MusicTalent.p_def_beats_per_minute, MusicTalent.p_def_beats_per_minute);
                    string fileName = MusicTalent.GetMidiFileName1234567(MusicTalent.p_def_instrument, soundValueAndSpeed);
                    // Each note gets its own Audio object with the alias "Sound" plus the digit.
                    // It is closed, opened and played in that order.
                    MusicTalent.Audio Audio1 = new MusicTalent.Audio(fileName, "Sound" + sound_12345670);
                    Audio1.Close();
                    Audio1.Open();
                    Audio1.Play();
                }

                // textBox2 serves as the text cursor. It is placed at the new note, then pushed
                // right past it.
                textBox2.Left = userControl1x.Left;
                textBox2.Top = userControl1x.Top;
                textBox2.Left += MusicTalent.p_dlt_x_for_per_beat + userControl1x.Width;//让最外面的putPlayingCursorInPanel不导致显示新的覆盖原来的
                // The page number stored here lets later symbol inserts know which line the cursor
                // is on.
                textBox2.Tag = page_seqn.ToString();//方便插入系统符号的线路判断
                MusicTalent.p_cur_control_name = userControl1x.Name;
                MusicTalent.p_is_in_cursor_mode = true;//do to need set cursor mode;
                // Clearing the field makes the following mouse-up and mouse-move handlers return
                // early for this note until a new one is picked.
                userControl1x = null;
                // Unchecking each toolbar button and then calling its click handler puts the main
                // form back into its select and cursor tool state.
                MusicTalent.frmMain.toolStripButton4.Checked = false;//象select框
                MusicTalent.frmMain.toolStripButton4_Click(this, null);
                MusicTalent.frmMain.toolStripButton9.Checked = false;//象select框
                MusicTalent.frmMain.toolStripButton9_Click(this, null);//cusor;
                // Old snapshot first, then the new tags. SetUndoAddings fills the slot that
                // SetUndoControls just prepared and marks it as an add ("A").
                SetUndoControls(MusicTalent.p_cur_control_name);
                SetUndoAddings();
            }
            else
            {
                // A refused drop removes the note, so the caller can tell placement failed by
                // checking panel membership.
                panel1.Controls.Remove(userControl1x);
            }
            // Op_MouseDown shrinks textBox2 to width 1. A wider box means the text cursor is
            // active, so the neighbours are recomputed and focus returns to it.
            if (textBox2.Width > 1)
            {
                MusicTalent.p_cur_control_name = "";
                getLeftRightNearlyControlName();
                textBox2.Focus();

            }
        }

        public void userControl11_MouseUp(object sender, MouseEventArgs e)
        {
            // Editing is blocked while the score plays.
            if (MusicTalent.p_is_playing) { return; }

            MusicTalent.p_is_mouse_down = false;
            // With the property window open, every mouse-up shows the released control in the grid
            // and takes a fresh undo snapshot of the current control.
            if (p_property_frm1.Visible)
            {
                ResolvePropertyGrid(false);
                p_property_frm1.propertyGrid1.SelectedObject = sender;
                SetUndoControls(MusicTalent.p_cur_control_name);
            }
            if (userControl1x == null) return;
            // Outside cursor mode a mouse-up means "place the new note"; in cursor mode it ends a
            // selection, drag or resize.
            if (MusicTalent.p_is_in_cursor_mode == false)
            {
                // Kept locally because userControl11_MouseUp02 sets userControl1x to null.
                MyControls.UserControl1 placed_ctl = userControl1x;
                userControl11_MouseUp02();
                getLeftRightNearlyControlName();
                // A rejected drop has taken the note out of the panel, so nothing moves for it.
                if (panel1.Controls.Contains(placed_ctl))
                {
                    // Pushes the nearest control on the right over by the note's width plus one
                    // per-beat gap, making room for the inserted note.
                    insertBlank(MusicTalent.p_right_nearest_ctl_name, placed_ctl.Width + MusicTalent.p_dlt_x_for_per_beat, placed_ctl.Name);
                }
            }
            else
            {
                // Only a real drag (set by MouseMove) writes the "U" half of the undo step whose
                // old snapshot Op_MouseDown2 took.
                if (MusicTalent.p_is_draged == true) SetUndoChanges();
                if (e.Button == MouseButtons.Right)
                {
                    contextMenuStrip3.Show(userControl1x, 10, 10);
                }
                // A Ctrl resize shifts the right neighbour by the width change. For example, an
                // original width of 40 grown to 55 moves it right by 15; shrinking gives a
                // negative shift.
                if (MusicTalent.p_is_ctl_key_down == true)
                {
                    getLeftRightNearlyControlName();
                    int dlt = userControl1x.Width - MusicTalent.p_ctl_org_width;
                    insertBlank(MusicTalent.p_right_nearest_ctl_name, dlt, MusicTalent.p_cur_control_name);
                }

            }
            MusicTalent.p_is_draged = false;
        }

        public void userControl11_MouseMove(object sender, MouseEventArgs e)
        {
            // Acts only while a press that MouseDown accepted is still held.
            if (MusicTalent.p_is_playing || MusicTalent.p_is_mouse_down == false) return;

            if (userControl1x == null) return;
            // Selected names are stored as one string separated by p_sReturn, so the count is the
            // number of separators.
            int selected_controls_count = MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn);
            int x;
            // x is the horizontal travel from the grab point that Op_MouseDown saved in p_dlt_x2.
            x = e.X - MusicTalent.p_dlt_x2;
            if (MusicTalent.p_is_ctl_key_down == true)
            {
                // Resizing works only with exactly one note selected, and only if the new width
                // stays at least 2. For example, original width 40, grabbed at 30, mouse now at
                // 20: x = -10, so the width becomes 30.
                if (selected_controls_count == 1 && (MusicTalent.p_ctl_org_width + x >= 2))
                {
                    userControl1x.MyWidth = MusicTalent.p_ctl_org_width + x;
                    MusicTalent.p_is_draged = true;
                    return;
                }
            }
            else
            {
                // Without Ctrl the move drags the whole selection. With a single note selected, a
                // prompt explains the Ctrl resize.
                if (selected_controls_count == 1) MusicTalent.MyBottomPrompt("注意:按CTL键然后拖动则会改变音符宽度!");
                Op_MouseMove(sender, e);
            }
        }

        public void userControl11_MouseDown(object sender, MouseEventArgs e)
        {
            // A press is handled only when nothing plays, no press is already active, and the form
            // is in cursor mode.
            if (MusicTalent.p_is_playing == false)
            {
                if (MusicTalent.p_is_mouse_down == false)
                {
                    if (MusicTalent.p_is_in_cursor_mode == true)
                    {
                        MyControls.UserControl1 myControl1 = (MyControls.UserControl1)sender;//直接新加一个不行

                        // The pressed control becomes the shared working control for MouseMove and
                        // MouseUp.
                        userControl1x = myControl1;
                        userControl1x.Focus();
                        // The control's rectangle in panel client coordinates is passed to the hit
                        // test. It returns "C" only for a centre hit or a press away from the
                        // panel edges.
                        System.Drawing.Rectangle rec = new Rectangle(myControl1.Left, myControl1.Top, myControl1.Width, myControl1.Height);
                        // When centre clicks are required, a press outside the centre zone cancels
                        // the press and clears the selection flags.
                        if (isCursorInTheControl(rec, true) != "C" && MusicTalent.p_is_need_center_click)
                        {
                            MusicTalent.p_is_mouse_down = false;
                            ClearSelectedFlag();
                            MusicTalent.MyBottomPrompt("注意:在边界,点击对象必须点击中心点!");
                            return;
                        }
                        MusicTalent.p_is_mouse_down = true;
                        // The original width and left are saved so that a Ctrl resize can compute
                        // its width change on mouse-up.
                        MusicTalent.p_ctl_org_width = myControl1.Width;
                        MusicTalent.p_ctl_org_left = myControl1.Left;
                        userControl1x.DisplayBox = 1;
                        Op_MouseDown(e, myControl1.Name, myControl1.Tag.ToString());
                    }
                }
            }
        }

        public void Op_KeyUp(object sender, KeyEventArgs e)
        {
            // For a key with modifiers, KeyData formats as, for example, "L, Control". After
            // upper-casing, column 0 is the key ("L") and column 1 is the first modifier
            // ("CONTROL").
            string s2 = e.KeyData.ToString().ToUpper(); ;
            string s1;
            s1 = MusicTalent.GetColumn(s2, 1, ",").Trim();
            s2 = MusicTalent.GetColumn(s2, 0, ",");
            // Ctrl+L and Ctrl+R paste as left or right decoration, and Ctrl+M pastes to type. Any
            // other Ctrl combination is ignored.
            if (s1 == "CONTROL")
            {
                if (s2 == "L")
                {
                    粘贴为左装饰音ToolStripMenuItem_Click(this, null);
                    return;
                }
                if (s2 == "R")
                {
                    粘贴为右装饰音ToolStripMenuItem_Click(this, null);
                    return;
                }
                if (s2 == "M")
                {
                    toolStripMenuItem12_Click(this, null);//粘贴到类型
                }
                return;
            }
            // Shift with certain keys only chooses the graphic that the next insert will use.
            // Nothing is placed here.
            if (s1 == "SHIFT")
            {
                if (s2 == "D2") MusicTalent.p_cur_graphic_name = "音符上装饰_延长,TAG:CODE=Z01";
                if (s2 == "D8") MusicTalent.p_cur_graphic_name = "音符上装饰_笛子类_花舌,TAG:CODE=A01";
                if (s2 == "OEMCOMMA") MusicTalent.p_cur_graphic_name = "常用1_渐强(下方)";
                if (s2 == "OEMPERIOD") MusicTalent.p_cur_graphic_name = "常用1_渐弱(下方)";
                if (s2 == "OEMMINUS") MusicTalent.p_cur_graphic_name = "常用1_连音0";

                return;
            }
            // Digit keys format as "D0" to "D9", so "D5" becomes "5" for note entry.
            if (s2.Length == 2 && s2.Substring(0, 1) == "D")//back number;
            {
                s2 = s2.Substring(1, 1);
            }
            if (e.Alt == true) return; //no alt;
            if (e.Control == true) return;//no ctl;
            // Punctuation key names are mapped to the single characters that op_key_in expects.
            // For example, OemMinus becomes "-".
            if (s2 == "OEMTILDE") //~
            {
                s2 = "~";
            }
            else if (s2 == "OEMMINUS")//-:vn 
            {
                s2 = "-";
            }
            else if (s2 == "OEMPERIOD")//.:vort/kangfang
            {
                s2 = ".";
            }
            else if (s2 == "OEMQUESTION") //?:mturn
            {
                s2 = "?";
            }
            else if (s2 == "OEM5" || s2 == "OEMPIPE" || s2 == "\\")//\:luo
            {
                s2 = "\\";
            }
            else if (s2 == "OEMPLUS")//=:ppp
            {
                s2 = "=";
            }
            else if (s2 == "OEMOPENBRACKETS" || s2 == "OEM4")//[:>dot
            {
                s2 = "[";
            }
            else if (s2 == "OEM6" || s2 == "OEMCLOSEBRACKETS")//]:lk
            {
                s2 = "]";
            }
            ResolveKeyUp01(e);//不能放在p_is_in_cursor_mode里边，9<-->F1
            if (MusicTalent.p_is_in_cursor_mode == false)
            {
                return;
            }


            #region 方向键右
            // The rest runs only without Shift. Ctrl and Alt combinations have already returned.
            if (e.Shift == false)//++++ctl/alt had done me=null;
            {

                // F8 toggles the property window and points it at the sender. Any failure while
                // showing it is ignored.
                if (e.KeyValue == (int)Keys.F8)
                {
                    try
                    {
                        ResolvePropertyGrid(!p_property_frm1.Visible);
                        p_property_frm1.propertyGrid1.SelectedObject = sender;
                        SetUndoControls(MusicTalent.p_cur_control_name);
                        p_property_frm1.Show(this.Parent);
                    }
                    catch (Exception)
                    {
                    }
                }
                if (e.KeyValue == (int)Keys.F9)
                {
                    toolStripMenuItem3_Click(this, null);//toolStripMenuItem3:属性
                    return;
                }
                // Delete removes all selected controls; Right and Left move the selection to the
                // next or previous control.
                if (e.KeyValue == (int)Keys.Delete)
                {
                    SelectedControlsDeleting(GetSelectedControlNames(), true);
                    return;
                }
                if (e.KeyValue == (int)Keys.Right || e.KeyValue == (int)Keys.Left)
                {
                    SelectLastOrNextCtl(e.KeyValue == (int)Keys.Right);
                    return;
                }
                if (e.KeyValue == (int)Keys.F2)
                {
                    ResolveRemarkEdit();
                    return;
                }

                // Enter and Backspace join the current line to the next or previous track.
                if (e.KeyValue == (int)Keys.Enter)
                {
                    接到到下轨开头ToolStripMenuItem_Click(this, null);
                    return;
                }
                if (e.KeyValue == (int)Keys.Back)
                {
                    接到上轨ToolStripMenuItem_Click(this, null);
                    return;
                }
                else if (MusicTalent.GetTypeOfControl(MusicTalent.p_cur_control_name) == MusicTalent.p_const_type_sound)
                {
                    op_key_in(s2);
                }

            }
            #endregion 方向键右
        }

        //不是临时传过去，从应该可控的地方传过去；
        public void Op_MouseMove(object sender, MouseEventArgs e)
        {
            // Drags the whole selection, then re-lays out the current child form's graphics so
            // that attached symbols follow.
            if (MusicTalent.p_is_mouse_down == true)
            {
                MusicTalent.p_is_draged = true;
                SelectedControlsMoving(e);
                ArrangeGraphics(MusicTalent.p_cur_child_form_seqn, false, "456");
                //临时传过去做实参
                MusicTalent.p_cur_control_name = ((Control)sender).Name;
                panel1.Controls[MusicTalent.p_cur_control_name].IsAccessible = true;
                MusicTalent.p_is_need_check_controls_top = true;
            }
        }

        private void Op_MouseDown(System.Windows.Forms.MouseEventArgs e, string ctl_Name, string ctl_Tag)
        {
            // Shrinking textBox2 to width 1 hides the text cursor. MouseUp02 uses its width to
            // know whether to bring the cursor back.
            textBox2.Width = 1;//col 悬挂
            // The grab offset inside the control keeps the note under the same spot of the mouse
            // while it is dragged.
            MusicTalent.p_dlt_x2 = e.X;//为确保拖动音符时与左鼠标位置不变
            MusicTalent.p_dlt_y2 = e.Y;
            // The press point is turned into panel coordinates by adding the control's Left and
            // Top.
            MusicTalent.p_point_mousedown = new Point(e.X, e.Y);
            MusicTalent.p_point_mousedown.X += panel1.Controls[ctl_Name].Left;
            MusicTalent.p_point_mousedown.Y += panel1.Controls[ctl_Name].Top;

            // The status line shows the clicked control's Tag and position.
            MusicTalent.MyBottomPrompt(ctl_Tag + "," + panel1.Controls[ctl_Name].Left + "," + panel1.Controls[ctl_Name].Top);
            Op_MouseDown2(ctl_Name);
        }

        private void Op_MouseDown2(string ctl_Name)
        {
            int i, j, h, m, l;
            string g, f, d;
            int p, q;
            // Clicking a control that is already selected keeps the selection as it is, so a
            // multi-selection can be dragged.
            if (MusicTalent.p_selected_ctl_names.IndexOf(ctl_Name) < 0)
            {
                // Shift selects a range. Each control gets the key row*1000 + its index in that
                // row's list box, and every list entry whose key lies between the smallest and
                // largest key is selected. For example, a selection at 2005 and a click at 4003
                // selects row 2 from index 5, all of row 3, and row 4 up to index 3.
                if (MusicTalent.p_is_shift_key_down)//从上次选中点到点击点的所有点都选中,同一音符的包括（修饰，装饰也包括）
                {
                    const int multiple = 1000;
                    int max_col_no = 0;//行个数
                    // lo_key and min_col_no start at the track maximum so that the first real key
                    // and row replace them.
                    int lo_key = MusicTalent.p_max_tracks_count * multiple; int min_col_no = MusicTalent.p_max_tracks_count;
                    int hi_key = 0;
                    // The clicked control is added to the earlier selection before the range is
                    // worked out.
                    g = MusicTalent.p_selected_ctl_names + ctl_Name + MusicTalent.p_sReturn;
                    h = MusicTalent.CountOfString(g, MusicTalent.p_sReturn);
                    for (i = 0; i < h; i++)
                    {
                        j = -1;
                        f = MusicTalent.GetColumn(g, i, MusicTalent.p_sReturn);
                        d = panel1.Controls[f].Tag.ToString();
                        // The row is column 0 of the control's Tag. The index comes from finding
                        // the control in that row's list box, and a negative result leaves it out
                        // of the range.
                        p = Convert.ToInt16(MusicTalent.GetColumn(d, 0, ","));
                        j = GetCtlSeqnInList(p, f, d);
                        if (j >= 0)
                        {
                            q = p * multiple + j;//p:行号 j：第几个控件存盘序
                            if (min_col_no > p) min_col_no = p;
                            if (max_col_no < p) max_col_no = p;
                            // lo_key ends up holding the smallest key and hi_key the largest.
                            // Together they bound the range between the earlier selection and the
                            // clicked control.
                            if (lo_key > q) lo_key = q;
                            if (hi_key < q) hi_key = q;
                        }
                    }

                    // The selection is rebuilt from the list boxes in page order, so the selected
                    // names follow score order.
                    MusicTalent.p_selected_ctl_names = "";
                    for (i = min_col_no; i <= max_col_no; i++)
                    {
                        m = MusicTalent.p_ListBoxS[i].Items.Count;
                        for (j = 0; j < m; j++)
                        {
                            q = i * multiple + j;
                            if (q >= lo_key && q <= hi_key)//hi_key:至点击点最长
                            {
                                d = MusicTalent.p_ListBoxS[i].Items[j].ToString();//listbox里放了tag，比如3,05;130,150,2,4
                                f = MusicTalent.GetColumn(d, 1, "@");//3,05
                                MusicTalent.p_selected_ctl_names += f + MusicTalent.p_sReturn;
                            }
                        }
                    }
                    // Shows the selection box on every control in the new range.
                    SetDisplayBoxFlag(1, MusicTalent.p_selected_ctl_names, "");
                }
                else if (MusicTalent.p_is_ctl_key_down)//加当前名
                {
                    MusicTalent.p_selected_ctl_names += ctl_Name + MusicTalent.p_sReturn;
                }
                else//只当前有名
                {
                    // A plain click clears the box on the previous control and on every selected
                    // control except the clicked one, then selects only the clicked one.
                    SetDisplayBoxFlag(0, MusicTalent.p_old_control_name + MusicTalent.p_sReturn, "");
                    SetDisplayBoxFlag(0, MusicTalent.p_selected_ctl_names, ctl_Name);
                    MusicTalent.p_selected_ctl_names = ctl_Name + MusicTalent.p_sReturn;
                }
            }

            // Current and previous control names move along even when the selection was kept.
            MusicTalent.p_old_control_name = MusicTalent.p_cur_control_name;
            MusicTalent.p_cur_control_name = ctl_Name;
            if (ctl_Name == "") return;
            MusicTalent.p_old_ctl_width = panel1.Controls[ctl_Name].Width;
            panel1.Controls[ctl_Name].BringToFront();
            // The old snapshot of the whole selection is taken here so that a drag ending in
            // MouseUp can complete it with SetUndoChanges.
            SetUndoControls(MusicTalent.p_selected_ctl_names);
            int selected_controls_count = MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn);
            int type_of_control;
            type_of_control = MusicTalent.GetTypeOfControl(ctl_Name);

            // The extend panel is hidden first. It is shown again only for a single selected sound
            // whose left decoration type is "YY", "DY", "DY0" or empty and that shows its box.
            SetExtendPanel(null, false);//pc:pc_左侧加im_图片主工具
            if (type_of_control == MusicTalent.p_const_type_sound && selected_controls_count == 1)
            {
                userControl1x = (UserControl1)(panel1.Controls[ctl_Name]);
                if (userControl1x.LeftDecoratedType == "YY" || userControl1x.LeftDecoratedType == "DY" || userControl1x.LeftDecoratedType == "DY0" || userControl1x.LeftDecoratedType == "")
                {
                    if (userControl1x.DisplayBox == 1)
                    {
                        SetExtendPanel(userControl1x, true);
                    }
                }
            }
            // For sound, instrument and section controls, column 0 of the Tag becomes the current
            // track number, both as a number and as text.
            if (type_of_control == MusicTalent.p_const_type_sound || type_of_control == MusicTalent.p_const_type_instrument || type_of_control == MusicTalent.p_const_type_section)
            {
                string nn;
                nn = panel1.Controls[ctl_Name].Tag.ToString();
                nn = MusicTalent.GetColumn(nn, 0, ",");
                MusicTalent.p_nCur_track_no = MusicTalent.MyConvertToInt32(nn);
                MusicTalent.p_sCur_track_no = nn;
            }


        }

        /// <summary>
        /// Returns "C" for a centre hit, "L" or "R" for the sides, or "" otherwise. Both the cursor
        /// and the rectangle are moved into panel-content coordinates by taking off the left margin
        /// and the top margin plus the title height.
        /// </summary>
        private string isCursorInTheControl(System.Drawing.Rectangle rec, bool is_to_resolve_none_bound_as_center)
        {
            string position = "";
            int Dlt = 3; //分3份：左、中、右
            int dltx;
            int dlty;
            bool is_center_hit = false;

            System.Drawing.Point p_panel1_p_screen = new Point(panel1.Left, panel1.Top);//pc坐标系上
            // panel1's Left and Top are in this form's client coordinates, so they are converted
            // to screen coordinates to match Cursor.Position.
            p_panel1_p_screen = this.PointToScreen(p_panel1_p_screen);
            System.Drawing.Point org_pos_of_rec_relate_panel = new System.Drawing.Point(rec.Left - MusicTalent.p_margin_left, rec.Top - (MusicTalent.p_margin_top + MusicTalent.p_title_height));
            System.Drawing.Point cur_pos_of_mouse_relate_panel;
            System.Drawing.Point center_pos_of_rec;
            System.Drawing.Point cursor_pos = System.Windows.Forms.Cursor.Position;//绝对坐标系
            cur_pos_of_mouse_relate_panel = new System.Drawing.Point(cursor_pos.X, System.Windows.Forms.Cursor.Position.Y);
            cur_pos_of_mouse_relate_panel.X -= p_panel1_p_screen.X + MusicTalent.p_margin_left;
            cur_pos_of_mouse_relate_panel.Y -= p_panel1_p_screen.Y + (MusicTalent.p_margin_top + MusicTalent.p_title_height);
            // The centre zone is a third of the width by a third of the height, around the
            // rectangle's middle. For example, a 30x60 control has a 10x20 centre zone.
            dltx = rec.Width / Dlt;
            dlty = rec.Height / Dlt;
            center_pos_of_rec = new Point();//坐标系上
            //中间点
            center_pos_of_rec.X = org_pos_of_rec_relate_panel.X + (rec.Width / 2);
            center_pos_of_rec.Y = org_pos_of_rec_relate_panel.Y + (rec.Height / 2);
            center_pos_of_rec.X -= dltx / 2; center_pos_of_rec.Y -= dlty / 2;
            if (is_to_resolve_none_bound_as_center)//在中间区
            {
                if (cur_pos_of_mouse_relate_panel.X >= center_pos_of_rec.X && cur_pos_of_mouse_relate_panel.X <= center_pos_of_rec.X + dltx
                    && cur_pos_of_mouse_relate_panel.Y >= center_pos_of_rec.Y && cur_pos_of_mouse_relate_panel.Y <= center_pos_of_rec.Y + dlty)
                {
                    is_center_hit = true; position = "C";
                }
                // Outside the centre zone, a press still counts as "C" unless it lies within twice
                // p_cannot_move_dlt_area of the panel's content edges. Only near the edges must
                // the centre itself be hit.
                if (is_center_hit == false) //没有中间没有处理过，且点不在一切左右控件的边上
                {
                    Dlt = MusicTalent.p_cannot_move_dlt_area * 2;
                    if (cur_pos_of_mouse_relate_panel.X >= Dlt && cur_pos_of_mouse_relate_panel.X <= panel1.Width - Dlt - MusicTalent.p_margin_left - MusicTalent.p_margin_right
                        && cur_pos_of_mouse_relate_panel.Y >= Dlt && cur_pos_of_mouse_relate_panel.Y <= panel1.Height - Dlt - (MusicTalent.p_margin_top + MusicTalent.p_title_height) - MusicTalent.p_margin_bottom)////在左右两侧不可光标控制的两侧区；
                    {
                        is_center_hit = true; position = "C";
                    }
                }


            }
            else
            {
                // Side test: left of the centre zone gives "L", right of it gives "R", and inside
                // its width the result stays "".
                if (cur_pos_of_mouse_relate_panel.X <= center_pos_of_rec.X) position = "L";
                if (cur_pos_of_mouse_relate_panel.X >= center_pos_of_rec.X + dltx) position = "R";
            }
            return position;


        }//////////////////////////////////--------------These king of codes are for move/copy/paste---
        /// <summary>
        /// Completes an add step. For each name that SetUndoControls recorded in the next slot, it
        /// stores the name and the control's current Tag as the "new" state, then marks the slot
        /// "A" and moves both undo cursors to it.
        /// </summary>
        public void SetUndoAddings()
        {
            string s_oneName;            
            // This slot matches the one SetUndoControls filled only if p_undo_cur_seqn_rec has not
            // moved since, because both calls derive it from that cursor.
            int undoSeqn = MusicTalent.GetNextUndoSeqn(MusicTalent.p_undo_cur_seqn_rec);

            for (int i = 0; i < MusicTalent.p_undo_his_objs_count[undoSeqn]; i++)
            {
                s_oneName = MusicTalent.GetColumn(MusicTalent.p_undo_his_objs_name[undoSeqn], i, MusicTalent.p_sReturn);//9-0,59
                MyObject temp1 = new MyObject();
                temp1.P_Name = s_oneName;
                temp1.P_Tag = panel1.Controls[s_oneName].Tag.ToString();

                MusicTalent.p_undo_his_objs_new[undoSeqn, i] = temp1;

            }
            MusicTalent.p_undo_his_ADU[undoSeqn] = "A";//undo的rec和op按p_undo_cur_seqn_rec

            MusicTalent.p_undo_cur_seqn_rec = undoSeqn;
            MusicTalent.p_undo_cur_seqn_op = undoSeqn;

        }
        /// <summary>
        /// Completes a change step the same way as SetUndoAddings but marks it "U". A name that no
        /// longer resolves to a panel control is skipped, leaving whatever that array entry held
        /// before.
        /// </summary>
        public void SetUndoChanges()
        {
            string s_oneName;
            int undoSeqn = MusicTalent.GetNextUndoSeqn(MusicTalent.p_undo_cur_seqn_rec);

            for (int i = 0; i < MusicTalent.p_undo_his_objs_count[undoSeqn]; i++)
            {
                s_oneName = MusicTalent.GetColumn(MusicTalent.p_undo_his_objs_name[undoSeqn], i, MusicTalent.p_sReturn);//9-0,59
                try
                {
                    MyObject temp1 = new MyObject();
                    temp1.P_Name = s_oneName;
                    temp1.P_Tag = panel1.Controls[s_oneName].Tag.ToString();
                    MusicTalent.p_undo_his_objs_new[undoSeqn, i] = temp1;
                }
                catch { }
            }
            //undo的rec和op按p_undo_cur_seqn_rec
            MusicTalent.p_undo_his_ADU[undoSeqn] = "U";
            MusicTalent.p_undo_cur_seqn_rec = undoSeqn;
            MusicTalent.p_undo_cur_seqn_op = undoSeqn;

        }
        /// <summary>
        /// Starts an undo step. It cancels any pending undo, then stores an "old" MyObject for each
        /// listed name found in panel1, with position, size and the properties of that control
        /// type. The slot is marked "?" until SetUndoAddings or SetUndoChanges completes it.
        /// </summary>
        public void SetUndoControls(string ctl_names)
        {
            Control control1x;
            string s_oneName;
            int objCount = 0;
            MusicTalent.MyCancelUndo();
            int undoSeqn = MusicTalent.GetNextUndoSeqn(MusicTalent.p_undo_cur_seqn_rec);
            //控件
            int count_of_ctl_names = MusicTalent.CountOfString(ctl_names, MusicTalent.p_sReturn);
            // With an empty name list nothing is written, so the slot keeps its earlier count,
            // mark and names.
            if (count_of_ctl_names > 0)
            {
                for (int i = 0; i < count_of_ctl_names; i++)
                {
                    s_oneName = MusicTalent.GetColumn(ctl_names, i, MusicTalent.p_sReturn);
                    // Names not found in the panel are skipped, so objCount can be lower than the
                    // number of names.
                    control1x = panel1.Controls[s_oneName];
                    if (control1x != null)
                    {
                        MyObject temp1 = new MyObject();

                        temp1.P_Name = s_oneName;
                        if (control1x.Tag == null)
                        {
                            temp1.P_Tag = "";
                        }
                        else
                        {
                            temp1.P_Tag = control1x.Tag.ToString();
                        }
                        // Scroll offsets are added so that the stored position is the true
                        // position on the scrolled panel.
                        temp1.P_Left = control1x.Left + panel1.HorizontalScroll.Value;  //加上滚动量可取得在panel1上的真正位置
                        temp1.P_Top = control1x.Top + panel1.VerticalScroll.Value;
                        temp1.P_Width = control1x.Width;
                        temp1.P_Height = control1x.Height;
                        if (MusicTalent.GetTypeOfControl(s_oneName) == MusicTalent.p_const_type_sound)
                        {
                            // Assigns the shared userControl1x field, so after this call it refers
                            // to the last sound control snapshotted.
                            userControl1x = (UserControl1)(panel1.Controls[s_oneName]);
                            temp1.D_MusicSymbol = userControl1x.MusicSymbol;
                            temp1.D_Sound_level = userControl1x.Sound_level;
                            temp1.D_MusicSymbol = userControl1x.MusicSymbol;
                            temp1.D_DevidedBy = userControl1x.DevidedBy;
                            temp1.D_DevidedByBak = userControl1x.DevidedByBak;
                            temp1.D_AttachingPoint = userControl1x.AttachingPoint;
                            temp1.D_Half_Up_Down = userControl1x.Half_Up_Down;

                            temp1.D_LeftDecoratedSound_Symbol = userControl1x.LeftDecoratedSound_Symbol;
                            temp1.D_LeftDecoratedSound_Level = userControl1x.LeftDecoratedSound_Level;
                            temp1.D_LeftDecoratedSound_DevidedBy = userControl1x.LeftDecoratedSound_DevidedBy;
                            temp1.D_LeftDecoratedSound_remark = userControl1x.LeftDecoratedSound_remark;
                            temp1.D_RightDecoratedSound_Symbol = userControl1x.RightDecoratedSound_Symbol;
                            temp1.D_RightDecoratedSound_Level = userControl1x.RightDecoratedSound_Level;
                            temp1.D_RightDecoratedSound_DevidedBy = userControl1x.RightDecoratedSound_DevidedBy;
                            temp1.D_RightDecoratedSound_remark = userControl1x.RightDecoratedSound_remark;
                            temp1.D_Top_Sound_Remark1 = userControl1x.Top_Sound_Remark1;
                            temp1.D_Top_Sound_Remark2 = userControl1x.Top_Sound_Remark2;
                            temp1.D_Word1 = userControl1x.Word1;
                            temp1.D_Word2 = userControl1x.Word2;
                            temp1.D_Word3 = userControl1x.Word3;
                            temp1.D_Word4 = userControl1x.Word4;
                            temp1.D_Word5 = userControl1x.Word5;
                            temp1.D_Word6 = userControl1x.Word6;
                            temp1.D_HideWords = userControl1x.HideWords;
                            temp1.D_LeftArcHeight = userControl1x.LeftArcHeight;
                            temp1.D_RightArcHeight = userControl1x.RightArcHeight;
                            temp1.D_Sound_symbol_top = userControl1x.Sound_symbol_top;
                            temp1.D_Sound_Volume = userControl1x.Sound_Volume;
                            temp1.D_LabelFont = userControl1x.LabelFont;
                            temp1.D_ForeColor_Symbol = userControl1x.ForeColor_Symbol;
                            temp1.D_ForeColor_UnderScore = userControl1x.ForeColor_UnderScore;

                            temp1.D_LeftDecoratedType = userControl1x.LeftDecoratedType;
                            temp1.D_LeftSound_Volume = userControl1x.LeftSound_Volume;
                            temp1.D_LeftHalf_Up_Down = userControl1x.LeftHalf_Up_Down;
                            temp1.D_ForeColor_LeftDecorate = userControl1x.ForeColor_LeftDecorate;
                            temp1.D_RightDecoratedType = userControl1x.RightDecoratedType;
                            temp1.D_RightSound_Volume = userControl1x.RightSound_Volume;
                            temp1.D_RightHalf_Up_Down = userControl1x.RightHalf_Up_Down;
                            temp1.D_ForeColor_RightDecorate = userControl1x.ForeColor_RightDecorate;
                            temp1.D_ForeColor_Word = userControl1x.ForeColor_Word;
                            temp1.P_DisplayBox = userControl1x.DisplayBox;
                            temp1.P_Width = userControl1x.Width;

                        }
                        else if (MusicTalent.GetTypeOfControl(s_oneName) == MusicTalent.p_const_type_instrument)
                        {
                            userControl2x = (UserControl2)(panel1.Controls[s_oneName]);
                            temp1.I_InstrumentNo = userControl2x.InstrumentNo;
                            temp1.I_BaseTone = userControl2x.BaseTone;
                            temp1.I_BigBaseTone = userControl2x.BigBaseTone;
                            temp1.I_BeatStruct = userControl2x.BeatStruct;
                            temp1.I_BeatsPerMinute = userControl2x.BeatsPerMinute;
                            temp1.P_DisplayBox = userControl2x.DisplayBox;
                            temp1.I_ForeColor_Word = userControl2x.ForeColor_Word;
                        }
                        else if (MusicTalent.GetTypeOfControl(s_oneName) == MusicTalent.p_const_type_section)
                        {
                            userControl3x = (UserControl3)(panel1.Controls[s_oneName]);
                            temp1.S_SectionName = userControl3x.SectionName;
                            temp1.S_RepeatTimes = userControl3x.RepeatTimes;
                            temp1.P_Width = userControl3x.Width;
                            temp1.S_MyWidth = userControl3x.MyWidth;
                            temp1.P_DisplayBox = userControl3x.DisplayBox;
                            temp1.S_LineColor = userControl3x.LineColor;


                        }
                        else if (MusicTalent.GetTypeOfControl(s_oneName) == MusicTalent.p_const_type_graphic)
                        {
                            userControl4x = (UserControl4)(panel1.Controls[s_oneName]);
                            temp1.G_Graphic_Name = userControl4x.Graphic_Name;
                            temp1.G_Left_Ctl_Name = userControl4x.Left_Ctl_Name;
                            temp1.G_Right_Ctl_Name = userControl4x.Right_Ctl_Name;
                            temp1.G_VerticalDistanceFromLeftCtl = userControl4x.VerticalDistanceFromLeftCtl;
                            temp1.P_DisplayBox = userControl4x.DisplayBox;
                            temp1.G_ForeColor_Word = userControl4x.ForeColor_Word;
                        }
                        else if (MusicTalent.GetTypeOfControl(s_oneName) == MusicTalent.p_const_type_remark)
                        {
                            userControl5x = (UserControl5)(panel1.Controls[s_oneName]);
                            temp1.L_LabelFont = userControl5x.LabelFont;
                            temp1.L_LabelText = userControl5x.LabelText;
                            temp1.P_DisplayBox = userControl5x.DisplayBox;
                            temp1.L_LabelType = userControl5x.LabelType;
                            temp1.L_LabelForeColor = userControl5x.LabelForeColor;
                            temp1.L_Left_Ctl_Name = userControl5x.Left_Ctl_Name;
                            temp1.L_Right_Ctl_Name = userControl5x.Right_Ctl_Name;
                            temp1.L_VerticalDistanceFromLeftCtl = userControl5x.VerticalDistanceFromLeftCtl;

                        }
                        else if (MusicTalent.GetTypeOfControl(s_oneName) == 6)
                        {
                            userControl6x = (UserControl6)(panel1.Controls[s_oneName]);
                            temp1.T_Left_Ctl_Name = userControl6x.Left_Ctl_Name;
                            temp1.T_Right_Ctl_Name = userControl6x.Right_Ctl_Name;
                            temp1.T_Picture_Name = userControl6x.Picture_Name;
                            temp1.T_Picture_Type = userControl6x.Picture_Type;
                            temp1.T_MyWidth = userControl6x.MyWidth;
                            temp1.T_MyHeight = userControl6x.MyHeight;
                            temp1.T_VerticalDistanceFromLeftCtl = userControl6x.VerticalDistanceFromLeftCtl;
                            temp1.P_DisplayBox = userControl6x.DisplayBox;
                        }
                        MusicTalent.p_undo_his_objs_old[undoSeqn, objCount] = temp1;
                        objCount++;
                    }
                }
                // Only found controls are counted. The full name list is kept so the second half
                // of the step can look the controls up again.
                MusicTalent.p_undo_his_objs_count[undoSeqn] = objCount;
                MusicTalent.p_undo_his_ADU[undoSeqn] = "?";
                MusicTalent.p_undo_his_objs_name[undoSeqn] = ctl_names;
            }
        }

        #endregion MusicGroup

    }
}
