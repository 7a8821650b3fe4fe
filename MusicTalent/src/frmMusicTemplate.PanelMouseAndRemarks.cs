/*
 * Handles mouse work on the score panel panel1 and on remark controls (MyControls.UserControl5),
 * plus the dialogs that edit lyric and text content. A press on panel1 stores its point, and the
 * matching release does one of two things. If no drag box was drawn, it places the textBox2 text
 * cursor on a track. If p_theRectangle has size, it selects every known control the box touches
 * into p_selected_ctl_names. A remark drag runs MouseDown, MouseMove and MouseUp in that order;
 * they share the userControl5x field and static MusicTalent flags such as p_is_mouse_down and
 * p_nearly_ctl_name. The drag ends by attaching to a nearby sound control and recording undo.
 * Dialog text comes back through MusicTalent.p_s.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MusicTalent
{
	public partial class frmMusicTemplate : System.Windows.Forms.Form
	{

        /// <summary>
        /// Finishes a press on the empty panel. A zero-size p_theRectangle counts as a click, which
        /// places the text cursor or inserts a sound. Otherwise the rectangle is the drag box,
        /// which either triggers a screen capture or selects the controls it touches. Outside
        /// cursor mode the method hands off to textBox2_KeyUp and returns before the modifier flags
        /// at the end are reset.
        /// </summary>
        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            if (MusicTalent.p_is_opening)
            {
                return;
            }
            // A width of 1 marks the text cursor as not placed; insert_text_info tests
            // textBox2.Width > 1, and a click below sets it to 5 again.
            textBox2.Width = 1;
            if (MusicTalent.p_is_in_cursor_mode == false)
            {
                // Outside cursor mode, a synthetic Space release is routed through textBox2_KeyUp,
                // and the grid dataGridView2 is hidden.
                KeyEventArgs e1 = new KeyEventArgs(Keys.Space);
                textBox2_KeyUp(this, e1);
                dataGridView2.Visible = false;
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                // Without Shift the earlier selection is dropped; with Shift the names found by
                // the box below are appended to it.
                if (MusicTalent.p_is_shift_key_down == false)
                {
                    ClearSelectedFlag();
                }
                // Called with a null event argument, so this path relies on textBox1_Leave not
                // reading it.
                textBox1_Leave(this, null);
                if (p_theRectangle.Width == 0 && p_theRectangle.Height == 0)
                {
                    // In this mode a click inserts the current sound as text, but only when
                    // is_have_input_point(true, false) reports an input point.
                    if (MusicTalent.p_is_get_music_from_mouse == true)
                    {
                        if (MusicTalent.is_have_input_point(true, false) == true)
                        {
                            InsertSound(MusicTalent.p_cur_sound_12345670.ToString(), false);
                        }
                    }
                    else 
                    {
                        // The cursor is placed only when the release is at exactly the point
                        // panel1_MouseDown stored; a click that moved even one pixel without
                        // drawing a box does nothing here.
                        if (MusicTalent.p_dlt_x2 == e.X && MusicTalent.p_dlt_y2 == e.Y)
                        {
                            userControl34.Left = e.X;
                            MusicTalent.p_old_control_name = "";
                            MusicTalent.p_cur_control_name = "";
                            int cursor_left, cursor_top, halfWidth, halfHeight;
                            string info;
                            cursor_left = e.X;
                            cursor_top = e.Y;
                            // textBox2.Width was set to 1 above, so integer division gives
                            // halfWidth 0 and cursor_left stays at e.X.
                            halfWidth = textBox2.Width / 2;
                            halfHeight = textBox2.Height / 4;
                            cursor_left = cursor_left + halfWidth;
                            // The reply is a comma-separated string; columns 1 and 2 are read as
                            // the track number and the snapped top for the cursor.
                            info = MyGetPosYInfoAfterMultiPage(cursor_top, -textBox2.Height / 3, false);
                            int nTrackNo = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(info, 1, ","));
                            cursor_top = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(info, 2, ","));
                            // Keeps the cursor right of the three summed left margins; with
                            // margins 40, 10 and 5 a click at x 30 is moved to 55.
                            if (cursor_left < MusicTalent.p_margin_left+MusicTalent.p_ext_margin_left2+MusicTalent.p_ext_margin_left1)
                            {
                                cursor_left = MusicTalent.p_margin_left+MusicTalent.p_ext_margin_left2+MusicTalent.p_ext_margin_left1;
                            }
                            string sCurTrackNo = Convert.ToString(nTrackNo);
                            sCurTrackNo = sCurTrackNo.PadLeft(2, '0');
                            textBox2.Left = cursor_left;
                            textBox2.Top = cursor_top;
                            // Width 5 is what later code reads as "cursor placed"
                            // (insert_text_info requires more than 1).
                            textBox2.Width = 5;
                            textBox2.Visible = true;
                            MusicTalent.p_cur_control_name = "";
                            // Runs after p_cur_control_name is cleared and textBox2 is already
                            // positioned at the new spot.
                            getLeftRightNearlyControlName();
                            textBox2.Focus();
                            textBox2.Tag = nTrackNo.ToString();
                            // The track number is kept in three places: the cursor's Tag and both
                            // global forms. p_nCur_track_no is later used by
                            // userControl51_MouseDown to choose which sound names to sort.
                            MusicTalent.p_sCur_track_no = nTrackNo.ToString();
                            MusicTalent.p_nCur_track_no = nTrackNo;
                            // MyGetMaxTrackNo is the only call between this snapshot and the
                            // comparison, so if it changes p_page_count the margins are rebuilt by
                            // InitMargin.
                            int npage_count_0 = MusicTalent.p_page_count;
                            int nTrackNo2 = MyGetMaxTrackNo() + 1;
                            if (nTrackNo2 < nTrackNo + 1)
                            {
                                nTrackNo2 = nTrackNo + 1;
                            }
                            if (npage_count_0 != MusicTalent.p_page_count)
                            {
                                InitMargin();
                            }
                        }
                        if (e.Button == MouseButtons.Right)
                        {
                            contextMenuStrip4.Show(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
                        }
                    }
                    // A click leaves no previous drag box behind.
                    p_last_theRectangle = new Rectangle(0, 0, 0, 0);
                }
                else   //非单击(鼠标没有移动)
                {
                    // Drawing the same reversible frame a second time erases the dashed box left
                    // on screen during the drag; p_theRectangle is therefore in screen
                    // coordinates.
                    ControlPaint.DrawReversibleFrame(p_theRectangle, this.BackColor, FrameStyle.Dashed);
                    // In capture mode the box is handed to the active child form as a
                    // copy-as-picture command. Any exception from that lookup is swallowed, and
                    // the toolbar button is then unchecked and its click handler run so the mode
                    // is left.
                    if (MusicTalent.p_is_in_capture_screen_mode == true)
                    {
                        try
                        {
                            MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn].textBox1.Text = "CMD_COPY_AS_PICTURE";
                        }
                        catch
                        {
                        }
                        MusicTalent.frmMain.toolStripButton3.Checked = false;
                        MusicTalent.frmMain.toolStripButton3_Click(this, null);
                    }
                    else
                    {
                        String m_sCtl_Name;
                        System.Drawing.Rectangle r1,r2,r3;
                        // listBox1 serves as a scratch list of "tag@name" entries for the controls
                        // hit by the box.
                        listBox1.Items.Clear();
                        foreach (Control cc in panel1.Controls)
                        {
                            Boolean m_b = true;
                            r1 = new System.Drawing.Rectangle(cc.Left, cc.Top, cc.Width, cc.Height);
                            r3 = p_theRectangle;
                            // A box dragged up or left has negative size; example X 300, Width
                            // -100 becomes X 200, Width 100 so IntersectsWith sees a proper
                            // rectangle.
                            if (r3.Width < 0)
                            {
                                r3.X += r3.Width;
                                r3.Width *= -1;
                            }
                            if (r3.Height < 0)
                            {
                                r3.Y += r3.Height;
                                r3.Height *= -1;
                            }
                            // Control bounds are panel-relative, so they are converted to screen
                            // coordinates to match the screen-coordinate drag box.
                            r2 = panel1.RectangleToScreen(r1);
                            if (r2.IntersectsWith(r3) == true)  //当前图标是否与拖动框相交
                            {
                                m_b = true;
                                m_sCtl_Name = cc.Name;
                                // Only the six recognised control types are highlighted with
                                // DisplayBox 1 and collected; any other control sets m_b false and
                                // is skipped.
                                if (MusicTalent.GetTypeOfControl(m_sCtl_Name) == MusicTalent.p_const_type_sound)
                                {
                                    MyControls.UserControl1 userControl1x = (MyControls.UserControl1)cc;
                                    userControl1x.DisplayBox = 1;
                                }
                                else if (MusicTalent.GetTypeOfControl(m_sCtl_Name) == MusicTalent.p_const_type_instrument)
                                {
                                    MyControls.UserControl2 userControl2x = (MyControls.UserControl2)cc;
                                    userControl2x.DisplayBox = 1;
                                }
                                else if (MusicTalent.GetTypeOfControl(m_sCtl_Name) == MusicTalent.p_const_type_section)
                                {
                                    MyControls.UserControl3 userControl3x = (MyControls.UserControl3)cc;
                                    userControl3x.DisplayBox = 1;
                                }
                                else if (MusicTalent.GetTypeOfControl(m_sCtl_Name) == MusicTalent.p_const_type_graphic)
                                {
                                    MyControls.UserControl4 userControl4x = (MyControls.UserControl4)cc;
                                    userControl4x.DisplayBox = 1;
                                }
                                else if (MusicTalent.GetTypeOfControl(m_sCtl_Name) == MusicTalent.p_const_type_remark)
                                {
                                    MyControls.UserControl5 userControl5x = (MyControls.UserControl5)cc;
                                    userControl5x.DisplayBox = 1;
                                }
                                else if (MusicTalent.GetTypeOfControl(m_sCtl_Name) == 6)
                                {
                                    MyControls.UserControl6 userControl6x = (MyControls.UserControl6)cc;
                                    userControl6x.DisplayBox = 1;
                                }
                                else
                                {
                                    m_b = false;
                                }
                                if (m_b == true)
                                {
                                    // Every collected control must carry a non-null Tag, or
                                    // ToString throws here.
                                    String m_sTag = cc.Tag.ToString();
                                    String listboxString = m_sTag + "@" + cc.Name;
                                    listBox1.Items.Add(listboxString);
                                }
                            }
                        } //foreach (Control cc in panel1.Controls)
                        String m_s = "";
                        Int32 ii;
                        // Column 1 after "@" is the control name. Because m_s keeps the value from
                        // the last pass, the last listed control becomes the current one below.
                        for (ii = 0; ii < listBox1.Items.Count; ii++)
                        {
                            String m_s2 = listBox1.Items[ii].ToString();
                            m_s = MusicTalent.GetColumn(m_s2, 1, "@");
                            // Each name is followed by p_sReturn. Other code counts names by
                            // counting this separator, so every entry must end with it. A name
                            // already in a Shift selection is not added again.
                            if ((MusicTalent.p_sReturn + MusicTalent.p_selected_ctl_names).IndexOf(MusicTalent.p_sReturn + m_s + MusicTalent.p_sReturn) < 0)
                            {
                                MusicTalent.p_selected_ctl_names += m_s + MusicTalent.p_sReturn;
                            }
                        }
                        // A box over empty space (with Shift, an earlier selection stays) leaves
                        // the current control as it was.
                        if (m_s != "")
                        {
                            // The named control is focused, and the whole selection, including any
                            // earlier Shift selection, is registered with SetUndoControls.
                            MusicTalent.p_cur_control_name = m_s;
                            panel1.Controls[m_s].Focus();
                            SetUndoControls(MusicTalent.p_selected_ctl_names);
                        }
                    }
                    // The finished box is kept as p_last_theRectangle and p_theRectangle is
                    // zeroed, so the next release counts as a click unless a new box is drawn.
                    p_last_theRectangle = p_theRectangle;
                    p_theRectangle = new Rectangle(0, 0, 0, 0);
                }
            }
            else
            {
                // Any non-left button released without a drag box opens contextMenuStrip4 at the
                // screen cursor.
                if (p_theRectangle.Width == 0 && p_theRectangle.Height == 0)
                {
                    contextMenuStrip4.Show(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
                }
            }
            // These resets run on every release that gets past the two early returns, so a Shift
            // held for this selection does not carry into the next one.
            MusicTalent.p_is_mouse_down2 = false;
            MusicTalent.p_is_alt_key_down = false;
            MusicTalent.p_is_ctl_key_down = false;
            MusicTalent.p_is_shift_key_down = false;
        }

        /// <summary>
        /// Resets the page counter and the p_x0/p_y0 origin each time the preview loads, so every
        /// preview starts again from page counter 0.
        /// </summary>
        private void printPreviewDialog1_Load(object sender, EventArgs e)
        {
            p_nPage_No = 0;
            p_x0 = 0;
            p_y0 = 0;
            printPreviewDialog1.Top = 0;
        }

        /// <summary>
        /// Ignored during playback. With the cursor tool (or no graphic) chosen and cursor mode on,
        /// a left press records the panel-relative point used by panel1_MouseUp's click test and
        /// the screen point p_startPoint. With one of the four arc graphics chosen, the matching
        /// command string is written to the active child form's textBox1; other graphic names do
        /// nothing.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (MusicTalent.p_is_playing)
            {
                return;
            }
            if (MusicTalent.p_cur_graphic_name == "常用1_光标" || (MusicTalent.p_cur_graphic_name == ""))
            {
                if (MusicTalent.p_is_in_cursor_mode)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        MusicTalent.p_is_mouse_down2 = true;
                        MusicTalent.p_dlt_x2 = e.X;
                        MusicTalent.p_dlt_y2 = e.Y;
                        Control c = (System.Windows.Forms.Control)sender;
                        // Stored in screen coordinates, the same space as the reversible drag
                        // frame erased in panel1_MouseUp.
                        p_startPoint = c.PointToScreen(new System.Drawing.Point(e.X, e.Y));   //鼠标按下时的位置
                    }
                }
            }
            else
            {
                if (MusicTalent.p_cur_graphic_name != "")
                {
                    if (MusicTalent.p_cur_graphic_name == "常用1_连音0")
                    {
                        MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn].textBox1.Text = "CMD_GRAPHIC=ARC_N";
                    }
                    else if (MusicTalent.p_cur_graphic_name == "常用1_连音1")
                    {
                        MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn].textBox1.Text = "CMD_GRAPHIC=ARC1_N";
                    }
                    else if (MusicTalent.p_cur_graphic_name == "常用1_连音2")
                    {
                        MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn].textBox1.Text = "CMD_GRAPHIC=ARC2_N";
                    }
                    else if (MusicTalent.p_cur_graphic_name == "常用1_连音3")
                    {
                        MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn].textBox1.Text = "CMD_GRAPHIC=ARC3_N";
                    }  
                }
            }
        }

        /// <summary>
        /// Starts a remark drag; it is ignored during playback, when a drag is already running or
        /// outside cursor mode. The sender is stored in the shared userControl5x field that
        /// MouseMove and MouseUp work on.
        /// </summary>
        public void userControl51_MouseDown(object sender, MouseEventArgs e)
        {
            if (MusicTalent.p_is_playing)
            {
                return;
            }
            if (MusicTalent.p_is_mouse_down == false)
            {
                if (MusicTalent.p_is_in_cursor_mode)
                {
                    // Set before the centre test so a second press cannot start another drag; the
                    // rejection path below clears it again.
                    MusicTalent.p_is_mouse_down = true;
                    MyControls.UserControl5 m_userControl5x = (MyControls.UserControl5)sender;
                    userControl5x = m_userControl5x;
                    userControl5x.Focus();
                    Rectangle r1 = new Rectangle(m_userControl5x.Left, m_userControl5x.Top,
                                          m_userControl5x.Width, m_userControl5x.Height);
                    // "C" means the press hit the control's centre; with p_is_need_center_click
                    // on, a press near the border cancels the drag, clears the selection and shows
                    // a prompt.
                    String sCenterPos = isCursorInTheControl(r1, true);
                    if (sCenterPos != "C")
                    {
                        if (MusicTalent.p_is_need_center_click)
                        {
                            MusicTalent.p_is_mouse_down = false;
                            ClearSelectedFlag();
                            MusicTalent.MyBottomPrompt("注意:在边界,点击对象必须点击中心点!");
                            return;
                        }
                    }
                    MusicTalent.p_is_mouse_down = true;
                    // Caches the sorted sound names of the current track. MouseMove passes this
                    // list to GetNearlyOrBetweenCtlName on every move, so it must be filled before
                    // any move event.
                    MusicTalent.p_arr_sorted_sound_names = MusicTalent.GetSortedSoundControlNames("SOUND,", "", 0, 0, false, false, false, MusicTalent.p_nCur_track_no);
                    userControl5x.DisplayBox = 1;
                    Op_MouseDown(e, m_userControl5x.Name, m_userControl5x.Tag.ToString());
                }
            }
        }
        /// <summary>
        /// Shifts each listed remark by the same delta. Names are separated by p_sReturn and each
        /// ends with it, so the separator count equals the name count; example "A"+sep+"B"+sep
        /// gives count 2 and columns 0 and 1. Each name is cast to UserControl5, so only remark
        /// names may be passed. An empty list moves nothing.
        /// </summary>
        private void MyMovingControl5s(String ctl_names, int dlt_x, int dlt_y)
        {
            String m_ctl_name;
            int count,ii;
            count = MusicTalent.CountOfString(ctl_names, MusicTalent.p_sReturn);
            for (ii = 0; ii < count; ii++)
            {
                m_ctl_name = MusicTalent.GetColumn(ctl_names, ii, MusicTalent.p_sReturn);
                MyControls.UserControl5 m_userControl51 = (MyControls.UserControl5)panel1.Controls[m_ctl_name];
                m_userControl51.Left += dlt_x;
                m_userControl51.Top += dlt_y;
            }
        }

        /// <summary>
        /// Drags the remark under the mouse while p_is_mouse_down is set. Other selected TITLE
        /// remarks move with it by the same delta. An unattached remark tracks the nearest sound
        /// control, and the control's Tag is rewritten with its new track and position.
        /// </summary>
        public void userControl51_MouseMove(object sender, MouseEventArgs e)
        {
            if (MusicTalent.p_is_playing)
            {
                return;
            }

            if (MusicTalent.p_is_mouse_down == false)
            {
                return;
            }
            int nx, ny, dm_x, dm_y;
            int nx1, ny1;
            String anchor_tag = "";
            String cur_ctl_name;
            String m_sSelected_Ctl_Names = "";
            cur_ctl_name = "";
            if (MusicTalent.p_is_mouse_down)
            {
                String m_ctl_name;
                int nCount,ii;
                // Collects the other selected remarks whose LabelType contains "TITLE" (the sender
                // excluded). The loop reuses the userControl5x field, so it is set back to the
                // sender right after.
                nCount = MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn);
                for (ii = 0; ii < nCount; ii++)
                {
                    m_ctl_name = MusicTalent.GetColumn(MusicTalent.p_selected_ctl_names, ii, MusicTalent.p_sReturn);
                    if (MusicTalent.GetTypeOfControl(m_ctl_name) == MusicTalent.p_const_type_remark)
                    {
                        userControl5x = (MyControls.UserControl5)panel1.Controls[m_ctl_name];
                        if (userControl5x.LabelType.IndexOf("TITLE") >= 0)
                        {
                            if (m_ctl_name != ((MyControls.UserControl5)sender).Name)
                            {
                                m_sSelected_Ctl_Names += m_ctl_name + MusicTalent.p_sReturn;
                            }
                        }
                    }
                }
                userControl5x = (MyControls.UserControl5)sender;
                // TITLE remarks have their links cleared on every move, so they always move freely
                // and never attach.
                if (userControl5x.LabelType.IndexOf("TITLE") >= 0)
                {
                    userControl5x.Left_Ctl_Name = "";
                    userControl5x.Right_Ctl_Name = "";
                }
                String m_left_ctl_name = userControl5x.Left_Ctl_Name;
                String m_right_ctl_name = userControl5x.Right_Ctl_Name;
                int d0_1 = userControl5x.Height / 2;

                // Both e and the stored press point are relative coordinates; example e.X 14 with
                // p_dlt_x2 10 gives dm_x 4.
                dm_x = e.X - MusicTalent.p_dlt_x2;
                dm_y = e.Y - MusicTalent.p_dlt_y2;
                MusicTalent.p_point_mousemove = new System.Drawing.Point(e.X, e.Y);
                MusicTalent.p_point_mousemove.X += userControl5x.Left;
                MusicTalent.p_point_mousemove.Y += userControl5x.Top;
                bool m_flag = true;
                // Converts the mouse point to panel coordinates. If it equals p_point_mousedown,
                // nothing is moved and p_is_draged is cleared, so MouseUp records no undo change.
                if (MusicTalent.p_point_mousemove.X == MusicTalent.p_point_mousedown.X && MusicTalent.p_point_mousemove.Y == MusicTalent.p_point_mousedown.Y)
                {
                    m_flag = false;
                }
                if (m_flag)
                {
                    // For a linked remark the left-linked control becomes the anchor. Its vertical
                    // distance is measured from the anchor's Bottom for "<>" labels and from its
                    // Top otherwise. The anchor's Tag is kept so the track column below copies it.
                    if (m_left_ctl_name != "" || m_right_ctl_name != "")
                    {
                        int m_n3;
                        if (m_left_ctl_name != "")
                        {
                            cur_ctl_name = m_left_ctl_name;
                        }
                        m_n3 = MusicTalent.MyConvertToInt32(m_right_ctl_name);
                        m_right_ctl_name = "";
                        // If cur_ctl_name is empty or not on the panel, the Controls indexer
                        // returns null, the resulting exception is swallowed and anchor_tag stays
                        // empty.
                        try
                        {
                            if (userControl5x.LabelType.IndexOf("<>") >= 0)
                            {
                                userControl5x.VerticalDistanceFromLeftCtl = panel1.Controls[cur_ctl_name].Bottom - userControl5x.Top;
                            }
                            else
                            {
                                userControl5x.VerticalDistanceFromLeftCtl = panel1.Controls[cur_ctl_name].Top - userControl5x.Top;
                            }
                            anchor_tag = panel1.Controls[cur_ctl_name].Tag.ToString();
                        }
                        catch
                        {
                        }
                    }
                    if (m_left_ctl_name == "" || m_right_ctl_name == "")
                    {
                        // An unattached remark follows dm_x horizontally together with the
                        // selected titles. A non-TITLE remark then looks for the nearest sound
                        // control at its bottom-left corner and is flagged for a left connection;
                        // a TITLE leaves cur_ctl_name empty.
                        if (m_left_ctl_name == "" && m_right_ctl_name == "")
                        {
                            MusicTalent.p_is_for_left_connection = false;
                            Point point2;
                            point2 = System.Windows.Forms.Cursor.Position;
                            nx = point2.X - panel1.Left;
                            ny = point2.Y - panel1.Top;
                            userControl5x.Left += dm_x;
                            MyMovingControl5s(m_sSelected_Ctl_Names, dm_x, 0);
                            if (userControl5x.LabelType.IndexOf("TITLE") < 0)
                            {
                                int d1 = Math.Abs(nx - userControl5x.Left);
                                int d2 = Math.Abs(nx - userControl5x.Right);
                                int d3 = userControl5x.Width / 4;
                                MusicTalent.p_is_for_left_connection = true;
                                nx = userControl5x.Right;
                                if (MusicTalent.p_is_for_left_connection)
                                {
                                    nx = userControl5x.Left;
                                }

                                cur_ctl_name = GetNearlyOrBetweenCtlName(MusicTalent.p_arr_sorted_sound_names, userControl5x.Left, userControl5x.Bottom, userControl5x.LabelType, false);
                            }
                        }
                        else if (m_left_ctl_name == "" && m_right_ctl_name != "")
                        {
                            MusicTalent.p_is_for_left_connection = true;
                            nx = userControl5x.Left + dm_x;
                            ny = userControl5x.Top + dm_y;
                            userControl5x.Left = nx;
                            if (nx > 10 && nx < 2000)
                            {
                                userControl5x.Width -= dm_x;
                            }
                            cur_ctl_name = "";
                            cur_ctl_name = GetNearlyOrBetweenCtlName(MusicTalent.p_arr_sorted_sound_names, userControl5x.Left, userControl5x.Bottom, userControl5x.LabelType, false);
                        }
                        else if (m_left_ctl_name != "" && m_right_ctl_name == "")
                        {
                            cur_ctl_name = "";
                            if (MusicTalent.p_is_ctl_key_down)
                            {
                                nx = userControl5x.Left + dm_x;
                                ny = userControl5x.Top + dm_y;
                                userControl5x.Left = nx;
                                cur_ctl_name = m_left_ctl_name;
                                if (m_left_ctl_name.IndexOf("TRACK_NO") < 0)
                                {
                                    userControl5x.sRight_Ctl_Name = (panel1.Controls[m_left_ctl_name].Left - nx).ToString();
                                }
                                else
                                {
                                    userControl5x.sRight_Ctl_Name = (nx - panel3.Width - MusicTalent.p_track_remark_left).ToString();
                                }
                                p2_is_moved_with_ctrl_key_down = true;
                            }
                            else
                            {
                                p2_is_moved_with_ctrl_key_down = false;
                                MusicTalent.MyBottomPrompt("请按下CTRL键或删除左右连接,才能左右移动!");
                            }
                        }
                        // Vertical movement applies whatever the horizontal rule decided, to the
                        // sender and to the selected titles.
                        userControl5x.Top += dm_y;
                        MyMovingControl5s(m_sSelected_Ctl_Names, 0, dm_y);
                        userControl5x.Invalidate();
                        // Swaps the highlight. The previous nearest control goes back to
                        // DisplayBox 0 and the new one gets DisplayBox 2. Track-number names are
                        // skipped, and any other name is cast to UserControl1, so it must be a
                        // sound control.
                        if (MusicTalent.p_nearly_ctl_name != "")
                        {
                            if (MusicTalent.p_nearly_ctl_name.IndexOf("TRACK_NO") < 0)
                            {
                                MyControls.UserControl1 m_userControl1 = (MyControls.UserControl1)panel1.Controls[MusicTalent.p_nearly_ctl_name];
                                m_userControl1.DisplayBox = 0;
                            }                               
                        }
                        MusicTalent.p_nearly_ctl_name = cur_ctl_name;
                        if (MusicTalent.p_nearly_ctl_name != "" )
                        {
                            if (MusicTalent.p_nearly_ctl_name.IndexOf("TRACK_NO") < 0)
                            {
                                MyControls.UserControl1 m_userControl1 = (MyControls.UserControl1)panel1.Controls[MusicTalent.p_nearly_ctl_name];
                                m_userControl1.DisplayBox = 2;
                            }
                        }
                    }
                    else
                    {
                        userControl5x.Top += dm_y;
                        MyMovingControl5s(m_sSelected_Ctl_Names, 0, dm_y);
                        if (dm_x != 0)
                        {
                            MusicTalent.p_is_mouse_down = false;
                            MusicTalent.MyBottomPrompt("请删除左右连接,才能左右移动!");
                        }
                    }
                    // Recomputes the Tag as "track,x,y". The track is the scroll-adjusted centre
                    // height divided by p_pos_y_mod_by and rounded. Example: Top 100, scroll 40,
                    // top margin 20, height 30 gives ny1 120; with a divisor of 45, 135/45 = 3,
                    // shown as "03". Math.Round rounds halves to even, so 2.5 becomes 2.
                    d0_1 = userControl5x.Height / 2;
                    nx1 = userControl5x.Left;
                    ny1 = userControl5x.Top;
                    nx1 += panel1.HorizontalScroll.Value;
                    ny1 += panel1.VerticalScroll.Value-MusicTalent.p_margin2_top;
                    string qText = Convert.ToString(Math.Round(1.0 * (ny1 + d0_1) / MusicTalent.p_pos_y_mod_by, 0));
                    qText = qText.PadLeft(2, '0');
                    
                    // An anchored remark takes the track number from its anchor's Tag rather than
                    // from its own height.
                    if (anchor_tag != "")
                    {
                        qText = MusicTalent.GetColumn(anchor_tag, 0, ",");
                    }
                    userControl5x.Tag = qText + "," + MusicTalent.GetFixedNumeric(nx1, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(ny1, MusicTalent.p_xy_fixed_len);
                    MusicTalent.p_is_draged = true;
                    // nCount is the size of the whole selection, so the prompt line is drawn only
                    // when exactly one control is selected.
                    if (nCount == 1)
                    {
                        ShowPromptLine(userControl5x.Left - 1, true);
                    }
                }
                else
                {
                    MusicTalent.p_is_draged = false;
                }
                
            }
        }
        //-----------------------------------------
        public void userControl51_MouseUp02()
        {
            int nx, ny;
            Boolean bCanBeAdded;
            nx = userControl5x.Left;
            ny = userControl5x.Top;
            {
                MusicTalent.p_is_in_cursor_mode = true;
                bCanBeAdded = true;
                foreach (Control c in panel1.Controls)
                {
                    if (nx == c.Left && ny == c.Top && (c.Name != userControl5x.Name))
                    {
                        bCanBeAdded = false;
                        break;
                    }
                }
                if (bCanBeAdded == true)
                {
                    int halfWidth, halfHeight;
                    halfWidth = userControl5x.Width / 2;
                    halfHeight = userControl5x.Height / 2;
                    nx += halfWidth;
                    ny += halfHeight;
                    nx = nx + panel1.HorizontalScroll.Value;
                    ny = ny + panel1.VerticalScroll.Value - MusicTalent.p_margin2_top;

                    String m_sCurTrackNo = Convert.ToString(Math.Round(1.0 * (ny) / MusicTalent.p_pos_y_mod_by, 0));
                    m_sCurTrackNo = m_sCurTrackNo.PadLeft(2, '0');
                    userControl5x.Name = "REMARK:"+userControl5x.LabelText+"_" + MusicTalent.GetYYMMDD_HHMMSSMS();
                    userControl5x.Tag = m_sCurTrackNo + "," + MusicTalent.GetFixedNumeric(nx, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(ny, MusicTalent.p_xy_fixed_len)
                        + "," + MusicTalent.GetFixedNumeric(userControl5x.Width,3);
                    userControl5x.DisplayBox = 0;
                    userControl5x.LabelForeColor = MusicTalent.p_def5_cLabelForeColor;
                    panel1.Controls.Add(userControl5x);
                    MusicTalent.p_cur_control_name = userControl5x.Name;
                    MusicTalent.p_is_in_cursor_mode = true;
                    SetUndoControls(MusicTalent.p_cur_control_name);
                    SetUndoAddings();
                }
                else
                {
                    panel1.Controls.Remove(userControl5x);
                }
            }
        }
        /// <summary>
        /// Ends a remark drag. It refreshes the property grid if shown and finalises any attachment
        /// to p_nearly_ctl_name. Then a new remark is placed through userControl51_MouseUp02, or an
        /// existing one records undo if it was dragged, and a right button opens its menu. The drag
        /// flags are cleared last.
        /// </summary>
        public void userControl51_MouseUp(object sender, MouseEventArgs e)
        {
            if (MusicTalent.p_is_playing)
            {
                return;
            }
            if (MusicTalent.p_is_mouse_down == false)
            {
                return;
            }
            MusicTalent.p_is_mouse_down = false;

            if (p_property_frm1.Visible == true)
            {
                ResolvePropertyGrid(false);
                p_property_frm1.propertyGrid1.SelectedObject = sender;
                SetUndoControls(MusicTalent.p_cur_control_name);
            }

            int nd1, nd2;
            nd1 = userControl5x.Left;
            nd2 = userControl5x.Top;

            String m_near_ctl_name = MusicTalent.p_nearly_ctl_name;
            if (m_near_ctl_name != "")
            {
                // Only attaches when the remark has no left link yet. It stores the anchor name,
                // the vertical distance (from the anchor's Bottom for "<>" labels) and the
                // horizontal offset text. Any lookup failure is swallowed, leaving the name set
                // but the distances unchanged.
                if (MusicTalent.p_is_for_left_connection)
                {
                    userControl1x = (MyControls.UserControl1)panel1.Controls[m_near_ctl_name];
                    userControl1x.DisplayBox = 0;
                    if (userControl5x.Left_Ctl_Name == "")
                    {
                        userControl5x.Left_Ctl_Name = MusicTalent.p_nearly_ctl_name;
                        try
                        {
                            if (userControl5x.LabelType.IndexOf("<>") >= 0)
                            {
                                userControl5x.VerticalDistanceFromLeftCtl = panel1.Controls[m_near_ctl_name].Bottom - userControl5x.Top;
                            }
                            else
                            {
                                userControl5x.VerticalDistanceFromLeftCtl = panel1.Controls[m_near_ctl_name].Top - userControl5x.Top;
                            }
                            userControl5x.sRight_Ctl_Name = (panel1.Controls[m_near_ctl_name].Left - userControl5x.Left).ToString();
                        }
                        catch
                        {
                        }
                    }
                }
                else  //右挂靠
                {
                    // Without a Ctrl move nothing is done here. With one, a sound anchor loses its
                    // highlight, and control type 9 triggers show_track_no.
                    if (p2_is_moved_with_ctrl_key_down)
                    {
                        if (MusicTalent.GetTypeOfControl(m_near_ctl_name) == MusicTalent.p_const_type_sound)
                        {
                            userControl1x = (MyControls.UserControl1)panel1.Controls[m_near_ctl_name];
                            userControl1x.DisplayBox = 0;
                        }
                        else if (MusicTalent.GetTypeOfControl(m_near_ctl_name) == 9)
                        {
                            show_track_no();
                        }
                    }
                } //else  //右挂靠
            }

            if (MusicTalent.p_is_in_cursor_mode == false)
            {
                userControl51_MouseUp02();
            }//if (MusicTalent.p_is_in_cursor_mode == false)
            else //if (MusicTalent.p_is_in_cursor_mode == true)
            {
                if (MusicTalent.p_is_draged)
                {
                    SetUndoChanges();
                }
                if (e.Button == MouseButtons.Right)
                {
                    contextMenuStrip1.Show(userControl5x, 10, 10);
                }
            } //else  //if (MusicTalent.p_is_in_cursor_mode == true)
            MusicTalent.p_is_draged = false;
            p2_is_moved_with_ctrl_key_down = false;
        }

        /// <summary>
        /// ResolveKeyUp01 runs before Op_KeyUp on every key release over a remark.
        /// </summary>
        public void userControl51_KeyUp(object sender, KeyEventArgs e)
        {
            ResolveKeyUp01(e);
            Op_KeyUp(sender, e);
        }

        /// <summary>
        /// Edits the content of the single selected control in frmMyInputBox, which reads its start
        /// text from MusicTalent.p_s and leaves the result there. textBox1 passes a "width,height"
        /// size to the dialog. Nothing happens unless exactly one name is selected; then
        /// SetUndoChanges runs even if the text is unchanged or the type is not editable.
        /// </summary>
        private void ResolveRemarkEdit()
        {
            String m_ctl_name1; 
            String m_sOldInfo, m_sNewInfo;
            if (MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn) == 1)//如果只选择了一个项目
            {
                m_ctl_name1 = MusicTalent.GetColumn(MusicTalent.p_selected_ctl_names, 0, MusicTalent.p_sReturn);
                if (MusicTalent.GetTypeOfControl(m_ctl_name1) == MusicTalent.p_const_type_sound) //歌词
                {
                    userControl1x = (MyControls.UserControl1)panel1.Controls[m_ctl_name1]; 
                    int nx1, ny1;
                    nx1 = 100;
                    ny1 = userControl1x.Height +userControl1x.LabelFont.Height*6;
                    if (nx1 < 60)
                    {
                        nx1 = 60;
                    }
                    // The five lyric lines are joined with "\n", each ending with it; example
                    // Word1 "la" and the rest empty gives "la\n\n\n\n\n". The edited text is split
                    // back by line, and each part is trimmed.
                    m_sOldInfo = "";
                    m_sOldInfo += userControl1x.Word1 + "\n";
                    m_sOldInfo += userControl1x.Word2 + "\n";
                    m_sOldInfo += userControl1x.Word3 + "\n";
                    m_sOldInfo += userControl1x.Word4 + "\n";
                    m_sOldInfo += userControl1x.Word5 + "\n";
                    MusicTalent.p_s = m_sOldInfo;
                    frmMyInputBox i = new frmMyInputBox("请输入歌词内容", MusicTalent.p_s);
                    i.richTextBox1.Font = userControl1x.LabelFont;
                    i.richTextBox1.ForeColor = userControl1x.ForeColor;
                     i.textBox1.Text = nx1.ToString() + "," + ny1.ToString() ;
                    i.ShowDialog();
                    i.Dispose();
                    m_sNewInfo = MusicTalent.p_s;
                    if (m_sOldInfo != m_sNewInfo)
                    {
                        userControl1x.Word1 = MusicTalent.GetColumn(m_sNewInfo, 0, "\n").Trim();
                        userControl1x.Word2 = MusicTalent.GetColumn(m_sNewInfo, 1, "\n").Trim();
                        userControl1x.Word3 = MusicTalent.GetColumn(m_sNewInfo, 2, "\n").Trim();
                        userControl1x.Word4 = MusicTalent.GetColumn(m_sNewInfo, 3, "\n").Trim();
                        userControl1x.Word5 = MusicTalent.GetColumn(m_sNewInfo, 4, "\n").Trim();
                    }
                }
                else if (MusicTalent.GetTypeOfControl(m_ctl_name1) == MusicTalent.p_const_type_remark)  //文本
                {
                    userControl5x = (MyControls.UserControl5)panel1.Controls[m_ctl_name1];
                    // Track remarks are refused here with a message and are edited from the track
                    // number's context menu instead.
                    if (userControl5x.LabelType.IndexOf("TRACK_REMARK") < 0)
                    {
                        int nx1, ny1;
                        // The dialog is at least 60 wide and one font line taller than the remark.
                        nx1 = userControl5x.Width;
                        ny1 = userControl5x.Height + userControl5x.LabelFont.Height;
                        if (nx1 < 60)
                        {
                            nx1 = 60;
                        }
                        if (ny1 < userControl5x.LabelFont.Height)
                        {
                            ny1 = userControl5x.LabelFont.Height;
                        }
                        MusicTalent.p_s = userControl5x.LabelText;
                        frmMyInputBox i = new frmMyInputBox("请输入文本内容", MusicTalent.p_s);
                        i.richTextBox1.Font = userControl5x.LabelFont;
                        i.richTextBox1.ForeColor = userControl5x.ForeColor;
                        i.textBox1.Text = nx1.ToString() + "," + ny1.ToString();
                        i.ShowDialog();
                        i.Dispose();
                        m_sNewInfo = MusicTalent.p_s;
                        if (userControl5x.LabelText != m_sNewInfo)
                        {
                            userControl5x.LabelText = m_sNewInfo;
                        }
                    }
                    else
                    {
                        MessageBox.Show("轨道备注请在轨道号处按右键后编辑!");
                    }
                }
                else if (MusicTalent.GetTypeOfControl(m_ctl_name1) == MusicTalent.p_const_type_section)   //练习文本框
                {
                    userControl3x = (MyControls.UserControl3)panel1.Controls[m_ctl_name1];
                    // Only sections whose SectionName starts with "TEXT=" are editable. The dialog
                    // shows the text after that prefix, and the prefix is put back before
                    // comparing.
                    if (userControl3x.SectionName.IndexOf("TEXT=") == 0)
                    {
                        int nx1, ny1;
                        nx1 = userControl3x.Width;
                        ny1 = userControl3x.Height + userControl3x.LabelFont.Height;
                        if (nx1 < 60)
                        {
                            nx1 = 60;
                        }
                        if (ny1 < userControl3x.LabelFont.Height)
                        {
                            ny1 = userControl3x.LabelFont.Height;
                        }
                        MusicTalent.p_s = MusicTalent.GetColumn(userControl3x.SectionName, 1, "TEXT=");
                        frmMyInputBox i = new frmMyInputBox("请输入文本内容", MusicTalent.p_s);
                        i.richTextBox1.Font = userControl3x.LabelFont;
                        i.richTextBox1.ForeColor = userControl3x.ForeColor;
                       i.textBox1.Text = nx1.ToString() + "," + ny1.ToString() ;
                        i.ShowDialog();
                        i.Dispose();
                        m_sNewInfo = "TEXT=" + MusicTalent.p_s;
                        if (userControl3x.SectionName != m_sNewInfo)
                        {
                            userControl3x.SectionName = m_sNewInfo;
                        }
                    }
                }
                SetUndoChanges();
            }
        } //private void ResolveRemarkEdit()

        /// <summary>
        /// Asks for a line of text and inserts it. When exactly one control is selected and the
        /// current control is a sound, the text becomes a remark attached to it. Otherwise it
        /// becomes a "TEXT=" section at the text cursor, which needs a cursor placed by a panel
        /// click.
        /// </summary>
        private void insert_text_info()
        {
            int nCtlType,mCount; bool m_bNoteIsSelected=false;
            mCount = MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn);
            if (mCount == 1)
            {
                nCtlType = MusicTalent.GetTypeOfControl(MusicTalent.p_cur_control_name);
                if (nCtlType == MusicTalent.p_const_type_sound) { m_bNoteIsSelected = true; }
             }
             // Cleared first, so after the dialog p_s holds only what the dialog wrote.
             MusicTalent.p_s = "";
             frmMyInputBox i01 = new frmMyInputBox("请输入文本信息后按回车", "");
             i01.ShowDialog();
             i01.Dispose();
             if (m_bNoteIsSelected==false)
             {
                // A width above 1 means panel1_MouseUp placed the text cursor (width 5); empty
                // text inserts nothing.
                if (textBox2.Width > 1)
                {
                    if (MusicTalent.p_s != "")
                    {
                        InsertSection("TEXT=" + MusicTalent.p_s, 0, true);
                    }
                }
                else
                {
                    MessageBox.Show("请确保选择一个音符作为挂靠!");
                }
            }
            if (m_bNoteIsSelected==true)
           {
                // Runs even when the returned text is empty.
                InsertRemark(MusicTalent.p_def_remark_font, MusicTalent.p_s, "", true);
            }
        }

    }
}
