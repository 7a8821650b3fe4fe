/*
 * Lines up annotation controls on a child form's panel with the controls they are tied to by name,
 * and adds helpers for selection flags, key-signature codes, track groups and repeat-section
 * expansion. ArrangeGraphics walks panel1 of the form at p_child_form_names[seqn]. For each
 * graphic, remark or picture control whose type is selected, it finds its anchor control. From the
 * anchor it sets the control's Left, Width and Top. It sets DisplayBox to 1 when no usable anchor
 * exists, then copies the anchor's first Tag field into the control's Tag. SetDisplayBoxFlag turns
 * a separator-delimited name list, which may contain ALL and exclusions, into calls to
 * SetDisplayBoxFlag1, which sets the flag and raises each control. ResolveSections expands one
 * BEGIN/END repeat block per pass until none is left.
 */
using System;
using System.Windows.Forms;
using MyControls;

namespace MusicTalent
{
    public partial class frmMusicTemplate : System.Windows.Forms.Form
    {
        /// <summary>
        /// seqn indexes MusicTalent.p_child_form_names. is_forced repaints each handled control
        /// even if nothing moved. sTypes is searched as plain text for the type number, so with
        /// sTypes "456" the types 4, 5 and 6 are handled, and any type whose digits appear anywhere
        /// in sTypes is selected.
        /// </summary>
        public static void ArrangeGraphics(int seqn, bool is_forced, string sTypes)
        {
            // Several locals are reused for unrelated values. width_me holds an x position,
            // seqn_temp holds a horizontal shift and later a Top, and lt_left holds an anchor's
            // Left or Width depending on the branch.
            int seqn_temp, k, width_me, left, right, left_extened, right_extened, line_length;
            int distance_me_left_to_lt, lt_right, lt_left, lt_width;
            string left_ctl_name, right_ctl_name;
            string sTmpName, sTmp, old_tag, tmpstr1, tmpstr2;
            bool is_panel_attribute_been_changed, ltctl_is_exist;
            UserControl4 me;
            UserControl5 lb;
            UserControl6 ci;
            int ctl_type;
            int j;

            // Every control on the panel is visited, and the loop only changes positions, sizes,
            // flags and Tag, never the collection itself.
            foreach (Control ctl0 in MusicTalent.p_child_form_names[seqn].panel1.Controls)
            {
                sTmpName = ctl0.Name;
                // The type comes from the control's name, not its class, and the casts in each
                // branch below depend on the two agreeing.
                ctl_type = MusicTalent.GetTypeOfControl(sTmpName);

                if (sTypes.IndexOf(ctl_type.ToString()) >= 0)
                {

                    // Each control of a selected type needs a non-null Tag, since it is read
                    // before any branch runs; the value is kept for the Tag rewrite at the end.
                    old_tag = ctl0.Tag.ToString();
                    // Reset for each control, so a control whose anchor is not found keeps tmpstr2
                    // empty and skips the Tag rewrite after the type branches.
                    tmpstr2 = "";

                    if (ctl_type == MusicTalent.p_const_type_graphic)
                    {
                        left_extened = 0;
                        right_extened = 0;

                        //v2.9.8.8k 为了后续牵连线自动上下移需要 也为考虑桥线的情况和双拍时 D3 或 D5 显示
                        me = (UserControl4)ctl0;

                        // An anchor name may carry a pixel extension after "+", as in a name
                        // followed by "+5". Field 1 is that extension and field 0 is the bare
                        // name.
                        left_ctl_name = me.Left_Ctl_Name;
                        right_ctl_name = me.Right_Ctl_Name;

                        left_extened = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(left_ctl_name, 1, "+"));
                        right_extened = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(right_ctl_name, 1, "+"));

                        left_ctl_name = MusicTalent.GetColumn(left_ctl_name, 0, "+");
                        right_ctl_name = MusicTalent.GetColumn(right_ctl_name, 0, "+");

                        ltctl_is_exist = false;
                        // When both names are set the left one is used for the existence check;
                        // the right one is only looked up when the left is empty.
                        if (left_ctl_name != "" || right_ctl_name != "")
                        {
                            Control ctl6;
                            // The string indexer of Controls returns null for an unknown name, so
                            // reading Left throws and the catch leaves ltctl_is_exist false; on
                            // success the anchor's Tag is saved for the Tag rewrite.
                            try
                            {
                                if (left_ctl_name != "")
                                {
                                    ctl6 = MusicTalent.p_child_form_names[seqn].panel1.Controls[left_ctl_name];
                                    lt_left = ctl6.Left;
                                    tmpstr2 = ctl6.Tag.ToString();
                                }
                                else
                                {
                                    ctl6 = MusicTalent.p_child_form_names[seqn].panel1.Controls[right_ctl_name];
                                    lt_left = ctl6.Left;
                                    tmpstr2 = ctl6.Tag.ToString();
                                }

                                ltctl_is_exist = true;
                            }
                            catch
                            {

                            }
                        }

                        // All geometry below runs only when the anchor lookup succeeded; otherwise
                        // the control is left where it is and only DisplayBox is changed.
                        if (ltctl_is_exist)
                        {
                            is_panel_attribute_been_changed = false;
                            // " 比(LEFT、W、R) 再取LEFT、R終回W 并取 TOP
                            width_me = me.Left;
                            // width_me is an x position despite its name; it defaults to the
                            // control's own Left and lt_width to 0, so a failed left lookup keeps
                            // the current start.
                            lt_width = 0;
                            if (left_ctl_name != "")
                            {
                                try
                                {                                   
                                    // Start x is the left anchor's Left plus its "+" extension,
                                    // and lt_width is that anchor's width, used below to inset the
                                    // line.
                                    width_me = MusicTalent.p_child_form_names[seqn].panel1.Controls[left_ctl_name].Left + left_extened;
                                    lt_width = MusicTalent.p_child_form_names[seqn].panel1.Controls[left_ctl_name].Width;
                                }
                                catch
                                {
                                }
                            }

                            // The end x defaults to the control's own Right; a right anchor
                            // replaces it with that anchor's Left plus extension, and lt_right
                            // becomes its width.
                            right = me.Right;
                            lt_right = 0;
                            if (right_ctl_name != "")
                            {
                                try
                                {
                                    right = MusicTalent.p_child_form_names[seqn].panel1.Controls[right_ctl_name].Left + right_extened;
                                    lt_right = MusicTalent.p_child_form_names[seqn].panel1.Controls[right_ctl_name].Width;
                                }
                                catch
                                {
                                }
                            }

                            // Worked example: left anchor at Left 100, width 20, no extension;
                            // right anchor at Left 200, width 20. Then line_length = 200 - 100 +
                            // 20 = 120 before trimming.
                            left = width_me;

                            line_length = right - width_me;
                            line_length = line_length + lt_right;

                            // Continuing the example: an "ARC=" graphic starts half an anchor
                            // width in, giving left 110 and length 120 - 10 - 10 = 100. Any other
                            // graphic insets by an eighth plus one pixel with integer division,
                            // giving left 103 and length 120 - 3 - 3 = 114.
                            if (me.Graphic_Name.IndexOf("ARC=") >= 0)
                            {
                                left = left + lt_width / 2;
                                line_length = line_length - lt_width / 2;
                                line_length = line_length - lt_right / 2;
                            }
                            else
                            {
                                left = left + lt_width / 8 + 1;
                                line_length = line_length - lt_width / 8 - 1;
                                line_length = line_length - lt_right / 8 - 1;

                            }

                            // With a left anchor the control starts at the computed left. With
                            // only a right anchor it is right-aligned to that anchor's end, for
                            // example right 200, width 20 and own width 50 give Left 170.
                            if (left_ctl_name != "")
                            {
                                if (ctl0.Left != left)
                                {
                                    ctl0.Left = left;
                                    is_panel_attribute_been_changed = true;
                                }
                            }
                            else if (right_ctl_name != "")
                            {
                                left = right + lt_right - me.Width;
                                if (ctl0.Left != left)
                                {
                                    ctl0.Left = left;
                                    is_panel_attribute_been_changed = true;
                                }
                            }

                            //v3.1.8j 為了1D上來時2D未移動造成UC4切不斷的情況添加必要判斷條件
                            //  of line_length > 10 是 3Y 或 3z_27 或 5Y0A:-8 時 line_length 為 6,如沒這條件會造成錯誤
                            if (line_length >= 6)
                            {
                                // Width is only applied when both anchors are named, since a
                                // one-sided link has no span to measure.
                                if (ctl0.Width != line_length)
                                {
                                    if (left_ctl_name != "" && right_ctl_name != "")
                                    {
                                        ctl0.Width = line_length;
                                        is_panel_attribute_been_changed = true;
                                    }
                                }
                            }
                            else
                            {
                                // A span under 6 pixels is treated like a missing anchor, so the
                                // control ends with DisplayBox 1 even though the lookup succeeded.
                                ltctl_is_exist = false;
                            }

                            // Vertical placement keeps the control a fixed distance above the
                            // anchor: anchor Top 300 and distance 40 give Top 260. The anchor's
                            // Bottom is used instead when the part of Graphic_Name before ":" has
                            // "<>" and no "T".
                            if (me.VerticalDistanceFromLeftCtl != 0)
                            {
                                Control me_lt = null;
                                try
                                {
                                    if (left_ctl_name != "")
                                    {
                                        me_lt = MusicTalent.p_child_form_names[seqn].panel1.Controls[left_ctl_name];
                                    }
                                    else if (right_ctl_name != "")
                                    {
                                        me_lt = MusicTalent.p_child_form_names[seqn].panel1.Controls[right_ctl_name];
                                    }
                                }
                                catch
                                {
                                }

                                if (me_lt != null)
                                {
                                    sTmp = MusicTalent.GetColumn(me.Graphic_Name, 0, ":");

                                    //檢查若有 v1.7.4 的＜＞向下無效且前面必須為T才有效
                                    if (sTmp.IndexOf("<>") >= 0 && sTmp.IndexOf("T") < 0)
                                    {
                                        left = me_lt.Bottom;
                                    }
                                    else
                                        left = me_lt.Top;
                                    left = left - me.VerticalDistanceFromLeftCtl;

                                    if (me.Top != left)
                                    {
                                        me.Top = left;
                                        is_panel_attribute_been_changed = false;
                                    }
                                }
                            }
                            // Controls are repainted only when an x or width changed or the caller
                            // forces it.
                            if (is_panel_attribute_been_changed || is_forced)
                                ctl0.Invalidate();
                        }

                        // DisplayBox is first cleared and then set to 1 only when no usable anchor
                        // was found, so after this step it is 1 exactly in that case.
                        if (me.DisplayBox != 0)
                        {
                            me.DisplayBox = 0;
                        }

                        if (!ltctl_is_exist)
                        {
                            me.DisplayBox = 1;
                        }
                    }
                    else if (ctl_type == MusicTalent.p_const_type_remark)
                    {
                        // Labels whose type contains TITLE, TRACK_REMARK or PAGE_NO_REMARK are
                        // never repositioned and keep their DisplayBox unchanged.
                        lb = (UserControl5)ctl0;
                        if (lb.LabelType.IndexOf("TITLE") < 0 && lb.LabelType.IndexOf("TRACK_REMARK") < 0 && lb.LabelType.IndexOf("PAGE_NO_REMARK") < 0)
                        {
                            left_ctl_name = lb.Left_Ctl_Name;
                            right_ctl_name = lb.Right_Ctl_Name; 

                            //v2.9.8.9 增加了  UC5「锁HC4移线」中的 「横移」、「被前轨线横移」
                            seqn_temp = MusicTalent.MyConvertToInt32(right_ctl_name);
                            // Right_Ctl_Name holds a number here, read into seqn_temp as a
                            // leftward shift; once the name is cleared, the steps below anchor the
                            // label only on its left control.
                            right_ctl_name = ""; // <v1.6.8k20150117a 為右方向時要右對齊>

                            ltctl_is_exist = false;
                            if (left_ctl_name != "" || right_ctl_name != "")
                            {
                                Control ctl6;
                                try
                                {
                                    if (left_ctl_name != "")
                                    {
                                        ctl6 = MusicTalent.p_child_form_names[seqn].panel1.Controls[left_ctl_name];
                                        lt_left = ctl6.Left;
                                        tmpstr2 = ctl6.Tag.ToString();
                                    }
                                    else
                                    {
                                        ctl6 = MusicTalent.p_child_form_names[seqn].panel1.Controls[right_ctl_name];
                                        lt_left = ctl6.Left;
                                        tmpstr2 = ctl6.Tag.ToString();
                                    }

                                    ltctl_is_exist = true;
                                }
                                catch
                                {

                                }
                            }

                            if (ltctl_is_exist)
                            {
                                is_panel_attribute_been_changed = false;

                                // distance_me_left_to_lt is the anchor's Left, or the label's own
                                // Left with lt_width 0 when no left name is set.
                                if (left_ctl_name == "")
                                {
                                    distance_me_left_to_lt = ctl0.Left;
                                    lt_width = 0;
                                }
                                else
                                {
                                    distance_me_left_to_lt = MusicTalent.p_child_form_names[seqn].panel1.Controls[left_ctl_name].Left;
                                    lt_width = MusicTalent.p_child_form_names[seqn].panel1.Controls[left_ctl_name].Width;
                                }

                                // With no right name, lt_right is the label's own Right and
                                // lt_left is 0.
                                if (right_ctl_name == "")
                                {
                                    lt_right = ctl0.Right;
                                    lt_left = 0; // v2.5.0 键盘left 暂没用
                                }
                                else
                                {
                                    lt_right = MusicTalent.p_child_form_names[seqn].panel1.Controls[right_ctl_name].Left;
                                    lt_left = MusicTalent.p_child_form_names[seqn].panel1.Controls[right_ctl_name].Width;
                                }

                                // For example, anchor Left 150 with a stored shift of 8 puts the
                                // label at Left 142.
                                width_me = distance_me_left_to_lt - seqn_temp; // <v1.5.8d> 主要是 为了显示对应音符变位符号而需要
                                seqn_temp = lt_right - distance_me_left_to_lt;
                                seqn_temp = seqn_temp + lt_left;

                                // Right alignment needs a zero left-anchor width and a nonzero
                                // right-anchor width. Otherwise the label moves to the shifted
                                // start, but only when the left anchor has a nonzero width.
                                if (lt_right != ctl0.Right && lt_width == 0 && lt_left != 0)
                                {
                                    ctl0.Left = lt_right - ctl0.Width;
                                    is_panel_attribute_been_changed = true;
                                }
                                else if (ctl0.Left != width_me && lt_width != 0)
                                {
                                    ctl0.Left = width_me;
                                    is_panel_attribute_been_changed = true;
                                }

                                #region 垂直对齐

                                // Same vertical rule as for graphics, except that "<>" anywhere in
                                // LabelType selects the anchor's Bottom, and the anchor is looked
                                // up again by name.
                                if (lb.VerticalDistanceFromLeftCtl != 0)
                                {
                                    Control me_lt = null;
                                    try
                                    {
                                        if (left_ctl_name != "")
                                        {
                                            me_lt = MusicTalent.p_child_form_names[seqn].panel1.Controls[left_ctl_name];
                                        }
                                        else if (right_ctl_name != "")
                                        {
                                            me_lt = MusicTalent.p_child_form_names[seqn].panel1.Controls[right_ctl_name];
                                        }
                                    }
                                    catch
                                    {
                                    }


                                    string ctl5_name;
                                    if (left_ctl_name != "")
                                        ctl5_name = left_ctl_name;
                                    else
                                        ctl5_name= right_ctl_name;

                                    if (me_lt != null )
                                    {
                                        if (lb.LabelType.IndexOf("<>") >= 0)
                                        {
                                            seqn_temp = MusicTalent.p_child_form_names[seqn].panel1.Controls[ctl5_name].Bottom;
                                            seqn_temp = seqn_temp - lb.VerticalDistanceFromLeftCtl;
                                        }
                                        else
                                        {
                                            seqn_temp = MusicTalent.p_child_form_names[seqn].panel1.Controls[ctl5_name].Top;
                                            seqn_temp = seqn_temp - lb.VerticalDistanceFromLeftCtl;
                                        }

                                        if (lb.Top != seqn_temp)
                                        {
                                            lb.Top = seqn_temp;
                                            is_panel_attribute_been_changed = false;
                                        }
                                    }
                                }
                                #endregion

                                if (is_panel_attribute_been_changed || is_forced)
                                    ctl0.Invalidate();
                            }

                            // As for graphics, DisplayBox ends as 1 only when the label had no
                            // usable anchor.
                            if (lb.DisplayBox != 0)
                            {
                                lb.DisplayBox = 0;
                            }

                            if (!ltctl_is_exist)
                            {
                                lb.DisplayBox = 1;
                            }
                        }
                    }
                    else if (ctl_type == 6)
                    {
                        // Picture controls follow the remark logic, but only types containing
                        // TITLE are skipped.
                        ci = (UserControl6)ctl0;

                        if (ci.Picture_Type.IndexOf("TITLE") < 0)
                        {
                            left_ctl_name = ci.Left_Ctl_Name;
                            right_ctl_name = ci.Right_Ctl_Name;

                            //v2.9.8.9 增加了  UC6「锁HC4移线」中的 「横移」、「被前轨线横移」
                            seqn_temp = MusicTalent.MyConvertToInt32(right_ctl_name);
                            // As with labels, the numeric Right_Ctl_Name becomes the shift in
                            // seqn_temp and the cleared name leaves only the left anchor.
                            right_ctl_name = ""; //v1.6.8k20150117a 為右方向時要右對齊

                            ltctl_is_exist = false;
                            if (left_ctl_name != "" || right_ctl_name != "")
                            {
                                Control ctl6;
                                try
                                {
                                    if (left_ctl_name != "")
                                    {
                                        ctl6 = MusicTalent.p_child_form_names[seqn].panel1.Controls[left_ctl_name];
                                        lt_left = ctl6.Left;
                                        tmpstr2 = ctl6.Tag.ToString();
                                    }
                                    else
                                    {
                                        ctl6 = MusicTalent.p_child_form_names[seqn].panel1.Controls[right_ctl_name];
                                        lt_left = ctl6.Left;
                                        tmpstr2 = ctl6.Tag.ToString();
                                    }

                                    ltctl_is_exist = true;
                                }
                                catch
                                {

                                }
                            }

                            if (ltctl_is_exist)
                            {
                                is_panel_attribute_been_changed = false;

                                if (left_ctl_name == "")
                                {
                                    distance_me_left_to_lt = ctl0.Left;
                                    lt_width = 0;
                                }
                                else
                                {
                                    distance_me_left_to_lt = MusicTalent.p_child_form_names[seqn].panel1.Controls[left_ctl_name].Left;
                                    lt_width = MusicTalent.p_child_form_names[seqn].panel1.Controls[left_ctl_name].Width;
                                }

                                if (right_ctl_name == "")
                                {
                                    lt_right = ctl0.Right;
                                    lt_left = 0; // v2.5.0 键盘left 暂没用
                                }
                                else
                                {
                                    lt_right = MusicTalent.p_child_form_names[seqn].panel1.Controls[right_ctl_name].Left;
                                    lt_left = MusicTalent.p_child_form_names[seqn].panel1.Controls[right_ctl_name].Width;
                                }

                                width_me = distance_me_left_to_lt - seqn_temp; // <v1.5.8d> 主要是 为了显示对应音符变位符号而需要
                                seqn_temp = lt_right - distance_me_left_to_lt;
                                seqn_temp = seqn_temp + lt_left;

                                // Unlike the remark branch there is no width test. When lt_right
                                // equals the control's own Right, the first branch is skipped and
                                // the control moves to the shifted start even if the anchor width
                                // is 0.
                                if (lt_right != ctl0.Right)
                                {
                                    ctl0.Left = lt_right - ctl0.Width;
                                    is_panel_attribute_been_changed = true;
                                }
                                else if (ctl0.Left != width_me)
                                {
                                    ctl0.Left = width_me;
                                    is_panel_attribute_been_changed = true;
                                }

                                #region 垂直对齐
                                // Vertical offset from the anchor's Top, or from its Bottom when
                                // Picture_Type contains "<>".
                                if (ci.VerticalDistanceFromLeftCtl != 0)
                                {
                                    Control me_lt = null;

                                    try
                                    {
                                        if (left_ctl_name != "")
                                        {
                                            me_lt = MusicTalent.p_child_form_names[seqn].panel1.Controls[left_ctl_name];
                                        }
                                        else if (right_ctl_name != "")
                                        {
                                            me_lt = MusicTalent.p_child_form_names[seqn].panel1.Controls[right_ctl_name];
                                        }
                                    }
                                    catch
                                    {
                                    }


                                    string ctl6_name;
                                    if (left_ctl_name != "")
                                        ctl6_name = left_ctl_name;
                                    else
                                        ctl6_name= right_ctl_name;

                                    if (me_lt != null)
                                    {
                                        if (ci.Picture_Type.IndexOf("<>") >= 0)
                                        {
                                            seqn_temp = MusicTalent.p_child_form_names[seqn].panel1.Controls[ctl6_name].Bottom;
                                            seqn_temp = seqn_temp - ci.VerticalDistanceFromLeftCtl;
                                        }
                                        else
                                        {
                                            seqn_temp = MusicTalent.p_child_form_names[seqn].panel1.Controls[ctl6_name].Top;
                                            seqn_temp = seqn_temp - ci.VerticalDistanceFromLeftCtl;
                                        }

                                        if (ci.Top != seqn_temp)
                                        {
                                            ci.Top = seqn_temp;
                                            is_panel_attribute_been_changed = false;
                                        }
                                    }
                                }
                                #endregion

                                if (is_panel_attribute_been_changed || is_forced)
                                    ctl0.Invalidate();
                            }

                            // DisplayBox is cleared and then set to 1 when the picture had no
                            // usable anchor.
                            if (ci.DisplayBox != 0)
                            {
                                ci.DisplayBox = 0;
                            }

                            if (!ltctl_is_exist)
                            {
                                ci.DisplayBox = 1;
                            }


                        }
                    }



                    // When the anchor's first Tag field differs from the control's and is not
                    // empty, the control's Tag is rebuilt from the anchor's field plus the
                    // control's remaining non-empty fields. For example, Tag "A,x,,y" with anchor
                    // Tag "B,z" becomes "B,x,y".
                    left_ctl_name= MusicTalent.GetColumn ( old_tag,0,",");
                    right_ctl_name = MusicTalent.GetColumn(tmpstr2, 0, ",");

                    if (left_ctl_name != right_ctl_name && right_ctl_name !="")
                    {
                        // k is the number of comma fields in the old Tag, so the loop copies
                        // fields 1 to k-1 and drops the old first field.
                        k = MusicTalent.CountOfString(old_tag, ",") + 1;
                        tmpstr1 = right_ctl_name;
                        for (j = 1; j < k; j++)
                        {
                            left_ctl_name = MusicTalent.GetColumn(old_tag, j, ",");
                            if (left_ctl_name != "")
                            {
                                tmpstr1 = tmpstr1 + "," + left_ctl_name;
                            }
                        }
                        ctl0.Tag = tmpstr1;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the shared selection string held in MusicTalent, not a copy kept by this form.
        /// </summary>
        string GetSelectedControlNames()
        {
            return MusicTalent.p_selected_ctl_names;
        }

        /// <summary>
        /// Picks the control class from the type encoded in the name, sets DisplayBox only when it
        /// differs from theFlag, and then brings the control to the front. Section and group types
        /// both map to UserControl3, and a name of any other type leaves the control untouched.
        /// </summary>
        void SetDisplayBoxFlag1(Control ctl, int theFlag)
        {
            string ctl_nm = ctl.Name;
            if (MusicTalent.GetTypeOfControl(ctl_nm) == MusicTalent.p_const_type_sound)
            {
                // The cast throws if a control's name yields a type number that does not match
                // its class.
                UserControl1 me = (UserControl1)ctl;
                if (me.DisplayBox != theFlag)
                {
                    me.DisplayBox = theFlag;
                }
                // BringToFront runs even when the flag was already set, so a flagged control is
                // always raised above controls that overlap it.
                me.BringToFront();
            }
            else if (MusicTalent.GetTypeOfControl(ctl_nm) == MusicTalent.p_const_type_instrument)
            {
                UserControl2 me = (UserControl2)ctl;
                if (me.DisplayBox != theFlag)
                {
                    me.DisplayBox = theFlag;
                }
                me.BringToFront();
            }
            else if (MusicTalent.GetTypeOfControl(ctl_nm) == MusicTalent.p_const_type_section || MusicTalent.GetTypeOfControl(ctl_nm) == MusicTalent.p_const_type_group)
            {
                UserControl3 me = (UserControl3)ctl;
                if (me.DisplayBox != theFlag)
                {
                    me.DisplayBox = theFlag;
                }
                me.BringToFront();
            }
            else if (MusicTalent.GetTypeOfControl(ctl_nm) == MusicTalent.p_const_type_graphic)
            {
                UserControl4 me = (UserControl4)ctl;
                if (me.DisplayBox != theFlag)
                {
                    me.DisplayBox = theFlag;
                }
                me.BringToFront();
            }
            else if (MusicTalent.GetTypeOfControl(ctl_nm) == MusicTalent.p_const_type_remark)
            {
                UserControl5 me = (UserControl5)ctl;
                if (me.DisplayBox != theFlag)
                {
                    me.DisplayBox = theFlag;
                }
                me.BringToFront();
            }
            else if (MusicTalent.GetTypeOfControl(ctl_nm) == 6)
            {
                UserControl6 me = (UserControl6)ctl;
                if (me.DisplayBox != theFlag)
                {
                    me.DisplayBox = theFlag;
                }
                me.BringToFront();
            }
        }

        /// <summary>
        /// included_names and excluded_names are lists split by MusicTalent.p_sReturn. An ALL token
        /// in included_names selects every panel control, and an ALL token in excluded_names blocks
        /// all changes.
        /// </summary>
        void SetDisplayBoxFlag(int theFlag, string included_names, string excluded_names)
        {
            string one_name;
            string sReturn = MusicTalent.p_sReturn;
            string sExcludedList1;
            int loop_end, j;

            // loop_end counts separators, not names; an empty first name ends the call at once.
            loop_end = MusicTalent.CountOfString(included_names, sReturn);
            one_name = MusicTalent.GetColumn(included_names, 0, sReturn);
            if (one_name == "")
            {
                return;
            }

            sExcludedList1 = sReturn + "ALL" + sReturn;
            // With exactly one separator the first name is used as given, and the exclusion list
            // and ALL handling are skipped.
            if (loop_end == 1)
            {
                try
                {
                    SetDisplayBoxFlag1(panel1.Controls[one_name], theFlag);
                }
                catch
                {
                }

                return;
            }

            // Both lists are uppercased and wrapped in separators, so the first and last names can
            // be matched as whole tokens with IndexOf, just like the ALL token.
            included_names = sReturn + included_names.ToUpper().Trim() + sReturn;
            excluded_names = sReturn + excluded_names.ToUpper().Trim() + sReturn;

            if (included_names.IndexOf(sExcludedList1) >= 0)
            {
                foreach (Control one_ctl in this.panel1.Controls)
                {
                    // Pending window messages are processed between controls, so the form keeps
                    // redrawing while a long list is handled.
                    Application.DoEvents();
                    one_name = sReturn + one_ctl.Name.ToUpper() + sReturn;
                    if (excluded_names.IndexOf(one_name) < 0 && excluded_names.IndexOf(sExcludedList1) < 0)
                    {
                        SetDisplayBoxFlag1(one_ctl, theFlag);
                    }
                }
            }
            else
            {
                // The count is redone on the wrapped list. Field 0 is now the empty text before
                // the leading separator and is skipped by the empty-name test. Names are looked up
                // uppercased, which ControlCollection's string key matching ignores.
                loop_end = MusicTalent.CountOfString(included_names, sReturn);
                for (j = 0; j < loop_end; j++)
                {
                    one_name = MusicTalent.GetColumn(included_names, j, sReturn);
                    if (one_name != "")
                    {
                        // one_name is wrapped for the exclusion test, so it matches whole tokens
                        // only.
                        if (excluded_names.IndexOf(sReturn + one_name + sReturn) < 0 && excluded_names.IndexOf(sExcludedList1) < 0)
                        {
                            try
                            {
                                SetDisplayBoxFlag1(panel1.Controls[one_name], theFlag);
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Turns a key name, optionally in "xxx=key" form, into a two-character code. Input is
        /// trimmed and uppercased, the part after "=" is taken, and a single character is padded to
        /// two. For example, "KEY=g" becomes "0G", found at offset 3, giving "01".
        /// </summary>
        string GetHexToneNoFromToneBase(string sToneBase)
        {
            string ns, sTo;
            // Both tables have three-character entries at the same offsets, so the index of a key
            // in sBaseTone is the index of its code in sKeySignatureCodes. For example, "#F," sits
            // at 18, giving "06", and "BB," sits at 39, giving "FE".
            string sBaseTone = "0C,0G,0D,0A,0E,0B,#F,#C,BC,BG,BD,BA,BE,BB,0F,";
            string sKeySignatureCodes = "00,01,02,03,04,05,06,07,F9,FA,FB,FC,FD,FE,FF,";

            //v2.5.0
            sTo = sToneBase.Trim().ToUpper();
            if (sTo.IndexOf("=") >= 0)
            {
                sTo = MusicTalent.GetColumn(sTo, 1, "=");
            }
            if (sTo.Length < 2)
            {
                sTo = sTo.PadLeft(2, '0');
            }

            int nn;

            // The trailing comma keeps a key from matching only part of an entry. An unknown key
            // falls back to offset 0, so it returns the same code as "0C".
            nn = sBaseTone.IndexOf(sTo + ",");
            if (nn < 0)
            {
                nn = 0;
            }

            ns = sKeySignatureCodes.Substring(nn, 2);

            return ns;
        }



        /// <summary>
        /// p_track_groups_that_section_should_in_same_time holds comma-separated "start-end=n"
        /// entries. The first range containing old_track_no gives the result "range,size,position":
        /// with "3-9=1,10-19=1", track 12 returns "10-19,10,3". With no match the result is ",1,1",
        /// and the value after "=" is never used.
        /// </summary>
        private string myGetTrackGroupInfo(int old_track_no)
        {
            int k, startno1, endno1;
            int cur_track_no_in_start_end = 0;
            int loop_end_counter = 1;
            int loop_end_counter_max;
            int i;
            string section_track_nos;
            string sTmp, sTmp1, sTmp2;
            string sReturn = "";

            cur_track_no_in_start_end = 1;
            i = old_track_no;
            // The loop bound is the comma count plus one, and an empty entry stops the scan early.
            loop_end_counter_max = MusicTalent.CountOfString(MusicTalent.p_track_groups_that_section_should_in_same_time, ",") + 1;
            for (k = 0; k < loop_end_counter_max; k++)
            {
                //3-9=1,10-19=1,20-29=3,30-39=1,...
                sTmp = MusicTalent.GetColumn(MusicTalent.p_track_groups_that_section_should_in_same_time, k, ",");
                if (sTmp == "")
                    break;

                sTmp = MusicTalent.GetColumn(sTmp, 0, "=");
                sTmp1 = MusicTalent.GetColumn(sTmp, 0, "-");
                sTmp2 = MusicTalent.GetColumn(sTmp, 1, "-");

                startno1 = MusicTalent.MyConvertToInt32(sTmp1);
                endno1 = MusicTalent.MyConvertToInt32(sTmp2);
                if (i >= startno1 && i <= endno1)
                {
                    cur_track_no_in_start_end = i - startno1 + 1;
                    sReturn = sTmp;
                    loop_end_counter = endno1 - startno1 + 1; // 里面计数控制间隔文件显示时最长的那个音轨
                    break;
                }
            }

            section_track_nos = sReturn + "," + loop_end_counter.ToString() + "," + cur_track_no_in_start_end.ToString();
            return section_track_nos;
        }


        /// <summary>
        /// Returns a copy of s in which each "#SEC=BEGIN:n" … "#SEC=END:n" block is replaced by n
        /// copies of its body, and every element is uppercased. For example, with jgf ",", the list
        /// A, #SEC=BEGIN:2, B, #SEC=END:2, C becomes A, B, B, C followed by an empty element from
        /// the trailing separator.
        /// </summary>
        string[] ResolveSections(string[] s, string jgf)
        {
            int i, j, len, start0, end0, loop_end;
            string sTmp1, sTmp2, sReturn;
            bool is_rslv_loop, it_is_begin;

            string[] sections = new string[s.Length];
            s.CopyTo(sections, 0);

            len = sections.Length;

            sTmp1 = sections[0].ToUpper();
            it_is_begin = true;

            sTmp1 = sections[sections.Length - 1];
            if (it_is_begin)
            {
                do
                {
                    len = sections.Length;
                    is_rslv_loop = false;

                    start0 = -1;
                    end0 = -1;
                    loop_end = 0;

                    // The scan runs backwards, so the last BEGIN in the list is expanded first;
                    // when blocks nest, the inner block is expanded on an earlier pass than the
                    // outer one.
                    for (j = len - 1; j >= 0; j--)
                    {
                        sTmp1 = sections[j].ToUpper();
                        sTmp2 = "#SEC=BEGIN";
                        if (sTmp1.IndexOf(sTmp2) >= 0)
                        {
                            start0 = j;
                            // The text after ":" must be a number, since Convert.ToInt16 throws
                            // otherwise. It is both the repeat count and the tag that the matching
                            // END must carry.
                            loop_end = Convert.ToInt16(MusicTalent.GetColumn(sTmp1, 1, ":"));

                            sTmp2 = "#SEC=END:" + loop_end.ToString();
                            for (i = start0 + 1; i < len; i++)
                            {
                                sTmp1 = sections[i].ToUpper();
                                if (sTmp1.IndexOf(sTmp2) >= 0)
                                {
                                    end0 = i;
                                    break;
                                }
                            }
                            break;
                        }
                    }


                    // Each pass rebuilds the whole list as one string joined by jgf and splits it
                    // again; only "," and "~" are handled as separators for this split.
                    if (start0 != -1 && end0 != -1)
                    {
                        is_rslv_loop = true;

                        sReturn = "";
                        for (j = 0; j < start0; j++)
                        {
                            sTmp1 = sections[j].ToUpper();
                            sReturn = sReturn + sTmp1 + jgf;
                        }

                        // The markers themselves are dropped and only the elements strictly
                        // between them are repeated; a count of 0 removes the block entirely.
                        for (j = 0; j < loop_end; j++)
                        {
                            for (i = start0 + 1; i <= end0 - 1; i++)
                            {
                                sTmp1 = sections[i].ToUpper();
                                sReturn = sReturn + sTmp1 + jgf;
                            }
                        }

                        for (j = end0 + 1; j < len; j++)
                        {
                            sTmp1 = sections[j].ToUpper();
                            sReturn = sReturn + sTmp1 + jgf;
                        }

                        if (jgf == ",")
                        {
                            sections = sReturn.Split(',');
                        }
                        else if (jgf == "~")
                        {
                            sections = sReturn.Split('~');
                        }
                    }
                    else if (start0 == -1 && end0 == -1)
                    {
                        is_rslv_loop = false;
                    }
                    else if (end0 == -1)
                    {
                        // A BEGIN with no later END of the same count shows a message box and
                        // stops, returning the list as expanded so far.
                        it_is_begin = false;
                        System.Windows.Forms.MessageBox.Show("循环有问题,请确保开始与结束次数一样且长对出现!");
                        break;
                    }

                } while (is_rslv_loop);
            }

            return sections;
        }

    }
}
