/*
 * Applies batch edits and track joins to the controls in panel1, and handles hover highlighting
 * and modifier-key flags for them. The current selection is read from p_selected_ctl_names, a list
 * separated by p_sReturn. Each control's Tag starts with "track,position", and lists from
 * GetSortedSoundControlNames are read as "track@left@name" entries, where the first null entry
 * ends the list. Every editing action calls SetUndoControls with the affected names before it
 * changes anything and SetUndoChanges afterwards, so undo can restore the state from before the
 * edit. The caret textBox2 and the nearest-control names around it pick the anchor for a track
 * join, and both are recomputed after each move.
 */
using System;
using System.Windows.Forms;

using static MusicTalent.MusicTalent;

namespace MusicTalent
{
	public partial class frmMusicTemplate : System.Windows.Forms.Form
	{
        /// <summary>
        /// Changes one property on every selected instrument control (UserControl2) and skips
        /// controls of every other type. info_flag has the form "KEY=VALUE". BASE_TONE is the
        /// exception: it takes its value from the third '=' column, so that flag reads
        /// "BASE_TONE=x=VALUE".
        /// </summary>
        private void SetInstrumentAllInfo(string info_flag)
        {
            string info_name, old_style, new_style;
            string ret_info,ctlname;
            int n, k;


            // The undo snapshot covers the whole selection and must be taken before the loop
            // changes any control, otherwise undo has no prior state to return to.
            SetUndoControls(p_selected_ctl_names);

            k = CountOfString(p_selected_ctl_names, p_sReturn);

            for (n = 0; n < k; n++)
            {
                ctlname = GetColumn(p_selected_ctl_names, n, p_sReturn);
                if (GetTypeOfControl(ctlname) == p_const_type_instrument)
                {
                    userControl2x = (MyControls.UserControl2)panel1.Controls[ctlname];

                    // The flag is parsed again for every control because the HIDE_SHOW branch
                    // reuses ret_info as a scratch variable, and that would corrupt the key for
                    // the next control.
                    ret_info = GetColumn(info_flag, 0, "=");
                    new_style = GetColumn(info_flag, 1, "=");

                    if (ret_info == "HIDE_SHOW")
                    {
                        // BigBaseTone holds "name=tokens". It is upper-cased and trimmed before it
                        // is split, so the name part is written back in upper case as well.
                        old_style = userControl2x.BigBaseTone;
                        old_style = old_style.ToUpper().Trim();

                        info_name = GetColumn(old_style, 0, "=");
                        old_style = GetColumn(old_style, 1, "=");

                        // "ALL" toggles the whole set: if any tokens are present they are all
                        // cleared, and if none are present all four are set.
                        if (new_style == "ALL")
                        {
                            if (old_style != "")
                            {
                                old_style = "";
                            }
                            else
                            {
                                old_style = "H1H2H3H4";
                            }
                        }
                        else
                        {
                            // A token that is already present is removed by taking the text before
                            // it and the text after it. For example, old "H1H2H3" with new "H2"
                            // gives "H1" + "H3" = "H1H3".
                            if (old_style.IndexOf(new_style) >= 0)
                            {
                                ret_info = old_style;
                                old_style = GetColumn(ret_info, 0, new_style) + GetColumn(ret_info, 1, new_style);
                            }
                            else
                            {
                                // A missing token is appended. Once the string reaches eight
                                // characters it is rewritten in fixed order, so "H2H3H4" + "H1"
                                // becomes "H1H2H3H4".
                                old_style = old_style + new_style;
                                if (old_style.Length == 8)
                                {
                                    old_style = "H1H2H3H4";
                                }
                            }
                        }

                        userControl2x.BigBaseTone = info_name + "=" + old_style;
                    }
                    else if (ret_info == "INSTRUMENT_NAME")
                    {
                        // The numeric fields go through MyConvertToInt32, so the property receives
                        // whatever value that helper returns for text that is not a number.
                        userControl2x.InstrumentNo = MyConvertToInt32(new_style);

                    }
                    else if (ret_info == "SPEED")
                    {

                        userControl2x.BeatsPerMinute = MyConvertToInt32(new_style);
                    }
                    else if (ret_info == "BEAT_STRUCT")
                    {

                        userControl2x.BeatStruct = new_style;
                    }
                    else if (ret_info == "BASE_TONE")
                    {
                        // Column 1 is ignored for BASE_TONE and the value stored is the third
                        // column of the flag.
                        new_style = GetColumn(info_flag, 2, "=");
                        userControl2x.BaseTone = new_style;
                    }
                }

            }            

            // Records the edits after all instruments have been updated, which pairs with the
            // snapshot taken before the loop.
            SetUndoChanges();
        }


        /// <summary>
        /// Asks for a color and applies it to the selected sound symbols, section lines and remark
        /// labels. It does nothing while playback is running.
        /// </summary>
        private void set_color_info()
        {
            int n, k;
            string ctlname;

            if (p_is_playing)
            {
                return;
            }

            colorDialog1.Color = p_def_remark_color;
            // The result of ShowDialog is not checked. The dialog's Color is always copied back
            // and applied, and it becomes the default for the next time this runs.
            colorDialog1.ShowDialog();
            p_def_remark_color = colorDialog1.Color;

            SetUndoControls(p_selected_ctl_names);

            k = CountOfString(p_selected_ctl_names, p_sReturn);

            for (n = 0; n < k; n++)
            {
                ctlname = GetColumn(p_selected_ctl_names, n, p_sReturn);
                if (GetTypeOfControl(ctlname) == p_const_type_sound)
                {
                    // A sound control is tested separately from the section/remark chain, but each
                    // control matches at most one type, so each control gets only one color
                    // change.
                    userControl1x = (MyControls.UserControl1)panel1.Controls[ctlname];
                    userControl1x.ForeColor_Symbol = p_def_remark_color;
                }

                if (GetTypeOfControl(ctlname) == p_const_type_section)
                {
                    userControl3x = (MyControls.UserControl3)panel1.Controls[ctlname];
                    userControl3x.LineColor = p_def_remark_color;
                }
                else if (GetTypeOfControl(ctlname) == p_const_type_remark)
                {
                    userControl5x = (MyControls.UserControl5)panel1.Controls[ctlname];
                    userControl5x.LabelForeColor = p_def_remark_color;
                }
            }

            // Sets the flag that asks for control tops to be checked again, because the changed
            // colors may affect how the controls are drawn.
            p_is_need_check_controls_top = true;
            SetUndoChanges();
        }


        /// <summary>
        /// Only ever sets the modifier flags to true. ResolveKeyUp01 clears them, so together they
        /// track modifier state across key events raised by any of the controls.
        /// </summary>
        private void ResolveKeyDown01(KeyEventArgs e)
        {
            if (e.Alt == true)
            {
                p_is_alt_key_down = true;
            }
            if (e.Control == true)
            {
                p_is_ctl_key_down = true;
            }
            if (e.Shift == true)
            {
                p_is_shift_key_down = true;
            }
        }


        /// <summary>
        /// Clears a flag only when that modifier is no longer held. Releasing a different key while
        /// Shift is held therefore leaves p_is_shift_key_down true.
        /// </summary>
        private void ResolveKeyUp01(KeyEventArgs e)
        {
            if (e.Alt == false)
            {
                p_is_alt_key_down = false;
            }
            if (e.Control == false)
            {
                p_is_ctl_key_down = false;
            }
            if (e.Shift == false)
            {
                p_is_shift_key_down = false;
            }
        }

        /// <summary>
        /// Forwards the key event so that modifier state is tracked while this control has focus.
        /// </summary>
        public void userControl61_KeyDown(object sender, KeyEventArgs e)
        {
            ResolveKeyDown01(e);
        }

        /// <summary>
        /// Runs the join without prompting, which moves the segment to the start of the next track
        /// and pushes every later track down one slot.
        /// </summary>
        private void 接到到下轨开头ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            op_接到到下轨开头ToolStripMenuItem_Click(false);
        }
        /// <summary>
        /// Moves the anchor control and every control after it on the same track (result0) to the
        /// start of a lower track. Without a prompt, the target is the next track and all later
        /// tracks move down to make room. With a prompt, the user picks the target, and that
        /// track's controls shift right by the width of the segment.
        /// </summary>
        private void op_接到到下轨开头ToolStripMenuItem_Click(bool is_need_input_track_no)
        {
            int left, left2, left3, track_no, track_no2, go_to_track_no, pos_tmp, n;
            string tmp_s, matchText, m_under_point_s, s_prev, s_ctl_entries;
            string[] result0;
            string sel_ctl_name = "";

            
            int selected_count0;

            selected_count0 = CountOfString(p_selected_ctl_names, p_sReturn);
            // Exactly one selected control is the anchor. With nothing selected, the control
            // nearest to the right of the caret is the anchor. More than one selected control
            // stops the operation with a message.
            if (selected_count0 == 1)
            {
                s_prev = GetColumn(p_selected_ctl_names, 0, p_sReturn);
                sel_ctl_name = s_prev;
            }
            else if (selected_count0 > 1)
            {
                MessageBox.Show("请确保只选中一个对象,然后再执行这个操作!");
                return;
            }
            else //没有选中对象，取textbox2右侧临近控件名
            {
                s_prev = p_right_nearest_ctl_name;
                if (s_prev == "") //textbox2,好像在编辑区的最左边
                {
                    return;
                }
            }


            if (s_prev == "")
            {
                if (textBox2.Visible == true)
                {
                    s_prev = textBox2.Name;
                }
                else
                {
                    return;
                }
            }
            else
            {
                n = GetTypeOfControl(s_prev);
                // Only sound, instrument and section controls can anchor a join. Any other type
                // returns before the undo snapshot is taken, so nothing is changed.
                if (n != p_const_type_sound && n != p_const_type_instrument && n != p_const_type_section)
                {
                    return;
                }
            }


            //时间可能太长，先给出提示
            MyBottomPrompt("请稍候...");
            // DoEvents lets the "please wait" prompt paint before the long move work blocks the UI
            // thread.
            Application.DoEvents();

            // The anchor's Tag is "track,position". Column 0 gives the source track number.
            m_under_point_s = panel1.Controls[s_prev].Tag.ToString(); //track_no

            tmp_s = GetColumn(m_under_point_s, 0, ",");
            track_no = MyConvertToInt32(tmp_s);
            tmp_s = track_no.ToString();

            pos_tmp = MyConvertToInt32(GetColumn(m_under_point_s, 1, ","));

            // Adds the scroll offset because a child's Left in a scrolled panel is relative to the
            // visible area, while the sorted list works in content coordinates.
            left3 = panel1.Controls[s_prev].Left + panel1.HorizontalScroll.Value;

            result0 = GetSortedSoundControlNames("SOUND,INSTRUMENT,SECTION", tmp_s, left3,0,false,false,false,p_nCur_track_no);

            if (result0.Length > 0)
            {
                s_ctl_entries = result0[0];

                // pos_tmp becomes the left edge of the segment's first control. The final
                // horizontal shift is measured from this value.
                pos_tmp = MyConvertToInt32(GetColumn(s_ctl_entries, 1, "@"));

                // Scans backwards for the last non-null entry, because the array can carry
                // trailing nulls after the real entries.
                for (n = result0.Length - 1; n >= 0; n--)
                {
                    s_ctl_entries = result0[n];
                    if (s_ctl_entries != null)
                    {
                        break;
                    }
                }

                if (s_ctl_entries != null)//总有一条记录，为什么空
                {
                    left2 = MyConvertToInt32(GetColumn(s_ctl_entries, 1, "@"));
                    s_prev = GetColumn(s_ctl_entries, 2, "@");
                    // The segment width is the distance from the first control's left to the last
                    // control's right, plus one beat gap. For example, first at 300 and last at
                    // 420 with width 40 and a gap of 20 gives 120 + 40 + 20 = 180.
                    left = left2 - pos_tmp;

                    left += panel1.Controls[s_prev].Width + p_dlt_x_for_per_beat;
                }
                else
                {
                    // Fallback when every entry is null: the width is one beat gap, and the
                    // caret's left is used as the segment start.
                    left = p_dlt_x_for_per_beat;
                    pos_tmp = textBox2.Left;
                }



                go_to_track_no = track_no + 1;

                if (is_need_input_track_no == true)
                {
                    track_no2 = 5;
                    tmp_s = "["+ go_to_track_no.ToString() + "," + (track_no2 + p_curr_tracks_count).ToString()+"]";
                    // The accepted range is next track to 5 + p_curr_tracks_count. The typed value
                    // is read from p_s after the dialog closes.
                    frmMyInputBox frm3 = new frmMyInputBox("要接到哪一轨道开头?请输入此范围内某轨道号:" + tmp_s, go_to_track_no.ToString());
                    frm3.ShowDialog();

                    track_no2 = MyConvertToInt32(p_s);
                    if (track_no2 >= go_to_track_no && track_no2 <= (5 + p_curr_tracks_count))
                    {
                        go_to_track_no = track_no2;
                    }
                    else
                    {
                        // An out-of-range entry returns before SetUndoControls, so nothing has
                        // been moved yet.
                        MessageBox.Show("轨道号输入非法,须在此范围:" + tmp_s);
                        return;
                    }
                }




                tmp_s = "";
                // Without a prompt, every track after the source is collected. For example, source
                // 3 with 6 tracks gives "4,5,6,". With a prompt, only the chosen track is
                // collected, and the loop is skipped if it exceeds the count.
                track_no2 = p_curr_tracks_count;
                if (is_need_input_track_no == true)
                {
                    track_no2 = go_to_track_no;
                }
                for (n = go_to_track_no; n <= track_no2; n++)
                {
                    tmp_s = tmp_s + n.ToString() + ",";
                }

                // The default single-element array holds null, so the loops below stop at once
                // when no later track was queried.
                string[] m_ctlnames1 = new string[1];
                if (tmp_s != "")
                {
                    m_ctlnames1 = GetSortedSoundControlNames("SOUND,INSTRUMENT,SECTION", tmp_s, 0,0,false,false,false,p_nCur_track_no);
                }

                s_ctl_entries = "";

                // track_no2 serves as a pass index here. Pass 0 adds the segment and pass 1 adds
                // the later-track controls, so the undo snapshot covers every control that will
                // move.
                for (track_no2 = 0; track_no2 < 2; track_no2++) {
                    if (track_no2 == 0)
                    {
                        selected_count0 = result0.Length;
                    }
                    else
                    {
                        selected_count0 = m_ctlnames1.Length;
                    }
                    for (n = 0; n < selected_count0; n++)
                    {
                        if (track_no2 == 0)
                        {
                            tmp_s = result0[n];
                        }
                        else
                        {
                            tmp_s = m_ctlnames1[n];
                        }
                        if (tmp_s == null)
                        {
                            break;
                        }

                        s_prev = GetColumn(tmp_s, 2, "@");
                        matchText = s_prev + p_sReturn;

                        s_ctl_entries = s_ctl_entries + matchText;

                    }
                }

                SetUndoControls(s_ctl_entries);

                int old_track_left;

                if (is_need_input_track_no == true)
                {
                    // With a prompt, the target track's controls keep their row and move right by
                    // the segment width, which frees space at the start of that track.
                    old_track_left = left;
                    selected_count0 = m_ctlnames1.Length;

                    for (n = 0; n < selected_count0; n++)
                    {
                        tmp_s = m_ctlnames1[n];
                        if (tmp_s == null)
                        {
                            break;
                        }
                        s_prev = GetColumn(tmp_s, 2, "@");
                        MyMovingForOneCtl(s_prev, old_track_left, 0);
                    }
                }
                else
                {
                    // Without a prompt, each later control keeps its x and drops by the interval
                    // of its own track, so each track slides down one slot.
                    old_track_left = 0;
                    selected_count0 = m_ctlnames1.Length;
                    for (n = 0; n < selected_count0; n++)
                    {
                        tmp_s = m_ctlnames1[n];
                        if (tmp_s == null)
                        {
                            break;
                        }
                        s_prev = GetColumn(tmp_s, 2, "@");
                        MyMovingForOneCtl(s_prev, old_track_left, MyGetTrackIntervalFromTag(GetColumn(tmp_s, 0, "@"), false));//由于上面把轨道递加1创建个新的轨道存在，然后再移动同样要递加一个轨道
                    }
                }

                track_no2 = 0;

                if (is_need_input_track_no == true)
                {
                   // Adds up the intervals of the tracks between the source and the chosen target,
                   // so that the segment drops past all of them.
                   for (n = track_no + 1; n < go_to_track_no; n++)
                    {
                        track_no2 += MyGetTrackIntervalFromTag(n.ToString(), false);
                    }
                }

                selected_count0 = result0.Length;


                // This shift puts the segment's first control at the left margin. For example,
                // margins that sum to 60 and pos_tmp 300 give -240. It is computed before the loop
                // because pos_tmp is reused inside it.
                old_track_left = p_margin_left + p_ext_margin_left2 + p_ext_margin_left1 - pos_tmp;
                for (n = 0; n < selected_count0; n++)
                {
                    tmp_s = result0[n];
                    if (tmp_s == null)
                    {
                        break;
                    }
                    s_prev = GetColumn(tmp_s, 2, "@");

                    // Each segment control drops by its own track's interval plus any intervals
                    // skipped for a chosen target.
                    pos_tmp = MyGetTrackIntervalFromTag(GetColumn(tmp_s, 0, "@"), false);

                    MyMovingForOneCtl(s_prev, old_track_left, pos_tmp + track_no2);

                }

                // s_prev is now the last segment control that was moved. It receives focus before
                // the undo changes are recorded.
                panel1.Controls[s_prev].IsAccessible = true;
                p_is_need_check_controls_top = true;
                panel1.Controls[s_prev].Focus();
                SetUndoChanges();

                MyBottomPrompt("");
                Application.DoEvents();
                // The caret follows the segment by the same horizontal shift and the current
                // track's interval. Its Tag is set to the track after this one.
                textBox2.Left += old_track_left;
                textBox2.Top += MyGetTrackIntervalFromTag(track_no.ToString(), false);
                textBox2.Tag = (track_no + 1).ToString();


                // Recomputes the nearest left and right control names for the caret at its new
                // place, which the next join will rely on.
                getLeftRightNearlyControlName();

                ArrangeGraphics(0, true, "456");

                // The track count is recomputed as the highest track number + 1. The margins are
                // rebuilt when the last page's recorded value falls below the new highest track.
                track_no = MyGetMaxTrackNo() + 1;
                p_curr_tracks_count = track_no;//现在没地方对页号，和轨道数进行修改

                if (tracks_info_in_page[p_page_count - 1, 1] < track_no - 1)
                {
                    InitMargin();
                }


                // Restores the original single selection: a sound control gets its extend labels
                // back, and focus returns to it.
                if (sel_ctl_name != "")
                {
                    if (GetTypeOfControl(sel_ctl_name) == p_const_type_sound)
                    {
                        userControl1x = (MyControls.UserControl1)panel1.Controls[sel_ctl_name];
                        SetExtendPanel(userControl1x, true);
                    }
                    panel1.Controls[sel_ctl_name].Focus();
                }
            }
        }

        /// <summary>
        /// Has two behaviours. When a control lies left of the caret or selection, it closes up
        /// space on the same track and returns. Otherwise, the one selected control and everything
        /// after it join the end of the previous track while every later track moves up.
        /// </summary>
        private void 接到上轨ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int left2, left3, track_no, track_no2, n;
            string tmp_s, s_Ctl, s_Column0, matchText, ctlname;
            string[] result;

            int selected_count0;

            string sel_ctl_name = "";
            selected_count0 = CountOfString(p_selected_ctl_names, p_sReturn);
            if (selected_count0 == 1)
            {
                // The nearest names are refreshed only for a single selection. With nothing
                // selected, the values from the caret's last update are used.
                getLeftRightNearlyControlName();//确保p_left_nearest_ctl_name(选中控件左侧最近的)是正确的
                ctlname = GetColumn(p_selected_ctl_names, 0, p_sReturn);
                sel_ctl_name = ctlname;
            }
            else if (selected_count0 > 1)
            {
                MessageBox.Show("请确保只选中一个对象,然后再执行这个操作!");
                return;
            }
            else //已经没有选中任何对象了
            {
                ctlname = p_left_nearest_ctl_name;
            }
            // No anchor to the left: with nothing selected, this also means nothing lies left of
            // the caret, so there is nothing to do.
            if (ctlname == "")
            {
                return; //左边只到页边的预留区，不要挪动了
            }



            // Because of the checks above, the track-join code below runs only when exactly one
            // control is selected and nothing lies to its left.
            if (p_left_nearest_ctl_name != "")//还有控件
            {
                left2 = textBox2.Left - p_def_points_for_moving_to_right;//leftPre

                if (selected_count0 != 0 && p_right_nearest_ctl_name != "")
                {
                    left2 = panel1.Controls[p_right_nearest_ctl_name].Left - p_def_points_for_moving_to_right;
                }

                // left3 is the right reference: the caret's left, or the right neighbor's left
                // when a control is selected.
                left3 = (left2 + p_def_points_for_moving_to_right);//之后预留的控件右边的位置

                track_no2 = panel1.Controls[p_left_nearest_ctl_name].Left;

                // If twice the left neighbor's Left reaches left2, the neighbor is deleted and the
                // gap closes to its Left. Otherwise the gap closes by exactly one step. For
                // example, with a step of 20 and the caret at 200: a neighbor at 150 is deleted
                // and the shift is 50, while a neighbor at 50 gives a shift of 20.
                if (track_no2 * 2 >= left2)
                {
                    SelectedControlsDeleting(p_left_nearest_ctl_name, false);
                }
                else
                {
                    track_no2 = left2;
                }


                track_no2 = left3 - track_no2;

                textBox2.Left -= track_no2;

                if (p_right_nearest_ctl_name != "")
                {
                    // The right neighbor is passed to insertBlank with the negative shift, so the
                    // controls to the right move left by the same amount as the caret.
                    insertBlank(p_right_nearest_ctl_name, -track_no2, "");//选中没有控件的左边，则右边的控件应移动一格
                }

                Op_MouseDown2(sel_ctl_name);
                getLeftRightNearlyControlName();

                return;
            }


            tmp_s = panel1.Controls[ctlname].Tag.ToString(); //track_no
            s_Column0 = GetColumn(tmp_s, 0, ",");
            track_no = MyConvertToInt32(s_Column0);
            // Track 1 (or lower) has no previous track to join, so the operation stops there.
            if (track_no <= 1)
            {
                return;
            }


            MyBottomPrompt("请稍候...");
            Application.DoEvents();


            s_Column0 = track_no.ToString();
            left2 = MyConvertToInt32(GetColumn(tmp_s, 1, ","));
            left3 = panel1.Controls[ctlname].Left;

            result = GetSortedSoundControlNames("SOUND,INSTRUMENT,SECTION", s_Column0,left3,0,false,false,false,p_nCur_track_no);


            if (result.Length > 0)
            {
                s_Ctl = result[0];
                left2 = MyConvertToInt32(GetColumn(s_Ctl, 1, "@"));


                s_Ctl = "";
                selected_count0 = result.Length;
                for (track_no2 = 0; track_no2 < selected_count0; track_no2++)
                {
                    s_Ctl = result[track_no2];
                    if (s_Ctl == null)
                    {
                        break;
                    }
                    ctlname = GetColumn(s_Ctl, 2, "@");
                    matchText = ctlname + p_sReturn;
                    s_Ctl = s_Ctl + matchText;
                }

                // Takes the last non-null entry of the previous track, which is where the joined
                // segment has to begin.
                string[] prev_track_result = GetSortedSoundControlNames("SOUND,INSTRUMENT,SECTION", (track_no-1).ToString(), 0,0,false,false,false,p_nCur_track_no);
                s_Ctl = "";
                for (track_no2 = prev_track_result.Length - 1; track_no2 >= 0; track_no2--)
                {
                    s_Ctl = prev_track_result[track_no2];
                    if (s_Ctl != null)
                    {
                        break;
                    }
                }

                if (s_Ctl == "" || s_Ctl == null)
                {
                    // If the previous track is empty, the segment starts one beat gap after the
                    // combined left margins.
                    left3 = p_margin_left + p_ext_margin_left2 + p_ext_margin_left1 + p_dlt_x_for_per_beat;
                }
                else
                {
                    ctlname = GetColumn(s_Ctl, 2, "@");
                    left3 = MyConvertToInt32(GetColumn(s_Ctl, 1, "@"));
                    // Otherwise the segment starts one beat gap after the right edge of the last
                    // control. For example, a control at 500 with width 30 and a gap of 20 gives
                    // 550.
                    left3 += panel1.Controls[ctlname].Width + p_dlt_x_for_per_beat;
                }

                tmp_s = "";
                track_no2 = track_no + 1;
                // Collects every track after the current one. All of their controls move up one
                // slot at their current x.
                for (; track_no2 <= p_curr_tracks_count; track_no2++)
                {
                    tmp_s = tmp_s + track_no2.ToString() + ",";
                }
                string[] m_ctlnames1 = new string[1];
                if (tmp_s != "")
                {
                    m_ctlnames1 = GetSortedSoundControlNames("SOUND,INSTRUMENT,SECTION", tmp_s, 0,0,false,false,false,p_nCur_track_no);
                }

                matchText = "";
                // The undo list is built from both the segment and the later tracks, so undo
                // restores every control that moves.
                for (track_no2 = 0; track_no2 < 2; track_no2++)
                {
                    if (track_no2 == 0)
                    {
                        selected_count0 = result.Length;
                    }
                    else
                    {
                        selected_count0 = m_ctlnames1.Length;
                    }

                    for (n = 0; n < selected_count0; n++)
                    {
                        if (track_no2 == 0)
                        {
                            tmp_s = result[n];
                        }
                        else
                        {
                            tmp_s = m_ctlnames1[n];
                        }
                        if (tmp_s == null)
                        {
                            break;
                        }
                        ctlname = GetColumn(tmp_s, 2, "@");
                        matchText = matchText + ctlname + p_sReturn;
                    }
                }
                SetUndoControls(matchText);

                // The horizontal shift moves the segment's first control from left2 to left3. Each
                // control also rises by its own track's interval.
                track_no2 = left3 - left2;



                selected_count0 = result.Length;
                for (n = 0; n < selected_count0; n++)
                {
                    tmp_s = result[n];
                    if (tmp_s == null)
                    {
                        break;
                    }
                    ctlname = GetColumn(tmp_s, 2, "@");

                    MyMovingForOneCtl(ctlname, track_no2, -MyGetTrackIntervalFromTag(panel1.Controls[ctlname].Tag.ToString(), true));
                }

                // Later tracks get no horizontal shift and only rise by their own track's
                // interval.
                track_no2 = 0;

                selected_count0 = m_ctlnames1.Length;
                for (n = 0; n < selected_count0; n++)
                {
                    tmp_s = m_ctlnames1[n];
                    if (tmp_s == null)
                    {
                        break;
                    }
                    ctlname = GetColumn(tmp_s, 2, "@");

                    MyMovingForOneCtl(ctlname, track_no2, -MyGetTrackIntervalFromTag(panel1.Controls[ctlname].Tag.ToString(), true));
                }

                // ctlname is the last control moved by the loops above.
                panel1.Controls[ctlname].IsAccessible = true; //最好不要随便加点到这儿，要加到OpMouseDown2中
                p_is_need_check_controls_top = true;
                panel1.Controls[ctlname].Focus();
                SetUndoChanges();

                MyBottomPrompt("");
                Application.DoEvents();

                // The caret moves with the segment by its horizontal shift (track_no2 was reset
                // for the later tracks).
                textBox2.Left += left3 - left2;
                textBox2.Top += -MyGetTrackIntervalFromTag(track_no.ToString(), true);
                // The caret's Tag becomes the previous track number, matching the row the caret
                // has moved up to.
                textBox2.Tag = (MyConvertToInt32(s_Column0) - 1).ToString();


                getLeftRightNearlyControlName();
                ArrangeGraphics(0, true, "456");

                if (sel_ctl_name != "")
                {
                    if (GetTypeOfControl(sel_ctl_name) == p_const_type_sound)
                    {
                        userControl1x = (MyControls.UserControl1)panel1.Controls[sel_ctl_name];
                        SetExtendPanel(userControl1x, true);
                    }

                    // Reselects the original control through the normal mouse-down path after the
                    // layout changes.
                    Op_MouseDown2(sel_ctl_name);
                    panel1.Controls[sel_ctl_name].Focus();

                }


                track_no = MyGetMaxTrackNo() + 1;
                p_curr_tracks_count = track_no;//现在没地方对页号，和轨道数进行修改


                // Same track-count and margin refresh as at the end of the downward join.
                if (tracks_info_in_page[p_page_count - 1, 1] < track_no - 1)
                {
                    InitMargin();
                }
            }
        }

        /// <summary>
        /// Forwards the key event so that modifier state is tracked while a section control has
        /// focus.
        /// </summary>
        public void userControl31_KeyDown(object sender, KeyEventArgs e)
        {
            ResolveKeyDown01(e);
        }

        /// <summary>
        /// Inserts decoration sections between measure breaks inside a multi-control selection on
        /// one track. It first removes selected sections that already carry that decoration, then
        /// spaces the new sections evenly across the free width of the selection.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            int n, cCount;
            int monitor_track = 0;
            string tmp_s, ctlname;

            bool is_ok_for_decor;//点击的控件，是否是合法控件星，合法为true(主要指譬如当前场景已经全部选中了)
            int monitor_track_no = 0;//为了将来加小节线标记，监控轨道号是否变化
            int monitor_track_count;
            string monitor_track_s = "";
            string multi_ctlnames = p_selected_ctl_names;
            string results="";

            cCount = CountOfString(multi_ctlnames, p_sReturn);

            is_ok_for_decor = true;
            // The track of the first selected entry is the reference. Any later sound, instrument
            // or section control on a different track stops the check with a message.
            for (n = 0; n < cCount; n++)
            {
                tmp_s = GetColumn(multi_ctlnames, n, p_sReturn);
                int ctl_type = GetTypeOfControl(tmp_s);
                if (ctl_type == p_const_type_sound || ctl_type == p_const_type_instrument || 
                    ctl_type == p_const_type_section)
                {
                    tmp_s = panel1.Controls[tmp_s].Tag.ToString();
                    string bb = GetColumn(tmp_s, 0, ",");
                    if (n == 0)
                    {
                        monitor_track_s = bb;
                        monitor_track_no = MyConvertToInt32(monitor_track_s);
                    }
                    else
                    {
                        if (bb != monitor_track_s)
                        {
                            is_ok_for_decor = false;
                            MessageBox.Show("确保选择同一轨道,不能多轨道!");
                            break;
                        }
                    }
                }
            }

            if (is_ok_for_decor && cCount > 1)
            {
                string multi_ctlnames2, next_ctlname;
                string[] result0 = GetSortedSoundControlNames("SOUND,INSTRUMENT,SECTION", monitor_track_no.ToString(), 0, 0, true, false, false, p_nCur_track_no);
                // ResolveTTbeatsBeforeMe runs over the whole track's sorted entries before
                // TotalBeats96BeforeMe is read below.
                ResolveTTbeatsBeforeMe(result0);
                for (n = 0; n < cCount; n++)
                {
                    tmp_s = GetColumn(multi_ctlnames, n, p_sReturn);
                    int ctl_type = GetTypeOfControl(tmp_s);
                    if (ctl_type == p_const_type_section)
                    {
                        userControl3x = (MyControls.UserControl3)panel1.Controls[tmp_s];
                        // Existing sections whose name contains "DECOR=A50" are deleted, so
                        // running this again replaces the old decorations instead of stacking new
                        // ones.
                        if ((userControl3x.SectionName.IndexOf("DECOR=A50") >= 0))
                        {
                            MyDeleteOneSection(monitor_track_no, tmp_s, 0);
                        }
                    }
                }

                // The selection is read again after the deletions above.
                multi_ctlnames = p_selected_ctl_names;
                cCount = CountOfString(multi_ctlnames, p_sReturn);
                int start_pos;

                start_pos = 0;
                multi_ctlnames2 = "";
                next_ctlname = "";
                monitor_track_count = 0;
                results = "";
                for (n = 0; n < cCount; n++)
                {
                    tmp_s = GetColumn(multi_ctlnames, n, p_sReturn);
                    ctlname = panel1.Controls[tmp_s].Tag.ToString();
                    monitor_track_s = GetColumn(ctlname, 0, ",");
                    int ctl_type = GetTypeOfControl(tmp_s);
                    if (ctl_type == p_const_type_sound || ctl_type == p_const_type_instrument ||
                        ctl_type == p_const_type_section)
                    {
                        start_pos += panel1.Controls[tmp_s].Width;
                        start_pos += p_pos_x_mod_by;

                        if (ctl_type == p_const_type_sound)
                        {
                            userControl1x = (MyControls.UserControl1)panel1.Controls[tmp_s];

                            next_ctlname = GetColumn(multi_ctlnames, n + 1, p_sReturn);
                            if (n + 1 >= cCount)
                            {
                                ctlname = "";
                            }
                            else
                            {
                                ctlname = panel1.Controls[next_ctlname].Tag.ToString();
                            }

                            bool is_jgf;
                            // The next control is passed as "track@@name". On the last item, its
                            // track part is empty.
                            is_jgf = is_need_jgf(monitor_track_s, userControl1x.TotalBeats96BeforeMe, tmp_s,
                                    GetColumn(ctlname, 0, ",") + "@@" +
                                    next_ctlname, false, p_cur_beat_struct == "6/8");
                                // For sound controls, a break is recorded when is_need_jgf reports
                                // one, except for the first counted control. It is also skipped if
                                // no sound control has been counted yet (monitor_track 0), even
                                // when a non-sound control came first.
                                if (is_jgf==true || monitor_track_count==0)
                                {
                                    if (monitor_track_count != 0 && monitor_track >0)
                                    {
                                        results = results + tmp_s + "@";
                                    }
                                    monitor_track_count += 1;
                                    monitor_track += 1;
                                }
                        }
                        else
                        {
                            // A non-sound control is always recorded as an insert point unless it
                            // is the first counted control.
                            if (monitor_track_count != 0)
                            {
                                results = results + tmp_s + "@";
                            }
                            monitor_track_count += 1;
                        }


                        // After the loop, multi_ctlnames2 holds the first qualifying selected
                        // control and next_ctlname holds the last one. These two controls bound
                        // the span to fill.
                        if (multi_ctlnames2 == "" && p_selected_ctl_names.IndexOf(tmp_s) >= 0)
                        {
                            multi_ctlnames2 = tmp_s;
                        }
                        if (p_selected_ctl_names.IndexOf(tmp_s) >= 0)//找到选中范围内最后一个确切的
                        {
                            next_ctlname = tmp_s;
                        }
                    }
                }
                start_pos = start_pos - p_pos_x_mod_by;
                if (multi_ctlnames2 != "" && next_ctlname != "" && multi_ctlnames2 != next_ctlname)
                {
                    int per_beat_width, part_distance, part_count1, insert_left;
                    int m_hScrollPos = panel1.HorizontalScroll.Value;
                    per_beat_width = p_dlt_x_for_per_beat + p_cur_distance_for_symbols ;
                    // The free width is the span from the first control's left to the last
                    // control's right, minus 1 and minus the occupied width.
                    part_distance = panel1.Controls[next_ctlname].Right - panel1.Controls[multi_ctlnames2].Left - 1;
                    part_distance = part_distance - start_pos;
                    // results ends each name with '@', so this count is the number of sections to
                    // insert.
                    cCount = CountOfString(results, "@");//results为要插入小节线的个数



                    if (part_distance > 0 && cCount > 0)
                    {
                        // Each section gets an equal share of the free width, minus two beat
                        // widths and one gap. For example, free 400 with 2 inserts, beat width 30
                        // and gap 5 gives 200 - 60 - 5 = 135.
                        part_count1 = part_distance / cCount - 2 * per_beat_width - p_pos_x_mod_by;

                        if (part_count1 > 1)
                        {
                            part_distance -= (2 * per_beat_width + part_count1 + p_pos_x_mod_by) * (cCount - 1);
                        }
                        else
                        {
                            // A computed width of 1 or less becomes 0, and then no section is
                            // inserted at all.
                            part_count1 = 0;
                        }


                        for (n = 0; n < cCount; n++)
                        {
                            tmp_s = GetColumn(results, n, "@");
                            if (part_count1 > 0)
                            {
                                // The insert position is just left of the break control, converted
                                // to content coordinates by adding the horizontal scroll value.
                                insert_left = panel1.Controls[tmp_s].Left -1+ m_hScrollPos ;
                                InsertSection2("DECOR=A50", part_count1, monitor_track_no, insert_left);
                            }
                        }
                        ClearSelectedFlag();
                    }
                    // Rearranges the layout with the current symbol spacing after the inserts are
                    // made.
                    CMD_Arrange(p_cur_distance_for_symbols, false, 2);
                }

            }
        }

        /// <summary>
        /// Outside cursor mode the section is disabled while hovered, and the matching leave
        /// handler enables it again. op_MouseEnter does nothing in that mode.
        /// </summary>
        public void userControl31_MouseEnter(object sender, EventArgs e)
        {
            if (p_is_in_cursor_mode == false)
            {
                MyControls.UserControl3 obj = (MyControls.UserControl3)sender;
                obj.Enabled = false;
            }
            op_MouseEnter(sender, e, p_const_type_section);
        }

        public void userControl31_MouseLeave(object sender, EventArgs e)
        {
            MyControls.UserControl3 obj = (MyControls.UserControl3)sender;

            if (p_is_in_cursor_mode == false)
            {
                obj.Enabled = true;
            }
            op_MouseLeave(sender, e, GetTypeOfControl(obj.Name));
        }

        /// <summary>
        /// In cursor mode, saves the hovered control's DisplayBox in p2_old_flag1. If the control
        /// is not highlighted (0), it shows it with value 2 and brings it to the front. The single
        /// shared field relies on each leave following the enter of the same control.
        /// </summary>
        public void op_MouseEnter(object sender, EventArgs e, int obj_type)
        {
            if (p_is_in_cursor_mode == false)
            {
                return;
            }
            if (obj_type == p_const_type_sound)
            {
                // Sound controls are not highlighted while word editing is active, but
                // op_MouseLeave still restores p2_old_flag1 if DisplayBox is 2.
                if (p_is_edit_words == false)
                {
                    MyControls.UserControl1 obj = (MyControls.UserControl1)sender;
                    p2_old_flag1 = obj.DisplayBox;
                    if (obj.DisplayBox == 0) //原来不亮
                    {
                        obj.DisplayBox = 2;
                        obj.BringToFront();
                    }
                }

            }
            else if (obj_type == p_const_type_instrument)
            {
                MyControls.UserControl2 obj = (MyControls.UserControl2)sender;
                p2_old_flag1 = obj.DisplayBox;
                if (obj.DisplayBox == 0) //原来不亮
                {
                    obj.DisplayBox = 2;
                    obj.BringToFront();
                }
            }
            else if (obj_type == p_const_type_section)
            {
                MyControls.UserControl3 obj = (MyControls.UserControl3)sender;
                p2_old_flag1 = obj.DisplayBox;
                if (obj.DisplayBox == 0) //原来不亮
                {
                    obj.DisplayBox = 2;
                    obj.BringToFront();
                }
            }
            else if (obj_type == p_const_type_graphic)
            {
                MyControls.UserControl4 obj = (MyControls.UserControl4)sender;
                p2_old_flag1 = obj.DisplayBox;
                if (obj.DisplayBox == 0) //原来不亮
                {
                    obj.DisplayBox = 2;
                    obj.BringToFront();
                }
            }
            else if (obj_type == p_const_type_remark)
            {
                MyControls.UserControl5 obj = (MyControls.UserControl5)sender;
                p2_old_flag1 = obj.DisplayBox;
                if (obj.DisplayBox == 0) //原来不亮
                {
                    obj.DisplayBox = 2;
                    obj.BringToFront();
                }
            }

            return;
        }

        public void userControl11_MouseEnter(object sender, EventArgs e)
        {
            op_MouseEnter(sender, e, p_const_type_sound);
        }


        /// <summary>
        /// Undoes the hover highlight in cursor mode. The saved value is restored only if
        /// DisplayBox is still 2, so any other change made while hovering is kept. Each control is
        /// also enabled again.
        /// </summary>
        public void op_MouseLeave(object sender, EventArgs e, int obj_type)
        {

            if (p_is_in_cursor_mode == false)
            {
                return;
            }
            if (obj_type == p_const_type_sound)
            {
                MyControls.UserControl1 obj = (MyControls.UserControl1)sender;
                obj.Enabled = true;
                if (obj.DisplayBox == 2)
                {
                    obj.DisplayBox = p2_old_flag1;
                }
            }
            else if (obj_type == p_const_type_instrument)
            {
                MyControls.UserControl2 obj = (MyControls.UserControl2)sender;
                obj.Enabled = true;
                if (obj.DisplayBox == 2)
                {
                    obj.DisplayBox = p2_old_flag1;
                }
            }
            else if (obj_type == p_const_type_section)
            {
                MyControls.UserControl3 obj = (MyControls.UserControl3)sender;
                obj.Enabled = true;
                if (obj.DisplayBox == 2)
                {
                    obj.DisplayBox = p2_old_flag1;
                }
                // Sections are sent back behind other controls after hovering, which reverses the
                // BringToFront done on enter.
                obj.SendToBack();
            }
            else if (obj_type == p_const_type_graphic)
            {
                MyControls.UserControl4 obj = (MyControls.UserControl4)sender;
                obj.Enabled = true;
                if (obj.DisplayBox == 2)
                {
                    obj.DisplayBox = p2_old_flag1;
                }
            }
            else if (obj_type == p_const_type_remark)
            {
                MyControls.UserControl5 obj = (MyControls.UserControl5)sender;
                obj.Enabled = true;
                if (obj.DisplayBox == 2)
                {
                    obj.DisplayBox = p2_old_flag1;
                }
            }
            else if (obj_type == p_const_type_group)
            {
                MyControls.UserControl3 obj = (MyControls.UserControl3)sender;
                obj.Enabled = true;
                if (obj.DisplayBox == 2)
                {
                    obj.DisplayBox = p2_old_flag1;
                }
            }

            return;
        }

        public void userControl11_MouseLeave(object sender, EventArgs e)
        {
            if (p_is_in_cursor_mode == false)
            {
                MyControls.UserControl1 obj = (MyControls.UserControl1)sender;
                obj.Enabled = true;
            }
            op_MouseLeave(sender, e, p_const_type_sound);
        }

        public void userControl21_MouseEnter(object sender, EventArgs e)
        {
            op_MouseEnter(sender, e, p_const_type_instrument);
        }

        public void userControl21_MouseLeave(object sender, EventArgs e)
        {
            if (p_is_in_cursor_mode == false)
            {
                MyControls.UserControl2 obj = (MyControls.UserControl2)sender;
                obj.Enabled = true;
            }
            op_MouseLeave(sender, e, p_const_type_instrument);
        }
        public void userControl41_MouseEnter(object sender, EventArgs e)
        {
            op_MouseEnter(sender, e, p_const_type_graphic);
        }

        public void userControl41_MouseLeave(object sender, EventArgs e)
        {
            if (p_is_in_cursor_mode == false)
            {
                MyControls.UserControl4 obj = (MyControls.UserControl4)sender;
                obj.Enabled = true;
            }
            op_MouseLeave(sender, e, p_const_type_graphic);
        }

        public void userControl51_MouseEnter(object sender, EventArgs e)
        {
            op_MouseEnter(sender, e, p_const_type_remark);
        }

        public void userControl51_MouseLeave(object sender, EventArgs e)
        {
            if (p_is_in_cursor_mode == false)
            {
                MyControls.UserControl5 obj = (MyControls.UserControl5)sender;
                obj.Enabled = true;
            }
            op_MouseLeave(sender, e, p_const_type_remark);
        }

        public void userControl61_MouseEnter(object sender, EventArgs e)
        {
            // This passes a literal type. Past the cursor-mode check, op_MouseEnter acts only if
            // one of the type constants it compares equals this value.
            op_MouseEnter(sender, e, 6);
        }

        public void userControl61_MouseLeave(object sender, EventArgs e)
        {
            op_MouseLeave(sender, e, 6);
        }

        /// <summary>
        /// Places five labels around a sound control: label91 above it, labels 92–94 stacked below
        /// it, and label95 to the right of label94. Visibility is set even when obj1 is null, in
        /// which case the labels keep their old positions.
        /// </summary>
        private void SetExtendPanel(MyControls.UserControl1 obj1, bool is_visible)
        {
            bool is_show = is_visible;
            if (obj1 != null)
            {
                int w1, h1;
                int m_l = obj1.Left;
                int my_b = obj1.Bottom;
                w1 = label91.Width - 3;
                // The labels overlap by two pixels per row. For example, a control bottom of 200
                // with 20-pixel labels gives tops of 200, 218 and 236.
                h1 = label91.Height - 2;//2是我试验中看出来的

                label91.Left = m_l;
                label92.Left = m_l;
                label93.Left = m_l;
                label94.Left = m_l;

                // label95 shares label94's row, offset by the label width minus 3.
                label95.Left = m_l + w1;

                label91.Top = obj1.Top - label91.Height - 1;
                label92.Top = my_b;
                label93.Top = my_b + h1;
                label94.Top = my_b + h1 * 2;
                label95.Top = my_b + h1 * 2;


            }

            label91.Visible = is_show;
            label92.Visible = is_show;
            label93.Visible = is_show;
            label94.Visible = is_show;
            label95.Visible = is_show;
        }

        /// <summary>
        /// The labels work as clickable shortcuts: each one feeds a synthetic key-up to the caret
        /// handler, so a click behaves like pressing Up, Down or the period key.
        /// </summary>
        private void label91_Click(object sender, EventArgs e)
        {
            KeyEventArgs exg = new KeyEventArgs(Keys.Up);
            textBox2_KeyUp(this, exg);
        }

        private void label94_Click(object sender, EventArgs e)
        {
            KeyEventArgs exg = new KeyEventArgs(Keys.Down);
            textBox2_KeyUp(this, exg);
        }

        private void label95_Click(object sender, EventArgs e)
        {
            KeyEventArgs exg = new KeyEventArgs(Keys.OemPeriod);//dot
            textBox2_KeyUp(this, exg);
        }
    }
}
