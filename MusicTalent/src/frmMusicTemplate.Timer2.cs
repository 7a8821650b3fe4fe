/*
 * Runs a periodic editor tick and the grid, resize, close and copy handlers of the score-editing
 * form. Most state is shared through static fields on MusicTalent: other code raises one-shot
 * flags or leaves a pending palette item in p_cur_graphic_name, and the tick consumes them. The
 * order is to sync the current control, recolour the panel, reposition selected controls, dispatch
 * the pending item, then refresh the prompt line and record the scroll state. Leaving a grid cell
 * spreads its words across columns and pushes each value into the matching UserControl1 through
 * UpdateDGVCellValueToControl. CopyDGV uses listBox1 as a sorting buffer before filling the
 * clipboard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MusicTalent
{
    public partial class frmMusicTemplate : Form
    {
        /// <summary>
        /// The whole body is skipped while a file is opening or saving. Each one-shot flag is
        /// cleared before its work runs, so a flag raised again during that work is picked up on a
        /// later tick rather than lost.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            //需要在鼠标事件中进行，这是用来控制重绘屏幕的时间的，
            if ((!MusicTalent.p_is_opening) && (!MusicTalent.p_is_saving))
            {
                //先进行鼠标左键按下操作的处理，后进行选中后的下一步的操作
                String s;
                // Scratch variables shared by many branches below; s1 and i2 in particular are
                // reassigned in several places, so their values do not carry meaning from one
                // block to the next.
                int i, i1, i2, i3;
                String s1 = "", s2, sName;
                int iTag;
                // Every editing step sits inside this block, so nothing is synced, recoloured,
                // moved or inserted during playback; the prompt line and scroll tracking further
                // down still run while playing.
                if (!MusicTalent.p_is_playing)
                {
                    // Outside cursor mode the form's editor settings are pushed onto
                    // userControl1x, which is the same field UpdateDGVCellValueToControl assigns.
                    // Inside cursor mode GetObjectInfo runs instead.
                    if (!MusicTalent.p_is_in_cursor_mode)
                    {
                        //选中状态时，修改为选中项的属性
                        if (MusicTalent.p_type_of_control_cur_putting == "SOUND")
                        {
                            if (userControl1x != null)
                            {
                                // b is true for a chord or drum symbol. SetSoundInfo's flag is
                                // therefore true only when the note is not taken from the mouse
                                // and is not chord/drum; SetChordAndDrum runs whatever b is.
                                Boolean b = MusicTalent.is_Symbol_for_CRD_or_DRM(userControl1x.MusicSymbol);
                                SetSoundInfo(userControl1x, ((!MusicTalent.p_is_get_music_from_mouse) && (!b)));
                                MusicTalent.SetChordAndDrum(userControl1x, userControl1x.MusicSymbol);
                            }
                        }
                    }
                    else
                    {
                        GetObjectInfo();
                    }

                    if (MusicTalent.p_is_need_check_color)
                    {
                        // Cleared before the loop. If DoEvents inside the loop sets the flag
                        // again, the whole panel is recoloured again on the next tick.
                        MusicTalent.p_is_need_check_color = false;
                        //颜色发生变化，则修改选项不同的背景颜色
                        foreach (Control ctl in panel1.Controls)
                        {
                            Application.DoEvents();
                            sName = ctl.Name;
                            // The type code comes from the control's name, and the cast below
                            // relies on that code matching the control's class. A control whose
                            // code matches none of the five branches keeps its colours.
                            int it1 = MusicTalent.GetTypeOfControl(sName);
                            if (it1 == MusicTalent.p_const_type_sound)
                            {
                                // The loop's own control is recoloured (a lookup by name finds
                                // nothing once DoEvents has let another handler delete it).
                                MyControls.UserControl1 mUserControl1 = (MyControls.UserControl1)ctl;
                                // Sound controls take all five foreground colours from the p_def1
                                // defaults; each other type has a single colour to update.
                                mUserControl1.ForeColor_Symbol = MusicTalent.p_def1_cForeColor_Symbol;
                                mUserControl1.ForeColor_UnderScore = MusicTalent.p_def1_cForeColor_UnderScore;
                                mUserControl1.ForeColor_Word = MusicTalent.p_def1_cForeColor_Word;
                                mUserControl1.ForeColor_LeftDecorate = MusicTalent.p_def1_cForeColor_LeftDecorate;
                                mUserControl1.ForeColor_RightDecorate = MusicTalent.p_def1_cForeColor_RightDecorate;
                            }
                            else if (it1 == MusicTalent.p_const_type_instrument)
                            {
                                MyControls.UserControl2 mUserControl2 = (MyControls.UserControl2)ctl;
                                mUserControl2.ForeColor_Word = MusicTalent.p_def2_cForeColor_Word;
                            }
                            else if (it1 == MusicTalent.p_const_type_section)
                            {
                                MyControls.UserControl3 mUserControl3 = (MyControls.UserControl3)ctl;
                                mUserControl3.LineColor = MusicTalent.p_def3_cLineColor;
                            }
                            else if (it1 == MusicTalent.p_const_type_graphic)
                            {
                                MyControls.UserControl4 mUserControl4 = (MyControls.UserControl4)ctl;
                                mUserControl4.ForeColor_Word = MusicTalent.p_def4_cForeColor_Word;
                            }
                            else if (it1 == MusicTalent.p_const_type_remark)
                            {
                                MyControls.UserControl5 mUserControl5 = (MyControls.UserControl5)ctl;
                                mUserControl5.LabelForeColor = MusicTalent.p_def5_cLabelForeColor;
                            }
                        }
                    }

                    //修改编辑界面中选中的控件的位子
                    //先修改位置辅助符，再修改控件
                    if (MusicTalent.p_is_need_check_controls_top)
                    {
                        // Reset first, so one raise of the flag repositions the selection once.
                        MusicTalent.p_is_need_check_controls_top = false;
                        string s3 = GetSelectedControlNames();
                        // s3 holds names each followed by p_sReturn, so the separator count equals
                        // the name count: two names give i2 = 2 and the loop reads fields 0 and 1.
                        i2 = MusicTalent.CountOfString(s3, MusicTalent.p_sReturn);
                        for (i = 0; i < i2; i++)
                        {
                            sName = MusicTalent.GetColumn(s3, i, MusicTalent.p_sReturn);
                            // A missing field comes back as null and is skipped rather than looked
                            // up in panel1.
                            if (sName != null)
                            {
                                int it2 = MusicTalent.GetTypeOfControl(sName);
                                if (it2 == MusicTalent.p_const_type_sound)
                                {
                                    try
                                    {
                                        // IsAccessible acts as a "still to be placed" mark here:
                                        // only marked sound controls move, and the mark is cleared
                                        // at once. The tuplet branch further down sets it to true
                                        // before raising the top-check flag.
                                        if (panel1.Controls[sName].IsAccessible) //IsAccessible当为true时则进行控制，其它情况是已经控制过了
                                        {
                                            MyControls.UserControl1 mUserControl1 = (MyControls.UserControl1)panel1.Controls[sName];
                                            mUserControl1.IsAccessible = false; //已经处理过
                                            // The first comma field of Tag is the control's
                                            // sequence number. Convert.ToInt16 throws on
                                            // non-numeric text or values outside -32768..32767;
                                            // the empty catch then leaves the control where it
                                            // was, with its mark already cleared.
                                            i3 = Convert.ToInt16(MusicTalent.GetColumn(mUserControl1.Tag.ToString(), 0, ","));
                                            i1 = MusicTalent.MyGetPosYFromTag(i3.ToString());
                                            // Example: with position y 200, Sound_symbol_top 30
                                            // and scroll value 50, Top = 200 - 30 - 50 - 4 = 116.
                                            // Subtracting the scroll value converts the position
                                            // to panel client coordinates.
                                            mUserControl1.Top = i1 - mUserControl1.Sound_symbol_top - panel1.VerticalScroll.Value - 4;
                                            MusicTalent.SetChordAndDrum(mUserControl1, mUserControl1.MusicSymbol);
                                            // Whether the extend panel is shown follows label91's
                                            // current visibility.
                                            SetExtendPanel(mUserControl1, this.label91.Visible);
                                        }
                                    }
                                    catch { }
                                }
                                else if (it2 == MusicTalent.p_const_type_section)
                                {
                                    try
                                    {
                                        // Section controls have no IsAccessible check, so every
                                        // selected section is repositioned on each pass; the mark
                                        // is still cleared.
                                        MyControls.UserControl3 mUserControl3 = (MyControls.UserControl3)panel1.Controls[sName];
                                        mUserControl3.IsAccessible = false; //已经处理过
                                        i3 = Convert.ToInt16(MusicTalent.GetColumn(mUserControl3.Tag.ToString(), 0, ","));
                                        i1 = MusicTalent.MyGetPosYFromTag(i3.ToString());
                                        // The vertical offset is a quarter of the height, plus 8
                                        // when the section name has a TOP_REM other than
                                        // TOP_REM=A50. Example: height 40 with TOP_REM=A53 gives
                                        // 10 + 8 = 18, and with y 200 and scroll 0, Top = 200 - 18
                                        // - 0 - 4 = 178.
                                        i2 = mUserControl3.Height / 4;
                                        s1 = mUserControl3.sSectionName;

                                        //测试验证样式时的特殊情况
                                        if (s1.IndexOf("TOP_REM") >= 0)
                                        {
                                            if (s1.IndexOf("TOP_REM=A50") < 0)
                                            {
                                                i2 = i2 + 8;
                                            }
                                        }

                                        mUserControl3.Top = i1 - i2 - panel1.VerticalScroll.Value - 4;
                                    }
                                    catch { }
                                }
                                else if (it2 == MusicTalent.p_const_type_group)
                                {
                                    try
                                    {
                                        //双节线的循环次数发生了变化，重新计算轨道的循环次数
                                        MyControls.UserControl3 mUserControl3 = (MyControls.UserControl3)panel1.Controls[sName];
                                        // For a repeat group, the key is the second "_" field of
                                        // the upper-cased name's part before ":". For example,
                                        // name "grp_2:x" with RepeatTimes 3 puts "2=3," in front
                                        // of the stored string. getFormattedTrackGroupRepeatTimes
                                        // then decides the final form, including how duplicate
                                        // keys are handled.
                                        s = mUserControl3.SectionName.ToUpper();
                                        iTag = mUserControl3.RepeatTimes;
                                        s1 = MusicTalent.GetColumn(s, 0, ":");
                                        s2 = MusicTalent.GetColumn(s1, 1, "_");
                                        s1 = MusicTalent.p_track_groups_repeat_times;
                                        s1 = s2 + "=" + iTag.ToString() + "," + s1;
                                        MusicTalent.p_track_groups_repeat_times = MusicTalent.getFormattedTrackGroupRepeatTimes(s1);
                                    }
                                    catch { }
                                }
                            }
                        }
                    }
                    //以上是修改编辑界面中选中的控件的位子

                    //编辑是对编辑界面中图像的操作2，是图像选中后，对鼠标要进行的下一步操作
                    if (MusicTalent.p_cur_graphic_name != "")
                    {
                        // MusicTalent.p_cur_graphic_name = "和弦类_e-1,TAG:TEXT=2^e-1/>"
                        if (MusicTalent.p_cur_graphic_name.IndexOf("和弦类") == 0)
                        {
                            // The pending name is cleared before inserting so the same item does
                            // not fire again. The text after the first comma is appended to
                            // "CRD=", and the drum branch below does the same with "DRM=".
                            s = MusicTalent.p_cur_graphic_name;
                            MusicTalent.p_cur_graphic_name = "";
                            InsertSound("CRD=" + MusicTalent.GetColumn(s, 1, ","), true);
                        }
                        else if (MusicTalent.p_cur_graphic_name.IndexOf("鼓点类") == 0)
                        {
                            s = MusicTalent.p_cur_graphic_name;
                            MusicTalent.p_cur_graphic_name = "";
                            InsertSound("DRM=" + MusicTalent.GetColumn(s, 1, ","), true);
                        }
                        else if (((MusicTalent.p_cur_graphic_name.IndexOf("音符上装饰_") == 0) ||
                        (MusicTalent.p_cur_graphic_name.IndexOf("节线上装饰_") == 0)) &&
                        (MusicTalent.p_cur_graphic_name.IndexOf(",TAG:") >= 0))
                        {
                            // Decoration items need ",TAG:"; the code is the text after "CODE="
                            // inside the tag. Empty text adds nothing, while the word NULL is sent
                            // as an empty code. This branch leaves the name for the clear after
                            // the dispatch chain.
                            s = MusicTalent.p_cur_graphic_name;
                            s = MusicTalent.GetColumn(s, 1, ",TAG:");
                            s = MusicTalent.GetColumn(s, 1, "CODE=");
                            if (s != "")
                            {
                                if (s == "NULL")
                                {
                                    s = "";
                                }
                                SelectedControlsAddingTopSoundRemark(0, s);
                            }
                        }
                        else if (MusicTalent.p_cur_graphic_name == "音符上装饰_笛子类_长颤音")
                        {
                            // This name also starts with 音符上装饰_, so it reaches this branch only
                            // when it has no ",TAG:"; a tagged version goes to the decoration
                            // branch above.
                            SelectedControlsAddingConnectedGraphic("TR=N", true);
                        }
                        else if (MusicTalent.p_cur_graphic_name.IndexOf("音符上装饰_特殊符号") >= 0 ||
                        (MusicTalent.p_cur_graphic_name.IndexOf("节线上装饰_特殊符号") >= 0))
                        {
                            // The name and p_s2 are cleared before the modal dialog, which returns
                            // its choice in p_s2. An empty result after the dialog adds nothing.
                            MusicTalent.p_cur_graphic_name = "";
                            MusicTalent.p_s2 = "";
                            frmGetSymbol f1 = new frmGetSymbol();
                            f1.ShowDialog();
                            s = MusicTalent.p_s2;

                            if (s != "")
                            {
                                // The current special-symbol font is appended as
                                // "={family/size/style}"; for example, family F at size 12 bold
                                // gives "S:" + symbol + "={F/12/Bold}".
                                s1 = "={" + MusicTalent.p_cur_special_symbols_font.FontFamily.Name + "/" + MusicTalent.p_cur_special_symbols_font.Size.ToString() +
                                "/" + MusicTalent.p_cur_special_symbols_font.Style.ToString() + "}";
                                SelectedControlsAddingTopSoundRemark(0, "S:" + s + s1);
                            }
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用1_连音0")
                        {
                            // The four slur items differ only in the ARC code passed; all of them
                            // apply to the selection above the notes.
                            SelectedControlsAddingConnectedGraphic("ARC=N", true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用1_连音1")
                        {
                            SelectedControlsAddingConnectedGraphic("ARC1=N", true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用1_连音2")
                        {
                            SelectedControlsAddingConnectedGraphic("ARC2=N", true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用1_连音3")
                        {
                            SelectedControlsAddingConnectedGraphic("ARC3=N", true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用1_特殊段")
                        {
                            // The bracketed-section text is taken from MusicTalent.p_s, which must
                            // already hold the value.
                            SelectedControlsAddingConnectedGraphic("[]=" + MusicTalent.p_s, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用1_多连音")
                        {
                            MusicTalent.p_cur_graphic_name = "";
                            // Only selected sound controls that are not chord or drum symbols are
                            // gathered into s, each followed by p_sReturn.
                            i2 = MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn);
                            s = "";
                            for (i = 0; i < i2; i++)
                            {
                                sName = MusicTalent.GetColumn(MusicTalent.p_selected_ctl_names, i, MusicTalent.p_sReturn);
                                if (MusicTalent.GetTypeOfControl(sName) == MusicTalent.p_const_type_sound)
                                {
                                    MyControls.UserControl1 userControl1y = (MyControls.UserControl1)panel1.Controls[sName];
                                    Boolean b = MusicTalent.is_Symbol_for_CRD_or_DRM(userControl1y.MusicSymbol);
                                    if (!b)
                                    {
                                        s = s + sName + MusicTalent.p_sReturn;
                                    }
                                }
                            }

                            i2 = MusicTalent.CountOfString(s, MusicTalent.p_sReturn);
                            // Merging needs at least three eligible notes; with two or fewer, a
                            // message is shown and the selection is not changed.
                            if (i2 >= 3)
                            {
                                //连音加入选中的控件中，并删除剩余的控件，合并为一个控件，
                                sName = MusicTalent.GetColumn(s, 0, MusicTalent.p_sReturn);
                                // The first eligible note is kept, and each later note's
                                // MusicSymbol, Sound_level and Half_Up_Down are appended onto it
                                // with +. Each merge is wrapped in its own undo snapshot
                                // (SetUndoControls before, SetUndoChanges after).
                                MyControls.UserControl1 mUserControl1 = (MyControls.UserControl1)panel1.Controls[sName];
                                for (i = 1; i < i2; i++)
                                {
                                    sName = MusicTalent.GetColumn(s, i, MusicTalent.p_sReturn);
                                    MyControls.UserControl1 userControl1y = (MyControls.UserControl1)panel1.Controls[sName];
                                    SetUndoControls(mUserControl1.Name);
                                    mUserControl1.MusicSymbol = mUserControl1.MusicSymbol + userControl1y.MusicSymbol;
                                    mUserControl1.Sound_level = mUserControl1.Sound_level + userControl1y.Sound_level;
                                    mUserControl1.Half_Up_Down = mUserControl1.Half_Up_Down + userControl1y.Half_Up_Down;
                                    SetUndoChanges();

                                    try
                                    {
                                        SetUndoControls(sName);
                                        // The absorbed note's sequence number from its Tag is
                                        // needed to drop it from the list before it leaves panel1.
                                        // A "D" is then recorded at the next undo slot, and both
                                        // undo pointers move to that slot.
                                        s1 = panel1.Controls[sName].Tag.ToString();
                                        i1 = Convert.ToInt16(MusicTalent.GetColumn(s1, 0, ",")); //节取序号
                                        MyRemoveCtlFromList(i1, sName, s1);
                                        panel1.Controls.Remove(panel1.Controls[sName]);
                                        i1 = MusicTalent.GetNextUndoSeqn(MusicTalent.p_undo_cur_seqn_rec);
                                        MusicTalent.p_undo_his_ADU[i1] = "D";
                                        MusicTalent.p_undo_cur_seqn_rec = i1;
                                        MusicTalent.p_undo_cur_seqn_op = i1;
                                    }
                                    catch
                                    { }

                                }

                                // The merged control is marked for placement and the top check is
                                // raised, so the next tick moves it. The selection and current
                                // control then become that single control.
                                mUserControl1.IsAccessible = true;
                                MusicTalent.p_is_need_check_controls_top = true;
                                MusicTalent.p_selected_ctl_names = mUserControl1.Name + MusicTalent.p_sReturn;
                                MusicTalent.p_cur_control_name = mUserControl1.Name;
                                SetUndoControls(MusicTalent.p_selected_ctl_names);
                            }
                            else
                            {
                                MessageBox.Show("请确保选择的音符多于2个");
                            }

                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用1_渐强(下方)")
                        {
                            // Crescendo and diminuendo are "<>=<" and "<>=>". The item names pair
                            // the false argument with the lower position and true with the upper
                            // one.
                            SelectedControlsAddingConnectedGraphic("<>=<", false);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用1_渐弱(下方)")
                        {
                            SelectedControlsAddingConnectedGraphic("<>=>", false);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用1_渐强(上方)")
                        {
                            SelectedControlsAddingConnectedGraphic("<>=<", true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用1_渐弱(上方)")
                        {
                            SelectedControlsAddingConnectedGraphic("<>=>", true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用1_竖排音符")
                        {
                            MusicTalent.p_cur_graphic_name = "";
                            // The name is cleared before converting the selection into a vertical
                            // chord.
                            SelectedControlsToChord135();
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用2_上滑音")
                        {
                            // Each of these items inserts one fixed DECOR code as a section with
                            // second argument 0; the code values are passed as they are.
                            InsertSection("DECOR=A57", 0, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用2_下滑音")
                        {
                            InsertSection("DECOR=A56", 0, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用2_上历音")
                        {
                            InsertSection("DECOR=A53", 0, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用2_下历音")
                        {
                            InsertSection("DECOR=A52", 0, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用2_换气")
                        {
                            InsertSection("DECOR=A51", 0, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用2_左括号")
                        {
                            InsertSection("DECOR=A54", 0, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用2_右括号")
                        {
                            InsertSection("DECOR=A55", 0, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用2_腹震音")
                        {
                            InsertSection("DECOR=A58", 0, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用2_音符间的文本")
                        {
                            // Text between notes comes from MusicTalent.p_s, which must already be
                            // set.
                            InsertSection("TEXT=" + MusicTalent.p_s, 0, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用2_乐器信息")
                        {
                            MusicTalent.p_cur_graphic_name = "";
                            // Without an input point the method returns at once. That skips the
                            // final clear, the prompt line and the scroll recording for this tick,
                            // so the name is cleared before the check to stop a retry.
                            if (!MusicTalent.is_have_input_point(false, true))
                            {
                                return; //是否已经确定了输入点, p_is_set_cursor_only
                            }

                            InsertInstrument(true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用2_图像")
                        {
                            MusicTalent.p_cur_graphic_name = "";

                            if (!MusicTalent.is_have_input_point(false, true))
                            {
                                return; //是否已经确定了输入点, p_is_set_cursor_only
                            }

                            InsertPicture(null, "", true);
                            MusicTalent.MyBottomPrompt("F8或右键属性进一步调入图像,后按SHIFT+拖动鼠标改动大小!");
                        }
                        else if (MusicTalent.p_cur_graphic_name == "常用2_空格")
                        {
                            MusicTalent.p_cur_graphic_name = "";

                            if (!MusicTalent.is_have_input_point(false, true))
                            {
                                return; //是否已经确定了输入点, p_is_set_cursor_only
                            }

                            // A space can only be inserted while spaces are shown; it uses second
                            // argument 15, where the other sections use 0 or 2.
                            if (!(MusicTalent.p_is_hide_space))
                            {
                                InsertSection("DECOR=A50", 15, true);
                            }
                            else
                            {
                                MessageBox.Show("在隐藏空格模式下不能执行此操作,请在工具_选项画面,点中画面控制,设置显示空格后再试!");
                            }

                        }
                        else if (MusicTalent.p_cur_graphic_name == "节线类_整曲开始")
                        {
                            MusicTalent.p_cur_graphic_name = "";

                            if (!MusicTalent.is_have_input_point(false, true))
                            {
                                return; //是否已经确定了输入点, p_is_set_cursor_only
                            }

                            InsertSection("BODY=BEGIN", 0, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "节线类_整曲结束")
                        {
                            MusicTalent.p_cur_graphic_name = "";

                            if (!MusicTalent.is_have_input_point(false, true))
                            {
                                return; //是否已经确定了输入点, p_is_set_cursor_only
                            }

                            InsertSection("BODY=END", 0, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "节线类_局部结束")
                        {
                            MusicTalent.p_cur_graphic_name = "";

                            if (!MusicTalent.is_have_input_point(false, true))
                            {
                                return; //是否已经确定了输入点, p_is_set_cursor_only
                            }

                            InsertSection("BODY=PHASE_END", 0, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "节线类_小节线")
                        {
                            MusicTalent.p_cur_graphic_name = "";

                            if (!MusicTalent.is_have_input_point(false, true))
                            {
                                return; //是否已经确定了输入点, p_is_set_cursor_only
                            }

                            InsertSection("SEC=FLAG", 0, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "节线类_循环开始")
                        {
                            MusicTalent.p_cur_graphic_name = "";

                            if (!MusicTalent.is_have_input_point(false, true))
                            {
                                return; //是否已经确定了输入点, p_is_set_cursor_only
                            }

                            // Repeat and ending bar lines pass 2 as the second argument, while
                            // start, end, phrase end and plain bar lines pass 0.
                            InsertSection("SEC=BEGIN", 2, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "节线类_循环结束")
                        {
                            MusicTalent.p_cur_graphic_name = "";

                            if (!MusicTalent.is_have_input_point(false, true))
                            {
                                return; //是否已经确定了输入点, p_is_set_cursor_only
                            }

                            InsertSection("SEC=END", 2, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "节线类_循环结束兼开始")
                        {
                            MusicTalent.p_cur_graphic_name = "";

                            if (!MusicTalent.is_have_input_point(false, true))
                            {
                                return; //是否已经确定了输入点, p_is_set_cursor_only
                            }

                            InsertSection("SEC=END_BEGIN", 2, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "节线类_房子1结束")
                        {
                            MusicTalent.p_cur_graphic_name = "";

                            if (!MusicTalent.is_have_input_point(false, true))
                            {
                                return; //是否已经确定了输入点, p_is_set_cursor_only
                            }

                            InsertSection("SEC=HOUSE_END1", 2, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name == "节线类_房子2结束")
                        {
                            MusicTalent.p_cur_graphic_name = "";

                            if (!MusicTalent.is_have_input_point(false, true))
                            {
                                return; //是否已经确定了输入点, p_is_set_cursor_only
                            }

                            InsertSection("SEC=HOUSE_END2", 2, true);
                        }
                        else if (MusicTalent.p_cur_graphic_name.IndexOf("力度类") >= 0)
                        {
                            // The text after the first "_" of the name is inserted as a remark
                            // tagged "<>". The name is cleared later by the line after the
                            // dispatch chain.
                            InsertRemark(MusicTalent.p_def_remark_font, MusicTalent.GetColumn(MusicTalent.p_cur_graphic_name, 1, "_"), "<>", true);
                        }
                        else if (MusicTalent.p_cur_graphic_name.IndexOf("文本类_乐曲名") >= 0)
                        {
                            MusicTalent.p_cur_graphic_name = "";
                            MusicTalent.p_s = getRemark("请输入乐曲名", "待定乐器名");
                            // The title uses textBox1's font and tag TITLE=00; the left and right
                            // titles use label99's font with TITLE=01 and TITLE=02.
                            InsertRemark(textBox1.Font, MusicTalent.p_s, "TITLE=00", true);
                        }
                        else if (MusicTalent.p_cur_graphic_name.IndexOf("文本类_左标题") >= 0)
                        {
                            MusicTalent.p_cur_graphic_name = "";
                            MusicTalent.p_s = getRemark("请输入左标题", "左标题");
                            InsertRemark(label99.Font, MusicTalent.p_s, "TITLE=01", true);
                        }
                        else if (MusicTalent.p_cur_graphic_name.IndexOf("文本类_右标题") >= 0)
                        {
                            MusicTalent.p_cur_graphic_name = "";
                            MusicTalent.p_s = getRemark("请输入右标题", "右标题");
                            InsertRemark(label99.Font, MusicTalent.p_s, "TITLE=02", true);
                        }
                        else if (MusicTalent.p_cur_graphic_name.IndexOf("文本类_各种符号") >= 0)
                        {
                            s = MusicTalent.p_cur_graphic_name;
                            MusicTalent.p_cur_graphic_name = "";
                            // Example tag "CODE=S:x={F/12/Bold}": the text after CODE= is
                            // "S:x={F/12/Bold}". Its first "={" field gives "S:x", and then "x"
                            // after "S:". The second field up to "}" gives "F/12/Bold".
                            s = MusicTalent.GetColumn(s, 1, ",TAG:");
                            if (s == "NULL")
                            {
                                s = "";
                            }
                            if (s != "")
                            {
                                string z = s;
                                i = z.IndexOf("CODE=");
                                if (i >= 0)
                                {
                                    if (z.IndexOf("={") >= 0)
                                    {
                                        // i + 5 skips the five characters of "CODE=".
                                        z = z.Substring(i + 5, z.Length - i - 5); //去掉CODE=
                                        s = MusicTalent.GetColumn(z, 0, "={");
                                        z = MusicTalent.GetColumn(z, 1, "={");
                                        z = MusicTalent.GetColumn(z, 0, "}"); //这里截取无需要考虑分小节符
                                        s = MusicTalent.GetColumn(s, 1, "S:");
                                        // Only the family from the font spec is used; size "16"
                                        // and style "Bold" are passed as fixed values.
                                        Font ft = MusicTalent.getFontFromString(MusicTalent.GetColumn(z, 0, "/"), "16", "Bold");
                                        InsertRemark(ft, s, "", true);
                                    }
                                }
                            }
                        }
                        else if (MusicTalent.p_cur_graphic_name.IndexOf("文本类_其它注释") >= 0)
                        {
                            MusicTalent.p_cur_graphic_name = "";
                            MusicTalent.p_s = getRemark("请输入备注文本", "待定");
                            InsertRemark(label99.Font, MusicTalent.p_s, "", true);
                        }
                        else if (MusicTalent.p_cur_graphic_name.IndexOf("文本类_特殊符号") >= 0)
                        {
                            MusicTalent.p_cur_graphic_name = "";
                            MusicTalent.p_s2 = "";
                            frmGetSymbol f1 = new frmGetSymbol();
                            f1.ShowDialog();
                            s = MusicTalent.p_s2;

                            if (s != "")
                            {
                                // The picked symbol is inserted as a remark in the current
                                // special-symbol font, with no tag.
                                InsertRemark(MusicTalent.p_cur_special_symbols_font, s, "", true);
                            }
                        }
                    }
                    // Clears the pending item on every tick that gets this far, so branches that
                    // do not clear it themselves still fire only once.
                    MusicTalent.p_cur_graphic_name = ""; //每次执行都必须清空,但清空操作此处已经是有效的

                }

                // The prompt line is refreshed only when no drag is in progress.
                if (!MusicTalent.p_is_draged)
                {
                    //设置和弦、节线中的和弦是哪一行
                    ShowPromptLine(0, false);
                }

                if ((MusicTalent.p_cur_v_scroll_maximum != panel1.VerticalScroll.Maximum) || (MusicTalent.p_cur_v_scroll_value != panel1.VerticalScroll.Value))
                {
                    // The stored scroll maximum and value are updated only here, and only when
                    // either one has changed.
                    MusicTalent.p_cur_v_scroll_maximum = panel1.VerticalScroll.Maximum;
                    MusicTalent.p_cur_v_scroll_value = panel1.VerticalScroll.Value;
                }
            }
        }

        /// <summary>
        /// The column name is the name of the matching UserControl1 in panel1, and rows 0 to 5 map
        /// to Word1 to Word6. Another row changes no word but still records the undo pair and
        /// repaints. A null cell is written as an empty string. The control is also left in
        /// userControl1x for the tick to use.
        /// </summary>
        private void UpdateDGVCellValueToControl(DataGridView dgv, int c_no, int r_no)
        {
            // Commit first so that Value includes text still being typed in the cell.
            dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            String s2 = "";
            if (dgv[c_no, r_no].Value != null)
            {
                s2 = dgv[c_no, r_no].Value.ToString();
            }
            String sCtlName = dgv.Columns[c_no].Name; //可以根据c_no进行取名
            SetUndoControls(sCtlName);
            userControl1x = (MyControls.UserControl1)panel1.Controls[sCtlName];
            if (r_no == 0)
            {
                userControl1x.Word1 = s2;
            }
            else if (r_no == 1)
            {
                userControl1x.Word2 = s2;
            }
            else if (r_no == 2)
            {
                userControl1x.Word3 = s2;
            }
            else if (r_no == 3)
            {
                userControl1x.Word4 = s2;
            }
            else if (r_no == 4)
            {
                userControl1x.Word5 = s2;
            }
            else if (r_no == 5)
            {
                userControl1x.Word6 = s2;
            }
            SetUndoChanges();
            // Invalidate makes the control repaint with the new word.
            userControl1x.Invalidate();
        }

        /// <summary>
        /// Leaving a cell splits its text on single spaces and writes one word per column, starting
        /// at this cell and moving right along the row. Example: "a b c" left in column 4 of a
        /// six-column grid puts "a" in 4 and "b" in 5, and "c" is dropped. Repeated spaces produce
        /// empty words that clear cells.
        /// </summary>
        private void dataGridView1_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            String s2;
            int r, c;
            String[] word;

            DataGridView dgv = (DataGridView)sender;
            dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);

            s2 = "";
            r = e.RowIndex;
            c = e.ColumnIndex;

            if (dgv[c, r].Value != null)
            {
                s2 = dgv[c, r].Value.ToString();
            }
          
            word = s2.Split(' ');
            int len1 = word.Length;
            
            for (int i = 0; i < len1; i++)
            {
                String s3 = word[i];
                int c1 = c + i;
                if (c1 < dgv.Columns.Count)
                {
                    dgv[c1, r].Value = s3;
                    // Each written cell is pushed straight to its control, so every column it
                    // touches gets its own undo entry.
                    UpdateDGVCellValueToControl(dgv, c1, r);
                }
            }
        }

        private void frmMusicTemplate_SizeChanged(object sender, EventArgs e)
        {
            // Margins are recomputed on resize, except while a file is opening or the form is
            // closing.
            if ((!MusicTalent.p_is_opening) && (!MusicTalent.p_is_form_closing))
            {
                InitMargin();
            }
        }

        //右看谱子区域
        //设置默认注释数据
        private void textBox3_TextChanged(object sender, EventArgs e)
        {
            // Runs on every text change of textBox3, writing the object info back with false as
            // its argument.
            SetObjectInfo(false);
        }


        private void frmMusicTemplate_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Decrements the shared count of open child forms, then disposes this form.
            MusicTalent.p_last_child_form_seqn--;
            this.Dispose();
        }

        private void userControl21_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// One text entry per selected cell goes into listBox1, and the clipboard receives the
        /// entries in list order, each followed by p_sReturn. With no cells selected the text is
        /// empty, and Clipboard.SetText throws ArgumentNullException for empty text.
        /// </summary>
        private void CopyDGV(DataGridView dgv)
        {
            // listBox1 is cleared first so that entries from an earlier copy are not mixed in.
            listBox1.Items.Clear();
            String s, s2;
            int i;
            int z = 0;
            foreach (DataGridViewCell cell in dgv.SelectedCells)
            {
                s2 = "";
                if (cell.Value != null)
                {
                    s2 = cell.Value.ToString();
                }
                // Row and column are zero-padded to five digits, so each entry has a fixed-width
                // form. For example, row 7, column 12 with "la" gives
                // "ROW=00007;COL=00012;VALUE=la;". listBox1 is sorted, so the entries come out
                // in row, then column order.
                s = "ROW=" + cell.RowIndex.ToString().PadLeft(5, '0') + ";COL=" + cell.ColumnIndex.ToString().PadLeft(5, '0') + ";VALUE=" + s2 + ";";
                listBox1.Items.Add(s);
                z++;
            }
            listBox1.Refresh();
            s = "";
            // z equals the number of entries added, so this reads every item after sorting.
            for (i = 0; i < z; i++)
            {
                s = s + listBox1.Items[i].ToString() + MusicTalent.p_sReturn;
            }

            // The clipboard is cleared before the new text is placed on it.
            Clipboard.Clear();
            Clipboard.SetText(s);
        }
    }
}
