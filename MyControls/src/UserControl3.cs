/*
 * A Windows Forms control that draws one music-notation mark, such as a barline, repeat sign,
 * ending bracket, ornament, text or group flag, picked by the code string in SectionName. Setting
 * SectionName or LabelFont resizes the control to the standard width of the code, and RepeatTimes
 * and MyWidth keep each other in step for the space code. Paint takes the code and the optional
 * top decoration, lays out a vertical band from the control height, and draws the mark, the
 * decoration, any configured horizontal lines and the DisplayBox frame in that order. MyBar,
 * MyDots and MyArrow draw the repeated pieces, with coordinates relative to the current width and
 * height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MyControls
{
    /// <summary>
    /// 节线控件(SECTION 与 GROUP)。SectionName 是编码: "SEC=FLAG" 小节线, "SEC=BEGIN"/"SEC=END"/"SEC=END_BEGIN"
    /// 循环记号, "SEC=HOUSE_END1/2" 房子, "BODY=BEGIN/END/PHASE_END" 整曲开始/结束/局部结束, "DECOR=A50" 空格,
    /// "DECOR=A51..A58" 换气/历音/括号/滑音/腹震音, "TEXT=文本", "SEC_n:..." 合奏分组的循环标志;
    /// 后面可跟 ";TOP_REM=Z01|A50|S:字={字体/大小/样式}" 节线上装饰, 及 "HLINE_YCONFIG=HLxxxx:起始号::偏移,行高,行数" 横线。
    /// 空编码是一条贯穿全高的竖线(提示线)。
    /// </summary>
    public partial class UserControl3 : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Public field: assigning it directly skips the property setter, so the width is not
        /// recomputed and no repaint is queued.
        /// </summary>
        public string sSectionName = "";
        /// <summary>
        /// Pairs repeat signs by count; for the space code it doubles as the space width in pixels.
        /// </summary>
        private int nRepeatTimes;
        /// <summary>
        /// Cached width kept equal to this.Width by MyWidth, by RepeatTimes for spaces and by
        /// MySetWidthByName.
        /// </summary>
        private int nWidth;
        /// <summary>
        /// Starts at 0, which draws no frame but, unlike mode 3, still draws the screen-only hints.
        /// </summary>
        private int isDisplayBox;
        private Color cLineColor = Color.Black;
        private Font fLabelFont = new Font("Microsoft Sans Serif", 9F);
        /// <summary>
        /// Also subtracted from the frame's width and height so the whole stroke stays inside the
        /// client area.
        /// </summary>
        private int red_rect_thick = 1;  //红线粗细

        public UserControl3()
        {
            // 该调用是 Windows.Forms 窗体设计器所必需的。
            InitializeComponent();
            // Must follow InitializeComponent, which sets the designer size (8 pixels wide), so
            // the cache starts from that width.
            nWidth = this.Width;
        }

        /// <summary>
        /// 1 红色实线框, 2 黑色点线框, 3 输出(打印)状态: 不画框, 也不画只在屏幕上看的提示
        /// </summary>
        [Category("(自定义_隐藏)"), Description("显示外框"), DefaultValue("1"), DisplayName("(6)显示外框")]
        public int DisplayBox
        {
            get { return isDisplayBox; }
            set
            {
                isDisplayBox = value;
                this.Invalidate();
            }
        }

        [Category("(自定义)"), Description("SEC=FLAG,SEC=BEGIN,SEC=END,BODY=END,DECOR=A50,TEXT=..."), DefaultValue(""), DisplayName("(1)节线名称")]
        public string SectionName
        {
            get { return sSectionName; }
            set
            {
                sSectionName = value;
                // Width is fixed before the repaint because Paint lays everything out from
                // this.Width.
                MySetWidthByName();
                this.Invalidate();
            }
        }

        /// <summary>
        /// 循环次数(循环记号按此次数配对); 空格(DECOR=A50)时为空格宽度(像素)
        /// </summary>
        [Category("(自定义)"), Description("循环次数,空格时为宽度"), DefaultValue(0), DisplayName("(2)循环次数")]
        public int RepeatTimes
        {
            get { return nRepeatTimes; }
            set
            {
                nRepeatTimes = value;
                // The compared code is the uppercased part before the first ";", so
                // "decor=a50;TOP_REM=Z01" also counts as a space.
                if (MyGetCode() == "DECOR=A50")
                {
                    nWidth = value;
                    this.Width = value;
                }
                this.Invalidate();
            }
        }

        [Category("(自定义)"), Description("线条颜色"), DefaultValue(""), DisplayName("(3)颜色")]
        public Color LineColor
        {
            get { return cLineColor; }
            set
            {
                cLineColor = value;
                this.Invalidate();
            }
        }

        [Category("(自定义)"), Description("文本及装饰的字体"), DefaultValue(""), DisplayName("(4)字体")]
        public Font LabelFont
        {
            get { return fLabelFont; }
            set
            {
                fLabelFont = value;
                // Only TEXT= codes measure the font; every other code keeps its fixed width.
                MySetWidthByName();
                this.Invalidate();
            }
        }

        /// <summary>
        /// 宽度: 按住CTL拖动空格时改变的就是它; 空格的宽度同时记入 RepeatTimes
        /// </summary>
        [Category("(自定义)"), Description("宽度"), DefaultValue(""), DisplayName("(5)宽度")]
        public int MyWidth
        {
            get { return nWidth; }
            set
            {
                nWidth = value;
                this.Width = value;
                if (MyGetCode() == "DECOR=A50")
                {
                    // The reverse of RepeatTimes: dragging a space's width also updates its stored
                    // width.
                    nRepeatTimes = value;
                }
                this.Invalidate();
            }
        }

        //编码: 第一个 ";" 之前的部分, 大写
        private string MyGetCode()
        {
            // Uppercasing here makes every code comparison case-insensitive, but text content is
            // read separately so its case is kept.
            return MainX.GetColumn(sSectionName.ToUpper(), 0, ";");
        }

        //节线上装饰: ";TOP_REM=" 之后的部分, 保持原大小写
        private string MyGetTopRemark()
        {
            // The search runs on an uppercased copy and the substring is taken from the original;
            // 9 skips ";TOP_REM=". For "SEC=FLAG;TOP_REM=Z01", i is 8 and the result is "Z01".
            int i = sSectionName.ToUpper().IndexOf(";TOP_REM=");
            return i < 0 ? "" : MainX.GetColumn(sSectionName.Substring(i + 9), 0, ";");
        }

        private string MyGetText()
        {
            // Takes what follows "TEXT=" up to the next ";" from the unmodified string, so the
            // displayed text keeps its case.
            return MainX.GetColumn(MainX.GetColumn(sSectionName, 1, "TEXT="), 0, ";");
        }

        // 各记号的标准宽度; 文本按字宽; 空格和不认识的编码不改宽度
        private void MySetWidthByName()
        {
            string s = MyGetCode();
            int w = 0;
            // Exact codes get fixed widths: for example, "SEC=END_BEGIN" gives 24 and "BODY=END"
            // gives 12.
            switch (s)
            {
                case "SEC=FLAG": case "DECOR=A54": case "DECOR=A55": w = 8; break;
                case "BODY=PHASE_END": w = 10; break;
                case "BODY=BEGIN": case "BODY=END": w = 12; break;
                case "SEC=BEGIN": case "SEC=END": case "SEC=HOUSE_END1": case "SEC=HOUSE_END2":
                case "DECOR=A51": case "DECOR=A52": case "DECOR=A53": case "DECOR=A56": case "DECOR=A57": case "DECOR=A58": w = 16; break;
                case "SEC=END_BEGIN": w = 24; break;
            }
            // Prefix codes are checked after the switch because they carry variable content; text
            // gets its measured width plus 2 pixels.
            if (s.IndexOf("TEXT=") == 0)
            {
                w = TextRenderer.MeasureText(MyGetText(), fLabelFont).Width + 2;
            }
            else if (s.IndexOf("SEC_") == 0)
            {
                w = 24;
            }
            // w stays 0 for the space, the empty code and unknown codes, so the current width is
            // left alone.
            if (w > 0)
            {
                nWidth = w;
                this.Width = w;
            }
        }

        private void UserControl3_Load(object sender, EventArgs e)
        {
            // The move cursor shows that the control is meant to be dragged.
            this.Cursor = System.Windows.Forms.Cursors.SizeAll;
        }

        /// <summary>
        /// 音符行的顶在高度的1/4处(与移动、排列时的定位一致), 有可见的节线上装饰时再下移8点, 让出装饰的位置;
        /// 竖线占高度的一半。
        /// </summary>
        private void UserControl3_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            string s = MyGetCode();
            string sRem = MyGetTopRemark();
            // Top remark "A50" hides the main mark: it is drawn in silver on screen and not at all
            // in print mode.
            bool bHide = (sRem.ToUpper() == "A50");   //隐藏主符号
            int w = this.Width, h = this.Height, cx = w / 2;
            // Example: height 60 gives y0 15, or 23 with a visible decoration; y1 is then y0 + 30.
            int y0 = h / 4 + ((sRem != "" && !bHide) ? 8 : 0);
            int y1 = y0 + h / 2;
            int i, n;

            // Skips every symbol and decoration when the mark is hidden and the control is
            // printing; the lines and frame below still run.
            if (!(bHide && isDisplayBox == 3))
            {
                Color c = bHide ? Color.Silver : cLineColor;
                Pen pen1 = new Pen(c, 1);
                Pen pen3 = new Pen(c, 3);
                SolidBrush br = new SolidBrush(c);
                // Anti-aliasing applies only to the DECOR curves, so bars stay sharp.
                if (s.IndexOf("DECOR=") == 0) { g.SmoothingMode = SmoothingMode.AntiAlias; }

                if (s == "") { g.DrawLine(pen1, cx, 0, cx, h); }                   //提示线
                else if (s == "SEC=FLAG") { g.DrawLine(pen1, cx, y0, cx, y1); }
                else if (s == "BODY=PHASE_END") { MyBar(g, pen1, cx - 2, y0, y1); MyBar(g, pen1, cx + 2, y0, y1); }
                else if (s == "BODY=END") { MyBar(g, pen1, cx - 3, y0, y1); MyBar(g, pen3, cx + 2, y0, y1); }
                else if (s == "BODY=BEGIN") { MyBar(g, pen3, cx - 3, y0, y1); MyBar(g, pen1, cx + 2, y0, y1); }
                else if (s == "SEC=BEGIN") { MyBar(g, pen3, 2, y0, y1); MyBar(g, pen1, 6, y0, y1); MyDots(g, br, 10, y0, y1); }
                else if (s == "SEC=END" || s == "SEC=HOUSE_END1")
                {
                    // Right-aligned so the mark meets the following note: with width 16 the dots
                    // are at 5, the thin bar at 9 and the thick bar at 13.
                    MyDots(g, br, w - 11, y0, y1); MyBar(g, pen1, w - 7, y0, y1); MyBar(g, pen3, w - 3, y0, y1);
                }
                else if (s == "SEC=END_BEGIN")
                {
                    // Mirror image around the thick centre bar: with width 24 the marks sit at 3,
                    // 7, 12, 16 and 20.
                    MyDots(g, br, 3, y0, y1); MyBar(g, pen1, 7, y0, y1); MyBar(g, pen3, cx, y0, y1);
                    MyBar(g, pen1, w - 8, y0, y1); MyDots(g, br, w - 4, y0, y1);
                }
                else if (s == "SEC=HOUSE_END2") { MyBar(g, pen1, w - 2, y0, y1); }
                else if (s == "DECOR=A50")
                {
                    //空格只在屏幕上看得见
                    if (isDisplayBox != 3)
                    {
                        // A dotted silver baseline at y1 shows the otherwise invisible space.
                        Pen pen2 = new Pen(Color.Silver, 1);
                        pen2.DashStyle = DashStyle.Dot;
                        g.DrawLine(pen2, 0, y1, w, y1);
                    }
                }
                else if (s == "DECOR=A51") { g.DrawLines(pen1, new Point[] { new Point(cx - 4, y0 - 10), new Point(cx, y0 - 3), new Point(cx + 4, y0 - 10) }); }  //换气
                else if (s == "DECOR=A52") { MyArrow(g, pen1, 2, y0 + 4, w - 3, y1 - 4); }   //下历音
                else if (s == "DECOR=A53") { MyArrow(g, pen1, 2, y1 - 4, w - 3, y0 + 4); }   //上历音
                else if (s == "DECOR=A54") { g.DrawArc(pen1, 2, y0, (w - 4) * 2, y1 - y0, 90, 180); }          //左括号
                else if (s == "DECOR=A55") { g.DrawArc(pen1, 2 - (w - 4), y0, (w - 4) * 2, y1 - y0, -90, 180); } //右括号
                else if (s == "DECOR=A56") { g.DrawBezier(pen1, 1, y0 + 4, w - 4, y0 + 4, w - 2, y0 + 8, w - 2, y1 - 4); }   //下滑音
                else if (s == "DECOR=A57") { g.DrawBezier(pen1, 1, y1 - 4, w - 4, y1 - 4, w - 2, y1 - 8, w - 2, y0 + 4); }   //上滑音
                else if (s == "DECOR=A58")
                {
                    //腹震音: 音符上方的波纹
                    for (i = 0; i + 4 <= w; i += 4)
                    {
                        // Each 4-pixel step is one wave that starts and ends at y0-5 with control
                        // points above and below; only whole steps fit, so width 8 gives two
                        // waves.
                        g.DrawBezier(pen1, i, y0 - 5, i + 1, y0 - 8, i + 3, y0 - 2, i + 4, y0 - 5);
                    }
                }
                else if (s.IndexOf("TEXT=") == 0)
                {
                    // Text hangs from y0, the top of the note row.
                    TextRenderer.DrawText(g, MyGetText(), fLabelFont, new Point(0, y0), c);
                }
                else if (s.IndexOf("SEC_") == 0)
                {
                    //合奏分组的循环标志: 旗杆、旗子和循环次数
                    g.DrawLine(pen1, 1, 0, 1, y1);
                    // A small triangular flag at the top of the pole.
                    g.FillPolygon(br, new Point[] { new Point(1, 0), new Point(9, 4), new Point(1, 8) });
                    // The repeat count is written just under the flag.
                    TextRenderer.DrawText(g, "×" + nRepeatTimes.ToString(), fLabelFont, new Point(4, 9), c);
                }

                //房子: 顶上的横线及编号, 房子1在节线处向下折
                if (s == "SEC=HOUSE_END1" || s == "SEC=HOUSE_END2")
                {
                    // House 1 ends at the thick bar (w-3) that it shares with SEC=END; house 2
                    // runs almost to the right edge.
                    n = (s == "SEC=HOUSE_END1") ? w - 3 : w - 1;
                    g.DrawLine(pen1, 0, 1, n, 1);
                    // Only house 1 turns down to meet its bar at y0.
                    if (s == "SEC=HOUSE_END1") { g.DrawLine(pen1, n, 1, n, y0); }
                    // The last character of the code gives the label "1." or "2.".
                    TextRenderer.DrawText(g, s.Substring(s.Length - 1) + ".", fLabelFont, new Point(0, 2), c);
                }
                //循环多于两遍时标出次数
                if ((s == "SEC=END" || s == "SEC=END_BEGIN") && nRepeatTimes > 2)
                {
                    // The count appears only for three or more passes, in a 7-point face of
                    // LabelFont.
                    TextRenderer.DrawText(g, "×" + nRepeatTimes.ToString(), new Font(fLabelFont.FontFamily, 7F), new Point(0, 0), c);
                }

                //节线上装饰
                if (sRem.ToUpper() == "Z01")
                {
                    // A half circle above the bar (sweep from 180 degrees through 360) for the
                    // fermata, with its dot centred at (cx, y0-8).
                    g.DrawArc(pen1, cx - 6, y0 - 13, 12, 12, 180, 180);                 //延长
                    g.FillEllipse(br, cx - 1.5f, y0 - 9.5f, 3, 3);
                }
                else if (sRem.IndexOf("S:") == 0)
                {
                    Font f = MyGetSymbolFont(sRem);
                    // The symbol is the text between "S:" and "={"; for example "S:X={...}" gives
                    // "X".
                    string t = MainX.GetColumn(MainX.GetColumn(sRem, 0, "={"), 1, "S:");
                    Size sz = TextRenderer.MeasureText(t, f);
                    // Centred on the bar, with its bottom at y0.
                    TextRenderer.DrawText(g, t, f, new Point(cx - sz.Width / 2, y0 - sz.Height), c);
                }
            }

            // 横线: 与输出时 MyDrawUsercontrol3 读的是同一设置, 输出时由它来画
            if (isDisplayBox != 3 && sSectionName.ToUpper().IndexOf("HLINE_YCONFIG=") >= 0)
            {
                // The part after "HLINE_YCONFIG=" is split on ",": column 0 is
                // "HLxxxx:start::offset", column 1 the row height and column 2 the row count.
                string s2 = MainX.GetColumn(sSectionName.ToUpper().Trim(), 1, "HLINE_YCONFIG=");
                int n2 = MainX.MyConvertToInt32(MainX.GetColumn(s2, 1, ","));   //行高度
                int n3 = MainX.MyConvertToInt32(MainX.GetColumn(s2, 2, ","));   //行数
                s2 = MainX.GetColumn(s2, 0, ",");
                int n5 = MainX.MyConvertToInt32(MainX.GetColumn(s2, 1, ":"));   //起始号
                // The empty field between "::" puts the offset in colon column 3.
                int n6 = MainX.MyConvertToInt32(MainX.GetColumn(s2, 3, ":"));   //Y坐标偏移量
                Pen pen4 = new Pen(cLineColor, 1);
                for (i = 0; i < n3; i++)
                {
                    // Example: offset 20, start 5, height 10 and 3 rows give lines at y 15, 25 and
                    // 35.
                    n = (n6 - n5) + i * n2;
                    g.DrawLine(pen4, 0, n, w, n);
                }
            }

            if (isDisplayBox == 1)
            {
                // Red solid frame, mode 1.
                g.DrawRectangle(new Pen(Color.Red, red_rect_thick), 0, 0, w - red_rect_thick, h - red_rect_thick);
            }
            else if (isDisplayBox == 2)
            {
                // Black dotted frame, mode 2; mode 3 and other values draw none.
                Pen pen5 = new Pen(Color.Black, red_rect_thick);
                pen5.DashStyle = DashStyle.Dot;
                g.DrawRectangle(pen5, 0, 0, w - red_rect_thick, h - red_rect_thick);
            }
        }

        private void MyBar(Graphics g, Pen pen, int x, int y0, int y1)
        {
            g.DrawLine(pen, x, y0, x, y1);
        }

        //反复记号的两个点, 在竖线的1/3和2/3处
        private void MyDots(Graphics g, Brush br, int x, int y0, int y1)
        {
            // Integer division places the dots at one third and two thirds of the bar: with y0 15
            // and y1 45, their centres are at 25 and 35.
            g.FillEllipse(br, x - 1.5f, y0 + (y1 - y0) / 3 - 1.5f, 3, 3);
            g.FillEllipse(br, x - 1.5f, y0 + (y1 - y0) * 2 / 3 - 1.5f, 3, 3);
        }

        private void MyArrow(Graphics g, Pen pen, int x1, int y1, int x2, int y2)
        {
            // The cap is set on a clone so the caller's pen, which is reused for later shapes,
            // does not gain an arrowhead.
            Pen p = (Pen)pen.Clone();
            p.CustomEndCap = new AdjustableArrowCap(3, 3);
            g.DrawLine(p, x1, y1, x2, y2);
        }

        // "S:字={字体/大小/样式}" 的字体; 没有大小时用 LabelFont 的大小
        private Font MyGetSymbolFont(string sRem)
        {
            // The spec is the text between "={" and "}", in the form name/size/style.
            string spec = MainX.GetColumn(MainX.GetColumn(sRem, 1, "={"), 0, "}");
            string sSize = MainX.GetColumn(spec, 1, "/");
            // A size that converts to zero or less falls back to the LabelFont size.
            if (MainX.MyConvertToDecimal(sSize) <= 0) { sSize = fLabelFont.Size.ToString(); }
            return MainX.getFontFromString(MainX.GetColumn(spec, 0, "/"), sSize, MainX.GetColumn(spec, 2, "/"));
        }
    }
}
