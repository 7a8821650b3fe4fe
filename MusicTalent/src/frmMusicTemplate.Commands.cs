/*
 * Runs on every timer tick and treats textBox1 as a command mailbox. Other code writes a command
 * word into the box, often with ':' and an argument, and timer1_Tick runs the first branch that
 * matches, usually clearing the box first. The commands cover selection, copying, cutting and
 * pasting of score controls, undo from a ring buffer of object snapshots, export to Word and MIDI,
 * and MIDI playback. Placed controls stay in step with the per-track lists in p_ListBoxS, whose
 * entries read "Tag@Name" and are filed by the track in the tag's first field. Playback lasts
 * across many ticks: once p_is_playing is set, any text that matches no earlier branch reaches the
 * last branch, which highlights the note due at the elapsed time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
namespace MusicTalent
{
    public partial class frmMusicTemplate : System.Windows.Forms.Form
    {
        #region Event: timer1 - Tick Event


        /// <summary>
        /// Timer handler that polls textBox1. It reads the trimmed text once into cbText, so a
        /// branch that clears or rewrites the box does not change which branch runs on this tick. A
        /// command that is not cleared stays in the box and is seen again on the next tick. That is
        /// how playback keeps running, and it is why nearly every branch empties the box before
        /// doing its work.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // While a file is opening, the tick does nothing. While saving, it returns before the
            // box is read, so a command written meanwhile is not lost and waits for a later tick.
            if (MusicTalent.p_is_opening) { }
            else
            {
                if (MusicTalent.p_is_saving) { return; }
                // A pending object-info refresh runs before the command check, and only once,
                // because the flag is cleared before SetObjectInfo is called. It happens even when
                // the box is empty.
                if (MusicTalent.p_is_need_set_object_info) { MusicTalent.p_is_need_set_object_info = false; SetObjectInfo(false); }
                // These temporaries are shared by every branch, and one branch often reuses the
                // same variable for different values. Read each variable from its last assignment
                // in the branch rather than from its name.
                string s, d;
                string b, t, s2, sPrompt, mms, fullfname, sTemp1;
                string[] sTempS;
                int iTemp1, iTemp2, iTemp3, iTemp4, iTemp5, iTemp6, iTemp7, iTemp8, iTemp9, iTemp10;
                int x, y, newx, newy, iterm, enditerm;
                bool boolTemp1, boolTemp2;
                double RunningMS, beatMS, itemtick, itemtick1;
                DataGridView dgv;
                string cbText = textBox1.Text.Trim();
                // An empty box means no command and no playback step on this tick. The playing
                // branch is reached only while some text is present, such as the CMD_PLAY left by
                // CMD_CONVERT_MIDI.
                if (cbText == "") { return; }
                // Branches match with IndexOf, so a command is found anywhere in the text and the
                // first matching branch wins. A name that contains a shorter one must stay above
                // it, as CMD_COPY_AS_PICTURE sits above CMD_COPY. The Word and MIDI export
                // commands further down compare the whole text with ==, so they match only
                // exactly.
                if (cbText.IndexOf("CMD_SHOW_PROMPT_LINE") >= 0)
                {
                    textBox1.Text = "";
                    ShowPromptLine(0, true);
                }
                else if (cbText.IndexOf("CMD_OCR_PASTE") >= 0)
                {
                    textBox1.Text = "";
                    this.从OCR文本串粘贴ToolStripMenuItem_Click(this, null);
                }
                else if (cbText.IndexOf("CMD_SET_INSTRUMENT_ALL_INFO") >= 0)
                {
                    textBox1.Text = "";
                    // The argument is field 1 of the ':'-split text. SetInstrumentAllInfo is
                    // called only when that field is not empty.
                    s = MusicTalent.GetColumn(cbText, 1, ":"); if (s != "") { SetInstrumentAllInfo(s); }
                }
                else if (cbText.IndexOf("CMD_INSERT_SOUND") >= 0)
                {
                    textBox1.Text = "";
                    // The argument has the form "key(level)". With no argument, the branch falls
                    // back to button1_Click instead of inserting a sound.
                    s = MusicTalent.GetColumn(cbText, 1, ":");
                    if (s != "")
                    {
                        // d becomes the text between '(' and ')'. Its position in "CBA0123",
                        // shifted down by 3, gives a level from -3 to 3. For example, "B" is at
                        // index 1, so iTemp1 is -2. A letter that is not in the string gives -1 -
                        // 3 = -4 and fails the range check that follows.
                        d = MusicTalent.GetColumn(s, 1, "("); d = MusicTalent.GetColumn(d, 0, ")");
                        iTemp1 = "CBA0123".IndexOf(d); iTemp1 -= 3;

                        // A known level picks toolbar image 11 - level; for "B" that is 11 - (-2)
                        // = 13. The same letter is stored in p_cur_sound_level8. An unknown level
                        // leaves both unchanged, but SetObjectInfo still runs with type
                        // SOUND_LEVEL8.
                        if (iTemp1 >= -3 && iTemp1 <= 3) { MusicTalent.frmMain.toolStripDropDownButton1.ImageIndex = 11 - iTemp1;

                                MusicTalent.p_cur_sound_level8 = "CBA0123".Substring(iTemp1 + 3, 1);
                        }
                        MusicTalent.p_need_set_sound_info_type = "SOUND_LEVEL8";
                        SetObjectInfo(false);


                        // The key is the part before '('. A key of "?" sets only the level and
                        // sends no key to op_key_in. For example, "5(B)" sets level B and then
                        // keys "5".
                        d = MusicTalent.GetColumn(s, 0, "(");
                        if (d != "?") { op_key_in(d); }
                    }
                    else { button1_Click(this, null); }
                }
                #region Arrange
                else if (cbText.IndexOf("CMD_ARRANGE") >= 0 && MusicTalent.p_is_playing == false)
                {
                    // Undo history is reset before arranging. Arrange is skipped while playing,
                    // and the text is then not cleared here: it falls through to the playback
                    // branch, which empties the box when the last note is reached, so the arrange
                    // request is dropped.
                    MusicTalent.MyUndoInit();
                    textBox1.Text = ""; s = MusicTalent.GetColumn(cbText, 0, ":");
                    // The argument after ':' goes through Convert.ToInt16, so it must be an
                    // integer that fits in a 16-bit short.
                    b = MusicTalent.GetColumn(cbText, 1, ":"); iTemp1 = Convert.ToInt16(b);
                    // A command name containing "_N" (the part before ':') first shows a wait
                    // prompt and runs InitMargin, then passes true to CMD_Arrange. Any other name
                    // passes false. The third argument is 1 either way.
                    if (s.IndexOf("_N") >= 0) { MusicTalent.MyBottomPrompt("请稍候...初始化"); InitMargin(); CMD_Arrange(iTemp1, true, 1); } else { CMD_Arrange(iTemp1, false, 1); }
                    MusicTalent.p_has_been_edited = true;
                }
                #endregion
                #region SelectAll
                else if (cbText.IndexOf("CMD_SELECT_ALL") >= 0)
                {
                    // s1 collects the track numbers to select, as three-digit codes between
                    // commas. It stays empty unless type 7 is requested, and then no control can
                    // match by track.
                    string s1 = "";
                    textBox1.Text = "";
                    // The argument's first character is the control type to select, where 0
                    // selects every type. The optional second character, upper-cased, filters
                    // section controls.
                    t = MusicTalent.GetColumn(cbText, 1, ":").ToUpper(); iTemp1 = MusicTalent.MyConvertToInt32(t.Substring(0, 1));
                    s = "";
                    if (t.Length > 1) { s = t.Substring(1, 1); }

                    // Type 7 asks for tracks instead of a type. Input such as "3-5" adds
                    // ",003,004,005," to s1, and a single number adds one padded code. A lone 0 or
                    // a non-number is not added, because only values above 0 are kept.
                    if (iTemp1 == 7)
                    {
                        sPrompt = "输入音轨号码,多个时以逗号隔开,连续范围以-隔开:" + MusicTalent.p_sReturn;
                        frmMyInputBox frmx = new frmMyInputBox(sPrompt, "0"); frmx.ShowDialog();
                        t = MusicTalent.p_s.ToUpper();
                        iTemp4 = MusicTalent.CountOfString(t, ",");
                        s1 = ",";
                        for (iTemp3 = 0; iTemp3 < iTemp4; iTemp3++)
                        {
                            b = MusicTalent.GetColumn(t, iTemp3, ",");
                            // A range entry reuses s for its upper bound, so s no longer holds the
                            // second character of the argument once a range has been read.
                            if (b.IndexOf("-") >= 0)
                            {
                                s = MusicTalent.GetColumn(b, 1, "-"); b = MusicTalent.GetColumn(b, 0, "-");
                                iTemp5 = MusicTalent.MyConvertToInt32(b); iTemp2 = MusicTalent.MyConvertToInt32(s);
                                // The range runs from the lower to the upper number inclusive. If
                                // the lower number is larger, nothing is added.
                                for (iTemp6 = iTemp5; iTemp6 <= iTemp2; iTemp6++)
                                {
                                    s1 = s1 + iTemp6.ToString().PadLeft(3, '0') + ",";
                                }
                            }
                            else { iTemp6 = MusicTalent.MyConvertToInt32(b); if (iTemp6 > 0) { s1 = s1 + iTemp6.ToString().PadLeft(3, '0') + ","; } }
                        }
                    }
                    // Every control on panel1 is tested. A control is selected if its type
                    // matches, if type 0 was asked for, or if its track code appears in s1.
                    foreach (Control ctl in this.panel1.Controls)
                    {
                        boolTemp1 = true; boolTemp2 = false;
                        b = "";
                        // The track is field 0 of the control's Tag. A control without a Tag
                        // throws inside the try and is treated as track 0.
                        try { b = ctl.Tag.ToString(); b = MusicTalent.GetColumn(b, 0, ","); }
                        catch { }
                        iTemp6 = MusicTalent.MyConvertToInt32(b);
                        // The track number is padded to three digits, so track 4 is looked for as
                        // "004" inside a list such as ",003,004,".
                        if (s1.IndexOf(iTemp6.ToString().PadLeft(3, '0')) >= 0) { boolTemp2 = true; }
                        d = ctl.Name;
                        // Selection sets DisplayBox to 1 on the typed control and appends the
                        // control's name to p_selected_ctl_names. A type handled by none of the
                        // casts below is left unselected.
                        if (MusicTalent.GetTypeOfControl(d) == iTemp1 || iTemp1 == 0 || boolTemp2)
                        {
                            if (MusicTalent.GetTypeOfControl(d) == MusicTalent.p_const_type_sound)
                            {
                                MyControls.UserControl1 UserControl11x = (MyControls.UserControl1)ctl;
                                UserControl11x.DisplayBox = 1;
                            }
                            else if (MusicTalent.GetTypeOfControl(d) == MusicTalent.p_const_type_instrument)
                            {
                                MyControls.UserControl2 UserControl21x = (MyControls.UserControl2)ctl;
                                UserControl21x.DisplayBox = 1;
                            }
                            else if (MusicTalent.GetTypeOfControl(d) == MusicTalent.p_const_type_section)
                            {
                                MyControls.UserControl3 UserControl31x = (MyControls.UserControl3)ctl;
                                // With a filter character, a section is kept only if its
                                // sSectionName contains the marker for that letter: "A" tests
                                // "DECOR=A50" and "B" tests "DECOR=A51". Any other letter rejects
                                // every section, while controls of other types are not filtered.
                                if (s != "") { boolTemp1 = false; if (s == "A") { if (UserControl31x.sSectionName.IndexOf("DECOR=A50") >= 0) { boolTemp1 = true; } } else if (s == "B") { if (UserControl31x.sSectionName.IndexOf("DECOR=A51") >= 0) { boolTemp1 = true; } } }
                                if (boolTemp1) { UserControl31x.DisplayBox = 1; }
                            }
                            else if (MusicTalent.GetTypeOfControl(d) == MusicTalent.p_const_type_graphic)
                            {
                                MyControls.UserControl4 UserControl41x = (MyControls.UserControl4)ctl;
                                UserControl41x.DisplayBox = 1;
                            }
                            else if (MusicTalent.GetTypeOfControl(d) == MusicTalent.p_const_type_remark)
                            {
                                MyControls.UserControl5 UserControl51x = (MyControls.UserControl5)ctl;
                                UserControl51x.DisplayBox = 1;
                            }
                            else if (MusicTalent.GetTypeOfControl(d) == 6)
                            {
                                MyControls.UserControl6 UserControl61x = (MyControls.UserControl6)ctl;
                                UserControl61x.DisplayBox = 1;
                            }
                            else { boolTemp1 = false; }

                            // Names are appended, one per line, after whatever
                            // p_selected_ctl_names already holds; the list is not reset first. A
                            // control that does not pass the filter is not added.
                            if (boolTemp1) { MusicTalent.p_selected_ctl_names = MusicTalent.p_selected_ctl_names + ctl.Name + MusicTalent.p_sReturn; }
                        }
                    }
                }
                #endregion
                else if (cbText.IndexOf("CMD_PUSH_FORWARD") >= 0)
                {
                    textBox1.Text = "";
                    toolStripMenuItem10_Click(this, null);
                }
                #region CMD_PASTE
                else if (cbText.IndexOf("CMD_PASTE") >= 0)
                {
                    // Paste recreates the stored clipboard objects at the mouse cursor. An
                    // exception, such as a track index outside p_track_pos_y, is shown in a
                    // message box. Controls already added by the loop stay on the panel, and the
                    // undo record is not written.
                    try
                    {
                        // The command text is kept in p_last_op_cmd before the box is cleared.
                        MusicTalent.p_last_op_cmd = cbText;
                        textBox1.Text = "";
                        iTemp7 = 0; iTemp8 = 0; iTemp9 = 0;
                        boolTemp2 = false;
                        // The cursor position is turned into panel content coordinates: screen to
                        // form client, minus the panel's offset, plus the scroll values. Stored
                        // object positions use the same content coordinates, which is why each new
                        // control's Left and Top subtract the scroll again.
                        Point p = this.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y));
                        x = p.X - panel1.Left; x += panel1.HorizontalScroll.Value;
                        y = p.Y - panel1.Top; y += panel1.VerticalScroll.Value;
                        string smms_list = "", ctl_names = "", s0 = "", s1 = "";
                        // One pass per clipboard object. The first object fixes the horizontal
                        // offset and the track shift, and the later objects keep their layout
                        // relative to it.
                        for (iTemp3 = 0; iTemp3 < MusicTalent.p_ClipBoard_objs_count; iTemp3++)
                        {
                            // A new timestamp is drawn until it differs from every one already
                            // used in this paste. This keeps the new names distinct even when
                            // several objects are created within one clock step. Uniqueness is
                            // checked only against this paste's own list.
                            mms = ""; do { mms = MusicTalent.GetYYMMDD_HHMMSSMS(); } while (smms_list.IndexOf(mms + ",") >= 0); smms_list += mms + ",";
                            mms = "_" + mms;
                            // s is this object's name, taken line by line from
                            // p_ClipBoard_objs_name. Its type decides which control class is
                            // built.
                            s = MusicTalent.GetColumn(MusicTalent.p_ClipBoard_objs_name, iTemp3, MusicTalent.p_sReturn);
                            MyObject obj = MusicTalent.p_ClipBoard_objs_old[iTemp3];
                            // DisplayBox is cleared on the stored clipboard object itself, so
                            // pasted controls, and those from later pastes, come in unselected.
                            obj.P_DisplayBox = 0;
                            // iTemp6 is the object's original track, from field 0 of its tag, and
                            // iTemp2 is its original top.
                            t = obj.P_Tag; iTemp6 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(t, 0, ",")); iTemp2 = obj.P_Top;
                            // The offsets are taken from the first object only. For example, with
                            // the cursor at x = 500 and the first object's P_Left = 120, every
                            // object moves 380 to the right.
                            if (iTemp3 == 0) { iTemp7 = x - obj.P_Left; iTemp8 = y - obj.P_Top; }
                            // newy set here is only a starting value. Each type branch recomputes
                            // it from the track shift.
                            s0 = ""; s1 = ""; boolTemp2 = false; newx = obj.P_Left + iTemp7; newy = obj.P_Top + iTemp8;
                            if (MusicTalent.GetTypeOfControl(s) == MusicTalent.p_const_type_sound)
                            {
                                // Each branch builds its control, works out the track shift on the
                                // first object, and then places and files the copy.
                                userControl1x = new MyControls.UserControl1();
                                if (iTemp3 == 0)
                                {
                                    // On the first object, iTemp8 is reused as a vertical probe
                                    // offset for the type: the symbol top for sounds, half the
                                    // height for instruments, a quarter for sections, and 0 for
                                    // graphics and remarks. The cursor's y, minus that offset and
                                    // 4, is then looked up to find the target track.
                                    iTemp8 = userControl1x.Sound_symbol_top;
                                    // iTemp9 is the target track minus the first object's track,
                                    // and the same shift is applied to every object. For example,
                                    // if the first object sat on track 2 and the cursor points
                                    // into track 5, iTemp9 is 3.
                                    boolTemp1 = false; b = MyGetPosYInfoAfterMultiPage(y - panel1.VerticalScroll.Value, (-(iTemp8 + 4)), boolTemp1); iTemp1 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(b, 1, ",")); iTemp9 = iTemp1 - iTemp6;
                                }
                                // Each object moves by the distance between its shifted track and
                                // its own track. With iTemp9 = 3, an object on track 3 with top
                                // 400 moves to 400 + p_track_pos_y[6] - p_track_pos_y[3].
                                newy = iTemp2 + MusicTalent.p_track_pos_y[iTemp6 + iTemp9] - MusicTalent.p_track_pos_y[iTemp6];
                                userControl1x.Left = newx - panel1.HorizontalScroll.Value; userControl1x.Top = newy - panel1.VerticalScroll.Value;
                                // The new name keeps the type prefix before the first '_' of the
                                // old name and adds the new timestamp suffix.
                                userControl1x.Name = MusicTalent.GetColumn(obj.P_Name, 0, "_") + mms;
                                s0 = userControl1x.Name;
                                boolTemp1 = false;
                                // The track is read again from the final y. Only a track number
                                // above 0 lets the control be tagged, added and filed; otherwise
                                // the new control is never added to the panel.
                                b = MyGetPosYInfoAfterMultiPage(newy - panel1.VerticalScroll.Value, 0, boolTemp1); iTemp1 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(b, 1, ","));
                                if (iTemp1 > 0)
                                {
                                    // The tag is built as a two-digit track, then x, y and width
                                    // each formatted by GetFixedNumeric to p_xy_fixed_len, then
                                    // field 4 of the old tag. Track 3 becomes "03". The other code
                                    // here splits tags on ',' with the track in field 0.
                                    s = Convert.ToString(iTemp1); s = s.PadLeft(2, '0'); s1 = s + "," + MusicTalent.GetFixedNumeric(newx, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(newy, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(obj.P_Width, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetColumn(t, 4, ",");

                                    userControl1x.Tag = s1;
                                    userControl1x.MusicSymbol = obj.D_MusicSymbol; userControl1x.Width = obj.P_Width; userControl1x.Height = obj.P_Height;
                                    userControl1x.Sound_level = obj.D_Sound_level; userControl1x.MusicSymbol = obj.D_MusicSymbol; userControl1x.DevidedBy = obj.D_DevidedBy; userControl1x.DevidedByBak = obj.D_DevidedByBak; userControl1x.AttachingPoint = obj.D_AttachingPoint; userControl1x.Half_Up_Down = obj.D_Half_Up_Down; userControl1x.LabelFont = obj.D_LabelFont; userControl1x.LeftDecoratedSound_Symbol = obj.D_LeftDecoratedSound_Symbol; userControl1x.LeftDecoratedSound_Level = obj.D_LeftDecoratedSound_Level; userControl1x.LeftDecoratedSound_DevidedBy = obj.D_LeftDecoratedSound_DevidedBy; userControl1x.LeftDecoratedSound_remark = obj.D_LeftDecoratedSound_remark; userControl1x.RightDecoratedSound_Symbol = obj.D_RightDecoratedSound_Symbol; userControl1x.RightDecoratedSound_Level = obj.D_RightDecoratedSound_Level; userControl1x.RightDecoratedSound_DevidedBy = obj.D_RightDecoratedSound_DevidedBy; userControl1x.RightDecoratedSound_remark = obj.D_RightDecoratedSound_remark; userControl1x.Top_Sound_Remark1 = obj.D_Top_Sound_Remark1; userControl1x.Top_Sound_Remark2 = obj.D_Top_Sound_Remark2; userControl1x.LeftDecoratedType = obj.D_LeftDecoratedType; userControl1x.LeftSound_Volume = obj.D_LeftSound_Volume; userControl1x.LeftHalf_Up_Down = obj.D_LeftHalf_Up_Down; userControl1x.RightDecoratedType = obj.D_RightDecoratedType; userControl1x.RightSound_Volume = obj.D_RightSound_Volume; userControl1x.RightHalf_Up_Down = obj.D_RightHalf_Up_Down; userControl1x.Word1 = obj.D_Word1; userControl1x.Word2 = obj.D_Word2; userControl1x.Word3 = obj.D_Word3; userControl1x.Word4 = obj.D_Word4; userControl1x.Word5 = obj.D_Word5; userControl1x.Word6 = obj.D_Word6; userControl1x.HideWords = obj.D_HideWords; userControl1x.LeftArcHeight = obj.D_LeftArcHeight; userControl1x.RightArcHeight = obj.D_RightArcHeight; userControl1x.Sound_symbol_top = obj.D_Sound_symbol_top; userControl1x.LabelFont = obj.D_LabelFont; userControl1x.ForeColor_Symbol = obj.D_ForeColor_Symbol; userControl1x.ForeColor_UnderScore = obj.D_ForeColor_UnderScore; userControl1x.ForeColor_LeftDecorate = obj.D_ForeColor_LeftDecorate; userControl1x.ForeColor_RightDecorate = obj.D_ForeColor_RightDecorate; userControl1x.ForeColor_Word = obj.D_ForeColor_Word;

                                    userControl1x.DisplayBox = obj.P_DisplayBox;
                                    // The control is added to the panel before its handlers are
                                    // attached. Each handler is attached by looking the control up
                                    // by name, which returns the control just added.
                                    this.panel1.Controls.Add(userControl1x);
                                    (this.panel1.Controls[userControl1x.Name] as MyControls.UserControl1).MouseUp += new System.Windows.Forms.MouseEventHandler(this.userControl11_MouseUp);
                                    (this.panel1.Controls[userControl1x.Name] as MyControls.UserControl1).MouseDown += new System.Windows.Forms.MouseEventHandler(this.userControl11_MouseDown);
                                    (this.panel1.Controls[userControl1x.Name] as MyControls.UserControl1).MouseMove += new System.Windows.Forms.MouseEventHandler(this.userControl11_MouseMove);
                                    (this.panel1.Controls[userControl1x.Name] as MyControls.UserControl1).MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.userControl11_MouseDoubleClick);
                                    (this.panel1.Controls[userControl1x.Name] as MyControls.UserControl1).KeyUp += new System.Windows.Forms.KeyEventHandler(this.userControl11_KeyUp);
                                    (this.panel1.Controls[userControl1x.Name] as MyControls.UserControl1).KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl11_KeyDown);
                                    (this.panel1.Controls[userControl1x.Name] as MyControls.UserControl1).MouseEnter += new System.EventHandler(this.userControl11_MouseEnter);
                                    (this.panel1.Controls[userControl1x.Name] as MyControls.UserControl1).MouseLeave += new System.EventHandler(this.userControl11_MouseLeave);
                                    // This marks the object as placed, so its list entry and undo
                                    // name are recorded after the branch.
                                    boolTemp2 = true;
                                }
                            }
                            else if (MusicTalent.GetTypeOfControl(s) == MusicTalent.p_const_type_instrument)
                            {
                                userControl2x = new MyControls.UserControl2();
                                if (iTemp3 == 0)
                                {
                                    // Instrument controls probe the cursor at half their height;
                                    // the rest follows the same steps as sounds.
                                    iTemp8 = userControl2x.Height / 2;
                                    boolTemp1 = false; b = MyGetPosYInfoAfterMultiPage(y - panel1.VerticalScroll.Value, (-(iTemp8 + 4)), boolTemp1); iTemp1 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(b, 1, ",")); iTemp9 = iTemp1 - iTemp6;
                                }
                                newy = iTemp2 + MusicTalent.p_track_pos_y[iTemp6 + iTemp9] - MusicTalent.p_track_pos_y[iTemp6];
                                userControl2x.Left = newx - panel1.HorizontalScroll.Value; userControl2x.Top = newy - panel1.VerticalScroll.Value;
                                userControl2x.Name = MusicTalent.GetColumn(obj.P_Name, 0, "_") + mms;
                                s0 = userControl2x.Name;
                                boolTemp1 = false;
                                b = MyGetPosYInfoAfterMultiPage(newy - panel1.VerticalScroll.Value, 0, boolTemp1); iTemp1 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(b, 1, ","));
                                if (iTemp1 > 0)
                                {
                                    s = Convert.ToString(iTemp1); s = s.PadLeft(2, '0'); s1 = s + "," + MusicTalent.GetFixedNumeric(newx, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(newy, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(obj.P_Width, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetColumn(t, 4, ","); userControl2x.Tag = s1;
                                    userControl2x.InstrumentNo = obj.I_InstrumentNo;
                                    userControl2x.BaseTone = obj.I_BaseTone; userControl2x.BigBaseTone = obj.I_BigBaseTone;
                                    userControl2x.BeatStruct = obj.I_BeatStruct;
                                    userControl2x.BeatsPerMinute = obj.I_BeatsPerMinute;
                                    userControl2x.ForeColor_Word = obj.I_ForeColor_Word;
                                    userControl2x.DisplayBox = obj.P_DisplayBox;
                                    this.panel1.Controls.Add(userControl2x);
                                    (this.panel1.Controls[userControl2x.Name] as MyControls.UserControl2).MouseUp += new System.Windows.Forms.MouseEventHandler(this.userControl21_MouseUp);
                                    (this.panel1.Controls[userControl2x.Name] as MyControls.UserControl2).MouseDown += new System.Windows.Forms.MouseEventHandler(this.userControl21_MouseDown);
                                    (this.panel1.Controls[userControl2x.Name] as MyControls.UserControl2).MouseMove += new System.Windows.Forms.MouseEventHandler(this.userControl21_MouseMove);
                                    (this.panel1.Controls[userControl2x.Name] as MyControls.UserControl2).KeyUp += new System.Windows.Forms.KeyEventHandler(this.userControl21_KeyUp);
                                    (this.panel1.Controls[userControl2x.Name] as MyControls.UserControl2).MouseEnter += new System.EventHandler(this.userControl21_MouseEnter);
                                    (this.panel1.Controls[userControl2x.Name] as MyControls.UserControl2).MouseLeave += new System.EventHandler(this.userControl21_MouseLeave);
                                    (this.panel1.Controls[userControl2x.Name] as MyControls.UserControl2).MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.userControl21_MouseDoubleClick);
                                    boolTemp2 = true;
                                }
                            }
                            else if (MusicTalent.GetTypeOfControl(s) == MusicTalent.p_const_type_section)
                            {
                                userControl3x = new MyControls.UserControl3();
                                if (iTemp3 == 0)
                                {
                                    // Section controls probe at a quarter of their height. Their
                                    // section properties are set before the track check, and
                                    // DisplayBox is not copied for them.
                                    iTemp8 = userControl3x.Height / 4;
                                    boolTemp1 = false; b = MyGetPosYInfoAfterMultiPage(y - panel1.VerticalScroll.Value, (-(iTemp8 + 4)), boolTemp1); iTemp1 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(b, 1, ",")); iTemp9 = iTemp1 - iTemp6;
                                }
                                newy = iTemp2 + MusicTalent.p_track_pos_y[iTemp6 + iTemp9] - MusicTalent.p_track_pos_y[iTemp6];
                                userControl3x.Left = newx - panel1.HorizontalScroll.Value; userControl3x.Top = newy - panel1.VerticalScroll.Value;

                                userControl3x.Name = MusicTalent.GetColumn(obj.P_Name, 0, "_") + mms;
                                userControl3x.SectionName = obj.S_SectionName; userControl3x.RepeatTimes = obj.S_RepeatTimes; userControl3x.Width = obj.P_Width; userControl3x.MyWidth = obj.S_MyWidth; userControl3x.LineColor = obj.S_LineColor;
                                s0 = userControl3x.Name;
                                boolTemp1 = false;
                                b = MyGetPosYInfoAfterMultiPage(newy - panel1.VerticalScroll.Value, 0, boolTemp1); iTemp1 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(b, 1, ","));
                                if (iTemp1 > 0)
                                {
                                    s = Convert.ToString(iTemp1); s = s.PadLeft(2, '0'); s1 = s + "," + MusicTalent.GetFixedNumeric(newx, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(newy, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(obj.P_Width, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetColumn(t, 4, ","); userControl3x.Tag = s1;

                                    this.panel1.Controls.Add(userControl3x);
                                    (this.panel1.Controls[userControl3x.Name] as MyControls.UserControl3).MouseUp += new System.Windows.Forms.MouseEventHandler(this.userControl31_MouseUp);
                                    (this.panel1.Controls[userControl3x.Name] as MyControls.UserControl3).MouseDown += new System.Windows.Forms.MouseEventHandler(this.userControl31_MouseDown);
                                    (this.panel1.Controls[userControl3x.Name] as MyControls.UserControl3).MouseMove += new System.Windows.Forms.MouseEventHandler(this.userControl31_MouseMove);
                                    (this.panel1.Controls[userControl3x.Name] as MyControls.UserControl3).MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.userControl31_MouseDoubleClick);
                                    (this.panel1.Controls[userControl3x.Name] as MyControls.UserControl3).KeyUp += new System.Windows.Forms.KeyEventHandler(this.userControl31_KeyUp);
                                    (this.panel1.Controls[userControl3x.Name] as MyControls.UserControl3).KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl31_KeyDown);
                                    (this.panel1.Controls[userControl3x.Name] as MyControls.UserControl3).MouseEnter += new System.EventHandler(this.userControl31_MouseEnter);
                                    (this.panel1.Controls[userControl3x.Name] as MyControls.UserControl3).MouseLeave += new System.EventHandler(this.userControl31_MouseLeave);
                                    boolTemp2 = true;
                                }
                            }
                            else if (MusicTalent.GetTypeOfControl(s) == MusicTalent.p_const_type_graphic)
                            {
                                userControl4x = new MyControls.UserControl4();
                                if (iTemp3 == 0)
                                {
                                    // A graphic probes at the cursor itself, giving an offset of
                                    // -4. Its links to neighbouring controls are blanked, and its
                                    // vertical distance is reset to 0 instead of being copied.
                                    iTemp8 = 0;
                                    boolTemp1 = false; b = MyGetPosYInfoAfterMultiPage(y - panel1.VerticalScroll.Value, (-(iTemp8 + 4)), boolTemp1); iTemp1 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(b, 1, ",")); iTemp9 = iTemp1 - iTemp6;
                                }
                                newy = iTemp2 + MusicTalent.p_track_pos_y[iTemp6 + iTemp9] - MusicTalent.p_track_pos_y[iTemp6];
                                userControl4x.Left = newx - panel1.HorizontalScroll.Value; userControl4x.Top = newy - panel1.VerticalScroll.Value;
                                userControl4x.Name = MusicTalent.GetColumn(obj.P_Name, 0, "_") + mms;
                                s0 = userControl4x.Name;
                                boolTemp1 = false;
                                b = MyGetPosYInfoAfterMultiPage(newy - panel1.VerticalScroll.Value, 0, boolTemp1); iTemp1 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(b, 1, ","));
                                if (iTemp1 > 0)
                                {
                                    s = Convert.ToString(iTemp1); s = s.PadLeft(2, '0'); s1 = s + "," + MusicTalent.GetFixedNumeric(newx, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(newy, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(obj.P_Width, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetColumn(t, 4, ","); userControl4x.Tag = s1;
                                    userControl4x.Graphic_Name = obj.G_Graphic_Name;
                                    userControl4x.Left_Ctl_Name = "";
                                    userControl4x.Right_Ctl_Name = "";
                                    userControl4x.Width = obj.P_Width; userControl4x.Height = obj.P_Height; userControl4x.VerticalDistanceFromLeftCtl = 0;
                                    userControl4x.ForeColor_Word = obj.G_ForeColor_Word;
                                    userControl4x.DisplayBox = obj.P_DisplayBox;
                                    this.panel1.Controls.Add(userControl4x);
                                    (this.panel1.Controls[userControl4x.Name] as MyControls.UserControl4).MouseUp += new System.Windows.Forms.MouseEventHandler(this.userControl41_MouseUp);
                                    (this.panel1.Controls[userControl4x.Name] as MyControls.UserControl4).MouseDown += new System.Windows.Forms.MouseEventHandler(this.userControl41_MouseDown);
                                    (this.panel1.Controls[userControl4x.Name] as MyControls.UserControl4).MouseMove += new System.Windows.Forms.MouseEventHandler(this.userControl41_MouseMove);
                                    (this.panel1.Controls[userControl4x.Name] as MyControls.UserControl4).KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl41_KeyDown);
                                    (this.panel1.Controls[userControl4x.Name] as MyControls.UserControl4).KeyUp += new System.Windows.Forms.KeyEventHandler(this.userControl41_KeyUp);
                                    (this.panel1.Controls[userControl4x.Name] as MyControls.UserControl4).MouseEnter += new System.EventHandler(this.userControl41_MouseEnter);
                                    (this.panel1.Controls[userControl4x.Name] as MyControls.UserControl4).MouseLeave += new System.EventHandler(this.userControl41_MouseLeave);
                                    boolTemp2 = true;
                                }
                            }
                            else if (MusicTalent.GetTypeOfControl(s) == MusicTalent.p_const_type_remark)
                            {
                                userControl5x = new MyControls.UserControl5();
                                if (iTemp3 == 0)
                                {
                                    iTemp8 = 0;
                                    boolTemp1 = false; b = MyGetPosYInfoAfterMultiPage(y - panel1.VerticalScroll.Value, (-(iTemp8 + 4)), boolTemp1); iTemp1 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(b, 1, ",")); iTemp9 = iTemp1 - iTemp6;
                                }
                                newy = iTemp2 + MusicTalent.p_track_pos_y[iTemp6 + iTemp9] - MusicTalent.p_track_pos_y[iTemp6];
                                // A remark is raised by half the height of its target track band,
                                // measured from the previous track's position, or from 0 for track
                                // 0. For example, positions 100 and 160 for the two tracks give
                                // 30.
                                iTemp1 = iTemp6 + iTemp9;
                                iTemp10 = iTemp1 > 0 ? MusicTalent.p_track_pos_y[iTemp1 - 1] : 0;
                                iTemp8 = (MusicTalent.p_track_pos_y[iTemp1] - iTemp10) / 2;
                                newy -= iTemp8;
                                userControl5x.Left = newx - panel1.HorizontalScroll.Value; userControl5x.Top = newy - panel1.VerticalScroll.Value;
                                userControl5x.Name = MusicTalent.GetColumn(obj.P_Name, 0, "_") + mms;
                                s0 = userControl5x.Name;
                                boolTemp1 = false;
                                b = MyGetPosYInfoAfterMultiPage(newy - panel1.VerticalScroll.Value, 0, boolTemp1); iTemp1 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(b, 1, ","));
                                if (iTemp1 > 0)
                                {
                                    s = Convert.ToString(iTemp1); s = s.PadLeft(2, '0'); s1 = s + "," + MusicTalent.GetFixedNumeric(newx, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(newy, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(obj.P_Width, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetColumn(t, 4, ","); userControl5x.Tag = s1;
                                    userControl5x.LabelType = obj.L_LabelType;
                                    userControl5x.Width = obj.P_Width; userControl5x.Height = obj.P_Height;
                                    userControl5x.LabelFont = obj.L_LabelFont; userControl5x.LabelText = obj.L_LabelText; userControl5x.DisplayBox = obj.P_DisplayBox;
                                    this.panel1.Controls.Add(userControl5x);
                                    (this.panel1.Controls[userControl5x.Name] as MyControls.UserControl5).MouseUp += new System.Windows.Forms.MouseEventHandler(this.userControl51_MouseUp);
                                    (this.panel1.Controls[userControl5x.Name] as MyControls.UserControl5).MouseDown += new System.Windows.Forms.MouseEventHandler(this.userControl51_MouseDown);
                                    (this.panel1.Controls[userControl5x.Name] as MyControls.UserControl5).MouseMove += new System.Windows.Forms.MouseEventHandler(this.userControl51_MouseMove);
                                    (this.panel1.Controls[userControl5x.Name] as MyControls.UserControl5).MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.userControl51_MouseDoubleClick);
                                    (this.panel1.Controls[userControl5x.Name] as MyControls.UserControl5).KeyUp += new System.Windows.Forms.KeyEventHandler(this.userControl51_KeyUp);
                                    (this.panel1.Controls[userControl5x.Name] as MyControls.UserControl5).KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl51_KeyDown);
                                    (this.panel1.Controls[userControl5x.Name] as MyControls.UserControl5).MouseEnter += new System.EventHandler(this.userControl51_MouseEnter);
                                    (this.panel1.Controls[userControl5x.Name] as MyControls.UserControl5).MouseLeave += new System.EventHandler(this.userControl51_MouseLeave);
                                    boolTemp2 = true;
                                }
                            }
                            // Each placed control is filed under its track in p_ListBoxS as
                            // "tag@name", and its name is added to the list that is handed to
                            // undo.
                            if (boolTemp2)
                            {
                                MusicTalent.p_ListBoxS[Convert.ToInt16(MusicTalent.GetColumn(s1, 0, ","))].Items.Add(s1 + "@" + s0);
                                ctl_names += s0 + MusicTalent.p_sReturn;
                            }
                        }

                        // The pasted names are recorded for undo, and graphics are rearranged for
                        // the current child form.
                        SetUndoControls(ctl_names); SetUndoAddings();
                        iTemp1 = MusicTalent.p_cur_child_form_seqn;
                        ArrangeGraphics(iTemp1, false, "456");
                    }
                    catch (System.SystemException e1) { MessageBox.Show(e1.Message); }
                }
                #endregion
                else if (cbText.IndexOf("CMD_COPY_AS_PICTURE") >= 0)
                {
                    // The capture uses p_last_theRectangle, the area left by the last drag.
                    MusicTalent.p_last_op_cmd = cbText;
                    textBox1.Text = "";
                    // Only an area with both a width and a height is captured.
                    if (p_last_theRectangle.Width != 0 && p_last_theRectangle.Height != 0)
                    {
                        // Selection marks are cleared before the screen is grabbed, so they are
                        // not drawn into the picture.
                        ClearSelectedFlag();
                        // 向左或向上拖出的区域宽或高为负, 先规整(同 panel1_MouseUp 的选框)
                        if (p_last_theRectangle.Width < 0) { p_last_theRectangle.X += p_last_theRectangle.Width; p_last_theRectangle.Width *= -1; }
                        if (p_last_theRectangle.Height < 0) { p_last_theRectangle.Y += p_last_theRectangle.Height; p_last_theRectangle.Height *= -1; }
                        // The bitmap has the size of the normalised area. CopyFromScreen copies
                        // the pixels shown on screen at that rectangle, taken as screen
                        // coordinates, so any window covering the area is captured too.
                        Image getImage = new Bitmap(p_last_theRectangle.Width, p_last_theRectangle.Height);
                        Graphics getGraphics = Graphics.FromImage(getImage);
                        getGraphics.CopyFromScreen(new Point(p_last_theRectangle.Left, p_last_theRectangle.Top), new Point(0, 0), new Size(p_last_theRectangle.Width, p_last_theRectangle.Height));
                        IntPtr h0 = getGraphics.GetHdc();
                        getGraphics.ReleaseHdc(h0);
                        getGraphics.Dispose();
                        // The captured image replaces the clipboard contents.
                        Clipboard.SetImage(getImage);
                    }
                }
                else if (cbText.IndexOf("CMD_PICTURE_PASTE") >= 0)
                {
                    // Unlike most branches, this one leaves the box unchanged.
                    MusicTalent.p_last_op_cmd = cbText;
                    // Clipboard.GetImage returns null when the clipboard holds no image, and that
                    // value is passed to InsertPicture as it is.
                    Image getImage = Clipboard.GetImage();
                    this.InsertPicture(getImage, "", true);
                }
                else if (cbText.IndexOf("CMD_COPY") >= 0)
                {
                    textBox1.Text = "";
                    // Copy and cut share one routine; the flag selects cut. CMD_COPY is matched
                    // only after CMD_COPY_AS_PICTURE has been ruled out.
                    op_selected_objs_cmd_copy_or_cut(false);
                }
                else if (cbText.IndexOf("CMD_CUT") >= 0)
                {
                    textBox1.Text = "";
                    op_selected_objs_cmd_copy_or_cut(true);
                }
                #region Undo
                else if (cbText.IndexOf("CMD_UNDO") >= 0 && MusicTalent.p_is_playing == false)
                {
                    // Undo replays one slot of a ring buffer. p_undo_cur_seqn_op points at the
                    // newest slot, and p_undo_his_ADU tells whether that slot recorded an update
                    // (U), a deletion (D) or an addition (A). Undo is skipped while playing, and
                    // the command then reaches the playback branch.
                    try
                    {
                        MusicTalent.p_last_op_cmd = cbText;
                        textBox1.Text = "";
                        // A negative index means there is nothing to undo. Selection is still
                        // cleared, and the lyric grids are still refreshed below.
                        iTemp2 = MusicTalent.p_undo_cur_seqn_op;
                        if (iTemp2 >= 0)
                        {
                            string s0 = MusicTalent.p_undo_his_ADU[iTemp2];
                            // An empty or "?" slot undoes nothing and leaves the index where it
                            // is, but graphics are rearranged and the extend panel is reset.
                            if (s0 != "" && s0 != "?")
                            {
                                // Update: every recorded control still exists under its name in
                                // the current child form's panel, and each gets its old properties
                                // back. The old content position becomes a view position by
                                // subtracting the current scroll.
                                if (s0 == "U")
                                {
                                    iTemp1 = 0;
                                    for (iTemp1 = 0; iTemp1 < MusicTalent.p_undo_his_objs_count[iTemp2]; iTemp1++)
                                    {
                                        // Names are stored one per line, in the same order as the
                                        // object snapshot columns, so column iTemp1 matches name
                                        // line iTemp1.
                                        s = MusicTalent.GetColumn(MusicTalent.p_undo_his_objs_name[iTemp2], iTemp1, MusicTalent.p_sReturn);
                                        MyObject obj_old = MusicTalent.p_undo_his_objs_old[iTemp2, iTemp1], obj_new = MusicTalent.p_undo_his_objs_new[iTemp2, iTemp1];
                                        t = obj_new.P_Tag;
                                        b = obj_old.P_Tag;
                                        if (MusicTalent.GetTypeOfControl(s) == MusicTalent.p_const_type_sound)
                                        {
                                            userControl1x = (MyControls.UserControl1)MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn]
                                                    .panel1.Controls[s];
                                            userControl1x.Left = obj_old.P_Left - panel1.HorizontalScroll.Value;
                                            userControl1x.Top = obj_old.P_Top - panel1.VerticalScroll.Value;

                                            userControl1x.Tag = b;

                                            userControl1x.MusicSymbol = obj_old.D_MusicSymbol; userControl1x.Width = obj_old.P_Width; userControl1x.Height = obj_old.P_Height;
                                            userControl1x.Sound_level = obj_old.D_Sound_level; userControl1x.MusicSymbol = obj_old.D_MusicSymbol; userControl1x.DevidedBy = obj_old.D_DevidedBy; userControl1x.DevidedByBak = obj_old.D_DevidedByBak; userControl1x.AttachingPoint = obj_old.D_AttachingPoint; userControl1x.Half_Up_Down = obj_old.D_Half_Up_Down; userControl1x.LeftDecoratedSound_Symbol = obj_old.D_LeftDecoratedSound_Symbol; userControl1x.LeftDecoratedSound_Level = obj_old.D_LeftDecoratedSound_Level; userControl1x.LeftDecoratedSound_DevidedBy = obj_old.D_LeftDecoratedSound_DevidedBy; userControl1x.LeftDecoratedSound_remark = obj_old.D_LeftDecoratedSound_remark; userControl1x.RightDecoratedSound_Symbol = obj_old.D_RightDecoratedSound_Symbol; userControl1x.RightDecoratedSound_Level = obj_old.D_RightDecoratedSound_Level; userControl1x.RightDecoratedSound_DevidedBy = obj_old.D_RightDecoratedSound_DevidedBy; userControl1x.RightDecoratedSound_remark = obj_old.D_RightDecoratedSound_remark; userControl1x.Top_Sound_Remark1 = obj_old.D_Top_Sound_Remark1; userControl1x.Top_Sound_Remark2 = obj_old.D_Top_Sound_Remark2;
                                            userControl1x.Word1 = obj_old.D_Word1;
                                            userControl1x.Word2 = obj_old.D_Word2; userControl1x.Word3 = obj_old.D_Word3; userControl1x.Word4 = obj_old.D_Word4; userControl1x.Word5 = obj_old.D_Word5; userControl1x.Word6 = obj_old.D_Word6; userControl1x.HideWords = obj_old.D_HideWords; userControl1x.LeftArcHeight = obj_old.D_LeftArcHeight; userControl1x.RightArcHeight = obj_old.D_RightArcHeight; userControl1x.Sound_symbol_top = obj_old.D_Sound_symbol_top; userControl1x.Sound_Volume = obj_old.D_Sound_Volume; userControl1x.LabelFont = obj_old.D_LabelFont; userControl1x.ForeColor_Symbol = obj_old.D_ForeColor_Symbol; userControl1x.ForeColor_UnderScore = obj_old.D_ForeColor_UnderScore; userControl1x.LeftDecoratedType = obj_old.D_LeftDecoratedType; userControl1x.LeftSound_Volume = obj_old.D_LeftSound_Volume; userControl1x.LeftHalf_Up_Down = obj_old.D_LeftHalf_Up_Down; userControl1x.ForeColor_LeftDecorate = obj_old.D_ForeColor_LeftDecorate; userControl1x.RightDecoratedType = obj_old.D_RightDecoratedType; userControl1x.RightSound_Volume = obj_old.D_RightSound_Volume; userControl1x.RightHalf_Up_Down = obj_old.D_RightHalf_Up_Down; userControl1x.ForeColor_RightDecorate = obj_old.D_ForeColor_RightDecorate; userControl1x.ForeColor_Word = obj_old.D_ForeColor_Word;
                                            userControl1x.MyWidth = obj_old.P_Width;


                                            // The sound's information is refreshed after its
                                            // properties are restored, as the paste branch does
                                            // not do.
                                            GetSoundInfo(userControl1x, true, false);
                                        }
                                        else if (MusicTalent.GetTypeOfControl(s) == MusicTalent.p_const_type_instrument)
                                        {
                                            userControl2x = (MyControls.UserControl2)MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn]
                                                .panel1.Controls[s];
                                            userControl2x.Left = obj_old.P_Left - panel1.HorizontalScroll.Value;
                                            userControl2x.Top = obj_old.P_Top - panel1.VerticalScroll.Value;

                                            userControl2x.Tag = b;

                                            userControl2x.InstrumentNo = obj_old.I_InstrumentNo;
                                            userControl2x.BaseTone = obj_old.I_BaseTone; userControl2x.BigBaseTone = obj_old.I_BigBaseTone; userControl2x.BeatStruct = obj_old.I_BeatStruct; userControl2x.BeatsPerMinute = obj_old.I_BeatsPerMinute;
                                            userControl2x.ForeColor_Word = obj_old.I_ForeColor_Word;
                                        }
                                        else if (MusicTalent.GetTypeOfControl(s) == MusicTalent.p_const_type_section)
                                        {
                                            userControl3x = (MyControls.UserControl3)MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn]
                                                .panel1.Controls[s];
                                            userControl3x.Left = obj_old.P_Left - panel1.HorizontalScroll.Value;
                                            userControl3x.Top = obj_old.P_Top - panel1.VerticalScroll.Value;

                                            userControl3x.Tag = b;

                                            userControl3x.SectionName = obj_old.S_SectionName;
                                            userControl3x.RepeatTimes = obj_old.S_RepeatTimes; userControl3x.Width = obj_old.P_Width; userControl3x.MyWidth = obj_old.S_MyWidth; userControl3x.LineColor = obj_old.S_LineColor;
                                        }
                                        else if (MusicTalent.GetTypeOfControl(s) == MusicTalent.p_const_type_graphic)
                                        {
                                            userControl4x = (MyControls.UserControl4)MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn]
                                                .panel1.Controls[s];
                                            userControl4x.Left = obj_old.P_Left - panel1.HorizontalScroll.Value;
                                            userControl4x.Top = obj_old.P_Top - panel1.VerticalScroll.Value;

                                            userControl4x.Tag = b;

                                            userControl4x.Graphic_Name = obj_old.G_Graphic_Name;
                                            userControl4x.Left_Ctl_Name = obj_old.G_Left_Ctl_Name; userControl4x.Right_Ctl_Name = obj_old.G_Right_Ctl_Name; userControl4x.Width = obj_old.P_Width; userControl4x.Height = obj_old.P_Height; userControl4x.VerticalDistanceFromLeftCtl = obj_old.G_VerticalDistanceFromLeftCtl;
                                            userControl4x.ForeColor_Word = obj_old.G_ForeColor_Word;
                                        }
                                        else if (MusicTalent.GetTypeOfControl(s) == MusicTalent.p_const_type_remark)
                                        {
                                            userControl5x = (MyControls.UserControl5)MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn]
                                                .panel1.Controls[s];
                                            userControl5x.Left = obj_old.P_Left - panel1.HorizontalScroll.Value;
                                            userControl5x.Top = obj_old.P_Top - panel1.VerticalScroll.Value;

                                            userControl5x.Tag = b;

                                            userControl5x.Width = obj_old.P_Width; userControl5x.Height = obj_old.P_Height;
                                            userControl5x.LabelFont = obj_old.L_LabelFont;
                                            userControl5x.LabelText = obj_old.L_LabelText;
                                            userControl5x.LabelType = obj_old.L_LabelType;
                                            userControl5x.LabelForeColor = obj_old.L_LabelForeColor;
                                            userControl5x.Left_Ctl_Name = obj_old.L_Left_Ctl_Name;
                                            userControl5x.Right_Ctl_Name = obj_old.L_Right_Ctl_Name; userControl5x.VerticalDistanceFromLeftCtl = obj_old.L_VerticalDistanceFromLeftCtl;
                                        }
                                        else if (MusicTalent.GetTypeOfControl(s) == 6)
                                        {
                                            userControl6x = (MyControls.UserControl6)MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn]
                                                .panel1.Controls[s];
                                            userControl6x.Left = obj_old.P_Left - panel1.HorizontalScroll.Value;
                                            userControl6x.Top = obj_old.P_Top - panel1.VerticalScroll.Value;

                                            userControl6x.Tag = b;

                                            userControl6x.Left_Ctl_Name = obj_old.T_Left_Ctl_Name; userControl6x.Right_Ctl_Name = obj_old.T_Right_Ctl_Name; userControl6x.Picture_Name = obj_old.T_Picture_Name; userControl6x.Picture_Type = obj_old.T_Picture_Type; userControl6x.MyWidth = obj_old.T_MyWidth; userControl6x.MyHeight = obj_old.T_MyHeight; userControl6x.VerticalDistanceFromLeftCtl = obj_old.T_VerticalDistanceFromLeftCtl;
                                            userControl6x.DisplayBox = obj_old.P_DisplayBox;
                                        }
                                        // The list entry is moved. The entry filed under the track
                                        // in the new tag t is removed, and one is added under the
                                        // track in the old tag b, since the edit may have moved
                                        // the control to another track.
                                        MyRemoveCtlFromList(Convert.ToInt16(MusicTalent.GetColumn(t, 0, ",")), s, t);

                                        MusicTalent.p_ListBoxS[Convert.ToInt16(MusicTalent.GetColumn(b, 0, ","))].Items.Add(b + "@" + s);
                                    }
                                }
                                else if (s0 == "D")
                                {
                                    // Deletion: the selection is emptied, and each deleted control
                                    // is rebuilt from its old snapshot under its original name,
                                    // tag and position.
                                    MusicTalent.p_selected_ctl_names = "";
                                    for (iTemp1 = 0; iTemp1 < MusicTalent.p_undo_his_objs_count[iTemp2]; iTemp1++)
                                    {
                                        s = MusicTalent.GetColumn(MusicTalent.p_undo_his_objs_name[iTemp2], iTemp1, MusicTalent.p_sReturn);
                                        MyObject obj_old = MusicTalent.p_undo_his_objs_old[iTemp2, iTemp1];
                                        b = obj_old.P_Tag;
                                        if (MusicTalent.GetTypeOfControl(s) == MusicTalent.p_const_type_sound)
                                        {
                                            userControl1x = new MyControls.UserControl1();
                                            userControl1x.Left = obj_old.P_Left - panel1.HorizontalScroll.Value; userControl1x.Top = obj_old.P_Top - panel1.VerticalScroll.Value; userControl1x.Name = obj_old.P_Name; userControl1x.Tag = b; userControl1x.MusicSymbol = obj_old.D_MusicSymbol; userControl1x.Width = obj_old.P_Width; userControl1x.Height = obj_old.P_Height;
                                            userControl1x.Sound_level = obj_old.D_Sound_level; userControl1x.MusicSymbol = obj_old.D_MusicSymbol; userControl1x.DevidedBy = obj_old.D_DevidedBy; userControl1x.DevidedByBak = obj_old.D_DevidedByBak; userControl1x.AttachingPoint = obj_old.D_AttachingPoint; userControl1x.Half_Up_Down = obj_old.D_Half_Up_Down; userControl1x.LeftDecoratedSound_Symbol = obj_old.D_LeftDecoratedSound_Symbol; userControl1x.LeftDecoratedSound_Level = obj_old.D_LeftDecoratedSound_Level; userControl1x.LeftDecoratedSound_DevidedBy = obj_old.D_LeftDecoratedSound_DevidedBy; userControl1x.LeftDecoratedSound_remark = obj_old.D_LeftDecoratedSound_remark; userControl1x.RightDecoratedSound_Symbol = obj_old.D_RightDecoratedSound_Symbol; userControl1x.RightDecoratedSound_Level = obj_old.D_RightDecoratedSound_Level; userControl1x.RightDecoratedSound_DevidedBy = obj_old.D_RightDecoratedSound_DevidedBy; userControl1x.RightDecoratedSound_remark = obj_old.D_RightDecoratedSound_remark; userControl1x.Top_Sound_Remark1 = obj_old.D_Top_Sound_Remark1; userControl1x.Top_Sound_Remark2 = obj_old.D_Top_Sound_Remark2; userControl1x.Word1 = obj_old.D_Word1;
                                            userControl1x.Word2 = obj_old.D_Word2; userControl1x.Word3 = obj_old.D_Word3; userControl1x.Word4 = obj_old.D_Word4; userControl1x.Word5 = obj_old.D_Word5; userControl1x.Word6 = obj_old.D_Word6; userControl1x.HideWords = obj_old.D_HideWords; userControl1x.LeftArcHeight = obj_old.D_LeftArcHeight; userControl1x.RightArcHeight = obj_old.D_RightArcHeight; userControl1x.Sound_symbol_top = obj_old.D_Sound_symbol_top; userControl1x.Sound_Volume = obj_old.D_Sound_Volume; userControl1x.LabelFont = obj_old.D_LabelFont; userControl1x.ForeColor_Symbol = obj_old.D_ForeColor_Symbol; userControl1x.ForeColor_UnderScore = obj_old.D_ForeColor_UnderScore; userControl1x.LeftDecoratedType = obj_old.D_LeftDecoratedType; userControl1x.LeftSound_Volume = obj_old.D_LeftSound_Volume; userControl1x.LeftHalf_Up_Down = obj_old.D_LeftHalf_Up_Down; userControl1x.ForeColor_LeftDecorate = obj_old.D_ForeColor_LeftDecorate; userControl1x.RightDecoratedType = obj_old.D_RightDecoratedType; userControl1x.RightSound_Volume = obj_old.D_RightSound_Volume; userControl1x.RightHalf_Up_Down = obj_old.D_RightHalf_Up_Down; userControl1x.ForeColor_RightDecorate = obj_old.D_ForeColor_RightDecorate; userControl1x.ForeColor_Word = obj_old.D_ForeColor_Word;

                                            // AddObjectToPanel adds the rebuilt control here,
                                            // where the paste branch adds controls and attaches
                                            // handlers inline.
                                            AddObjectToPanel(userControl1x);


                                            GetSoundInfo(userControl1x, true, false);
                                        }
                                        else if (MusicTalent.GetTypeOfControl(s) == MusicTalent.p_const_type_instrument)
                                        {
                                            userControl2x = new MyControls.UserControl2();
                                            userControl2x.Left = obj_old.P_Left - panel1.HorizontalScroll.Value;
                                            userControl2x.Top = obj_old.P_Top - panel1.VerticalScroll.Value; userControl2x.Name = obj_old.P_Name; userControl2x.Tag = b;

                                            userControl2x.InstrumentNo = obj_old.I_InstrumentNo;
                                            userControl2x.BaseTone = obj_old.I_BaseTone; userControl2x.BigBaseTone = obj_old.I_BigBaseTone; userControl2x.BeatStruct = obj_old.I_BeatStruct; userControl2x.BeatsPerMinute = obj_old.I_BeatsPerMinute;
                                            userControl2x.ForeColor_Word = obj_old.I_ForeColor_Word;
                                            AddObjectToPanel(userControl2x);
                                        }
                                        else if (MusicTalent.GetTypeOfControl(s) == MusicTalent.p_const_type_section)
                                        {
                                            userControl3x = new MyControls.UserControl3();
                                            userControl3x.Left = obj_old.P_Left - panel1.HorizontalScroll.Value; userControl3x.Top = obj_old.P_Top - panel1.VerticalScroll.Value; userControl3x.Name = obj_old.P_Name; userControl3x.Tag = b; userControl3x.SectionName = obj_old.S_SectionName; userControl3x.RepeatTimes = obj_old.S_RepeatTimes; userControl3x.Width = obj_old.P_Width; userControl3x.MyWidth = obj_old.S_MyWidth; userControl3x.LineColor = obj_old.S_LineColor;
                                            AddObjectToPanel(userControl3x);
                                        }
                                        else if (MusicTalent.GetTypeOfControl(s) == MusicTalent.p_const_type_graphic)
                                        {
                                            userControl4x = new MyControls.UserControl4();
                                            userControl4x.Left = obj_old.P_Left - panel1.HorizontalScroll.Value; userControl4x.Top = obj_old.P_Top - panel1.VerticalScroll.Value; userControl4x.Name = obj_old.P_Name; userControl4x.Tag = b; userControl4x.Graphic_Name = obj_old.G_Graphic_Name; userControl4x.Left_Ctl_Name = obj_old.G_Left_Ctl_Name; userControl4x.Right_Ctl_Name = obj_old.G_Right_Ctl_Name; userControl4x.Width = obj_old.P_Width; userControl4x.Height = obj_old.P_Height; userControl4x.VerticalDistanceFromLeftCtl = obj_old.G_VerticalDistanceFromLeftCtl;
                                            userControl4x.ForeColor_Word = obj_old.G_ForeColor_Word;
                                            AddObjectToPanel(userControl4x);
                                        }
                                        else if (MusicTalent.GetTypeOfControl(s) == MusicTalent.p_const_type_remark)
                                        {
                                            userControl5x = new MyControls.UserControl5();
                                            userControl5x.Left = obj_old.P_Left - panel1.HorizontalScroll.Value; userControl5x.Top = obj_old.P_Top - panel1.VerticalScroll.Value; userControl5x.Name = obj_old.P_Name; userControl5x.Tag = b; userControl5x.Width = obj_old.P_Width; userControl5x.Height = obj_old.P_Height;
                                            userControl5x.LabelFont = obj_old.L_LabelFont;
                                            userControl5x.LabelText = obj_old.L_LabelText;
                                            userControl5x.LabelType = obj_old.L_LabelType;
                                            userControl5x.LabelForeColor = obj_old.L_LabelForeColor;
                                            userControl5x.Left_Ctl_Name = obj_old.L_Left_Ctl_Name;
                                            userControl5x.Right_Ctl_Name = obj_old.L_Right_Ctl_Name; userControl5x.VerticalDistanceFromLeftCtl = obj_old.L_VerticalDistanceFromLeftCtl;
                                            AddObjectToPanel(userControl5x);
                                        }
                                        else if (MusicTalent.GetTypeOfControl(s) == 6)
                                        {
                                            userControl6x = new MyControls.UserControl6();
                                            userControl6x.Left = obj_old.P_Left - panel1.HorizontalScroll.Value; userControl6x.Top = obj_old.P_Top - panel1.VerticalScroll.Value; userControl6x.Name = obj_old.P_Name; userControl6x.Tag = b; userControl6x.Left_Ctl_Name = obj_old.T_Left_Ctl_Name; userControl6x.Right_Ctl_Name = obj_old.T_Right_Ctl_Name; userControl6x.Picture_Name = obj_old.T_Picture_Name; userControl6x.Picture_Type = obj_old.T_Picture_Type; userControl6x.MyWidth = obj_old.T_MyWidth; userControl6x.MyHeight = obj_old.T_MyHeight; userControl6x.VerticalDistanceFromLeftCtl = obj_old.T_VerticalDistanceFromLeftCtl;
                                            AddObjectToPanel(userControl6x);
                                        }

                                        // The rebuilt control is filed again under the track in
                                        // its old tag.
                                        MusicTalent.p_ListBoxS[Convert.ToInt16(MusicTalent.GetColumn(b, 0, ","))].Items.Add(b + "@" + s);

                                    }
                                }
                                else if (s0 == "A")
                                {
                                    // Addition: each added control is removed from the panel and
                                    // from its track list. Its newest tag gives the track.
                                    for (iTemp1 = 0; iTemp1 < MusicTalent.p_undo_his_objs_count[iTemp2]; iTemp1++)
                                    {
                                        s = MusicTalent.GetColumn(MusicTalent.p_undo_his_objs_name[iTemp2], iTemp1, MusicTalent.p_sReturn);
                                        MyObject obj_new = MusicTalent.p_undo_his_objs_new[iTemp2, iTemp1];
                                        t = obj_new.P_Tag;
                                        panel1.Controls.Remove(panel1.Controls[s]);
                                        MyRemoveCtlFromList(Convert.ToInt16(MusicTalent.GetColumn(t, 0, ",")), s, t);
                                    }
                                }
                                // The index steps back one slot and wraps around. For example,
                                // with p_max_undo_steps of 20, index 0 becomes (0 - 1 + 20) % 20 =
                                // 19, so repeated undo walks backwards through the ring.
                                MusicTalent.p_undo_cur_seqn_op = (MusicTalent.p_undo_cur_seqn_op - 1 + MusicTalent.p_max_undo_steps) % MusicTalent.p_max_undo_steps;
                            }
                            // Graphics are rearranged after any undo, since restored or removed
                            // controls may have been their anchors.
                            iTemp2 = MusicTalent.p_cur_child_form_seqn;
                            ArrangeGraphics(iTemp2, false, "456");

                            SetExtendPanel(null, false);
                        }
                        ClearSelectedFlag();
                        // When lyrics are shown, every track's grid is rewritten from the sound
                        // controls, so restored words appear in the grid.
                        if (!MusicTalent.p_is_hide_words)
                        {
                            MyControls.UserControl1 UserControl11x;
                            for (iTemp4 = 0; iTemp4 < MusicTalent.p_curr_tracks_count; iTemp4++)
                            {
                                try
                                {
                                    // The grid is found by name as "DGV" plus the three-digit
                                    // track, so track 2 is "DGV002". A missing grid, or a column
                                    // without a matching sound control, throws and is silently
                                    // skipped for the rest of that track.
                                    dgv = (DataGridView)panel1.Controls["DGV" + iTemp4.ToString().PadLeft(3, '0')];
                                    iTemp5 = dataGridView1.Rows.Count;
                                    // Each grid column is named after a sound control, and its
                                    // rows hold that sound's words.
                                    for (iTemp1 = 0; iTemp1 < dgv.Columns.Count; iTemp1++)
                                    {
                                        s = dgv.Columns[iTemp1].Name;
                                        UserControl11x = (MyControls.UserControl1)(panel1.Controls[s]);
                                        // Row r receives Word(r + 1), for at most six rows. Rows
                                        // beyond the count in iTemp5 are not written.
                                        if (iTemp5 > 0) { dgv[s, 0].Value = UserControl11x.Word1; }
                                        if (iTemp5 > 1) { dgv[s, 1].Value = UserControl11x.Word2; }
                                        if (iTemp5 > 2) { dgv[s, 2].Value = UserControl11x.Word3; }
                                        if (iTemp5 > 3) { dgv[s, 3].Value = UserControl11x.Word4; }
                                        if (iTemp5 > 4) { dgv[s, 4].Value = UserControl11x.Word5; }
                                        if (iTemp5 > 5) { dgv[s, 5].Value = UserControl11x.Word6; }
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                    catch (System.SystemException e1) { MessageBox.Show(e1.Message); }
                }
                #endregion
                else if (cbText == "CMD_OUTPUT_TO_WORD")
                {
                    textBox1.Text = "";
                    // Pages are rendered into numbered temporary files: the temp folder,
                    // "MyTmpOutput", a two-digit page number and ".WMF".
                    string tmpfilename = "MyTmpOutput"; string fext = ".WMF";

                    // Missing.Value fills the optional Interop arguments that are left at Word's
                    // defaults.
                    object Nothing = System.Reflection.Missing.Value;
                    // Word is started and made visible, and a new document is created from a
                    // template in p_template_path. The registration flag chooses which of the two
                    // templates is used.
                    Word._Application newApp = new Word.ApplicationClass();
                    newApp.Visible = true;
                    string s1;
                    if (MusicTalent.p_my_register_sta_is_ok) { s1 = "MyOutputToWord2.Dot"; } else { s1 = "MyOutputToWord1.Dot"; }
                    object template = MusicTalent.p_template_path + s1;
                    Word._Document newDoc = newApp.Documents.Add(ref template,
                        ref Nothing, ref Nothing, ref Nothing);

                    // Only the landscape case is set; otherwise the template's orientation stays.
                    if (pageSetupDialog1.PageSettings.Landscape) { newDoc.PageSetup.Orientation = Word.WdOrientation.wdOrientLandscape; }

                    // Old page files are deleted in order from 01 to 99, stopping at the first
                    // number with no file, so files after a gap stay. A failed delete shows a
                    // message, and the loop goes on to the next number.
                    enditerm = 100;
                    for (iterm = 1; iterm < enditerm; iterm++)
                    {
                        fullfname = MusicTalent.p_temp_path + tmpfilename + iterm.ToString().PadLeft(2, '0') + fext;
                        if (System.IO.File.Exists(fullfname) == false) { break; }
                        try { System.IO.File.Delete(fullfname); }
                        catch (System.Exception err) { MessageBox.Show(err.Message + MusicTalent.p_sReturn + "请确保没有打开文件:" + fullfname); }
                    }
                    // The 6600 × 6600 bitmap only supplies a Graphics for the page handler. Page
                    // and margin bounds are passed as empty rectangles, and the page settings come
                    // from pageSetupDialog1.
                    Bitmap bmp = new Bitmap(6600, 6600);
                    Graphics g = Graphics.FromImage(bmp);

                    Rectangle pagebounds = new Rectangle(0, 0, 0, 0);
                    Rectangle marginbounds = new Rectangle(0, 0, 0, 0);
                    System.Drawing.Printing.PrintPageEventArgs e1 = new System.Drawing.Printing.PrintPageEventArgs(g, pagebounds, marginbounds, pageSetupDialog1.PageSettings);

                    // The loop ends only when op_printDocument1_PrintPage sets HasMorePages to
                    // false. DoEvents after each page keeps the window responsive during a long
                    // export.
                    e1.HasMorePages = true;
                    while (e1.HasMorePages)
                    {
                        this.op_printDocument1_PrintPage(this, e1, true, tmpfilename);
                        Application.DoEvents();
                    }
                    g.Dispose();
                    bmp.Dispose();
                    // The page files are inserted into the document in number order at the current
                    // selection, stopping at the first missing number.
                    for (iterm = 1; iterm < enditerm; iterm++)
                    {

                        fullfname = MusicTalent.p_temp_path + tmpfilename + iterm.ToString().PadLeft(2, '0') + fext;
                        if (System.IO.File.Exists(fullfname) == false) { break; }
                        newApp.Selection.InlineShapes.AddPicture(fullfname, ref Nothing,
                        ref Nothing, ref Nothing);
                    }

                }

                else if (cbText == "CMD_CONVERT_MIDI")
                {
                    textBox1.Text = "";
                    // The player is closed before ConvertToMidi writes the temporary MIDI file. It
                    // is opened again only after a successful conversion.
                    MusicTalent.adi0.Close();
                    s2 = MusicTalent.p_temp_midi_fname;


                    #region 转换成MIDI播放
                    // The tempo and instrument state is cleared so that the conversion starts from
                    // nothing. p_first_beats_per_minute is the value the playback branch later
                    // divides 60000 by.
                    iTemp2 = MusicTalent.p_cur_child_form_seqn;
                    MusicTalent.p_played_song_info_in_beat = "";
                    MusicTalent.p_cur_microSecsPerBeat4 = "";
                    MusicTalent.p_cur_beats_per_minute = 0;
                    MusicTalent.p_cur_instrument = -1;
                    MusicTalent.p_first_microSecsPerBeat4 = "";
                    MusicTalent.p_first_beats_per_minute = 0;
                    // The current child form's panel is converted with the flag false; the
                    // chord-and-drum branch below passes true.
                    boolTemp1 = ConvertToMidi(MusicTalent.p_child_form_names[iTemp2].panel1, s2, false);
                    if (boolTemp1)
                    {
                        // The last character of the beat list is removed, and the list is split on
                        // '~'. When that character is a trailing '~', removing it keeps the array
                        // from ending with an empty entry.
                        if (MusicTalent.p_played_song_info_in_beat.Length > 1) { MusicTalent.p_played_song_info_in_beat = MusicTalent.p_played_song_info_in_beat.Substring(0, MusicTalent.p_played_song_info_in_beat.Length - 1); }
                        MusicTalent.p_sound_array = MusicTalent.p_played_song_info_in_beat.Split('~');
                        MusicTalent.p_is_playing = true;
                        MusicTalent.adi0.Open();
                        // CMD_PLAY matches no branch, so while p_is_playing is set each tick falls
                        // through to the playback branch. The text stays in the box until the last
                        // note clears it.
                        MusicTalent.p_child_form_names[iTemp2].textBox1.Text = "CMD_PLAY";
                        // The progress bar's maximum is the number of note entries.
                        MusicTalent.frmMain.toolStripProgressBar1.Value = 0; MusicTalent.frmMain.toolStripProgressBar1.Maximum = MusicTalent.p_sound_array.GetLength(0);
                        // userControl34 is shown while playing. The playback branch moves it to
                        // the left edge of each note.
                        userControl34.Visible = true;
                        MusicTalent.adi0.Play();
                        // The start time is taken right after Play. The playback branch measures
                        // elapsed time from this value.
                        MusicTalent.p_system_time1 = new SystemTime();
                        Win32.GetSystemTime(ref MusicTalent.p_system_time1);
                    }
                    #endregion 转换成MIDI播放

                }
                else if (cbText == "CMD_EXPORT_MIDI")
                {
                    textBox1.Text = "";
                    ClearSelectedFlag();
                    // Scrolling is reset and the marker is moved to x = 10 before the dialog
                    // opens.
                    panel1.HorizontalScroll.Value = 0; panel1.VerticalScroll.Value = 0;
                    System.Windows.Forms.Application.DoEvents(); userControl34.Left = 10; userControl34.Focus();
                    iTemp2 = MusicTalent.p_cur_child_form_seqn;
                    // The suggested name is the current document's full name up to its first '.',
                    // plus ".MID", in the current work folder.
                    s2 = MusicTalent.p_temp_midi_fname; SaveFileDialog savedlg = new SaveFileDialog(); savedlg.InitialDirectory = MusicTalent.p_cur_work_path; savedlg.FileName = MusicTalent.GetColumn(MusicTalent.p_cur_doc_full_name, 0, ".") + ".MID"; savedlg.Filter = "MIDI文件(*.MID)|*.MID|所有文件(*.*)|*.*";
                    if (savedlg.ShowDialog(this) == DialogResult.OK)
                    {
                        s = savedlg.FileName; s2 = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(s), System.IO.Path.GetFileName(s).ToUpper().Trim());
                        // The ".MID" extension is added when missing. The file name is uppercased;
                        // the folder keeps its case, which matters where paths are case-sensitive.
                        iTemp4 = s2.Length; if (iTemp4 > 4) { if (s2.Substring(iTemp4 - 4, 4) != ".MID") { s2 += ".MID"; } } else { s2 += ".MID"; }

                        #region 转换成MIDI保存
                        MusicTalent.p_cur_microSecsPerBeat4 = "";
                        MusicTalent.p_cur_beats_per_minute = 0;
                        MusicTalent.p_cur_instrument = -1;
                        MusicTalent.p_first_microSecsPerBeat4 = "";
                        MusicTalent.p_first_beats_per_minute = 0;
                        // The export uses the same conversion as playback, but writes to the
                        // chosen path and does not start the player. The result is reported in a
                        // message box.
                        boolTemp1 = ConvertToMidi(MusicTalent.p_child_form_names[iTemp2].panel1, s2, false);
                        if (boolTemp1) { MessageBox.Show("转换成功!"); }
                        else { MessageBox.Show("转换失败!"); }
                        #endregion
                    }

                }
                else if (cbText == "CMD_CONVERT_CORD_DRUM_MIDI")
                {
                    textBox1.Text = "";

                    MusicTalent.adi0.Close();

                    s2 = MusicTalent.p_temp_midi_fname;


                    #region 转换成MIDI播放
                    iTemp2 = MusicTalent.p_cur_child_form_seqn;
                    MusicTalent.p_played_song_info_in_beat = "";
                    MusicTalent.p_cur_microSecsPerBeat4 = "";
                    MusicTalent.p_cur_beats_per_minute = 0;
                    MusicTalent.p_cur_instrument = -1;
                    MusicTalent.p_first_microSecsPerBeat4 = "";
                    MusicTalent.p_first_beats_per_minute = 0;
                    // The chord-and-drum design form's panel is converted with the flag true and
                    // played straight away. p_is_playing is not set here, so no note highlighting
                    // follows.
                    boolTemp1 = ConvertToMidi(MusicTalent.p_frmDesignChordAndDrum.panel1, s2, true);
                    if (boolTemp1)
                    {
                        MusicTalent.adi0.Open();
                        MusicTalent.adi0.Play();
                    }
                    #endregion 转换成MIDI播放

                }
                else if (cbText.IndexOf("CMD_STOP") >= 0)
                {
                    // Stop resets scrolling and the marker, then clears p_is_playing, so later
                    // ticks no longer enter the playback branch.
                    textBox1.Text = "";
                    ClearSelectedFlag();
                    panel1.HorizontalScroll.Value = 0; panel1.VerticalScroll.Value = 0;
                    System.Windows.Forms.Application.DoEvents(); userControl34.Left = 10; userControl34.Focus();
                    MusicTalent.p_is_playing = false;
                }
                else if (cbText.IndexOf("CMD_CLOSE_FILE") >= 0)
                {
                    // The form is closed after the box is cleared, so the command cannot fire
                    // again.
                    textBox1.Text = ""; this.Close();
                }

                else if (cbText.IndexOf("CMD_SET_FONT_INFO") >= 0)
                {
                    textBox1.Text = "";
                    set_font_info();
                }
                else if (cbText.IndexOf("CMD_SET_COLOR_INFO") >= 0)
                {
                    textBox1.Text = "";
                    set_color_info();
                }
                else if (cbText.IndexOf("CMD_INSERT_TEXT_INFO") >= 0)
                {
                    textBox1.Text = "";
                    insert_text_info();
                }
                else if (cbText.IndexOf("CMD_AFTER_OPENFILE") >= 0)
                {
                    textBox1.Text = "";
                    // After a file is loaded, the track lists are rebuilt from the panel. Only
                    // controls whose names contain SOUND, SECTION or INSTRUMENT are considered,
                    // and the name test is case-sensitive.
                    sTemp1 = "SOUND,SECTION,INSTRUMENT"; sTempS = sTemp1.Split(','); iTemp1 = sTempS.GetLength(0);
                    // iTemp2 starts at 200 and ends as the lowest track seen; it stays 200 if no
                    // control qualified. iTemp5 ends as the highest track seen.
                    iTemp2 = 200;
                    iTemp5 = 0;
                    foreach (Control ctl in this.panel1.Controls)
                    {
                        boolTemp1 = false;
                        for (iTemp3 = 0; iTemp3 < iTemp1; iTemp3++)
                        {
                            if (ctl.Name.IndexOf(sTempS[iTemp3]) >= 0) { boolTemp1 = true; break; }
                        }
                        if (boolTemp1)
                        {
                            // Each qualifying control is filed under the track in field 0 of its
                            // Tag as "tag@name". Here the Tag is read outside a try.
                            s = ctl.Tag.ToString(); b = MusicTalent.GetColumn(s, 0, ","); iTemp4 = MusicTalent.MyConvertToInt32(b);
                            MusicTalent.p_ListBoxS[iTemp4].Items.Add(ctl.Tag.ToString() + "@" + ctl.Name);
                            if (iTemp2 > iTemp4) { iTemp2 = iTemp4; }
                            s = ctl.Name.ToUpper();
                            // Controls whose names contain LABEL99 or PROMPT still count toward
                            // the lowest track, but not toward the highest.
                            if (s.IndexOf("LABEL99") < 0 && s.IndexOf("PROMPT") < 0)
                            {
                                b = "";
                                try { b = ctl.Tag.ToString(); }
                                catch { }
                                b = MusicTalent.GetColumn(b, 0, ","); iTemp6 = MusicTalent.MyConvertToInt32(b);
                                if (iTemp5 < iTemp6) { iTemp5 = iTemp6; }

                            }
                            // A LABEL99 control's tag supplies the page count.
                            if (s.IndexOf("LABEL99") >= 0)
                            {
                                try { b = ctl.Tag.ToString(); }
                                catch { }
                                MusicTalent.p_page_count = MusicTalent.MyGetPageCountFromLabel99Tag(b);
                            }
                        }

                    }
                    // Tracks are numbered from 0, so the count is the highest track plus one. A
                    // highest track of 3 gives 4 tracks.
                    iTemp5++;
                    MusicTalent.p_curr_tracks_count = iTemp5;
                    MusicTalent.p_page_no_control_names = "";
                    // If any control was filed, focus goes to the first entry in the lowest
                    // track's list. Its name is the part after '@'.
                    if (iTemp2 != 200)
                    {
                        s = MusicTalent.GetColumn(MusicTalent.p_ListBoxS[iTemp2].Items[0].ToString(), 1, "@");
                        panel1.Controls[s].Focus();
                    }
                    // The panel is scrolled to the top, the scroll handler is run, and the margins
                    // are initialised again.
                    panel1.VerticalScroll.Value = 0;
                    panel1_Scroll(this, null);
                    InitMargin();
                }

                else if (MusicTalent.p_is_playing)
                {
                    #region 演奏呈现
                    string s1;
                    MusicTalent.p_system_time2 = new SystemTime();
                    Win32.GetSystemTime(ref MusicTalent.p_system_time2);
                    // The elapsed time since Play, minus p_delay_ms_when_playing, is the playback
                    // position, in the same unit as beatMS.
                    RunningMS = (MusicTalent.DiffSystemTime(MusicTalent.p_system_time1, MusicTalent.p_system_time2)) - MusicTalent.p_delay_ms_when_playing;
                    // beatMS is milliseconds per beat, the unit of RunningMS. For example, 120 BPM
                    // gives 500. A BPM of 0 gives infinity.
                    beatMS = (double)60000 / MusicTalent.p_first_beats_per_minute;

                    iTemp1 = 0;
                    iTemp2 = 0;
                    iTemp4 = MusicTalent.p_sound_array.GetLength(0);
                    // The search range starts as the whole array: lower bound 0 and upper bound
                    // equal to the entry count.
                    iTemp3 = iTemp4;
                    boolTemp1 = false;
                    do
                    {
                        // Binary search by onset over the beat-sorted array; each entry's field 3
                        // is its onset in beats. With one entry the upper bound can come down to
                        // the lower one, which also ends the search.
                        iTemp1 = (iTemp2 + iTemp3) / 2;
                        s = MusicTalent.p_sound_array[iTemp1]; s1 = MusicTalent.GetColumn(s, 3, "@"); itemtick = s1 == "" ? 0 : Convert.ToDouble(s1) * beatMS;
                        if (RunningMS == itemtick) { boolTemp1 = true; break; }
                        if (RunningMS > itemtick) { iTemp2 = iTemp1; }
                        else { iTemp3 = iTemp1; }
                    } while (iTemp3 - iTemp2 > 1);
                    // With no exact hit, the nearer of the two bracketing entries is chosen. For
                    // example, with 500 per beat and entries at beats 0, 1 and 2, a position of
                    // 700 ends between indexes 1 and 2, and 200 < 300 selects index 1.
                    if (!boolTemp1)
                    {
                        iTemp1 = iTemp2;
                        // When the upper bound is still the entry count, the position lies past
                        // the last onset, so the lower entry is kept. In the example above, 1300
                        // picks index 2.
                        if (iTemp3 < iTemp4)
                        {
                            s = MusicTalent.p_sound_array[iTemp2]; s1 = MusicTalent.GetColumn(s, 3, "@"); itemtick = s1 == "" ? 0 : Convert.ToDouble(s1) * beatMS;
                            s = MusicTalent.p_sound_array[iTemp3]; s1 = MusicTalent.GetColumn(s, 3, "@"); itemtick1 = s1 == "" ? 0 : Convert.ToDouble(s1) * beatMS;
                            iTemp1 = Math.Abs(RunningMS - itemtick) < Math.Abs(RunningMS - itemtick1) ? iTemp2 : iTemp3;
                        }
                    }
                    // Work is done only when the chosen entry differs from the last highlighted
                    // one. Ticks that fall within the same note therefore do not refocus or
                    // rescroll.
                    if (iTemp1 < iTemp4)
                    {
                        s = MusicTalent.p_sound_array[iTemp1];
                        if (s != MusicTalent.p_last_sound_in_beat)
                        {
                            s1 = MusicTalent.GetColumn(s, 2, "@");
                            // Field 2 holds the control name. Any "/X1", "/X2" or "/Y1" suffix
                            // after the start of the name is cut off before the lookup.
                            if (s1.IndexOf("/X1") > 0) { s1 = MusicTalent.GetColumn(s1, 0, "/X1"); }
                            if (s1.IndexOf("/X2") > 0) { s1 = MusicTalent.GetColumn(s1, 0, "/X2"); }
                            if (s1.IndexOf("/Y1") > 0) { s1 = MusicTalent.GetColumn(s1, 0, "/Y1"); }
                            if (s1 != "")
                            {
                                userControl1x = (MyControls.UserControl1)panel1.Controls[s1];

                                // Auto-scroll: when the note's right edge passes the panel width
                                // less the margins, the panel scrolls by one LargeChange, provided
                                // that step stays within Maximum. The vertical check below does
                                // the same with the top and bottom margins.
                                if (userControl1x.Left + userControl1x.Width > panel1.Width - MusicTalent.p_margin_left - MusicTalent.p_margin_right && panel1.HorizontalScroll.Value + panel1.HorizontalScroll.LargeChange <= panel1.HorizontalScroll.Maximum)
                                {
                                    panel1.HorizontalScroll.Value = panel1.HorizontalScroll.Value + panel1.HorizontalScroll.LargeChange;
                                }
                                if (userControl1x.Top + userControl1x.Height > panel1.Height - MusicTalent.p_margin2_top - MusicTalent.p_margin_bottom && panel1.VerticalScroll.Value + panel1.VerticalScroll.LargeChange <= panel1.VerticalScroll.Maximum)
                                {
                                    panel1.VerticalScroll.Value = panel1.VerticalScroll.Value + panel1.VerticalScroll.LargeChange;
                                }
                                userControl1x.Focus();
                                // Unless playing by selection, the selection is replaced by the
                                // current note alone.
                                userControl1x.DisplayBox = 1; if (!MusicTalent.p_is_play_by_sel) { MusicTalent.p_selected_ctl_names = userControl1x.Name + MusicTalent.p_sReturn; }
                                userControl34.Left = userControl1x.Left;
                                // The previous note is found from its unstripped field 2. The
                                // ControlCollection string indexer returns null for an unknown
                                // name, and the check below handles that.
                                s = MusicTalent.p_last_sound_in_beat;
                                if (s != "")
                                {
                                    s1 = MusicTalent.GetColumn(s, 2, "@");
                                    userControl1x = (MyControls.UserControl1)panel1.Controls[s1];
                                    if (userControl1x != null) { if (!MusicTalent.p_is_play_by_sel) { userControl1x.DisplayBox = 0; if (MusicTalent.p_selected_ctl_names == (userControl1x.Name + MusicTalent.p_sReturn)) { MusicTalent.p_selected_ctl_names = ""; } } }
                                }
                                // The whole entry is stored, so the next tick compares entries and
                                // not only names.
                                MusicTalent.p_last_sound_in_beat = MusicTalent.p_sound_array[iTemp1];
                            }
                        }

                    }
                    // Reaching the last entry ends playback. The box is cleared, so ticks stop
                    // entering this branch, the last note is unhighlighted, and the marker's
                    // visibility returns to the p_is_hide_prompt setting.
                    if (iTemp1 >= iTemp4 - 1)
                    {
                        MusicTalent.p_is_playing = false;
                        textBox1.Text = "";
                        s = MusicTalent.p_last_sound_in_beat;
                        if (s != "")
                        {
                            s1 = MusicTalent.GetColumn(s, 2, "@");
                            userControl1x = (MyControls.UserControl1)panel1.Controls[s1];
                            if (userControl1x != null) { if (!MusicTalent.p_is_play_by_sel) { userControl1x.DisplayBox = 0; if (MusicTalent.p_selected_ctl_names == (userControl1x.Name + MusicTalent.p_sReturn)) { MusicTalent.p_selected_ctl_names = ""; } } }
                        }
                        userControl34.Visible = !MusicTalent.p_is_hide_prompt;
                    }
                    #endregion
                }
            }
        }

        #endregion
    }
}
