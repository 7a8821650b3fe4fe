//主窗体(MDI父窗体):菜单,工具栏,音符面板和状态栏
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MusicTalent
{
    public partial class MDIParent1 : Form
    {
        /// <summary>
        /// The tool box window is created on first use in checkBox6_CheckedChanged. It is reused
        /// while it is not disposed, and it is hidden rather than closed when the check box is
        /// cleared.
        /// </summary>
        private frmToolBox p_frmToolBox;

        /// <summary>
        /// 在MusicTalent的静态初始化中建立(Main之前),所以这里只建界面,其它在Load中做.
        /// </summary>
        public MDIParent1()
        {
            // InitializeComponent must run first so that imageList1 exists before the placeholder
            // images are added to it.
            InitializeComponent();
            //工具栏图片为空白图(0..7文件/播放,8..14八度,15..18时值)
            for (int i = 0; i < 19; i++)
            {
                // The image indexes assigned later (11 - level in levelToolStripMenuItem_Click and
                // 15 + log2 - 2 in devidedByToolStripMenuItem_Click) must stay inside these 19
                // entries.
                imageList1.Images.Add(new Bitmap(16, 16));
            }
        }

        /// <summary>
        /// The recent list is read from the registry and the menu is built before the command-line
        /// file is opened. AddRecentFile rebuilds and writes the list from p_opened_file_names, so
        /// opening first would store a list holding only that one file.
        /// </summary>
        private void MDIParent1_Load(object sender, EventArgs e)
        {
            this.Text = MusicTalent.p_my_product_name;
            MusicTalent.p_opened_file_names = MusicTalent.GetRegKeyValue(MusicTalent.p_my_regKey_folder1 + "\\" + MusicTalent.p_recently_opened_file_names, false);
            ShowRecentFiles();
            //命令行给的文件(双击.ZQX文件时)
            if (MusicTalent.p_init_file_name_to_open != "")
            {
                OpenScore(MusicTalent.p_init_file_name_to_open);
            }
        }

        #region 乐谱子窗体
        /// <summary>
        /// 新建一个乐谱子窗体,放在p_child_form_names的空位上并成为当前窗体(p_cur_child_form_seqn).
        /// p_last_child_form_seqn计数,子窗体关闭时减一.已满p_max_count_of_views个时返回null.
        /// </summary>
        public frmMusicTemplate NewScoreForm(string doc_full_name)
        {
            // Slot index of the new form in p_child_form_names. It is found by the search below,
            // which takes the lowest slot that is empty or holds a disposed form.
            int seqn;
            // The limit is tested against the counter, not against the slots. With
            // p_max_count_of_views at 10, creation is refused once p_last_child_form_seqn has
            // reached 9.
            if (MusicTalent.p_last_child_form_seqn + 1 >= MusicTalent.p_max_count_of_views)
            {
                MessageBox.Show("最多只能同时打开" + MusicTalent.p_max_count_of_views.ToString() + "个文档,请先关闭一个!");
                return null;
            }
            // Slots freed by closed, disposed forms are reused, so a new score can take a lower
            // index than scores that are still open.
            for (seqn = 0; seqn < MusicTalent.p_max_count_of_views; seqn++)
            {
                if (MusicTalent.p_child_form_names[seqn] == null || MusicTalent.p_child_form_names[seqn].IsDisposed)
                {
                    break;
                }
            }
            MusicTalent.p_last_child_form_seqn++;
            // The new form becomes the target of SendCmd and of the shared state before it is even
            // shown.
            MusicTalent.p_cur_child_form_seqn = seqn;
            MusicTalent.p_is_form_closing = false;
            frmMusicTemplate frm = new frmMusicTemplate();
            MusicTalent.p_child_form_names[seqn] = frm;
            frm.MdiParent = this;
            frm.Text = doc_full_name;
            MusicTalent.p_cur_doc_full_name = doc_full_name;
            // The form is returned without being shown; the caller calls Show, as
            // newToolStripMenuItem_Click does.
            return frm;
        }

        /// <summary>
        /// Returns null when no child is active or the active child is not a score form, so every
        /// caller tests the result first.
        /// </summary>
        private frmMusicTemplate CurScoreForm()
        {
            return this.ActiveMdiChild as frmMusicTemplate;
        }

        /// <summary>
        /// 命令写到当前乐谱的textBox1,由其timer1执行
        /// </summary>
        private void SendCmd(string cmd)
        {
            try
            {
                // The target comes from p_cur_child_form_seqn rather than ActiveMdiChild. If that
                // slot is null or out of range, the exception is swallowed and the command is
                // silently dropped.
                MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn].textBox1.Text = cmd;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 乐谱自身按键的处理(Ctrl+L/R/M,F8,F9)由菜单转给它
        /// </summary>
        private void SendKey(Keys keys)
        {
            frmMusicTemplate frm = CurScoreForm();
            if (frm != null)
            {
                // The key goes to the score's own key handler together with the control named
                // p_cur_control_name on its panel1. That way menu and keyboard take the same path.
                frm.Op_KeyUp(frm.panel1.Controls[MusicTalent.p_cur_control_name], new KeyEventArgs(keys));
            }
        }

        private void MDIParent1_MdiChildActivate(object sender, EventArgs e)
        {
            // ActiveMdiChild can be null here, for example after the last score closes.
            // ActivateScore then deactivates every live form.
            ActivateScore(this.ActiveMdiChild);
        }

        /// <summary>
        /// active成为当前乐谱(p_cur_child_form_seqn),只有它的timer2运行,轨道列表由它重建.
        /// Mono切换子窗体时不发MdiChildActivate,所以乐谱的Activated也调用这里.
        /// </summary>
        public void ActivateScore(Form active)
        {
            // Each live form is told whether it is the active one. If active is null or not in the
            // table, p_cur_child_form_seqn keeps its old value while every form gets
            // SetActiveScore(false).
            for (int i = 0; i < MusicTalent.p_max_count_of_views; i++)
            {
                if (active != null && MusicTalent.p_child_form_names[i] == active)
                {
                    MusicTalent.p_cur_child_form_seqn = i;
                }
                if (MusicTalent.p_child_form_names[i] != null && !MusicTalent.p_child_form_names[i].IsDisposed)
                {
                    MusicTalent.p_child_form_names[i].SetActiveScore(MusicTalent.p_child_form_names[i] == active);
                }
            }
        }

        private void OpenScore(string wjm)
        {
            // The recent-file list is only updated when OpenFromFile returns a form; a failed open
            // leaves it unchanged.
            if (MusicTalent.OpenFromFile(wjm) != null)
            {
                AddRecentFile(wjm);
            }
        }

        private void SaveCurScore(string wjm)
        {
            frmMusicTemplate frm = CurScoreForm();
            // The active form is only used for its title. Callers make sure one exists before
            // calling. When SaveToFile returns false, the title, document name, undo state and
            // edited flag all stay as they were.
            if (MusicTalent.SaveToFile(wjm))
            {
                frm.Text = wjm;
                MusicTalent.p_cur_doc_full_name = wjm;
                // Undo history is reset and the edited flag cleared only after a successful write,
                // so the saved state becomes the new baseline.
                MusicTalent.MyUndoInit();
                MusicTalent.p_has_been_edited = false;
                AddRecentFile(wjm);
            }
        }
        #endregion

        #region 最近打开的文件(逗号分隔,存在注册表RecentlyOpenedFileNames)
        private void AddRecentFile(string wjm)
        {
            string s;
            // The new name goes first, and every entry, including the last, ends with a comma.
            string sNames = wjm + ",";
            int nCount = 1;
            int n = MusicTalent.CountOfString(MusicTalent.p_opened_file_names, ",");
            // Old entries follow in their stored order, up to p_opened_files_max_count names in
            // total. Example with a maximum of 3, stored entries a, b, c, and "B" opened: sNames
            // starts as "B,"; a is added, giving "B,a,"; b is skipped as a case-insensitive
            // duplicate; c is added, giving "B,a,c,".
            for (int i = 0; i < n && nCount < MusicTalent.p_opened_files_max_count; i++)
            {
                s = MusicTalent.GetColumn(MusicTalent.p_opened_file_names, i, ",");
                if (s != "" && s.ToUpper() != wjm.ToUpper())
                {
                    sNames = sNames + s + ",";
                    nCount++;
                }
            }
            MusicTalent.p_opened_file_names = sNames;
            // The list is written to the registry at once, not at exit, and the menu is rebuilt
            // from it.
            MusicTalent.SetRegKeyValue(MusicTalent.p_my_regKey_folder1 + "\\" + MusicTalent.p_recently_opened_file_names, sNames, false);
            ShowRecentFiles();
        }

        private void ShowRecentFiles()
        {
            string s;
            ToolStripMenuItem item;
            // The submenu is fully rebuilt each time, so items and click handlers never pile up.
            recentFilesToolStripMenuItem.DropDownItems.Clear();
            int n = MusicTalent.CountOfString(MusicTalent.p_opened_file_names, ",");
            for (int i = 0; i < n; i++)
            {
                s = MusicTalent.GetColumn(MusicTalent.p_opened_file_names, i, ",");
                if (s != "")
                {
                    // Numbers come from the entry position, so a skipped empty entry leaves a gap
                    // in the numbering. Tag keeps the bare path for the click handler.
                    item = new ToolStripMenuItem((i + 1).ToString() + " " + s);
                    item.Tag = s;
                    item.Click += new EventHandler(recentFileItem_Click);
                    recentFilesToolStripMenuItem.DropDownItems.Add(item);
                }
            }
            // With no usable entries the Recent Files item is disabled rather than left with an
            // empty submenu.
            recentFilesToolStripMenuItem.Enabled = recentFilesToolStripMenuItem.DropDownItems.Count > 0;
        }

        private void recentFileItem_Click(object sender, EventArgs e)
        {
            // Tag holds the path set in ShowRecentFiles. A recent-file click goes through the same
            // OpenScore path as the Open dialog, so it also moves that file to the top of the
            // list.
            OpenScore(((ToolStripMenuItem)sender).Tag.ToString());
        }
        #endregion

        #region 文件
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new score is titled with the full name built from the default short name. When the
            // view limit has been reached, NewScoreForm returns null and nothing is shown.
            frmMusicTemplate frm = NewScoreForm(MusicTalent.GetFullDocName(MusicTalent.p_def_doc_short_name));
            if (frm != null)
            {
                frm.Show();
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = MusicTalent.p_cur_work_path;
            dlg.Filter = "乐谱文件(*.ZQX)|*.ZQX|所有文件(*.*)|*.*";
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                OpenScore(dlg.FileName);
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //模板名(TmpMusic)SaveToFile会拒绝并提示用另存为
            if (CurScoreForm() != null)
            {
                // Save writes under the current document name without asking.
                SaveCurScore(MusicTalent.p_cur_doc_full_name);
            }
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurScoreForm() == null)
            {
                return;
            }
            // DefaultExt makes the dialog add .ZQX when the user types a name with no extension.
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.InitialDirectory = MusicTalent.p_cur_work_path;
            dlg.Filter = "乐谱文件(*.ZQX)|*.ZQX";
            dlg.DefaultExt = "ZQX";
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                SaveCurScore(dlg.FileName);
            }
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing is done by the score form itself when its timer1 reads the command, not
            // here.
            SendCmd("CMD_CLOSE_FILE");
        }

        private void pageSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmMusicTemplate frm = CurScoreForm();
            // With no active score, or a cancelled dialog, none of the stored print options
            // change.
            if (frm == null || frm.pageSetupDialog1.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            //存盘的打印选项(百分之一英寸)
            System.Drawing.Printing.PageSettings ps = frm.pageSetupDialog1.PageSettings;
            MusicTalent.p_print_is_landscape = ps.Landscape;
            // PageSettings margins are in hundredths of an inch, so a left margin of 75 is stored
            // as 0.75 inch.
            MusicTalent.p_print_margin_left = ps.Margins.Left / 100d;
            MusicTalent.p_print_margin_top = ps.Margins.Top / 100d;
            MusicTalent.p_print_margin_right = ps.Margins.Right / 100d;
            MusicTalent.p_print_margin_bottom = ps.Margins.Bottom / 100d;
            // Paper width and height are stored as they come, still in hundredths of an inch, and
            // Kind is stored as the enum name.
            MusicTalent.p_print_papersize_width = ps.PaperSize.Width;
            MusicTalent.p_print_papersize_height = ps.PaperSize.Height;
            MusicTalent.p_print_papersize_papername = ps.PaperSize.PaperName;
            MusicTalent.p_print_papersize_kind = ps.PaperSize.Kind.ToString();
            // The score is re-arranged with the current symbol distance so that it fits the new
            // page.
            SendCmd("CMD_ARRANGE_N:" + MusicTalent.p_cur_distance_for_symbols.ToString());
        }

        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmMusicTemplate frm = CurScoreForm();
            if (frm != null)
            {
                // Preview and print use the dialogs and print document that belong to the active
                // score form.
                frm.printPreviewDialog1.ShowDialog(this);
            }
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmMusicTemplate frm = CurScoreForm();
            if (frm != null && frm.printDialog1.ShowDialog(this) == DialogResult.OK)
            {
                frm.printDocument1.Print();
            }
        }

        private void exportMidiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendCmd("CMD_EXPORT_MIDI");
        }

        private void outputToWordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendCmd("CMD_OUTPUT_TO_WORD");
        }

        private void captureScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item flips the toolbar button and then reuses its handler, which copies the
            // state back into the menu check, so the two never disagree.
            toolStripButton3.Checked = !toolStripButton3.Checked;
            toolStripButton3_Click(sender, e);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing the main window also closes the MDI child scores.
            this.Close();
        }
        #endregion

        #region 编辑
        /// <summary>
        /// Most edit commands are only posted as command text; the active score interprets them in
        /// its timer.
        /// </summary>
        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendCmd("CMD_UNDO");
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendCmd("CMD_CUT");
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendCmd("CMD_COPY");
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendCmd("CMD_PASTE");
        }

        private void pastePictureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendCmd("CMD_PICTURE_PASTE");
        }

        private void pasteAsLeftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Paste-as-left, paste-as-right and paste-as-chord are not commands but Ctrl+L, Ctrl+R
            // and Ctrl+M passed to the score's key handler.
            SendKey(Keys.L | Keys.Control);
        }

        private void pasteAsRightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendKey(Keys.R | Keys.Control);
        }

        private void pasteAsChordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendKey(Keys.M | Keys.Control);
        }

        private void ocrPasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendCmd("CMD_OCR_PASTE");
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendCmd("CMD_SELECT_ALL:0");
        }

        private void pushForwardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendCmd("CMD_PUSH_FORWARD");
        }

        /// <summary>
        /// No command is sent for inserting a section; setting the graphic name is enough.
        /// </summary>
        private void insertSectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //同工具箱的节线类_小节线,由乐谱timer2在输入点插入
            MusicTalent.p_cur_graphic_name = "节线类_小节线";
        }

        private void repeatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //重复上一次工具箱符号,没有时重发上一个命令
            if (MusicTalent.p_last_graphic_name != "")
            {
                MusicTalent.p_cur_graphic_name = MusicTalent.p_last_graphic_name;
            }
            else
            {
                SendCmd(MusicTalent.p_last_op_cmd);
            }
        }

        private void distributeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // F9 and F8 reach the score as keys, the same way as the paste variants.
            SendKey(Keys.F9);
        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendKey(Keys.F8);
        }

        private void fontToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendCmd("CMD_SET_FONT_INFO");
        }

        private void colorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendCmd("CMD_SET_COLOR_INFO");
        }

        private void textInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendCmd("CMD_INSERT_TEXT_INFO");
        }
        #endregion

        #region 查看
        private void viewToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            //打开文件会恢复这些设置
            hideSoundToolStripMenuItem.Checked = MusicTalent.p_is_hide_sound;
            // The check marks are refreshed from the shared flags each time the menu opens, so
            // values changed elsewhere show correctly.
            hideSpaceToolStripMenuItem.Checked = MusicTalent.p_is_hide_space;
            hideWordsToolStripMenuItem.Checked = MusicTalent.p_is_hide_words;
            editWordsToolStripMenuItem.Checked = MusicTalent.p_is_edit_words;
            show5linesToolStripMenuItem.Checked = MusicTalent.p_is_show_5lines;
            hidePromptToolStripMenuItem.Checked = MusicTalent.p_is_hide_prompt;
            hidePageBreakToolStripMenuItem.Checked = MusicTalent.p_is_hide_page_break;
        }

        private void viewSettingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // All seven flags are copied back from the check marks, not only the one that was
            // clicked. The extra work below then depends on which item sent the event.
            MusicTalent.p_is_hide_sound = hideSoundToolStripMenuItem.Checked;
            MusicTalent.p_is_hide_space = hideSpaceToolStripMenuItem.Checked;
            MusicTalent.p_is_hide_words = hideWordsToolStripMenuItem.Checked;
            MusicTalent.p_is_edit_words = editWordsToolStripMenuItem.Checked;
            MusicTalent.p_is_show_5lines = show5linesToolStripMenuItem.Checked;
            MusicTalent.p_is_hide_prompt = hidePromptToolStripMenuItem.Checked;
            MusicTalent.p_is_hide_page_break = hidePageBreakToolStripMenuItem.Checked;
            if (sender == editWordsToolStripMenuItem)
            {
                // Only the editWords item rebuilds the lyric grids and only show5lines redraws the
                // staff lines, each on the current score. Any exception there is ignored.
                try { MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn].SetWordsGrids(); } catch { }
            }
            if (sender == show5linesToolStripMenuItem)
            {
                try { MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn].SetFiveLines(); } catch { }
            }
            if (sender == hideWordsToolStripMenuItem)
            {
                MusicTalent.Refresh_Pos_Y_Mod_By();
            }
            //画不画歌词由音符的HideWords定,空格的显示在建立时定:已在乐谱上的跟着设置改
            frmMusicTemplate frm = MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn];
            // Only the hideWords and hideSpace items touch controls that already sit on the score;
            // other settings take effect through the redraw or re-arrange.
            if (frm != null && !frm.IsDisposed && (sender == hideWordsToolStripMenuItem || sender == hideSpaceToolStripMenuItem))
            {
                foreach (Control ctl in frm.panel1.Controls)
                {
                    if (ctl is MyControls.UserControl1 && sender == hideWordsToolStripMenuItem)
                    {
                        ((MyControls.UserControl1)ctl).HideWords = MusicTalent.p_is_hide_words ? 1 : 0;
                    }
                    else if (ctl is MyControls.UserControl3 && sender == hideSpaceToolStripMenuItem && ((MyControls.UserControl3)ctl).SectionName == "DECOR=A50")
                    {
                        // Only UserControl3 items whose SectionName equals the literal tested here
                        // are shown or hidden.
                        ctl.Visible = !MusicTalent.p_is_hide_space;
                    }
                }
            }
            //影响版面的设置要重排
            if (sender == hidePromptToolStripMenuItem)
            {
                // Turning prompts on sends a command to show the prompt line; turning them off
                // sends nothing.
                if (!MusicTalent.p_is_hide_prompt)
                {
                    SendCmd("CMD_SHOW_PROMPT_LINE");
                }
            }
            else if (sender != hideSoundToolStripMenuItem && sender != editWordsToolStripMenuItem)
            {
                // Every other setting except hideSound and editWords re-arranges the score, for
                // example hideSpace, hideWords, show5lines and hidePageBreak.
                SendCmd("CMD_ARRANGE_N:" + MusicTalent.p_cur_distance_for_symbols.ToString());
            }
        }
        #endregion

        #region 演奏
        private void arrangeAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Both arrange items pass the same p_cur_distance_for_symbols; only the command name
            // differs, CMD_ARRANGE_N here and CMD_ARRANGE below.
            SendCmd("CMD_ARRANGE_N:" + MusicTalent.p_cur_distance_for_symbols.ToString());
        }

        private void arrangeTrackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendCmd("CMD_ARRANGE:" + MusicTalent.p_cur_distance_for_symbols.ToString());
        }

        private void playToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Playback is started by the score through its conversion command rather than by
            // calling a player here.
            SendCmd("CMD_CONVERT_MIDI");
        }

        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // adi0 is stopped at once in this form, before the score receives CMD_STOP through its
            // timer.
            MusicTalent.adi0.Stop();
            SendCmd("CMD_STOP");
        }
        #endregion

        #region 工具
        private void toolBoxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu only toggles the check box; checkBox6_CheckedChanged does the work, so both
            // stay in step.
            checkBox6.Checked = !checkBox6.Checked;
        }

        private void checkBox6_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox6.Checked)
            {
                if (p_frmToolBox == null || p_frmToolBox.IsDisposed)
                {
                    p_frmToolBox = new frmToolBox();
                    // As an owned window the tool box stays above the main window. FormClosed
                    // clears the check box, so the next check creates a fresh instance.
                    p_frmToolBox.Owner = this;
                    p_frmToolBox.FormClosed += new FormClosedEventHandler(frmToolBox_FormClosed);
                }
                p_frmToolBox.Show();
            }
            else if (p_frmToolBox != null && !p_frmToolBox.IsDisposed)
            {
                p_frmToolBox.Hide();
            }
        }

        private void frmToolBox_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the box here keeps it in step when the user closes the tool box window
            // directly.
            checkBox6.Checked = false;
        }

        private void chordDesignToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Chord design and drum design open the same window, differing only in the library
            // file they pass.
            ShowDesignChordAndDrum(MusicTalent.p_cur_chord_file_name);
        }

        private void drumDesignToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDesignChordAndDrum(MusicTalent.p_cur_drum_file_name);
        }

        /// <summary>
        /// 和弦/鼓点设计窗体不是模态的:要在乐谱中选音符合成,试听时乐谱转换它的panel1
        /// </summary>
        private void ShowDesignChordAndDrum(string lib_fname)
        {
            // The window is kept in a shared field so that the score form can reach it, and it is
            // shown modeless.
            MusicTalent.p_frmDesignChordAndDrum = new frmDesignChordAndDrum(lib_fname);
            MusicTalent.p_frmDesignChordAndDrum.Owner = this;
            MusicTalent.p_frmDesignChordAndDrum.Show();
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The modal input box leaves its result in MusicTalent.p_s, which is read after
            // ShowDialog returns. Empty or blank input leaves the work path unchanged.
            frmMyInputBox frm = new frmMyInputBox("请输入默认工作目录:" + MusicTalent.p_sReturn, MusicTalent.p_cur_work_path);
            frm.ShowDialog();
            string s = MusicTalent.p_s.Trim();
            if (s == "")
            {
                return;
            }
            // A trailing separator is added, so on Windows "D:\Music" becomes "D:\Music\".
            if (!s.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                s = s + System.IO.Path.DirectorySeparatorChar;
            }
            // The path is stored in memory and in the registry only when toEnsureDirExists reports
            // success.
            if (MusicTalent.toEnsureDirExists(s, false))
            {
                MusicTalent.p_cur_work_path = s;
                MusicTalent.SetRegKeyValue(MusicTalent.p_my_regKey_folder1 + "\\" + MusicTalent.p_def_work_path_key_name, s, false);
            }
        }
        #endregion

        #region 帮助
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The file's existence is checked first so that a missing help file gives a message
            // naming the path.
            if (System.IO.File.Exists(MusicTalent.p_help_chm_name))
            {
                Help.ShowHelp(this, MusicTalent.p_help_chm_name);
            }
            else
            {
                MessageBox.Show("文件不存在!请检查:" + MusicTalent.p_help_chm_name);
            }
        }

        private void shortCutKeysToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The shortcut text is shown as it is stored, and the about box opens modally.
            MessageBox.Show(MusicTalent.p_my_short_cut_keys, "快捷键说明");
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmAbout frm = new frmAbout();
            frm.ShowDialog();
        }
        #endregion

        #region 音符面板
        /// <summary>
        /// 用户点按钮时(sender是工具栏项)把设置交给当前乐谱的选中对象;
        /// 乐谱按键代码调用时自己随后SetObjectInfo.
        /// </summary>
        private void SetObjectInfoIfClicked(object sender)
        {
            // Other senders leave the flag as it is; they do not clear it.
            if (sender is ToolStripItem)
            {
                MusicTalent.p_is_need_set_object_info = true;
            }
        }

        /// <summary>
        /// 抓屏模式:在乐谱上拖出的区域复制为图像(CMD_COPY_AS_PICTURE)
        /// </summary>
        public void toolStripButton3_Click(object sender, EventArgs e)
        {
            // The capture flag and the menu check both mirror the toolbar button.
            MusicTalent.p_is_in_capture_screen_mode = toolStripButton3.Checked;
            captureScreenToolStripMenuItem.Checked = toolStripButton3.Checked;
            if (toolStripButton3.Checked)
            {
                MusicTalent.MyBottomPrompt("抓屏:请在乐谱上拖出要复制为图像的区域");
            }
        }

        /// <summary>
        /// 附点(1个点)
        /// </summary>
        public void toolStripButton4_Click(object sender, EventArgs e)
        {
            // Single and double dot are mutually exclusive: checking one clears the other.
            if (toolStripButton4.Checked)
            {
                toolStripButton9.Checked = false;
            }
            SetAttachedPoint(sender);
        }

        /// <summary>
        /// 双附点(2个点)
        /// </summary>
        public void toolStripButton9_Click(object sender, EventArgs e)
        {
            if (toolStripButton9.Checked)
            {
                toolStripButton4.Checked = false;
            }
            SetAttachedPoint(sender);
        }

        private void SetAttachedPoint(object sender)
        {
            // Single dot gives 1, double dot gives 2, neither gives 0. If both were checked,
            // single would win.
            MusicTalent.p_cur_attached_point = toolStripButton4.Checked ? 1 : (toolStripButton9.Checked ? 2 : 0);
            // The type string tells the score which property of the selected object to apply.
            MusicTalent.p_need_set_sound_info_type = "ATTACHED_POINT";
            SetObjectInfoIfClicked(sender);
        }

        /// <summary>
        /// 升半音 "1"
        /// </summary>
        public void toolStripButton5_Click(object sender, EventArgs e)
        {
            SetHalfUpDown(toolStripButton5, sender);
        }

        /// <summary>
        /// 降半音 "A"
        /// </summary>
        public void toolStripButton6_Click(object sender, EventArgs e)
        {
            SetHalfUpDown(toolStripButton6, sender);
        }

        /// <summary>
        /// 还原 "2"
        /// </summary>
        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            SetHalfUpDown(toolStripButton8, sender);
        }

        private void SetHalfUpDown(ToolStripButton btn, object sender)
        {
            //取消一个(乐谱输入音符后取消升降)时三个都取消,还原不会带到下一个音符
            toolStripButton5.Checked = btn.Checked && (btn == toolStripButton5);
            // Example: clicking flat while sharp is checked makes only flat checked, so the value
            // is "A". Unchecking flat clears all three, so the value is "".
            toolStripButton6.Checked = btn.Checked && (btn == toolStripButton6);
            toolStripButton8.Checked = btn.Checked && (btn == toolStripButton8);
            MusicTalent.p_cur_half_up_down = toolStripButton5.Checked ? "1" : (toolStripButton6.Checked ? "A" : (toolStripButton8.Checked ? "2" : ""));
            MusicTalent.p_need_set_sound_info_type = "HALF_UP_DOWN";
            SetObjectInfoIfClicked(sender);
        }

        /// <summary>
        /// 音符按钮11..20(1..7,0,续音-,X):同键盘输入,经CMD_INSERT_SOUND:键(八度)由乐谱插入
        /// </summary>
        private void soundToolStripButton_Click(object sender, EventArgs e)
        {
            // The Tag and the current octave make up the command; a Tag of "5" at octave "0" gives
            // "CMD_INSERT_SOUND:5(0)".
            SendCmd("CMD_INSERT_SOUND:" + ((ToolStripItem)sender).Tag.ToString() + "(" + MusicTalent.p_cur_sound_level8 + ")");
        }

        /// <summary>
        /// 八度:Tag为-3..3,图11-级别(8..14),同上下方向键
        /// </summary>
        private void levelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int level = Convert.ToInt32(((ToolStripItem)sender).Tag);
            // Level 2 shows image 9 and level -3 shows image 14.
            toolStripDropDownButton1.ImageIndex = 11 - level;
            // The string index is 3 + level, so -3 gives "C", 0 gives "0" and 2 gives "2". A Tag
            // outside -3..3 would throw here.
            MusicTalent.p_cur_sound_level8 = "CBA0123".Substring(3 + level, 1);
            MusicTalent.p_need_set_sound_info_type = "SOUND_LEVEL8";
            SetObjectInfoIfClicked(sender);
        }

        /// <summary>
        /// 时值:Tag为4,8,16,32分音符,图15..18,同[ ] \键
        /// </summary>
        private void devidedByToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int devided_by = Convert.ToInt32(((ToolStripItem)sender).Tag);
            // 4 gives image 15, 8 gives 15 + 3 - 2 = 16, and 32 gives 18.
            toolStripDropDownButton3.ImageIndex = 15 + (int)Math.Log(devided_by, 2) - 2;
            MusicTalent.p_cur_sound_devided_by = devided_by;
            MusicTalent.p_need_set_sound_info_type = "DEVIDED_BY";
            SetObjectInfoIfClicked(sender);
        }
        #endregion
    }
}
