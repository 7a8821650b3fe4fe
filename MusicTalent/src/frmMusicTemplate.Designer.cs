namespace MusicTalent
{
    partial class frmMusicTemplate
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.label91 = new System.Windows.Forms.Label();
            this.label92 = new System.Windows.Forms.Label();
            this.label93 = new System.Windows.Forms.Label();
            this.label94 = new System.Windows.Forms.Label();
            this.label95 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox18 = new System.Windows.Forms.TextBox();
            this.richTextBox18 = new System.Windows.Forms.RichTextBox();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.userControl34 = new MyControls.UserControl3();
            this.userControl11 = new MyControls.UserControl1();
            this.userControl21 = new MyControls.UserControl2();
            this.userControl31 = new MyControls.UserControl3();
            this.userControl41 = new MyControls.UserControl4();
            this.userControl51 = new MyControls.UserControl5();
            this.userControl61 = new MyControls.UserControl6();
            this.userControl71 = new MyControls.UserControl7();
            this.label99 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label_track_no = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel6 = new System.Windows.Forms.ToolStripLabel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStrip4 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStrip5 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStrip6 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.文本编辑ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.c复制ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.p属性ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.删除左连接ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除右连接ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.x删除左右连接ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.剪切ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.复制ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.粘贴ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.后推ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.前移ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem19 = new System.Windows.Forms.ToolStripMenuItem();
            this.c复制ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.p属性ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.粘贴为左装饰音ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.粘贴为右装饰音ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除左装饰音ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除右装饰音ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem22 = new System.Windows.Forms.ToolStripMenuItem();
            this.显示或隐藏主音符ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.接到到下轨开头ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.接到上轨ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.接到某音轨开头转移ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem21 = new System.Windows.Forms.ToolStripMenuItem();
            this.v粘贴ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.粘贴图像ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.从OCR文本串粘贴ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem20 = new System.Windows.Forms.ToolStripMenuItem();
            this.设置删除合奏分组ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.设置删除合奏分组内小组ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.设置乐器信息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.接到某音轨开头转移ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
            this.输入轨道备注ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.输入本轨歌词行数ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设置删除合奏分组ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设置删除合奏分组内小组ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel7.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.contextMenuStrip3.SuspendLayout();
            this.contextMenuStrip4.SuspendLayout();
            this.contextMenuStrip5.SuspendLayout();
            this.contextMenuStrip6.SuspendLayout();
            this.SuspendLayout();
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.Document = this.printDocument1;
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Load += new System.EventHandler(this.printPreviewDialog1_Load);
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // printDialog1
            // 
            this.printDialog1.Document = this.printDocument1;
            this.printDialog1.UseEXDialog = true;
            // 
            // pageSetupDialog1
            // 
            this.pageSetupDialog1.Document = this.printDocument1;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 100;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Enabled = true;
            this.timer2.Interval = 200;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.label91);
            this.panel1.Controls.Add(this.label92);
            this.panel1.Controls.Add(this.label93);
            this.panel1.Controls.Add(this.label94);
            this.panel1.Controls.Add(this.label95);
            this.panel1.Controls.Add(this.textBox2);
            this.panel1.Controls.Add(this.textBox18);
            this.panel1.Controls.Add(this.richTextBox18);
            this.panel1.Controls.Add(this.dataGridView2);
            this.panel1.Controls.Add(this.dataGridView1);
            this.panel1.Controls.Add(this.userControl34);
            this.panel1.Controls.Add(this.userControl11);
            this.panel1.Controls.Add(this.userControl21);
            this.panel1.Controls.Add(this.userControl31);
            this.panel1.Controls.Add(this.userControl41);
            this.panel1.Controls.Add(this.userControl51);
            this.panel1.Controls.Add(this.userControl61);
            this.panel1.Controls.Add(this.userControl71);
            this.panel1.Controls.Add(this.label99);
            this.panel1.Controls.Add(this.panel6);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Location = new System.Drawing.Point(27, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(960, 660);
            this.panel1.TabIndex = 0;
            this.panel1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.panel1_Scroll);
            this.panel1.SizeChanged += new System.EventHandler(this.panel1_SizeChanged);
            this.panel1.Enter += new System.EventHandler(this.panel1_Enter);
            this.panel1.Leave += new System.EventHandler(this.panel1_Leave);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseEnter += new System.EventHandler(this.panel1_MouseEnter);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            // 
            // label91 .. label95: 选中单个音符时显示在它周围的扩展面板把手(SetExtendPanel)
            // 
            this.label91.BackColor = System.Drawing.Color.LightYellow;
            this.label91.Location = new System.Drawing.Point(60, 100);
            this.label91.Name = "label91";
            this.label91.Size = new System.Drawing.Size(14, 14);
            this.label91.TabIndex = 20;
            this.label91.Text = "▲";
            this.label91.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label91.Visible = false;
            this.label91.Click += new System.EventHandler(this.label91_Click);
            this.label91.MouseEnter += new System.EventHandler(this.label91_MouseEnter);
            this.label91.MouseLeave += new System.EventHandler(this.label91_MouseLeave);
            // 
            // label92
            // 
            this.label92.BackColor = System.Drawing.Color.LightYellow;
            this.label92.Cursor = System.Windows.Forms.Cursors.SizeWE;
            this.label92.Location = new System.Drawing.Point(60, 140);
            this.label92.Name = "label92";
            this.label92.Size = new System.Drawing.Size(14, 14);
            this.label92.TabIndex = 21;
            this.label92.Text = "＿";
            this.label92.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label92.Visible = false;
            this.label92.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label92_MouseDown);
            this.label92.MouseEnter += new System.EventHandler(this.label92_MouseEnter);
            this.label92.MouseLeave += new System.EventHandler(this.label92_MouseLeave);
            this.label92.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label92_MouseMove);
            this.label92.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label92_MouseUp);
            // 
            // label93
            // 
            this.label93.BackColor = System.Drawing.Color.LightYellow;
            this.label93.Cursor = System.Windows.Forms.Cursors.SizeWE;
            this.label93.Location = new System.Drawing.Point(60, 152);
            this.label93.Name = "label93";
            this.label93.Size = new System.Drawing.Size(14, 14);
            this.label93.TabIndex = 22;
            this.label93.Text = "×";
            this.label93.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label93.Visible = false;
            this.label93.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label93_MouseDown);
            this.label93.MouseEnter += new System.EventHandler(this.label93_MouseEnter);
            this.label93.MouseLeave += new System.EventHandler(this.label93_MouseLeave);
            this.label93.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label93_MouseMove);
            this.label93.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label93_MouseUp);
            // 
            // label94
            // 
            this.label94.BackColor = System.Drawing.Color.LightYellow;
            this.label94.Location = new System.Drawing.Point(60, 164);
            this.label94.Name = "label94";
            this.label94.Size = new System.Drawing.Size(14, 14);
            this.label94.TabIndex = 23;
            this.label94.Text = "▼";
            this.label94.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label94.Visible = false;
            this.label94.Click += new System.EventHandler(this.label94_Click);
            this.label94.MouseEnter += new System.EventHandler(this.label94_MouseEnter);
            this.label94.MouseLeave += new System.EventHandler(this.label94_MouseLeave);
            // 
            // label95
            // 
            this.label95.BackColor = System.Drawing.Color.LightYellow;
            this.label95.Location = new System.Drawing.Point(71, 164);
            this.label95.Name = "label95";
            this.label95.Size = new System.Drawing.Size(14, 14);
            this.label95.TabIndex = 24;
            this.label95.Text = "·";
            this.label95.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label95.Visible = false;
            this.label95.Click += new System.EventHandler(this.label95_Click);
            this.label95.MouseEnter += new System.EventHandler(this.label95_MouseEnter);
            this.label95.MouseLeave += new System.EventHandler(this.label95_MouseLeave);
            // 
            // textBox2: 输入点(光标), 收键盘输入; Tag 为所在轨道号
            // 
            this.textBox2.BackColor = System.Drawing.Color.Blue;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Location = new System.Drawing.Point(39, 100);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(8, 13);
            this.textBox2.TabIndex = 1;
            this.textBox2.Tag = "1";
            this.textBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox2_KeyDown);
            this.textBox2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox2_KeyUp);
            this.textBox2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textBox2_MouseUp);
            // 
            // textBox18
            // 
            this.textBox18.Location = new System.Drawing.Point(200, 300);
            this.textBox18.Name = "textBox18";
            this.textBox18.Size = new System.Drawing.Size(100, 20);
            this.textBox18.TabIndex = 2;
            this.textBox18.Visible = false;
            this.textBox18.Enter += new System.EventHandler(this.textBox18_Enter);
            this.textBox18.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox18_KeyUp);
            this.textBox18.Leave += new System.EventHandler(this.textBox18_Leave);
            // 
            // richTextBox18
            // 
            this.richTextBox18.Location = new System.Drawing.Point(200, 330);
            this.richTextBox18.Name = "richTextBox18";
            this.richTextBox18.Size = new System.Drawing.Size(100, 40);
            this.richTextBox18.TabIndex = 3;
            this.richTextBox18.Text = "";
            this.richTextBox18.Visible = false;
            this.richTextBox18.Enter += new System.EventHandler(this.richTextBox18_Enter);
            this.richTextBox18.KeyUp += new System.Windows.Forms.KeyEventHandler(this.richTextBox18_KeyUp);
            this.richTextBox18.Leave += new System.EventHandler(this.richTextBox18_Leave);
            this.richTextBox18.TextChanged += new System.EventHandler(this.richTextBox18_TextChanged);
            // 
            // dataGridView2: 鼠标取音时的音高表, 每列一个八度(B,A,0,1,2), 最后一行为 ":"
            // 
            this.dataGridView2.AllowUserToResizeColumns = false;
            this.dataGridView2.AllowUserToResizeRows = false;
            this.dataGridView2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5});
            this.dataGridView2.Location = new System.Drawing.Point(400, 200);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.ReadOnly = true;
            this.dataGridView2.RowHeadersVisible = false;
            this.dataGridView2.Size = new System.Drawing.Size(123, 161);
            this.dataGridView2.TabIndex = 4;
            this.dataGridView2.Visible = false;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "B";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 24;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "A";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 24;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "0";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 24;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "1";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Width = 24;
            // 
            // Column5
            // 
            this.Column5.HeaderText = "2";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.Width = 24;
            // 
            // dataGridView1: 歌词表格(列名为音符控件名, 行为歌词行)
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1});
            this.dataGridView1.Location = new System.Drawing.Point(400, 380);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Size = new System.Drawing.Size(240, 80);
            this.dataGridView1.TabIndex = 5;
            this.dataGridView1.Visible = false;
            this.dataGridView1.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellLeave);
            this.dataGridView1.Enter += new System.EventHandler(this.dataGridView1_Enter);
            this.dataGridView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyUp);
            this.dataGridView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseUp);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "";
            this.Column1.Name = "Column1";
            // 
            // userControl34: 提示线(播放和输入时的竖线, ShowPromptLine)
            // 
            this.userControl34.Location = new System.Drawing.Point(10, 20);
            this.userControl34.Name = "userControl34";
            this.userControl34.Size = new System.Drawing.Size(3, 600);
            this.userControl34.TabIndex = 6;
            // 
            // userControl11 .. userControl71: 各类对象的模板, 不显示
            // 
            this.userControl11.Location = new System.Drawing.Point(700, 100);
            this.userControl11.Name = "userControl11";
            this.userControl11.Size = new System.Drawing.Size(14, 28);
            this.userControl11.TabIndex = 7;
            this.userControl11.Visible = false;
            // 
            // userControl21
            // 
            this.userControl21.Location = new System.Drawing.Point(700, 140);
            this.userControl21.Name = "userControl21";
            this.userControl21.Size = new System.Drawing.Size(88, 48);
            this.userControl21.TabIndex = 8;
            this.userControl21.Visible = false;
            this.userControl21.Load += new System.EventHandler(this.userControl21_Load);
            // 
            // userControl31
            // 
            this.userControl31.Location = new System.Drawing.Point(700, 200);
            this.userControl31.Name = "userControl31";
            this.userControl31.Size = new System.Drawing.Size(10, 40);
            this.userControl31.TabIndex = 9;
            this.userControl31.Visible = false;
            // 
            // userControl41
            // 
            this.userControl41.Location = new System.Drawing.Point(700, 250);
            this.userControl41.Name = "userControl41";
            this.userControl41.Size = new System.Drawing.Size(60, 16);
            this.userControl41.TabIndex = 10;
            this.userControl41.Visible = false;
            // 
            // userControl51
            // 
            this.userControl51.Location = new System.Drawing.Point(700, 280);
            this.userControl51.Name = "userControl51";
            this.userControl51.Size = new System.Drawing.Size(60, 20);
            this.userControl51.TabIndex = 11;
            this.userControl51.Visible = false;
            // 
            // userControl61
            // 
            this.userControl61.Location = new System.Drawing.Point(700, 310);
            this.userControl61.Name = "userControl61";
            this.userControl61.Size = new System.Drawing.Size(96, 57);
            this.userControl61.TabIndex = 12;
            this.userControl61.Visible = false;
            // 
            // userControl71
            // 
            this.userControl71.Location = new System.Drawing.Point(700, 380);
            this.userControl71.Name = "userControl71";
            this.userControl71.Size = new System.Drawing.Size(100, 40);
            this.userControl71.TabIndex = 13;
            this.userControl71.Visible = false;
            this.userControl71.MouseEnter += new System.EventHandler(this.userControl71_MouseEnter);
            this.userControl71.MouseLeave += new System.EventHandler(this.userControl71_MouseLeave);
            // 
            // label99: 字体和颜色作为新音符、文本的默认值; Tag 为乐谱总宽度和高度(打印分页用)
            // 
            this.label99.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label99.ForeColor = System.Drawing.Color.Black;
            this.label99.Location = new System.Drawing.Point(0, 0);
            this.label99.Name = "label99";
            this.label99.Size = new System.Drawing.Size(1, 14);
            this.label99.TabIndex = 14;
            this.label99.Tag = "796,1123";
            // 
            // panel6: 标题区与轨道区的分界线
            // 
            this.panel6.BackColor = System.Drawing.Color.Silver;
            this.panel6.Location = new System.Drawing.Point(0, 75);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(796, 1);
            this.panel6.TabIndex = 15;
            // 
            // panel2: 上边距
            // 
            this.panel2.BackColor = System.Drawing.Color.Gainsboro;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(796, 15);
            this.panel2.TabIndex = 16;
            // 
            // panel3: 左边距, 放轨道号标签
            // 
            this.panel3.BackColor = System.Drawing.Color.Gainsboro;
            this.panel3.Controls.Add(this.label_track_no);
            this.panel3.Location = new System.Drawing.Point(0, 15);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(17, 1109);
            this.panel3.TabIndex = 17;
            // 
            // label_track_no: 轨道号标签的模板(拖动调节轨道间距)
            // 
            this.label_track_no.AutoSize = true;
            this.label_track_no.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.label_track_no.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label_track_no.Location = new System.Drawing.Point(-3, 80);
            this.label_track_no.Name = "label_track_no";
            this.label_track_no.Size = new System.Drawing.Size(25, 13);
            this.label_track_no.TabIndex = 0;
            this.label_track_no.Text = "000";
            this.label_track_no.Visible = false;
            // 
            // panel4: 下边距
            // 
            this.panel4.BackColor = System.Drawing.Color.Gainsboro;
            this.panel4.Location = new System.Drawing.Point(0, 1124);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(796, 17);
            this.panel4.TabIndex = 18;
            // 
            // panel5: 右边距
            // 
            this.panel5.BackColor = System.Drawing.Color.Gainsboro;
            this.panel5.Location = new System.Drawing.Point(796, 15);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(17, 1109);
            this.panel5.TabIndex = 19;
            // 
            // panel7: 左侧竖标尺的容器
            // 
            this.panel7.BackColor = System.Drawing.Color.Gainsboro;
            this.panel7.Controls.Add(this.toolStrip2);
            this.panel7.Location = new System.Drawing.Point(1, 25);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(25, 660);
            this.panel7.TabIndex = 1;
            // 
            // toolStrip2: 竖标尺(厘米), 刻度在 InitMargin 中生成
            // 
            this.toolStrip2.AutoSize = false;
            this.toolStrip2.CanOverflow = false;
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel4,
            this.toolStripSeparator5,
            this.toolStripLabel5,
            this.toolStripSeparator6,
            this.toolStripLabel6});
            this.toolStrip2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(25, 660);
            this.toolStrip2.TabIndex = 0;
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Text = "0";
            this.toolStripLabel4.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // toolStripLabel5
            // 
            this.toolStripLabel5.Name = "toolStripLabel5";
            this.toolStripLabel5.Text = "1";
            this.toolStripLabel5.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // toolStripLabel6
            // 
            this.toolStripLabel6.Name = "toolStripLabel6";
            this.toolStripLabel6.Text = "2";
            this.toolStripLabel6.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
            // 
            // toolStrip1: 横标尺(厘米), 刻度在 InitMargin 中生成
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.CanOverflow = false;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripSeparator3,
            this.toolStripLabel2,
            this.toolStripSeparator4,
            this.toolStripLabel3});
            this.toolStrip1.Location = new System.Drawing.Point(26, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(799, 25);
            this.toolStrip1.TabIndex = 2;
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Text = "0";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Text = "1";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Text = "2";
            // 
            // textBox1: 命令框, 其它窗口写入 CMD_... 由 timer1 执行
            // 
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(1, 20);
            this.textBox1.TabIndex = 3;
            this.textBox1.Visible = false;
            this.textBox1.Leave += new System.EventHandler(this.textBox1_Leave);
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(0, 0);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(120, 30);
            this.listBox1.Sorted = true;
            this.listBox1.TabIndex = 4;
            this.listBox1.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(0, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = "插入音符";
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // pictureBox1: Load 从它的图像取屏幕分辨率, 用空白占位图(96 dpi)
            // 
            System.Drawing.Bitmap bmpPlaceholder = new System.Drawing.Bitmap(1, 1);
            bmpPlaceholder.SetResolution(96F, 96F);
            this.pictureBox1.Image = bmpPlaceholder;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1, 1);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文本编辑ToolStripMenuItem,
            this.c复制ToolStripMenuItem1,
            this.toolStripMenuItem13,
            this.toolStripMenuItem2,
            this.p属性ToolStripMenuItem1,
            this.删除左连接ToolStripMenuItem,
            this.删除右连接ToolStripMenuItem,
            this.x删除左右连接ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.剪切ToolStripMenuItem,
            this.复制ToolStripMenuItem,
            this.粘贴ToolStripMenuItem,
            this.后推ToolStripMenuItem,
            this.前移ToolStripMenuItem,
            this.toolStripMenuItem19});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            // 
            // contextMenuStrip3
            // 
            this.contextMenuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.c复制ToolStripMenuItem,
            this.toolStripMenuItem14,
            this.toolStripMenuItem1,
            this.p属性ToolStripMenuItem,
            this.粘贴为左装饰音ToolStripMenuItem,
            this.粘贴为右装饰音ToolStripMenuItem,
            this.删除左装饰音ToolStripMenuItem,
            this.删除右装饰音ToolStripMenuItem,
            this.toolStripMenuItem16,
            this.toolStripMenuItem17,
            this.toolStripMenuItem18,
            this.toolStripMenuItem22,
            this.显示或隐藏主音符ToolStripMenuItem,
            this.toolStripSeparator1,
            this.接到到下轨开头ToolStripMenuItem,
            this.接到上轨ToolStripMenuItem,
            this.接到某音轨开头转移ToolStripMenuItem,
            this.toolStripMenuItem3,
            this.toolStripMenuItem21});
            this.contextMenuStrip3.Name = "contextMenuStrip3";
            // 
            // contextMenuStrip4
            // 
            this.contextMenuStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.v粘贴ToolStripMenuItem,
            this.粘贴图像ToolStripMenuItem,
            this.从OCR文本串粘贴ToolStripMenuItem,
            this.toolStripMenuItem20,
            this.设置删除合奏分组ToolStripMenuItem1,
            this.设置删除合奏分组内小组ToolStripMenuItem1});
            this.contextMenuStrip4.Name = "contextMenuStrip4";
            // 
            // contextMenuStrip5
            // 
            this.contextMenuStrip5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.设置乐器信息ToolStripMenuItem,
            this.toolStripMenuItem4,
            this.toolStripMenuItem15,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.接到某音轨开头转移ToolStripMenuItem1,
            this.toolStripMenuItem9,
            this.toolStripSeparator2,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11,
            this.toolStripMenuItem12});
            this.contextMenuStrip5.Name = "contextMenuStrip5";
            // 
            // contextMenuStrip6
            // 
            this.contextMenuStrip6.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.输入轨道备注ToolStripMenuItem,
            this.输入本轨歌词行数ToolStripMenuItem,
            this.toolStripSeparator7,
            this.设置删除合奏分组ToolStripMenuItem,
            this.设置删除合奏分组内小组ToolStripMenuItem});
            this.contextMenuStrip6.Name = "contextMenuStrip6";
            // 
            // 文本编辑ToolStripMenuItem
            // 
            this.文本编辑ToolStripMenuItem.Name = "文本编辑ToolStripMenuItem";
            this.文本编辑ToolStripMenuItem.Text = "文本编辑";
            this.文本编辑ToolStripMenuItem.Click += new System.EventHandler(this.文本编辑ToolStripMenuItem_Click);
            // 
            // c复制ToolStripMenuItem1
            // 
            this.c复制ToolStripMenuItem1.Name = "c复制ToolStripMenuItem1";
            this.c复制ToolStripMenuItem1.Text = "复制(&C)";
            this.c复制ToolStripMenuItem1.Click += new System.EventHandler(this.c复制ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Text = "剪切(&T)";
            this.toolStripMenuItem13.Click += new System.EventHandler(this.toolStripMenuItem13_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Text = "删除(&D)";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // p属性ToolStripMenuItem1
            // 
            this.p属性ToolStripMenuItem1.Name = "p属性ToolStripMenuItem1";
            this.p属性ToolStripMenuItem1.Text = "属性(&P)";
            this.p属性ToolStripMenuItem1.Click += new System.EventHandler(this.p属性ToolStripMenuItem_Click);
            // 
            // 删除左连接ToolStripMenuItem
            // 
            this.删除左连接ToolStripMenuItem.Name = "删除左连接ToolStripMenuItem";
            this.删除左连接ToolStripMenuItem.Text = "删除左连接";
            this.删除左连接ToolStripMenuItem.Click += new System.EventHandler(this.删除左连接ToolStripMenuItem_Click);
            // 
            // 删除右连接ToolStripMenuItem
            // 
            this.删除右连接ToolStripMenuItem.Name = "删除右连接ToolStripMenuItem";
            this.删除右连接ToolStripMenuItem.Text = "删除右连接";
            this.删除右连接ToolStripMenuItem.Click += new System.EventHandler(this.删除右连接ToolStripMenuItem_Click);
            // 
            // x删除左右连接ToolStripMenuItem
            // 
            this.x删除左右连接ToolStripMenuItem.Name = "x删除左右连接ToolStripMenuItem";
            this.x删除左右连接ToolStripMenuItem.Text = "删除左右连接(&X)";
            this.x删除左右连接ToolStripMenuItem.Click += new System.EventHandler(this.x删除左右连接ToolStripMenuItem_Click);
            // 
            // 剪切ToolStripMenuItem
            // 
            this.剪切ToolStripMenuItem.Name = "剪切ToolStripMenuItem";
            this.剪切ToolStripMenuItem.Text = "剪切";
            this.剪切ToolStripMenuItem.Click += new System.EventHandler(this.剪切ToolStripMenuItem_Click);
            // 
            // 复制ToolStripMenuItem
            // 
            this.复制ToolStripMenuItem.Name = "复制ToolStripMenuItem";
            this.复制ToolStripMenuItem.Text = "复制";
            this.复制ToolStripMenuItem.Click += new System.EventHandler(this.复制ToolStripMenuItem_Click);
            // 
            // 粘贴ToolStripMenuItem
            // 
            this.粘贴ToolStripMenuItem.Name = "粘贴ToolStripMenuItem";
            this.粘贴ToolStripMenuItem.Text = "粘贴";
            this.粘贴ToolStripMenuItem.Click += new System.EventHandler(this.粘贴ToolStripMenuItem_Click);
            // 
            // 后推ToolStripMenuItem
            // 
            this.后推ToolStripMenuItem.Name = "后推ToolStripMenuItem";
            this.后推ToolStripMenuItem.Text = "后推";
            this.后推ToolStripMenuItem.Click += new System.EventHandler(this.后推ToolStripMenuItem_Click);
            // 
            // 前移ToolStripMenuItem
            // 
            this.前移ToolStripMenuItem.Name = "前移ToolStripMenuItem";
            this.前移ToolStripMenuItem.Text = "前移";
            this.前移ToolStripMenuItem.Click += new System.EventHandler(this.前移ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem19
            // 
            this.toolStripMenuItem19.Name = "toolStripMenuItem19";
            this.toolStripMenuItem19.Text = "输入一段歌词";
            this.toolStripMenuItem19.Click += new System.EventHandler(this.toolStripMenuItem19_Click);
            // 
            // c复制ToolStripMenuItem
            // 
            this.c复制ToolStripMenuItem.Name = "c复制ToolStripMenuItem";
            this.c复制ToolStripMenuItem.Text = "复制(&C)";
            this.c复制ToolStripMenuItem.Click += new System.EventHandler(this.c复制ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Text = "剪切(&T)";
            this.toolStripMenuItem14.Click += new System.EventHandler(this.toolStripMenuItem14_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = "删除(&D)";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // p属性ToolStripMenuItem
            // 
            this.p属性ToolStripMenuItem.Name = "p属性ToolStripMenuItem";
            this.p属性ToolStripMenuItem.Text = "属性(&P)";
            this.p属性ToolStripMenuItem.Click += new System.EventHandler(this.p属性ToolStripMenuItem_Click);
            // 
            // 粘贴为左装饰音ToolStripMenuItem
            // 
            this.粘贴为左装饰音ToolStripMenuItem.Name = "粘贴为左装饰音ToolStripMenuItem";
            this.粘贴为左装饰音ToolStripMenuItem.Text = "粘贴为左装饰音";
            this.粘贴为左装饰音ToolStripMenuItem.Click += new System.EventHandler(this.粘贴为左装饰音ToolStripMenuItem_Click);
            // 
            // 粘贴为右装饰音ToolStripMenuItem
            // 
            this.粘贴为右装饰音ToolStripMenuItem.Name = "粘贴为右装饰音ToolStripMenuItem";
            this.粘贴为右装饰音ToolStripMenuItem.Text = "粘贴为右装饰音";
            this.粘贴为右装饰音ToolStripMenuItem.Click += new System.EventHandler(this.粘贴为右装饰音ToolStripMenuItem_Click);
            // 
            // 删除左装饰音ToolStripMenuItem
            // 
            this.删除左装饰音ToolStripMenuItem.Name = "删除左装饰音ToolStripMenuItem";
            this.删除左装饰音ToolStripMenuItem.Text = "删除左装饰音";
            this.删除左装饰音ToolStripMenuItem.Click += new System.EventHandler(this.删除左装饰音ToolStripMenuItem_Click);
            // 
            // 删除右装饰音ToolStripMenuItem
            // 
            this.删除右装饰音ToolStripMenuItem.Name = "删除右装饰音ToolStripMenuItem";
            this.删除右装饰音ToolStripMenuItem.Text = "删除右装饰音";
            this.删除右装饰音ToolStripMenuItem.Click += new System.EventHandler(this.删除右装饰音ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem16
            // 
            this.toolStripMenuItem16.Name = "toolStripMenuItem16";
            this.toolStripMenuItem16.Text = "编辑歌词或文本";
            this.toolStripMenuItem16.Click += new System.EventHandler(this.toolStripMenuItem16_Click);
            // 
            // toolStripMenuItem17
            // 
            this.toolStripMenuItem17.Name = "toolStripMenuItem17";
            this.toolStripMenuItem17.Text = "移除或恢复左边界装饰线";
            this.toolStripMenuItem17.Click += new System.EventHandler(this.toolStripMenuItem17_Click);
            // 
            // toolStripMenuItem18
            // 
            this.toolStripMenuItem18.Name = "toolStripMenuItem18";
            this.toolStripMenuItem18.Text = "设置多连音时值";
            this.toolStripMenuItem18.Click += new System.EventHandler(this.toolStripMenuItem18_Click);
            // 
            // toolStripMenuItem22
            // 
            this.toolStripMenuItem22.Name = "toolStripMenuItem22";
            this.toolStripMenuItem22.Text = "增加多连音";
            this.toolStripMenuItem22.Click += new System.EventHandler(this.toolStripMenuItem22_Click);
            // 
            // 显示或隐藏主音符ToolStripMenuItem
            // 
            this.显示或隐藏主音符ToolStripMenuItem.Name = "显示或隐藏主音符ToolStripMenuItem";
            this.显示或隐藏主音符ToolStripMenuItem.Text = "显示或隐藏主音符";
            this.显示或隐藏主音符ToolStripMenuItem.Click += new System.EventHandler(this.显示或隐藏主音符ToolStripMenuItem_Click);
            // 
            // 接到到下轨开头ToolStripMenuItem
            // 
            this.接到到下轨开头ToolStripMenuItem.Name = "接到到下轨开头ToolStripMenuItem";
            this.接到到下轨开头ToolStripMenuItem.Text = "接到下轨开头";
            this.接到到下轨开头ToolStripMenuItem.Click += new System.EventHandler(this.接到到下轨开头ToolStripMenuItem_Click);
            // 
            // 接到上轨ToolStripMenuItem
            // 
            this.接到上轨ToolStripMenuItem.Name = "接到上轨ToolStripMenuItem";
            this.接到上轨ToolStripMenuItem.Text = "接到上轨";
            this.接到上轨ToolStripMenuItem.Click += new System.EventHandler(this.接到上轨ToolStripMenuItem_Click);
            // 
            // 接到某音轨开头转移ToolStripMenuItem
            // 
            this.接到某音轨开头转移ToolStripMenuItem.Name = "接到某音轨开头转移ToolStripMenuItem";
            this.接到某音轨开头转移ToolStripMenuItem.Text = "接到某音轨开头(转移)";
            this.接到某音轨开头转移ToolStripMenuItem.Click += new System.EventHandler(this.接到某音轨开头转移ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Text = "所选择区域均匀分布(F9)";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem21
            // 
            this.toolStripMenuItem21.Name = "toolStripMenuItem21";
            this.toolStripMenuItem21.Text = "音符前删空";
            this.toolStripMenuItem21.Click += new System.EventHandler(this.toolStripMenuItem21_Click);
            // 
            // v粘贴ToolStripMenuItem
            // 
            this.v粘贴ToolStripMenuItem.Name = "v粘贴ToolStripMenuItem";
            this.v粘贴ToolStripMenuItem.Text = "粘贴(&V)";
            this.v粘贴ToolStripMenuItem.Click += new System.EventHandler(this.v粘贴ToolStripMenuItem_Click);
            // 
            // 粘贴图像ToolStripMenuItem
            // 
            this.粘贴图像ToolStripMenuItem.Name = "粘贴图像ToolStripMenuItem";
            this.粘贴图像ToolStripMenuItem.Text = "粘贴图像";
            this.粘贴图像ToolStripMenuItem.Click += new System.EventHandler(this.粘贴图像ToolStripMenuItem_Click);
            // 
            // 从OCR文本串粘贴ToolStripMenuItem
            // 
            this.从OCR文本串粘贴ToolStripMenuItem.Name = "从OCR文本串粘贴ToolStripMenuItem";
            this.从OCR文本串粘贴ToolStripMenuItem.Text = "从OCR文本串粘贴";
            this.从OCR文本串粘贴ToolStripMenuItem.Click += new System.EventHandler(this.从OCR文本串粘贴ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem20
            // 
            this.toolStripMenuItem20.Name = "toolStripMenuItem20";
            this.toolStripMenuItem20.Text = "音符前删空";
            this.toolStripMenuItem20.Click += new System.EventHandler(this.toolStripMenuItem20_Click);
            // 
            // 设置删除合奏分组ToolStripMenuItem1
            // 
            this.设置删除合奏分组ToolStripMenuItem1.Name = "设置删除合奏分组ToolStripMenuItem1";
            this.设置删除合奏分组ToolStripMenuItem1.Text = "设置/删除合奏分组";
            this.设置删除合奏分组ToolStripMenuItem1.Click += new System.EventHandler(this.设置删除合奏分组ToolStripMenuItem1_Click);
            // 
            // 设置删除合奏分组内小组ToolStripMenuItem1
            // 
            this.设置删除合奏分组内小组ToolStripMenuItem1.Name = "设置删除合奏分组内小组ToolStripMenuItem1";
            this.设置删除合奏分组内小组ToolStripMenuItem1.Text = "设置/删除合奏分组内小组";
            this.设置删除合奏分组内小组ToolStripMenuItem1.Click += new System.EventHandler(this.设置删除合奏分组内小组ToolStripMenuItem1_Click);
            // 
            // 设置乐器信息ToolStripMenuItem
            // 
            this.设置乐器信息ToolStripMenuItem.Name = "设置乐器信息ToolStripMenuItem";
            this.设置乐器信息ToolStripMenuItem.Text = "设置乐器信息";
            this.设置乐器信息ToolStripMenuItem.Click += new System.EventHandler(this.设置乐器信息ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Text = "复制";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            this.toolStripMenuItem15.Text = "剪切";
            this.toolStripMenuItem15.Click += new System.EventHandler(this.toolStripMenuItem15_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Text = "删除选中";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Text = "属性";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.toolStripMenuItem6_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Text = "接到上轨";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.toolStripMenuItem7_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Text = "接到下轨开头";
            this.toolStripMenuItem8.Click += new System.EventHandler(this.toolStripMenuItem8_Click);
            // 
            // 接到某音轨开头转移ToolStripMenuItem1
            // 
            this.接到某音轨开头转移ToolStripMenuItem1.Name = "接到某音轨开头转移ToolStripMenuItem1";
            this.接到某音轨开头转移ToolStripMenuItem1.Text = "接到某音轨开头(转移)";
            this.接到某音轨开头转移ToolStripMenuItem1.Click += new System.EventHandler(this.接到某音轨开头转移ToolStripMenuItem1_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Text = "所选择区域均匀分布(F9)";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.toolStripMenuItem9_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Text = "音符前插空";
            this.toolStripMenuItem10.Click += new System.EventHandler(this.toolStripMenuItem10_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Text = "音符后插空";
            this.toolStripMenuItem11.Click += new System.EventHandler(this.toolStripMenuItem11_Click);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Text = "将选中音符和弦化";
            this.toolStripMenuItem12.Click += new System.EventHandler(this.toolStripMenuItem12_Click);
            // 
            // 输入轨道备注ToolStripMenuItem
            // 
            this.输入轨道备注ToolStripMenuItem.Name = "输入轨道备注ToolStripMenuItem";
            this.输入轨道备注ToolStripMenuItem.Text = "输入轨道备注";
            this.输入轨道备注ToolStripMenuItem.Click += new System.EventHandler(this.输入轨道备注ToolStripMenuItem_Click);
            // 
            // 输入本轨歌词行数ToolStripMenuItem
            // 
            this.输入本轨歌词行数ToolStripMenuItem.Name = "输入本轨歌词行数ToolStripMenuItem";
            this.输入本轨歌词行数ToolStripMenuItem.Text = "输入本轨歌词行数";
            this.输入本轨歌词行数ToolStripMenuItem.Click += new System.EventHandler(this.输入本轨歌词行数ToolStripMenuItem_Click);
            // 
            // 设置删除合奏分组ToolStripMenuItem
            // 
            this.设置删除合奏分组ToolStripMenuItem.Name = "设置删除合奏分组ToolStripMenuItem";
            this.设置删除合奏分组ToolStripMenuItem.Text = "设置/删除合奏分组";
            this.设置删除合奏分组ToolStripMenuItem.Click += new System.EventHandler(this.设置删除合奏分组ToolStripMenuItem_Click);
            // 
            // 设置删除合奏分组内小组ToolStripMenuItem
            // 
            this.设置删除合奏分组内小组ToolStripMenuItem.Name = "设置删除合奏分组内小组ToolStripMenuItem";
            this.设置删除合奏分组内小组ToolStripMenuItem.Text = "设置/删除合奏分组内小组";
            this.设置删除合奏分组内小组ToolStripMenuItem.Click += new System.EventHandler(this.设置删除合奏分组内小组ToolStripMenuItem_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // 
            // frmMusicTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel7);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.pictureBox1);
            this.KeyPreview = true;
            this.Name = "frmMusicTemplate";
            this.Text = "乐谱";
            this.Activated += new System.EventHandler(this.frmMusicTemplate_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMusicTemplate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMusicTemplate_FormClosed);
            this.Load += new System.EventHandler(this.frmMusicTemplate_Load);
            this.SizeChanged += new System.EventHandler(this.frmMusicTemplate_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMusicTemplate_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMusicTemplate_KeyUp);
            this.Resize += new System.EventHandler(this.frmMusicTemplate_Resize);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStrip3.ResumeLayout(false);
            this.contextMenuStrip4.ResumeLayout(false);
            this.contextMenuStrip5.ResumeLayout(false);
            this.contextMenuStrip6.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
