/*
 * Deletes score controls, steps the selection along a track, moves a control that is being placed
 * with the mouse, and keeps the per-track lists in MusicTalent.p_ListBoxS in step with the
 * controls on panel1. A control's Tag is a comma-separated string: column 0 is its track number
 * and column 1 is the position value that the track list is sorted by. List items are "tag@name"
 * strings. GetCtlSeqnInList binary-searches them, and removal and next/previous selection are
 * built on it. Shared state lives in MusicTalent statics: the current and old control names, the
 * selection string, the undo history and page data. Later methods fill beat totals into sound
 * controls and derive page and spacing values.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MyControls;

namespace MusicTalent
{
    public partial class frmMusicTemplate : Form
    {


        #region

        /// <summary>
        /// ctl_names holds control names separated by MusicTalent.p_sReturn. Each name is removed
        /// from its track list and from panel1. Afterwards the form returns to cursor mode, a "D"
        /// entry is appended to the undo history, and the graphics are laid out again.
        /// </summary>
        private void SelectedControlsDeleting(string ctl_names, bool is_need_clear_sel_flag)
        {

            // Runs before any removal, so every named control is still on panel1 when
            // SetUndoControls receives the names.
            SetUndoControls(ctl_names);

            int i, n;
            string ctl_name, ctl_tag;
            Int16 track_no;

            // Empty entries, such as the one after a trailing separator, are skipped by the check
            // below.
            n = MusicTalent.CountOfString(ctl_names, MusicTalent.p_sReturn);
            for (i = 0; i < n; i++)
            {
                ctl_name = MusicTalent.GetColumn(ctl_names, i, MusicTalent.p_sReturn);
                if (ctl_name != "")
                {
                    try
                    {
                        // The Tag is read before the control is removed, because
                        // MyRemoveCtlFromList needs both the track number in column 0 and the
                        // position in column 1. For example, a tag starting "3,120" gives track 3
                        // and position 120.
                        ctl_tag = panel1.Controls[ctl_name].Tag.ToString();
                        track_no = Convert.ToInt16(MusicTalent.GetColumn(ctl_tag, 0, ","));
                        // The list entry goes first and the panel control second. Both use the
                        // name and tag captured above.
                        this.MyRemoveCtlFromList(track_no, ctl_name, ctl_tag);
                        panel1.Controls.Remove(panel1.Controls[ctl_name]);
                    }
                    catch
                    {

                    }
                }
            }

            MusicTalent.p_is_in_cursor_mode = true;
            if (is_need_clear_sel_flag)
            {
                ClearSelectedFlag();
            }

            int nt;

            // The next undo slot comes from the current record pointer. The record pointer and the
            // operation pointer are both moved to it, so the two agree after a delete.
            nt = MusicTalent.GetNextUndoSeqn(MusicTalent.p_undo_cur_seqn_rec);

            MusicTalent.p_undo_his_ADU[nt] = "D";
            MusicTalent.p_undo_cur_seqn_rec = nt;
            MusicTalent.p_undo_cur_seqn_op = nt;

            ArrangeGraphics(MusicTalent.p_cur_child_form_seqn, false, "456");

        }

        /// <summary>
        /// Sound controls first run ResolveKeyUp01 and then the shared Op_KeyUp. The handler for
        /// userControl21 below only calls Op_KeyUp.
        /// </summary>
        public void userControl11_KeyUp(object sender, KeyEventArgs e)
        {
            ResolveKeyUp01(e);

            Op_KeyUp(sender, e);
        }

        #endregion

        /// <summary>
        /// Moves the selection one item forward or back in the current track's sorted list. With no
        /// current control, a next move starts from the left neighbour of the cursor, so the item
        /// after it, the one right of the cursor, is picked. A back move starts from the right
        /// neighbour and picks the item before it. If there is no right neighbour either, the left
        /// neighbour is used with step 0, which selects that neighbour itself.
        /// </summary>
        private void SelectLastOrNextCtl(bool is_next)
        {
            int j, n;
            string ctl_name, ctl_tag;
            Int16 track_no;
            int seqn_in_list;

            int step;
            step = 1;

            seqn_in_list = -1;
            track_no = 0;

            // Any failure here leaves seqn_in_list at -1 and track_no at 0. The list branch is
            // then skipped and only the cursor placement at the end can run.
            try
            {
                ctl_name = MusicTalent.p_cur_control_name;

                if (ctl_name == "")
                {
                    if (is_next)
                    {
                        ctl_name = MusicTalent.p_left_nearest_ctl_name;
                    }
                }

                if (ctl_name == "" && !is_next)
                {
                    ctl_name = MusicTalent.p_right_nearest_ctl_name;
                    if (ctl_name == "")
                    {
                        ctl_name = MusicTalent.p_left_nearest_ctl_name;
                        step = 0;
                    }
                }

                if (ctl_name == "")
                {
                    return;
                }

                ctl_tag = panel1.Controls[ctl_name].Tag.ToString();
                track_no = Convert.ToInt16(MusicTalent.GetColumn(ctl_tag, 0, ","));
                seqn_in_list = this.GetCtlSeqnInList(track_no, ctl_name, ctl_tag);
            }
            catch
            { }

            n = MusicTalent.p_ListBoxS[track_no].Items.Count;

            if (seqn_in_list >= 0)
            {
                // For a next move the found item must not be the last one. For a back move the
                // found index is always below n, so the index check below decides. When it fails,
                // for example going back from index 0, t_str stays empty and the method returns
                // with nothing changed.
                if ((is_next && seqn_in_list < (n - 1)) || (!is_next && seqn_in_list < n))
                {
                    string t_str;
                    t_str = "";

                    if (is_next)
                    {
                        if ((seqn_in_list + step) < n)
                        {
                            // For example, with seqn_in_list 4, step 1 and n 6, a next move picks
                            // item 5.
                            t_str = MusicTalent.p_ListBoxS[track_no].Items[seqn_in_list + step].ToString();
                        }
                    }
                    else
                    {
                        if ((seqn_in_list - step) >= 0)
                        {
                            t_str = MusicTalent.p_ListBoxS[track_no].Items[seqn_in_list - step].ToString();
                        }
                    }

                    if (t_str != "")
                    {
                        // Column 1 after the "@" in a list item is the control name.
                        ctl_name = MusicTalent.GetColumn(t_str, 1, "@");
                        Op_MouseDown2(ctl_name);

                        if (p_property_frm1.Visible)
                        {
                            this.ResolvePropertyGrid(false);

                            // When the property window is open, it is pointed at the newly
                            // selected control, and that control is given to SetUndoControls so
                            // later property edits can be undone.
                            p_property_frm1.propertyGrid1.SelectedObject = panel1.Controls[ctl_name];
                            SetUndoControls(ctl_name);
                        }

                        ClearSelectedFlag();

                        // If the new control is not already in the selection, the display boxes of
                        // the previous current control and the previous selection are turned off.
                        // The selection is then replaced by this single name.
                        if (MusicTalent.p_selected_ctl_names.IndexOf(ctl_name) < 0)
                        {
                            SetDisplayBoxFlag(0, MusicTalent.p_old_control_name + MusicTalent.p_sReturn, "");
                            SetDisplayBoxFlag(0, MusicTalent.p_selected_ctl_names, ctl_name);
                            MusicTalent.p_selected_ctl_names = ctl_name + MusicTalent.p_sReturn;
                        }

                        SetDisplayBoxFlag(1, MusicTalent.p_selected_ctl_names, "");

                        // The old/current pair moves forward by one. The width of the new control
                        // is stored in p_old_ctl_width.
                        MusicTalent.p_old_control_name = MusicTalent.p_cur_control_name;
                        MusicTalent.p_cur_control_name = ctl_name;
                        MusicTalent.p_old_ctl_width = panel1.Controls[ctl_name].Width;

                        SetUndoControls(MusicTalent.p_selected_ctl_names);
                        // The extend panel is hidden first. It is shown again only for a sound
                        // control whose LeftDecoratedType is "YY", "DY", "DY0" or empty.
                        SetExtendPanel(null, false);

                        if (MusicTalent.GetTypeOfControl(ctl_name) == MusicTalent.p_const_type_sound)
                        {
                            userControl1x = (UserControl1)panel1.Controls[ctl_name];
                            if (userControl1x.LeftDecoratedType == "YY" || userControl1x.LeftDecoratedType == "DY" || userControl1x.LeftDecoratedType == "DY0" || userControl1x.LeftDecoratedType == "")
                            {
                                SetExtendPanel(userControl1x, true);
                            }
                        }

                        // textBox2 serves as the insertion cursor. A width of 1 marks it as
                        // inactive, and other handlers test textBox2.Width > 1 to see whether the
                        // cursor is in use.
                        textBox2.Width = 1;
                        textBox2.Visible = false;
                        panel1.Controls[ctl_name].Focus();
                        return;
                    }

                    return;
                }
            }

            // Reached when there is no item in the requested direction or the lookup failed. For a
            // next move with a current control, the cursor is placed just right of that control.
            // For example, Left 100, Width 30 and p_dlt_x_for_per_beat 8 give a cursor Left of
            // 138.
            if (is_next)
            {
                if (MusicTalent.p_cur_control_name != "")
                {
                    ctl_name = MusicTalent.p_cur_control_name;
                    textBox2.Left = panel1.Controls[ctl_name].Left;
                    textBox2.Left = textBox2.Left + MusicTalent.p_dlt_x_for_per_beat + panel1.Controls[ctl_name].Width;
                    textBox2.Top = panel1.Controls[ctl_name].Top;
                    textBox2.Width = 5;
                    textBox2.Visible = true;

                    this.ClearSelectedFlag();
                    // The selection flags are cleared before the nearest left and right neighbours
                    // are worked out again for the new cursor spot.
                    getLeftRightNearlyControlName();
                    textBox2.Focus();
                }
            }
        }

        public void userControl21_KeyUp(object sender, KeyEventArgs e)
        {
            Op_KeyUp(sender, e);
        }

        #region

        /// <summary>
        /// Follows the mouse with the control that is being placed, chosen by
        /// p_type_of_control_cur_putting, when pitch picking by mouse is off. The control is placed
        /// up and to the left of the pointer: its width, part of its height, p_dlt_x or p_dlt_y,
        /// and 1 more are subtracted. For example, x 200, width 30 and p_dlt_x 5 give Left 164.
        /// </summary>
        private void new_obj_move01(MouseEventArgs e)
        {
            // While the cursor is active and textBox18 is hidden, the current control name is
            // cleared and the neighbours are recomputed, so the next insertion goes to the cursor
            // position.
            if (textBox18.Visible == false && textBox2.Width > 1)
            {
                MusicTalent.p_cur_control_name = "";
                getLeftRightNearlyControlName();
                textBox2.Focus();
            }

            int x, y;

            int w;
            int h;
            w = 0;
            h = 0;

            // In this method a SOUND control keeps h at 0, so its top sits p_dlt_y + 1 above the
            // pointer. new_obj_move02 subtracts the full height instead.
            if (MusicTalent.p_type_of_control_cur_putting == "SOUND")
            {
                w = userControl1x.Width;
            }
            else if (MusicTalent.p_type_of_control_cur_putting == "INSTRUMENT")
            {
                w = userControl2x.Width;
                h = userControl2x.Height/2;
            }
            else if (MusicTalent.p_type_of_control_cur_putting == "SECTION")
            {
                w = userControl3x.Width;
                h = userControl3x.Height / 4;
            }
            else if (MusicTalent.p_type_of_control_cur_putting == "GRAPHIC")
            {
                w = userControl4x.Width;
                h = userControl4x.Height;
            }
            else if (MusicTalent.p_type_of_control_cur_putting == "REMARK")
            {
                w = 0;
                h = 0;
            }
            else if (MusicTalent.p_type_of_control_cur_putting == "PICTURE")
            {
                w = userControl6x.Width;
                h = userControl6x.Height;
            }


            x = e.X;
            y = e.Y;

            int new_x, new_y;

            string pos_info;

            // Only INSTRUMENT and SECTION are outside this comma list. For those, y is replaced by
            // the snapped value in column 2 of MyGetPosYInfoAfterMultiPage, and x is clamped so
            // the control cannot go left of the combined left margins.
            if (",GRAPHIC,REMARK,SOUND,PICTURE,".IndexOf(MusicTalent.p_type_of_control_cur_putting) < 0)
            {
                pos_info = this.MyGetPosYInfoAfterMultiPage(y, 0, false);
                y = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(pos_info, 2, ","));

                if (x < MusicTalent.p_margin_left + MusicTalent.p_ext_margin_left2 + MusicTalent.p_ext_margin_left1)
                {
                    x = MusicTalent.p_margin_left + MusicTalent.p_ext_margin_left2 + MusicTalent.p_ext_margin_left1;
                }
            }

            if (MusicTalent.p_type_of_control_cur_putting == "SOUND")
            {
                new_x = x - w - MusicTalent.p_dlt_x - 1;
                new_y = y - h - MusicTalent.p_dlt_y - 1;
                userControl1x.Left = new_x;
                userControl1x.Top = new_y;
                userControl1x.BringToFront();
            }
            else if (MusicTalent.p_type_of_control_cur_putting == "INSTRUMENT")
            {
                new_x = x - w - MusicTalent.p_dlt_x - 1;
                new_y = y - h - MusicTalent.p_dlt_y - 1;
                userControl2x.Left = new_x;
                userControl2x.Top = new_y;
                userControl2x.BringToFront();
                userControl2x.DisplayBox = 1;
            }
            else if (MusicTalent.p_type_of_control_cur_putting == "SECTION")
            {
                new_x = x - w - MusicTalent.p_dlt_x - 1;
                new_y = y - h - MusicTalent.p_dlt_y - 1;
                // The new position is taken before x and y are changed. x and y are then turned
                // into an anchor point: half the width and p_dlt_x come off x, and the quarter
                // height and p_dlt_y come off y.
                x -= userControl3x.Width / 2;
                x -= MusicTalent.p_dlt_x;
                y -= h;
                y -= MusicTalent.p_dlt_y;

                userControl3x.Left = new_x;
                userControl3x.Top = new_y;
                userControl3x.BringToFront();
                userControl3x.DisplayBox = 1;

                // For this section, adding back half the width and the quarter height leaves the
                // anchor at the pointer minus p_dlt_x and p_dlt_y. The scroll offsets then turn it
                // into content coordinates, measured below p_margin2_top.
                if (userControl3x.sSectionName == "DECOR=A50")
                {
                    w = userControl3x.Width / 2;
                    h = userControl3x.Height / 4;
                    x += w;
                    y += h;

                    x += panel1.HorizontalScroll.Value;
                    y += panel1.VerticalScroll.Value;

                    y -= MusicTalent.p_margin2_top;

                    string track_no, p_y;
                    string ctl_name;

                    // y is rounded to the nearest row step to give the row key for the sorted name
                    // lookup. For example, y 245 with p_pos_y_mod_by 20 gives "12". Math.Round
                    // uses banker's rounding here, so 12.5 also becomes 12.
                    p_y = Convert.ToString(Math.Round(y * 1.0 / MusicTalent.p_pos_y_mod_by, 0));
                    MusicTalent.p_arr_sorted_all_names = MusicTalent.GetSortedSoundControlNames("SOUND,INSTRUMENT,SECTION,", p_y, 0, 0, false, false, false, MusicTalent.p_nCur_track_no);

                    ctl_name = GetNearlyOrBetweenCtlName(MusicTalent.p_arr_sorted_all_names, x, y, userControl3x.Name, true);

                    // The result holds two control names separated by "@". Here track_no and p_y
                    // are reused to hold the left control's name and the right control's name.
                    track_no = MusicTalent.GetColumn(ctl_name, 0, "@");
                    p_y = MusicTalent.GetColumn(ctl_name, 1, "@");

                    if (track_no != "" && p_y != "")
                    {
                        // RepeatTimes is set to the gap between the two controls less two beat
                        // steps, and it is never below p_def_space_len. For example, a left Right
                        // of 300, a right Left of 420 and a beat step of 10 give 100.
                        w = panel1.Controls[p_y].Left - panel1.Controls[track_no].Right;
                        w = w - MusicTalent.p_dlt_x_for_per_beat * 2;
                        if (w < MusicTalent.p_def_space_len)
                        {
                            w = MusicTalent.p_def_space_len;
                        }

                        userControl3x.RepeatTimes = w;
                    }
                }
            }
            else if (MusicTalent.p_type_of_control_cur_putting == "GRAPHIC")
            {
                new_x = x - w - MusicTalent.p_dlt_x - 1;
                new_y = y - h - MusicTalent.p_dlt_y - 1;
                userControl4x.Left = new_x;
                userControl4x.Top = new_y;
                userControl4x.BringToFront();
                userControl4x.DisplayBox = 1;
            }
            else if (MusicTalent.p_type_of_control_cur_putting == "REMARK")
            {
                new_x = x - w - MusicTalent.p_dlt_x - 1;
                new_y = y - h - MusicTalent.p_dlt_y - 1;
                userControl5x.Left = new_x;
                userControl5x.Top = new_y;
                userControl5x.BringToFront();
                userControl5x.DisplayBox = 1;
            }
            else if (MusicTalent.p_type_of_control_cur_putting == "PICTURE")
            {
                new_x = x - w - MusicTalent.p_dlt_x - 1;
                new_y = y - h - MusicTalent.p_dlt_y - 1;
                userControl6x.Left = new_x;
                userControl6x.Top = new_y;
                userControl6x.BringToFront();
                userControl6x.DisplayBox = 1;
            }
        }
        #endregion

        #region

        /// <summary>
        /// Mouse-move handler used while pitch picking by mouse is on. Of the types, only a SOUND
        /// control is repositioned here. Its offsets leave out the extra 1 that new_obj_move01
        /// subtracts.
        /// </summary>
        private void new_obj_move02(MouseEventArgs e)
        {
            if (textBox18.Visible == false && textBox2.Width > 1)
            {
                MusicTalent.p_cur_control_name = "";
                getLeftRightNearlyControlName();
                textBox2.Focus();
            }

            int x, y;
            int w;
            int h;

            w = 0;
            h = 0;

            if (MusicTalent.p_type_of_control_cur_putting == "SOUND")
            {
                w = userControl1x.Width;
                h = userControl1x.Height;
            }
            else if (MusicTalent.p_type_of_control_cur_putting == "INSTRUMENT")
            {
                w = userControl2x.Width;
                h = userControl2x.Height/2;
            }
            else if (MusicTalent.p_type_of_control_cur_putting == "SECTION")
            {
                w = userControl3x.Width;
                h = userControl3x.Height/4;
            }
            else if (MusicTalent.p_type_of_control_cur_putting == "GRAPHIC")
            {
                w = userControl4x.Width;
                h = userControl4x.Height;
            }
            else if (MusicTalent.p_type_of_control_cur_putting == "REMARK")
            {
                w = userControl5x.Width;
                h = userControl5x.Height;
            }
            else if (MusicTalent.p_type_of_control_cur_putting == "PICTURE")
            {
                w = userControl6x.Width;
                h = userControl6x.Height;
            }

            x = e.X;
            y = e.Y;

            // For types outside the list, y is snapped down to a multiple of p_pos_y_mod_by in
            // content coordinates, with at least one step, and then converted back. For example, y
            // 137, scroll 0, margin 20 and step 10 give 117, then 110, then 130.
            if (",GRAPHIC,REMARK,SOUND,PICTURE,".IndexOf(MusicTalent.p_type_of_control_cur_putting) < 0)
            {
                y += panel1.VerticalScroll.Value;
                y -= MusicTalent.p_margin2_top;
                y = y - y % MusicTalent.p_pos_y_mod_by;
                if (y < MusicTalent.p_pos_y_mod_by)
                {
                    y = MusicTalent.p_pos_y_mod_by;
                }
                y -= panel1.VerticalScroll.Value;
                y += MusicTalent.p_margin2_top;

                if (x < MusicTalent.p_margin_left + MusicTalent.p_ext_margin_left2 + MusicTalent.p_ext_margin_left1)
                {
                    x = MusicTalent.p_margin_left + MusicTalent.p_ext_margin_left2 + MusicTalent.p_ext_margin_left1;
                }

            }

            int new_x, new_y;


            if (MusicTalent.p_type_of_control_cur_putting == "SOUND")
            {
                // The pitch grid dataGridView2 follows the pointer. Its bottom two rows are left
                // out of the pick band, and each remaining row is p_ponits_per_symbols pixels
                // tall.
                if (MusicTalent.p_is_get_music_from_mouse && userControl1x.MusicSymbol != "-")
                {
                    string pos_info;

                    string pitch_entries = "00,01,02,03,04,05,06,07,0X,";

                    int dy = MusicTalent.p_ponits_per_symbols;

                    int dd1 = dataGridView2.RowCount - 2;
                    int dd2 = dataGridView2.ColumnCount;

                    int track_no;
                    int n;

                    int k;

                    Point vpoint = new Point();

                    // PointToClient's result is overwritten on the next two lines, so vpoint ends
                    // up as the pointer coordinates from e.
                    vpoint = this.PointToClient(vpoint);
                    vpoint.X = e.X;
                    vpoint.Y = e.Y;

                    k = dd1 * dy;

                    int t;

                    // t is the top of a pick band centred on the pointer.
                    // MyGetPosYInfoAfterMultiPage gives the track number for that spot in column 1
                    // and a snapped y in column 2.
                    t = vpoint.Y - k / 2;
                    pos_info = this.MyGetPosYInfoAfterMultiPage(t, 0, false);
                    track_no = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(pos_info, 1, ","));

                    new_y = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(pos_info, 2, ","));
                    // The grid is shown 24 pixels right of the pointer and a third of its own
                    // height above the snapped row.
                    new_y += -dataGridView2.Height / 3;

                    // t is made relative to the top of the track, allowing for scroll, so it can
                    // be compared with the band height k.
                    t -= (MusicTalent.p_track_pos_y[track_no] - panel1.VerticalScroll.Value);

                    dataGridView2.Left = vpoint.X + 24;
                    dataGridView2.Top = new_y;
                    dataGridView2.Visible = MusicTalent.p_is_need_show_dgv2;

                    pos_info = "";
                    n = 0;

                    if (t < k && t >= 0)
                    {
                        // The row is counted from the bottom. With 9 rows, dy 10 and k 90: t = 85
                        // gives n = 0, and t = 5 gives n = 8. pitch_entries has 9 entries, so n stays
                        // within it. The grid row is dd1 - 1 - n, which puts n = 0 at the bottom.
                        n = (k - t - 1) / dy;
                        pos_info = MusicTalent.GetColumn(pitch_entries, n, ",");
                    }

                    // Row selections in the grid are cleared, and ClearSelection below clears cell
                    // selections too, so only the cell for the current pitch stays highlighted.
                    foreach (DataGridViewRow myr in dataGridView2.SelectedRows)
                    {
                        myr.Selected = false;
                    }

                    if (pos_info != "")
                    {
                        // The second character of the chosen entry becomes the note symbol. The
                        // current sound level is applied, and SetSoundInfo updates the control.
                        userControl1x.MusicSymbol = pos_info.Substring(1, 1);

                        userControl1x.Sound_level = MusicTalent.p_cur_sound_level8;
                        this.SetSoundInfo(userControl1x, false);

                        int cur_col;

                        // The grid column is the position of the current sound level in "BA012". A
                        // level that is not found gives -1, and no cell is selected.
                        cur_col = "BA012".IndexOf(MusicTalent.p_cur_sound_level8);

                        dataGridView2.ClearSelection();
                        if (cur_col >= 0 && cur_col <= dd2 - 1)
                        {
                            dataGridView2[cur_col, dd1 - 1 - n].Selected = true;
                        }

                        userControl1x.Visible = true;
                    }
                    else
                    {
                        // Outside the pick band the control being placed is hidden rather than
                        // left at a wrong pitch.
                        userControl1x.Visible = false;
                    }

                }

                new_x = x - w - MusicTalent.p_dlt_x;
                new_y = y - h - MusicTalent.p_dlt_y;
                userControl1x.Left = new_x;
                userControl1x.Top = new_y;
                // The placed control is disabled while it moves, and the cursor textbox follows
                // its left edge.
                userControl1x.Enabled = false;
                textBox2.Left = userControl1x.Left;
            }

        }
        #endregion

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            // The track lists describe only the active score; moves over another score are ignored.
            if (MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn] != this)
            {
                return;
            }

            // Outside cursor mode a control is being placed. The move goes to the pitch-picking
            // version or to the plain version, and nothing else runs.
            if (MusicTalent.p_is_in_cursor_mode == false)
            {
                if (MusicTalent.p_is_get_music_from_mouse)
                {
                    MusicTalent.MyBottomPrompt("提示:按Q升高8度,按A降低8底!");
                    new_obj_move02(e);
                }
                else
                {
                    new_obj_move01(e);
                }
                return;
            }

            // In cursor mode, while not playing or opening a file, an active cursor drops the
            // current control and recomputes the neighbours.
            if (textBox18.Visible == false)
            {
                if (MusicTalent.p_is_playing == false && MusicTalent.p_is_opening == false)
                {
                    if (textBox2.Width > 1)
                    {
                        MusicTalent.p_cur_control_name = "";
                        getLeftRightNearlyControlName();
                        textBox2.Focus();
                    }
                }
            }

            // Drag-select rectangle. DrawReversibleFrame inverts the pixels, so drawing the old
            // rectangle again erases it before the new one is drawn. Both corners are in screen
            // coordinates, and the width or height is negative when dragging up or left.
            if (MusicTalent.p_is_mouse_down2)
            {
                ControlPaint.DrawReversibleFrame(p_theRectangle, this.BackColor, FrameStyle.Dashed);

                Point point1 = ((Control)sender).PointToScreen(new Point(e.X, e.Y));

                int width;
                int height;

                width = point1.X - p_startPoint.X;
                height = point1.Y - p_startPoint.Y;

                p_theRectangle = new Rectangle(p_startPoint.X, p_startPoint.Y, width, height);

                ControlPaint.DrawReversibleFrame(p_theRectangle, this.BackColor, FrameStyle.Dashed);
            }
        }

        private void panel1_MouseEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Scrolling hides the cursor and the prompt line, and moves toolStrip2 by the negative
        /// scroll offset so it stays with the content.
        /// </summary>
        private void panel1_Scroll(object sender, ScrollEventArgs e)
        {
            textBox2.Width = 1;
            ShowPromptLine(0, false);

            toolStrip2.Top = -panel1.VerticalScroll.Value;
        }

        /// <summary>
        /// Returns the index of ctl_name in the track list, or -1. It returns -1 at once if column
        /// 0 of the tag is not track_no, and the loop is skipped when the list is empty. A binary
        /// search on the column-1 value assumes the list is sorted ascending by it. When a value
        /// matches but the name does not, the items next to it with the same value are searched,
        /// first backward and then forward. For example, with values [10,20,20,30], names at
        /// indices 1 and 2, and B at index 2, the search checks index 1, steps back to 0 and stops,
        /// then finds B at 2.
        /// </summary>
        private int GetCtlSeqnInList(int track_no, string ctl_name, string ctl_tag)
        {
            int seqn, hi, lo, i, n, cur_start;

            string t_str, cur_item, cur_control_name;
            Int32 start_left, new_left;

            t_str = ctl_tag;

            if (MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(t_str, 0, ",")) != track_no)
            {
                return -1;
            }

            n = MusicTalent.p_ListBoxS[track_no].Items.Count;

            start_left = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(t_str, 1, ","));

            lo = 0;
            hi = n - 1;
            cur_start = -1;

            while (n > 0)
            {
                i = (lo + hi) / 2;

                cur_item = MusicTalent.p_ListBoxS[track_no].Items[i].ToString();
                t_str = MusicTalent.GetColumn(cur_item, 0, "@");
                cur_control_name = MusicTalent.GetColumn(cur_item, 1, "@");
                new_left = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(t_str, 1, ","));

                if (start_left == new_left)
                {
                    if (ctl_name != cur_control_name)
                    {
                        // Items with the same value can sit on either side of i. The scans stop at
                        // the first different value or at lo and hi.
                        seqn = i;
                        i = seqn - 1;
                        for (; i >= lo; i--)
                        {
                            cur_item = MusicTalent.p_ListBoxS[track_no].Items[i].ToString();
                            t_str = MusicTalent.GetColumn(cur_item, 0, "@");
                            cur_control_name = MusicTalent.GetColumn(cur_item, 1, "@");
                            new_left = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(t_str, 1, ","));
                            if (start_left != new_left)
                            {
                                break;
                            }
                            if (start_left == new_left && ctl_name == cur_control_name)
                            {
                                cur_start = i;
                                break;
                            }
                        }

                        if (cur_start != -1)
                        {
                            break;
                        }

                        i = seqn + 1;

                        for (; i <= hi; i++)
                        {
                            cur_item = MusicTalent.p_ListBoxS[track_no].Items[i].ToString();
                            t_str = MusicTalent.GetColumn(cur_item, 0, "@");
                            cur_control_name = MusicTalent.GetColumn(cur_item, 1, "@");
                            new_left = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(t_str, 1, ","));
                            if (start_left != new_left)
                            {
                                break;
                            }
                            if (start_left == new_left && ctl_name == cur_control_name)
                            {
                                cur_start = i;
                                break;
                            }
                        }


                        // After a match on value, the search always ends here, and cur_start stays
                        // -1 if the name was not next to it.
                        break;
                    }
                    else
                    {
                        cur_start = i;
                        break;
                    }

                }

                // This test comes after item i has been compared, so the last remaining item is
                // always checked. For example, with n = 1, index 0 is compared and then the loop
                // stops.
                if (lo >= hi)
                {
                    break;
                }

                // lo and hi are clamped to the list range, so a step past either end repeats the
                // edge index once before the lo >= hi test ends the search.
                if (start_left > new_left)
                {
                    lo = i + 1;
                    if (lo > n - 1)
                    {
                        lo = n - 1;
                    }
                }
                else if (start_left < new_left)
                {
                    hi = i - 1;
                    if (hi < 0)
                    {
                        hi = 0;
                    }
                }
            }

            return cur_start;
        }

        /// <summary>
        /// Removes the list entry found by GetCtlSeqnInList. When the name is not in the list, the
        /// list is left unchanged.
        /// </summary>
        private void MyRemoveCtlFromList(int track_no, string ctl_name, string ctl_tag)
        {
            int seqn;
            seqn = this.GetCtlSeqnInList(track_no, ctl_name, ctl_tag);
            if (seqn >= 0)
            {
                MusicTalent.p_ListBoxS[track_no].Items.Remove(MusicTalent.p_ListBoxS[track_no].Items[seqn]);
            }
        }

        /// <summary>
        /// True only for a control whose name contains "SECTION:SEC=FLAG" and whose RepeatTimes
        /// equals repeat_time. As a side effect, the form field userControl3x is left pointing at
        /// the checked control, the same field new_obj_move01 uses for a section being placed.
        /// </summary>
        private bool isSection(string ctl_name, int repeat_time)
        {
            bool result = false;
            if (ctl_name != "")
            {
                if (ctl_name.IndexOf("SECTION:SEC=FLAG") >= 0)
                {
                    userControl3x = (UserControl3)panel1.Controls[ctl_name];
                    try
                    {
                        if (userControl3x.RepeatTimes == repeat_time)
                        {
                            result = true;
                        }
                    }
                    catch
                    { }
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes a section only when its RepeatTimes matches theRepeatTimes. The tag is read
        /// first, so the list entry can still be found after the panel control is gone. This also
        /// leaves userControl3x set to the section.
        /// </summary>
        private void MyDeleteOneSection(int track_no, string ctl_name, int theRepeatTimes)
        {
            userControl3x = (UserControl3)panel1.Controls[ctl_name];
            if (userControl3x.RepeatTimes == theRepeatTimes)
            {
                string ctl_tag;
                ctl_tag = panel1.Controls[ctl_name].Tag.ToString();
                panel1.Controls.Remove(panel1.Controls[ctl_name]);
                this.MyRemoveCtlFromList(track_no, ctl_name, ctl_tag);
                int pos;
                string t_str, cur_name;
                int n, i;

                // IndexOf is only a quick substring test. The rebuild below compares whole names,
                // so other names that merely contain ctl_name stay selected.
                pos = MusicTalent.p_selected_ctl_names.IndexOf(ctl_name);
                if (pos >= 0)
                {
                    t_str = "";
                    n = MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn);
                    for (i = 0; i < n; i++)
                    {
                        cur_name = MusicTalent.GetColumn(MusicTalent.p_selected_ctl_names, i, MusicTalent.p_sReturn);
                        if (cur_name != ctl_name)
                        {
                            t_str = t_str + cur_name + MusicTalent.p_sReturn;
                        }
                    }

                    MusicTalent.p_selected_ctl_names = t_str;

                }
            }
        }

        /// <summary>
        /// Each entry is "@"-separated: column 0 is a grouping key, column 2 a control name and
        /// column 3 a beat count. The running total restarts when the key changes or an instrument
        /// control is reached. Each sound control receives the beats of earlier entries in its run
        /// and the section length. Processing stops at the first null entry.
        /// </summary>
        private void ResolveTTbeatsBeforeMe(string[] s)
        {
            if (s.GetLength(0) == 0)
            {
                return;
            }

            string cur_str;
            //首先第一个轨的第一个元素

            cur_str = s[0];
            if (cur_str == null)
            {
                return;
            }

            string MyDiv = "@";

            string cur_tone, ctl_name;
            string[] arr_info2;

            int j, nCount;

            string CJXLZ = "CJZLX";

            decimal total_beats96_before_me = 0;

            decimal note_beats = 0;

            nCount = s.Length;

            // The method starts from the default beat structure. Section length is
            // GetBeatsPerSection times 4, so 3 gives 12.
            MusicTalent.p_cur_beat_struct = MusicTalent.p_def_beat_struct;

            decimal SectionTotalBeats = MusicTalent.GetBeatsPerSection(MusicTalent.p_cur_beat_struct) * 4;

            for (j = 0; j < nCount; j++)
            {
                // Windows messages are processed once for each entry while the walk runs.
                Application.DoEvents();

                if (s[j] == null)
                {
                    return;
                }

                cur_str = s[j];

                if (cur_str != "")
                {
                    // Every non-empty entry needs at least three fields, and a sound entry whose
                    // name has no ":-" needs four.
                    arr_info2 = cur_str.Split(MyDiv.ToCharArray()[0]);
                    cur_tone = arr_info2[0];
                    ctl_name = arr_info2[2];

                    if (CJXLZ != cur_tone)
                    {
                        CJXLZ = cur_tone;
                        total_beats96_before_me = 0;
                    }

                    if (MusicTalent.GetTypeOfControl(ctl_name) == MusicTalent.p_const_type_instrument)
                    {
                        userControl2x = (UserControl2)panel1.Controls[ctl_name];
                        MusicTalent.p_cur_beat_struct = userControl2x.BeatStruct;
                        SectionTotalBeats = MusicTalent.GetBeatsPerSection(MusicTalent.p_cur_beat_struct) * 4;
                        total_beats96_before_me = 0;
                    }

                    if (MusicTalent.GetTypeOfControl(ctl_name) == MusicTalent.p_const_type_sound)
                    {
                        userControl1x = (UserControl1)panel1.Controls[ctl_name];

                        // A nonzero DevidedByBak is moved back into DevidedBy and then cleared.
                        // The length is 4 / DevidedBy, so 8 gives 0.5 beats.
                        if (userControl1x.DevidedByBak != 0)
                        {
                            userControl1x.DevidedBy = userControl1x.DevidedByBak;
                            userControl1x.DevidedByBak = 0; 
                            
                            note_beats = 4 / (decimal)userControl1x.DevidedBy;
                        }
                        else if (userControl1x.Name.IndexOf(":-") < 0)
                        {
                            note_beats = MusicTalent.MyConvertToDecimal(MusicTalent.GetColumn(cur_str, 3, "@"));
                        }
                        else if (userControl1x.DevidedBy != 0)
                        {
                            note_beats = 4 / (decimal)userControl1x.DevidedBy;
                        }
                        else
                        {
                            note_beats = 1;
                        }

                        userControl1x.TotalBeats96BeforeMe = total_beats96_before_me;
                        userControl1x.BeatsPerSection = SectionTotalBeats;
                    }
                    else
                    {
                        // Controls that are not sounds add nothing to the running total.
                        note_beats = 0;
                    }

                    total_beats96_before_me = total_beats96_before_me + note_beats;
                }
            }

        }

        /// <summary>
        /// Returns a flag from the beat position and the note divisions of ctl_name1 and, when
        /// is_jgf_behind_me is set, of the next entry. A whole-number position outside 86 mode
        /// gives true. So does a sound with DevidedBy of 4 or less. Otherwise the next entry is
        /// checked, and only when it is on the same track.
        /// </summary>
        private bool is_need_jgf(string sTrackNo, decimal total_beats96_after_or_before_me, string ctl_name1, string next_ctl_name, bool is_jgf_behind_me, bool is_86_mode)
        {
            string[] arr_info;
            string next_ctl_no, next_ctl_name2, sDiv, str_neartrackno;

            next_ctl_no = "";
            next_ctl_name2 = "";

            sDiv = "@";
            str_neartrackno = "";

            bool is_need_jgf1 = false;
            bool is_need_jgf2 = false;

            if (is_jgf_behind_me)
            {
                str_neartrackno = next_ctl_name;
                if (str_neartrackno != "")
                {
                    arr_info = str_neartrackno.Split(sDiv.ToCharArray()[0]);
                    next_ctl_no = arr_info[0];
                    next_ctl_name2 = arr_info[2];

                    Int16 next_ctl_track_no16;
                    // Convert.ToInt16 throws if column 0 of the next entry is not an integer, so
                    // that entry must carry a numeric track there. It also needs at least three
                    // "@" fields.
                    next_ctl_track_no16 = Convert.ToInt16(next_ctl_no);
                    //两者的tracno应当在同一个轨才行
                }

                if (MusicTalent.GetTypeOfControl(ctl_name1) == MusicTalent.p_const_type_instrument)
                {
                    userControl2x = (UserControl2)panel1.Controls[ctl_name1];
                    // In the behind case, an instrument whose BigBaseTone contains "H1H2H3H4"
                    // always gives false.
                    if (userControl2x.BigBaseTone.IndexOf("H1H2H3H4") >= 0)
                    {
                        return false;
                    }

                }
            }

            if (total_beats96_after_or_before_me % 1 == 0 && is_86_mode == false)
            {
                is_need_jgf1 = true;
            }

            if (is_need_jgf1 == false && MusicTalent.GetTypeOfControl(ctl_name1) == MusicTalent.p_const_type_sound)
            {
                userControl1x = (UserControl1)panel1.Controls[ctl_name1];
                if (userControl1x.DevidedBy <= 4)
                {
                    is_need_jgf1 = true;
                }

                // is_need_jgf2 records whether this sound is an eighth-division or finer note,
                // DevidedBy of 8 or more. It is used only by the 86-mode test below.
                if (userControl1x.DevidedBy >= 8)
                {
                    is_need_jgf2 = true;
                }
                else
                {
                    is_need_jgf2 = false;
                }
            }

            if (is_need_jgf1 == false)
            {
                if (is_jgf_behind_me)
                {
                    //同一轨才行
                    if (str_neartrackno != "" && next_ctl_no == sTrackNo)
                    {
                        if (MusicTalent.GetTypeOfControl(next_ctl_name2) == MusicTalent.p_const_type_sound)
                        {
                            UserControl1 userControl19x;
                            userControl19x = (UserControl1)panel1.Controls[next_ctl_name2];
                            if (userControl19x.DevidedBy <= 4)
                            {
                                is_need_jgf1 = true;
                            }
                            else if (userControl19x.DevidedBy >= 8)
                            {
                                if (MusicTalent.GetTypeOfControl(ctl_name1) == MusicTalent.p_const_type_section)
                                {
                                    // For a section, true when the position has a fractional part
                                    // of exactly .5 and the next note's DevidedBy is not 8. For
                                    // example, 2.5 gives 25 % 10 = 5.
                                    if ((total_beats96_after_or_before_me * 10) % 10 == 5 && userControl19x.DevidedBy != 8)
                                    {
                                        is_need_jgf1 = true;
                                    }
                                }

                                if (MusicTalent.GetTypeOfControl(ctl_name1) == MusicTalent.p_const_type_sound && ctl_name1.IndexOf("DECOR") < 0)
                                {
                                    if (is_86_mode)
                                    {
                                        // In 86 mode, a plain sound is flagged at positions that
                                        // are multiples of 1.5. For example, 1.5 gives 15 and 3
                                        // gives 30, but 2 gives 20 and fails.
                                        if ((total_beats96_after_or_before_me * 10) % 15 == 0)
                                        {
                                            if (is_need_jgf2)
                                            {
                                                is_need_jgf1 = true;
                                            }
                                        }
                                    }
                                }
                            }

                        }

                    }
                }
            }

            return is_need_jgf1;
        }

        /// <summary>
        /// Returns the last track of the page that holds the highest track in use, and sets
        /// p_page_count to that page's number. It also removes page-number remarks on tracks beyond
        /// that. textBox2.Tag must hold a number, which is the starting maximum.
        /// </summary>
        private int MyGetMaxTrackNo()
        {
            int max_track_no = 0;

            max_track_no = MusicTalent.MyConvertToInt32(textBox2.Tag.ToString());

            int track_no, track_end;

            string cur_name, str_result;
            foreach (Control ctl in panel1.Controls)
            {
                cur_name = ctl.Name.ToUpper();

                // Helper controls such as labels, prompts, panels and page-number remarks are left
                // out of the search for the maximum track.
                if (cur_name.IndexOf("LABEL99") < 0 && cur_name.IndexOf("PROMPT") < 0 && cur_name.IndexOf("PANEL_FOR_") < 0 && cur_name.IndexOf("LABEL_TR_") < 0 && cur_name.IndexOf("REMARK_FOR_PAGE_NO_") < 0)
                {
                    str_result = "";
                    try
                    {
                        str_result = ctl.Tag.ToString();
                    }
                    catch
                    {
                    }

                    if (str_result != "")
                    {
                        str_result = MusicTalent.GetColumn(str_result, 0, ",");
                        track_no = MusicTalent.MyConvertToInt32(str_result);

                        if (max_track_no < track_no)
                        {
                            max_track_no = track_no;
                        }
                    }
                }
            }

            Int32 i;

            // Finds the first page whose track range holds the maximum. For example, with a
            // maximum of 7 and pages [0..4] and [5..9], p_page_count becomes 2 and the result is
            // 9. If no range holds it, p_page_count is unchanged and the raw maximum is returned.
            for (i = 0; i < MusicTalent.p_max_page_count; i++)
            {
                track_no = MusicTalent.tracks_info_in_page[i, 0];
                track_end = MusicTalent.tracks_info_in_page[i, 1];

                if (max_track_no >= track_no && max_track_no <= track_end)
                {
                    MusicTalent.p_page_count = i + 1;
                    max_track_no = track_end;
                    break;
                }
            }

            foreach (Control ctl in new System.Collections.ArrayList(panel1.Controls))
            {
                cur_name = ctl.Name.ToUpper();

                if (cur_name.IndexOf("REMARK_FOR_PAGE_NO_") >= 0)
                {
                    str_result = "";

                    try
                    {
                        str_result = ctl.Tag.ToString();
                    }
                    catch
                    {
                    }

                    if (str_result != "")
                    {
                        str_result = MusicTalent.GetColumn(str_result, 0, ",");
                        track_no = MusicTalent.MyConvertToInt32(str_result);
                        if (track_no > max_track_no)
                        {
                            // The loop runs over a copy, so removing from Controls is safe.
                            this.panel1.Controls.Remove(ctl);
                        }
                    }
                }
            }

            return max_track_no;
        }

        /// <summary>
        /// With sections aligned in columns, returns the extra width to add after one beat, so a
        /// section stretches to the widest section in its column. p_beats_count counts calls and is
        /// never reset here. It must start at 0 for each section.
        /// </summary>
        private int getDLT(int track_no, int cur_sect_seqn)
        {
            int n;
            int dlt = 0;

            if (MusicTalent.p_is_section_in_same_column)
            {
                string t_str;
                int width, t;

                // The track number is made into a three-digit zero-padded key, so 3 gives "003",
                // and looked up in the exclusion list. This works for tracks 0 to 8999.
                t_str = Convert.ToString(track_no + 1000);
                t_str = t_str.Substring(1, 3);
                if (MusicTalent.p_tracks_that_section_not_in_same_column.IndexOf(t_str) < 0)
                {
                    n = MusicTalent.p_SectionBeatCount[track_no, cur_sect_seqn] - 1;
                    // With a single beat, n is 0 and no spacing is added, which also avoids
                    // dividing by zero.
                    if (n != 0)
                    {
                        MusicTalent.p_beats_count++;
                        width = MusicTalent.p_max_SectionWidth[track_no, cur_sect_seqn] - MusicTalent.p_SectionWidth[track_no, cur_sect_seqn];
                        // The width gap is spread over n gaps, and the remainder goes on the n-th
                        // call. For example, a width of 23 with n = 4 gives 5, 5, 5 and 8, which
                        // add up to 23. Calls after the n-th return 0.
                        dlt = width / n;
                        if (MusicTalent.p_beats_count == n)
                        {
                            dlt = dlt + width % n;
                        }

                        if (MusicTalent.p_beats_count > n)
                        {
                            dlt = 0;
                        }
                    }
                }
            }

            return dlt;
        }



    }
}
