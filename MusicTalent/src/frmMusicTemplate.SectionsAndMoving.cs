/*
 * Lets the user place, drag, resize and copy section-line controls (UserControl3) on the score
 * panel, and moves whole selections with them. A placement starts in InsertSection, which adds a
 * floating control and leaves cursor mode, and ends in userControl31_MouseUp02, which snaps it to
 * a row, names it and tags it. A drag runs MouseDown, then MouseMove, then MouseUp;
 * SelectedControlsMoving and MyMovingForOneCtl do the group move. Each moved or placed control
 * gets a Tag of row, x, y, width and a fifth field, and is listed under "tag@name" in
 * p_ListBoxS[row]. MyGetPosYInfoAfterMultiPage turns a panel y into the page, row and snapped y
 * used for those tags. The shared state is MusicTalent's static flags and the form field
 * userControl3x.
 */
using System;

using System.Drawing;
using System.Windows.Forms;

using MyControls;



namespace MusicTalent
{
    public partial class frmMusicTemplate : System.Windows.Forms.Form
    {
        #region "操作branch处理"

        /// <summary>
        /// Key releases on a section control go unchanged to the form's common Op_KeyUp handler.
        /// </summary>
        public void userControl31_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Op_KeyUp(sender, e);
        }


        // 以下是UserControl3控件的复杂功能

        // 复制或剪切选定的对象

        private void op_selected_objs_cmd_copy_or_cut(bool is_cut)
        { 
            // Saves every selected control into MusicTalent.p_ClipBoard_objs_old as a MyObject
            // record, then deletes the selection only when is_cut is true. Pass 0 of the outer
            // loop does all the reading and pass 1 does the deleting, so every panel lookup by
            // name happens while the controls still exist.
            string ctl_name1; 
            int i1, n2, iHorizontalScrollValue, iVerticalScrollValue;

            // The selection is one string of names joined by p_sReturn. The loop reads columns 0
            // to nObjs-1, so each name is expected to end with the separator. The drag code relies
            // on the same layout when it searches for name + p_sReturn.
            int nObjs = MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn); //* 选定对象个数

            MusicTalent.p_ClipBoard_objs_count = nObjs;

            // The clipboard name list is the selection string itself, so slot i1 of
            // p_ClipBoard_objs_old matches column i1 of p_ClipBoard_objs_name.
            MusicTalent.p_ClipBoard_objs_name = MusicTalent.p_selected_ctl_names;

            // Both scroll offsets are read once so the stored Left and Top are content
            // coordinates. Example: a control drawn at Left 40 while the panel is scrolled 200 to
            // the right is stored with P_Left 240.
            iHorizontalScrollValue = panel1.HorizontalScroll.Value;
            iVerticalScrollValue = panel1.VerticalScroll.Value;

            // The counter runs exactly two passes: 0 copies, 1 cuts.
            for (n2 = 0; n2 < 2; n2++)
            {
                if (n2 == 0)
                {
                    for (i1 = 0; i1 < nObjs; i1++)  
                    {
                        ctl_name1 = MusicTalent.GetColumn(MusicTalent.p_ClipBoard_objs_name, i1, MusicTalent.p_sReturn);
   
                        MyObject my_obj = new MyObject();

                        my_obj.P_Name = ctl_name1;
                        // The Tag text is copied as it stands. A control whose Tag is null raises
                        // an exception here, and this method does not catch it.
                        my_obj.P_Tag = panel1.Controls[ctl_name1].Tag.ToString();
                        my_obj.P_Left = panel1.Controls[ctl_name1].Left + iHorizontalScrollValue;
                        my_obj.P_Top = panel1.Controls[ctl_name1].Top + iVerticalScrollValue;
                        my_obj.P_Width = panel1.Controls[ctl_name1].Width;
                        my_obj.P_Height = panel1.Controls[ctl_name1].Height;

                        // The type that GetTypeOfControl derives from the name picks which
                        // prefixed fields get filled: D_ for sound, I_ for instrument, S_ for
                        // section, G_ for graphic, L_ for remark. Any other type keeps only the
                        // common P_ fields and no P_DisplayBox.
                        if (MusicTalent.GetTypeOfControl(ctl_name1) == MusicTalent.p_const_type_sound)  
                        {
                            // Width and Height are read again through the typed sound control,
                            // overwriting the values taken from the generic Control above.
                            this.userControl1x = (UserControl1)panel1.Controls[ctl_name1];

                            my_obj.D_MusicSymbol = this.userControl1x.MusicSymbol;
                            my_obj.P_Width = this.userControl1x.Width;
                            my_obj.P_Height = this.userControl1x.Height;

                            my_obj.D_Sound_level = this.userControl1x.Sound_level;
                            my_obj.D_MusicSymbol = this.userControl1x.MusicSymbol;
                            my_obj.D_DevidedBy = this.userControl1x.DevidedBy;
                            my_obj.D_DevidedByBak = this.userControl1x.DevidedByBak;  
                            my_obj.D_AttachingPoint = this.userControl1x.AttachingPoint;
                            my_obj.D_Half_Up_Down = this.userControl1x.Half_Up_Down;
                            my_obj.D_LeftDecoratedSound_Symbol = this.userControl1x.LeftDecoratedSound_Symbol;
                            my_obj.D_LeftDecoratedSound_Level = this.userControl1x.LeftDecoratedSound_Level;
                            my_obj.D_LeftDecoratedSound_DevidedBy = this.userControl1x.LeftDecoratedSound_DevidedBy;
                            my_obj.D_LeftDecoratedSound_remark = this.userControl1x.LeftDecoratedSound_remark;
                            my_obj.D_RightDecoratedSound_Symbol = this.userControl1x.RightDecoratedSound_Symbol;
                            my_obj.D_RightDecoratedSound_Level = this.userControl1x.RightDecoratedSound_Level;
                            my_obj.D_RightDecoratedSound_DevidedBy = this.userControl1x.RightDecoratedSound_DevidedBy;
                            my_obj.D_RightDecoratedSound_remark = this.userControl1x.RightDecoratedSound_remark;
                            my_obj.D_Top_Sound_Remark1 = this.userControl1x.Top_Sound_Remark1;
                            my_obj.D_Top_Sound_Remark2 = this.userControl1x.Top_Sound_Remark2;

                            my_obj.D_LeftDecoratedType = this.userControl1x.LeftDecoratedType;
                            my_obj.D_LeftSound_Volume = this.userControl1x.LeftSound_Volume;
                            my_obj.D_LeftHalf_Up_Down = this.userControl1x.LeftHalf_Up_Down;
                            my_obj.D_RightDecoratedType = this.userControl1x.RightDecoratedType;
                            my_obj.D_RightSound_Volume = this.userControl1x.RightSound_Volume;
                            my_obj.D_RightHalf_Up_Down = this.userControl1x.RightHalf_Up_Down; 
                            my_obj.D_Word1 = this.userControl1x.Word1;
                            my_obj.D_Word2 = this.userControl1x.Word2;
                            my_obj.D_Word3 = this.userControl1x.Word3;
                            my_obj.D_Word4 = this.userControl1x.Word4;
                            my_obj.D_Word5 = this.userControl1x.Word5;
                            my_obj.D_Word6 = this.userControl1x.Word6;
                            my_obj.D_HideWords = this.userControl1x.HideWords;
                            my_obj.D_LeftArcHeight = this.userControl1x.LeftArcHeight;
                            my_obj.D_RightArcHeight = this.userControl1x.RightArcHeight;
                            my_obj.D_Sound_symbol_top = this.userControl1x.Sound_symbol_top;

                            my_obj.D_LabelFont = this.userControl1x.LabelFont;
                            my_obj.D_ForeColor_Symbol = this.userControl1x.ForeColor_Symbol;
                            my_obj.D_ForeColor_UnderScore = this.userControl1x.ForeColor_UnderScore;

                            my_obj.D_ForeColor_LeftDecorate = this.userControl1x.ForeColor_LeftDecorate;
                            my_obj.D_ForeColor_RightDecorate = this.userControl1x.ForeColor_RightDecorate;
                            my_obj.D_ForeColor_Word = this.userControl1x.ForeColor_Word;

                            my_obj.P_DisplayBox = this.userControl1x.DisplayBox;
                        }
                        else if (MusicTalent.GetTypeOfControl(ctl_name1) == MusicTalent.p_const_type_instrument)
                        {
                            this.userControl2x = (UserControl2)panel1.Controls[ctl_name1];

                            my_obj.I_InstrumentNo = this.userControl2x.InstrumentNo;
                            my_obj.I_BaseTone = this.userControl2x.BaseTone;
                            my_obj.I_BigBaseTone = this.userControl2x.BigBaseTone;
                            my_obj.I_BeatStruct = this.userControl2x.BeatStruct;
                            my_obj.I_BeatsPerMinute = this.userControl2x.BeatsPerMinute;
                            my_obj.I_ForeColor_Word = this.userControl2x.ForeColor_Word;

                            my_obj.P_DisplayBox = this.userControl2x.DisplayBox;
                        }
                        else if (MusicTalent.GetTypeOfControl(ctl_name1) == MusicTalent.p_const_type_section)
                        {
                            this.userControl3x = (UserControl3)panel1.Controls[ctl_name1];

                            my_obj.S_SectionName = this.userControl3x.SectionName;
                            my_obj.S_RepeatTimes = this.userControl3x.RepeatTimes;
                            my_obj.S_LineColor = this.userControl3x.LineColor;

                            // Both the control's Width and its MyWidth are stored. MouseMove shows
                            // that Ctrl-dragging a space section changes MyWidth.
                            my_obj.P_Width = this.userControl3x.Width;

                            my_obj.S_MyWidth = this.userControl3x.MyWidth;

                            my_obj.P_DisplayBox = this.userControl3x.DisplayBox;
                        }
                        else if (MusicTalent.GetTypeOfControl(ctl_name1) == MusicTalent.p_const_type_graphic)
                        {
                            // A graphic stores the names of its left and right controls and its
                            // vertical distance from the left one as plain values, not links to
                            // controls.
                            this.userControl4x = (UserControl4)panel1.Controls[ctl_name1];
                            my_obj.G_Graphic_Name = this.userControl4x.Graphic_Name;
                            my_obj.G_Left_Ctl_Name = this.userControl4x.Left_Ctl_Name;
                            my_obj.G_Right_Ctl_Name = this.userControl4x.Right_Ctl_Name;
                            my_obj.G_VerticalDistanceFromLeftCtl = this.userControl4x.VerticalDistanceFromLeftCtl;
                            my_obj.G_ForeColor_Word = this.userControl4x.ForeColor_Word;
                            my_obj.P_DisplayBox = this.userControl4x.DisplayBox;
                        }
                        else if (MusicTalent.GetTypeOfControl(ctl_name1) == MusicTalent.p_const_type_remark)
                        {
                            this.userControl5x = (UserControl5)panel1.Controls[ctl_name1];
                            my_obj.L_LabelFont = this.userControl5x.LabelFont;
                            my_obj.L_LabelText = this.userControl5x.LabelText;
                            my_obj.L_LabelType = this.userControl5x.LabelType;
                            my_obj.P_DisplayBox = this.userControl5x.DisplayBox; 
                        }
                        // p_ClipBoard_objs_old must have at least nObjs slots. Records from an
                        // earlier, larger copy stay in the slots past nObjs.
                        MusicTalent.p_ClipBoard_objs_old[i1] = my_obj;
                    }
                }
                else if (n2 == 1)
                {

                    if (is_cut)
                    {
                        // Deletion takes its list from GetSelectedControlNames() again rather than
                        // from the saved clipboard string.
                        SelectedControlsDeleting(GetSelectedControlNames(), true);
                    }
                    
                }


            }
         }


        /// <summary>
        /// Begins a press on a section control, but only in cursor mode with no press already
        /// active, and never during playback. It rejects off-centre clicks when
        /// p_is_need_center_click is set. It records the original MyWidth and Left that the
        /// Ctrl-drag resize in MouseMove and MouseUp depend on, then hands the press to
        /// Op_MouseDown.
        /// </summary>
        public void userControl31_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (MusicTalent.p_is_playing)
            {
                return;
            }

            if (!MusicTalent.p_is_mouse_down && MusicTalent.p_is_in_cursor_mode)
            {
                // The flag is set before the centre test so a rejected click can clear it again
                // straight away.
                MusicTalent.p_is_mouse_down = true;
                
                MyControls.UserControl3 myctl = (MyControls.UserControl3)sender; //* sender
                this.userControl3x = myctl;
                userControl3x.Focus();

                // 鼠标必须点击在对象的中心点
                System.Drawing.Rectangle rect1;
                // The rectangle holds the control's bounds in panel coordinates, matching Left and
                // Top.
                rect1 = new System.Drawing.Rectangle(myctl.Left, myctl.Top, myctl.Width, myctl.Height);

                // Only a result of "C" counts as a centre hit. Any other result, with the centre
                // rule on, undoes the press, clears the selection marks and shows a prompt at the
                // bottom.
                if (isCursorInTheControl(rect1, true) != "C" && MusicTalent.p_is_need_center_click)
                {
                    MusicTalent.p_is_mouse_down = false;

                    ClearSelectedFlag();

                    MusicTalent.MyBottomPrompt("注意:" + "在边界,点击对象必须点击中心点!");

                    return;
                } 

                // p_ctl_org_width is the baseline for Ctrl-drag resizing. MouseMove sets MyWidth
                // to this value plus the horizontal drag, and MouseUp inserts blank space of
                // MyWidth minus it. Example: original 20, final MyWidth 35, so a blank of 15 is
                // inserted.
                MusicTalent.p_ctl_org_width = myctl.MyWidth;
                MusicTalent.p_ctl_org_left = myctl.Left;

                p2_tt_dlt_x = 0;
                MusicTalent.p_is_mouse_down = true;
                // DisplayBox is 1 while the control is pressed; placement in MouseUp02 sets it to
                // 0.
                userControl3x.DisplayBox = 1;
                Op_MouseDown(e, myctl.Name, myctl.Tag.ToString());  
                // The neighbour lookup runs at press time, before any resizing. MouseUp later
                // passes MusicTalent.p_right_nearest_ctl_name to insertBlank.
                getLeftRightNearlyControlName();
            } 
        }
         

        // 拖动已经存在的对象
        private void SelectedControlsMoving(System.Windows.Forms.MouseEventArgs e)
        {
            // Moves the whole selection. The held control (p_cur_control_name) follows the pointer
            // and snaps to a row, and every other selected control is shifted by the same dx and
            // dy. The leftmost and topmost controls are found first so the group can stay inside
            // the left margin and below the title. A drag that mixes text and non-text controls is
            // refused when a text control is the one held.
            int x_pos = 0, y_pos = 0;
            int dlt_x2 = 0;
            int dlt_y2 = 0;
            int n_row, n_row_information;
            string old_ctl_name = "";
            string str_selected_controls, str1, new_pos_y_info, new_tag1, tag_pos_x, ctl_name_tmp;
           
            string leftmost_ctl_name = "", topmost_ctl_name = "";

            bool is_good_for_move;
            int n_text_label = 0; //* 文本框的个数 为0说明文本框不存在.

            str_selected_controls = GetSelectedControlNames();
            // Any selected name containing "USERCONTROL", in any case, cancels the drag.
            // InsertSection names its unplaced section userControl3x, which this test matches.
            if (str_selected_controls.ToUpper().IndexOf("USERCONTROL") >= 0)
            {
                return;
            }

            n_row_information = MusicTalent.CountOfString(str_selected_controls, MusicTalent.p_sReturn);

            // These large starting values make the first control set the minimums.
            x_pos = 100000000;
            y_pos = 100000000;

            // One pass finds the control with the smallest Left and the one with the smallest Top,
            // and counts remark-type controls. On ties the earlier name wins. Example: Lefts 120
            // and 80 make the second control leftmost.
            for (n_text_label = 0, n_row = 0; n_row < n_row_information; n_row++)
            {
                old_ctl_name = MusicTalent.GetColumn(str_selected_controls, n_row, MusicTalent.p_sReturn);
                
                dlt_x2 = panel1.Controls[old_ctl_name].Left;
                dlt_y2 = panel1.Controls[old_ctl_name].Top;

                if (x_pos > dlt_x2)
                {
                    leftmost_ctl_name = old_ctl_name;
                    x_pos = dlt_x2;
                }

                if (y_pos > dlt_y2)
                {
                    topmost_ctl_name = old_ctl_name;
                    y_pos = dlt_y2;
                }
                 
                if (MusicTalent.GetTypeOfControl(old_ctl_name) == MusicTalent.p_const_type_remark)
                {
                    n_text_label++;
                }
            }

            // If the held control is not a remark, the text count is zeroed. The mixed-selection
            // check below then fires only when a remark is the control being held.
            if (str_selected_controls.IndexOf(MusicTalent.p_cur_control_name + MusicTalent.p_sReturn) >= 0)
            {
                old_ctl_name = MusicTalent.p_cur_control_name;
                if (MusicTalent.GetTypeOfControl(old_ctl_name) != MusicTalent.p_const_type_remark)
                {
                    n_text_label = 0;//* 按住的控件不为文本则需清除。
                }
            }

            if (n_text_label > 0)
            {
                // A drag held on text is allowed only when every selected control is text.
                // Example: 2 remarks among 3 selected controls, with a remark held, calls
                // SetUndoChanges, clears the press and drag flags and shows the warning.
                if(n_text_label != n_row_information)
                {
                    SetUndoChanges();
                    MusicTalent.p_is_mouse_down = false;
                    MusicTalent.p_is_draged = false;
                    System.Windows.Forms.MessageBox.Show("文本和非文本" + "内容一起拖动时,不可按住文本!");
                    return;
                }
            }
             
            // The move runs only when the held control is in the selection. The empty catch ends
            // the move at whatever step failed, with no message.
            if (str_selected_controls.IndexOf(MusicTalent.p_cur_control_name + MusicTalent.p_sReturn) >= 0)
            {
                try
                { 
                    bool is_usercontrol37 = false;

                    old_ctl_name = MusicTalent.p_cur_control_name;
                    // y2 is the reference offset inside the held control. By default it is half
                    // the height. For a sound it is Sound_symbol_top. For a section it is a
                    // quarter of the height, plus 8 when sSectionName contains TOP_REM but not
                    // TOP_REM=A50. Example: a section 40 high gives 10, or 18 with TOP_REM.
                    int y2 = panel1.Controls[old_ctl_name].Height / 2;
                     
                    if (MusicTalent.GetTypeOfControl(old_ctl_name) == MusicTalent.p_const_type_sound) //* 考虑音符物件
                    {
                        this.userControl1x = (UserControl1)panel1.Controls[old_ctl_name];
                        y2 = userControl1x.Sound_symbol_top;
                    }
                    else if (MusicTalent.GetTypeOfControl(old_ctl_name) == MusicTalent.p_const_type_section)
                    {
                        y2 = panel1.Controls[old_ctl_name].Height / 4;
                        userControl3x = (MyControls.UserControl3)panel1.Controls[old_ctl_name];
                         
                        str1 = userControl3x.sSectionName;

                        // 文字传情定律: 文本中的指法标记
                        if (str1.IndexOf("TOP_REM") >= 0)
                        {
                            if (str1.IndexOf("TOP_REM=A50") < 0)
                                y2 = y2 + 8;
                        }
                    }
                    else if(MusicTalent.GetTypeOfControl(old_ctl_name) == MusicTalent.p_const_type_group)
                    { 
                        is_usercontrol37 = true;
                    }

                    dlt_x2 = panel1.Controls[old_ctl_name].Left;
                    dlt_y2 = panel1.Controls[old_ctl_name].Top;

                    // This sets the left limit. Group controls may reach p_margin_left; all other
                    // controls must also clear both extra left margins.
                    int n2 = is_usercontrol37 ? MusicTalent.p_margin_left : MusicTalent.p_margin_left + MusicTalent.p_ext_margin_left2 + MusicTalent.p_ext_margin_left1;

                    // p_dlt_x2 and p_dlt_y2 hold the press point, so the grab point stays under
                    // the pointer. Example: Left 100, pressed at e.X 12, now at e.X 30, gives
                    // x_pos 118.
                    x_pos = dlt_x2 + e.X - MusicTalent.p_dlt_x2;

                    if (x_pos < n2) //* 控件不可拖向左边界之外
                    {
                        x_pos = n2;
                    }
                    y_pos = dlt_y2 + e.Y - MusicTalent.p_dlt_y2; 

                    //* 节线和音符要分别对待
                    if (MusicTalent.GetTypeOfControl(old_ctl_name) != MusicTalent.p_const_type_remark)
                    {
                        y_pos = y_pos + y2;
                        if (is_usercontrol37)
                        {
                            y_pos = dlt_y2;
                        }
                        new_pos_y_info = MyGetPosYInfoAfterMultiPage(y_pos, (-y2 - 4), false);
                        n_row = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(new_pos_y_info, 1, ","));
                        y_pos = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(new_pos_y_info, 2, ","));

                        if (is_usercontrol37)
                        {
                            y_pos = dlt_y2;
                        }
                    }
                    else // 如果是文本对象 
                    {
                        // Text is not snapped; its row is y divided by the row pitch and rounded.
                        // Example: y 130 with p_pos_y_mod_by 60 gives 2.17, which rounds to row 2.
                        n_row = (int)Math.Round(y_pos* 1.00000 / MusicTalent.p_pos_y_mod_by, 0); //* 行数
                    }

                    // The shift that was actually applied is worked out after clamping and
                    // snapping, so the followers move exactly as far as the held control did.
                    dlt_x2 = x_pos - panel1.Controls[old_ctl_name].Left;
                    dlt_y2 = y_pos - panel1.Controls[old_ctl_name].Top;

                    is_good_for_move = true;
                     
                    // The limits are tested on the current leftmost and topmost controls plus the
                    // shift. If either would cross its limit, nothing in the group moves.
                    if (panel1.Controls[leftmost_ctl_name].Left + dlt_x2 < n2)
                    {
                        is_good_for_move = false;
                    }

                    if (panel1.Controls[topmost_ctl_name].Top + dlt_y2 < MusicTalent.p_margin_top + MusicTalent.p_title_height)
                    {
                        is_good_for_move = false;
                    }

                    // If the pointer has not moved since the press, this is not a move:
                    // p_is_draged stays false and MouseUp records no change.
                    if (e.X - MusicTalent.p_dlt_x2 == 0 && e.Y - MusicTalent.p_dlt_y2 == 0)
                    {
                        is_good_for_move = false; //* 按住不动
                    }

                    if (is_good_for_move)
                    {
                        MusicTalent.p_is_draged = true;

                        panel1.Controls[old_ctl_name].Left = x_pos;
                        panel1.Controls[old_ctl_name].Top = y_pos;

                        // The screen position is set first. The Tag stores content coordinates, so
                        // the scroll offsets are added afterwards.
                        x_pos = x_pos + panel1.HorizontalScroll.Value;
                        y_pos = y_pos + panel1.VerticalScroll.Value;
                        
                        str1 = System.Convert.ToString(n_row);                        
                        
                        // The row is padded to two digits: row 7 becomes "07". Rows of 100 or more
                        // keep three digits.
                        str1 = str1.PadLeft(2, '0');

                        tag_pos_x = "";
                        // A control without a Tag gets a message and leaves tag_pos_x empty
                        // instead of stopping here.
                        try {
                            tag_pos_x = panel1.Controls[old_ctl_name].Tag.ToString();
                        } catch { System.Windows.Forms.MessageBox.Show(old_ctl_name + "没有TAG值!"); }

                        // The new Tag holds the row, then x, y and width, each fixed to
                        // p_xy_fixed_len digits by GetFixedNumeric, then field 4 copied from the
                        // old Tag.
                        new_tag1 = str1 + "," + MusicTalent.GetFixedNumeric( x_pos, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(y_pos, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(panel1.Controls[old_ctl_name].Width, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetColumn(tag_pos_x, 4, ",");
                         
                        panel1.Controls[old_ctl_name].Tag = new_tag1;

                        // The entry is first removed from the list of the old row, taken from
                        // column 0 of the old Tag. It is then added to the new row's list, so the
                        // control sits in only one row list.
                        MyRemoveCtlFromList(System.Convert.ToInt16(MusicTalent.GetColumn(tag_pos_x, 0, ",")), old_ctl_name, tag_pos_x);
                         
                        // 先删除后添加
                        MusicTalent.p_ListBoxS[n_row].Items.Add(new_tag1 + "@" + old_ctl_name);  

                        // When a single section is dragged, a guide line is shown at its
                        // horizontal centre, unless its name contains DECOR or TEXT.
                        if (n_row_information == 1 && MusicTalent.GetTypeOfControl(old_ctl_name) == MusicTalent.p_const_type_section)
                        {
                            this.userControl3x = (MyControls.UserControl3)panel1.Controls[old_ctl_name];

                            ctl_name_tmp = userControl3x.SectionName.ToUpper();
                            if (ctl_name_tmp.IndexOf("DECOR") < 0 && ctl_name_tmp.IndexOf("TEXT") < 0)
                            {
                                ShowPromptLine(userControl3x.Left + userControl3x.Width / 2, true);
                            }
                        }

                        // The followers get the same shift. The held control is skipped because it
                        // is already placed, and empty names are skipped.
                        for (n_row = 0; n_row < n_row_information; n_row++)
                        {
                            old_ctl_name = MusicTalent.GetColumn(str_selected_controls, n_row, MusicTalent.p_sReturn);
                             
                            if (MusicTalent.p_cur_control_name != old_ctl_name && old_ctl_name != "")
                            {
                                MyMovingForOneCtl(old_ctl_name, dlt_x2, dlt_y2);
                            }
                        }
                    }
                    else
                    {
                        MusicTalent.p_is_draged = false;
                    }
                }
                catch
                {
                }
            }
        }

        // the sub function for SelectedControlsMoving function.
        private string MyGetPosYInfoAfterMultiPage(int old_y2, int dlt_y, bool is_can_be_zero)
        { 
            // Turns a panel y into "page,row,y". It adds the vertical scroll and finds the page by
            // dividing by the real paper height. It measures from that page's top margins less
            // half the height of userControl21, then counts rows of p_pos_y_mod_by until a row's
            // start passes the point. Rows with fewer word lines than p_word_lines pull all later
            // rows up. The returned y is the chosen row's tag y in panel coordinates, plus dlt_y.
            string result, tag_pos_x;

            int y1, n1, y2n1, nPage;                 

            y1 = old_y2;
  
            y1 = y1 + panel1.VerticalScroll.Value;
            //* 循环查找合适的区域
            nPage = y1 / MusicTalent.MyGetRealPaperHeight(); 
            y1 = y1 - nPage * MusicTalent.MyGetRealPaperHeight();

            y1 = y1 - (MusicTalent.p_margin2_top + (int)MusicTalent.p_print_margin_top);
            y1 = y1 - userControl21.Height / 2;
        
            n1 = 0;
            y2n1 = 0; //* 当前位置之前文字行数.
   
            // n1 counts rows within the page. The lookup key is "CJZ" for n1 0; for later rows it
            // is the absolute row tracks_info_in_page[nPage,0]+n1-1 padded to three digits. The
            // text after "key=", up to its first comma, gives that track's word-line count. The
            // shortfall times p_word_line_height adds to y2n1 and carries through the rest of the
            // loop.
            while (true)
            {
                if(!MusicTalent.p_is_hide_words)
                { 
                    if (n1 != 0)
                    {
                        tag_pos_x = (MusicTalent.tracks_info_in_page[nPage, 0] + n1 - 1).ToString().PadLeft(3, '0');
                    }
                    else
                    {
                        tag_pos_x = "CJZ";
                    }

                    if (MusicTalent.p_track_nos_which_have_diff_word_lines.IndexOf(tag_pos_x) >= 0)
                    {
                        tag_pos_x = MusicTalent.GetColumn(MusicTalent.p_track_nos_which_have_diff_word_lines, 1, tag_pos_x + "=");

                        tag_pos_x = MusicTalent.GetColumn(tag_pos_x, 0, ",");
                        y2n1 = y2n1 + (MusicTalent.p_word_lines - MusicTalent.MyConvertToInt32(tag_pos_x)) * UserControl1.p_word_line_height;
                    }
                }

                // The loop stops at the first row whose shifted start lies past y1. Example: pitch
                // 60, no shortfall, y1 130: 120 is not greater but 180 is, so n1 ends at 3. A
                // negative y1 stops at 0.
                if (n1 * MusicTalent.p_pos_y_mod_by - y2n1 > y1)
                {
                    break;
                } 
                n1++;
            }

            // The row within the page becomes an absolute row by adding the page's first row from
            // tracks_info_in_page.
            n1 = MusicTalent.tracks_info_in_page[nPage, 0] + n1;

            // Row 0 is skipped unless the caller allows it.
            if (!is_can_be_zero && n1 == 0)
            {
                n1++;
            }
   
            // MyGetPosYFromTag gives the row's content y; subtracting the scroll puts it back in
            // panel coordinates.
            y1 = MusicTalent.MyGetPosYFromTag(n1.ToString());

            y1 = y1 - panel1.VerticalScroll.Value;

            y1 = y1 + dlt_y;

            // These clamps run after y1 is computed, so they change only the returned numbers.
            if (n1 < 0)
            {
                n1 = 0;
            }

            if (nPage < 0)
            {
                nPage = 0;
            }

            result = nPage + "," + n1 + "," + y1;

            return result;
        }
        

        // 移动控件
        private void MyMovingForOneCtl(string ctl_name, int dlt_x1, int dlt_y1)
        { 
            // Shifts one follower control by dx and dy and files it under a new row. Its on-screen
            // Top keeps the plain shifted value. Only the Tag gets the snapped row y plus the
            // scroll, and that snap uses Top itself with a -y2-4 offset.
            string str1, new_tag1, tag_pos_x;

            // A zero shift returns early, leaving the Tag and the row lists as they were.
            if (dlt_x1 == 0 && dlt_y1 == 0)
            {
                return;
            }

            int x_pos = panel1.Controls[ctl_name].Left + dlt_x1;
            int y_pos = panel1.Controls[ctl_name].Top + dlt_y1;

            panel1.Controls[ctl_name].Left = x_pos;
            panel1.Controls[ctl_name].Top = y_pos;

            int y2 = panel1.Controls[ctl_name].Height / 2;
            if (MusicTalent.GetTypeOfControl(ctl_name) == MusicTalent.p_const_type_sound)
            {
                this.userControl1x = (MyControls.UserControl1)panel1.Controls[ctl_name];
                y2 =  userControl1x.Sound_symbol_top;
            }
            else if (MusicTalent.GetTypeOfControl(ctl_name) == MusicTalent.p_const_type_section)
            {
                y2 = panel1.Controls[ctl_name].Height / 4;
            }

            //* 控件位置的计算，控件 x,y 与逻辑xy分开计算
            x_pos = x_pos + panel1.HorizontalScroll.Value;

            string str2 = MyGetPosYInfoAfterMultiPage(y_pos, (- y2 - 4), false);

            int n1 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(str2, 1, ","));
            // Followers are never filed below row 1.
            if (n1 < 1)
            {
                n1 = 1;
            }

            // As for x, the Tag keeps the content position, so the vertical scroll is added.
            y_pos = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(str2, 2, ",")) + panel1.VerticalScroll.Value;

            str1 = System.Convert.ToString(n1);

            str1 = str1.PadLeft(2, '0');
            // The old Tag is kept so its row can be found for removal after the Tag is
            // overwritten.
            tag_pos_x = panel1.Controls[ctl_name].Tag.ToString();

            new_tag1 = str1 + "," + 
                MusicTalent.GetFixedNumeric( x_pos, MusicTalent.p_xy_fixed_len) + "," + 
                MusicTalent.GetFixedNumeric(y_pos, MusicTalent.p_xy_fixed_len) + "," + 
                MusicTalent.GetFixedNumeric(panel1.Controls[ctl_name].Width, MusicTalent.p_xy_fixed_len) + "," + 
                MusicTalent.GetColumn(panel1.Controls[ctl_name].Tag.ToString(), 4, ",");

            panel1.Controls[ctl_name].Tag = new_tag1;

            MyRemoveCtlFromList(System.Convert.ToInt16(MusicTalent.GetColumn(tag_pos_x, 0, ",")), ctl_name, tag_pos_x);

            // 先删除后添加
            MusicTalent.p_ListBoxS[n1].Items.Add(panel1.Controls[ctl_name].Tag + "@" + panel1.Controls[ctl_name].Name);
        }

        /// <summary>
        /// Ignores motion during playback, when no press is active, or when there is no current
        /// section. With Ctrl held on a section whose sSectionName contains DECOR=A50, and exactly
        /// one control selected, the drag resizes MyWidth instead of moving. Otherwise the event
        /// goes to Op_MouseMove, with a hint shown for such sections.
        /// </summary>
        public void userControl31_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (MusicTalent.p_is_playing)
            {
                return; //* 正在放音时退出任意鼠标响应
            }

            if (!MusicTalent.p_is_mouse_down)
            {
                return;
            } 

            int x_pos = e.X - MusicTalent.p_dlt_x2;

            if (this.userControl3x == null)
            {
                return;
            }

            bool ctl_usercontrol3_is_section_space = userControl3x.sSectionName.IndexOf("DECOR=A50") >= 0;

            if (MusicTalent.p_is_ctl_key_down && ctl_usercontrol3_is_section_space) //* 按住CTL键时改变空格宽度
            {
                // MyWidth becomes the original width plus the horizontal drag, and must stay at 2
                // or more. Example: original 20 and drag -15 give 5. A drag of -19 would give 1,
                // so the event is dropped, and not passed to Op_MouseMove either.
                if (MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn) == 1 && MusicTalent.p_ctl_org_width + x_pos >= 2)
                {
                    userControl3x.MyWidth = MusicTalent.p_ctl_org_width + x_pos;

                    MusicTalent.p_is_draged = true;

                    return;
                }
            }
            else
            {
                if (ctl_usercontrol3_is_section_space)
                {
                    MusicTalent.MyBottomPrompt("注意:" + "按CTL键然后拖动则会改变空格宽度!");
                }
                
                // Ordinary moves go to the shared handler.
                Op_MouseMove(sender, e);
            }
        }


        /// <summary>
        /// Finishes placing the floating section from InsertSection. If another control has exactly
        /// the same Left and Top, the new one is removed. Otherwise it is snapped to a row, given a
        /// timestamped SECTION: name and a Tag keyed on its horizontal centre, and added to that
        /// row's list. textBox2 is moved after it, the section becomes the current control and undo
        /// data is recorded.
        /// </summary>
        public void userControl31_MouseUp02()
        { 
            int x_pos = userControl3x.Left;
            int y_pos = userControl3x.Top;
       
            // Cursor mode comes back on in both branches.
            MusicTalent.p_is_in_cursor_mode = true;
       
            bool bCanBeAdded = true;

            // Only an exact top-left match with another control blocks placement; partial overlap
            // is allowed.
            foreach (System.Windows.Forms.Control cltemp in panel1.Controls) 
            { 
                if (x_pos == cltemp.Left && y_pos == cltemp.Top)
                {
                    if (cltemp.Name != userControl3x.Name)
                    {
                        bCanBeAdded = false;
                        break;
                    }
                }
            }

            if (bCanBeAdded)
            { 
                int ctl_section_half_width, ctl_section_quarter_height;

                //* 创建一个对象
                ctl_section_half_width = userControl3x.Width / 2;
                ctl_section_quarter_height = userControl3x.Height / 4;

                // The Tag x is the centre plus the scroll. Example: Left 100, width 16 and scroll
                // 50 give 158.
                x_pos = x_pos + ctl_section_half_width;
                x_pos = x_pos + panel1.HorizontalScroll.Value;

                // A quarter of the height plus 4 is the same offset the drag code uses for
                // sections. Only Top is snapped; Left stays as dropped.
                string str2 = MyGetPosYInfoAfterMultiPage(y_pos, (-ctl_section_quarter_height - 4), false);

                int n1 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(str2, 1, ",")); //* 节号
                y_pos = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(str2, 2, ","));

                userControl3x.Top = y_pos;

                string str1;

                str1 = System.Convert.ToString(n1);

                str1 = str1.PadLeft(2, '0'); //* 补零

                // The new name replaces the temporary userControl3x, which SelectedControlsMoving
                // refuses to drag.
                userControl3x.Name = "SECTION:" + userControl3x.SectionName + "_" + MusicTalent.GetYYMMDD_HHMMSSMS();

                // Here the width is padded to 3 digits instead of p_xy_fixed_len, and the fifth
                // field starts at 0.
                userControl3x.Tag = str1 + "," + MusicTalent.GetFixedNumeric( x_pos, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(y_pos, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(userControl3x.Width, 3) + "," + 0;

                userControl3x.DisplayBox = 0;
                userControl3x.LineColor = MusicTalent.p_def3_cLineColor;

                panel1.Controls.Add(userControl3x);
                // The row list index comes from the padded row string, converted back to a number.
                MusicTalent.p_ListBoxS[System.Convert.ToInt16(str1)].Items.Add(userControl3x.Tag + "@" + userControl3x.Name);

                textBox2.Left = userControl3x.Left;
                textBox2.Top = userControl3x.Top;

                // textBox2 is moved past the new section by its width plus p_dlt_x_for_per_beat,
                // and its Tag holds the row number.
                textBox2.Left = textBox2.Left + MusicTalent.p_dlt_x_for_per_beat + userControl3x.Width;
                textBox2.Tag = n1.ToString();

                MusicTalent.p_cur_control_name = userControl3x.Name;

                MusicTalent.p_is_in_cursor_mode = true;

                SetUndoControls(MusicTalent.p_cur_control_name);
                SetUndoAddings();
            }
            else
            {
                // A duplicate drop leaves no new control on the panel.
                panel1.Controls.Remove(userControl3x);
            }
        }


        // 增加一个段落对象(UserControl3)或结束拖动
        public void userControl31_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Ends a press. Outside cursor mode it completes a placement through MouseUp02. In
            // cursor mode, a finished drag records undo data and, for a group, stores the group's
            // new horizontal offset. A right click opens the context menu, and a Ctrl release
            // inserts blank space for a resize.
            if (MusicTalent.p_is_playing)
            {
                return;
            }

            // The press flag is cleared before the null check, so every press ends here.
            MusicTalent.p_is_mouse_down = false;

            if (this.userControl3x == null)
            {
                return;
            }

            if (p_property_frm1.Visible)
            {
                // The property grid is pointed at the released control, but only while it is
                // visible.
                ResolvePropertyGrid(false);
                p_property_frm1.propertyGrid1.SelectedObject = sender;

                SetUndoControls(MusicTalent.p_cur_control_name);
            }

            int x_pos = userControl3x.Left;

            if (!MusicTalent.p_is_in_cursor_mode)
            {
                userControl31_MouseUp02();
            }
            else
            {
                if (MusicTalent.p_is_draged)
                {
                    SetUndoChanges();


                    // 拖动结束后,判断属于哪一组轨道,然后计算新的水平偏移值.
                    if (MusicTalent.GetTypeOfControl(MusicTalent.p_cur_control_name) == MusicTalent.p_const_type_group)
                    { 
                        string group_index, all_org_sections_tag, belong_to_sections_info, org_track_section_groups_relation_info, org_new_config;
                        int n1, z, n_track_no, n_dlt_x;

                        all_org_sections_tag = userControl3x.Tag.ToString();
                        all_org_sections_tag = MusicTalent.GetColumn(all_org_sections_tag, 0, ",");
                        n_track_no = MusicTalent.MyConvertToInt32(all_org_sections_tag); //* 原始轨道号

                        all_org_sections_tag = MusicTalent.get_seperated_track_group_info(MusicTalent.p_track_groups_that_section_should_in_same_time);

                        org_track_section_groups_relation_info = MusicTalent.GetColumn(all_org_sections_tag, 0, "=>");
                        belong_to_sections_info = MusicTalent.GetColumn(all_org_sections_tag, 1, "=>");

                        all_org_sections_tag = get_belong_to_track_groups(n_track_no, n_track_no, org_track_section_groups_relation_info);
                        group_index = MusicTalent.GetColumn(all_org_sections_tag, 0, "=");
                        all_org_sections_tag = MusicTalent.GetColumn(all_org_sections_tag, 1, "=");

                        if (all_org_sections_tag != "")
                        {
                            string str2, str3;
                            int n2;

                            n2 = panel1.HorizontalScroll.Value;

                            // p_track_groups_dlt_x_values is a list of "group=dx," entries. An
                            // entry of "index=0," is added first if this group has none.
                            if(("," + MusicTalent.p_track_groups_dlt_x_values).IndexOf("," + group_index + "=") < 0)
                            {
                                MusicTalent.p_track_groups_dlt_x_values = MusicTalent.p_track_groups_dlt_x_values + group_index + "=0,";
                            }

                            // The list is rebuilt. Other groups are copied as they are, and this
                            // group's entry gets Left minus (p_margin_left + p_ext_margin_left1 -
                            // scroll). Example: margins 30 and 10, scroll 0, Left 55 give "g=15,".
                            // A zero offset drops the entry.
                            z = MusicTalent.CountOfString(MusicTalent.p_track_groups_dlt_x_values, ",");
                            org_new_config = "";
                            for (n1 = 0; n1 < z; n1++)
                            {
                                str2 = MusicTalent.GetColumn(MusicTalent.p_track_groups_dlt_x_values, n1, ",");
                                str3 = MusicTalent.GetColumn(str2, 0, "=");
                                belong_to_sections_info = MusicTalent.GetColumn(str2, 1, "=");
                                if (str3 == group_index)
                                {
                                    n_dlt_x = userControl3x.Left - (MusicTalent.p_margin_left + MusicTalent.p_ext_margin_left1 - n2);

                                    if (n_dlt_x != 0)
                                    {
                                        org_new_config = org_new_config + str3 + "=" + n_dlt_x + ",";
                                    }
                                }
                                else
                                {
                                    org_new_config = org_new_config + str2 + ",";
                                }
                            }

                            MusicTalent.p_track_groups_dlt_x_values = org_new_config;
                        }
                    }
                }

                if (e.Button == MouseButtons.Right) //* 鼠标右键按下
                {
                    // The context menu opens 10 pixels inside the section's top-left corner.
                    contextMenuStrip3.Show(userControl3x, 10, 10);
                }

                // The blank to insert is the width gained since the press: MyWidth minus the
                // p_ctl_org_width recorded in MouseDown. It goes in at the right-hand neighbour
                // found then.
                if (MusicTalent.p_is_ctl_key_down)
                { 
                    //* 被插入的音符向右移
                    x_pos = userControl3x.MyWidth - MusicTalent.p_ctl_org_width;
                    insertBlank(MusicTalent.p_right_nearest_ctl_name, x_pos, MusicTalent.p_cur_control_name);
                }
            }

            MusicTalent.p_is_draged = false;
        }


        // Insert a section
        private void InsertSection(string sec_name, int nRepeatTimes, bool b_is_insert_directly)
        {
            // Starts placing a new section. In cursor mode it creates a UserControl3 named
            // userControl3x, wires its handlers and leaves cursor mode. It then positions the
            // control through new_obj_move01 at textBox2, shifted right by its width. With
            // b_is_insert_directly it places the control at once and inserts a blank of its width
            // plus p_dlt_x_for_per_beat. Called outside cursor mode, it removes the pending
            // control instead and returns to cursor mode.
            if (MusicTalent.p_is_playing)
            {
                return;
            }

            ClearSelectedFlag();

            MusicTalent.p_type_of_control_cur_putting = "SECTION"; // 一个段落

            if (MusicTalent.p_is_in_cursor_mode)
            {
                userControl3x = new MyControls.UserControl3();
                userControl3x.Name = "userControl3x";
                userControl3x.TabIndex = 5;

                userControl3x.SectionName = sec_name;

                // Only the exact name DECOR=A50 is hidden when p_is_hide_space is set.
                if (sec_name == "DECOR=A50")
                {
                    userControl3x.Visible = !MusicTalent.p_is_hide_space;
                }
                
                userControl3x.RepeatTimes = nRepeatTimes;
                userControl3x.LineColor = MusicTalent.p_def3_cLineColor;

                panel1.Controls.Add(userControl3x);

                panel1.Controls[userControl3x.Name].MouseUp += new System.Windows.Forms.MouseEventHandler(userControl31_MouseUp);
                panel1.Controls[userControl3x.Name].MouseDown += new System.Windows.Forms.MouseEventHandler(userControl31_MouseDown);
                panel1.Controls[userControl3x.Name].MouseMove += new System.Windows.Forms.MouseEventHandler(userControl31_MouseMove);
                panel1.Controls[userControl3x.Name].MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(userControl31_MouseDoubleClick);
                panel1.Controls[userControl3x.Name].KeyUp += new System.Windows.Forms.KeyEventHandler(userControl31_KeyUp);
                panel1.Controls[userControl3x.Name].KeyDown += new System.Windows.Forms.KeyEventHandler(userControl31_KeyDown);
                panel1.Controls[userControl3x.Name].MouseEnter += new System.EventHandler(this.userControl31_MouseEnter);
                panel1.Controls[userControl3x.Name].MouseLeave += new System.EventHandler(this.userControl31_MouseLeave);

                // Leaving cursor mode sends the next MouseUp on this control to MouseUp02, which
                // completes the placement.
                MusicTalent.p_is_in_cursor_mode = false;
                textBox1.Text = "节线";
                userControl3x.Refresh();

                Point center_of_ctl_ret;
                center_of_ctl_ret = new Point();
                
                center_of_ctl_ret.X = textBox2.Location.X + userControl3x.Width;
                center_of_ctl_ret.Y = textBox2.Location.Y;
                
                // A synthetic left-button event at textBox2 plus the control's width places the
                // floating section beside the text cursor.
                MouseEventArgs ctl_section_move = new MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 0, center_of_ctl_ret.X, center_of_ctl_ret.Y, 0);

                new_obj_move01(ctl_section_move);
                
                if (b_is_insert_directly)
                {
                    userControl31_MouseUp02();
                    insertBlank(MusicTalent.p_right_nearest_ctl_name, userControl3x.Width + MusicTalent.p_dlt_x_for_per_beat, userControl3x.Name);
                }
            }
            else
            {

                // A second call before placement cancels the pending section.
                panel1.Controls.Remove(userControl3x);

                MusicTalent.p_is_in_cursor_mode = true;
            }
        }



        #endregion
    }
}
