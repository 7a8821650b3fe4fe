/*
 * Menu, mouse and key handlers for the music template form, plus helpers for ensemble track groups
 * and for drawing two kinds of symbol controls onto an output Graphics. Values pass to and from
 * the modal input dialogs through the static field MusicTalent.p_s, which is filled before
 * ShowDialog and read back after it closes. Track groups live in
 * MusicTalent.p_track_groups_that_section_should_in_same_time as comma-terminated "start-end"
 * ranges of three-digit track numbers. Each group edit rewrites that string, then calls InitMargin
 * and CMD_Arrange and sets p_has_been_edited. listBox1 serves as a scratch list while group
 * strings are rebuilt.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using MyControls;

namespace MusicTalent
{
     public partial class frmMusicTemplate : System.Windows.Forms.Form
    {
        #region "设置本演奏模板中轨道备注"
        private void 输入轨道备注ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // n1 is the current track number and indexes p_track_remark_text, both for reading the
            // old remark and for storing the new one.
            int n1 = MusicTalent.p_nCur_track_no;

            //在当前表达式列输入数据 
            MusicTalent.p_s = MusicTalent.p_track_remark_text[n1];

            // The current remark is passed as the dialog's initial text, and the result is taken
            // from MusicTalent.p_s once the dialog closes.
            frmMyInputBox f1 = new frmMyInputBox("请输入本轨 " + n1.ToString() + " 备注" + MusicTalent.p_sReturn + "注意,轨道备注将显示在左界处,请确保文件_打印设置下左界设置足够,当前=", MusicTalent.p_s);

            f1.ShowDialog();  //使用模态方式显示窗体。


            // This is stored even if the text did not change, so cancelling the dialog keeps
            // whatever p_s holds at that point.
            MusicTalent.p_track_remark_text[n1] = MusicTalent.p_s;

            // The offer to copy is made only when at least one track group exists; No and Cancel
            // both leave the other tracks untouched.
            if (MusicTalent.p_track_groups_that_section_should_in_same_time != "")
            {
                bool x1 = false;
                int m1 = 0;
                int n2 = 0;
                DialogResult dr1 = MessageBox.Show("需要复制本轨备注到其它同类轨道吗?", "复制轨道备注", MessageBoxButtons.YesNoCancel);

                if (dr1 == DialogResult.Yes)
                {
                    string s1 = MusicTalent.p_track_groups_that_section_should_in_same_time;

                    string ss1, ss2, ss;
                    int j1, m2, m3, n3;

                    // m2 is the number of comma-separated pieces; because the list ends with a
                    // comma, its last piece is empty and the break below ends the scan there.
                    for (m2 = MusicTalent.CountOfString(s1, ",") + 1, j1 = 0; j1 < m2; j1++)
                    {
                        ss = MusicTalent.GetColumn(s1, j1, ",");


                        if (ss == "")
                        {
                            break;
                        }

                        ss1 = MusicTalent.GetColumn(ss, 0, "-");
                        ss2 = MusicTalent.GetColumn(ss, 1, "-");
                        m3 = MusicTalent.MyConvertToInt32(ss1);
                        n3 = MusicTalent.MyConvertToInt32(ss2);

                        // When the group holding the current track is reached, its bounds are kept
                        // in m1 and n2, and x1 stays true for the rest of the scan.
                        if (n1 >= m3 && n1 <= n3)
                        {
                            x1 = true;
                            m1 = m3;
                            n2 = n3;
                        }

                        // The remark is copied to the same relative position in each later group
                        // of equal span. Example: track 5 in group 004-006, and a later group
                        // 010-012 also spans 2, so track 10 + (5 - 4) = 11 gets the remark; the
                        // containing group copies onto itself.
                        if (x1 && n2 - m1 == n3 - m3)
                        {
                            MusicTalent.p_track_remark_text[m3 + (n1 - m1)] = MusicTalent.p_track_remark_text[n1];
                        }

                    }

                }

            }

            // Called whether or not the remark was copied.
            show_track_no();
        }
        #endregion

        #region "类似窗体激活事件"
        /// <summary>
        /// 为主窗体菜单指定复制等菜单是否启用
        /// </summary>
        private void panel1_Enter(object sender, EventArgs e)
        {
            // Paired with panel1_Leave, so the main form's copy, cut and paste items are enabled
            // only while panel1 has focus.
            MusicTalent.frmMain.copyToolStripMenuItem.Enabled = true;
            MusicTalent.frmMain.cutToolStripMenuItem.Enabled = true;
            MusicTalent.frmMain.pasteToolStripMenuItem.Enabled = true;
        }

        private void panel1_Leave(object sender, EventArgs e)
        {
            // Turned off again when focus leaves panel1.
            MusicTalent.frmMain.copyToolStripMenuItem.Enabled = false;
            MusicTalent.frmMain.cutToolStripMenuItem.Enabled = false;
            MusicTalent.frmMain.pasteToolStripMenuItem.Enabled = false;
        }
        #endregion
        #region "类似窗体按键事件触发函数,将该函数指定给各个符号对应的子窗口"
        /// <summary>
        /// 按键操作1
        /// </summary>
        public void userControl41_KeyDown(object sender, KeyEventArgs e)
        {
            // Key presses on child symbol controls take the same path as the form's own KeyDown
            // handler.
            ResolveKeyDown01(e);
        }
        #endregion

        #region "加解锁控件"

        //将该函数指定给符号对应的userControl5(即多分组控件)的双击响应主要是为了加锁解锁控件(解锁后才能移动、指定符号宽度等)
        public void userControl51_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The EventArgs argument is null here, so the called handler must not use it.
            文本编辑ToolStripMenuItem_Click(this, null);
        }

        //系统菜单项
        private void toolStripMenuItem16_Click(object sender, EventArgs e)
        {
            // ResolveRemarkEdit is shared by this menu item and by the double-click handlers of
            // userControl1 and userControl3 controls.
            ResolveRemarkEdit();
        }

        //将该函数指定给符号对应的userControl1(即单分组控件)的双击响应,主要是为了解锁上移或是加锁下移控件
        public void userControl11_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            //与系统里菜单共用一个函数
            toolStripMenuItem16_Click(this, null);
        }
        #endregion

        #region "移除左边界装饰线"
        /// <summary>
        /// Switches the left decoration of each selected sound control between "DY" and "DY0", with
        /// the whole change recorded as one undo step.
        /// </summary>
        private void toolStripMenuItem17_Click(object sender, EventArgs e)
        {
            //移除左边界装饰
            int i1, j1;
            String s1, sctl_name;
            // The same selection string is given to SetUndoControls, so the undo snapshot covers
            // exactly the controls edited below; the names are separated by p_sReturn.
            string sAll_Selected_Ctl_Names = this.GetSelectedControlNames();
            this.SetUndoControls(sAll_Selected_Ctl_Names);
            j1 = MusicTalent.CountOfString(sAll_Selected_Ctl_Names, MusicTalent.p_sReturn);

            for (i1 = 0; i1 < j1; i1++)
            {
                sctl_name = MusicTalent.GetColumn(sAll_Selected_Ctl_Names, i1, MusicTalent.p_sReturn);

                // Only sound-type controls are touched; other selected controls are skipped.
                if (MusicTalent.GetTypeOfControl(sctl_name) == MusicTalent.p_const_type_sound)
                {
                    userControl1x = (UserControl1)(panel1.Controls[sctl_name]);
                    s1 = userControl1x.LeftDecoratedType;

                    // Values other than "DY" and "DY0" are left as they are.
                    if (s1 == "DY" || s1 == "DY0")
                    {
                        userControl1x.LeftDecoratedType = s1 == "DY" ? "DY0" : "DY";
                    }

                    // Set for every selected sound control, even when its decoration was not one
                    // of the two toggled values.
                    MusicTalent.p_is_need_check_controls_top = true;
                }
            }
            // Closes the undo step opened by SetUndoControls above; the two calls must stay
            // paired.
            this.SetUndoChanges();
            
        }

        /// <summary>
        /// Lets the user set the divisor for a single selected tuplet and writes it to
        /// MyMultiSymbolsStdDevidedBy, recording undo only when the value changes.
        /// </summary>
        private void toolStripMenuItem18_Click(object sender, EventArgs e)
        {
            int n0 = MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn);

            // Exactly one control must be selected, because the count of p_sReturn separators must
            // be 1.
            if (n0 == 1)
            {
                string sctl_name = MusicTalent.GetColumn(MusicTalent.p_selected_ctl_names, 0, MusicTalent.p_sReturn); ;

                if (MusicTalent.GetTypeOfControl(sctl_name) == MusicTalent.p_const_type_sound)
                {
                    userControl1x = (UserControl1)(panel1.Controls[sctl_name]);

                    // A sound control whose symbol text is one character or shorter is ignored
                    // without a message.
                    if (userControl1x.MusicSymbol.Length > 1)
                    {

                        int i1, j1, n2;
                        String s1, s2, sss1;
                        s1 = userControl1x.MusicSymbol;
                        n2 = s1.Length;
                        //处理掉换行和空格
                        sss1 = "";
                        // Spaces, CR and LF are removed so that only symbol characters are
                        // counted.
                        for (j1 = 0; j1 < n2; j1++)
                        {
                            s2 = s1.Substring(j1, 1);

                            if (s2 != " " && s2 != "\r" && s2 != "\n")
                            {
                                sss1 = sss1 + s2;
                            }

                        }

                        s1 = sss1;

                        String s4 = s1;  //实际用于判断是否为连音
                        // If the text has an "=", only the part after the first "=" is counted;
                        // for example "X=123" gives "123", three symbols.
                        i1 = s1.IndexOf("=");

                        if (i1 >= 0)
                        {

                            s4 = s1.Substring(i1 + 1, s1.Length - i1 - 1);
                        }
                        else
                        {
                            if (s1 == "-")
                            {
                                s4 = "－";
                            }

                        }


                        n2 = s4.Length;

                        // Fewer than two symbols, or text containing "CRD=" or "DRM=", is rejected
                        // as not a tuplet.
                        if (n2 < 2 || s1.IndexOf("CRD=") >= 0 || s1.IndexOf("DRM=") >= 0)
                        {
                            MessageBox.Show("须是多连音才能处理!");
                            return;
                        }


                        //先保存到p_s中
                        MusicTalent.p_s = userControl1x.MyMultiSymbolsStdDevidedBy.ToString();

                        i1 = MusicTalent.MyConvertToInt32(MusicTalent.p_s);
                        // A stored 0 is shown as 4; if the user then accepts 4, the check below
                        // sees 0 differs from 4 and stores 4.
                        if (i1 == 0)
                        {
                            MusicTalent.p_s = "4";
                        }

                        frmSetMultiSymbolsRealDividedByValue f1 = new frmSetMultiSymbolsRealDividedByValue();

                        f1.ShowDialog();

                        i1 = MusicTalent.MyConvertToInt32(MusicTalent.p_s);

                        if (userControl1x.MyMultiSymbolsStdDevidedBy != i1)
                        {
                            // Undo is recorded only for a real change, and the snapshot is taken
                            // before the property is set.
                            this.SetUndoControls(sctl_name);
                            userControl1x.MyMultiSymbolsStdDevidedBy = i1;
                            this.SetUndoChanges();
                        }
                    }

                }
                else
                { MessageBox.Show("须是多连音才能处理!"); }

            }
            else
            {
                MessageBox.Show("只能选择一个多连音才能处理!");
            }

        }
        #endregion

        #region "将一段歌词输入到歌词列中"

        /// <summary>
        /// Lets the user type a lyric line that is spread over the current grid row, one character
        /// per cell, starting at the current cell.
        /// </summary>
        private void toolStripMenuItem19_Click(object sender, EventArgs e)
        {
            string s1 = "";

            try
            {
                string s2;
                int i1, n1, m1, n2;


                DataGridView d1 = dataGridView1;

                // Commits any pending cell edit first so that the values read below include what
                // is still in the editor.
                d1.CommitEdit(DataGridViewDataErrorContexts.Commit);

                n1 = d1.CurrentCell.RowIndex;
                m1 = d1.CurrentCell.ColumnIndex;

                //先获取右边已经输入的内容
                for (i1 = m1; i1 < d1.Columns.Count; i1++)
                {
                    // Each empty or null cell counts as one space, so the dialog text keeps one
                    // position per cell from the current column to the last.
                    s2 = "";
                    if (d1[i1, n1].Value != null)
                    {
                        s2 = d1[i1, n1].Value.ToString();

                    }
                    if (s2 == "")
                    {
                        s2 = " ";
                    }
                    s1 = s1 + s2;
                }

                MusicTalent.p_s = s1;

                //然后获取用户输入的内容
                frmMyInputBox f1 = new frmMyInputBox("请输入歌词", s1);


                f1.ShowDialog();  //使用模态方式显示窗体。

                // Cells are rewritten only when the returned text differs from the text shown.
                if (MusicTalent.p_s != s1)
                {

                    //先在除标点符号外的每个字前面插入空格,以使一个字占一个单元格
                    s1 = "";
                    for (i1 = 0; i1 < MusicTalent.p_s.Length; i1++)
                    {
                        s2 = MusicTalent.p_s.Substring(i1, 1);

                        // A space goes before each character except the first and the punctuation
                        // marks in this list, so punctuation stays in the cell of the character
                        // before it; "你好，世界" becomes "你 好， 世 界".
                        if (s1 != "" && ",.!;，。！；".IndexOf(s2) < 0)
                        {
                            s2 = " " + s2;
                        }

                        s1 = s1 + s2;
                    }
                    MusicTalent.p_s = s1;


                    //接着
                    n2 = MusicTalent.CountOfString(MusicTalent.p_s, " ");
                    // The count of written cells is capped at the columns remaining to the right
                    // of the current column.
                    n2 = Math.Min(d1.Columns.Count - m1, n2);

                    for (i1 = 0; i1 < n2; i1++)
                    {
                        // Each space-separated piece goes into one cell, and the linked control is
                        // updated straight away.
                        d1[m1 + i1, n1].Value = MusicTalent.GetColumn(MusicTalent.p_s, i1, " ");

                        //修改单元格内容的时候更新所对于的控件的文本属性
                        this.UpdateDGVCellValueToControl(d1, m1 + i1, n1);


                    }
                }


            }
            catch
            {
            }
        }
        #endregion

        #region "将该演奏模板中内容存入节拍器或节拍表"
        private void toolStripMenuItem20_Click(object sender, EventArgs e)
        {
            // Both this menu item and toolStripMenuItem21 call op_push_objects with false.
            op_push_objects(false);
        }

        private void toolStripMenuItem21_Click(object sender, EventArgs e)
        {
            toolStripMenuItem20_Click(this, null);
        }
        #endregion

        #region "快速修改各个用户控件"

        //将该函数指定给符号对应的userControl1(即乐谱中内容的绝大部分控件)的双击响应,主要是为了编辑该窗体的一些信息,如加上乐器类型等
        public void userControl21_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            //与系统里菜单共用一个函数
            设置乐器信息ToolStripMenuItem_Click(this, null);
        }

        //将该函数指定给各音符显示控件的双击响应, 主要是用于加解锁该控件
        public void userControl31_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            //与系统里菜单共用一个函数
            toolStripMenuItem16_Click(this, null);
        }
        #endregion

        #region "获取所选中的控件对应的轨道组名称"
        /// <summary>
        /// Collects the distinct non-zero track numbers of the selected controls into listBox1 and
        /// returns the first and last entries as "NNN-NNN", for example "003-007".
        /// </summary>
        private string get_selected_track_nos()
        {
            string sTracks, s7, s8;
            String sss = "";
            int i1;

            int j1 = MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn);
            listBox1.Items.Clear();

            for (i1 = 0; i1 < j1; i1++)
            {
                s8 = MusicTalent.GetColumn(MusicTalent.p_selected_ctl_names, i1, MusicTalent.p_sReturn);

                // The track number is the first comma field of the control's Tag.
                sTracks = panel1.Controls[s8].Tag.ToString();

                if (sTracks == null)
                {
                    sTracks = "";
                }

                // Padding to three digits makes each entry in sss exactly three digits followed by
                // a comma, so the substring check below can only match a whole entry.
                s7 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(sTracks, 0, ",")).ToString().PadLeft(3, '0');


                //如果其中没有 同适组全音符 所在轨道
                if (sss.IndexOf(s7) < 0 && s7 != "000")
                {
                    // Track 000 is never added.
                    listBox1.Items.Add(s7);
                    sss = sss + s7 + ",";
                }
            }

            listBox1.Refresh();

            int m1 = -1;
            int n1 = 0;

            sss = "";

            // With no non-zero track found, including an empty selection, the result is the empty
            // string, which callers take as nothing selected.
            if (listBox1.Items.Count >= 1)
            {
                m1 = MusicTalent.MyConvertToInt32(listBox1.Items[0].ToString());
                n1 = MusicTalent.MyConvertToInt32(listBox1.Items[listBox1.Items.Count - 1].ToString());
                sss = m1.ToString().PadLeft(3, '0') + "-" + n1.ToString().PadLeft(3, '0');

            }
            return sss; //最终的值为 当为只选择0个控件时,返回空串,否则返回 最小轨道号-最大轨道号 


        }
        #endregion

        #region "处理合奏分组"

        //获取对应的合奏分组
        private string get_belong_to_track_groups(int m1, int n1, string sTrack_Groups)
        {
            // Finds the first group in sTrack_Groups that holds any track from m1 to n1 and
            // returns its 1-based position and range as "NNN=start-end"; it returns "" when there
            // is none.
            int i1, m2, n2, j1, n3, k1;
            string s2, s4;

            string s3;  //结果
            s3 = "";

            bool b1 = true;
            string ss1;
            for (i1 = m1; i1 <= n1; i1++)
            {
                // Tracks are compared as three-digit strings, which is the same as testing start
                // <= track <= end.
                s2 = i1.ToString().PadLeft(3, '0');


                for (j1 = MusicTalent.CountOfString(sTrack_Groups, ","), m2 = 0; m2 < j1; m2++)
                {
                    ss1 = MusicTalent.GetColumn(sTrack_Groups, m2, ",");
                    n2 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(ss1, 0, "-"));
                    n3 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(ss1, 1, "-"));

                    for (k1 = n2; k1 <= n3; k1++)
                    {
                        s4 = k1.ToString().PadLeft(3, '0');

                        if (s2 == s4)
                        {
                            b1 = false;
                            // Example: groups "001-003,005-008," and tracks 6 to 7 give
                            // "002=005-008", since track 6 lies in the second group.
                            s3 = (m2 + 1).ToString().PadLeft(3, '0') + "=" + ss1;
                            break; //跳出循环
                        }
                    }

                    if (!b1) break; //如果已经有了就跳出循环
                }

                if (!b1) break; //如果已经有了就跳出循环
            }

            return s3;  //返回是否已在某合奏分组中
        }

        //获取添加或是删小节分组后到新的值
        private string get_added_deleted_track_groups(string old_track_groups, bool is_add_new, string track_group1)
        {
            // Returns the group list with track_group1 added or removed. When removing, it also
            // drops the entries keyed by that group's position from p_track_groups_dlt_x_values
            // and p_track_groups_repeat_times; those two lists are written directly.
            int i1, num1;
            int id1 = -1;
            string s_list, s_groups, s_kept, s_entry;

            //处理p_track_groups_that_section_should_in_same_time
            s_list = old_track_groups;
            num1 = MusicTalent.CountOfString(s_list, ",");
            s_groups = "";

            for (i1 = 0; i1 < num1; i1++)
            {
                s_kept = MusicTalent.GetColumn(s_list, i1, ",");

                // When adding, every old entry is kept; when deleting, entries equal to
                // track_group1 are dropped.
                if (s_kept != track_group1 || is_add_new == true)
                {
                    s_groups = s_groups + s_kept + ",";
                }

                if (s_kept == track_group1)
                {
                    // id1 is the 1-based position of the matching entry and stays -1 when none
                    // matches, which gives the key "0-1" below.
                    id1 = i1 + 1; //这个定义有点费,从1开始
                }
            }
            string id2 = id1.ToString().PadLeft(3, '0');

            //处理p_track_groups_dlt_x_values
            s_list = MusicTalent.p_track_groups_dlt_x_values;
            num1 = MusicTalent.CountOfString(s_list, ",");
            s_kept = "";
            string id3;

            for (i1 = 0; i1 < num1; i1++)
            {
                s_entry = MusicTalent.GetColumn(s_list, i1, ",");
                id3 = MusicTalent.GetColumn(s_entry, 0, "=");
                // These lists hold "NNN=value" entries keyed by group position. Example: deleting
                // "001-003" from "001-003,005-008," removes every "001=..." entry.
                if (id3 != id2 || is_add_new == true)
                {
                    s_kept = s_kept + s_entry + ",";
                }
            }
            MusicTalent.p_track_groups_dlt_x_values = s_kept;

            //处理p_track_groups_repeat_times
            s_list = MusicTalent.p_track_groups_repeat_times;
            num1 = MusicTalent.CountOfString(s_list, ",");
            s_kept = "";


            for (i1 = 0; i1 < num1; i1++)
            {
                s_entry = MusicTalent.GetColumn(s_list, i1, ",");
                id3 = MusicTalent.GetColumn(s_entry, 0, "=");
                if (id3 != id2 || is_add_new == true)
                {
                    s_kept = s_kept + s_entry + ",";
                }
            }
            MusicTalent.p_track_groups_repeat_times = s_kept;

            //修改listbox1

            listBox1.Items.Clear();
            // listBox1 is used as a scratch list; it is sorted, so the groups come out in text
            // (track) order.
            if (is_add_new == true)
            {
                // The new group goes in before the kept groups; the result is rebuilt from the
                // list's final order.
                listBox1.Items.Add(track_group1);
            }

            num1 = MusicTalent.CountOfString(s_groups, ",");
            for (i1 = 0; i1 < num1; i1++)
            {
                id3 = MusicTalent.GetColumn(s_groups, i1, ",");
                listBox1.Items.Add(id3);
            }

            s_groups = "";
            listBox1.Refresh();
            for (i1 = 0; i1 < listBox1.Items.Count; i1++)
            {
                s_groups = s_groups + listBox1.Items[i1].ToString() + ",";
            }




            // Comma-terminated, the same shape as the input.
            return s_groups;
        }

        //添加/删除合奏分组
        private void 设置删除合奏分组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A selection that touches an existing group asks to delete that group; otherwise a
            // new group spanning the selected range is added.
            string s3;
            String ss = get_selected_track_nos();

            if (ss == "")  //如果没有选择的控控件的话返回空值
            {
                return;
            }

            int m1, n1;
            m1 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(ss, 0, "-"));
            n1 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(ss, 1, "-"));


            string s1 = MusicTalent.p_track_groups_that_section_should_in_same_time;
            // The stored string is split at "=>" into the plain group ranges (s111) and the
            // subgroup part (s112).
            s1 = MusicTalent.get_seperated_track_group_info(s1);
            string s111 = MusicTalent.GetColumn(s1, 0, "=>");

            string s112 = MusicTalent.GetColumn(s1, 1, "=>");

            //获取对应的分组
            s1 = get_belong_to_track_groups(m1, n1, s111);

            // ss1 is the group's three-digit position and s3 its "start-end" range; both are empty
            // when no group holds any selected track.
            string ss1 = MusicTalent.GetColumn(s1, 0, "=");

            s3 = MusicTalent.GetColumn(s1, 1, "=");



            // Any overlap with an existing group leads here, so this handler never adds a group
            // that overlaps another.
            if (s3 != "") //如果在某合奏分组中
            {
                //删除原合奏分组

                if (MessageBox.Show("分组:" + ss + "已存在于:" + s3 + "中,是否删除原来的分组?", "请确认!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {

                    //查找该分组中是否含有小组,如有则须先删除所有小组才能继续
                    if (s112.IndexOf(ss1) >= 0)
                    {
                        MessageBox.Show("分组:" + ss + "已存在于:" + s3 + " 中,且该分组包含有小组,须先删除所有小组才能继续!");
                        return;
                    }


                    //删除一个合奏分组
                    MusicTalent.p_track_groups_that_section_should_in_same_time = get_added_deleted_track_groups(MusicTalent.p_track_groups_that_section_should_in_same_time, false, s3);

                    //重新排布本演出模板中项
                    InitMargin();
                    // The layout is rebuilt after every change to the group string so that the
                    // display matches it.
                    CMD_Arrange(MusicTalent.p_cur_distance_for_symbols, true, 1);

                    MusicTalent.p_has_been_edited = true;
                }
            }
            else  //如果不在某合奏分组中,则看是否可以添加合奏分组
            {
                //1.判断范围
                if (m1 != n1)
                {
                    //2.用添加后的值替换掉原来的值
                    MusicTalent.p_track_groups_that_section_should_in_same_time = get_added_deleted_track_groups(MusicTalent.p_track_groups_that_section_should_in_same_time, true, ss);

                    //3.重新排布本演出模板中项
                    InitMargin();
                    CMD_Arrange(MusicTalent.p_cur_distance_for_symbols, true, 1);

                    MusicTalent.p_has_been_edited = true;
                }
                else
                { MessageBox.Show("须选择至少两个轨道!"); }
            }
        }

        //删除/添加小组分组

        private void 设置删除合奏分组内小组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Adds or removes a subgroup inside the ensemble group that holds the selected tracks.
            // Subgroups are stored per group as '+'-terminated "xx-yy" ranges of two-digit
            // positions counted from the group's first track.
            string s3, ss, s4, s5;
            String s7 = "";
            string s8, s9, s1, s10;

            ss = get_selected_track_nos();

            if (ss == "")  //如果没有选择的控控件的话返回空值
            {
                return;
            }

            int i1, n2, n1;
            int m1 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(ss, 0, "-"));
            int n0 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(ss, 1, "-"));

            int m2, n3, n4;
            string s11, s12;
            string s112 = "";
            string s113 = "";


            s1 = MusicTalent.p_track_groups_that_section_should_in_same_time;
            s1 = MusicTalent.get_seperated_track_group_info(s1);
            s11 = MusicTalent.GetColumn(s1, 0, "=>");
            s12 = MusicTalent.GetColumn(s1, 1, "=>");

            //获取对应的分组
            s1 = get_belong_to_track_groups(m1, n0, s11);

            string ss1 = MusicTalent.GetColumn(s1, 0, "=");

            s3 = MusicTalent.GetColumn(s1, 1, "=");

            if (s3 != "") //如果在合奏分组中
            {
                // Example: group 005-008 with tracks 006 to 007 selected gives n5 = 6 - 5 + 1 = 2,
                // and the new subgroup becomes "02-03".
                int n5 = m1 - MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(s3, 0, "-")) + 1; //n5为所选择的起点 音符段号

                s1 = MusicTalent.p_track_groups_that_section_should_in_same_time;


                // If the group has no "group=" entry yet, a local copy is rebuilt with "s3=" added
                // (listBox1 sorts it among the rest) and every item containing s3 dropped, so
                // subgroups can be attached. The stored string changes only when a result is
                // combined and assigned below.
                if (s1.IndexOf(s3 + "=") < 0)
                {
                    listBox1.Items.Clear();
                    listBox1.Items.Add(s3 + "=");

                    n1 = MusicTalent.CountOfString(s1, ",");

                    for (i1 = 0; i1 < n1; i1++)
                    {
                        s5 = MusicTalent.GetColumn(s1, i1, ",");

                        if (s5.IndexOf(s3) < 0)
                        {
                            listBox1.Items.Add(s5);
                        }
                    }

                    //存储已被替换后的值
                    s3 = "";

                    for (i1 = 0; i1 < listBox1.Items.Count; i1++)
                    {
                        s5 = listBox1.Items[i1].ToString();
                        s3 = s3 + s5 + ",";
                    }


                    //3.用添加后的值替换掉原来的值


                    s1 = s3;
                }

                // The string is split again so that s11 and s12 come from the possibly rebuilt
                // copy.
                s1 = MusicTalent.get_seperated_track_group_info(s1);
                s11 = MusicTalent.GetColumn(s1, 0, "=>");
                s12 = MusicTalent.GetColumn(s1, 1, "=>");

                bool b2 = true;

                n1 = MusicTalent.CountOfString(s12, ",");

                // s112 is the subgroup part without the subgroup holding n5 (used to delete), and
                // s113 is that part with the new subgroup added (used to add); entries for other
                // groups go into both unchanged.
                for (i1 = 0; i1 < n1; i1++)
                {
                    s5 = MusicTalent.GetColumn(s12, i1, ",");

                    s8 = MusicTalent.GetColumn(s5, 0, "=");
                    s9 = MusicTalent.GetColumn(s5, 1, "=");

                    if (s8 == ss1)
                    {
                        s10 = n5.ToString().PadLeft(2, '0');
                        s10 = s10 + "-" + (n5 + n0 - m1).ToString().PadLeft(2, '0');

                        listBox1.Items.Clear();
                        listBox1.Items.Add(s10);

                        s112 = s112 + s8 + "=";
                        s113 = s113 + s8 + "=";

                        // n3 counts the '+' marks, so only '+'-terminated ranges are read.
                        n3 = MusicTalent.CountOfString(s9, "+");

                        for (n2 = 0; n2 < n3; n2++)
                        {
                            s4 = MusicTalent.GetColumn(s9, n2, "+");
                            m2 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(s4, 0, "-"));
                            n4 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(s4, 1, "-"));
                            // A subgroup that holds the start position n5 marks a match, and the
                            // whole entry is kept in s7 for the prompt.
                            if (n5 >= m2 && n5 <= n4)
                            {
                                b2 = false;
                                s7 = s5;
                            }
                            else
                            {
                                s112 = s112 + s4 + "+";
                            }

                            // Every existing subgroup goes into listBox1 after the new one, so
                            // s113 keeps them all.
                            listBox1.Items.Add(s4);

                        }

                        if (s112.Length > 0)
                        {
                            // The trailing '+' is replaced by a comma to end this group's entry.
                            s112 = s112.Substring(0, s112.Length - 1) + ",";
                        }



                        listBox1.Refresh();

                        for (n2 = 0; n2 < listBox1.Items.Count; n2++)
                        {
                            s113 = s113 + listBox1.Items[n2].ToString() + "+";
                        }

                        if (s113.Length > 0)
                        {
                            s113 = s113.Substring(0, s113.Length - 1) + ",";
                        }

                    }
                    else
                    {
                        s112 = s112 + s5 + ",";
                        s113 = s113 + s5 + ",";
                    }
                }

                // If the user declines the deletion, nothing is stored, since the rebuilt copy is
                // local.
                if (b2 == false) //说明已有本小组名称,且已指定到本分组中
                {


                    //删除原小组

                    if (MessageBox.Show("小组:" + ss + "已存在于:" + s7 + "中,是否删除原来的小组?", "请确认!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {


                        // get_combined_track_group_info joins the group ranges and the edited
                        // subgroup part back into the stored form.
                        s3 = MusicTalent.get_combined_track_group_info(s11, s112);

                        MusicTalent.p_track_groups_that_section_should_in_same_time = s3;

                        //重新排布本演出模板中项
                        InitMargin();
                        CMD_Arrange(MusicTalent.p_cur_distance_for_symbols, true, 1);

                        MusicTalent.p_has_been_edited = true;
                    }
                }
                else
                {
                    //1.添加一个小组
                    s3 = MusicTalent.get_combined_track_group_info(s11, s113);

                    MusicTalent.p_track_groups_that_section_should_in_same_time = s3;

                    //2.重新排布本演出模板中项
                    InitMargin();
                    CMD_Arrange(MusicTalent.p_cur_distance_for_symbols, true, 1);

                    MusicTalent.p_has_been_edited = true;
                }

            }
            else
            {
                // A subgroup must lie in an existing ensemble group.
                MessageBox.Show("所选择轨道范围不在某合奏分组内!" + ss);
            }

        }

        #endregion

        #region "重写合奏分组编辑菜单"
        //添加/删除合奏分组
        private void 设置删除合奏分组ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            设置删除合奏分组ToolStripMenuItem_Click(this, null);
        }

        //删除/添加小组分组
        private void 设置删除合奏分组内小组ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            设置删除合奏分组内小组ToolStripMenuItem_Click(this, null);
        }
        #endregion

        #region "将选择的符号移至上一个音轨"
        private void 接到某音轨开头转移ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes true to the shared move routine.
            op_接到到下轨开头ToolStripMenuItem_Click(true);
        }

        private void 接到某音轨开头转移ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            接到某音轨开头转移ToolStripMenuItem_Click(this, null);
        }
        #endregion

        #region "跨音符装饰编辑"
        /// <summary>
        /// Toggles the pending graphic between adding code A50 and removing it, based on whether
        /// the current control already has A50. Only p_cur_graphic_name is set; the control itself
        /// is not changed here, and controls of other types leave it unchanged.
        /// </summary>
        private void 显示或隐藏主音符ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string s1, s2;

            int m1 = MusicTalent.GetTypeOfControl(MusicTalent.p_cur_control_name);

            if (m1 == MusicTalent.p_const_type_sound)
            {
                userControl1x = (UserControl1)(panel1.Controls[MusicTalent.p_cur_control_name]);
                s1 = userControl1x.Top_Sound_Remark1;
                s2 = userControl1x.Top_Sound_Remark2;

                // Sound controls keep the code in either of their two top remarks.
                if (s1.IndexOf("A50") >= 0 || s2.IndexOf("A50") >= 0)
                {
                    MusicTalent.p_cur_graphic_name = "音符上装饰_删装饰,TAG:CODE=NULL";
                }
                else
                {
                    MusicTalent.p_cur_graphic_name = "音符上装饰_删装饰,TAG:CODE=A50";
                }

            }
            else if (m1 == MusicTalent.p_const_type_section)
            {
                userControl3x = (UserControl3)(panel1.Controls[MusicTalent.p_cur_control_name]);

                s1 = userControl3x.SectionName;

                // Section controls keep it in their section name as "TOP_REM=A50".
                if (s1.IndexOf("TOP_REM=A50") >= 0)
                {
                    MusicTalent.p_cur_graphic_name = "音符上装饰_删装饰,TAG:CODE=NULL";
                }
                else
                {
                    MusicTalent.p_cur_graphic_name = "音符上装饰_删装饰,TAG:CODE=A50";
                }
            }
        }
        #endregion

        #region "将当前窗体置为激活状态"
        private void dataGridView1_Enter(object sender, EventArgs e)
        {
            // The field is pointed at whichever grid got focus, so later code that uses
            // dataGridView1, such as lyric input, works on the grid that was entered last.
            dataGridView1 = (DataGridView)(sender);
            dataGridView1.BringToFront();
        }
        #endregion

        #region "增加多连音符菜单"
        private void toolStripMenuItem22_Click(object sender, EventArgs e)
        {
            // Only the pending graphic name is set.
            MusicTalent.p_cur_graphic_name = "常用1_多连音";
        }
        #endregion
        #region "类似窗体按键事件触发函数"
        private void frmMusicTemplate_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The same routine handles key presses from the child symbol controls.
            ResolveKeyDown01(e);

        }

        private void frmMusicTemplate_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            ResolveKeyUp01(e);
        }
        #endregion

        #region "自定义控件绘制的统一函数"
        //绘制单分组控件及其下划线
        private void MyDrawUsercontrol1(Graphics MyGraphic, UserControl1 obj1, RectangleF rec_f)
        {
            // Records the control into an EMF metafile, draws that scaled into rec_f, then draws
            // its underlines from MyUnderlineInfo.
            string s2, s3;
            int i1, n1, n2, n3;

            int ori_type = obj1.DisplayBox;
            // DisplayBox is set to 3 while recording and restored afterwards, so the control's
            // on-screen mode is kept.
            obj1.DisplayBox = 3;

            Metafile MyMeta;
            Graphics myGraph2 = obj1.CreateGraphics();
            // The control's screen DC is only the reference for creating the metafile; it is
            // released before anything is drawn, because the Graphics cannot be used while its HDC
            // is held.
            IntPtr tempDC = myGraph2.GetHdc();
            Rectangle rc = new Rectangle(0, 0, obj1.Width, obj1.Height);
            MyMeta = new Metafile(tempDC, rc, MetafileFrameUnit.Pixel, EmfType.EmfOnly);

            myGraph2.ReleaseHdc(tempDC);
            myGraph2.Dispose();

            Graphics MyGraphic2 = Graphics.FromImage(MyMeta);

            MyDrawControl.DrawControl(obj1, MyGraphic2);
            MyGraphic2.Dispose();
            // The metafile is stretched to rec_f, so the output size does not depend on the
            // control's pixel size.
            MyGraphic.DrawImage(MyMeta, rec_f.Left, rec_f.Top, rec_f.Width, rec_f.Height);

            obj1.DisplayBox = ori_type;

            //显示下划线         
            float bias1_l = 0, bias1_r = 0;

            SolidBrush MyBrush_v1 = new SolidBrush(obj1.ForeColor_UnderScore);

            Pen pen2 = new Pen(MyBrush_v1);
            // The line width and the vertical offsets below use the same vertical units per inch
            // times the enlarge rate.
            pen2.Width = p2_f_v_points_per_inch * p2_enlarge_rate; //p2_f_v_points_per_inch为输出的打印中每英寸上点的个数

            //**************************将线条画到底纹中************************
            s2 = obj1.MyUnderlineInfo;

            s3 = MusicTalent.GetColumn(s2, 0, ","); //纵坐标

            // MyUnderlineInfo is either "y,height,count" or "left:y:right,height,count", where
            // left and right widen the line at each end in horizontal units.
            if (s3.IndexOf(":") < 0)
            {
                n1 = MusicTalent.MyConvertToInt32(s3); //纵坐标个数
            }
            else
            {
                bias1_l = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(s3, 0, ":"));
                bias1_l *= p2_f_h_points_per_inch;
                bias1_l *= p2_enlarge_rate;

                n1 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(s3, 1, ":"));

                bias1_r = (float)MusicTalent.MyConvertToDecimal(MusicTalent.GetColumn(s3, 2, ":"));
                bias1_r *= p2_f_h_points_per_inch;
                bias1_r *= p2_enlarge_rate;

            }
            n2 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(s2, 1, ",")); //行高度
            n3 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(s2, 2, ",")); //每个纵坐标上的行数


            // n3 lines are drawn, each (n1 + i1 * n2) units below rec_f.Top; "2,3,2" gives lines
            // at 2 and 5 units. A count of 0 draws no line.
            for (i1 = 0; i1 < n3; i1++)
            {
                RectangleF rec_f_line = new RectangleF(rec_f.Left + bias1_l, rec_f.Top + (n1 + i1 * n2) * p2_f_v_points_per_inch * p2_enlarge_rate, rec_f.Width + bias1_r, p2_f_v_points_per_inch);

                MyGraphic.DrawLine(pen2, rec_f_line.Left, rec_f_line.Top, rec_f_line.Left + rec_f_line.Width, rec_f_line.Top);

            }
            // The metafile, pen and brush are created on every call and disposed here.
            MyMeta.Dispose();
            pen2.Dispose();
            MyBrush_v1.Dispose();



        }

        //绘制一行分隔号
        private void MyDrawUsercontrol3(Graphics MyGraphic, UserControl3 obj3, RectangleF rec_f)
        {
            // Like the UserControl1 version, but the rule lines use LineColor and take their
            // settings from the section name.
            string s2;
            int i1, n2, n3, n5, n6;


            int ori_type = obj3.DisplayBox;
            obj3.DisplayBox = 3;

            Metafile MyMeta;
            Graphics myGraph2 = obj3.CreateGraphics();
            IntPtr tempDC = myGraph2.GetHdc();
            Rectangle rc = new Rectangle(0, 0, obj3.Width, obj3.Height);
            MyMeta = new Metafile(tempDC, rc, MetafileFrameUnit.Pixel, EmfType.EmfOnly);

            myGraph2.ReleaseHdc(tempDC);
            myGraph2.Dispose();

            Graphics MyGraphic2 = Graphics.FromImage(MyMeta);

            MyDrawControl.DrawControl(obj3, MyGraphic2);
            MyGraphic2.Dispose();
            MyGraphic.DrawImage(MyMeta, rec_f.Left, rec_f.Top, rec_f.Width, rec_f.Height);

            obj3.DisplayBox = ori_type;

            //显示下划线         
            SolidBrush MyBrush_v1 = new SolidBrush(obj3.LineColor);

            Pen pen2 = new Pen(MyBrush_v1);
            pen2.Width = p2_f_v_points_per_inch * p2_enlarge_rate; //p2_f_v_points_per_inch为输出的打印中每英寸上点的个数

            //**************************将线条画到底纹中************************
            //PEER-1:A1:0,47,2,NULL,NULL,100,0;HLINE_YCONFIG=HL0048:1,2,39

            s2 = obj3.sSectionName.ToUpper().Trim();
            // The settings are the part after the first "="; in the example above, "HL0048:1,2,39"
            // gives a row height of 2, 39 lines and a start number of 1.
            s2 = MusicTalent.GetColumn(s2, 1, "="); //获取横坐标设置
            n2 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(s2, 1, ",")); //行高度
            n3 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(s2, 2, ",")); //每个纵坐标上的行数
            s2 = MusicTalent.GetColumn(s2, 0, ","); //   纵坐标上的 起始号-个数,如1:2,39

            n5 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(s2, 1, ":")); //起始号
            n6 = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(s2, 3, ":")); //Y坐标偏移量 ,相对于所在的控件

            for (i1 = 0; i1 < n3; i1++)
            {
                // Each line lies ((n6 - n5) + i1 * n2) vertical units below rec_f.Top and spans
                // the full width of rec_f.
                RectangleF rec_f_line = new RectangleF(rec_f.Left, rec_f.Top + ((n6 - n5) + i1 * n2) * p2_f_v_points_per_inch * p2_enlarge_rate, rec_f.Width, p2_f_v_points_per_inch);

                MyGraphic.DrawLine(pen2, rec_f_line.Left, rec_f_line.Top, rec_f_line.Left + rec_f_line.Width, rec_f_line.Top);

            }
            // Disposed in the same way as in the UserControl1 drawing method.
            MyMeta.Dispose();
            pen2.Dispose();
            MyBrush_v1.Dispose();

        }

        #endregion

        #region "设置本轨歌词行数"
        //双击 输入行输入框
        private void 输入本轨歌词行数ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Asks for the lyric line count of the current track and, when it changes, stores it
            // in p_track_nos_which_have_diff_word_lines.
            string s1, s3, s2;
            int n0 = MusicTalent.p_nCur_track_no;

            //双击 输入行输入框
            s3 = n0.ToString().PadLeft(3, '0');
            s1 = MusicTalent.p_track_nos_which_have_diff_word_lines;
            //1=30,2;2=30,1;3=30,0;        

            int n2 = MusicTalent.p_word_lines;

            // The default is p_word_lines, unless the list holds an entry for the three-digit
            // track number; then the value after that number and "=" up to the next comma is used.
            if (s1.IndexOf(s3) >= 0)
            {
                s2 = MusicTalent.GetColumn(s1, 1, s3 + "=");
                s2 = MusicTalent.GetColumn(s2, 0, ",");
                n2 = MusicTalent.MyConvertToInt32(s2);
            }


            //在当前表达式列输入数据
            frmMyInputBox f1 = new frmMyInputBox("请输入本轨 " + n0.ToString() + " 的歌词行数" + MusicTalent.p_sReturn, n2.ToString());
            f1.ShowDialog();  //使用模态方式显示窗体。

            // The entered count is read back from p_s after the dialog closes.
            int n1 = MusicTalent.MyConvertToInt32(MusicTalent.p_s);

            if (n2 != n1)
            {
                //再判断是否修改了
                s1 = n0.ToString() + "=" + n1.ToString() + "," + s1;
                s1 = MusicTalent.getFormattedTrackWordLines(s1);
                MusicTalent.p_track_nos_which_have_diff_word_lines = s1;

                //回写和编辑窗体上对应的 字段
                // Errors are ignored, such as p_cur_child_form_seqn not indexing a child form.
                try
                {
                    // The command text is written to the current child form's textBox1.
                    MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn].textBox1.Text = "CMD_ARRANGE_N:" + MusicTalent.p_cur_distance_for_symbols.ToString();
                }
                catch { }
            }

        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose and only when it was created;
            // base.Dispose is always called.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
