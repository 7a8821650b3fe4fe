//乐谱打印模板
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using MyControls;

namespace MusicTalent
{
    public partial class frmMusicTemplate : Form
    {
        /// <summary>
        /// Width in pixels of the grab zone along each edge of a control on panel1, used by
        /// MousePointPosition. On a 100-pixel-wide control, a pointer X below 5 or above 95 picks
        /// the left or right edge instead of a drag.
        /// </summary>
        private const int Band = 5; //比西边控件小5个象素就认为合理
        /// <summary>
        /// Floor applied after every resize step in MyMouseMove, so shrinking past it leaves the
        /// control 10 pixels wide; MinHeight does the same for height.
        /// </summary>
        private const int MinWidth = 10; //控件最小宽度
        private const int MinHeight = 10; //控件最小高度


        public int p2_old_flag1 = 0;
        public int p2_old_flag2 = 0;
        public int p2_old_flag3 = 0;
        public int p2_old_flag4 = 0;
        public int p2_old_flag5 = 0;

        public int p2_tt_dlt_x = 0;
        public int p2_m_x1 = 0;
        public int p2_m_x2 = 0;
        public int p2_m_y1 = 0;
        public int p2_m_y2 = 0;
        public bool p2_is_clicked_near_left = false;
        public bool p2_is_moved_with_ctrl_key_down = false;

        public int p2_old_x21 = 0;
        public int p2_old_x22 = 0;


        /// <summary>
        /// Zone picked by MyMouseMove while no left button is held. Once the left button is down it
        /// is no longer recomputed, so the zone from the last hover before the press governs the
        /// whole gesture. MyMouseLeave resets it to MouseSizeNone.
        /// </summary>
        private EnumMousePointPosition m_MousePointPosition;//定义枚举变量
        /// <summary>
        /// Press point in the control's own client coordinates, written only by MyMouseDown. It
        /// serves the drag and the left and top edges. Those cases move the control with the
        /// pointer, so the pointer keeps the same offset inside the control and the delta from this
        /// fixed point is the step to apply.
        /// </summary>
        private Point p;//客户区坐标点
        /// <summary>
        /// Running copy of the press point for the right and bottom edges, where the control's
        /// origin stays put. Each such step applies the change since the last event and then stores
        /// the new position. Example: press at X=95 on a 100-wide control; moving to 98 gives width
        /// 103 and p1.X=98, then moving to 100 gives 105.
        /// </summary>
        private Point p1;//客户区坐标点
        private int p2_track_no_last_top = 0;
        private int p2_track_no_last_mouse_Y = 0;
        private bool p2_is_track_no_mousedown = false;

        private double p2_HResolution;
        private double p2_VResolution;
        private float p2_f_h_points_per_inch;
        private float p2_f_v_points_per_inch;

        //打印放大倍度
        private float p2_enlarge_rate; //乐谱倍大


        //打印区域
        public int m_left = 0;
        /// <summary>
        /// Together with m_left these are recomputed on every printed page from the page setup
        /// margins in millimetres. In the page drawing only m_top is read, to lift content when
        /// pages are exported as images.
        /// </summary>
        public int m_right = 0;
        public int m_top = 0;
        public int m_bottom = 0;

        public int p_textbox1_left; //旁边试听符号临时控件的Left,用于设置放大时
        public int p_label1_left;

        public static Point p_startPoint = new Point(0, 0);

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private UserControl1 userControl1x;
        private UserControl2 userControl2x;
        private UserControl3 userControl3x;
        private UserControl4 userControl4x;
        private UserControl5 userControl5x;
        private UserControl6 userControl6x;
        private UserControl2 userControl21;
        public System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Its Tag is read by the page renderer as "totalWidth,totalHeight" of the score, and those
        /// two numbers set how many pages the grid needs.
        /// </summary>
        public System.Windows.Forms.Label label99;
        private System.Windows.Forms.Timer timer1;
        private UserControl3 userControl31;
        private UserControl4 userControl41;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 删除左连接ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除右连接ToolStripMenuItem;
        private UserControl1 userControl11;
        /// <summary>
        /// Its margins and Landscape setting are read afresh for every page that is rendered.
        /// </summary>
        public System.Windows.Forms.PageSetupDialog pageSetupDialog1;
        private UserControl5 userControl51;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.ToolStripMenuItem x删除左右连接ToolStripMenuItem;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        public System.Windows.Forms.Button button1;
        public System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem 剪切ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 复制ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 粘贴ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 后推ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 前移ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem c复制ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem c复制ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem p属性ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem p属性ToolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip4;
        private System.Windows.Forms.ToolStripMenuItem v粘贴ToolStripMenuItem;
        private System.Windows.Forms.TextBox textBox18;
        private System.Windows.Forms.ToolStripMenuItem 粘贴为左装饰音ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 粘贴为右装饰音ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除左装饰音ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除右装饰音ToolStripMenuItem;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.DataGridView dataGridView2;
        private UserControl6 userControl61;
        private System.Windows.Forms.ToolStripMenuItem 粘贴图像ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.ColorDialog colorDialog1;
        /// <summary>
        /// When its printer settings say PrintToFile, the renderer shifts every control down by
        /// half of MusicTalent.p_title_height.
        /// </summary>
        public System.Windows.Forms.PrintDialog printDialog1;
        public System.Drawing.Printing.PrintDocument printDocument1;
        /// <summary>
        /// Shown by ShowPromptLine in place of the prompt line, and only while panel1 is scrolled
        /// to the top.
        /// </summary>
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.ToolStripMenuItem 接到到下轨开头ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 接到上轨ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.Label label94;
        private System.Windows.Forms.Label label91;
        private System.Windows.Forms.Label label92;
        private System.Windows.Forms.Label label93;
        private System.Windows.Forms.Label label95;
        private System.Windows.Forms.ToolStripMenuItem 从OCR文本串粘贴ToolStripMenuItem;
        public System.Windows.Forms.TextBox textBox2;
        /// <summary>
        /// The vertical red prompt line that ShowPromptLine sizes, positions and shows or hides.
        /// </summary>
        private UserControl3 userControl34;
        private UserControl7 userControl71;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.RichTextBox richTextBox18;
        private System.Windows.Forms.ToolStripMenuItem 文本编辑ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 设置乐器信息ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripLabel toolStripLabel5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripLabel toolStripLabel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Label label_track_no;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip6;
        private System.Windows.Forms.ToolStripMenuItem 输入轨道备注ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem16;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem17;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem18;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem19;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem20;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem21;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem 设置删除合奏分组ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 设置删除合奏分组ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 设置删除合奏分组内小组ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 设置删除合奏分组内小组ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 接到某音轨开头转移ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 接到某音轨开头转移ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 显示或隐藏主音符ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem22;
        private System.Windows.Forms.ToolStripMenuItem 输入本轨歌词行数ToolStripMenuItem;

        /// <summary>
        /// Stores the same press point in p and p1. From then on p stays fixed for the whole press,
        /// while the right- and bottom-edge cases of MyMouseMove advance p1 step by step.
        /// </summary>
        private void MyMouseDown(object sender, MouseEventArgs e)
        {
            p.X = e.X;
            p.Y = e.Y;

            p1.X = e.X;
            p1.Y = e.Y;
        }

        /// <summary>
        /// Clearing the zone means a later left-button move matches no case in MyMouseMove, so the
        /// control stays put until a hover reclassifies the pointer. The cursor set here and in
        /// MyMouseMove is the form's own Cursor property.
        /// </summary>
        void MyMouseLeave(object sender, EventArgs e)
        {
            m_MousePointPosition = EnumMousePointPosition.MouseSizeNone;
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// 获取鼠标所在位置
        /// </summary>
        /// <param name="size">控件大小</param>
        /// <param name="e">鼠标事件</param>
        /// <returns>鼠标枚举值</returns>
        private EnumMousePointPosition MousePointPosition(Size size, MouseEventArgs e)
        {
            if (e.X >= -Band | e.X <= size.Width | e.Y >= -Band | e.Y <= size.Height)
            {
                if (e.X < Band)
                {
                    if (e.Y < Band)
                    {
                        return EnumMousePointPosition.MouseSizeTopLeft;
                    }
                    if (e.Y > -Band + size.Height)
                    {
                        return EnumMousePointPosition.MouseSizeBottomLeft;
                    }
                    return EnumMousePointPosition.MouseSizeLeft;
                }

                if (e.X > -Band + size.Width)
                {
                    if (e.Y < Band)
                    {
                        return EnumMousePointPosition.MouseSizeTopRight;
                    }
                    if (e.Y > -Band + size.Height)
                    {
                        return EnumMousePointPosition.MouseSizeBottomRight;
                    }
                    return EnumMousePointPosition.MouseSizeRight;
                }

                if (e.Y < Band)
                {
                    return EnumMousePointPosition.MouseSizeTop;
                }
                if (e.Y > -Band + size.Height)
                {
                    return EnumMousePointPosition.MouseSizeBottom;
                }

                return EnumMousePointPosition.MouseDrag;
            }

            return EnumMousePointPosition.MouseSizeNone;
        }

        //鼠标移动
        private void MyMouseMove(object sender, MouseEventArgs e)
        {
            Control con = sender as Control;

            if (e.Button == MouseButtons.Left)
            {
                switch (m_MousePointPosition)
                {
                    // The control moves by the offset from the fixed press point. Because the
                    // control follows the pointer, that offset equals the pointer's movement since
                    // the previous event.
                    case EnumMousePointPosition.MouseDrag:
                        con.Left = con.Left + (e.X - p.X);
                        con.Top = con.Top + (e.Y - p.Y);
                        break;
                    // The bottom edge is sized from p1, and p1 is then advanced. Using p here
                    // would add the whole distance from the press again on every event.
                    case EnumMousePointPosition.MouseSizeBottom:
                        con.Height = con.Height + e.Y - p1.Y;

                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeBottomRight:
                        con.Width = con.Width + e.X - p1.X;
                        con.Height = con.Height + e.Y - p1.Y;

                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    case EnumMousePointPosition.MouseSizeRight:
                        con.Width = con.Width + e.X - p1.X;

                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    // Top and Height change by the same amount, so the bottom edge stays where it
                    // was. Example: Top 100 and Height 40 with the pointer 6 pixels above the
                    // press point gives Top 94 and Height 46.
                    case EnumMousePointPosition.MouseSizeTop:
                        con.Top = con.Top + (e.Y - p.Y);
                        con.Height = con.Height - (e.Y - p.Y);
                        break;
                    // Mirrors the top edge horizontally: the right edge stays put while the left
                    // edge follows the pointer.
                    case EnumMousePointPosition.MouseSizeLeft:
                        con.Left = con.Left + (e.X - p.X);
                        con.Width = con.Width - (e.X - p.X);
                        break;
                    // Mixes both schemes. The left edge uses the fixed p because the control moves
                    // horizontally, and the bottom uses p1 because the control does not move
                    // vertically.
                    case EnumMousePointPosition.MouseSizeBottomLeft:
                        con.Left = con.Left + (e.X - p.X);
                        con.Width = con.Width - (e.X - p.X);
                        con.Height = con.Height + (e.Y - p1.Y);
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    // The reverse mix: the top edge uses the fixed p and the right edge uses the
                    // running p1.
                    case EnumMousePointPosition.MouseSizeTopRight:
                        con.Top = con.Top + (e.Y - p.Y);
                        con.Width = con.Width + (e.X - p1.X);
                        con.Height = con.Height - (e.Y - p.Y);
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    // Both edges move with the pointer, so only the fixed p is needed and p1 is
                    // left unchanged.
                    case EnumMousePointPosition.MouseSizeTopLeft:
                        con.Left = con.Left + (e.X - p.X);
                        con.Top = con.Top + (e.Y - p.Y);
                        con.Width = con.Width - (e.X - p.X);
                        con.Height = con.Height - (e.Y - p.Y);
                        break;
                }

                // The clamp runs after every case and touches only Width and Height, never Left or
                // Top.
                if (con.Width < MinWidth)
                {
                    con.Width = MinWidth;
                }
                if (con.Height < MinHeight)
                {
                    con.Height = MinHeight;
                }
            }

            else
            {
                // With no button held the zone is recomputed on every move, which lets the cursor
                // change as the pointer crosses a grab zone.
                m_MousePointPosition = MousePointPosition(con.Size, e);
                switch (m_MousePointPosition)
                {
                    case EnumMousePointPosition.MouseSizeNone:
                        Cursor = Cursors.Arrow;
                        break;
                    case EnumMousePointPosition.MouseDrag:
                        Cursor = Cursors.SizeAll;
                        break;
                    case EnumMousePointPosition.MouseSizeBottom:
                    case EnumMousePointPosition.MouseSizeTop:
                        Cursor = Cursors.SizeNS;
                        break;
                    case EnumMousePointPosition.MouseSizeLeft:
                    case EnumMousePointPosition.MouseSizeRight:
                        Cursor = Cursors.SizeWE;
                        break;
                    // The diagonals pair up: bottom-left and top-right use SizeNESW, while
                    // top-left and bottom-right use SizeNWSE.
                    case EnumMousePointPosition.MouseSizeBottomLeft:
                        Cursor = Cursors.SizeNESW;
                        break;
                    case EnumMousePointPosition.MouseSizeBottomRight:
                    case EnumMousePointPosition.MouseSizeTopLeft:
                        Cursor = Cursors.SizeNWSE;
                        break;
                    case EnumMousePointPosition.MouseSizeTopRight:
                        Cursor = Cursors.SizeNESW;
                        break;
                }
            }
        }

        /// <summary>
        /// Hooks only the controls that are in panel1 at the moment of the call, so controls added
        /// later get no handlers. Each call adds another subscription, so calling it twice would
        /// run each handler twice per event and double every move.
        /// </summary>
        private void initProperty() //向 panel1上面的所有控件 添加鼠标按下、移动事件
        {
            for (int i = 0; i < panel1.Controls.Count; i++)
            {
                panel1.Controls[i].MouseDown += new MouseEventHandler(MyMouseDown);
                panel1.Controls[i].MouseLeave += new EventHandler(MyMouseLeave);
                panel1.Controls[i].MouseMove += new MouseEventHandler(MyMouseMove);
            }
        }

        private frmPropertyWin1 p_property_frm1 = new frmPropertyWin1();

        private System.Drawing.Drawing2D.GraphicsPath mousePath = new System.Drawing.Drawing2D.GraphicsPath();

        public frmMusicTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Print and preview path: renders straight onto the printer's Graphics with no image
        /// export.
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            op_printDocument1_PrintPage(sender, e, false, "");
        }

        /// <summary>
        /// Static page counter, so every instance of the form shares it. The renderer raises it at
        /// the start of each page and sets it back to 0, together with p_x0 and p_y0, after the
        /// last page.
        /// </summary>
        public static int p_nPage_No = 0;

        public static int p_x0 = 0;
        public static int p_y0 = 0;

        //打印预览和 PRINT都用到 
        private void op_printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e, bool bIsToWord, string sDocFileNameLike)
        {
            string s9;
            int pai = 0;
            bool is_ok = false;
            int track_no_index;
            int itype;

            string s8;

            System.Drawing.SolidBrush blackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);

            System.Drawing.Pen SectionBoundaryLine = new System.Drawing.Pen(blackBrush);
            SectionBoundaryLine.Width = 1.0f;

            float keyY = 0.0f;
            float NewY = 0.0f;


            // From here on, all coordinates drawn on the print Graphics are millimetres.
            e.Graphics.PageUnit = System.Drawing.GraphicsUnit.Millimeter;

            // Page margins are in hundredths of an inch, so multiplying by 25.4/100 gives
            // millimetres, truncated. For example, a margin of 100 becomes 25.
            m_left = (int)(pageSetupDialog1.PageSettings.Margins.Left * 25.4 / 100);
            m_top = (int)(pageSetupDialog1.PageSettings.Margins.Top * 25.4 / 100);
            m_right = (int)(pageSetupDialog1.PageSettings.Margins.Right * 25.4 / 100);
            m_bottom = (int)(pageSetupDialog1.PageSettings.Margins.Bottom * 25.4 / 100);

            int i = 0;
            int j;
            int k = 0;
            int page_width;
            int page_height;
            int nHor;
            int nVer;
            int nHor1;
            int nVer1;
            // Each comma-separated entry is tested further down as a substring of the upper-cased
            // control name.
            string sExcludedNames = "TEXTBOX2,USERCONTROL,LABEL99,LABEL91,LABEL92,LABEL93,LABEL94,LABEL95,PAGE_BREAK_,PANEL,";
            //设置 USERCONTROL ,LABEL99,LABEL91 .. ,LABEL95  都不输出到窗口！！！！！！！！如果直接不显示则取图象时不出现！！！！！！
            int iControlCount = MusicTalent.CountOfString(sExcludedNames, ",");
            string a1, a3;

            // Raised before use so the first page is number 1; the grid search below works with
            // p_nPage_No - 1.
            p_nPage_No++;

            page_width = MusicTalent.MyGetRealPaperWidth();
            page_height = MusicTalent.MyGetRealPaperHeight();
            // In landscape the paper's width and height trade places before the grid is computed.
            if (pageSetupDialog1.PageSettings.Landscape)
            {
                nHor1 = page_height;
                page_height = page_width;
                page_width = nHor1;
            }
            //取下面总 长度和宽度         

            a3 = this.label99.Tag.ToString();

            int nRealTotalWidth;
            int nRealTotalHeight;

            // Column 0 of label99.Tag is the score width and column 1 its height. Both are scaled
            // by p2_enlarge_rate before being split into pages.
            nRealTotalWidth = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(a3, 0, ","));
            nRealTotalHeight = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(a3, 1, ","));

            nRealTotalWidth = (int)(nRealTotalWidth * p2_enlarge_rate);
            nRealTotalHeight = (int)(nRealTotalHeight * p2_enlarge_rate);

            // Rounds up. Example: width 450 on pages 200 wide gives 449/200+1 = 3 columns. nVer
            // does the same in floating point and truncates, so height 400 on pages 200 high gives
            // 1.995+1, cast to 2 rows.
            nHor = (nRealTotalWidth - 1) / (page_width - pai) + 1;
            nVer = (int)((nRealTotalHeight - 1) / (page_height - pai - keyY - NewY) + 1);

            // By default nHor1 is the row count and nVer1 the column count, and the search below
            // makes j = index mod nHor1 and k = index / nHor1. With 2 rows and 3 columns, pages 1,
            // 2 and 3 land on row 0 col 0, row 1 col 0 and row 0 col 1, filling each column first.
            // With the flag set the two counts trade places.
            nHor1 = nVer;
            nVer1 = nHor;

            if (MusicTalent.p_is_print_order_down_first == true)
            {
                nHor1 = nHor;
                nVer1 = nVer;
            }
            is_ok = false;

            int ret;
            for (j = 0; j < nHor1; j++)
            {
                for (k = 0; k < nVer1; k++)
                {
                    if ((k * nHor1 + j) == (p_nPage_No - 1))
                    {
                        is_ok = true;
                        break;
                    }
                }
                if (is_ok)
                {
                    break;
                }
            }

            int tmpWidth = 0;
            int tmpHeight = 0;

            tmpWidth = page_width - pai;
            tmpHeight = page_height - pai;

            // The window of the scaled score that this page covers: column k horizontally and row
            // j vertically. Only its Left and Right are tested below.
            Rectangle rect_print_area_minus = new Rectangle(k * tmpWidth, (int)(j * tmpHeight - keyY), tmpWidth, tmpHeight);

            int maxYPosI = -1;
            string st1;
            int m1;
            // trackTo[m] is the last track number on row m, taken from column 1 of
            // MusicTalent.tracks_info_in_page. A control belongs to row j when its track number is
            // above trackTo[j-1] and at most trackTo[j], or above -1 for row 0. Example: with
            // trackTo {3,7}, track 5 prints on row 1.
            int[] trackTo = new int[nHor1];

            for (m1 = 0; m1 < nHor1; m1++)//本页的最下边界
            {
                trackTo[m1] = MusicTalent.tracks_info_in_page[m1, 1];
            }



            // Used only for image export. In the print path its Graphics is disposed at once and
            // e.Graphics is drawn on instead, which is why mfg is disposed only in the export
            // branch at the end.
            Bitmap mfBitMap = new Bitmap(MusicTalent.MyGetRealPaperWidth(), MusicTalent.MyGetRealPaperHeight());//没有 DPI代表 100%

            Graphics mfg = Graphics.FromImage(mfBitMap);

            if (bIsToWord == false)
            {
                mfg.Dispose();
                mfg = e.Graphics;
            }

            mfg.Clear(System.Drawing.Color.White);

            mfg.PageUnit = System.Drawing.GraphicsUnit.Millimeter;


            // Five passes over the same controls, one layer each: 0 for names containing
            // FIVE_LINES, 1 for remark and instrument controls, 2 for sound controls, 3 for
            // section controls and 4 for everything else. Later passes paint over earlier ones, so
            // the staff lines end up beneath everything else.
            for (i = 0; i < 5; i++)
            {
                int iControlType;
                float page_left;
                float tmpTop1;
                Bitmap bitmap1;
                Color printBackColor;
                Color savedBackColor;

                System.Drawing.RectangleF panelRectangleF;

                foreach (System.Windows.Forms.Control con in panel1.Controls)
                {
                    a1 = con.Name.ToUpper();

                    bool is_ok_mod;
                    is_ok_mod = true;

                    ret = a1.IndexOf("FIVE_LINES");
                    iControlType = MusicTalent.GetTypeOfControl(a1);

                    if (ret >= 0)
                    {
                        ret = 0;
                    }
                    else if (iControlType == MusicTalent.p_const_type_remark || iControlType == MusicTalent.p_const_type_instrument)
                    {
                        ret = 1;
                    }
                    else if (iControlType == MusicTalent.p_const_type_sound)
                    {
                        ret = 2;
                    }
                    else if (iControlType == MusicTalent.p_const_type_section)
                    {
                        ret = 3;
                    }
                    else
                    {
                        ret = 4;
                    }

                    if (i != ret)
                    {
                        is_ok_mod = false;
                    }

                    if (is_ok_mod)
                    {
                        // Some controls are left out by their content: sections whose SectionName
                        // contains "DECOR=A50", instruments whose BigBaseTone contains all of H1,
                        // H2, H3 and H4, and sounds whose Top_Sound_Remark1 contains "A50". The
                        // lookup panel1.Controls[a1] uses the upper-cased name, and WinForms key
                        // lookup ignores case, so it still finds the control.
                        if (MusicTalent.GetTypeOfControl(a1) == MusicTalent.p_const_type_section)
                        {
                            userControl3x = (UserControl3)panel1.Controls[a1];

                            if (userControl3x.SectionName.IndexOf("DECOR=A50") >= 0)
                            {
                                is_ok_mod = false;
                            }
                        }
                        else if (MusicTalent.GetTypeOfControl(a1) == MusicTalent.p_const_type_instrument)
                        {
                            userControl2x = (UserControl2)panel1.Controls[a1];
                            s9 = userControl2x.BigBaseTone;
                            if (s9.IndexOf("H1") >= 0 && s9.IndexOf("H2") >= 0 && s9.IndexOf("H3") >= 0 && s9.IndexOf("H4") >= 0)
                            {
                                is_ok_mod = false;
                            }
                        }
                        else if (MusicTalent.GetTypeOfControl(a1) == MusicTalent.p_const_type_sound)
                        {
                            userControl1x = (UserControl1)panel1.Controls[a1];
                            s9 = userControl1x.Top_Sound_Remark1;
                            if (s9.IndexOf("A50") >= 0)
                            {
                                is_ok_mod = false;
                            }
                        }
                    }

                    // Names containing any entry of sExcludedNames are never printed. The match is on a
                    // substring, so for example any name containing "PANEL" or "USERCONTROL" is
                    // excluded.
                    if (is_ok_mod)
                    {
                        for (m1 = 0; m1 < iControlCount; m1++)
                        {
                            s8 = MusicTalent.GetColumn(sExcludedNames, m1, ",");
                            if (a1.IndexOf(s8) >= 0)
                            {
                                is_ok_mod = false;
                                break;
                            }
                        }
                    }

                    // Hidden controls are never drawn.
                    if (con.Visible == false)
                    {
                        is_ok_mod = false;
                    }

                    // Controls with zero width or height are skipped, which also keeps new
                    // Bitmap(con.Width, con.Height) below from receiving a zero size.
                    if (is_ok_mod == true && con.Width != 0 && con.Height != 0)
                    {
                        float tmp_sound_symbol_top;
                        tmp_sound_symbol_top = 0;
                        itype = MusicTalent.GetTypeOfControl(a1);

                        // With enlargement, a sound control has its Sound_symbol_top added to its
                        // top here. The same offset is taken off again after scaling, before
                        // drawing.
                        if (itype == MusicTalent.p_const_type_sound && p2_enlarge_rate != 1.0f)
                        {
                            userControl1x = (UserControl1)panel1.Controls[a1];
                            tmp_sound_symbol_top = userControl1x.Sound_symbol_top;
                        }


                        // Adding the scroll values turns the control's on-screen position into its
                        // position within the whole scrolled content.
                        page_left = con.Left + panel1.HorizontalScroll.Value;
                        tmpTop1 = con.Top + tmp_sound_symbol_top + panel1.VerticalScroll.Value;

                        if (printDialog1.PrinterSettings.DefaultPageSettings.PrinterSettings.PrintToFile == true)
                        {
                            tmpTop1 = tmpTop1 + MusicTalent.p_title_height / 2; //乐谱名最大高度
                        }

                        // The template margins are removed, then half the control height and
                        // p_print_margin_top are added. The half height is taken off again once
                        // the control is known to be on this page.
                        page_left = page_left - MusicTalent.p_margin_left;
                        tmpTop1 = tmpTop1 - MusicTalent.p_margin_top;

                        tmpTop1 = tmpTop1 + con.Height / 2 + (float)MusicTalent.p_print_margin_top;

                        float iPrint_Leftnew;
                        float iPrint_Topnew;

                        iPrint_Leftnew = page_left * p2_enlarge_rate;
                        iPrint_Topnew = tmpTop1 * p2_enlarge_rate;

                        bool f1, f2;
                        // f1 tests the scaled left edge and f2 the scaled right edge against this
                        // page's horizontal span, and either one in range is enough. Example: span
                        // 200..400, left 190 and width 30 give f1 false and f2 true at 220, so the
                        // control is drawn on this column's page.
                        f1 = iPrint_Leftnew >= rect_print_area_minus.Left && iPrint_Leftnew <= rect_print_area_minus.Right;
                        iPrint_Leftnew = iPrint_Leftnew + con.Width * p2_enlarge_rate;

                        f2 = iPrint_Leftnew >= rect_print_area_minus.Left && iPrint_Leftnew <= rect_print_area_minus.Right;

                        st1 = con.Tag.ToString();
                        st1 = MusicTalent.GetColumn(st1, 0, ",");
                        // The first comma column of the Tag is the control's track number, which
                        // picks the row of pages the control belongs to.
                        track_no_index = MusicTalent.MyConvertToInt32(st1);
                        bool f3;

                        bool is_forceNoOut;

                        is_forceNoOut = false;

                        if (j == 0)
                        {
                            f3 = (track_no_index > -1 && track_no_index <= trackTo[j]); //第j列
                        }
                        else
                        {
                            f3 = (track_no_index > trackTo[j - 1] && track_no_index <= trackTo[j]);
                        }

                        Label tmp_con1;
                        // Page-number remark labels are read here. Their names contain none of the
                        // sExcludedNames entries, so they are not excluded by that list.
                        if (a1.IndexOf("REMARK_FOR_PAGE_NO_") >= 0)
                        {
                            is_forceNoOut = true;
                            tmp_con1 = (Label)panel1.Controls[a1];
                            s9 = tmp_con1.Text;
                        }

                        if (f1 || f2)
                        {
                            if (f3)
                            {
                                // Converts content coordinates into page coordinates by
                                // subtracting a column offset of k × page_width and a row offset
                                // of j × MyGetRealPaperHeight.
                                tmpTop1 = tmpTop1 - con.Height / 2;
                                page_left = page_left - k * page_width;

                                if (j > 0)
                                {
                                    tmpTop1 = tmpTop1 - j * MusicTalent.MyGetRealPaperHeight();
                                }

                                // maxYPosI keeps the largest centre Y drawn on this page, and the
                                // export branch crops the saved image to it.
                                if (maxYPosI < tmpTop1 + con.Height / 2)
                                {
                                    maxYPosI = (int)(tmpTop1 + con.Height / 2);
                                }

                                page_left = page_left + pai / 2;
                                tmpTop1 = tmpTop1 + pai / 2;

                                float page_left1;
                                float tmpTop2;
                                float tmpWidth2;
                                float tmpHeight2;
                                page_left1 = page_left;
                                tmpTop2 = tmpTop1;
                                tmpWidth2 = con.Width;
                                tmpHeight2 = con.Height;

                                // Positions and sizes are multiplied by the per-axis factors and
                                // then by p2_enlarge_rate. At rate 1.5, a control 40 wide becomes
                                // 40 × factor × 1.5.
                                page_left1 = page_left1 * p2_f_h_points_per_inch;
                                tmpTop2 = tmpTop2 * p2_f_v_points_per_inch;
                                tmpWidth2 = tmpWidth2 * p2_f_h_points_per_inch;
                                tmpHeight2 = tmpHeight2 * p2_f_v_points_per_inch;

                                page_left1 = page_left1 * p2_enlarge_rate;
                                tmpTop2 = tmpTop2 * p2_enlarge_rate;
                                tmpWidth2 = tmpWidth2 * p2_enlarge_rate;
                                tmpHeight2 = tmpHeight2 * p2_enlarge_rate;

                                // Removes the symbol offset added earlier, in the same scaled
                                // units.
                                tmpTop2 = tmpTop2 - (tmp_sound_symbol_top * p2_f_v_points_per_inch * p2_enlarge_rate);

                                // PDF or EPS output is lifted by a fixed 10 units, while image
                                // export is lifted by m_top instead.
                                if (MusicTalent.p_is_print_to_eps_pdf == true)
                                {
                                    tmpTop2 = tmpTop2 - 10;
                                }
                                else if (bIsToWord)
                                {
                                    tmpTop2 = tmpTop2 - m_top;
                                }

                                if (is_ok_mod)
                                {
                                    bitmap1 = new Bitmap(con.Width, con.Height);

                                    // Each control is captured with a white background, and its
                                    // own colour is put back once it has been drawn.
                                    printBackColor = System.Drawing.Color.White;

                                    savedBackColor = con.BackColor;
                                    con.BackColor = printBackColor;

                                    panelRectangleF = new System.Drawing.RectangleF(page_left1, tmpTop2, tmpWidth2, tmpHeight2);

                                    // In TTF mode, sound and section controls are drawn into the
                                    // target rectangle through the MyDrawUsercontrol methods. Any
                                    // other control is recorded into an EMF metafile through
                                    // MyDrawControl.DrawControl and drawn stretched into the same
                                    // rectangle. The screen device context only serves as the
                                    // metafile's reference and is released before recording
                                    // starts.
                                    if (MusicTalent.p_print_mode_is_ttf)
                                    {
                                        if (iControlType == MusicTalent.p_const_type_sound)
                                        {
                                            UserControl1 a3x1 = (UserControl1)panel1.Controls[a1];
                                            MyDrawUsercontrol1(mfg, a3x1, panelRectangleF);
                                        }
                                        else if (iControlType == MusicTalent.p_const_type_section)
                                        {

                                            UserControl3 a3x = (UserControl3)panel1.Controls[a1];
                                            MyDrawUsercontrol3(mfg, a3x, panelRectangleF);
                                        }
                                        else
                                        {
                                            Graphics ctlGraphics = con.CreateGraphics();

                                            IntPtr hdc = ctlGraphics.GetHdc();
                                            Rectangle rectFrame = new Rectangle(0, 0, con.Width, con.Height);
                                            Metafile mf = new Metafile(hdc, rectFrame, MetafileFrameUnit.Pixel, EmfType.EmfOnly);

                                            ctlGraphics.ReleaseHdc(hdc);
                                            ctlGraphics.Dispose();

                                            Graphics gfx = Graphics.FromImage(mf);
                                            MyDrawControl.DrawControl(con, gfx);
                                            gfx.Dispose();

                                            mfg.DrawImage(mf, panelRectangleF.Left, panelRectangleF.Top, panelRectangleF.Width, panelRectangleF.Height);
                                            mf.Dispose();
                                        }
                                    }
                                    else
                                    {
                                        // Otherwise the control is rasterised with DrawToBitmap.
                                        // At rate 1 it is drawn at the position without
                                        // stretching; at any other rate it is stretched into the
                                        // scaled rectangle.
                                        con.DrawToBitmap(bitmap1, new System.Drawing.Rectangle(0, 0, con.Width, con.Height));
                                        if (p2_enlarge_rate == 1.0f)
                                        {
                                            mfg.DrawImage(bitmap1, panelRectangleF.Left, panelRectangleF.Top);
                                        }
                                        else//缩放的话
                                        {
                                            mfg.DrawImage(bitmap1, panelRectangleF);
                                        }
                                    }
                                    con.BackColor = savedBackColor;
                                    bitmap1.Dispose();
                                }
                            }//在此次的本页打印
                        }
                    }//.Visible==true
                }//foreach控件  
            }//i层  

            // Export branch. The file name is p_temp_path + sDocFileNameLike + the page number
            // padded to two digits + ".WMF", so page 3 ends in "03.WMF". The height is maxYPosI
            // scaled plus p_pos_y_mod_by, capped at the bitmap height. If nothing was drawn,
            // maxYPosI is still -1, and a height below 1 makes the Bitmap constructor throw.
            if (bIsToWord == true)
            {
                string docPath;
                docPath = ".WMF";
                s9 = MusicTalent.p_temp_path + sDocFileNameLike + p_nPage_No.ToString().PadLeft(2, '0') + docPath;
                maxYPosI = (int)(maxYPosI * p2_enlarge_rate);
                maxYPosI = maxYPosI + MusicTalent.p_pos_y_mod_by;
                if (maxYPosI > mfBitMap.Height)
                {
                    maxYPosI = mfBitMap.Height;
                }
                Bitmap mfBitMap1;
                Graphics mfg1;
                mfBitMap1 = new Bitmap(mfBitMap.Width, maxYPosI); //乐谱高度
                mfg1 = Graphics.FromImage(mfBitMap1);
                // Copies the top strip of the page bitmap, pixel for pixel, into the shorter
                // bitmap before saving.
                mfg1.DrawImage(mfBitMap, new RectangleF(0, 0, mfBitMap1.Width, mfBitMap1.Height),
                    new RectangleF(0, 0, mfBitMap1.Width, mfBitMap1.Height), System.Drawing.GraphicsUnit.Pixel);
                mfBitMap1.Save(s9, ImageFormat.Wmf);
                mfg1.Dispose();
                mfBitMap1.Dispose();
                mfg.Dispose();
            }
            mfBitMap.Dispose();
            blackBrush.Dispose();
            SectionBoundaryLine.Dispose();

            // The job ends once the counter reaches the grid size. Example: with 3 columns × 2
            // rows, pages 1 to 5 set HasMorePages, and page 6 ends the job and resets the counters
            // so the next job starts at page 1.
            if (p_nPage_No >= nHor * nVer)
            {
                e.HasMorePages = false;
                p_nPage_No = 0;
                p_x0 = 0;
                p_y0 = 0;
            }
            else
            {
                e.HasMorePages = true;
            }
        }//打印预览和 PRINT都用到 


        /// <summary>
        /// Decides whether the prompt line userControl34 is visible: it shows when prompts are not
        /// hidden, when the call is forced, or during playback.
        /// </summary>
        private void ShowPromptLine(int pos_x, bool is_forced)
        {
            bool flag;

            flag = (MusicTalent.p_is_hide_prompt == false || is_forced == true || MusicTalent.p_is_playing == true);

            this.userControl34.Visible = flag;

            if (flag == true)
            {
                // InitMargin is skipped during playback, dragging or form closing.
                if (MusicTalent.p_is_playing == false && MusicTalent.p_is_draged == false && MusicTalent.p_is_form_closing == false)
                {
                    InitMargin();
                }

                int tmpC;
                tmpC = panel1.Height;

                // The line spans panel1's height less p_prompt_line_dlt_y at each end. A panel 500
                // high with an offset of 20 gives Top 20 and Height 460.
                userControl34.Top = MusicTalent.p_prompt_line_dlt_y;
                userControl34.Height = tmpC - MusicTalent.p_prompt_line_dlt_y * 2;

                userControl34.LineColor = Color.Red;
                // Only a forced call moves the line to pos_x; otherwise it keeps its current Left.
                if (is_forced == true)
                {
                    userControl34.Left = pos_x;
                }
            }

            if (flag == true)
            {
                userControl34.BringToFront();
            }
            else
            {
                // panel6 is changed only on this branch, so showing the prompt line leaves panel6
                // as it was.
                if (panel1.VerticalScroll.Value == 0)
                {
                    panel6.Visible = true;
                }
                else
                {
                    panel6.Visible = false;
                }
                if (panel6.Visible == true)
                {
                    panel6.BringToFront();
                }
            }
        }

    }
}
