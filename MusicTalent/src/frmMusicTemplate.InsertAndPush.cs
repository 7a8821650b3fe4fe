/*
 * Places remark labels and pictures on the score panel, and shifts a track's objects sideways to
 * open or close a gap. InsertRemark and InsertPicture toggle on the shared
 * MusicTalent.p_is_in_cursor_mode flag. In cursor mode they build a control, add it to panel1 with
 * its handlers, leave cursor mode and start dragging it through new_obj_move01 with a synthetic
 * left-button event. A second call outside cursor mode removes that pending control. A directly
 * inserted picture pushes the objects after it via insertBlank, which op_push_objects also calls
 * with a fixed step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace MusicTalent 
{
	public partial class frmMusicTemplate : Form
	{
        /// <summary>
        /// Creates a remark label (UserControl5) and starts placing it, or removes the pending one
        /// when not in cursor mode. The label type string selects title positioning ("TITLE",
        /// "TITLE=00", "TITLE=01") and whether the label keeps the small offset from its left
        /// neighbour ("&lt;&gt;").
        /// </summary>
        private void InsertRemark(
                                  Font label_font,
                                  string remark_text,
                                  string label_type,
                                  bool b_is_insert_directly
                                 )
		{
			// No placement happens while playback runs.
			if(MusicTalent.p_is_playing)return;

			string old_ctl_name, new_remark;
			// The selected control's name is read before ClearSelectedFlag runs. It becomes the
			// new label's left neighbour and, for non-title labels, its start position.
			old_ctl_name=MusicTalent.p_cur_control_name;

            Point point1 = new Point();
			MouseEventArgs e;

			ClearSelectedFlag();

            MusicTalent.p_type_of_control_cur_putting = "REMARK";
			
			if(MusicTalent.p_is_in_cursor_mode)
			{
                int vertical_distance = (-4);
                userControl5x = new MyControls.UserControl5();

				new_remark=remark_text;
                // An empty text still gets a visible default label, but the title position math
                // below uses remark_text's own length.
                if (new_remark == "") { new_remark = "待定"; }

				userControl5x.Left_Ctl_Name=old_ctl_name;
				userControl5x.Right_Ctl_Name = "";
				userControl5x.LabelText=new_remark;
                userControl5x.Name = "userControl5x";
                userControl5x.TabIndex = 5;
                userControl5x.LabelType = label_type;
                userControl5x.LabelFont = label_font;
				
				// Without "<>" in the type, the offset grows by the font height. Starting from -4
				// with a 12-pixel font it becomes 12 + 9 + 4 = 25; with "<>" it stays -4.
				if(label_type.IndexOf("<>")<0)                             
				{		
                    vertical_distance = label_font.Height + 9 - vertical_distance;                            
				}//if(label_type.IndexOf("<>")<0)
                userControl5x.VerticalDistanceFromLeftCtl = vertical_distance;
				
                userControl5x.LabelForeColor = MusicTalent.p_def5_cLabelForeColor;

				// The handlers below are attached by looking the control up by its Name in
				// panel1.Controls, so the control must be added first.
				panel1.Controls.Add(userControl5x);
				
				panel1.Controls[userControl5x.Name].MouseUp
				+= new MouseEventHandler(userControl51_MouseUp);
				panel1.Controls[userControl5x.Name].MouseDown
				+= new MouseEventHandler(userControl51_MouseDown);
				panel1.Controls[userControl5x.Name].MouseMove
				+= new MouseEventHandler(userControl51_MouseMove);
				panel1.Controls[userControl5x.Name].MouseDoubleClick
				+= new MouseEventHandler(userControl51_MouseDoubleClick);
				panel1.Controls[userControl5x.Name].KeyUp
				+= new KeyEventHandler(userControl51_KeyUp);
				panel1.Controls[userControl5x.Name].KeyDown
				+= new KeyEventHandler(userControl51_KeyDown);	
				panel1.Controls[userControl5x.Name].MouseEnter
				+= new EventHandler(userControl51_MouseEnter);
				panel1.Controls[userControl5x.Name].MouseLeave
				+= new EventHandler(userControl51_MouseLeave);
				
				// Leaving cursor mode here is what makes the next call take the removal branch.
				MusicTalent.p_is_in_cursor_mode=false;
				textBox1.Text = "备注";	
				
				// Title widths are estimated as character count times font height. For TITLE=00, a
				// 4-character title in a 20-pixel font on an 800-wide panel6 starts at (800 - 80)
				// / 2 = 360. Its Y sits half of p_margin2_top above the line used by the other
				// titles.
				if(label_type.IndexOf("TITLE")>=0)//总谱模板
				{
                    if (label_type.IndexOf("TITLE=00") >= 0)
                    {//居中
                        point1.X = (panel6.Width - remark_text.Length 
                                    * userControl5x.LabelFont.Height)/2;
                        point1.Y = MusicTalent.p_margin2_top + MusicTalent.p_margin_top
                                   - MusicTalent.p_margin2_top/2;                        

                    }
                    else 
                    {   
                        // Other titles are right-aligned by the same width estimate, except
                        // TITLE=01, which starts an eighth of panel6's width from the left.
                        point1.X = panel6.Width - remark_text.Length
                                * userControl5x.LabelFont.Height;
                        point1.Y = MusicTalent.p_margin2_top + MusicTalent.p_margin_top;

                        if (label_type.IndexOf("TITLE=01") >= 0)
                        {//右起一段
                            point1.X = panel6.Width / 8;                            
                        }
                    }                    
				}//if(label_type.IndexOf("TITLE")>=0)                                                                                                                          
				else if(old_ctl_name!="")
				{
					// A non-title remark starts at its left neighbour's location, or at textBox2
					// when no control name was recorded.
					point1.X = panel1.Controls[old_ctl_name].Location.X;
                    point1.Y = panel1.Controls[old_ctl_name].Location.Y;                    
				}
				else 
				{
                    point1.X = textBox2.Location.X;
                    point1.Y = textBox2.Location.Y;
                }
                // A synthetic left-button event at the start point moves the new control there
                // through new_obj_move01.
                e = new MouseEventArgs(MouseButtons.Left, 0, point1.X, point1.Y, 0);
                new_obj_move01(e);

                // Direct insertion finishes the drop at once through userControl51_MouseUp02 and
                // rearranges the graphics of the current child form.
                if (b_is_insert_directly)
                {
                    userControl51_MouseUp02();

                    ArrangeGraphics(MusicTalent.p_cur_child_form_seqn, true, "456");
                }
			}//if(p.p_is_in_cursor_mode)
			else 
			{
				// Out of cursor mode a call cancels: the pending label is taken off the panel and
				// cursor mode is restored.
				panel1.Controls.Remove(userControl5x);
				MusicTalent.p_is_in_cursor_mode=true;				
			}//else if(p.p_is_in_cursor_mode)	
		}//private void InsertRemark
        
        /// <summary>
        /// Works like InsertRemark, but for a picture control (UserControl6) with no neighbours. A
        /// null image leaves the control at its default size.
        /// </summary>
        private void InsertPicture(Image picture_info, string picture_type, bool b_is_insert_directly)
		{		
			if(MusicTalent.p_is_playing)return;

			Point point1 = new Point();

			MouseEventArgs e;

            ClearSelectedFlag();

            MusicTalent.p_type_of_control_cur_putting = "PICTURE";
			
			if(MusicTalent.p_is_in_cursor_mode)
			{				
				userControl6x=new MyControls.UserControl6();
    				
				userControl6x.Left_Ctl_Name="";
				userControl6x.Right_Ctl_Name = "";
				
				userControl6x.Name="userControl6x";				
				userControl6x.TabIndex=5;
                userControl6x.Picture_Type = picture_type;                
                userControl6x.Picture_Info=picture_info;
                if (picture_info != null)
                {
                    userControl6x.Width = picture_info.Width;
                    userControl6x.Height = picture_info.Height;
                }//if(picture_info!=null)
						
				panel1.Controls.Add(userControl6x);
				
				panel1.Controls[userControl6x.Name].MouseUp
					+= new MouseEventHandler(userControl61_MouseUp);
				panel1.Controls[userControl6x.Name].MouseDown
					+= new MouseEventHandler(userControl61_MouseDown);
				panel1.Controls[userControl6x.Name].MouseMove
					+= new MouseEventHandler(userControl61_MouseMove);

				panel1.Controls[userControl6x.Name].KeyDown
					+= new KeyEventHandler(userControl61_KeyDown);
				panel1.Controls[userControl6x.Name].KeyUp
					+= new KeyEventHandler(userControl61_KeyUp);

				panel1.Controls[userControl6x.Name].MouseEnter
					+= new EventHandler(userControl61_MouseEnter);
				panel1.Controls[userControl6x.Name].MouseLeave
					+= new EventHandler(userControl61_MouseLeave);
				
				MusicTalent.p_is_in_cursor_mode=false;	
				textBox1.Text = "PICTURE";

                userControl6x.Refresh();

                // The start point is textBox2's location offset by the picture's width and height.
                point1.X = textBox2.Location.X + userControl6x.Width;
                point1.Y = textBox2.Location.Y + userControl6x.Height;
                e = new MouseEventArgs(MouseButtons.Left, 0, point1.X, point1.Y, 0);
                new_obj_move01(e);

				// After a direct drop, the objects from the nearest control on the right onward
				// are pushed by the picture width plus one beat step, e.g. 120 + 30 = 150 pixels.
				// The picture itself is excluded so it stays where it was dropped.
				if(b_is_insert_directly)
				{
					userControl61_MouseUp02();

                    insertBlank(MusicTalent.p_right_nearest_ctl_name,
                                userControl6x.Width + MusicTalent.p_dlt_x_for_per_beat, userControl6x.Name);
				}//if(b_is_insert_directly)
			}//if(p.p_is_in_cursor_mode)
			else
			{
				panel1.Controls.Remove(userControl6x);
				MusicTalent.p_is_in_cursor_mode=true;				
			}//else if(p.p_is_in_cursor_mode)
		}//private void InsertPicture

        /// <summary>
        /// Pushes by the default step: forward uses the step as is, backward negates it. The push
        /// starts from the selected control, or from the nearest control to the right when none is
        /// selected.
        /// </summary>
        private void op_push_objects(bool b_is_forward)
        {
            int distance = MusicTalent.p_def_points_for_moving_to_right;
            if (!b_is_forward) distance *= -1;

            if (MusicTalent.p_cur_control_name == "")
            {
                insertBlank(MusicTalent.p_right_nearest_ctl_name, distance, "");
            }
            else
            {
                insertBlank(MusicTalent.p_cur_control_name, distance, "");
            }
        }//private void op_push_objects(boolb_is_forward)

        /// <summary>
        /// Moves the sound, instrument and section controls that GetSortedSoundControlNames returns
        /// for cur_ctl_name's track by cur_distance pixels, skipping exclude_ctl_name. Nothing
        /// happens during playback, for an empty name or for a zero distance.
        /// </summary>
        private void insertBlank(string cur_ctl_name, int cur_distance, string exclude_ctl_name)
        {
            int nEndIndex = -1, i;

            int nTrackNo;

            int nStart_x;

            string[] sorted_snd_ctl_names;

            string s, ctl_name;

            int len;

            bool b_huge_amount;

            if (MusicTalent.p_is_playing) return;

            if (cur_ctl_name == "") return;

            if (cur_distance == 0) return;

            // The track number is the first comma column of the Tag. Convert.ToInt16 throws if
            // that column is not numeric or is outside the short range.
            s = panel1.Controls[cur_ctl_name].Tag.ToString();
            nTrackNo = System.Convert.ToInt16(MusicTalent.GetColumn(s, 0, ","));

            // The start is the control's horizontal centre in scrolled content coordinates: Left
            // 100, Width 40 and scroll 300 give 100 + 20 + 300 = 420.
            nStart_x = panel1.Controls[cur_ctl_name].Left + panel1.Controls[cur_ctl_name].Width / 2 + panel1.HorizontalScroll.Value;

            sorted_snd_ctl_names = MusicTalent.GetSortedSoundControlNames("SOUND,INSTRUMENT,SECTION",
                                                                    nTrackNo.ToString(),
                                                                    nStart_x, 0, 
                                                                    false,false, false, MusicTalent.p_nCur_track_no);
            len = sorted_snd_ctl_names.Length;
            b_huge_amount = false;
            // More than 468 entries switch on a wait prompt and a progress bar; DoEvents lets the
            // prompt paint before the long loop starts.
            if (len > 468)
            {//对象数量极大时，需要多进度条。
                b_huge_amount = true;
            }//if(len>468)              
            s = "";
            if (b_huge_amount)
            {
                MusicTalent.MyBottomPrompt("请稍候...");
                Application.DoEvents();
            }//if (b_huge_amount)

            // Walk from the end to find the last non-null slot: nEndIndex becomes one past it,
            // so the move loops below skip the trailing nulls. The undo list is built here, before
            // any control moves, so it holds the positions from before the push.
            for (i = sorted_snd_ctl_names.Length - 1; i >= 0; i--)
            {
                if (sorted_snd_ctl_names[i] == null) continue;
                if (nEndIndex == -1) nEndIndex = i + 1;
                // Each entry holds the control name as its third "@" column.
                ctl_name = MusicTalent.GetColumn(sorted_snd_ctl_names[i], 2, "@");
                if (ctl_name == exclude_ctl_name) continue;
                s = s + ctl_name + MusicTalent.p_sReturn;                
            }//for(int i=sorted_snd_ctl_names.Length-1;i>=0;i--)
            SetUndoControls(s);

            // If the array is empty or every slot is null, nEndIndex stays -1, so both move loops
            // start at -2 and run zero times.
            if (b_huge_amount)
            {
                MusicTalent.frmMain.toolStripProgressBar1.Value = 0;
                MusicTalent.frmMain.toolStripProgressBar1.Maximum = len;

                for (i = nEndIndex - 1; i >= 0; i--)
                {
                    // The bar steps before the null check, so every slot counts. The loop starts
                    // at nEndIndex-1, which is below len, so Value never goes past Maximum.
                    MusicTalent.frmMain.toolStripProgressBar1.Value++;
                    if (sorted_snd_ctl_names[i] == null) continue;
                    ctl_name = MusicTalent.GetColumn(sorted_snd_ctl_names[i], 2, "@");
                    if (ctl_name == exclude_ctl_name) continue;
                    MyMovingForOneCtl(ctl_name, cur_distance, 0);
                }//for(i=nEndIndex-1;i>=0;i--)
                // The bar is reset when done. It can stop short of Maximum when trailing slots
                // were null, since those are never stepped.
                MusicTalent.frmMain.toolStripProgressBar1.Value = 0;                             
            }//if (b_huge_amount)
            else
            {
                for (i = nEndIndex - 1; i >= 0; i--)
                {
                    if (sorted_snd_ctl_names[i] == null) continue;
                    ctl_name = MusicTalent.GetColumn(sorted_snd_ctl_names[i], 2, "@");
                    if (ctl_name == exclude_ctl_name) continue;
                    MyMovingForOneCtl(ctl_name, cur_distance, 0);             
                }//for(i=nEndIndex-1;i>=0;i--)
            }//else if

            // The control the push started from is marked accessible only after all moves have
            // finished.
            panel1.Controls[cur_ctl_name].IsAccessible = true;

            MusicTalent.p_is_need_check_controls_top = true;
            // SetUndoChanges runs after every move, pairing with the SetUndoControls list taken
            // before them.
            SetUndoChanges();

            // Graphics are rearranged once after all moves, not once per moved control.
            ArrangeGraphics(MusicTalent.p_cur_child_form_seqn, false, "456");

            // Clears the bottom prompt, also when no wait prompt was shown.
            MusicTalent.MyBottomPrompt("");

        }//private void insertBlank(string cur_ctl_name, int cur_distance, string exclude_ctl_name)

        /// <summary>
        /// Asks for a text in a modal frmMyInputBox and returns def_txt if none came back. The
        /// answer is read from the shared MusicTalent.p_s, which is cleared first so a value left
        /// by earlier calls can't be returned. The box itself is opened with an empty default, not
        /// def_txt.
        /// </summary>
        private string getRemark(string prompt, string def_txt)
        {
            MusicTalent.p_s = "";
            frmMyInputBox f = new frmMyInputBox(prompt, "");
            f.ShowDialog();
            f.Dispose();
            if (MusicTalent.p_s == "") MusicTalent.p_s = def_txt;

            return MusicTalent.p_s;
        }//private string getRemark(string prompt, string def_txt)
	}//public class frmMusicTemplate : Form
}//namespace MusicTalent
