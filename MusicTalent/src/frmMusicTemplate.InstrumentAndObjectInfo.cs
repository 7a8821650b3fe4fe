/*
 * Handles mouse input on instrument controls in panel1 and copies note, instrument and remark
 * settings between the selected controls and the shared MusicTalent state, which GetSoundInfo
 * mirrors onto the main form's toolbar. It also adds top remarks and connecting graphics to
 * selected notes. Inserting an instrument takes two steps: InsertInstrument creates a temporary
 * control and clears p_is_in_cursor_mode, so the next mouse-up on it runs userControl21_MouseUp02.
 * That call snaps the control to a row, gives it a unique name and a comma-separated Tag, lists it
 * in that row's list box and records an undo entry. The fields userControl1x to userControl5x are
 * shared working references that each method overwrites, and edits are bracketed by
 * SetUndoControls before the change and SetUndoChanges or SetUndoAddings after it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using MyControls;

namespace MusicTalent
{
    public partial class frmMusicTemplate : System.Windows.Forms.Form
    {
        /// <summary>
        /// Starts a press on an instrument control only when no press is already active and the
        /// editor is in cursor mode. The sender becomes userControl2x, so the later move and up
        /// handlers act on that same control.
        /// </summary>
        public void userControl21_MouseDown(object sender, MouseEventArgs e)
        {
            if (MusicTalent.p_is_playing)
            {
                return;
            }
            if (MusicTalent.p_is_mouse_down == false && MusicTalent.p_is_in_cursor_mode)
            {
                MusicTalent.p_is_mouse_down = true;
                UserControl2 a = (UserControl2)sender;
                userControl2x = a;
                userControl2x.Focus();
                Rectangle my_rec = new Rectangle(
                    a.Left,
                    a.Top,
                    a.Width,
                    a.Height);
                // When p_is_need_center_click is set, a press that isCursorInTheControl does not
                // report as "C" is cancelled: the press flag is reset, the selection is cleared
                // and the bottom prompt tells the user to click the object's centre.
                if (isCursorInTheControl(my_rec, true) != "C" && MusicTalent.p_is_need_center_click)
                {
                    MusicTalent.p_is_mouse_down = false;
                    ClearSelectedFlag();
                    MusicTalent.MyBottomPrompt("注意:在边界,点击对象必须点击中心点!");
                    return;
                }
                MusicTalent.p_is_mouse_down = true;
                // DisplayBox is set to 1 for the duration of the press; MouseUp02 resets it to 0
                // once a placement finishes.
                userControl2x.DisplayBox = 1;
                Op_MouseDown(e, a.Name, a.Tag.ToString());
            }
        }
        /// <summary>
        /// Forwards moves to Op_MouseMove only between a press accepted by userControl21_MouseDown
        /// and the following mouse-up, and never during playback.
        /// </summary>
        public void userControl21_MouseMove(object sender, MouseEventArgs e)
        {
            if (MusicTalent.p_is_playing || MusicTalent.p_is_mouse_down == false)
            {
                return;
            }
            Op_MouseMove(sender, e);
        }

        /// <summary>
        /// Creates a new frmPropertyWin1 only when is_need_new is true, so a call with false needs
        /// p_property_frm1 to exist already. Either way the window is sized from the default width
        /// and height.
        /// </summary>
        private void ResolvePropertyGrid(bool is_need_new)
        {
            if (is_need_new)
            {
                p_property_frm1 = new frmPropertyWin1();
            }
            p_property_frm1.Width = MusicTalent.p_def_property_win_width;
            p_property_frm1.Height = MusicTalent.p_def_property_win_height;
            // BrowsableAttributes makes the PropertyGrid list only properties carrying the "(自定义)"
            // category, which hides the standard control properties.
            CategoryAttribute myca = new CategoryAttribute("(自定义)");
            AttributeCollection myac = new AttributeCollection(myca);
            p_property_frm1.propertyGrid1.BrowsableAttributes = myac;
        }
        /// <summary>
        /// Finishes placing the instrument control held in userControl2x. It is called from
        /// userControl21_MouseUp when cursor mode is off and from InsertInstrument for a direct
        /// insert, and it turns cursor mode back on whichever path it takes.
        /// </summary>
        public void userControl21_MouseUp02()
        {
            int left = userControl2x.Left;
            int top = userControl2x.Top;
            int w_half = 0;
            int h_half = 0;
            String new_Tag_row_no = "";
            int row_no = 0;
            String y_info = "";
            MusicTalent.p_is_in_cursor_mode = true;
            bool is_no_duplicate_pos = true;
            MyObject my_obj;
            // A control whose top-left corner exactly matches another control's would stack on it.
            // In that case the new control is removed instead, and no Tag, list entry or undo
            // record is made for it.
            foreach (Control my_control in panel1.Controls)
            {
                if (left == my_control.Left
                        && top == my_control.Top
                        && my_control.Name != userControl2x.Name)
                {
                    is_no_duplicate_pos = false;
                    break;
                }
            }
            if (is_no_duplicate_pos == false)
            {
                panel1.Controls.Remove(userControl2x);
                return;
            }
            // The stored x is the control's horizontal centre in panel content coordinates, that
            // is half the width plus the horizontal scroll offset. Example: Left 40, Width 30 and
            // a scroll of 200 give 40 + 15 + 200 = 255.
            w_half = userControl2x.Width / 2;
            h_half = userControl2x.Height / 2;
            left += w_half;
            left += panel1.HorizontalScroll.Value;
            // MyGetPosYInfoAfterMultiPage returns comma-separated text whose columns 1 and 2 hold
            // the row number and the snapped top. The control is moved to that top, so the Tag's y
            // is the snapped top rather than a centre.
            y_info = MyGetPosYInfoAfterMultiPage(top, -1 * h_half - 4, false);
            row_no = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(y_info, 1, ","));
            top = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(y_info, 2, ","));
            userControl2x.Top = top;
            // The row is padded to two digits, so 3 becomes "03". This string is the first Tag
            // column and also indexes p_ListBoxS.
            new_Tag_row_no = Convert.ToString(row_no);
            new_Tag_row_no = new_Tag_row_no.PadLeft(2, '0');
            // The timestamp suffix from GetYYMMDD_HHMMSSMS replaces the temporary name
            // "userControl2x". The list box entry and the undo history both locate the control by
            // this name.
            userControl2x.Name
                = "INSTRUMENT:" + userControl2x.InstrumentName + "_" + MusicTalent.GetYYMMDD_HHMMSSMS();
            // The Tag columns are: the two-digit row, centre x and top y each padded to
            // p_xy_fixed_len, the width padded to three digits, and then "0". Other methods read
            // the row from column 0 and the x from column 1.
            userControl2x.Tag = new_Tag_row_no + "," + MusicTalent.GetFixedNumeric(left, MusicTalent.p_xy_fixed_len)
                + "," + MusicTalent.GetFixedNumeric(top, MusicTalent.p_xy_fixed_len)
                + "," + MusicTalent.GetFixedNumeric(userControl2x.Width, 3)
                + "," + "0";
            userControl2x.DisplayBox = 0;
            userControl2x.ForeColor_Word = MusicTalent.p_def2_cForeColor_Word;
            panel1.Controls.Add(userControl2x);
            // Each row's list box holds one "Tag@Name" line for every control placed on that row.
            MusicTalent.p_ListBoxS[Convert.ToInt16(new_Tag_row_no)].Items.Add(userControl2x.Tag + "@" + userControl2x.Name);
            MusicTalent.p_cur_control_name = userControl2x.Name;
            MusicTalent.p_is_in_cursor_mode = true;
            // textBox2 moves right of the new control by its width plus p_dlt_x_for_per_beat, so
            // the next insertion at textBox2 lands after it. Its Tag takes the row number.
            textBox2.Left = userControl2x.Left;
            textBox2.Top = userControl2x.Top;
            textBox2.Left += MusicTalent.p_dlt_x_for_per_beat + userControl2x.Width;
            textBox2.Tag = row_no.ToString();
            MusicTalent.p_cur_control_name = userControl2x.Name;
            MusicTalent.p_is_in_cursor_mode = true;
            // The field is cleared before undo recording. The loop below reassigns userControl2x
            // for each recorded name, so afterwards it holds the last control looked up there.
            userControl2x = null;
            SetUndoControls(MusicTalent.p_cur_control_name);
            int seqn;
            // Records the addition for undo. The next slot after p_undo_cur_seqn_rec receives a
            // name-and-Tag snapshot of each control that SetUndoControls listed, is marked "A",
            // and becomes both the recording position and the operating position.
            seqn = MusicTalent.GetNextUndoSeqn(MusicTalent.p_undo_cur_seqn_rec);
            for (int ii = 0; ii < MusicTalent.p_undo_his_objs_count[seqn]; ii++)
            {
                String myname;
                myname = MusicTalent.GetColumn(MusicTalent.p_undo_his_objs_name[seqn], ii, MusicTalent.p_sReturn);
                userControl2x = (UserControl2)panel1.Controls[myname];
                my_obj = new MyObject();
                my_obj.P_Name = myname;
                my_obj.P_Tag = userControl2x.Tag.ToString();
                MusicTalent.p_undo_his_objs_new[seqn, ii] = my_obj;
            }
            MusicTalent.p_undo_his_ADU[seqn] = "A";
            MusicTalent.p_undo_cur_seqn_rec = seqn;
            MusicTalent.p_undo_cur_seqn_op = seqn;
            return;
        }
        /// <summary>
        /// Ends a press on an instrument control. While cursor mode is off, the released control is
        /// a new instrument still being placed, so MouseUp02 finalizes it. Otherwise a completed
        /// drag is committed to undo, and a right click opens contextMenuStrip5 at the control.
        /// </summary>
        public void userControl21_MouseUp(object sender, MouseEventArgs e)
        {
            if (MusicTalent.p_is_playing)
            {
                return;
            }
            MusicTalent.p_is_mouse_down = false;
            // When the property window is open, it is pointed at the released control and that
            // control's state is registered with SetUndoControls.
            if (p_property_frm1.Visible)
            {
                ResolvePropertyGrid(false);
                p_property_frm1.propertyGrid1.SelectedObject = sender;
                SetUndoControls(MusicTalent.p_cur_control_name);
            }
            int left = userControl2x.Left;
            int top = userControl2x.Top;
            if (MusicTalent.p_is_in_cursor_mode == false)
            {
                userControl21_MouseUp02();
            }
            else
            {
                if (MusicTalent.p_is_draged == true)
                {
                    SetUndoChanges();
                }
                if (e.Button == MouseButtons.Right)
                {
                    contextMenuStrip5.Show(userControl2x, 10, 10);
                }
            }
            // p_is_draged is cleared on every release outside playback, so a later release does
            // not commit an old drag.
            MusicTalent.p_is_draged = false;
        }
        /// <summary>
        /// Inserts a new instrument control at the text cursor. When the editor is already out of
        /// cursor mode, it instead applies the current sound settings to userControl1x. Nothing
        /// happens during playback or while any control is selected.
        /// </summary>
        private void InsertInstrument(bool b_is_insert_directly)
        {
            if (MusicTalent.p_is_playing)
            {
                return;
            }
            if (MusicTalent.p_selected_ctl_names != "")
            {
                return;
            }
            ClearSelectedFlag();
            MusicTalent.p_type_of_control_cur_putting = "INSTRUMENT";
            MusicTalent.p_last_op_cmd = "CMD_INSERT_INSTRUMENT";
            // In cursor mode a fresh control is built from the defaults. Its temporary name
            // "userControl2x" serves only as a key into panel1.Controls so the event handlers can
            // be attached; MouseUp02 later replaces it.
            if (MusicTalent.p_is_in_cursor_mode)
            {
                userControl2x = new UserControl2();
                userControl2x.InstrumentNo = MusicTalent.p_def_instrument;
                userControl2x.Name = "userControl2x";
                userControl2x.TabIndex = 5;
                userControl2x.InstrumentNo = MusicTalent.p_def_instrument;
                userControl2x.BigBaseTone = MusicTalent.p_def_big_tone_base;
                // A default tone base containing "=" keeps only column 1 of the text split at "=".
                // Without "=" the value is used whole.
                if (MusicTalent.p_def_tone_base.IndexOf("=") >= 0)
                {
                    userControl2x.BaseTone = MusicTalent.GetColumn(MusicTalent.p_def_tone_base, 1, "=");
                }
                else
                {
                    userControl2x.BaseTone = MusicTalent.p_def_tone_base;
                }
                userControl2x.BeatsPerMinute = MusicTalent.p_def_beats_per_minute;
                userControl2x.BeatStruct = MusicTalent.p_def_beat_struct;
                userControl2x.ForeColor_Word = MusicTalent.p_def3_cLineColor;
                panel1.Controls.Add(userControl2x);
                panel1.Controls[userControl2x.Name].MouseUp += new System.Windows.Forms.MouseEventHandler(this.userControl21_MouseUp);
                panel1.Controls[userControl2x.Name].MouseDown += new System.Windows.Forms.MouseEventHandler(this.userControl21_MouseDown);
                panel1.Controls[userControl2x.Name].MouseMove += new System.Windows.Forms.MouseEventHandler(this.userControl21_MouseMove);
                panel1.Controls[userControl2x.Name].KeyUp += new System.Windows.Forms.KeyEventHandler(this.userControl21_KeyUp);
                panel1.Controls[userControl2x.Name].MouseEnter += new System.EventHandler(this.userControl21_MouseEnter);
                panel1.Controls[userControl2x.Name].MouseLeave += new System.EventHandler(this.userControl21_MouseLeave);
                panel1.Controls[userControl2x.Name].MouseDoubleClick += new MouseEventHandler(userControl21_MouseDoubleClick);
                // Leaving cursor mode marks the control as being placed. userControl21_MouseUp
                // checks this flag and calls MouseUp02 on release.
                MusicTalent.p_is_in_cursor_mode = false;
                textBox1.Text = "乐器";
                userControl2x.Refresh();
                // A left-button event is built at textBox2's position, shifted right by the
                // control's width, and handed to new_obj_move01 to move the new control there.
                Point my_pos = new Point();
                my_pos.X = textBox2.Location.X + userControl2x.Width;
                my_pos.Y = textBox2.Location.Y;
                MouseEventArgs new_arg = new MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 0, my_pos.X, my_pos.Y, 0);
                new_obj_move01(new_arg);
                // With b_is_insert_directly the placement is finished at once instead of waiting
                // for a release. insertBlank is then given p_right_nearest_ctl_name and the new
                // control's width plus one beat spacing.
                if (b_is_insert_directly)
                {
                    userControl21_MouseUp02();
                    insertBlank(MusicTalent.p_right_nearest_ctl_name, userControl2x.Width + MusicTalent.p_dlt_x_for_per_beat, userControl2x.Name);

                    return;
                }
            }
            else
            {
                // Outside cursor mode, the music symbol may be written only when
                // is_Symbol_for_CRD_or_DRM is false for the control's current symbol.
                bool is_symbol_of_crd_or_drm = MusicTalent.is_Symbol_for_CRD_or_DRM(userControl1x.MusicSymbol);

                SetSoundInfo(userControl1x, !is_symbol_of_crd_or_drm);
            }
        }
        /// <summary>
        /// Writes to a note only the one setting named by p_need_set_sound_info_type, taking its
        /// value from the shared current state. A null control is ignored, and symbol and level
        /// writes also require is_can_set_musicSymbol.
        /// </summary>
        private void SetSoundInfo(UserControl1 my_ctl, bool is_can_set_musicSymbol)
        {
            if (my_ctl != null)
            {
                if (MusicTalent.p_need_set_sound_info_type == "ATTACHED_POINT")
                {
                    my_ctl.AttachingPoint = MusicTalent.p_cur_attached_point;
                }
                if (MusicTalent.p_need_set_sound_info_type == "HALF_UP_DOWN")
                {
                    my_ctl.Half_Up_Down = MusicTalent.p_cur_half_up_down;
                }
                if (MusicTalent.p_need_set_sound_info_type == "DEVIDED_BY")
                {
                    my_ctl.DevidedBy = MusicTalent.p_cur_sound_devided_by;
                }
                if (is_can_set_musicSymbol)
                {
                    // A current symbol of "8" is never written to the note.
                    if (MusicTalent.p_cur_sound_12345670 != "8" && MusicTalent.p_need_set_sound_info_type == "SOUND_12345670")
                    {
                        my_ctl.MusicSymbol = MusicTalent.p_cur_sound_12345670;
                    }
                    if (MusicTalent.p_need_set_sound_info_type == "SOUND_LEVEL8")
                    {
                        my_ctl.Sound_level = MusicTalent.p_cur_sound_level8;
                    }
                }
                // Raised for every non-null control, even when no setting type matched.
                MusicTalent.p_is_need_check_controls_top = true;
            }
        }
        /// <summary>
        /// Loads a note's settings into the shared current state and mirrors them on the main
        /// form's toolbar buttons; a null control or active playback stops it. Symbol and level are
        /// read only when is_can_get_musicSymbol is true; otherwise the toolbar shows the values
        /// already held.
        /// </summary>
        public void GetSoundInfo(UserControl1 my_ctl, bool is_can_get_musicSymbol, bool is_need_insert_sound)
        {
            if (my_ctl == null || MusicTalent.p_is_playing)
            {
                return;
            }
            MusicTalent.p_def_sound_font = my_ctl.LabelFont;
            MusicTalent.p_cur_attached_point = my_ctl.AttachingPoint;
            MusicTalent.p_cur_half_up_down = my_ctl.Half_Up_Down;
            MusicTalent.p_cur_sound_devided_by = my_ctl.DevidedBy;
            if (is_can_get_musicSymbol)
            {
                MusicTalent.p_cur_sound_12345670 = my_ctl.MusicSymbol;
                MusicTalent.p_cur_sound_level8 = my_ctl.Sound_level;
            }
            // For the level image, the first character is mapped: "A", "B" and "C" become -1, -2
            // and -3, and digits keep their value. For -3 to 3 the image index is 11 minus that
            // number, so "B" gives index 13 and "3" gives index 8. An empty level keeps 0 and
            // gives index 11.
            string cur_status;
            cur_status = MusicTalent.p_cur_sound_level8;
            if (cur_status.Length > 1)
            {
                cur_status = cur_status.Substring(0, 1);
            }
            Int32 cur_status_no = 0;
            if (cur_status != "")
            {
                if ("ABC".IndexOf(cur_status) >= 0)
                {
                    cur_status_no = -1 * ("ABC".IndexOf(cur_status) + 1);
                }
                else
                {
                    cur_status_no = Convert.ToInt16(cur_status);
                }
            }
            if (cur_status_no >= -3 && cur_status_no <= 3)
            {
                MusicTalent.frmMain.toolStripDropDownButton1.ImageIndex = 11 - cur_status_no;
            }
            // For division values 4 to 32, the image index is 15 plus the base-2 log truncated to
            // an integer, minus 2. So 4, 8, 16 and 32 give 15, 16, 17 and 18, and 12 gives 15 + 3
            // - 2 = 16.
            cur_status_no = MusicTalent.p_cur_sound_devided_by;
            if (cur_status_no >= 4 && cur_status_no <= 32)
            {
                MusicTalent.frmMain.toolStripDropDownButton3.ImageIndex = 15 + (Int32)Math.Log(cur_status_no, 2) - 2;
            }
            // An attaching point of 1 checks toolStripButton4 and 2 checks toolStripButton9; any
            // other value leaves both unchecked.
            cur_status_no = MusicTalent.p_cur_attached_point;
            MusicTalent.frmMain.toolStripButton4.Checked = (cur_status_no == 1) ? true : false;
            MusicTalent.frmMain.toolStripButton9.Checked = (cur_status_no == 2) ? true : false;
            // Only the first character of the half up/down value counts: "1" checks
            // toolStripButton5, "A" checks toolStripButton6 and "2" checks toolStripButton8.
            cur_status = MusicTalent.p_cur_half_up_down;
            if (cur_status.Length > 1)
            {
                cur_status = cur_status.Substring(0, 1);
            }
            MusicTalent.frmMain.toolStripButton5.Checked = (cur_status == "1") ? true : false;
            MusicTalent.frmMain.toolStripButton6.Checked = (cur_status == "A") ? true : false;
            MusicTalent.frmMain.toolStripButton8.Checked = (cur_status == "2") ? true : false;
            // For Set12345670dash_Checked, "~" maps to 9, "0" maps to 8, and any other first
            // character goes through MyConvertToInt32. is_need_insert_sound is passed on
            // unchanged.
            cur_status = MusicTalent.p_cur_sound_12345670;
            if (cur_status.Length > 1)
            {
                cur_status = cur_status.Substring(0, 1);
            }
            if (cur_status == "~")
            {
                cur_status_no = 9;
            }
            else if (cur_status == "0")
            {
                cur_status_no = 8;
            }
            else
            {
                cur_status_no = MusicTalent.MyConvertToInt32(cur_status);
            }
            MusicTalent.Set12345670dash_Checked(cur_status_no, true, is_need_insert_sound);
        }
        /// <summary>
        /// Writes the shared default instrument, tone base and beat structure onto the control. The
        /// tempo, however, comes from p_cur_beats_per_minute rather than from the default.
        /// </summary>
        private void SetInstrumentInfo(UserControl2 my_ctl)
        {
            my_ctl.InstrumentNo = MusicTalent.p_def_instrument;
            if (MusicTalent.p_def_tone_base.IndexOf("=") >= 0)
            {
                my_ctl.BaseTone = MusicTalent.GetColumn(MusicTalent.p_def_tone_base, 1, "=");
            }
            else
            {
                my_ctl.BaseTone = MusicTalent.p_def_tone_base;
            }
            my_ctl.BeatsPerMinute = MusicTalent.p_cur_beats_per_minute;
            my_ctl.BeatStruct = MusicTalent.p_def_beat_struct;
        }
        /// <summary>
        /// Does the reverse of SetInstrumentInfo. The control's tempo, beat structure and tone base
        /// become both the default and the current values, while the instrument number updates only
        /// p_cur_instrument. It is skipped for a null control or during playback.
        /// </summary>
        private void GetInstrumentInfo(UserControl2 my_ctl)
        {
            if (my_ctl != null && MusicTalent.p_is_playing == false)
            {
                Int32 i;
                i = my_ctl.InstrumentNo;
                MusicTalent.p_cur_instrument = i;
                i = my_ctl.BeatsPerMinute;
                MusicTalent.p_def_beats_per_minute = i;
                MusicTalent.p_cur_beats_per_minute = i;
                String s;
                s = my_ctl.BeatStruct;
                MusicTalent.p_def_beat_struct = s;
                MusicTalent.p_cur_beat_struct = s;
                s = my_ctl.BaseTone;
                MusicTalent.p_def_tone_base = s;
                MusicTalent.p_cur_tone_base = s;
            }
        }
        /// <summary>
        /// Only the font is carried over, and it becomes the default remark font.
        /// </summary>
        private void GetRemarkInfo(UserControl5 my_ctl5)
        {
            MusicTalent.p_def_remark_font = my_ctl5.LabelFont;
        }
        private void SetRemarkInfo(UserControl5 my_ctl)
        {
            return;
        }
        /// <summary>
        /// Applies the current shared settings to every selected control, wrapping each one in its
        /// own SetUndoControls and SetUndoChanges pair. With no selection and
        /// is_including_left_nearest_ctl set, the control named by p_left_nearest_ctl_name is used
        /// instead.
        /// </summary>
        private void SetObjectInfo(bool is_including_left_nearest_ctl)
        {
            if (MusicTalent.p_is_playing)
            {
                return;
            }
            String ctl_names = MusicTalent.p_selected_ctl_names;
            Int32 seln_cnt, count;
            seln_cnt = MusicTalent.CountOfString(ctl_names, MusicTalent.p_sReturn);
            count = seln_cnt;
            if (count == 0)
            {
                if (is_including_left_nearest_ctl)
                {
                    if (MusicTalent.p_left_nearest_ctl_name != "")
                    {
                        // Names in these lists end with p_sReturn, so appending one separator to
                        // the single fallback name makes CountOfString return 1.
                        ctl_names = MusicTalent.p_left_nearest_ctl_name + MusicTalent.p_sReturn;
                        count = MusicTalent.CountOfString(ctl_names, MusicTalent.p_sReturn);
                    }
                }
            }
            for (Int32 seqn = 0; seqn < count; seqn++)
            {
                String my_name;
                my_name = MusicTalent.GetColumn(ctl_names, seqn, MusicTalent.p_sReturn);
                SetUndoControls(my_name);
                if (MusicTalent.GetTypeOfControl(my_name) == MusicTalent.p_const_type_sound)
                {
                    userControl1x = (UserControl1)panel1.Controls[my_name];
                    // seln_cnt stays 0 on the fallback path, so a fallback note receives only the
                    // attaching point. Selected notes receive the full SetSoundInfo update.
                    if (seln_cnt == 0)
                    {
                        userControl1x.AttachingPoint = MusicTalent.p_cur_attached_point;
                    }
                    else
                    {
                        SetSoundInfo(userControl1x, true);
                    }
                }
                else if (MusicTalent.GetTypeOfControl(my_name) == MusicTalent.p_const_type_instrument)
                {
                    userControl2x = (UserControl2)panel1.Controls[my_name];
                    SetInstrumentInfo(userControl2x);
                }
                else if (MusicTalent.GetTypeOfControl(my_name) == MusicTalent.p_const_type_section)
                {
                    // Section controls are looked up here but receive no settings.
                    userControl3x = (UserControl3)panel1.Controls[my_name];
                }
                else if (MusicTalent.GetTypeOfControl(my_name) == MusicTalent.p_const_type_remark && count == 1)
                {
                    userControl5x = (UserControl5)panel1.Controls[my_name];
                    SetRemarkInfo(userControl5x);
                }
                SetUndoChanges();
            }
        }
        /// <summary>
        /// Loads the settings of the single selected control into the shared state. Nothing happens
        /// unless exactly one control is selected. p_last_single_object_name limits the reload to
        /// cases where that control differs from the one loaded last.
        /// </summary>
        private void GetObjectInfo()
        {
            Int32 seln_cnt;
            seln_cnt = MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn);
            if (seln_cnt == 1)
            {
                String my_ctl_name;
                my_ctl_name = MusicTalent.GetColumn(MusicTalent.p_selected_ctl_names, 0, MusicTalent.p_sReturn);
                if (MusicTalent.p_last_single_object_name != my_ctl_name)
                {
                    MusicTalent.p_last_single_object_name = my_ctl_name;
                    if (MusicTalent.GetTypeOfControl(my_ctl_name) == MusicTalent.p_const_type_sound)
                    {
                        userControl1x = (UserControl1)panel1.Controls[my_ctl_name];
                        GetSoundInfo(userControl1x, true, false);
                    }
                    else if (MusicTalent.GetTypeOfControl(my_ctl_name) == MusicTalent.p_const_type_instrument)
                    {
                        userControl2x = (UserControl2)panel1.Controls[my_ctl_name];
                        GetInstrumentInfo(userControl2x);
                    }
                    else if (MusicTalent.GetTypeOfControl(my_ctl_name) == MusicTalent.p_const_type_section)  //段落名
                    {
                        userControl3x = (UserControl3)panel1.Controls[my_ctl_name];
                    }
                    else if (MusicTalent.GetTypeOfControl(my_ctl_name) == MusicTalent.p_const_type_remark)
                    {
                        userControl5x = (UserControl5)panel1.Controls[my_ctl_name];
                        GetRemarkInfo(userControl5x);
                    }
                }
            }
        }
        /// <summary>
        /// Sets or clears a top remark on the selected notes and section names as one undo step.
        /// remark_no selects slot 1 or 2, and 0 means the slot is chosen automatically.
        /// </summary>
        private void SelectedControlsAddingTopSoundRemark(int remark_no, String remark)
        {
            SetUndoControls(MusicTalent.p_selected_ctl_names);

            Int32 remark_no_my = remark_no;
            MusicTalent.p_is_need_check_controls_top = true;
            MusicTalent.p_cur_graphic_name = "";
            String seln_ctl_names = GetSelectedControlNames();

            String my_ctl_name;
            int count, seqn;
            count = MusicTalent.CountOfString(seln_ctl_names, MusicTalent.p_sReturn);

            for (seqn = 0; seqn < count; seqn++)
            {
                my_ctl_name = MusicTalent.GetColumn(seln_ctl_names, seqn, MusicTalent.p_sReturn);
                if (my_ctl_name == null)
                {
                    continue;
                }
                if (MusicTalent.GetTypeOfControl(my_ctl_name) == MusicTalent.p_const_type_section)   //段落名
                {
                    userControl3x = (UserControl3)panel1.Controls[my_ctl_name];
                    String info;
                    info = userControl3x.SectionName;
                    info = MusicTalent.GetColumn(info, 0, ";");
                    // Section names keep only their text before the first ";". An empty remark
                    // leaves just that text. "Z01", "A50" or a remark starting with "S:" is
                    // appended as ";TOP_REM=" plus the remark, and any other remark leaves the
                    // section name untouched.
                    if (remark == "")
                    {
                        userControl3x.SectionName = info;
                    }
                    else if (remark == "Z01" || remark == "A50" || remark.IndexOf("S:") == 0)
                    {
                        userControl3x.SectionName = info + ";TOP_REM=" + remark;
                    }
                    continue;
                }
                if (MusicTalent.GetTypeOfControl(my_ctl_name) != MusicTalent.p_const_type_sound)
                {
                    continue;
                }
                userControl1x = (UserControl1)panel1.Controls[my_ctl_name];
                // The automatic choice is made at the first sound note: slot 1, or slot 2 if that
                // note's Top_Sound_Remark1 already holds a value that is neither empty nor all
                // zeros. Because remark_no_my is then non-zero, every later note uses the same
                // slot.
                if (remark_no_my == 0)
                {
                    remark_no_my = 1;
                    if (userControl1x.Top_Sound_Remark1 != "" && !MusicTalent.is_full_zero(userControl1x.Top_Sound_Remark1))
                    {
                        remark_no_my = 2;
                    }
                }
                // An empty remark clears both slots, whatever remark_no says.
                if (remark == "")
                {
                    userControl1x.Top_Sound_Remark1 = "";
                    userControl1x.Top_Sound_Remark2 = "";
                }
                else
                {
                    Int32 m, count_wr;
                    String my_remark;
                    count_wr = userControl1x.MusicSymbol.Length;
                    // A note is skipped when its symbol is at most one character long and is not
                    // found in "01234567-".
                    if ("01234567-".IndexOf(userControl1x.MusicSymbol) < 0 && count_wr <= 1)
                    {
                        continue;
                    }
                    // The remark is repeated once per symbol character and joined with commas. For
                    // example, a three-character symbol with remark "Z01" gives "Z01,Z01,Z01".
                    my_remark = "";
                    for (m = 0; m < count_wr; m++)
                    {
                        my_remark = my_remark + (m == 0 ? "" : ",") + remark;
                    }
                    if (remark_no_my == 1)
                    {
                        if (userControl1x.Top_Sound_Remark1 != my_remark)
                        {
                            userControl1x.Top_Sound_Remark1 = my_remark;
                        }
                    }
                    else
                    {
                        if (userControl1x.Top_Sound_Remark2 != my_remark)
                        {
                            userControl1x.Top_Sound_Remark2 = my_remark;
                        }
                    }
                }
            }
            MusicTalent.p_is_in_cursor_mode = true;
            MusicTalent.p_cur_graphic_name = "";
            SetUndoChanges();
        }
        /// <summary>
        /// Adds one connecting graphic per row, spanning the leftmost and rightmost selected notes
        /// of that row, drawn above or below them. A row needs at least two distinct qualifying
        /// notes, and each graphic is registered for undo as an addition.
        /// </summary>
        private void SelectedControlsAddingConnectedGraphic(String remark, bool is_above)
        {
            // max_min[row, 0] and max_min[row, 1] hold the "name@Tag" of the leftmost and
            // rightmost qualifying note in that row. The row index comes from Tag column 0, so it
            // must stay below p_max_tracks_count.
            String[,] max_min = new String[MusicTalent.p_max_tracks_count, 2];
            Int32 count;
            String seln_ctl_names;
            Int32 i, j;
            // The base gap between graphic and notes is 8. Graphics starting with "ARC" use 8 - 10
            // = -2, and graphics starting with "TR=" use 8 - 7 = 1.
            Int32 map_dist_to_top = 8;

            for (Int32 m = 0; m < MusicTalent.p_max_tracks_count; m++)
            {
                max_min[m, 0] = "";
                max_min[m, 1] = "";
            }
            MusicTalent.p_is_need_check_controls_top = true;
            if (remark.IndexOf("ARC") == 0)
            {
                map_dist_to_top = map_dist_to_top - 10;
            }

            if (remark.IndexOf("TR=") == 0)
            {
                map_dist_to_top = map_dist_to_top - 7;
            }

            MusicTalent.p_cur_graphic_name = "";
            seln_ctl_names = GetSelectedControlNames();
            count = MusicTalent.CountOfString(seln_ctl_names, MusicTalent.p_sReturn);
            // The highest top among the selected notes of each row is tracked so that a graphic
            // drawn above sits clear of the tallest note of its row.
            Int32[] my_min_top = new Int32[MusicTalent.p_max_tracks_count];
            for (Int32 m = 0; m < MusicTalent.p_max_tracks_count; m++)
            {
                // 32767 marks a row where no note has been seen yet.
                my_min_top[m] = 32767;
            }
            for (i = 0; i < count; i++)
            {
                String min_left_info, max_right_info;
                String mm_tag, m1_tag;
                Int32 tag_left_pos;
                Int32 tag_row_no_mm, tag_left_pos_mm;
                Int32 mm_count_wr;
                String my_ctl_info;
                my_ctl_info = MusicTalent.GetColumn(seln_ctl_names, i, MusicTalent.p_sReturn);
                if (my_ctl_info == null)
                {
                    continue;
                }
                if (MusicTalent.GetTypeOfControl(my_ctl_info) != MusicTalent.p_const_type_sound)
                {
                    continue;
                }
                userControl1x = (UserControl1)panel1.Controls[my_ctl_info];
                mm_count_wr = userControl1x.MusicSymbol.Length;
                if ("01234567-".IndexOf(userControl1x.MusicSymbol) < 0 && mm_count_wr <= 1)
                {
                    continue;
                }
                mm_tag = userControl1x.Tag.ToString();
                tag_row_no_mm = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(mm_tag, 0, ","));
                if (my_min_top[tag_row_no_mm] > panel1.Controls[my_ctl_info].Top)
                {
                    my_min_top[tag_row_no_mm] = panel1.Controls[my_ctl_info].Top;
                }
                // Notes are compared by Tag column 1, the stored centre x. Only a strictly smaller
                // or larger x replaces the current extreme, so on a tie the first note found is
                // kept.
                tag_left_pos_mm = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(mm_tag, 1, ","));
                min_left_info = max_min[tag_row_no_mm, 1];
                max_right_info = max_min[tag_row_no_mm, 1];
                if (min_left_info == ""
                        || min_left_info == null
                        )
                {
                    max_min[tag_row_no_mm, 0] = my_ctl_info + "@" + mm_tag;
                }
                else
                {
                    m1_tag = MusicTalent.GetColumn(max_min[tag_row_no_mm, 0], 1, "@");
                    tag_left_pos = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(m1_tag, 1, ","));
                    if (tag_left_pos_mm < tag_left_pos)
                    {
                        max_min[tag_row_no_mm, 0] = my_ctl_info + "@" + mm_tag;
                    }
                }
                if (max_right_info == ""
                        || max_right_info == null
                        )
                {
                    max_min[tag_row_no_mm, 1] = my_ctl_info + "@" + mm_tag;
                }
                else
                {
                    m1_tag = MusicTalent.GetColumn(max_min[tag_row_no_mm, 1], 1, "@");
                    tag_left_pos = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(m1_tag, 1, ","));
                    if (tag_left_pos_mm > tag_left_pos)
                    {
                        max_min[tag_row_no_mm, 1] = my_ctl_info + "@" + mm_tag;
                    }
                }
            }
            for (i = 0; i < MusicTalent.p_max_tracks_count; i++)
            {
                String min_left_info, max_right_info;

                min_left_info = max_min[i, 0];
                max_right_info = max_min[i, 1];
                if (min_left_info == null)
                {
                    min_left_info = "";
                }
                if (max_right_info == null)
                {
                    max_right_info = "";
                }
                // A row whose leftmost and rightmost entries are the same note, or that has no
                // note, gets no graphic.
                if (min_left_info == max_right_info)
                {
                    continue;
                }
                if (min_left_info == "" || max_right_info == "")
                {
                    continue;
                }
                userControl4x = new UserControl4();
                // A graphic name containing "<>" gets a trailing "T" when the graphic is drawn
                // above the notes.
                if (remark.IndexOf("<>") >= 0)
                {
                    userControl4x.Graphic_Name = remark + (is_above ? "T" : "");
                }
                else
                {
                    userControl4x.Graphic_Name = remark;
                }
                // The temporary name is used only for attaching handlers, as with instruments. It
                // is replaced below by a name with the "GRAPHIC:" prefix.
                userControl4x.Name = "userControl4x";
                userControl4x.TabIndex = 5;
                userControl4x.ForeColor_Word = MusicTalent.p_def4_cForeColor_Word;
                panel1.Controls.Add(userControl4x);

                userControl4x.Refresh();
                // Application.DoEvents lets pending window messages run after the refresh, before
                // the handlers are attached and the control's size is read.
                Application.DoEvents();

                panel1.Controls[userControl4x.Name].MouseUp += new System.Windows.Forms.MouseEventHandler(this.userControl41_MouseUp);
                panel1.Controls[userControl4x.Name].MouseDown += new System.Windows.Forms.MouseEventHandler(this.userControl41_MouseDown);
                panel1.Controls[userControl4x.Name].MouseMove += new System.Windows.Forms.MouseEventHandler(this.userControl41_MouseMove);
                panel1.Controls[userControl4x.Name].KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl41_KeyDown);
                panel1.Controls[userControl4x.Name].KeyUp += new System.Windows.Forms.KeyEventHandler(this.userControl41_KeyUp);
                panel1.Controls[userControl4x.Name].MouseEnter += new System.EventHandler(this.userControl41_MouseEnter);
                panel1.Controls[userControl4x.Name].MouseLeave += new System.EventHandler(this.userControl41_MouseLeave);
                userControl4x.Left_Ctl_Name = MusicTalent.GetColumn(max_min[i, 0], 0, "@");
                userControl4x.Right_Ctl_Name = MusicTalent.GetColumn(max_min[i, 1], 0, "@");
                int left_pos, top_pos, bottom_pos, right_pos;
                bool is_no_duplicate_pos = true;
                left_pos = panel1.Controls[userControl4x.Left_Ctl_Name].Left;
                right_pos = panel1.Controls[userControl4x.Right_Ctl_Name].Right;

                // Below the notes, the top sits map_dist_to_top under the left note's bottom.
                // Above them, the top is the chosen note top minus the graphic's height minus
                // map_dist_to_top.
                if (is_above == false)
                {
                    bottom_pos = panel1.Controls[userControl4x.Left_Ctl_Name].Bottom + map_dist_to_top;
                    userControl4x.VerticalDistanceFromLeftCtl = -1 * map_dist_to_top;
                }
                else
                {
                    j = panel1.Controls[userControl4x.Left_Ctl_Name].Top;
                    if (j > my_min_top[i])
                    {
                        j = my_min_top[i];
                    }
                    bottom_pos = j - userControl4x.Height - map_dist_to_top;
                    userControl4x.VerticalDistanceFromLeftCtl = -1 * map_dist_to_top;
                }

                Int32 my_left_pos = left_pos;
                Int32 my_width_pos = right_pos - left_pos;
                Int32 my_left_ctrl_width = panel1.Controls[userControl4x.Left_Ctl_Name].Width;
                Int32 my_right_ctrl_width = panel1.Controls[userControl4x.Right_Ctl_Name].Width;
                // "ARC=" graphics run from the centre of the left note to the centre of the right
                // note; other graphics are inset by width / 8 + 1 at each end. Example: with a
                // left note at Left 100, Width 16 and a right note at Right 200, Width 16, an arc
                // gets Left 108 and Width 84, and another graphic gets Left 103 and Width 94.
                if (remark.IndexOf("ARC=") >= 0)
                {
                    my_left_pos += my_left_ctrl_width / 2;
                    my_width_pos -= my_left_ctrl_width / 2;
                    my_width_pos -= my_right_ctrl_width / 2;
                }
                else
                {
                    my_left_pos += my_left_ctrl_width / 8 + 1;
                    my_width_pos -= my_left_ctrl_width / 8 + 1;
                    my_width_pos -= my_right_ctrl_width / 8 + 1;
                }
                userControl4x.Left = my_left_pos;
                userControl4x.Width = my_width_pos;
                userControl4x.Top = bottom_pos;
                // The final vertical offset is measured from the left note after placement, so the
                // graphic can follow that note when it moves. map_dist_to_top keeps the base gap
                // for the next row.
                Int32 dist_from_left_ctl;
                if (is_above == false)
                {
                    dist_from_left_ctl = panel1.Controls[userControl4x.Left_Ctl_Name].Bottom - userControl4x.Top;
                }
                else
                {
                    dist_from_left_ctl = panel1.Controls[userControl4x.Left_Ctl_Name].Top - userControl4x.Top;
                }
                userControl4x.VerticalDistanceFromLeftCtl = dist_from_left_ctl;

                foreach (Control my_control in panel1.Controls)
                {
                    // Duplicate corners are checked against the placed (inset) left position. A
                    // graphic whose spot is taken is dropped for this row only.
                    if (userControl4x.Left == my_control.Left
                            && bottom_pos == my_control.Top
                            && my_control.Name != userControl4x.Name
                            )
                    {
                        is_no_duplicate_pos = false;
                        break;
                    }
                }
                if (is_no_duplicate_pos == false)
                {
                    panel1.Controls.Remove(userControl4x);
                    continue;
                }
                // The Tag's x is the un-inset left_pos plus half the graphic's width plus the
                // horizontal scroll. Its y is the graphic's top plus half its height plus the
                // vertical scroll.
                Int32 w_half = userControl4x.Width / 2;
                Int32 h_half = userControl4x.Height / 2;
                left_pos = left_pos + w_half;
                bottom_pos += h_half;
                left_pos += panel1.HorizontalScroll.Value;
                bottom_pos += panel1.VerticalScroll.Value;
                // The row is that y divided by p_pos_y_mod_by, rounded with Math.Round's default
                // banker's rounding. A quotient of 2.5 therefore becomes row 2 and 3.5 becomes row
                // 4, padded as "02" and "04".
                String new_Tag_row_no = Convert.ToString(Math.Round(1.0 * bottom_pos / MusicTalent.p_pos_y_mod_by, 0));
                new_Tag_row_no = new_Tag_row_no.PadLeft(2, '0');
                userControl4x.Name
                    = "GRAPHIC:" + userControl4x.sGraphic_Name + "_" + MusicTalent.GetYYMMDD_HHMMSSMS();
                userControl4x.Tag = new_Tag_row_no + "," + MusicTalent.GetFixedNumeric(left_pos, MusicTalent.p_xy_fixed_len)
                    + "," + MusicTalent.GetFixedNumeric(bottom_pos, MusicTalent.p_xy_fixed_len)
                    + "," + MusicTalent.GetFixedNumeric(userControl4x.Width, 3)
                    + "," + "0";
                MusicTalent.p_ListBoxS[Convert.ToInt16(new_Tag_row_no)].Items.Add(userControl4x.Tag + "@" + userControl4x.Name);
                userControl4x.DisplayBox = 0;
                userControl4x.ForeColor_Word = MusicTalent.p_def4_cForeColor_Word;
                panel1.Controls.Add(userControl4x);
                MusicTalent.p_cur_control_name = userControl4x.Name;
                // Each graphic is recorded as its own undo addition, so a multi-row call leaves
                // one addition per row.
                SetUndoControls(MusicTalent.p_cur_control_name);
                SetUndoAddings();
            }
            MusicTalent.p_is_in_cursor_mode = true;
            MusicTalent.p_cur_graphic_name = "";
        }
    }
}
