namespace MusicTalent
{
    partial class MDIParent1
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.toolStripControlHost1 = new System.Windows.Forms.ToolStripControlHost(this.checkBox6);
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.pageSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exportMidiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outputToWordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.captureScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.recentFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pastePictureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteAsLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteAsRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteAsChordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ocrPasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pushForwardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertSectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repeatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.distributeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.colorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideSoundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideSpaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideWordsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editWordsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.show5linesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hidePromptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hidePageBreakToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playMenuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arrangeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arrangeTrackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.playToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBoxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chordDesignToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.drumDesignToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.shortCutKeysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.playToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.stopToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton11 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton12 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton13 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton14 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton15 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton16 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton17 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton18 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton19 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton20 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.level3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.level2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.level1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.level0ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.levelAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.levelBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.levelCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.devidedBy4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.devidedBy8ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.devidedBy16ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.devidedBy32ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton9 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton8 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.playMenuToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpMenuToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1000, 24);
            this.menuStrip1.TabIndex = 0;
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.closeToolStripMenuItem,
            this.toolStripSeparator1,
            this.pageSetupToolStripMenuItem,
            this.printPreviewToolStripMenuItem,
            this.printToolStripMenuItem,
            this.toolStripSeparator2,
            this.exportMidiToolStripMenuItem,
            this.outputToWordToolStripMenuItem,
            this.captureScreenToolStripMenuItem,
            this.toolStripSeparator3,
            this.recentFilesToolStripMenuItem,
            this.toolStripSeparator4,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "文件(&F)";
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newToolStripMenuItem.Text = "新建(&N)";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Text = "打开(&O)...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Text = "保存(&S)";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Text = "另存为(&A)...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F4)));
            this.closeToolStripMenuItem.Text = "关闭(&C)";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            this.pageSetupToolStripMenuItem.Name = "pageSetupToolStripMenuItem";
            this.pageSetupToolStripMenuItem.Text = "页面设置(&U)...";
            this.pageSetupToolStripMenuItem.Click += new System.EventHandler(this.pageSetupToolStripMenuItem_Click);
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Text = "打印预览(&V)";
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Text = "打印(&P)...";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            this.exportMidiToolStripMenuItem.Name = "exportMidiToolStripMenuItem";
            this.exportMidiToolStripMenuItem.Text = "导出MIDI文件(&M)...";
            this.exportMidiToolStripMenuItem.Click += new System.EventHandler(this.exportMidiToolStripMenuItem_Click);
            this.outputToWordToolStripMenuItem.Name = "outputToWordToolStripMenuItem";
            this.outputToWordToolStripMenuItem.Text = "输出到Word(&W)";
            this.outputToWordToolStripMenuItem.Click += new System.EventHandler(this.outputToWordToolStripMenuItem_Click);
            this.captureScreenToolStripMenuItem.Name = "captureScreenToolStripMenuItem";
            this.captureScreenToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.P)));
            this.captureScreenToolStripMenuItem.Text = "抓屏工具(&G)";
            this.captureScreenToolStripMenuItem.Click += new System.EventHandler(this.captureScreenToolStripMenuItem_Click);
            this.recentFilesToolStripMenuItem.Name = "recentFilesToolStripMenuItem";
            this.recentFilesToolStripMenuItem.Text = "最近打开的文件(&R)";
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "退出(&X)";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoToolStripMenuItem,
            this.toolStripSeparator5,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.pastePictureToolStripMenuItem,
            this.pasteAsLeftToolStripMenuItem,
            this.pasteAsRightToolStripMenuItem,
            this.pasteAsChordToolStripMenuItem,
            this.ocrPasteToolStripMenuItem,
            this.toolStripSeparator6,
            this.selectAllToolStripMenuItem,
            this.pushForwardToolStripMenuItem,
            this.insertSectionToolStripMenuItem,
            this.repeatToolStripMenuItem,
            this.distributeToolStripMenuItem,
            this.toolStripSeparator7,
            this.propertiesToolStripMenuItem,
            this.fontToolStripMenuItem,
            this.colorToolStripMenuItem,
            this.textInfoToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Text = "编辑(&E)";
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.Text = "撤消(&U)";
            this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.cutToolStripMenuItem.Text = "剪切(&T)";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Text = "复制(&C)";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Text = "粘贴音符(&P)";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            this.pastePictureToolStripMenuItem.Name = "pastePictureToolStripMenuItem";
            this.pastePictureToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
            this.pastePictureToolStripMenuItem.Text = "粘贴图像(&B)";
            this.pastePictureToolStripMenuItem.Click += new System.EventHandler(this.pastePictureToolStripMenuItem_Click);
            this.pasteAsLeftToolStripMenuItem.Name = "pasteAsLeftToolStripMenuItem";
            this.pasteAsLeftToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+L";
            this.pasteAsLeftToolStripMenuItem.Text = "粘贴为左装饰音(&L)";
            this.pasteAsLeftToolStripMenuItem.Click += new System.EventHandler(this.pasteAsLeftToolStripMenuItem_Click);
            this.pasteAsRightToolStripMenuItem.Name = "pasteAsRightToolStripMenuItem";
            this.pasteAsRightToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+R";
            this.pasteAsRightToolStripMenuItem.Text = "粘贴为右装饰音(&R)";
            this.pasteAsRightToolStripMenuItem.Click += new System.EventHandler(this.pasteAsRightToolStripMenuItem_Click);
            this.pasteAsChordToolStripMenuItem.Name = "pasteAsChordToolStripMenuItem";
            this.pasteAsChordToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+M";
            this.pasteAsChordToolStripMenuItem.Text = "粘贴为竖排和弦(&M)";
            this.pasteAsChordToolStripMenuItem.Click += new System.EventHandler(this.pasteAsChordToolStripMenuItem_Click);
            this.ocrPasteToolStripMenuItem.Name = "ocrPasteToolStripMenuItem";
            this.ocrPasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
            this.ocrPasteToolStripMenuItem.Text = "导入OCR识别的音符串(&I)";
            this.ocrPasteToolStripMenuItem.Click += new System.EventHandler(this.ocrPasteToolStripMenuItem_Click);
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.selectAllToolStripMenuItem.Text = "全选(&A)";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            this.pushForwardToolStripMenuItem.Name = "pushForwardToolStripMenuItem";
            this.pushForwardToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.H)));
            this.pushForwardToolStripMenuItem.Text = "向后推(&H)";
            this.pushForwardToolStripMenuItem.Click += new System.EventHandler(this.pushForwardToolStripMenuItem_Click);
            this.insertSectionToolStripMenuItem.Name = "insertSectionToolStripMenuItem";
            this.insertSectionToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.L)));
            this.insertSectionToolStripMenuItem.Text = "插入节线(&J)";
            this.insertSectionToolStripMenuItem.Click += new System.EventHandler(this.insertSectionToolStripMenuItem_Click);
            this.repeatToolStripMenuItem.Name = "repeatToolStripMenuItem";
            this.repeatToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4)));
            this.repeatToolStripMenuItem.Text = "重复上一操作(&E)";
            this.repeatToolStripMenuItem.Click += new System.EventHandler(this.repeatToolStripMenuItem_Click);
            this.distributeToolStripMenuItem.Name = "distributeToolStripMenuItem";
            this.distributeToolStripMenuItem.ShortcutKeyDisplayString = "F9";
            this.distributeToolStripMenuItem.Text = "所选择区域均匀分布(&D)";
            this.distributeToolStripMenuItem.Click += new System.EventHandler(this.distributeToolStripMenuItem_Click);
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.ShortcutKeyDisplayString = "F8";
            this.propertiesToolStripMenuItem.Text = "属性(&O)";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            this.fontToolStripMenuItem.Name = "fontToolStripMenuItem";
            this.fontToolStripMenuItem.Text = "字体(&F)...";
            this.fontToolStripMenuItem.Click += new System.EventHandler(this.fontToolStripMenuItem_Click);
            this.colorToolStripMenuItem.Name = "colorToolStripMenuItem";
            this.colorToolStripMenuItem.Text = "颜色(&Y)...";
            this.colorToolStripMenuItem.Click += new System.EventHandler(this.colorToolStripMenuItem_Click);
            this.textInfoToolStripMenuItem.Name = "textInfoToolStripMenuItem";
            this.textInfoToolStripMenuItem.Text = "插入文本信息(&X)...";
            this.textInfoToolStripMenuItem.Click += new System.EventHandler(this.textInfoToolStripMenuItem_Click);
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hideSoundToolStripMenuItem,
            this.hideSpaceToolStripMenuItem,
            this.hideWordsToolStripMenuItem,
            this.editWordsToolStripMenuItem,
            this.show5linesToolStripMenuItem,
            this.hidePromptToolStripMenuItem,
            this.hidePageBreakToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Text = "查看(&V)";
            this.viewToolStripMenuItem.DropDownOpening += new System.EventHandler(this.viewToolStripMenuItem_DropDownOpening);
            this.hideSoundToolStripMenuItem.CheckOnClick = true;
            this.hideSoundToolStripMenuItem.Name = "hideSoundToolStripMenuItem";
            this.hideSoundToolStripMenuItem.Text = "输入时不试听(&S)";
            this.hideSoundToolStripMenuItem.Click += new System.EventHandler(this.viewSettingToolStripMenuItem_Click);
            this.hideSpaceToolStripMenuItem.CheckOnClick = true;
            this.hideSpaceToolStripMenuItem.Name = "hideSpaceToolStripMenuItem";
            this.hideSpaceToolStripMenuItem.Text = "隐藏空格(&K)";
            this.hideSpaceToolStripMenuItem.Click += new System.EventHandler(this.viewSettingToolStripMenuItem_Click);
            this.hideWordsToolStripMenuItem.CheckOnClick = true;
            this.hideWordsToolStripMenuItem.Name = "hideWordsToolStripMenuItem";
            this.hideWordsToolStripMenuItem.Text = "隐藏歌词(&W)";
            this.hideWordsToolStripMenuItem.Click += new System.EventHandler(this.viewSettingToolStripMenuItem_Click);
            this.editWordsToolStripMenuItem.CheckOnClick = true;
            this.editWordsToolStripMenuItem.Name = "editWordsToolStripMenuItem";
            this.editWordsToolStripMenuItem.Text = "歌词编辑模式(&E)";
            this.editWordsToolStripMenuItem.Click += new System.EventHandler(this.viewSettingToolStripMenuItem_Click);
            this.show5linesToolStripMenuItem.CheckOnClick = true;
            this.show5linesToolStripMenuItem.Name = "show5linesToolStripMenuItem";
            this.show5linesToolStripMenuItem.Text = "显示五线谱(&L)";
            this.show5linesToolStripMenuItem.Click += new System.EventHandler(this.viewSettingToolStripMenuItem_Click);
            this.hidePromptToolStripMenuItem.CheckOnClick = true;
            this.hidePromptToolStripMenuItem.Name = "hidePromptToolStripMenuItem";
            this.hidePromptToolStripMenuItem.Text = "隐藏提示线(&P)";
            this.hidePromptToolStripMenuItem.Click += new System.EventHandler(this.viewSettingToolStripMenuItem_Click);
            this.hidePageBreakToolStripMenuItem.CheckOnClick = true;
            this.hidePageBreakToolStripMenuItem.Name = "hidePageBreakToolStripMenuItem";
            this.hidePageBreakToolStripMenuItem.Text = "隐藏分页线(&B)";
            this.hidePageBreakToolStripMenuItem.Click += new System.EventHandler(this.viewSettingToolStripMenuItem_Click);
            this.playMenuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.arrangeAllToolStripMenuItem,
            this.arrangeTrackToolStripMenuItem,
            this.toolStripSeparator8,
            this.playToolStripMenuItem,
            this.stopToolStripMenuItem});
            this.playMenuToolStripMenuItem.Name = "playMenuToolStripMenuItem";
            this.playMenuToolStripMenuItem.Text = "演奏(&P)";
            this.arrangeAllToolStripMenuItem.Name = "arrangeAllToolStripMenuItem";
            this.arrangeAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F6)));
            this.arrangeAllToolStripMenuItem.Text = "整曲重排(&A)";
            this.arrangeAllToolStripMenuItem.Click += new System.EventHandler(this.arrangeAllToolStripMenuItem_Click);
            this.arrangeTrackToolStripMenuItem.Name = "arrangeTrackToolStripMenuItem";
            this.arrangeTrackToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F7)));
            this.arrangeTrackToolStripMenuItem.Text = "当前轨道重排(&T)";
            this.arrangeTrackToolStripMenuItem.Click += new System.EventHandler(this.arrangeTrackToolStripMenuItem_Click);
            this.playToolStripMenuItem.Name = "playToolStripMenuItem";
            this.playToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F5)));
            this.playToolStripMenuItem.Text = "开始播放(&P)";
            this.playToolStripMenuItem.Click += new System.EventHandler(this.playToolStripMenuItem_Click);
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5)));
            this.stopToolStripMenuItem.Text = "停止播放(&S)";
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBoxToolStripMenuItem,
            this.chordDesignToolStripMenuItem,
            this.drumDesignToolStripMenuItem,
            this.toolStripSeparator9,
            this.optionsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Text = "工具(&T)";
            this.toolBoxToolStripMenuItem.Name = "toolBoxToolStripMenuItem";
            this.toolBoxToolStripMenuItem.Text = "工具箱(&B)";
            this.toolBoxToolStripMenuItem.Click += new System.EventHandler(this.toolBoxToolStripMenuItem_Click);
            this.chordDesignToolStripMenuItem.Name = "chordDesignToolStripMenuItem";
            this.chordDesignToolStripMenuItem.Text = "和弦库设计(&C)...";
            this.chordDesignToolStripMenuItem.Click += new System.EventHandler(this.chordDesignToolStripMenuItem_Click);
            this.drumDesignToolStripMenuItem.Name = "drumDesignToolStripMenuItem";
            this.drumDesignToolStripMenuItem.Text = "鼓点库设计(&D)...";
            this.drumDesignToolStripMenuItem.Click += new System.EventHandler(this.drumDesignToolStripMenuItem_Click);
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Text = "选项(&O)...";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            this.helpMenuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem,
            this.shortCutKeysToolStripMenuItem,
            this.toolStripSeparator10,
            this.aboutToolStripMenuItem});
            this.helpMenuToolStripMenuItem.Name = "helpMenuToolStripMenuItem";
            this.helpMenuToolStripMenuItem.Text = "帮助";
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "帮助主题(&H)";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            this.shortCutKeysToolStripMenuItem.Name = "shortCutKeysToolStripMenuItem";
            this.shortCutKeysToolStripMenuItem.Text = "快捷键说明(&K)";
            this.shortCutKeysToolStripMenuItem.Click += new System.EventHandler(this.shortCutKeysToolStripMenuItem_Click);
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "关于(&A)...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageList = this.imageList1;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripButton,
            this.openToolStripButton,
            this.saveToolStripButton,
            this.toolStripSeparator11,
            this.playToolStripButton,
            this.stopToolStripButton,
            this.toolStripSeparator12,
            this.toolStripButton3});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1000, 25);
            this.toolStrip1.TabIndex = 1;
            this.newToolStripButton.ImageIndex = 0;
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Text = "新建";
            this.newToolStripButton.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            this.openToolStripButton.ImageIndex = 1;
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Text = "打开";
            this.openToolStripButton.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            this.saveToolStripButton.ImageIndex = 2;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Text = "保存";
            this.saveToolStripButton.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            this.playToolStripButton.ImageIndex = 4;
            this.playToolStripButton.Name = "playToolStripButton";
            this.playToolStripButton.Text = "播放";
            this.playToolStripButton.Click += new System.EventHandler(this.playToolStripMenuItem_Click);
            this.stopToolStripButton.ImageIndex = 5;
            this.stopToolStripButton.Name = "stopToolStripButton";
            this.stopToolStripButton.Text = "停止";
            this.stopToolStripButton.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            this.toolStripButton3.CheckOnClick = true;
            this.toolStripButton3.ImageIndex = 3;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Text = "抓屏";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.ImageList = this.imageList1;
            this.toolStrip2.ShowItemToolTips = false;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton11,
            this.toolStripButton12,
            this.toolStripButton13,
            this.toolStripButton14,
            this.toolStripButton15,
            this.toolStripButton16,
            this.toolStripButton17,
            this.toolStripButton18,
            this.toolStripButton19,
            this.toolStripButton20,
            this.toolStripSeparator13,
            this.toolStripDropDownButton1,
            this.toolStripDropDownButton3,
            this.toolStripSeparator14,
            this.toolStripButton4,
            this.toolStripButton9,
            this.toolStripSeparator15,
            this.toolStripButton5,
            this.toolStripButton6,
            this.toolStripButton8,
            this.toolStripSeparator16,
            this.toolStripControlHost1});
            this.toolStrip2.Location = new System.Drawing.Point(0, 49);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(1000, 25);
            this.toolStrip2.TabIndex = 2;
            this.toolStripButton11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton11.Name = "toolStripButton11";
            this.toolStripButton11.Tag = "1";
            this.toolStripButton11.Text = "1";
            this.toolStripButton11.Click += new System.EventHandler(this.soundToolStripButton_Click);
            this.toolStripButton12.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton12.Name = "toolStripButton12";
            this.toolStripButton12.Tag = "2";
            this.toolStripButton12.Text = "2";
            this.toolStripButton12.Click += new System.EventHandler(this.soundToolStripButton_Click);
            this.toolStripButton13.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton13.Name = "toolStripButton13";
            this.toolStripButton13.Tag = "3";
            this.toolStripButton13.Text = "3";
            this.toolStripButton13.Click += new System.EventHandler(this.soundToolStripButton_Click);
            this.toolStripButton14.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton14.Name = "toolStripButton14";
            this.toolStripButton14.Tag = "4";
            this.toolStripButton14.Text = "4";
            this.toolStripButton14.Click += new System.EventHandler(this.soundToolStripButton_Click);
            this.toolStripButton15.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton15.Name = "toolStripButton15";
            this.toolStripButton15.Tag = "5";
            this.toolStripButton15.Text = "5";
            this.toolStripButton15.Click += new System.EventHandler(this.soundToolStripButton_Click);
            this.toolStripButton16.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton16.Name = "toolStripButton16";
            this.toolStripButton16.Tag = "6";
            this.toolStripButton16.Text = "6";
            this.toolStripButton16.Click += new System.EventHandler(this.soundToolStripButton_Click);
            this.toolStripButton17.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton17.Name = "toolStripButton17";
            this.toolStripButton17.Tag = "7";
            this.toolStripButton17.Text = "7";
            this.toolStripButton17.Click += new System.EventHandler(this.soundToolStripButton_Click);
            this.toolStripButton18.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton18.Name = "toolStripButton18";
            this.toolStripButton18.Tag = "0";
            this.toolStripButton18.Text = "0";
            this.toolStripButton18.Click += new System.EventHandler(this.soundToolStripButton_Click);
            this.toolStripButton19.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton19.Name = "toolStripButton19";
            this.toolStripButton19.Tag = "~";
            this.toolStripButton19.Text = "-";
            this.toolStripButton19.Click += new System.EventHandler(this.soundToolStripButton_Click);
            this.toolStripButton20.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton20.Name = "toolStripButton20";
            this.toolStripButton20.Tag = "X";
            this.toolStripButton20.Text = "X";
            this.toolStripButton20.Click += new System.EventHandler(this.soundToolStripButton_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.level3ToolStripMenuItem,
            this.level2ToolStripMenuItem,
            this.level1ToolStripMenuItem,
            this.level0ToolStripMenuItem,
            this.levelAToolStripMenuItem,
            this.levelBToolStripMenuItem,
            this.levelCToolStripMenuItem});
            this.toolStripDropDownButton1.ImageIndex = 11;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Text = "八度";
            this.level3ToolStripMenuItem.Name = "level3ToolStripMenuItem";
            this.level3ToolStripMenuItem.Tag = 3;
            this.level3ToolStripMenuItem.Text = "高音(3点)";
            this.level3ToolStripMenuItem.Click += new System.EventHandler(this.levelToolStripMenuItem_Click);
            this.level2ToolStripMenuItem.Name = "level2ToolStripMenuItem";
            this.level2ToolStripMenuItem.Tag = 2;
            this.level2ToolStripMenuItem.Text = "高音(2点)";
            this.level2ToolStripMenuItem.Click += new System.EventHandler(this.levelToolStripMenuItem_Click);
            this.level1ToolStripMenuItem.Name = "level1ToolStripMenuItem";
            this.level1ToolStripMenuItem.Tag = 1;
            this.level1ToolStripMenuItem.Text = "高音(1点)";
            this.level1ToolStripMenuItem.Click += new System.EventHandler(this.levelToolStripMenuItem_Click);
            this.level0ToolStripMenuItem.Name = "level0ToolStripMenuItem";
            this.level0ToolStripMenuItem.Tag = 0;
            this.level0ToolStripMenuItem.Text = "中音";
            this.level0ToolStripMenuItem.Click += new System.EventHandler(this.levelToolStripMenuItem_Click);
            this.levelAToolStripMenuItem.Name = "levelAToolStripMenuItem";
            this.levelAToolStripMenuItem.Tag = -1;
            this.levelAToolStripMenuItem.Text = "低音(1点)";
            this.levelAToolStripMenuItem.Click += new System.EventHandler(this.levelToolStripMenuItem_Click);
            this.levelBToolStripMenuItem.Name = "levelBToolStripMenuItem";
            this.levelBToolStripMenuItem.Tag = -2;
            this.levelBToolStripMenuItem.Text = "低音(2点)";
            this.levelBToolStripMenuItem.Click += new System.EventHandler(this.levelToolStripMenuItem_Click);
            this.levelCToolStripMenuItem.Name = "levelCToolStripMenuItem";
            this.levelCToolStripMenuItem.Tag = -3;
            this.levelCToolStripMenuItem.Text = "低音(3点)";
            this.levelCToolStripMenuItem.Click += new System.EventHandler(this.levelToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.devidedBy4ToolStripMenuItem,
            this.devidedBy8ToolStripMenuItem,
            this.devidedBy16ToolStripMenuItem,
            this.devidedBy32ToolStripMenuItem});
            this.toolStripDropDownButton3.ImageIndex = 15;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Text = "时值";
            this.devidedBy4ToolStripMenuItem.Name = "devidedBy4ToolStripMenuItem";
            this.devidedBy4ToolStripMenuItem.Tag = 4;
            this.devidedBy4ToolStripMenuItem.Text = "4分音符";
            this.devidedBy4ToolStripMenuItem.Click += new System.EventHandler(this.devidedByToolStripMenuItem_Click);
            this.devidedBy8ToolStripMenuItem.Name = "devidedBy8ToolStripMenuItem";
            this.devidedBy8ToolStripMenuItem.Tag = 8;
            this.devidedBy8ToolStripMenuItem.Text = "8分音符";
            this.devidedBy8ToolStripMenuItem.Click += new System.EventHandler(this.devidedByToolStripMenuItem_Click);
            this.devidedBy16ToolStripMenuItem.Name = "devidedBy16ToolStripMenuItem";
            this.devidedBy16ToolStripMenuItem.Tag = 16;
            this.devidedBy16ToolStripMenuItem.Text = "16分音符";
            this.devidedBy16ToolStripMenuItem.Click += new System.EventHandler(this.devidedByToolStripMenuItem_Click);
            this.devidedBy32ToolStripMenuItem.Name = "devidedBy32ToolStripMenuItem";
            this.devidedBy32ToolStripMenuItem.Tag = 32;
            this.devidedBy32ToolStripMenuItem.Text = "32分音符";
            this.devidedBy32ToolStripMenuItem.Click += new System.EventHandler(this.devidedByToolStripMenuItem_Click);
            this.toolStripButton4.CheckOnClick = true;
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Text = "附点";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            this.toolStripButton9.CheckOnClick = true;
            this.toolStripButton9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton9.Name = "toolStripButton9";
            this.toolStripButton9.Text = "双附点";
            this.toolStripButton9.Click += new System.EventHandler(this.toolStripButton9_Click);
            this.toolStripButton5.CheckOnClick = true;
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Text = "升#";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            this.toolStripButton6.CheckOnClick = true;
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Text = "降b";
            this.toolStripButton6.Click += new System.EventHandler(this.toolStripButton6_Click);
            this.toolStripButton8.CheckOnClick = true;
            this.toolStripButton8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton8.Name = "toolStripButton8";
            this.toolStripButton8.Text = "还原";
            this.toolStripButton8.Click += new System.EventHandler(this.toolStripButton8_Click);
            // 
            // toolStripControlHost1
            // 
            this.toolStripControlHost1.Name = "toolStripControlHost1";
            // 
            // checkBox6
            // 
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(70, 20);
            this.checkBox6.Text = "工具箱";
            this.checkBox6.CheckedChanged += new System.EventHandler(this.checkBox6_CheckedChanged);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 678);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1000, 22);
            this.statusStrip1.TabIndex = 3;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.Text = "就绪";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(200, 16);
            // 
            // MDIParent1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MDIParent1";
            this.Text = "MusicTalent";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MDIParent1_Load);
            this.MdiChildActivate += new System.EventHandler(this.MDIParent1_MdiChildActivate);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ImageList imageList1;
        public System.Windows.Forms.CheckBox checkBox6;
        private System.Windows.Forms.ToolStripControlHost toolStripControlHost1;
        public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        public System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem pageSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem exportMidiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem outputToWordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem captureScreenToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem recentFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        public System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pastePictureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteAsLeftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteAsRightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteAsChordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ocrPasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        public System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pushForwardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertSectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem repeatToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem distributeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fontToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem colorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem textInfoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideSoundToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideSpaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideWordsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editWordsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem show5linesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hidePromptToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hidePageBreakToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem playMenuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem arrangeAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem arrangeTrackToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem playToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolBoxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chordDesignToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem drumDesignToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMenuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem shortCutKeysToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton newToolStripButton;
        private System.Windows.Forms.ToolStripButton openToolStripButton;
        private System.Windows.Forms.ToolStripButton saveToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton playToolStripButton;
        private System.Windows.Forms.ToolStripButton stopToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        public System.Windows.Forms.ToolStripButton toolStripButton3;
        public System.Windows.Forms.ToolStripButton toolStripButton11;
        public System.Windows.Forms.ToolStripButton toolStripButton12;
        public System.Windows.Forms.ToolStripButton toolStripButton13;
        public System.Windows.Forms.ToolStripButton toolStripButton14;
        public System.Windows.Forms.ToolStripButton toolStripButton15;
        public System.Windows.Forms.ToolStripButton toolStripButton16;
        public System.Windows.Forms.ToolStripButton toolStripButton17;
        public System.Windows.Forms.ToolStripButton toolStripButton18;
        public System.Windows.Forms.ToolStripButton toolStripButton19;
        public System.Windows.Forms.ToolStripButton toolStripButton20;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        public System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem level3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem level2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem level1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem level0ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem levelAToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem levelBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem levelCToolStripMenuItem;
        public System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton3;
        private System.Windows.Forms.ToolStripMenuItem devidedBy4ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem devidedBy8ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem devidedBy16ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem devidedBy32ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        public System.Windows.Forms.ToolStripButton toolStripButton4;
        public System.Windows.Forms.ToolStripButton toolStripButton9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        public System.Windows.Forms.ToolStripButton toolStripButton5;
        public System.Windows.Forms.ToolStripButton toolStripButton6;
        public System.Windows.Forms.ToolStripButton toolStripButton8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
    }
}
