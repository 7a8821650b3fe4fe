/*
 * Handles editing input on a score form. This covers a drag gesture over two tool labels that
 * changes note durations, and keyboard entry that turns key names into note settings and inserts.
 * It also covers pasting recognised note text from the clipboard, dragging track labels to change
 * track spacing, and the overlays used for text editing. The drag runs in three steps that share
 * static fields: Op2_MouseDown records a screen start point and sets MusicTalent.p_is_mouse_down2,
 * Op2_MouseMove redraws a one-pixel reversible frame and boxes the notes it covers, and
 * Op2_MouseUp rewrites those notes' divisors between SetUndoControls and SetUndoChanges. Key input
 * goes through textBox2_KeyUp, which normalises the key name and then commits, moves or passes it
 * to op_key_in depending on MusicTalent.p_is_in_cursor_mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MyControls;

namespace MusicTalent
{
    public partial class frmMusicTemplate : System.Windows.Forms.Form
    {
        /// <summary>
        /// The current drag frame in screen coordinates, with height 1 and a signed width that is
        /// negative when dragging left. It is static, so every instance of the form shares it, and
        /// it is reset to all zeros on a left release that had a frame.
        /// </summary>
        public static Rectangle p_theRectangle = new Rectangle();
        /// <summary>
        /// Copy of the last applied frame, kept so the sign of its width, which gives the drag
        /// direction, is still known after p_theRectangle has been reset during Op2_MouseUp.
        /// </summary>
        public static Rectangle p_last_theRectangle = new Rectangle();
        /// <summary>
        /// Names boxed by the previous mouse move, each followed by MusicTalent.p_sReturn; the next
        /// move unboxes them before boxing the new set, and a left release empties the list.
        /// </summary>
        public static string p_last_underlined_ctl_names = "";

        #region 选中下划线
        //以此点开始的范围:反显存所有的下划线，改变颜色
        private void Op2_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the cursor graphic, or no graphic at all, starts a drag; with any other graphic
            // tool chosen, the press is ignored.
            if (MusicTalent.p_cur_graphic_name == "常用1_光标" || MusicTalent.p_cur_graphic_name == "")
            {
                // In note-entry mode this returns before p_is_mouse_down2 is set, so the following
                // moves draw nothing and the release finds no frame.
                if (MusicTalent.p_is_in_cursor_mode == false) //音符编辑模式,不是光标编辑模式
                {
                    return;
                }

                // This flag gates every drawing step in Op2_MouseMove and is cleared by
                // Op2_MouseUp for any button.
                MusicTalent.p_is_mouse_down2 = true;
                MusicTalent.p_dlt_x2 = e.X;
                MusicTalent.p_dlt_y2 = e.Y;
                if (e.Button == MouseButtons.Left)
                {
                    // The start is kept in screen coordinates because
                    // ControlPaint.DrawReversibleFrame takes a screen rectangle; Op2_MouseMove
                    // later replaces its X with a snapped edge of the label.
                    p_startPoint = ((Control)sender).PointToScreen(new Point(MusicTalent.p_dlt_x2, MusicTalent.p_dlt_y2));
                }
            }
        }

        //鼠标按下动作:
        private void label92_MouseDown(object sender, MouseEventArgs e)
        {
            // label92 shares its press and move handlers with label93; only the release differs,
            // where label92 passes is_clear false so the covered notes have their divisor doubled.
            Op2_MouseDown(sender, e);
        }

        //鼠标移动动作:
        private void label92_MouseMove(object sender, MouseEventArgs e)
        {
            Op2_MouseMove(sender, e);
        }

        //鼠标移动动作:
        private void Op2_MouseMove(object sender, MouseEventArgs e)
        {
            //:1 画出反选框
            if (MusicTalent.p_is_mouse_down2 == true && e.Button == MouseButtons.Left)
            {
                //擦除上一个矩形:
                ControlPaint.DrawReversibleFrame(p_theRectangle, this.BackColor, FrameStyle.Thick);
                // The previous width is captured before p_theRectangle is replaced, because the
                // clean-up loop below needs the direction of the previous move to find the note it
                // left unboxed.
                int last_width = p_theRectangle.Width;

                // The pointer converted to screen coordinates, in the same space as p_startPoint.
                Point cur_startPoint = ((Control)sender).PointToScreen(new Point(e.X, e.Y));

                // A provisional width, used only for its sign to choose which label edge the start
                // snaps to.
                int width = cur_startPoint.X - p_startPoint.X;
                int height = 1;

                // The sender is cast to Label, so these move handlers must only be attached to
                // labels.
                Label tmpCtl = (Label)sender;

                int left_ajust_value = 8;
                int width_ajust_value = -2;

                // When dragging left, the start snaps to the label's right edge plus 2. When
                // dragging right, it snaps to the label's left edge plus 8. Like the press point,
                // the snapped start is in screen coordinates.
                if (width < 0)
                {
                    p_startPoint.X = tmpCtl.PointToScreen(new Point(tmpCtl.Width - width_ajust_value, 0)).X;
                }
                else
                {
                    p_startPoint.X = tmpCtl.PointToScreen(new Point(left_ajust_value, 0)).X;
                }

                // Width against the snapped start. Example: a label at screen X 100 and 20 wide,
                // dragged right to 300, snaps to 108 and gives width 192; dragged left to 50, it
                // snaps to 122 and gives width -72. A pointer between the press point and the
                // snapped edge can flip the sign.
                width = cur_startPoint.X - p_startPoint.X;

                // The frame keeps the press point's Y and is one pixel high, so only its
                // horizontal range matters to GetUnderLineControlNames.
                p_theRectangle = new Rectangle(p_startPoint.X, p_startPoint.Y, width, height);

                //3:设置所有控件范围的边框
                int i;
                // First pass: remove the boxes drawn by the previous move, so notes the frame no
                // longer covers lose their mark.
                string sLastNames = p_last_underlined_ctl_names;
                int sLastNames_number = MusicTalent.CountOfString(sLastNames, MusicTalent.p_sReturn);
                for (i = 0; i < sLastNames_number; i++)
                {
                    string changed_name = MusicTalent.GetColumn(sLastNames, i, MusicTalent.p_sReturn);
                    // Every listed name must still exist in panel1 and be a UserControl1, or the
                    // cast or the next line fails.
                    UserControl1 us_changed = (UserControl1)this.panel1.Controls[changed_name];
                    us_changed.IsAccessible = true;

                    // The same end-note exclusion as in Op2_MouseUp, in the direction of the
                    // previous move. That note is not boxed because on release it becomes the end
                    // of the underline group.
                    if (!(i == 0 && last_width > 0 || i == sLastNames_number - 1 && last_width < 0))
                    {
                        // DisplayBox 0 clears the box.
                        us_changed.DisplayBox = 0;
                    }
                    MusicTalent.p_is_need_check_controls_top = true;
                }

                // Second pass: the notes under the new frame, read from p_theRectangle, which was
                // just updated.
                sLastNames = this.GetUnderLineControlNames();

                sLastNames_number = MusicTalent.CountOfString(sLastNames, MusicTalent.p_sReturn);

                for (i = 0; i < sLastNames_number; i++)
                {
                    string changed_name = MusicTalent.GetColumn(sLastNames, i, MusicTalent.p_sReturn);
                    UserControl1 us_changed = (UserControl1)this.panel1.Controls[changed_name];
                    us_changed.IsAccessible = true;

                    // With a positive width the first listed note is skipped, with a negative
                    // width the last; with width 0 neither is skipped.
                    if (!(i == 0 && p_theRectangle.Width > 0 || i == sLastNames_number - 1 && p_theRectangle.Width < 0))
                    {
                        // DisplayBox 2 marks notes that the release will change.
                        us_changed.DisplayBox = 2;
                    }
                    MusicTalent.p_is_need_check_controls_top = true;
                }
                // Saved so the next move, or the release, knows which boxes to clear.
                p_last_underlined_ctl_names = sLastNames;

                //擦除上一个矩形后，画上本次的矩形
                ControlPaint.DrawReversibleFrame(p_theRectangle, this.BackColor, FrameStyle.Thick);
            }
        }

        //鼠标释放动作:
        private void label92_MouseUp(object sender, MouseEventArgs e)
        {
            // label92 release: is_clear false, so each covered divisor is doubled.
            Op2_MouseUp(sender, e, false);
        }

        private void Op2_MouseUp(object sender, MouseEventArgs e, bool is_clear)
        {
            // Cleared for every button, so a right release also stops the frame from following the
            // pointer.
            MusicTalent.p_is_mouse_down2 = false;

            if (e.Button == MouseButtons.Left)
            {
                // The boxed list is dropped because the loop below resets DisplayBox on the notes
                // it changes.
                p_last_underlined_ctl_names = "";

                // After any move the height is 1, so an all-zero frame means there was no move
                // since the last reset; there is nothing to apply, and the previous frame is
                // cleared as well.
                if (p_theRectangle.Width == 0 && p_theRectangle.Height == 0)
                {
                    p_last_theRectangle = new Rectangle(0, 0, 0, 0);
                    return;
                }

                //擦除选择框
                ControlPaint.DrawReversibleFrame(p_theRectangle, this.BackColor, FrameStyle.Thick);

                int i, Lastcount;

                //对下划线将要更改音值的控件统计，保存undo历史
                string sLastNames2 = GetUnderLineControlNames();

                // Must be copied before the reset on the next line, because the direction test in
                // the loop reads p_last_theRectangle.
                p_last_theRectangle = p_theRectangle;


                // The reset comes after GetUnderLineControlNames, which reads p_theRectangle to
                // find the covered notes; swapping the order would return no notes.
                p_theRectangle = new Rectangle(0, 0, 0, 0); //擦除原来的选框!

                // Snapshot of the notes before they change; SetUndoChanges at the end of the loop
                // closes the same undo step, so both calls must wrap all the edits.
                SetUndoControls(sLastNames2); //保存整改前的字符串内容，以便撤消
                //逐一改变下划线并加长上下点
                Lastcount = MusicTalent.CountOfString(sLastNames2, MusicTalent.p_sReturn);
                for (i = 0; i < Lastcount; i++)
                {
                    string controlName_changed = MusicTalent.GetColumn(sLastNames2, i, MusicTalent.p_sReturn);
                    UserControl1 us_changed = (UserControl1)this.panel1.Controls[controlName_changed];
                    // Notes for which is_Symbol_for_DRM is true are left untouched;
                    // GetUnderLineControlNames already leaves them out of the list.
                    if (MusicTalent.is_Symbol_for_DRM(us_changed.MusicSymbol))
                    {
                        continue;
                    }
                    us_changed.DisplayBox = 0;

                    if (is_clear)
                    {
                        // label93 path: every covered note goes back to divisor 4 whatever it was.
                        us_changed.DevidedBy = 4;
                        us_changed.IsAccessible = true;
                    }
                    else
                    {
                        // label92 path: 4 becomes 8, 8 becomes 16, and so on. There is no upper
                        // cap here, unlike the bracket keys in op_key_in, which stop at 32.
                        us_changed.DevidedBy = us_changed.DevidedBy * 2;
                        us_changed.IsAccessible = true;
                    }

                    //将容器所在小节外围的下划线取消，一律改变为独立下划线
                    //考虑方向和关大括号：
                    if ((i == 0 && p_last_theRectangle.Width > 0) || (i == Lastcount - 1 && p_last_theRectangle.Width < 0))
                    {
                        // Only the end note in the drag direction reaches here, the one the move
                        // loop never boxed. It is passed to GetSoundInfo and gets DisplayBox 1
                        // instead of 0.
                        GetSoundInfo(us_changed, false, true);
                        us_changed.DisplayBox = 1;
                    }

                    MusicTalent.p_is_need_check_controls_top = true;
                }

                // Closes the undo step opened by SetUndoControls above.
                SetUndoChanges();
            }
        }

        /// <summary>
        /// 取得所选复合下划线区范围内的控件名称
        /// </summary>
        /// <returns></returns>
        private string GetUnderLineControlNames()
        {
            // A copy of the drag frame is made, so the conversion below does not change the shared
            // field.
            Rectangle rec = p_theRectangle;
            // Only X is converted to panel1 client coordinates; the query below uses just the left
            // and right edges.
            rec.X = panel1.PointToClient(rec.Location).X;

            // A leftward frame is normalised. Example: client X 250 with width -80 becomes X 170
            // with width 80, so Left is always less than or equal to Right.
            if (rec.Width < 0)
            {
                rec.X += rec.Width;
                rec.Width *= -1;
            }

            string[] sound_ctls;
            UserControl1 us;
            string tmp;

            string curCtlName = MusicTalent.p_cur_control_name;
            // The track filter is the first comma field of the current control's Tag, converted to
            // an integer. This throws if p_cur_control_name does not name a control in panel1.
            tmp = panel1.Controls[curCtlName].Tag.ToString();
            tmp = MusicTalent.GetColumn(tmp, 0, ",");
            tmp = MusicTalent.MyConvertToInt32(tmp).ToString();

            //水平滚动条距离:会偏移
            int panel1_HorizontalScroll_Value = panel1.HorizontalScroll.Value;

            //左:最右边的音符靠近边界，所以增加三个像素
            sound_ctls = MusicTalent.GetSortedSoundControlNames("SOUND", tmp,
                rec.Left + panel1_HorizontalScroll_Value + 3,
                rec.Right + panel1_HorizontalScroll_Value - 3,
                false, false, false, MusicTalent.p_nCur_track_no);

            // Each kept name is appended with a trailing MusicTalent.p_sReturn; if no note is
            // found, the result stays empty and callers loop zero times.
            string res = "";
            int i;
            string controlName;

            for (i = 0; i < sound_ctls.Length; i++)
            {
                controlName = sound_ctls[i];
                // A null entry ends the list; any entries after it are not read.
                if (controlName == null)
                {
                    break;
                }
                // Each entry is '@'-separated, and the control name is its third field.
                string tmps = MusicTalent.GetColumn(controlName, 2, "@");
                us = (UserControl1)this.panel1.Controls[tmps];

                // Notes for which is_Symbol_for_DRM is true are filtered here, so neither the
                // boxing nor the underline loops see them.
                if (MusicTalent.is_Symbol_for_DRM(us.MusicSymbol))
                {
                    continue;
                }

                res += (tmps + MusicTalent.p_sReturn);
            }

            return res;
        }


        //以此点结束的范围:形成下划线:并对相应的音符删除8分音设置
        //鼠标按下动作:
        private void label93_MouseDown(object sender, MouseEventArgs e)
        {
            // label93 shares the press and move behaviour of label92; its release passes is_clear
            // true, which resets covered notes to divisor 4.
            Op2_MouseDown(sender, e);
        }

        //鼠标移动动作:
        private void label93_MouseMove(object sender, MouseEventArgs e)
        {
            Op2_MouseMove(sender, e);
        }

        //鼠标松开动作:
        private void label93_MouseUp(object sender, MouseEventArgs e)
        {
            Op2_MouseUp(sender, e, true);
        }
        #endregion

        #region 捕获键消息函数
        /// <summary>
        /// 按下按键时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox2_KeyDown(object sender, KeyEventArgs e)
        {
            // Key-down only forwards to ResolveKeyDown01; note entry is driven from
            // textBox2_KeyUp.
            ResolveKeyDown01(e);
        }

        /// <summary>
        /// Takes a normalised key string from textBox2_KeyUp and changes the current octave,
        /// divisor, dot or symbol, inserting a note for symbol keys. It is called for every key
        /// that reaches it, so strings that match no branch do nothing.
        /// </summary>
        private void op_key_in(string s)
        {
            int level;
            string sCur_sound_level8;
            string before_num = "";

            // The numeric-keypad minus arrives under its key name and is treated like the main
            // minus key.
            if (s == "SUBTRACT")
            {
                s = "-";
            }

            // The duration keys '8', '-', '=' and backslash all become "8", and before_num
            // remembers which one it was. Example: '-' gives s "8" with before_num "-", and a bare
            // '8' gives before_num "".
            if (s == "8" || s == "-" || s == "=" || s == "\\")
            {
                before_num = s;
                if (before_num == "8") //双击8
                {
                    before_num = "";
                }

                s = "8";
            }
            else if (s.IndexOf("NUMPAD") == 0)
            {
                // A keypad key name such as "NUMPAD5" becomes "5".
                s = s.Substring(6, 1);
            }
            else if (s == "DECIMAL") //小键盘小数点
            {
                s = ".";
            }

            if (s == "UP" || s == "DOWN") //上下箭头
            {
                // Octaves are encoded as "C", "B", "A" for -3, -2, -1 and "0" to "3" for 0 to 3;
                // an empty value counts as 0.
                sCur_sound_level8 = MusicTalent.p_cur_sound_level8;

                level = 0;
                if (sCur_sound_level8 != "")
                {
                    if ("ABC".IndexOf(sCur_sound_level8) >= 0)
                    {
                        level = -1 * ("ABC".IndexOf(sCur_sound_level8) + 1);
                    }
                    else
                    {
                        level = Convert.ToInt16(sCur_sound_level8);
                    }
                }

                if (s == "UP")
                {
                    level += 1;
                }
                else
                {
                    level -= 1;
                }

                // Out-of-range results are dropped, but SetObjectInfo still runs. Example: "A"
                // plus UP gives 0, stored as "CBA0123"[3] = "0" with image 11; "3" plus UP gives
                // 4, which is ignored.
                if (level >= -3 && level <= 3)
                {
                    MusicTalent.frmMain.toolStripDropDownButton1.ImageIndex = 11 - level;
                    MusicTalent.p_cur_sound_level8 = "CBA0123".Substring(3 + level, 1);
                }

                //只设置音的高低八度音
                MusicTalent.p_need_set_sound_info_type = "SOUND_LEVEL8";
                SetObjectInfo(false);
            }
            else if (s == "[" || s == "]" || s == "\\") //括号键
            {
                if (s == "\\")
                {
                    level = 4;
                }
                else
                {
                    // '[' halves and ']' doubles the current divisor. Example: 8 with ']' gives
                    // 16, and 32 with ']' gives 64, which is then rejected.
                    level = MusicTalent.p_cur_sound_devided_by;
                    if (s == "[")
                    {
                        level /= 2;
                    }
                    else
                    {
                        level *= 2;
                    }
                }

                if (level >= 4 && level <= 32)
                {
                    // The image index starts at 15 for divisor 4 and rises by one for each
                    // doubling, so 8 gives 16, 16 gives 17 and 32 gives 18.
                    MusicTalent.frmMain.toolStripDropDownButton3.ImageIndex = 15 + (int)Math.Log(level, 2) - 2;
                    MusicTalent.p_cur_sound_devided_by = level;
                }

                //只设置音的最小时值
                MusicTalent.p_need_set_sound_info_type = "DEVIDED_BY";
                SetObjectInfo(false);
            }
            else if (s == ".") //点
            {
                //附点切换
                MusicTalent.frmMain.toolStripButton4.Checked = !MusicTalent.frmMain.toolStripButton4.Checked;
                // The toggle sets the button state, and calling its click handler directly applies
                // that state before SetObjectInfo(true) updates the note.
                MusicTalent.frmMain.toolStripButton4_Click(this, null);
                SetObjectInfo(true);
            }

            else if (s == "?") //问号
            {
                //换逗点切换
                MusicTalent.frmMain.toolStripButton9.Checked = !MusicTalent.frmMain.toolStripButton9.Checked;
                // Same pattern as the dot key, using toolStripButton9.
                MusicTalent.frmMain.toolStripButton9_Click(this, null);
                SetObjectInfo(true);
            }
            else //01234670
            {
                // The index is a position in the string and is remapped below for some keys: "0"
                // becomes 8, "8" becomes 0, "X" becomes 10 and "~" becomes 9. Digits 1 to 7 keep
                // their own value.
                level = "012345678X-~".IndexOf(s); //增加~号表示顿音退音标记
                if (level >= 0)
                {
                    // A divisor below 4 is raised to a quarter before any symbol is set.
                    if (MusicTalent.p_cur_sound_devided_by < 4)
                    {
                        MusicTalent.frmMain.toolStripDropDownButton3.ImageIndex = 15; //4分
                        MusicTalent.p_cur_sound_devided_by = 4;
                    }

                    // Both '0' and 'X' reset the octave to "0" (image 11); 'X' then uses
                    // MusicTalent.p_cur_sound_X as the symbol instead of the letter.
                    if (s == "0" || s == "X")
                    {
                        int i4 = 0;

                        MusicTalent.frmMain.toolStripDropDownButton1.ImageIndex = 11 - i4;
                        MusicTalent.p_cur_sound_level8 = "CBA0123".Substring(3 + i4, 1);

                        if (s == "0")
                        {
                            level = 8; //0按钮设置的是0(转义)
                            s = "0";
                        }
                        else
                        {
                            level = 10;//X;
                            s = MusicTalent.p_cur_sound_X;
                        }
                    }
                    else if (s == "~")
                    {
                        // '~' resets the octave to "0" and the divisor to 4, then sets symbol "-"
                        // with index 9.
                        int i4 = 0;

                        MusicTalent.frmMain.toolStripDropDownButton1.ImageIndex = 11 - i4;
                        MusicTalent.p_cur_sound_level8 = "CBA0123".Substring(3 + i4, 1);

                        i4 = 4; //4分音符

                        MusicTalent.frmMain.toolStripDropDownButton3.ImageIndex = 15 + (int)Math.Log(i4, 2) - 2;
                        MusicTalent.p_cur_sound_devided_by = i4;
                        level = 9;
                        s = "-";
                    }
                    else if (s == "8")
                    {
                        // A bare '8' resets the octave to "0" and the divisor to 4. A duration key
                        // sets only the divisor ('-' 8, '=' 16, backslash 4) and leaves the octave
                        // as it was.
                        level = 0; //8按钮设置为8
                        if (before_num == "")
                        {
                            int i4 = 0;

                            MusicTalent.frmMain.toolStripDropDownButton1.ImageIndex = 11 - i4;
                            MusicTalent.p_cur_sound_level8 = "CBA0123".Substring(3 + i4, 1);

                            i4 = 4; //4分音符

                            MusicTalent.frmMain.toolStripDropDownButton3.ImageIndex = 15 + (int)Math.Log(i4, 2) - 2;
                            MusicTalent.p_cur_sound_devided_by = i4;
                        }
                        else
                        {
                            if (before_num == "-" || before_num == "=" || before_num == "\\")
                            {
                                int devided_by = 4;
                                if (before_num == "-")
                                {
                                    devided_by = 8;
                                }
                                else if (before_num == "=")
                                {
                                    devided_by = 16;
                                }

                                MusicTalent.frmMain.toolStripDropDownButton3.ImageIndex =
                                    15 + (int)Math.Log(devided_by, 2) - 2;

                                MusicTalent.p_cur_sound_devided_by = devided_by;
                            }
                        }

                        s = "8";
                    }

                    // The divisor is applied before the symbol, so an inserted note gets the
                    // duration chosen by this same key.
                    MusicTalent.p_need_set_sound_info_type = "DEVIDED_BY";
                    SetObjectInfo(false);

                    MusicTalent.p_cur_sound_12345670 = s;
                    MusicTalent.Set12345670dash_Checked(level, true, false);

                    MusicTalent.p_need_set_sound_info_type = "SOUND_12345670";
                    SetObjectInfo(false);

                    // Every accepted symbol except "8" inserts at once through button1_Click; the
                    // duration keys only change the settings for the next note.
                    if (s != "8")
                    {
                        button1_Click(this, null); //直接插入数字
                    }

                    // After any accepted symbol key, the dot button and toolStripButton9, 5 and 6
                    // are unchecked and their handlers are run, so those marks do not carry over
                    // to the next note.
                    MusicTalent.frmMain.toolStripButton4.Checked = false;
                    MusicTalent.frmMain.toolStripButton4_Click(this, null);

                    MusicTalent.frmMain.toolStripButton9.Checked = false;
                    MusicTalent.frmMain.toolStripButton9_Click(this, null);

                    MusicTalent.frmMain.toolStripButton5.Checked = false;
                    MusicTalent.frmMain.toolStripButton5_Click(this, null);
                    MusicTalent.frmMain.toolStripButton6.Checked = false;
                    MusicTalent.frmMain.toolStripButton6_Click(this, null);
                }
            }
        }

        /// <summary>
        /// 松开按键时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox2_KeyUp(object sender, KeyEventArgs e)
        {
            // ResolveKeyUp01 runs for every key, including Alt and Ctrl combinations, which then
            // stop before any note handling.
            ResolveKeyUp01(e);

            if (e.Alt || e.Control)
            {
                return;
            }

            int delta_x;

            // Keys.ToString puts modifiers after a comma. Example: Shift+9 gives "D9, SHIFT",
            // split into s "D9" and flag "SHIFT"; a plain 5 gives "D5" with an empty flag.
            string s = e.KeyData.ToString().ToUpper();

            string flag = MusicTalent.GetColumn(s, 1, ",").Trim();

            s = MusicTalent.GetColumn(s, 0, ",");

            if (flag == "")
            {
                // Top-row digits arrive as "D0" to "D9" and are reduced to the digit; other
                // two-letter names such as "F2" stay as they are.
                if (s.Length == 2)
                {
                    if (s.Substring(0, 1) == "D")
                    {
                        s = s.Substring(1, 1);
                    }
                }
                else if ("ABCDEFG".IndexOf(s) >= 0)
                {
                    //捕获 ABCDEFG
                    MusicTalent.p_cur_graphic_name = "和弦类,"+s;
                    // The letters A to G stop here after choosing a chord graphic, so they never
                    // reach op_key_in or the mode checks below.
                    return;
                }
            }
            else
            {
                // Every modified key returns here; only Shift+9 and Shift+0 do anything, choosing
                // the left and right bracket graphics.
                if (flag == "SHIFT")
                {
                    if (s == "D9") //左括号
                    {
                        MusicTalent.p_cur_graphic_name = "常用2_左括号";
                        return;
                    }
                    //右括号
                    else if (s == "D0")
                    {
                        MusicTalent.p_cur_graphic_name = "常用2_右括号";
                    }
                }
                return;
            }

            // Punctuation key names are turned into the characters that op_key_in compares
            // against.
            if (s == "OEMTILDE")// "~")
            {
                s = "~";
            }
            else if (s == "OEMMINUS") //"-")
            {
                s = "-";
            }
            else if (s == "OEMPERIOD") //"."
            {
                s = ".";
            }
            else if (s == "OEMQUESTION")// "?"
            {
                s = "?";
            }
            else if (s == "OEM5" || s == "OEMPIPE") //"|"
            {
                s = "\\";
            }
            else if (s == "OEMOPENBRACKETS" || s == "OEM4") //"{"
            {
                s = "[";
            }
            else if (s == "OEM6" || s == "OEMCLOSEBRACKETS") //"}"
            {
                s = "]";
            }
            else if (s == "OEMPLUS")//"=") //加号
            {
                s = "=";
            }

            // In note-entry mode, a space without Shift commits the control currently being placed
            // by calling the mouse-up handler that matches its type; any other key falls through
            // to op_key_in.
            if (MusicTalent.p_is_in_cursor_mode == false)
            {
                if (e.Shift == false && e.KeyValue == 32) // " ")
                {
                    if (MusicTalent.p_type_of_control_cur_putting == "SOUND")
                    {
                        this.userControl11_MouseUp(this, null);
                    }
                    else if (MusicTalent.p_type_of_control_cur_putting == "INSTRUMENT")
                    {
                        this.userControl21_MouseUp(this, null);
                    }
                    else if (MusicTalent.p_type_of_control_cur_putting == "SECTION")
                    {
                        this.userControl31_MouseUp(this, null);
                    }
                    else if (MusicTalent.p_type_of_control_cur_putting == "GRAPHIC")
                    {
                        this.userControl41_MouseUp(this, null);
                    }
                    else if (MusicTalent.p_type_of_control_cur_putting == "REMARK")
                    {
                        this.userControl51_MouseUp(this, null);
                    }
                    else if (MusicTalent.p_type_of_control_cur_putting == "PICTURE")
                    {
                        this.userControl61_MouseUp(this, null);
                    }

                    return;
                }
            }
            else
            {
                // In cursor mode, space moves the input box one step (Shift reverses the
                // direction), Enter runs the join-to-next-track command and Backspace runs the
                // join-to-previous-track command.
                if (e.KeyValue == 32) //" ")
                {
                    if (e.Shift == false)
                    {
                        delta_x = MusicTalent.p_dlt_x_for_per_space;
                    }
                    else
                    {
                        delta_x = -1 * MusicTalent.p_dlt_x_for_per_space;
                    }

                    // When MusicTalent.p_is_get_music_from_mouse is set, space inserts a note
                    // instead of moving the box.
                    if (MusicTalent.p_is_get_music_from_mouse)
                    {
                        button1_Click(this, null); //插入音标
                        return;
                    }

                    textBox2.Left += delta_x;

                    int p_selected_ctl_names_len = MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn);


                    // The nearest note is pushed right only when nothing is selected.
                    if (p_selected_ctl_names_len == 0)
                    {
                        insertBlank(MusicTalent.p_right_nearest_ctl_name, MusicTalent.p_def_points_for_moving_to_right, ""); //将鼠标下侧的那个音符右移一个位置
                    }
                    return;
                }
                else if (e.KeyValue == 13) //回车
                {
                    接到到下轨开头ToolStripMenuItem_Click(this, null); //回车
                    return;
                }
                else if (e.KeyValue == 8) //backspace
                {
                    接到上轨ToolStripMenuItem_Click(this, null); //backspace
                    return;
                }
            }

            if (e.Alt == false && e.Control == false)
            {
                //选中态:改变选中态的音符的上下八度；增，删附点，加下划线
                op_key_in(s);

                if (MusicTalent.p_is_in_cursor_mode)
                {
                    // Key values used: 46 Delete, 39 Right, 37 Left, 119 F8, 120 F9, 113 F2.
                    if (e.KeyValue == 46) //Delete
                    {
                        SelectedControlsDeleting(GetSelectedControlNames(), true);
                    }
                    else if (e.KeyValue == 39 || e.KeyValue == 37)
                    {
                        getLeftRightNearlyControlName();
                        // The argument is true for the Right arrow, selecting the next note
                        // instead of the previous one.
                        SelectLastOrNextCtl(e.KeyValue == 39);
                    }
                    else if (e.KeyValue == 119) //F8
                    {
                        try
                        {
                            // F8 toggles the property window, binds it to the current control and
                            // records that control for undo before the window is shown; any
                            // exception in this sequence is swallowed.
                            ResolvePropertyGrid(!p_property_frm1.Visible);

                            p_property_frm1.propertyGrid1.SelectedObject =
                                this.panel1.Controls[MusicTalent.p_cur_control_name];
                            SetUndoControls(MusicTalent.p_cur_control_name);

                            p_property_frm1.Show(this.Parent);
                        }
                        catch
                        {

                        }
                    }

                    if (e.KeyValue == 120) //F9
                    {
                        toolStripMenuItem3_Click(this, null);
                        return;
                    }

                    if (e.KeyValue == 113) //F2
                    {
                        ResolveRemarkEdit();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 鼠标释放的时候时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox2_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Right-clicking the input box opens contextMenuStrip4 at the pointer's screen
                // position.
                this.contextMenuStrip4.Show(Cursor.Position.X, Cursor.Position.Y);
            }
        }

        /// <summary>
        /// Turns clipboard text into notes: each clipboard line goes to the next track down, and
        /// each ')'-terminated token of the form symbol(high/low/duration is inserted at the input
        /// box.
        /// </summary>
        private void 从OCR文本串粘贴ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string a, b, c, d, f, g, h, i;

            int j, k, l, m, n;
            string tmpSound_level = "0";
            int tmpDevidedBy = 4;

            // The original box position is kept so each clipboard line starts at the same X, one
            // track interval lower than the previous line.
            int textBoxOrgLeft; int textBoxOrgTop; textBoxOrgLeft = this.textBox2.Left;
            textBoxOrgTop = this.textBox2.Top;

            b = Clipboard.GetText();
            l = MusicTalent.CountOfString(b, MusicTalent.p_sReturn);
            for (j = 0; j < l; j++)
            {
                d = this.textBox2.Tag.ToString();
                this.textBox2.Left = textBoxOrgLeft;
                // The track interval is read from the first '@' field of the box's Tag; line j is
                // placed j intervals below the start.
                this.textBox2.Top = textBoxOrgTop + j * MusicTalent.MyGetTrackIntervalFromTag(MusicTalent.GetColumn(d, 0, "@"), false);
                c = MusicTalent.GetColumn(b, j, MusicTalent.p_sReturn);

                // Only the text before ",识别结果=" is used, and only the part after ")行=" when that
                // marker is present.
                c = MusicTalent.GetColumn(c, 0, ",识别结果=");
                if (c.IndexOf(")行=") >= 0)
                {
                    c = MusicTalent.GetColumn(c, 1, ")行=");
                }
                m = MusicTalent.CountOfString(c, ")");

                for (k = 0; k < m; k++)
                {
                    // One or two following tokens whose symbol is "." become dots on this note.
                    // Those dot tokens then fail the symbol test below, so they are not inserted
                    // on their own.
                    int K_AttachingPoint = 0;
                    if (k + 1 < m)
                    {
                        f = MusicTalent.GetColumn(c, k + 1, ")");
                        f = MusicTalent.GetColumn(f, 0, "(");
                        if (f == ".")
                        {
                            K_AttachingPoint++;
                            if (k + 2 < m)
                            {
                                g = MusicTalent.GetColumn(c, k + 2, ")");
                                g = MusicTalent.GetColumn(g, 0, "(");
                                if (g == ".")
                                {
                                    K_AttachingPoint++;
                                }
                            }
                        }
                    }

                    a = MusicTalent.GetColumn(c, k, ")");
                    d = MusicTalent.GetColumn(a, 0, "(");

                    // The empty check is needed because IndexOf("") returns 0, which would let an
                    // empty token through.
                    if (d != "" && "01234567-X".IndexOf(d) >= 0)
                    {
                        tmpSound_level = "0";
                        tmpDevidedBy = 4;
                        f = MusicTalent.GetColumn(a, 1, "(");
                        if (f != "")
                        {
                            g = MusicTalent.GetColumn(f, 0, "/");
                            h = MusicTalent.GetColumn(f, 1, "/");
                            i = MusicTalent.GetColumn(f, 2, "/");

                            // The first field 1 to 4 sets a high octave directly. Otherwise the
                            // second field 1 to 4 maps to a low octave, where 2 gives "ABCD"[1] =
                            // "B". If neither is set, the octave stays "0".
                            if (g != "" && "1234".IndexOf(g) >= 0)
                            {
                                tmpSound_level = g;
                            }
                            else if (h != "" && "1234".IndexOf(h) >= 0)
                            {
                                n = MusicTalent.MyConvertToInt32(h);
                                tmpSound_level = "ABCD".Substring(n - 1, 1);
                            }

                            if ("1234".IndexOf(i) >= 0)
                            {
                                n = MusicTalent.MyConvertToInt32(i);
                                // The duration field n gives divisor 2^n × 4. Example: 1 gives 8
                                // and 3 gives 32; with no field the divisor stays 4.
                                tmpDevidedBy = (int)Math.Pow(2, n) * 4;
                            }
                        }

                        this.userControl11.MusicSymbol = d;
                        this.userControl11.Sound_level = tmpSound_level;
                        this.userControl11.DevidedBy = tmpDevidedBy;
                        this.userControl11.AttachingPoint = K_AttachingPoint;
                        this.userControl11.Half_Up_Down = "";

                        //上面都只是在临时变量中记录下声音的信息，还没有修改当前的选中点信息到用户控件中
                        int seqn = MusicTalent.p_cur_child_form_seqn;
                        //这一步将临时变量中声音的信息真正传到了用户控件
                        MusicTalent.p_child_form_names[seqn].GetSoundInfo(this.userControl11, true, false);
                        // InsertSound runs only after GetSoundInfo has copied the staged values
                        // from userControl11.
                        InsertSound(d, true);

                    }
                }
            }
        }

        #region 鼠标移动到上下八度的小箭头时出现提示信息

        /// <summary>
        /// Status-bar hints for the octave and underline tool labels; each leave handler clears the
        /// hint with an empty string.
        /// </summary>
        private void label91_MouseEnter(object sender, EventArgs e)
        {
            MusicTalent.MyBottomPrompt("点此或按向上方向键调高8度,按Q则设置到高8度!");
        }

        private void label91_MouseLeave(object sender, EventArgs e)
        {
            MusicTalent.MyBottomPrompt("");
        }

        #endregion

        #region 鼠标移动到划线工具标签上时出现提示信息

        private void label92_MouseEnter(object sender, EventArgs e)
        {
            MusicTalent.MyBottomPrompt("以此点开始画线,则增加下划线(变成8分,16分,32分,64分音符),按-号直接设置成8分音,=号设置成16分音!");
        }

        private void label93_MouseEnter(object sender, EventArgs e)
        {
            MusicTalent.MyBottomPrompt("以此点开始画线,则删除下划线(变成四分音符),按\\键则单个设置成4分音符!");
        }

        private void label94_MouseEnter(object sender, EventArgs e)
        {
            MusicTalent.MyBottomPrompt("点此或按向下方向键调低8度,按A则设置到低8度!");
        }

        private void label95_MouseEnter(object sender, EventArgs e)
        {
            MusicTalent.MyBottomPrompt("点此或按.设置/取消附点!");
        }

        private void label92_MouseLeave(object sender, EventArgs e)
        {
            MusicTalent.MyBottomPrompt("");
        }

        private void label93_MouseLeave(object sender, EventArgs e)
        {
            MusicTalent.MyBottomPrompt("");
        }

        private void label94_MouseLeave(object sender, EventArgs e)
        {
            MusicTalent.MyBottomPrompt("");
        }

        private void label95_MouseLeave(object sender, EventArgs e)
        {
            MusicTalent.MyBottomPrompt("");
        }


        #endregion

        private void userControl71_MouseEnter(object sender, EventArgs e)
        {
            // Forwards to the shared enter and leave handlers with index 7.
            op_MouseEnter(sender, e, 7);
        }

        private void userControl71_MouseLeave(object sender, EventArgs e)
        {
            op_MouseLeave(sender, e, 7);
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {//工具条:复制
            // The toolbar items below reuse the context-menu handlers so both paths behave the
            // same.
            this.c复制ToolStripMenuItem_Click(this, null);
        }
        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {//工具条:删除选中
            this.toolStripMenuItem2_Click(this, null);
        }
        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {//工具条:属性
            this.p属性ToolStripMenuItem_Click(this, null);
        }
        private void toolStripMenuItem7_Click(object sender, EventArgs e)
        {//工具条:接到上轨
            this.接到上轨ToolStripMenuItem_Click(this, null);
            // After joining tracks, SetExtendPanel(null, false) is also called, which the plain
            // menu command does not do.
            SetExtendPanel(null, false);
        }
        private void toolStripMenuItem8_Click(object sender, EventArgs e)
        {//工具条:接到下轨开头
            this.接到到下轨开头ToolStripMenuItem_Click(this, null);
            SetExtendPanel(null, false);
        }

        private void toolStripMenuItem9_Click(object sender, EventArgs e)
        {//工具条:与前音合并
            this.toolStripMenuItem3_Click(this, null);
        }
        private void toolStripMenuItem10_Click(object sender, EventArgs e)
        {//工具条:音符前插空
            this.op_push_objects(true);
        }

        private void toolStripMenuItem11_Click(object sender, EventArgs e)
        {//工具条:音符后插空
            // The selected note stays and everything after it moves; with no selection the push
            // starts at the caret, the same as 音符前插空.
            if (MusicTalent.p_cur_control_name == "")
            {
                this.toolStripMenuItem10_Click(this, null);
            }
            else
            {
                // The selected control is passed both as the place to push from and as the third
                // argument, unlike the space-key path, which passes "".
                insertBlank(MusicTalent.p_cur_control_name, MusicTalent.p_def_points_for_moving_to_right, MusicTalent.p_cur_control_name);
            }
        }

        private void panel1_SizeChanged(object sender, EventArgs e)
        {
        }

        private void toolStripMenuItem12_Click(object sender, EventArgs e)//工具条:将选中音符和弦化
        {
            // Turns the selected notes into a chord through SelectedControlsToChord135.
            SelectedControlsToChord135();
        }

        #region  重载方法:在各个子窗口上进行操作时，转给主窗口执行
        public void userControl11_KeyDown(object sender, KeyEventArgs e)
        {
            // These are public so child controls can route their key-down events to the same
            // ResolveKeyDown01 used by textBox2.
            ResolveKeyDown01(e);
        }

        public void userControl51_KeyDown(object sender, KeyEventArgs e)
        {
            ResolveKeyDown01(e);
        }

        #endregion

        #region 有关修饰键的相对应捕获引擎

        /// <summary>
        /// 捕获框失去焦点时,取消修饰键的状态设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox1_Leave(object sender, EventArgs e)
        {
            // A key released while focus is elsewhere is not seen here, so all three modifier
            // flags are cleared when the capture box loses focus.
            MusicTalent.p_is_alt_key_down = false;
            MusicTalent.p_is_ctl_key_down = false;
            MusicTalent.p_is_shift_key_down = false;
        }

        #endregion

        private void textBox3_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                // Enter (13) reruns the text-changed handler to apply the typed value.
                this.textBox3_TextChanged(this, null);
            }
        }

        private void richTextBox18_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape (27) ends editing through the same path as losing focus.
            if (e.KeyValue == 27)
            {
                this.richTextBox18_Leave(this, null);
            }
        }

        private void richTextBox18_Leave(object sender, EventArgs e)
        {
            // Hides the editor and gives focus back to the remark control. DisplayBox is set to 0
            // and then 1, with DoEvents after each, so both states are painted, and the shortcuts
            // are enabled again.
            richTextBox18.Visible = false;
            userControl5x.Focus();
            userControl5x.DisplayBox = 0;
            Application.DoEvents();
            userControl5x.DisplayBox = 1;
            Application.DoEvents();

            SetEditShortCurKeys(true);
        }

        private void richTextBox18_TextChanged(object sender, EventArgs e)
        {
            // The label text follows each edit; DoEvents lets the control resize before its width
            // is read below.
            userControl5x.LabelText = richTextBox18.Text;
            Application.DoEvents();
            //文本编辑区自适应容器宽度和高度:
            int y = userControl5x.Width;
            // The editor is at least 100 pixels wide, and its height is the label height plus one
            // line of the label font.
            if (y < 100)
            {
                y = 100;
            }

            richTextBox18.Width = y;

            richTextBox18.Height = userControl5x.Height + (userControl5x.LabelFont).Height;
        }

        private void 文本编辑ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ResolveRemarkEdit();
        }

        #region 在文本控件的输入条件下,禁止快捷键的使用:因为会影响字母的输入!
        private void richTextBox18_Enter(object sender, EventArgs e)
        {
            // While a text box is being typed in, copy, cut, paste and select-all on the main menu
            // are disabled, so their shortcut keys do not take over letter input.
            SetEditShortCurKeys(false);
        }

        private void textBox18_Enter(object sender, EventArgs e)
        {
            SetEditShortCurKeys(false);
        }

        private void textBox18_Leave(object sender, EventArgs e)
        {
            // Same close-down as richTextBox18_Leave, except that focus is not moved back to the
            // remark control.
            textBox18.Visible = false;
            userControl5x.DisplayBox = 0;
            Application.DoEvents();
            userControl5x.DisplayBox = 1;
            Application.DoEvents();
            SetEditShortCurKeys(true);
        }

        private void SetEditShortCurKeys(bool is_enabled)
        {
            MusicTalent.frmMain.copyToolStripMenuItem.Enabled = is_enabled;
            MusicTalent.frmMain.cutToolStripMenuItem.Enabled = is_enabled;
            MusicTalent.frmMain.pasteToolStripMenuItem.Enabled = is_enabled;
            MusicTalent.frmMain.selectAllToolStripMenuItem.Enabled = is_enabled;
        }
        #endregion

        private void 设置乐器信息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Acts only when the current control is an instrument.
            if (MusicTalent.p_cur_control_name != ""
                && MusicTalent.GetTypeOfControl(MusicTalent.p_cur_control_name) == MusicTalent.p_const_type_instrument)
            {
                frmSetInstrumentInfo frmSetInstrumentInfo01 = new frmSetInstrumentInfo();
                this.userControl2x = (UserControl2)panel1.Controls[MusicTalent.p_cur_control_name];
                string s = userControl2x.BigBaseTone;
                // Each box is checked when BigBaseTone does not contain the matching "H1" to "H4"
                // marker. The dialog is modal and is disposed afterwards; no result is read back
                // here.
                frmSetInstrumentInfo01.checkBox1.Checked = s.IndexOf("H1") < 0;
                frmSetInstrumentInfo01.checkBox2.Checked = s.IndexOf("H2") < 0;
                frmSetInstrumentInfo01.checkBox3.Checked = s.IndexOf("H3") < 0;
                frmSetInstrumentInfo01.checkBox4.Checked = s.IndexOf("H4") < 0;
                frmSetInstrumentInfo01.ShowDialog();
                frmSetInstrumentInfo01.Dispose();
            }
        }

        #region 菜单操作: 复制音符
        private void toolStripMenuItem13_Click(object sender, EventArgs e)
        {
            // All three menu items copy the selected notes; none of them cuts.
            op_selected_objs_cmd_copy_or_cut(true);
        }

        private void toolStripMenuItem14_Click(object sender, EventArgs e)
        {
            op_selected_objs_cmd_copy_or_cut(true);
        }

        private void toolStripMenuItem15_Click(object sender, EventArgs e)
        {
            op_selected_objs_cmd_copy_or_cut(true);
        }
        #endregion

        #region 音轨标签调节行间距

        public void label_track_no_MouseDown(object sender, MouseEventArgs e)
        {
            Label tmpCtl = (Label)sender;
            // Records the grab offset inside the label and the label's starting top, against which
            // each move and the release measure the change.
            p2_track_no_last_mouse_Y = e.Y;
            p2_track_no_last_top = tmpCtl.Top;
            p2_is_track_no_mousedown = true;
        }

        public void label_track_no_MouseMove(object sender, MouseEventArgs e)
        {
            if (p2_is_track_no_mousedown == true)
            {
                Label tmpCtl = (Label)sender;
                // e.Y is relative to the label, which moves with the drag, so adding this offset
                // keeps the grab point under the pointer.
                int acc_Y = e.Y - p2_track_no_last_mouse_Y;
                int top = tmpCtl.Top + acc_Y;

                int delta_top01 = top - p2_track_no_last_top;

                int min_pos_y2_mod_by;
                int sum_of_pos_y2_mod_by;

                min_pos_y2_mod_by = MusicTalent.p_min_pos_y2_mod_by;
                sum_of_pos_y2_mod_by = MusicTalent.p_pos_y2_mod_by + delta_top01;

                // More than 40 pixels down from the starting top ends the drag at once; the label
                // keeps its last accepted position.
                if (delta_top01 > 40)
                {
                    p2_is_track_no_mousedown = false;
                    MusicTalent.MyBottomPrompt("音轨间距每次调节大小不能>40!");
                    return;
                }

                // The spacing may not fall below MusicTalent.p_min_pos_y2_mod_by. Example: spacing
                // 60 with minimum 40 and an upward drag of 25 gives 35, which ends the drag.
                if (sum_of_pos_y2_mod_by < min_pos_y2_mod_by)
                {
                    p2_is_track_no_mousedown = false;
                    MusicTalent.MyBottomPrompt("音轨间距不能<" + min_pos_y2_mod_by);
                    return;
                }
                tmpCtl.Top = top;
            }
        }

        /// <summary>
        /// 在音轨编号上右键调音轨间距
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_track_no_MouseUp(object sender, MouseEventArgs e)
        {
            p2_is_track_no_mousedown = false;

            Label tmpCtl = (Label)sender;
            string s;
            // A right click takes the track number from the label name after "=" (for example
            // "...=3" gives 3), makes it the current track and opens contextMenuStrip6 at the
            // label.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                s = tmpCtl.Name;
                s = MusicTalent.GetColumn(s, 1, "=");
                MusicTalent.p_nCur_track_no = MusicTalent.MyConvertToInt32(s);
                this.contextMenuStrip6.Show(tmpCtl, 10, 10);
            }
            else
            {
                int delta_top;
                // A left release applies the total move. The accepted spacing is stored, positions
                // are refreshed, margins are reset, the symbols are rearranged and the score is
                // marked as edited.
                delta_top = tmpCtl.Top - p2_track_no_last_top;
                if (delta_top != 0)
                {
                    int min_delta;
                    int sum_delta;
                    min_delta = MusicTalent.p_min_pos_y2_mod_by;
                    sum_delta = MusicTalent.p_pos_y2_mod_by + delta_top;
                    if (sum_delta >= min_delta)
                    {
                        MusicTalent.p_pos_y2_mod_by = sum_delta;
                        MusicTalent.Refresh_Pos_Y_Mod_By();
                        InitMargin();
                        CMD_Arrange(MusicTalent.p_cur_distance_for_symbols, true, 1);
                        MusicTalent.p_has_been_edited = true;
                    }
                    else
                    {
                        // If the new spacing would fall below the minimum, nothing is applied and
                        // only the prompt is shown.
                        MusicTalent.MyBottomPrompt("音轨间距不能<" + min_delta.ToString());
                    }
                }
            }
        }
        #endregion
    }
}
