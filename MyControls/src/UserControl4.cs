/*
 * Draws one mark that joins notes: a tie or slur arc, a trill sign with a wavy line, a bracketed
 * special section with centred text, or a crescendo or decrescendo hairpin. Graphic_Name carries
 * the code; its setter fixes the control's height, and the Paint handler reads the same string
 * again as a key (through MainX.GetColumn, upper-cased) and the text after the first "=", then
 * picks the shape by the key. A key it does not recognise draws nothing but the optional outline.
 * Properties that change the picture call Invalidate; the neighbour names and the vertical
 * distance are only stored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MyControls
{
    /// <summary>
    /// 连接两个音符的图形。Graphic_Name 是编码: "ARC=N" 连音线(ARC1 左端接上行, ARC2 右端接下行, ARC3 虚线),
    /// "TR=N" 长颤音, "[]=文本" 特殊段, "&lt;&gt;=&lt;" 渐强, "&lt;&gt;=&gt;" 渐弱(后加 "T" 表示在音符上方)。
    /// </summary>
    public partial class UserControl4 : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Public field, so writing it directly skips the height change and the repaint that the
        /// Graphic_Name setter does.
        /// </summary>
        public string sGraphic_Name = "";
        private string sLeft_Ctl_Name = "";
        private string sRight_Ctl_Name = "";
        private int nVerticalDistanceFromLeftCtl;
        private Color cForeColor_Word = Color.Black;
        private int isDisplayBox;
        /// <summary>
        /// Used as the outline pen width and taken off Width and Height, so the right and bottom
        /// edges of the box stay inside the control.
        /// </summary>
        private int red_rect_thick = 1;  //红线粗细

        public UserControl4()
        {
            // 该调用是 Windows.Forms 窗体设计器所必需的。
            InitializeComponent();
        }

        [Category("(自定义_隐藏)"), Description("显示外框"), DefaultValue("1"), DisplayName("(6)显示外框")]
        public int DisplayBox
        {
            get { return isDisplayBox; }
            // Paint draws a red box for 1, a dotted black box for 2, and no box for any other
            // value.
            set
            {
                isDisplayBox = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 设置时按编码定高度: 特殊段要放文本, 长颤音要放 tr, 其它 10 点
        /// </summary>
        [Category("(自定义)"), Description("ARC=N,TR=N,[]=文本,<>=<,<>=>"), DefaultValue(""), DisplayName("(1)图形名称")]
        public string Graphic_Name
        {
            get { return sGraphic_Name; }
            set
            {
                sGraphic_Name = value;
                // Upper-cased, so "tr=3" sizes the same as "TR=3"; the width is never changed
                // here, only the height.
                string s = MainX.GetColumn(value, 0, "=").ToUpper();
                // Room for one text line plus 6 px: with a Font.Height of 13 the control becomes
                // 19 high, and for "TR" it becomes 15.
                if (s == "[]") { this.Height = this.Font.Height + 6; }
                else if (s == "TR") { this.Height = this.Font.Height + 2; }
                else { this.Height = 10; }
                this.Invalidate();
            }
        }

        [Category("(自定义)"), Description("颜色"), DefaultValue(""), DisplayName("(2)颜色")]
        public Color ForeColor_Word
        {
            get { return cForeColor_Word; }
            set
            {
                cForeColor_Word = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 左端的音符, 可带 "+n" 表示再右移 n 点
        /// </summary>
        [Category("(自定义)"), Description("左控件"), DefaultValue(""), DisplayName("(3)左控件"), ReadOnly(true), Browsable(true)]
        public string Left_Ctl_Name
        {
            get { return sLeft_Ctl_Name; }
            // No Invalidate here or in the next two properties, since Paint does not read these
            // values.
            set { sLeft_Ctl_Name = value; }
        }

        [Category("(自定义)"), Description("右控件"), DefaultValue(""), DisplayName("(4)右控件"), ReadOnly(true), Browsable(true)]
        public string Right_Ctl_Name
        {
            get { return sRight_Ctl_Name; }
            set { sRight_Ctl_Name = value; }
        }

        [Category("(自定义)"), Description("与左控件纵向距离"), DefaultValue(""), DisplayName("(5)与左控件纵向距离"), ReadOnly(true), Browsable(true)]
        public int VerticalDistanceFromLeftCtl
        {
            get { return nVerticalDistanceFromLeftCtl; }
            set { nVerticalDistanceFromLeftCtl = value; }
        }

        private void UserControl4_Load(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.SizeAll;
        }

        private void UserControl4_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // For "ARC=2" the key is "ARC" and sVal is "2"; with no "=" sVal is "".
            string s = MainX.GetColumn(sGraphic_Name, 0, "=").ToUpper();
            int k = sGraphic_Name.IndexOf("=");
            string sVal = k < 0 ? "" : sGraphic_Name.Substring(k + 1);
            // One less than the size, so strokes at the right and bottom edges land inside the
            // client area; the default 40x10 gives w=39, h=9.
            int w = this.Width - 1, h = this.Height - 1;
            Pen pen = new Pen(cForeColor_Word, 1.5f);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Tested before the generic "ARC" branch, which would otherwise catch them. ARC1
            // starts near the top left and drops to the bottom right; ARC2 is the mirror, rising
            // from the bottom left.
            if (s == "ARC1") { g.DrawBezier(pen, 0, 1, w * 0.6f, 0, w, 1, w, h); }          //左端接上一行
            else if (s == "ARC2") { g.DrawBezier(pen, 0, h, 0, 1, w * 0.4f, 0, w, 1); }      //右端接下一行
            else if (s.IndexOf("ARC") == 0)
            {
                if (s == "ARC3") { pen.DashStyle = DashStyle.Dash; }
                // The control points sit h/3 above the top, so at the curve's midpoint y = h/4 +
                // 3/4·(−h/3) = 0. The peak touches the top edge at any height, and the ends rest
                // on the bottom edge (y=9 for the default size).
                g.DrawBezier(pen, 0, h, w / 4f, -h / 3f, w * 3 / 4f, -h / 3f, w, h);
            }
            else if (s == "TR")
            {
                //tr 之后的波纹线
                Font f = new Font(this.Font, FontStyle.Bold | FontStyle.Italic);
                Size sz = TextRenderer.MeasureText("tr", f);
                TextRenderer.DrawText(g, "tr", f, new Point(0, 0), cForeColor_Word);
                // Waves start right after the measured "tr" and are 4 px wide, each going 3 px up
                // and 3 px down about the middle; with w=99 and a "tr" width of 20, x runs 20, 24
                // … 92, which gives 19 waves.
                for (int x = sz.Width; x + 4 <= w; x += 4)
                {
                    g.DrawBezier(pen, x, h / 2f, x + 1, h / 2f - 3, x + 3, h / 2f + 3, x + 4, h / 2f);
                }
            }
            else if (s == "[]")
            {
                //特殊段: 两端向下的括线, 文本在中间断开横线
                Size sz = TextRenderer.MeasureText(sVal, this.Font);
                int y = sz.Height / 2;
                // Text is centred and the bar is broken with a 2 px gap each side: with w=99 and a
                // text width of 31, x1=34, the left bar ends at 32 and the right starts at 67. Max
                // and Min keep the ends inside when the text is wider than the control.
                int x1 = (w - sz.Width) / 2;
                g.DrawLines(pen, new Point[] { new Point(0, h), new Point(0, y), new Point(Math.Max(x1 - 2, 0), y) });
                g.DrawLines(pen, new Point[] { new Point(Math.Min(x1 + sz.Width + 2, w), y), new Point(w, y), new Point(w, h) });
                TextRenderer.DrawText(g, sVal, this.Font, new Point(x1, 0), cForeColor_Word);
            }
            else if (s == "<>")
            {
                //渐强开口向右, 渐弱开口向左
                if (sVal.IndexOf("<") == 0)
                {
                    g.DrawLine(pen, 0, h / 2f, w, 1); g.DrawLine(pen, 0, h / 2f, w, h - 1);
                }
                else
                {
                    g.DrawLine(pen, 0, 1, w, h / 2f); g.DrawLine(pen, 0, h - 1, w, h / 2f);
                }
            }

            if (isDisplayBox == 1)
            {
                g.DrawRectangle(new Pen(Color.Red, red_rect_thick), 0, 0, this.Width - red_rect_thick, this.Height - red_rect_thick);
            }
            else if (isDisplayBox == 2)
            {
                Pen pen2 = new Pen(Color.Black, red_rect_thick);
                pen2.DashStyle = DashStyle.Dot;
                g.DrawRectangle(pen2, 0, 0, this.Width - red_rect_thick, this.Height - red_rect_thick);
            }
        }
    }
}
