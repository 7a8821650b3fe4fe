//读盘:SaveToFile的逆操作
namespace MusicTalent
{
    using System;
    using System.Windows.Forms;
    using System.Runtime.Serialization.Formatters.Binary;

    public partial class MusicTalent
    {
        /// <summary>
        /// 乐谱文件里只有本程序的记录类型和System.Drawing的字体/颜色/图像,其它类型一律拒绝.
        /// </summary>
        private class ScoreFileBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Resolves each type named in the file by looking first in the assembly that holds
            /// MusicTalent and then in the assembly that holds System.Drawing.Font. The
            /// assemblyName argument is ignored, so only the type name has to match. A name found
            /// in neither assembly throws a SerializationException, which stops the current
            /// Deserialize call and lands in OpenFromFile's catch block.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Assembly.GetType returns null rather than throwing when the name is not defined
                // there, which is what lets the second lookup and the final null check work.
                Type t = typeof(MusicTalent).Assembly.GetType(typeName);
                if (t == null)
                {
                    t = typeof(System.Drawing.Font).Assembly.GetType(typeName);
                }
                if (t == null)
                {
                    throw new System.Runtime.Serialization.SerializationException("不允许的类型:" + typeName);
                }
                return t;
            }
        }

        /// <summary>
        /// 读盘,SaveToFile的逆操作:先是选项记录([名]=值行,用GetParaValue恢复),然后每个控件一条记录.
        /// 新建一个乐谱窗体(frmMain.NewScoreForm),在它的panel1上按记录建立控件(名称,Tag,属性,
        /// 事件处理同插入时),最后发CMD_AFTER_OPENFILE建立轨道列表.失败时显示错误,返回null.
        /// </summary>
        public static frmMusicTemplate OpenFromFile(string wjm)
        {
            frmMusicTemplate frm = null;
            System.IO.Stream stream = null;
            object obj;
            int i, nCount;
            // The binder is attached before the first Deserialize call, so the counting pass below
            // is checked against the same type rules as the loading pass.
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new ScoreFileBinder();
            // The flag stays set while controls are created and added to the panel. It is cleared
            // further down on both the success path and the failure path, because the catch block
            // swallows the exception.
            p_is_opening = true;
            try
            {
                // FileShare.Read lets other readers open the file but blocks writers while it is
                // loaded. A missing or locked file throws here and goes to the catch block, so the
                // method shows the message and returns null.
                stream = new System.IO.FileStream(wjm, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                // 第一遍只数记录个数,供进度条用
                nCount = 0;
                // Deserializes every record in full only to count them. For example, an option
                // record plus three controls gives nCount = 4. A damaged or disallowed record
                // therefore fails in this pass, before any score form has been created.
                while (stream.Position < stream.Length)
                {
                    formatter.Deserialize(stream);
                    nCount++;
                }
                // Rewinds so the second pass starts again at the option record. The loop below
                // relies on reading exactly as many records as this pass counted.
                stream.Seek(0L, System.IO.SeekOrigin.Begin);
                // The first record must be the option record. Any other type throws
                // InvalidCastException, which is handled in the catch block while frm is still
                // null.
                Option_Info_SAVE_New op0 = (Option_Info_SAVE_New)formatter.Deserialize(stream);
                // If NewScoreForm returns null, the whole restore is skipped. The stream is closed
                // and null is returned without any message.
                frm = frmMain.NewScoreForm(wjm);
                if (frm != null)
                {
                    // 选项在窗体Load之前恢复(Load按纸张和放大倍数初始化)
                    SetOptionInfo(op0.s_OptionInfo);
                    frm.Show();
                    // Load清空了轨道备注
                    string s = GetParaValue(op0.s_OptionInfo, "[p_track_remark_text]");
                    // Restores one remark for each track index from 0 to p_max_tracks_count - 1.
                    // Item i is the i-th comma-separated column, and the text after its first
                    // colon is kept: "0:Flute" becomes "Flute". An item with no colon is kept
                    // whole, because IndexOf returns -1 and adding 1 makes the start index 0.
                    for (i = 0; i < MusicTalent.p_max_tracks_count; i++)
                    {
                        string sItem = GetColumn(s, i, ",");
                        MusicTalent.p_track_remark_text[i] = sItem.Substring(sItem.IndexOf(":") + 1);
                    }
                    // 存盘的位置是相对内容的,减去滚动值成为显示位置
                    int HScrollValue = frm.panel1.HorizontalScroll.Value;
                    int VScrollValue = frm.panel1.VerticalScroll.Value;
                    frmMain.toolStripProgressBar1.Value = 0;
                    // Maximum is nCount but the loop stops at nCount - 1, so the bar ends one step
                    // short of full. It is set back to 0 after loading.
                    frmMain.toolStripProgressBar1.Maximum = nCount;
                    // Starts at 1 because record 0, the options, has already been read. This makes
                    // the loop read exactly the remaining nCount - 1 records.
                    for (i = 1; i < nCount; i++)
                    {
                        // Pumps pending window messages so the progress bar repaints and the
                        // window stays responsive while a long file loads.
                        System.Windows.Forms.Application.DoEvents();
                        frmMain.toolStripProgressBar1.Value = i;
                        // Each record is turned into a control by its runtime type, with six
                        // record classes mapped to UserControl1 through UserControl6. A type the
                        // binder allows but no branch matches leaves ctl null, and that record is
                        // skipped.
                        obj = formatter.Deserialize(stream);
                        Control ctl = null;
                        if (obj is MusicSong_Detail_Save_New)
                        {
                            MusicSong_Detail_Save_New c_ctl_save_1 = (MusicSong_Detail_Save_New)obj;
                            // A new control gets every saved property copied one by one. Name and
                            // Tag come first, then content, colours and font, and position and
                            // size last.
                            MyControls.UserControl1 c_ctl_1 = new MyControls.UserControl1();
                            c_ctl_1.Name = c_ctl_save_1.Name;
                            c_ctl_1.Tag = c_ctl_save_1.Tag;
                            c_ctl_1.Sound_level = c_ctl_save_1.Sound_level;
                            c_ctl_1.MusicSymbol = c_ctl_save_1.MusicSymbol;
                            c_ctl_1.DevidedBy = c_ctl_save_1.DevidedBy;
                            c_ctl_1.DevidedByBak = c_ctl_save_1.DevidedByBak;
                            c_ctl_1.AttachingPoint = c_ctl_save_1.AttachingPoint;
                            c_ctl_1.Half_Up_Down = c_ctl_save_1.Half_Up_Down;
                            c_ctl_1.HideWords = c_ctl_save_1.HideWords;
                            c_ctl_1.LeftDecoratedSound_Symbol = c_ctl_save_1.LeftDecoratedSound_Symbol;
                            c_ctl_1.LeftDecoratedSound_Level = c_ctl_save_1.LeftDecoratedSound_Level;
                            c_ctl_1.LeftDecoratedSound_DevidedBy = c_ctl_save_1.LeftDecoratedSound_DevidedBy;
                            c_ctl_1.LeftDecoratedSound_remark = c_ctl_save_1.LeftDecoratedSound_remark;
                            c_ctl_1.LeftSound_Volume = c_ctl_save_1.LeftSound_Volume;
                            c_ctl_1.LeftHalf_Up_Down = c_ctl_save_1.LeftHalf_Up_Down;
                            c_ctl_1.LeftDecoratedType = c_ctl_save_1.LeftDecoratedType;
                            c_ctl_1.RightDecoratedSound_Symbol = c_ctl_save_1.RightDecoratedSound_Symbol;
                            c_ctl_1.RightDecoratedSound_Level = c_ctl_save_1.RightDecoratedSound_Level;
                            c_ctl_1.RightDecoratedSound_DevidedBy = c_ctl_save_1.RightDecoratedSound_DevidedBy;
                            c_ctl_1.RightDecoratedSound_remark = c_ctl_save_1.RightDecoratedSound_remark;
                            c_ctl_1.RightSound_Volume = c_ctl_save_1.RightSound_Volume;
                            c_ctl_1.RightHalf_Up_Down = c_ctl_save_1.RightHalf_Up_Down;
                            c_ctl_1.RightDecoratedType = c_ctl_save_1.RightDecoratedType;
                            c_ctl_1.Top_Sound_Remark1 = c_ctl_save_1.Top_Sound_Remark1;
                            c_ctl_1.Top_Sound_Remark2 = c_ctl_save_1.Top_Sound_Remark2;
                            c_ctl_1.Word1 = c_ctl_save_1.Word1;
                            c_ctl_1.Word2 = c_ctl_save_1.Word2;
                            c_ctl_1.Word3 = c_ctl_save_1.Word3;
                            c_ctl_1.Word4 = c_ctl_save_1.Word4;
                            c_ctl_1.Word5 = c_ctl_save_1.Word5;
                            c_ctl_1.Word6 = c_ctl_save_1.Word6;
                            c_ctl_1.LeftArcHeight = c_ctl_save_1.LeftArcHeight;
                            c_ctl_1.RightArcHeight = c_ctl_save_1.RightArcHeight;
                            c_ctl_1.LabelFont = c_ctl_save_1.LabelFont;
                            c_ctl_1.ForeColor_LeftDecorate = c_ctl_save_1.ForeColor_LeftDecorate;
                            c_ctl_1.ForeColor_RightDecorate = c_ctl_save_1.ForeColor_RightDecorate;
                            c_ctl_1.ForeColor_Symbol = c_ctl_save_1.ForeColor_Symbol;
                            c_ctl_1.ForeColor_UnderScore = c_ctl_save_1.ForeColor_UnderScore;
                            c_ctl_1.ForeColor_Word = c_ctl_save_1.ForeColor_Word;
                            // 音符,高低和时值会重算符号位置和大小,存盘值最后设
                            c_ctl_1.Sound_symbol_top = c_ctl_save_1.Sound_symbol_top;
                            // In every branch, size and position are assigned after the content
                            // properties. The saved geometry is therefore the final value,
                            // whatever the earlier setters did to the control.
                            c_ctl_1.Width = c_ctl_save_1.Width;
                            c_ctl_1.Height = c_ctl_save_1.Height;
                            // Saved coordinates are relative to the content, so the current scroll
                            // offset is subtracted to get the on-screen position the panel
                            // expects.
                            c_ctl_1.Left = c_ctl_save_1.Left - HScrollValue;
                            c_ctl_1.Top = c_ctl_save_1.Top - VScrollValue;
                            ctl = c_ctl_1;
                        }
                        else if (obj is Instrument_Info_SAVE_Old)
                        {
                            Instrument_Info_SAVE_Old c_ctl_save_2 = (Instrument_Info_SAVE_Old)obj;
                            // The instrument record carries no font, unlike the note, section and
                            // label records. Only its colour, tone, instrument, beat and tempo
                            // values are restored.
                            MyControls.UserControl2 c_ctl_2 = new MyControls.UserControl2();
                            c_ctl_2.Name = c_ctl_save_2.Name;
                            c_ctl_2.Tag = c_ctl_save_2.Tag;
                            c_ctl_2.BaseTone = c_ctl_save_2.BaseTone;
                            c_ctl_2.BigBaseTone = c_ctl_save_2.BigBaseTone;
                            c_ctl_2.InstrumentNo = c_ctl_save_2.InstrumentNo;
                            c_ctl_2.BeatStruct = c_ctl_save_2.BeatStruct;
                            c_ctl_2.BeatsPerMinute = c_ctl_save_2.BeatsPerMinute;
                            c_ctl_2.ForeColor_Word = c_ctl_save_2.ForeColor_Word;
                            c_ctl_2.Width = c_ctl_save_2.Width;
                            c_ctl_2.Height = c_ctl_save_2.Height;
                            c_ctl_2.Left = c_ctl_save_2.Left - HScrollValue;
                            c_ctl_2.Top = c_ctl_save_2.Top - VScrollValue;
                            ctl = c_ctl_2;
                        }
                        else if (obj is Section_Info_SAVE_Old)
                        {
                            // 节线和重复标志(GROUP)都存为节线记录
                            Section_Info_SAVE_Old c_ctl_save_3 = (Section_Info_SAVE_Old)obj;
                            MyControls.UserControl3 c_ctl_3 = new MyControls.UserControl3();
                            c_ctl_3.Name = c_ctl_save_3.Name;
                            c_ctl_3.Tag = c_ctl_save_3.Tag;
                            c_ctl_3.SectionName = c_ctl_save_3.SectionName;
                            c_ctl_3.RepeatTimes = c_ctl_save_3.RepeatTimes;
                            c_ctl_3.LineColor = c_ctl_save_3.LineColor;
                            c_ctl_3.LabelFont = c_ctl_save_3.LabelFont;
                            c_ctl_3.Width = c_ctl_save_3.Width;
                            c_ctl_3.Height = c_ctl_save_3.Height;
                            c_ctl_3.Left = c_ctl_save_3.Left - HScrollValue;
                            c_ctl_3.Top = c_ctl_save_3.Top - VScrollValue;
                            // 空格同插入时:隐藏空格模式下不显示
                            if (c_ctl_3.SectionName == "DECOR=A50")
                            {
                                c_ctl_3.Visible = !MusicTalent.p_is_hide_space;
                            }
                            ctl = c_ctl_3;
                        }
                        else if (obj is Graphic_Info_SAVE_New)
                        {
                            Graphic_Info_SAVE_New c_ctl_save_4 = (Graphic_Info_SAVE_New)obj;
                            // The graphic control keeps the names of its left and right neighbour
                            // controls, plus a vertical distance from the left one. Only the names
                            // are stored, so the neighbours are looked up by name rather than held
                            // as references.
                            MyControls.UserControl4 c_ctl_4 = new MyControls.UserControl4();
                            c_ctl_4.Name = c_ctl_save_4.Name;
                            c_ctl_4.Tag = c_ctl_save_4.Tag;
                            c_ctl_4.Graphic_Name = c_ctl_save_4.Graphic_Name;
                            c_ctl_4.Left_Ctl_Name = c_ctl_save_4.Left_Ctl_Name;
                            c_ctl_4.Right_Ctl_Name = c_ctl_save_4.Right_Ctl_Name;
                            c_ctl_4.VerticalDistanceFromLeftCtl = c_ctl_save_4.VerticalDistanceFromLeftCtl;
                            c_ctl_4.ForeColor_Word = c_ctl_save_4.ForeColor_Word;
                            c_ctl_4.Width = c_ctl_save_4.Width;
                            c_ctl_4.Height = c_ctl_save_4.Height;
                            c_ctl_4.Left = c_ctl_save_4.Left - HScrollValue;
                            c_ctl_4.Top = c_ctl_save_4.Top - VScrollValue;
                            ctl = c_ctl_4;
                        }
                        else if (obj is Label_Info_SAVE_New)
                        {
                            Label_Info_SAVE_New c_ctl_save_5 = (Label_Info_SAVE_New)obj;
                            MyControls.UserControl5 c_ctl_5 = new MyControls.UserControl5();
                            c_ctl_5.Name = c_ctl_save_5.Name;
                            c_ctl_5.Tag = c_ctl_save_5.Tag;
                            c_ctl_5.LabelType = c_ctl_save_5.LabelType;
                            c_ctl_5.LabelFont = c_ctl_save_5.LabelFont;
                            c_ctl_5.LabelText = c_ctl_save_5.LabelText;
                            // The source property is read under its own spelling, LabelFoeColor,
                            // and written to LabelForeColor.
                            c_ctl_5.LabelForeColor = c_ctl_save_5.LabelFoeColor;
                            c_ctl_5.Left_Ctl_Name = c_ctl_save_5.Left_Ctl_Name;
                            c_ctl_5.Right_Ctl_Name = c_ctl_save_5.Right_Ctl_Name;
                            c_ctl_5.VerticalDistanceFromLeftCtl = c_ctl_save_5.VerticalDistanceFromLeftCtl;
                            c_ctl_5.Width = c_ctl_save_5.Width;
                            c_ctl_5.Height = c_ctl_save_5.Height;
                            c_ctl_5.Left = c_ctl_save_5.Left - HScrollValue;
                            c_ctl_5.Top = c_ctl_save_5.Top - VScrollValue;
                            ctl = c_ctl_5;
                        }
                        else if (obj is Picture_Info_SAVE_New)
                        {
                            Picture_Info_SAVE_New c_ctl_save_6 = (Picture_Info_SAVE_New)obj;
                            MyControls.UserControl6 c_ctl_6 = new MyControls.UserControl6();
                            c_ctl_6.Name = c_ctl_save_6.Name;
                            c_ctl_6.Tag = c_ctl_save_6.Tag;
                            c_ctl_6.Picture_Name = c_ctl_save_6.Picture_Name;
                            c_ctl_6.Picture_Type = c_ctl_save_6.Picture_Type;
                            c_ctl_6.Left_Ctl_Name = c_ctl_save_6.Left_Ctl_Name;
                            c_ctl_6.Right_Ctl_Name = c_ctl_save_6.Right_Ctl_Name;
                            c_ctl_6.VerticalDistanceFromLeftCtl = c_ctl_save_6.VerticalDistanceFromLeftCtl;
                            // Picture_Info comes straight from the record. Any image data it holds
                            // must be a type the binder can resolve from the System.Drawing
                            // assembly.
                            c_ctl_6.Picture_Info = c_ctl_save_6.Picture_Info;
                            c_ctl_6.Width = c_ctl_save_6.Width;
                            c_ctl_6.Height = c_ctl_save_6.Height;
                            c_ctl_6.Left = c_ctl_save_6.Left - HScrollValue;
                            c_ctl_6.Top = c_ctl_save_6.Top - VScrollValue;
                            ctl = c_ctl_6;
                        }
                        if (ctl != null)
                        {
                            // Controls are added in file order, one per recognised record. The
                            // order they were saved in is therefore the order they are added to
                            // the panel.
                            frm.AddObjectToPanel(ctl);
                        }
                    }
                }
                // Closes the stream on the success path. The catch block closes it on failure, so
                // the file handle is released either way.
                stream.Close();
            }
            catch (System.Exception theException)
            {
                // Only the exception message is shown. frm is not reset: it stays null if the
                // failure came before NewScoreForm, and otherwise holds the form built so far.
                MessageBox.Show(theException.Message);
                if (stream != null)
                {
                    stream.Close();
                }
            }
            // Runs after both the success path and the failure path, so the progress bar and the
            // opening flag are always reset before returning.
            frmMain.toolStripProgressBar1.Value = 0;
            p_is_opening = false;
            if (frm != null)
            {
                // Set after all controls are added, so a freshly opened score starts out marked as
                // unedited.
                p_has_been_edited = false;
                // The command is written only when a form exists, and only after p_is_opening has
                // been cleared. The form then handles it with the opening flag already off.
                frm.textBox1.Text = "CMD_AFTER_OPENFILE";
            }
            return frm;
        }

        /// <summary>
        /// 从选项记录恢复SaveToFile写的各个选项(轨道备注除外,由窗体Load之后恢复)
        /// </summary>
        private static void SetOptionInfo(string s)
        {
            // Boolean options are true only when the stored text equals true.ToString(). Any other
            // text fails the exact comparison and gives false.
            string sTrue = true.ToString();
            // Integer options go through MyConvertToInt32 on the text that GetParaValue finds
            // under each bracketed key.
            MusicTalent.p_pos_y1_mod_by = MyConvertToInt32(GetParaValue(s, "[p_pos_y1_mod_by]"));
            MusicTalent.p_pos_y2_mod_by = MyConvertToInt32(GetParaValue(s, "[p_pos_y2_mod_by]"));
            MusicTalent.p_is_section_in_same_column = GetParaValue(s, "[p_is_section_in_same_column]") == sTrue;
            MusicTalent.p_is_hide_prompt = GetParaValue(s, "[p_is_hide_prompt]") == sTrue;
            MusicTalent.p_is_hide_sound = GetParaValue(s, "[p_is_hide_sound]") == sTrue;
            MusicTalent.p_is_hide_space = GetParaValue(s, "[p_is_hide_space]") == sTrue;
            MusicTalent.p_is_hide_page_break = GetParaValue(s, "[p_is_hide_page_break]") == sTrue;
            MusicTalent.p_word_lines = MyConvertToInt32(GetParaValue(s, "[p_word_lines]"));
            MusicTalent.p_fivelines_lines = MyConvertToInt32(GetParaValue(s, "[p_fivelines_lines]"));
            MusicTalent.p_dlt_y_for_5flines = MyConvertToInt32(GetParaValue(s, "[p_dlt_y_for_5flines]"));
            // Print settings are parsed as decimal and then cast to double, the type the static
            // fields hold.
            MusicTalent.p_print_enlarge_rate = (double)MyConvertToDecimal(GetParaValue(s, "[p_print_enlarge_rate]"));
            MusicTalent.p_print_margin_left = (double)MyConvertToDecimal(GetParaValue(s, "[p_print_margin_left]"));
            MusicTalent.p_print_margin_top = (double)MyConvertToDecimal(GetParaValue(s, "[p_print_margin_top]"));
            MusicTalent.p_print_margin_right = (double)MyConvertToDecimal(GetParaValue(s, "[p_print_margin_right]"));
            MusicTalent.p_print_margin_bottom = (double)MyConvertToDecimal(GetParaValue(s, "[p_print_margin_bottom]"));
            MusicTalent.p_print_is_landscape = GetParaValue(s, "[p_print_is_landscape]") == sTrue;
            MusicTalent.p_print_papersize_width = (double)MyConvertToDecimal(GetParaValue(s, "[p_print_papersize_width]"));
            MusicTalent.p_print_papersize_height = (double)MyConvertToDecimal(GetParaValue(s, "[p_print_papersize_height]"));
            // Paper name and paper kind are kept as the raw stored text, with no conversion.
            MusicTalent.p_print_papersize_papername = GetParaValue(s, "[p_print_papersize_papername]");
            MusicTalent.p_print_papersize_kind = GetParaValue(s, "[p_print_papersize_kind]");
            MusicTalent.p_page_count = MyConvertToInt32(GetParaValue(s, "[p_page_count]"));
            MusicTalent.p_label99_tag = GetParaValue(s, "[p_label99_tag]");
            MusicTalent.p_is_section_auto_create = GetParaValue(s, "[p_is_section_auto_create]") == sTrue;
            // Track and track-group settings are restored as the raw strings from the record; this
            // method does not parse them.
            MusicTalent.p_tracks_that_section_not_auto_create = GetParaValue(s, "[p_tracks_that_section_not_auto_create]");
            MusicTalent.p_tracks_that_section_not_in_same_column = GetParaValue(s, "[p_tracks_that_section_not_in_same_column]");
            MusicTalent.p_track_groups_that_section_should_in_same_column = GetParaValue(s, "[p_track_groups_that_section_should_in_same_column]");
            MusicTalent.p_track_groups_that_section_should_in_same_time = GetParaValue(s, "[p_track_groups_that_section_should_in_same_time]");
            MusicTalent.p_track_groups_dlt_x_values = GetParaValue(s, "[p_track_groups_dlt_x_values]");
            MusicTalent.p_track_groups_repeat_times = GetParaValue(s, "[p_track_groups_repeat_times]");
            MusicTalent.p_tracks_which_are_empty = GetParaValue(s, "[p_tracks_which_are_empty]");
            MusicTalent.p_track_nos_which_have_diff_word_lines = GetParaValue(s, "[p_track_nos_which_have_diff_word_lines]");
            MusicTalent.p_is_need_arrange_by_same_time = GetParaValue(s, "[p_is_need_arrange_by_same_time]") == sTrue;
            MusicTalent.p_is_using_mono_color = GetParaValue(s, "[p_is_using_mono_color]") == sTrue;
            // Colours are stored as 32-bit ARGB integers, and Color.FromArgb(int) unpacks alpha,
            // red, green and blue from them. For example, -16777216 (0xFF000000) becomes opaque
            // black.
            MusicTalent.p_def1_cForeColor_Symbol = System.Drawing.Color.FromArgb(MyConvertToInt32(GetParaValue(s, "[p_def1_cForeColor_Symbol]")));
            MusicTalent.p_def1_cForeColor_Word = System.Drawing.Color.FromArgb(MyConvertToInt32(GetParaValue(s, "[p_def1_cForeColor_Word]")));
            MusicTalent.p_def1_cForeColor_UnderScore = System.Drawing.Color.FromArgb(MyConvertToInt32(GetParaValue(s, "[p_def1_cForeColor_UnderScore]")));
            MusicTalent.p_def1_cForeColor_LeftDecorate = System.Drawing.Color.FromArgb(MyConvertToInt32(GetParaValue(s, "[p_def1_cForeColor_LeftDecorate]")));
            MusicTalent.p_def1_cForeColor_RightDecorate = System.Drawing.Color.FromArgb(MyConvertToInt32(GetParaValue(s, "[p_def1_cForeColor_RightDecorate]")));
            MusicTalent.p_def2_cForeColor_Word = System.Drawing.Color.FromArgb(MyConvertToInt32(GetParaValue(s, "[p_def2_cForeColor_Word]")));
            MusicTalent.p_def3_cLineColor = System.Drawing.Color.FromArgb(MyConvertToInt32(GetParaValue(s, "[p_def3_cLineColor]")));
            MusicTalent.p_def4_cForeColor_Word = System.Drawing.Color.FromArgb(MyConvertToInt32(GetParaValue(s, "[p_def4_cForeColor_Word]")));
            MusicTalent.p_def5_cLabelForeColor = System.Drawing.Color.FromArgb(MyConvertToInt32(GetParaValue(s, "[p_def5_cLabelForeColor]")));
            MusicTalent.p_cur_distance_for_symbols = MyConvertToInt32(GetParaValue(s, "[p_cur_distance_for_symbols]"));
            MusicTalent.p_page_no_of_first_page = MyConvertToInt32(GetParaValue(s, "[p_page_no_of_first_page]"));
            MusicTalent.p_manual_page_count = MyConvertToInt32(GetParaValue(s, "[p_manual_page_count]"));
            // The page-number format and left/right arrangement are kept as stored strings. The
            // numeric page settings around them go through MyConvertToInt32.
            MusicTalent.p_page_no_format = GetParaValue(s, "[p_page_no_format]");
            MusicTalent.p_page_no_lr_arrangement = GetParaValue(s, "[p_page_no_lr_arrangement]");
            MusicTalent.p_page_no_dlt_y_from_bottom_margin = MyConvertToInt32(GetParaValue(s, "[p_page_no_dlt_y_from_bottom_margin]"));
            // Only the left position of the track remarks is restored here. The remark texts are
            // filled in by OpenFromFile after the form has been shown.
            MusicTalent.p_track_remark_left = MyConvertToInt32(GetParaValue(s, "[p_track_remark_left]"));
        }
    }
}
