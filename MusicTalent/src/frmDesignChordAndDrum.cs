/*
 * Edits a chord or drum library file in which each grid row is one entry, stored on disk as a run
 * of BinaryFormatter-serialized ChordOrDrum_SAVE_New objects. button3_Click reads these objects
 * into the grid and button1_Click writes them back. The import button on a row scans the sound
 * controls selected on the current child form backwards and builds the row's symbol, level,
 * half-tone, volume and division strings plus a total length. Entering a row rebuilds a one-note
 * preview in panel1, and the listen button publishes that preview's control names in
 * MusicTalent.p_played_song_info and writes a command into the child form's text box. Every
 * handler addresses grid columns by index: 0-2 text, 3 and 4 buttons, 5 checkbox, 6-11 composed
 * strings.
 */
using System ;
using System.ComponentModel ;
using System.Runtime.Serialization.Formatters.Binary ;
using System.Windows.Forms ;
using System.IO ;

using MyControls ;


namespace MusicTalent
{
    /// <summary>
    /// The whole state of the form is the grid, the library path and the current preview controls,
    /// and every handler reads the grid by fixed column index, so the column order set in
    /// InitializeComponent must not change.
    /// </summary>
    public class frmDesignChordAndDrum : System.Windows.Forms.Form
    {
        private IContainer components;
        private DataGridView dataGridView1;
        private Button button1;
        private Button button2;
        private Label label1;
        private TextBox textBox1;
        private Button button3;
        private Label label2;
        /// <summary>
        /// Public so the preview controls can be reached from outside; sound-type controls in it
        /// are discarded and recreated on every row entry.
        /// </summary>
        public Panel panel1;
        /// <summary>
        /// Current preview sound control; replaced on every call to op_dataGridView1_RowEnter,
        /// while the designer's userControl11 stays hidden and only lends its position.
        /// </summary>
        private UserControl1 userControl1x;
        /// <summary>
        /// Current preview instrument control; created only while panel1 holds no instrument-type
        /// control, positioned where the hidden userControl21 sits.
        /// </summary>
        private UserControl2 userControl2x;
        /// <summary>
        /// Path of the library file being edited, shown read-only in textBox1 and used for both
        /// reading and saving.
        /// </summary>
        public string p_wjm;
        private UserControl2 userControl21;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 属性ToolStripMenuItem;
        private Label label3;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column9;
        private DataGridViewButtonColumn Column10;
        private DataGridViewButtonColumn Column8;
        private DataGridViewCheckBoxColumn Column7;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column11;
        private DataGridViewTextBoxColumn Column13;
        private UserControl1 userControl11;
        /// <summary>
        /// Property window shared by the F8 key and the context menu; ResolvePropertyGrid replaces
        /// it whenever it is not visible.
        /// </summary>
        private frmPropertyWin1 p_property_frm1 = new frmPropertyWin1() ;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the twelve grid columns are added here in the order the handlers index
        /// them, with 3 (import) and 4 (listen) as button columns and 5 as the checkbox.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column10 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column13 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button3 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.userControl11 = new MyControls.UserControl1();
            this.label3 = new System.Windows.Forms.Label();
            this.userControl21 = new MyControls.UserControl2();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.属性ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Blue;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column9,
            this.Column10,
            this.Column8,
            this.Column7,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column11,
            this.Column13});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.GridColor = System.Drawing.Color.Lime;
            this.dataGridView1.Location = new System.Drawing.Point(15, 46);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(549, 279);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_RowEnter);
            this.dataGridView1.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_RowLeave);
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Column1.HeaderText = "编号";
            this.Column1.MaxInputLength = 4;
            this.Column1.Name = "Column1";
            this.Column1.Width = 52;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Column2.HeaderText = "名称";
            this.Column2.MaxInputLength = 20;
            this.Column2.Name = "Column2";
            this.Column2.Width = 52;
            // 
            // Column9
            // 
            this.Column9.DividerWidth = 2;
            this.Column9.HeaderText = "祥细备注";
            this.Column9.MaxInputLength = 50;
            this.Column9.Name = "Column9";
            this.Column9.Width = 63;
            // 
            // Column10
            // 
            this.Column10.DividerWidth = 2;
            this.Column10.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Column10.HeaderText = "从主画面所选区域中导入";
            this.Column10.Name = "Column10";
            this.Column10.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Column10.Text = "";
            this.Column10.Width = 106;
            // 
            // Column8
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.White;
            this.Column8.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column8.DividerWidth = 2;
            this.Column8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Column8.HeaderText = "试听";
            this.Column8.Name = "Column8";
            this.Column8.Text = "听";
            this.Column8.Width = 33;
            // 
            // Column7
            // 
            this.Column7.HeaderText = "同时发音";
            this.Column7.Name = "Column7";
            this.Column7.Width = 61;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "音符串";
            this.Column3.MaxInputLength = 50;
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 68;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "高低音串";
            this.Column4.MaxInputLength = 50;
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Width = 80;
            // 
            // Column5
            // 
            this.Column5.HeaderText = "升降半音串";
            this.Column5.MaxInputLength = 50;
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.Width = 92;
            // 
            // Column6
            // 
            this.Column6.HeaderText = "音量大小串";
            this.Column6.MaxInputLength = 200;
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Width = 92;
            // 
            // Column11
            // 
            this.Column11.HeaderText = "分音串";
            this.Column11.MaxInputLength = 50;
            this.Column11.Name = "Column11";
            // 
            // Column13
            // 
            this.Column13.HeaderText = "总时值(分音)";
            this.Column13.MaxInputLength = 10;
            this.Column13.Name = "Column13";
            this.Column13.ReadOnly = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(432, 430);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(63, 29);
            this.button1.TabIndex = 2;
            this.button1.Text = "保存(&S)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(501, 430);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(63, 29);
            this.button2.TabIndex = 3;
            this.button2.Text = "退出(&X)";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "库文件";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(57, 7);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(563, 20);
            this.textBox1.TabIndex = 5;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(362, 430);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(64, 28);
            this.button3.TabIndex = 6;
            this.button3.Text = "刷新(&R)";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(12, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(412, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "注意:不同时发音时,分音串中若输入0,表示该音与后面非0分音的音符同时发音";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.userControl11);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.userControl21);
            this.panel1.Location = new System.Drawing.Point(13, 331);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(339, 230);
            this.panel1.TabIndex = 9;
            // 
            // userControl11
            // 
            this.userControl11.AttachingPoint = 0;
            this.userControl11.BackColor = System.Drawing.SystemColors.Window;
            this.userControl11.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.userControl11.DevidedBy = 4;
            this.userControl11.DevidedByBak = 0;
            this.userControl11.DisplayBox = 0;
            this.userControl11.ForeColor_LeftDecorate = System.Drawing.Color.Purple;
            this.userControl11.ForeColor_RightDecorate = System.Drawing.Color.Purple;
            this.userControl11.ForeColor_Symbol = System.Drawing.Color.Blue;
            this.userControl11.ForeColor_UnderScore = System.Drawing.Color.Green;
            this.userControl11.ForeColor_Word = System.Drawing.Color.BlueViolet;
            this.userControl11.HideWords = 0;
            this.userControl11.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userControl11.LeftArcHeight = 10;
            this.userControl11.LeftDecoratedSound_DevidedBy = "3";
            this.userControl11.Location = new System.Drawing.Point(102, 17);
            this.userControl11.MyIsHaveIntervalWithPrevious = 0;
            this.userControl11.MyMultiSymbolsStdDevidedBy = 0;
            this.userControl11.MyStdWidth = 0;
            this.userControl11.MyWidth = 0;
            this.userControl11.Name = "userControl11";
            this.userControl11.RightArcHeight = 10;
            this.userControl11.RightDecoratedSound_DevidedBy = "3";
            this.userControl11.Size = new System.Drawing.Size(14, 28);
            this.userControl11.Sound_Volume = 127;
            this.userControl11.TabIndex = 13;
            this.userControl11.Top_Sound_Remark1 = "000";
            this.userControl11.Top_Sound_Remark2 = "000";
            this.userControl11.Visible = false;
            this.userControl11.Word1 = null;
            this.userControl11.Word2 = null;
            this.userControl11.Word3 = null;
            this.userControl11.Word4 = null;
            this.userControl11.Word5 = null;
            this.userControl11.Word6 = "0,0,0,14,,0,";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(9, 208);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(82, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "右键或F8可改!";
            // 
            // userControl21
            // 
            this.userControl21.BackColor = System.Drawing.SystemColors.Window;
            this.userControl21.BaseTone = "C";
            this.userControl21.BeatsPerMinute = 60;
            this.userControl21.BeatStruct = "2/4";
            this.userControl21.BigBaseTone = "C";
            this.userControl21.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.userControl21.DisplayBox = 0;
            this.userControl21.ForeColor_Word = System.Drawing.Color.YellowGreen;
            this.userControl21.Location = new System.Drawing.Point(12, 17);
            this.userControl21.Name = "userControl21";
            this.userControl21.Size = new System.Drawing.Size(64, 48);
            this.userControl21.TabIndex = 10;
            this.userControl21.Visible = false;
            this.userControl21.KeyUp += new System.Windows.Forms.KeyEventHandler(this.userControl21_KeyUp);
            this.userControl21.MouseUp += new System.Windows.Forms.MouseEventHandler(this.userControl21_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.属性ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(118, 26);
            // 
            // 属性ToolStripMenuItem
            // 
            this.属性ToolStripMenuItem.Name = "属性ToolStripMenuItem";
            this.属性ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F8;
            this.属性ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.属性ToolStripMenuItem.Text = "属性";
            this.属性ToolStripMenuItem.Click += new System.EventHandler(this.属性ToolStripMenuItem_Click);
            // 
            // frmDesignChordAndDrum
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(571, 573);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button1);
            this.Name = "frmDesignChordAndDrum";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmDesignChordAndDrum";
            this.Load += new System.EventHandler(this.frmDesignChord_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The library path must be supplied before Load, because frmDesignChord_Load copies it to
        /// textBox1 and immediately reads the file.
        /// </summary>
        public frmDesignChordAndDrum(string lib_fname)
        {
            InitializeComponent();
            p_wjm = lib_fname;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Leaving always saves first, so closing through this button rewrites the file even
            // when nothing was changed.
            button1_Click(this, null) ;
            this.Close();
        }

        /// <summary>
        /// Column 3 imports notes from the main window's selection into the clicked row; column 4
        /// plays the row's preview. Any other cell click does nothing here.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)       
        {
            // Both this and d_j equal four times p_def_delta_time_per_beat4, the tick length of a
            // whole note, so d_j / 4 is a quarter note and d_j / j is one note of division j.
            int  def_delta_time_per_beat     = MusicTalent.p_def_delta_time_per_beat4 * 4 ;
            int  nRow = e.RowIndex; 
            int  nCol = e.ColumnIndex;
            int  nCols               , i, j               , m, n,    child_form_seqn ;
            int  temp              ; 
            int  d_j = MusicTalent.p_def_delta_time_per_beat4 * 4 ;
            double   k, j_left, d_len, d_attach ;
            string     sChar, s, s1, s2, s3, s4, s5, s6, s7, s_x, s_w, s_left, ss ;
            string[]  ss1     ;
            UserControl1         o ;
            string sCtrlNames, sb ;

            try
            {
                // The row index check keeps header clicks, which report row -1, out of the import
                // branch.
                if ( nCol == 3 && nRow >= 0 ) 
                {
                    sCtrlNames = MusicTalent.p_selected_ctl_names ;

                    // The selection is one string of control names separated by p_sReturn; with
                    // nothing selected the row is left untouched.
                    nCols         = MusicTalent.CountOfString( sCtrlNames, MusicTalent.p_sReturn ) ;
                    if ( nCols == 0 )
                    { 
                        return ;
                    }

                    // Only sound-type names are kept, joined with commas, because that is the form
                    // GetSortedSoundControlNames is given here.
                    sb            = "" ;
                    for ( i = 0; i < nCols; i ++ ) 
                    {
                        s_w       = MusicTalent.GetColumn( sCtrlNames, i, MusicTalent.p_sReturn ) ;
                        if ( MusicTalent.GetTypeOfControl( s_w ) == MusicTalent.p_const_type_sound )
                        {
                            sb    = sb + s_w + ",";
                        }
                    }

                    // Sorting is done for the current track only, and the result array may end in
                    // null slots, which the loop below treats as the end.
                    ss1     = MusicTalent.GetSortedSoundControlNames( sb, "", 0, 0, false, false, false, MusicTalent.p_nCur_track_no ) ;
                    sCtrlNames      = "" ;
                    ss      = "" ;
                    for ( i = 0; i < ss1.Length ; i ++ ) 
                    {
                        if ( ss1[i] == null ) 
                        {
                            break ;
                        }
    
                        // Each sorted entry is "@"-separated and its third field is the control
                        // name used from here on.
                        s_w       = MusicTalent.GetColumn( ss1[i], 2, "@" );
                        // A dash control is replaced by the most recent name containing "=", so
                        // the dash repeats that control; without one the dash keeps its own name.
                        if ( s_w.IndexOf( "SOUND:-" ) >= 0 )
                        {
                            if ( ss != "" )
                            {
                                sCtrlNames = sCtrlNames + ss + MusicTalent.p_sReturn;
                            }
                            else
                            {
                                sCtrlNames = sCtrlNames + s_w + MusicTalent.p_sReturn;
                            }

                        }
                        else
                        {
                            sCtrlNames = sCtrlNames + s_w + MusicTalent.p_sReturn;
                            // Names containing "=" are remembered for following dashes, and any
                            // other non-dash name clears that memory.
                            if ( s_w.IndexOf( "=" ) >= 0 )
                            {
                                ss    = s_w;
                            }
                            else if ( s_w.IndexOf( "SOUND:-" ) < 0 )
                            {
                                ss    = "" ;
                            }
                        }

                    }

                    // 复合音符合成函数!!!   复合时重新计算音符之长度, 逆向扫描取和, 碰到次级音符则逆向一次曲迄, 碰到休止符则逆向一次和迄!;

                    s       = "" ;
                    s1      = "" ;
                    s2      = "" ;
                    s3      = "" ;
                    s6      = "" ;

                    // k accumulates the total length in ticks and j_left holds ticks from dashes
                    // not yet credited to a note; the scan runs from last to first so dashes are
                    // met before the note they extend.
                    k      = 0;
                    j_left = 0;
                    child_form_seqn = MusicTalent.p_cur_child_form_seqn ;
                    nCols             = MusicTalent.CountOfString( sCtrlNames, MusicTalent.p_sReturn ) ;
                    // All strings are built by prepending, so walking backwards still leaves them
                    // in the original left-to-right order.
                    for ( i = nCols - 1 ; i >= 0 ; i -- )    
                    {
                        s_w       = MusicTalent.GetColumn( sCtrlNames, i, MusicTalent.p_sReturn ) ;
                        if ( MusicTalent.GetTypeOfControl( s_w ) != MusicTalent.p_const_type_sound )    
                        {
                            continue ;
                        }

                        // The control is looked up by name in the current child form's panel1; a
                        // name missing there makes the cast fail and the outer catch shows the
                        // error.
                        o  = (UserControl1) MusicTalent.p_child_form_names[child_form_seqn].panel1.Controls[ s_w ];
                        // A dash adds a quarter note, d_j / 4 ticks, to j_left and contributes no
                        // characters to any string.
                        if ( o.MusicSymbol == "-" )
                        {
                            j_left    += d_j / 4;
                            continue;
                        }

                        // A control that already carries a left decoration is a compound note: its
                        // decoration strings are copied before its own symbol, and its division is
                        // taken from DevidedByBak, or from DevidedBy when the backup is 0.
                        if ( o.LeftDecoratedSound_Symbol != "" )  // 碰到<<音符>>;
                        {
                            j   = o.DevidedByBak ;                         // 最好先设置好以便使用;
                            if ( j == 0 ) j = o.DevidedBy ;
                            // Pending dash length is credited to k here, before this note's own
                            // length is added further down.
                            if ( j_left != 0 ) 
                            {
                                k += j_left;
                                j_left = 0;
                            }

                            sChar = o.MusicSymbol;                // 音符;
                            s4 = o.Sound_level;                   // 音级;
                            s5 = o.Half_Up_Down;                  // 升降半音;
                            s7 = o.Sound_Volume.ToString().PadLeft( 3, '0' ) + ",";  // 音量大小;

                            // A symbol containing "=" contributes only its decoration, with its
                            // own symbol, level, half-tone and volume left out.
                            if ( o.MusicSymbol.IndexOf( "=" ) >= 0 )
                            {
                                sChar = "";
                                s4 = "";
                                s5 = "";
                                s7 = "";
                            }

                            s_x     = o.LeftDecoratedSound_Symbol + sChar;   // 音符串置; 

                            // Each string grows to the left, so after the loop s holds the symbols
                            // in playing order; volumes are three digits followed by a comma, for
                            // example 127 becomes "127,".
                            s       = o.LeftDecoratedSound_Symbol + sChar + s;    // 音符串置;
                            s1      = o.LeftDecoratedSound_Level + s4 + s1;       // 音符级置;
                            s2      = o.LeftHalf_Up_Down + s5 + s2;               // 音升降值置;
                            s3      = o.LeftSound_Volume + s7 + s3;               // 音量值置;
                            // For a "DY" decoration the last character gets floor(log2 j) and
                            // every earlier one a leading "0". For example j 4 with s_x "135"
                            // prepends "002", following the note shown in label2 that a 0 sounds
                            // together with the next non-zero note.
                            if ( o.LeftDecoratedType == "DY" )
                            {
                                n   = 0;
                                // Math.Log is given j directly, so non-power-of-two divisions are
                                // truncated by the int cast, for example j 6 gives 2.
                                if ( j != 0 ) n = (int)( Math.Log( j, 2 ) );

                                s_left      = n.ToString();

                                s6       = s_left + s6;

                                for ( m = 0; m < s_x.Length - 1 ; m ++ ) 
                                {
                                    s6  = "0" + s6;    // 短促;
                                }
                            }
                            else if ( o.LeftDecoratedType == "DRM" )
                            {
                                // A "DRM" decoration already stores its division string, and it is
                                // copied unchanged.
                                s6       = o.LeftDecoratedSound_DevidedBy + s6;
                            }
                            else
                            {
                                // Other decorations split the note: a quarter of its length is
                                // shared among the decoration characters and the rest goes to the
                                // main note, each converted to a log2 division. For example, if
                                // def_delta_time_per_beat were 1920, j 4 and three characters give
                                // n 120 then 40 and log2(48) truncated to 5, while temp is 360 and
                                // 1920/360 is 5, giving 2.
                                n   = 0;
                                temp   = 0;
                                if ( j != 0 ) 
                                {
                                    n = ( def_delta_time_per_beat / j ) / 4;
                                    temp = ( def_delta_time_per_beat / j ) - n;
                                    n     = n / o.LeftDecoratedSound_Symbol.Length;
                                    n     = (int)( Math.Log( def_delta_time_per_beat / n, 2 ) );
                                    temp  = (int)( Math.Log( def_delta_time_per_beat / temp, 2 ) );
                                }

                                s_left      = temp.ToString();
                                s6       = s_left + s6;

                                for ( m = 0; m < s_x.Length - 1 ; m ++ ) 
                                {
                                    s6       = n.ToString() + s6;
                                }
                            }

                            // Integer division, so a j that does not divide d_j loses the
                            // remainder in the total.
                            if ( j != 0 ) 
                            {
                                k  = k + d_j / j;    // 累计;
                            }
                            
                            continue;                              // 继续下一个, 看是否是复合符之编部;
                        }

                        // <<单音符>>即非复合音符后面的第一个单音符(指每个复合音符中的首个音符);
                        // 复合音符则不能原样抄写单音符之左修饰音符的字符, 必须替换修饰音符为音符本身的字符!;

                        s       = o.MusicSymbol + s;    // 音符串置;
                        s1      = o.Sound_level + s1;   // 音符级置;
                        s2      = o.Half_Up_Down + s2;  // 音升降值置;
                        s3      = o.Sound_Volume.ToString().PadLeft( 3, '0' ) + "," + s3;  // 音量值置;

                        // A plain note after the decorated ones is the head of the compound note,
                        // and its own symbol is written instead of any decoration.
                        j   = o.DevidedByBak ;
                        if ( j == 0 ) j = o.DevidedBy ;
                        if ( j != 0 ) 
                        {
                            // d_len starts as d_j / j in integer arithmetic, then each dot in
                            // AttachingPoint halves the previous step and adds it. For example one
                            // dot on j 4 gives d_j/4 + d_j/8.
                            d_len     = d_j / j;

                            d_attach  = 0;
                            if ( o.AttachingPoint != 0 )
                            {
                                for ( m = 0; m < o.AttachingPoint; m ++ ) 
                                {
                                    d_len     = d_len / 2;
                                    d_attach += d_len;
                                }

                            }

                            d_len   = d_j / j + d_attach ;

                            k       = k + d_len ;    // 累计;
                            // j is reused to hold the division written into s6, with trailing
                            // dashes lengthening the note. For example j 4 with no dots or dashes
                            // gives log2(4) = 2, and one following dash gives log2(2) = 1.
                            j       = (int)( Math.Log( d_j / ( d_len + j_left ), 2 ) );
                        }

                        // Dash ticks are added to the total after the note, whether or not its
                        // division was 0.
                        if ( j_left != 0 ) 
                        {
                            k       += j_left;
                            j_left  = 0;
                        }

                        // When both divisions were 0 nothing was computed above, and "0" is
                        // prepended.
                        s6          = j.ToString() + s6;    // 短促;
                        continue;                              // 继续下一个, 看是否是复合符之编部;
                    }

                    if ( k != 0 )
                    {
                        // Dividing by a whole note's ticks turns the total into whole-note units,
                        // so a single quarter note gives 0.25.
                        k       = k / def_delta_time_per_beat;
                    }
                    else
                    {
                        // An empty or all-zero selection still gets a quarter-note length.
                        k       = 0.25d;
                    }

                    if ( dataGridView1.Rows[nRow].IsNewRow ) nRow = dataGridView1.Rows.Add();     // Mono: 新行的单元格写不进值;
                    dataGridView1[6,nRow].Value = s;
                    dataGridView1[7,nRow].Value = s1;
                    dataGridView1[8,nRow].Value = s2;
                    dataGridView1[9,nRow].Value = s3;
                    dataGridView1[10,nRow].Value= s6;
                    dataGridView1[11,nRow].Value= k.ToString();

                    // Chord libraries, recognised by p_cur_chord_file_type_name in the upper-cased
                    // path, always store 0.25 whatever was imported.
                    if ( p_wjm.ToUpper().IndexOf( MusicTalent.p_cur_chord_file_type_name ) >= 0 )   
                    {
                        dataGridView1[11,nRow].Value = "0.25";
                    }
          
                    // The preview is rebuilt from the cells just written, so it reflects the
                    // imported strings at once.
                    op_dataGridView1_RowEnter( nRow, nCol );     //必要!!;
                }
                else if ( nCol == 4 ) 
                {
                    // The listen button first rebuilds the preview from this row so the two
                    // control names below are the current ones.
                    dataGridView1_RowEnter(this, e) ; 

                    // Each play entry is "@"-separated: two "01" fields, the control name, "1" and
                    // the vertical position modulus; index 0 is the instrument and index 1 the
                    // sound.
                    ss    = "@";
                    MusicTalent.p_played_song_info = new string[2] ;    // 用以播放;
                    s     = "01" + ss + "01" + ss + userControl2x.Name + ss + "1" + ss + MusicTalent.p_pos_y_mod_by;
                    MusicTalent.p_played_song_info[0] = s;   // 乐队播放;
                    s     = "01" + ss + "01" + ss + userControl1x.Name + ss + "1" + ss + MusicTalent.p_pos_y_mod_by;
                    MusicTalent.p_played_song_info[1] = s;   // 鼓文件播放;

                    child_form_seqn     = MusicTalent.p_cur_child_form_seqn ;

                    try
                    {
                        // The play request is passed only by setting this text on the current
                        // child form; nothing else in this method starts playback.
                        MusicTalent.p_child_form_names[child_form_seqn].textBox1.Text = "CMD_CONVERT_CORD_DRUM_MIDI";
                    }
                    catch ( System.SystemException err )
                    {
                        MessageBox.Show( err.Message );
                    }
                 
                }
            }
            catch ( System.SystemException  err )
            {
                MessageBox.Show( err.Message );
            }

        }

        private void frmDesignChord_Load(object sender, EventArgs e)
        {
            textBox1.Text = p_wjm;
            // Loading reuses the refresh handler with the grid as sender and null arguments, which
            // that handler does not read.
            this.button3_Click( this.dataGridView1, null ) ;
        }

        /// <summary>
        /// Writes every grid row back to p_wjm, then reloads the in-memory chord or drum list if
        /// this file is the one currently in use.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            string s;
            int i;

            int c = dataGridView1.Columns.Count;

            BinaryFormatter f = new BinaryFormatter();
            // FileMode.Create empties the file at once, so if a row fails mid-way only the rows
            // serialized before it remain on disk.
            Stream f1 = new FileStream(p_wjm, FileMode.Create, FileAccess.Write, FileShare.None);
            try
            {
                foreach ( DataGridViewRow r in dataGridView1.Rows )
                {
                    if ( r.IsNewRow ) continue;     // Mono: 新行的单元格总读作 null;
                    System.Windows.Forms.Application.DoEvents() ;

                    ChordOrDrum_SAVE_New  ss = new ChordOrDrum_SAVE_New ();
                    // Empty cells are filled so the ToString calls below do not meet null; the
                    // checkbox gets false, the button columns 3 and 4 are skipped.
                    for ( i = 0; i < c; i ++ ) 
                    {
                        if ( ( i != 3 ) && ( i != 4 ) )
                        {
                            if ( r.Cells[i].Value == null )
                            {
                                if ( i == 5 )
                                {
                                    r.Cells[i].Value = false; 
                                }
                                else
                                {
                                    r.Cells[i].Value = ""; 
                                }

                            }

                        }

                    }

                    // Committing pushes any edit still open in the current cell into its value
                    // before this row is read.
                    dataGridView1.CommitEdit( DataGridViewDataErrorContexts.Commit );  
                    s    = r.Cells[0].Value.ToString();
                    // Rows with an empty code are not written, which is how an entry is dropped
                    // from the library.
                    if ( s != "" ) 
                    {
                        ss.cd_code        = s;
                        ss.cd_desc        = r.Cells[1].Value.ToString();
                        ss.cd_remark      = r.Cells[2].Value.ToString();
                        ss.cd_is_duo_yin_true_false
                                          = r.Cells[5].Value.ToString();
                        ss.cd_symbols     = r.Cells[6].Value.ToString();
                        ss.cd_levels      = r.Cells[7].Value.ToString();
                        ss.cd_half_up_downs
                                          = r.Cells[8].Value.ToString();
            
                        ss.cd_volumes     = r.Cells[9].Value.ToString();
                        ss.cd_divided_bys = r.Cells[10].Value.ToString();
                        ss.cd_total_beats = r.Cells[11].Value.ToString() ;

                        f.Serialize( f1, ss );
                    }
                }
            }
            catch ( System.SystemException err )
            {
                MessageBox.Show( err.Message );
            }

            f1.Close();

            // The flag passed to LoadChordOrDrumLib is true for the chord list and false for the
            // drum list; both reloads run if the same path is set for both.
            if ( MusicTalent.p_cur_chord_file_name == p_wjm )
            {
                MusicTalent.p_cur_chord_ctls = MusicTalent.LoadChordOrDrumLib( MusicTalent.p_cur_chord_file_name, true );
            }

            if ( MusicTalent.p_cur_drum_file_name == p_wjm )
            {
                MusicTalent.p_cur_drum_ctls = MusicTalent.LoadChordOrDrumLib( MusicTalent.p_cur_drum_file_name, false );
            }
        
        }

        /// <summary>
        /// Reads the library in two passes: first counting how many objects deserialize before the
        /// first failure, then rewinding and loading exactly that many into the grid. A missing
        /// file leaves the grid as it is.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if ( !File.Exists( p_wjm ) ) 
            {
                return ;
            }

            string sCode;
            string s;
            string sCaption ;
            int    i;

            BinaryFormatter f = new BinaryFormatter();
            // The binder steers type resolution while objects are read back; saving in
            // button1_Click uses no binder.
            f.Binder = new MusicTalent.ChordOrDrumBinder();
            Stream f1 = new FileStream(p_wjm, FileMode.Open, FileAccess.Read, FileShare.Read);
            object f2;
            ChordOrDrum_SAVE_New  ss;
        
            i   = 0;
            // Any exception, including reaching the end of the stream, ends the count, so the
            // count stops at the first unreadable object.
            for ( ; ; )
            {
                System.Windows.Forms.Application.DoEvents() ;

                try
                {
                    f2 = f.Deserialize(f1);
                    i++;
                }
                catch
                {
                    break;
                }
            }

            dataGridView1.Rows.Clear();
            // A blank row is added if the grid is empty so that Rows[0] exists as the template
            // cloned below.
            if ( dataGridView1.Rows.Count == 0 )
            {
                dataGridView1.Rows.Add();
            }

            // Rewinding is needed because the counting pass left the stream at its end.
            f1.Seek( 0, System.IO.SeekOrigin.Begin ) ; 
            for ( int j = 0; j < i ; j ++ )
            {
                System.Windows.Forms.Application.DoEvents() ;

                try
                {
                    f2 = f.Deserialize(f1);
                    ss = (ChordOrDrum_SAVE_New) f2;

                    sCode = ss.cd_code;
                    if ( sCode != "" )
                    {
                        // Cloning row 0 gives a row with the same cell types; the checkbox cell is
                        // set from the stored text, which is true only for "TRUE" in any case.
                        DataGridViewRow   r = (DataGridViewRow) dataGridView1.Rows[0].Clone();
                        r.Cells[0].Value    = ss.cd_code;
                        r.Cells[1].Value    = ss.cd_desc ;
                        r.Cells[2].Value    = ss.cd_remark;
                        r.Cells[5].Value    = ss.cd_is_duo_yin_true_false.ToUpper() == "TRUE" ;             
                        r.Cells[6].Value    = ss.cd_symbols;
                        r.Cells[7].Value    = ss.cd_levels;
                        r.Cells[8].Value    = ss.cd_half_up_downs;            
                        r.Cells[9].Value    = ss.cd_volumes;
                        r.Cells[10].Value   = ss.cd_divided_bys;
                        r.Cells[11].Value   = ss.cd_total_beats;
                        dataGridView1.Rows.Add( r );

                        dataGridView1.CommitEdit( DataGridViewDataErrorContexts.Commit );
                    }
                }
                catch  ( System.SystemException err )
                {
                    MessageBox.Show( err.Message );
                    // After a bad object the user chooses whether to keep reading; answering no
                    // stops loading, while the rows already added stay.
                    s  = "有些内容打开时有问题,是否继续?" ;
                    sCaption = "请确认!";
                    if ( MessageBox.Show( s, sCaption, MessageBoxButtons.YesNo ) 
                        != DialogResult.Yes )
                    {
                        break;
                    }
                }
            }

            f1.Close();
        }

        private void dataGridView1_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Grid event entry point; it is also called directly by the listen branch of
        /// dataGridView1_CellClick.
        /// </summary>
        private void dataGridView1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            int nRow = e.RowIndex; 
            int nCol = e.ColumnIndex;
            if ( dataGridView1.Rows[nRow].IsNewRow ) return;     // Mono: 句柄创建时就进入新行(尚无数据);
            op_dataGridView1_RowEnter(nRow, nCol);     //必要!!
        }

        /// <summary>
        /// Rebuilds panel1's preview for row r: old sound controls are disposed and a new one is
        /// made from the row's cells, while the instrument control is created only if none exists
        /// yet. Parameter c is not used.
        /// </summary>
        private void op_dataGridView1_RowEnter(int r, int c)
        {  
            bool bHave = false;
            int nSystem = 1, i;
            string s1;
            int nLeft = 0;
			int nTop = MusicTalent.p_pos_y_mod_by ;
            try
            {
                bHave = false;
                // Enumerating a copy lets controls be removed from panel1.Controls inside the
                // loop.
                foreach ( Control w in new System.Collections.ArrayList( this.panel1.Controls ) )
                {
                    if ( MusicTalent.GetTypeOfControl( w.Name ) == MusicTalent.p_const_type_sound ) 
                    {
                        this.panel1.Controls.Remove( w );
                        w.Dispose();
                    }
                    else if ( MusicTalent.GetTypeOfControl( w.Name ) == MusicTalent.p_const_type_instrument ) 
                    {
                        bHave = true;
                    }
                }

                if ( !bHave )
                {
                    userControl2x = new UserControl2();
                    this.panel1.Controls.Add( userControl2x );

                    s1 = System.Convert.ToString(nSystem);
                    s1 = s1.PadLeft(2, '0');

                    // The name is prefixed with "INSTRUMENT:" and made unique with a timestamp;
                    // the later lookups by this name depend on it.
                    userControl2x.Name = "INSTRUMENT:" + userControl2x.InstrumentName + "_" + MusicTalent.GetYYMMDD_HHMMSSMS() ;

                    // The Tag holds comma-separated fields: "01", left and top padded to
                    // p_xy_fixed_len, the width in three digits, and 0.
                    userControl2x.Tag = s1 + "," + MusicTalent.GetFixedNumeric( nLeft, MusicTalent.p_xy_fixed_len ) + ","
                        + MusicTalent.GetFixedNumeric( nTop, MusicTalent.p_xy_fixed_len ) + ","
                        + MusicTalent.GetFixedNumeric( userControl2x.Width, 3 ) + ",0";

                    userControl2x.InstrumentNo = MusicTalent.p_def_instrument ;
                    userControl2x.TabIndex = 5;

                    userControl2x.BigBaseTone  = MusicTalent.p_def_big_tone_base;
				    // A default tone written as "x=y" keeps only the part after "=".
				    if ( MusicTalent.p_def_tone_base.IndexOf( "=" ) >= 0 ) 
				    {
                        userControl2x.BaseTone        = MusicTalent.GetColumn( MusicTalent.p_def_tone_base, 1, "=" );
				    }
				    else
				    {
                        userControl2x.BaseTone        = MusicTalent.p_def_tone_base;
				    }

                    userControl2x.BeatsPerMinute  = 60;
                    userControl2x.BeatStruct      = MusicTalent.p_def_beat_struct;
                    userControl2x.Left       = this.userControl21.Left;   
                    userControl2x.Top        = this.userControl21.Top;

                    // The handlers are attached through a lookup by the name set above, which
                    // finds the control just added.
                    panel1.Controls[userControl2x.Name].MouseUp += new System.Windows.Forms.MouseEventHandler( userControl21_MouseUp );
                    panel1.Controls[userControl2x.Name].KeyUp   += new System.Windows.Forms.KeyEventHandler( userControl21_KeyUp );

                    this.panel1.Controls.Add( userControl2x );
                }

                // A new sound control is made on each call, so userControl1x never points at a
                // disposed control from an earlier row.
                userControl1x     = new UserControl1();
                s1 = System.Convert.ToString(nSystem);
                s1 = s1.PadLeft(2, '0');
                userControl1x.Name= "SOUND:" + userControl1x.MusicSymbol + "_" + MusicTalent.GetYYMMDD_HHMMSSMS() ;
                this.panel1.Controls.Add( userControl1x );

                userControl1x.AttachingPoint       = 0;
                userControl1x.Half_Up_Down         = "0";
                userControl1x.DevidedBy   = 4;
                userControl1x.DisplayBox  = 1;
                userControl1x.Left        = this.userControl11.Left;
                userControl1x.Top         = this.userControl11.Top;

                // 修正为整数(1/1 = 1), 再转换为定位点;
                i   = 1;
                // With DevidedBy 4 this gives 4 / 4 = 1, the last field of the Tag; the Tag is not
                // changed when DevidedBy is reset below.
                i   = i * 4 / userControl1x.DevidedBy;

                userControl1x.Tag = s1 + "," + MusicTalent.GetFixedNumeric( nLeft, MusicTalent.p_xy_fixed_len ) + ","
                    + MusicTalent.GetFixedNumeric( nTop, MusicTalent.p_xy_fixed_len ) + ","
                    + MusicTalent.GetFixedNumeric( userControl1x.Width, 3 ) + ","
                    + i.ToString() ; 
                
                userControl1x.MusicSymbol    = "0";
                userControl1x.Sound_level    = "0" ;

                // The whole row is loaded as the left decoration of a rest symbol "0", which is
                // the layout the import scan treats as a compound note.
                userControl1x.LeftDecoratedSound_Symbol  = System.Convert.ToString( this.dataGridView1.Rows[r].Cells[6].Value ) ;
                userControl1x.LeftDecoratedSound_Level   = System.Convert.ToString( this.dataGridView1.Rows[r].Cells[7].Value ) ;
                userControl1x.LeftHalf_Up_Down           = System.Convert.ToString( this.dataGridView1.Rows[r].Cells[8].Value ) ;
                userControl1x.LeftSound_Volume           = System.Convert.ToString( this.dataGridView1.Rows[r].Cells[9].Value ) ;

                userControl1x.LeftDecoratedSound_DevidedBy = System.Convert.ToString( this.dataGridView1.Rows[r].Cells[10].Value ) ;

                // The stored total becomes a division: 0.25 gives 4, 0.5 gives 2, and 0.75
                // truncates to 1. A zero or unparsable total keeps 4.
                decimal dc = MusicTalent.MyConvertToDecimal( System.Convert.ToString( this.dataGridView1.Rows[r].Cells[11].Value ) );
                if ( dc != 0 ) 
                {
                    userControl1x.DevidedBy   = (int)( 1 / dc );
                }

                // A checked "same time" box makes the decoration "DY", otherwise "DRM", so the
                // preview never uses the third decoration branch of the import scan.
                if ( System.Convert.ToString( this.dataGridView1.Rows[r].Cells[5].Value ).ToUpper() == "TRUE" ) 
                {
                    userControl1x.LeftDecoratedType = "DY";
                }
                else
                {
                    userControl1x.LeftDecoratedType = "DRM";
                }

            }
            catch ( System.SystemException  err )
            {
                MessageBox.Show( err.Message );
            }

        }

        /// <summary>
        /// F8 without Shift on the instrument control opens the property window for whichever
        /// control raised the key.
        /// </summary>
        private void userControl21_KeyUp(object sender, KeyEventArgs e)
        {
            if ( !e.Shift && e.KeyValue == (int)Keys.F8 ) 
            {
                try
                {
                    this.ResolvePropertyGrid( !p_property_frm1.Visible );
                    p_property_frm1.propertyGrid1.SelectedObject = sender;
                    p_property_frm1.Show( this.Parent ) ;
                }
                catch ( System.SystemException err )
                {
                    MessageBox.Show( err.Message );
                }
            }
        }

        /// <summary>
        /// Prepares the shared property window. A new one is created whenever the current one is
        /// not visible, because a closed modeless form cannot be shown again.
        /// </summary>
        private void ResolvePropertyGrid( bool is_need_new )
        {
            if ( is_need_new )
            {
                p_property_frm1 = new frmPropertyWin1() ;
            }

            p_property_frm1.Width  = MusicTalent.p_def_property_win_width ;
            p_property_frm1.Height = MusicTalent.p_def_property_win_height ;

            // Only properties in the category "(自定义)" are listed in the grid.
            CategoryAttribute  c = new CategoryAttribute( "(自定义)" ) ;
            AttributeCollection ac = new AttributeCollection( new Attribute[] { c } );
            p_property_frm1.propertyGrid1.BrowsableAttributes = ac;
        }

        private void userControl21_MouseUp(object sender, MouseEventArgs e)
        {
            if ( e.Button == MouseButtons.Right ) 
            {
                // The menu opens 10 pixels into the current instrument control, even if the click
                // came from another control sharing this handler.
                this.contextMenuStrip1.Show( this.userControl2x, 10, 10 );
            }
        }

        private void 属性ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.ResolvePropertyGrid( !p_property_frm1.Visible );

                // The instrument control is found by its current name in panel1; if it is missing,
                // the exception is caught and its message is shown.
                p_property_frm1.propertyGrid1.SelectedObject = panel1.Controls[userControl2x.Name];
                p_property_frm1.Show( this.Parent ) ;
            }
            catch ( System.SystemException err )
            {
                MessageBox.Show( err.Message );
            }
        }

    }
}
