/*
 * Draws one numbered-notation note and sizes itself from what it shows. Content setters call
 * MyResize, which runs MyRender against a shared 1x1 measuring Graphics with drawing off. That
 * pass sets Width, Height, Sound_symbol_top, MyUnderlineInfo and MyStdWidth. Paint runs the same
 * MyRender with drawing on, so layout and painting follow one code path. MyRender first works out
 * the vertical rows (remark rows, tuplet number, space above the digit, baseline, underlines,
 * lyrics), then walks left to right placing graces, accidentals, digits, dots and right graces.
 * Setters for colours and the box only repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace MyControls
{
    /// <summary>
    /// 音符控件: 简谱中的一个音符(或多连音、和弦/鼓点名称)。
    /// 纵向从上到下依次为: 音符上装饰2、音符上装饰1、多连音数字、和弦叠音/高八度点/装饰音与弧线、
    /// 音符本身、下划线、低八度点、歌词行。横向依次为: 左装饰音、(升降号+音符)*n、附点、右装饰音。
    /// 每次属性改变都重新计算尺寸、Sound_symbol_top 和 MyUnderlineInfo，使其与绘制的一致。
    /// </summary>
    public partial class UserControl1 : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Pen width for both frame styles. The frame rectangle is shrunk by this amount so its
        /// right and bottom edges stay inside the control.
        /// </summary>
        private int red_rect_thick = 1;  //红线粗细
        /// <summary>
        /// 0 to 3 as in DisplayBox. The value 3 also stops Paint from drawing underlines.
        /// </summary>
        private int isDisplayBox;
        private string sMusicSymbol = "1";
        private string sSound_level = "0";
        /// <summary>
        /// 4 means a quarter note, which gets no underline.
        /// </summary>
        private int nDevidedBy = 4;
        private int nDevidedByBak;
        private int nAttachingPoint;
        private string sHalf_Up_Down = "";
        private int nSound_Volume = 127;
        private Font fLabelFont;
        private Font fSmallFont;  //装饰音,升降号,多连音数字
        private Font fWordFont;   //歌词,音符上装饰
        private Color cForeColor_Symbol = Color.Blue;
        private Color cForeColor_UnderScore = Color.Green;
        private Color cForeColor_Word = Color.BlueViolet;
        private Color cForeColor_LeftDecorate = Color.Purple;
        private Color cForeColor_RightDecorate = Color.Purple;
        private int nHideWords;
        /// <summary>
        /// Six lyric lines, indexed by Word1 to Word6. Setters may store null, which is why
        /// rendering reads them through ?? "".
        /// </summary>
        private string[] sWords = new string[] { "", "", "", "", "", "" };
        /// <summary>
        /// "000" means no remark, because MyRemarkItem treats any code made only of zeros as empty.
        /// </summary>
        private string sTop_Sound_Remark1 = "000";
        private string sTop_Sound_Remark2 = "000";
        private int nLeftArcHeight = 10;
        private int nRightArcHeight = 10;
        private string sLeftDecoratedType = "";
        private string sLeftDecoratedSound_Symbol = "";
        private string sLeftDecoratedSound_Level = "";
        private string sLeftDecoratedSound_DevidedBy = "3";
        private string sLeftDecoratedSound_remark = "";
        private string sLeftHalf_Up_Down = "";
        private string sLeftSound_Volume = "";
        private string sRightDecoratedType = "";
        private string sRightDecoratedSound_Symbol = "";
        private string sRightDecoratedSound_Level = "";
        private string sRightDecoratedSound_DevidedBy = "3";
        private string sRightDecoratedSound_remark = "";
        private string sRightHalf_Up_Down = "";
        private string sRightSound_Volume = "";
        private int nSound_symbol_top;
        /// <summary>
        /// Holds y 0, step 3 and zero lines until the first layout pass overwrites it.
        /// </summary>
        private string sMyUnderlineInfo = "0,3,0";
        private int nMyWidth;
        private int nMyStdWidth;
        private int nMyMultiSymbolsStdDevidedBy;
        private int nMyIsHaveIntervalWithPrevious;
        private decimal dTotalBeats96BeforeMe;
        private decimal dBeatsPerSection;
        // 字体纵向尺寸: 绘制原点到基线的距离, 数字的高度
        private float fAsc1, fCap1, fAsc2, fCap2;
        /// <summary>
        /// 下划线行距, 八度点间距, 歌词行高(与排版中每行歌词12点一致)
        /// </summary>
        public const int p_underline_step = 3;
        public const int p_dot_step = 4;
        public const int p_word_line_height = 12;
        /// <summary>
        /// 音符上装饰代码对应的文字; Z01,Z04,Z05,A02,A03,A10 画成图形, A50 表示隐藏主音符
        /// </summary>
        private static string p_remark_texts = "Z02=>,Z03=－,R01=～,A01=*,A04=tr,A05=吐,A06=T,A07=K,A08=叠,A09=打,B01=外,B02=内,B03=一,B04=二,B05=三,B06=四,B07=o,B08=+,";
        /// <summary>
        /// Shared by every instance for measuring. Sizes can therefore be computed in MyResize
        /// before the control has a window to paint on.
        /// </summary>
        private static Graphics p_g_measure = Graphics.FromImage(new Bitmap(1, 1));

        public UserControl1()
        {
            InitializeComponent();
            // Setting the font here runs the first layout. A new control gets a content-based size
            // instead of the designer's 14x28.
            LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        [Category("(自定义_隐藏)"), Description("0=无,1=选中(红框),2=鼠标经过(虚框),3=打印(下划线由调用者画)"), DefaultValue(0), DisplayName("(00)显示外框")]
        public int DisplayBox
        {
            get { return isDisplayBox; }
            // The frame does not change the layout, so a repaint is enough.
            set { isDisplayBox = value; this.Invalidate(); }
        }

        [Category("(自定义)"), Description("0-7,X,-(延长线),多个字符为多连音; CRD=名称 为和弦, DRM=名称 为鼓点"), DefaultValue("1"), DisplayName("(01)音符")]
        public string MusicSymbol
        {
            get { return sMusicSymbol; }
            // Content that changes size goes through MyResize, which re-lays out and repaints.
            set { sMusicSymbol = value; MyResize(); }
        }

        [Category("(自定义)"), Description("每个音符一个字符: C,B,A=低三/二/一个八度, 0=中音, 1,2,3=高一/二/三个八度"), DefaultValue("0"), DisplayName("(02)高低八度")]
        public string Sound_level
        {
            get { return sSound_level; }
            set { sSound_level = value; MyResize(); }
        }

        [Category("(自定义)"), Description("几分音符: 4,8,16,32; 比4分音符每短一半加一条下划线"), DefaultValue(4), DisplayName("(03)时值")]
        public int DevidedBy
        {
            get { return nDevidedBy; }
            set { nDevidedBy = value; MyResize(); }
        }

        [Category("(自定义)"), Description("排版时恢复到DevidedBy的时值, 0表示无"), DefaultValue(0), DisplayName("(04)时值备份")]
        public int DevidedByBak
        {
            get { return nDevidedByBak; }
            // Stored only; nothing here draws it, so there is no re-layout.
            set { nDevidedByBak = value; }
        }

        [Category("(自定义)"), Description("附点个数: 0,1,2"), DefaultValue(0), DisplayName("(05)附点")]
        public int AttachingPoint
        {
            get { return nAttachingPoint; }
            set { nAttachingPoint = value; MyResize(); }
        }

        [Category("(自定义)"), Description("每个音符一个字符: 1=升半音(#), A=降半音(b), 2=还原, 其它=无"), DefaultValue(""), DisplayName("(06)升降半音")]
        public string Half_Up_Down
        {
            get { return sHalf_Up_Down; }
            set { sHalf_Up_Down = value; MyResize(); }
        }

        [Category("(自定义)"), Description("音量 0-127"), DefaultValue(127), DisplayName("(07)音量")]
        public int Sound_Volume
        {
            get { return nSound_Volume; }
            // Not drawn, so no re-layout.
            set { nSound_Volume = value; }
        }

        [Category("(自定义)"), Description("音符字体, 装饰音与升降号用其0.6倍大小"), DisplayName("(08)字体")]
        public Font LabelFont
        {
            get { return fLabelFont; }
            set
            {
                fLabelFont = value;
                // The small font is 0.6 of the note font in the same unit; 12 pt gives 7.2 pt. The
                // lyric font is a fixed 11 pixels, whatever the note font is.
                fSmallFont = new Font(value.FontFamily, value.Size * 0.6F, value.Style, value.Unit);
                fWordFont = new Font(value.FontFamily, 11F, FontStyle.Regular, GraphicsUnit.Pixel);
                // Both metric pairs must be set before MyResize below, because MyRender positions
                // every digit with them.
                MyFontMetrics(fLabelFont, out fAsc1, out fCap1);
                MyFontMetrics(fSmallFont, out fAsc2, out fCap2);
                MyResize();
            }
        }

        [Category("(自定义)"), Description("音符、八度点、升降号、附点、音符上装饰的颜色"), DisplayName("(09)音符颜色")]
        public Color ForeColor_Symbol
        {
            get { return cForeColor_Symbol; }
            set { cForeColor_Symbol = value; this.Invalidate(); }
        }

        [Category("(自定义)"), Description("下划线颜色"), DisplayName("(10)下划线颜色")]
        public Color ForeColor_UnderScore
        {
            get { return cForeColor_UnderScore; }
            set { cForeColor_UnderScore = value; this.Invalidate(); }
        }

        [Category("(自定义)"), Description("歌词颜色"), DisplayName("(11)歌词颜色")]
        public Color ForeColor_Word
        {
            get { return cForeColor_Word; }
            set { cForeColor_Word = value; this.Invalidate(); }
        }

        [Category("(自定义)"), Description("左装饰音、和弦叠音、左弧线的颜色"), DisplayName("(12)左装饰颜色")]
        public Color ForeColor_LeftDecorate
        {
            get { return cForeColor_LeftDecorate; }
            set { cForeColor_LeftDecorate = value; this.Invalidate(); }
        }

        [Category("(自定义)"), Description("右装饰音、右弧线的颜色"), DisplayName("(13)右装饰颜色")]
        public Color ForeColor_RightDecorate
        {
            get { return cForeColor_RightDecorate; }
            set { cForeColor_RightDecorate = value; this.Invalidate(); }
        }

        [Category("(自定义)"), Description("0=显示歌词, 1=隐藏歌词"), DefaultValue(0), DisplayName("(14)隐藏歌词")]
        public int HideWords
        {
            get { return nHideWords; }
            // A non-zero value leaves last_word at -1 in MyRender, so the lyric rows drop out of
            // the height.
            set { nHideWords = value; MyResize(); }
        }

        [Category("(自定义)"), Description("第一行歌词"), DefaultValue(""), DisplayName("(15)歌词1")]
        public string Word1
        {
            get { return sWords[0]; }
            // Every lyric setter re-lays out, because the control's height follows the last
            // non-empty lyric line.
            set { sWords[0] = value; MyResize(); }
        }

        [Category("(自定义)"), Description("第二行歌词"), DefaultValue(""), DisplayName("(16)歌词2")]
        public string Word2
        {
            get { return sWords[1]; }
            set { sWords[1] = value; MyResize(); }
        }

        [Category("(自定义)"), Description("第三行歌词"), DefaultValue(""), DisplayName("(17)歌词3")]
        public string Word3
        {
            get { return sWords[2]; }
            set { sWords[2] = value; MyResize(); }
        }

        [Category("(自定义)"), Description("第四行歌词"), DefaultValue(""), DisplayName("(18)歌词4")]
        public string Word4
        {
            get { return sWords[3]; }
            set { sWords[3] = value; MyResize(); }
        }

        [Category("(自定义)"), Description("第五行歌词"), DefaultValue(""), DisplayName("(19)歌词5")]
        public string Word5
        {
            get { return sWords[4]; }
            set { sWords[4] = value; MyResize(); }
        }

        [Category("(自定义)"), Description("第六行歌词"), DefaultValue(""), DisplayName("(20)歌词6")]
        public string Word6
        {
            get { return sWords[5]; }
            set { sWords[5] = value; MyResize(); }
        }

        [Category("(自定义)"), Description("每个音符一项,逗号分隔: Z01延长,Z02加重,Z03保持音,Z04/Z05顿音,R01腹震音,A01-A10笛子类,B01-B08二胡类,A50隐藏主音符,S:字符={字体/大小/样式}; 全0为无"), DefaultValue("000"), DisplayName("(21)音符上装饰1")]
        public string Top_Sound_Remark1
        {
            get { return sTop_Sound_Remark1; }
            set { sTop_Sound_Remark1 = value; MyResize(); }
        }

        [Category("(自定义)"), Description("画在音符上装饰1的上面, 格式同音符上装饰1"), DefaultValue("000"), DisplayName("(22)音符上装饰2")]
        public string Top_Sound_Remark2
        {
            get { return sTop_Sound_Remark2; }
            set { sTop_Sound_Remark2 = value; MyResize(); }
        }

        [Category("(自定义)"), Description("左装饰音到音符的弧线高度, 0=不画"), DefaultValue(10), DisplayName("(23)左弧线高度")]
        public int LeftArcHeight
        {
            get { return nLeftArcHeight; }
            set { nLeftArcHeight = value; MyResize(); }
        }

        [Category("(自定义)"), Description("音符到右装饰音的弧线高度, 0=不画"), DefaultValue(10), DisplayName("(24)右弧线高度")]
        public int RightArcHeight
        {
            get { return nRightArcHeight; }
            set { nRightArcHeight = value; MyResize(); }
        }

        [Category("(自定义)"), Description("YY或空=装饰音, DY=和弦(叠在音符上,带左边线), DY0=和弦(无边线), DRM=鼓点"), DefaultValue(""), DisplayName("(25)左装饰类型")]
        public string LeftDecoratedType
        {
            get { return sLeftDecoratedType; }
            set { sLeftDecoratedType = value; MyResize(); }
        }

        [Category("(自定义)"), Description("左装饰音符串, 每个字符一个音"), DefaultValue(""), DisplayName("(26)左装饰音符")]
        public string LeftDecoratedSound_Symbol
        {
            get { return sLeftDecoratedSound_Symbol; }
            set { sLeftDecoratedSound_Symbol = value; MyResize(); }
        }

        [Category("(自定义)"), Description("左装饰音的高低八度, 每个音一个字符(同高低八度)"), DefaultValue(""), DisplayName("(27)左装饰高低")]
        public string LeftDecoratedSound_Level
        {
            get { return sLeftDecoratedSound_Level; }
            set { sLeftDecoratedSound_Level = value; MyResize(); }
        }

        [Category("(自定义)"), Description("左装饰音时值, 每个音一个数字n(2的n次方分音符,3=8分音符一条下划线)"), DefaultValue("3"), DisplayName("(28)左装饰时值")]
        public string LeftDecoratedSound_DevidedBy
        {
            get { return sLeftDecoratedSound_DevidedBy; }
            set { sLeftDecoratedSound_DevidedBy = value; MyResize(); }
        }

        [Category("(自定义)"), Description("写在左装饰音上面的文字"), DefaultValue(""), DisplayName("(29)左装饰备注")]
        public string LeftDecoratedSound_remark
        {
            get { return sLeftDecoratedSound_remark; }
            set { sLeftDecoratedSound_remark = value; MyResize(); }
        }

        [Category("(自定义)"), Description("左装饰音升降半音, 每个音一个字符(同升降半音)"), DefaultValue(""), DisplayName("(30)左装饰升降")]
        public string LeftHalf_Up_Down
        {
            get { return sLeftHalf_Up_Down; }
            set { sLeftHalf_Up_Down = value; MyResize(); }
        }

        [Category("(自定义)"), Description("左装饰音音量, 每个音3位数字加逗号, 如 040,"), DefaultValue(""), DisplayName("(31)左装饰音量")]
        public string LeftSound_Volume
        {
            get { return sLeftSound_Volume; }
            set { sLeftSound_Volume = value; }
        }

        [Category("(自定义)"), Description("YY或空=装饰音"), DefaultValue(""), DisplayName("(32)右装饰类型")]
        public string RightDecoratedType
        {
            get { return sRightDecoratedType; }
            set { sRightDecoratedType = value; MyResize(); }
        }

        [Category("(自定义)"), Description("右装饰音符串, 每个字符一个音"), DefaultValue(""), DisplayName("(33)右装饰音符")]
        public string RightDecoratedSound_Symbol
        {
            get { return sRightDecoratedSound_Symbol; }
            set { sRightDecoratedSound_Symbol = value; MyResize(); }
        }

        [Category("(自定义)"), Description("右装饰音的高低八度, 每个音一个字符"), DefaultValue(""), DisplayName("(34)右装饰高低")]
        public string RightDecoratedSound_Level
        {
            get { return sRightDecoratedSound_Level; }
            set { sRightDecoratedSound_Level = value; MyResize(); }
        }

        [Category("(自定义)"), Description("右装饰音时值, 每个音一个数字n(同左装饰时值)"), DefaultValue("3"), DisplayName("(35)右装饰时值")]
        public string RightDecoratedSound_DevidedBy
        {
            get { return sRightDecoratedSound_DevidedBy; }
            set { sRightDecoratedSound_DevidedBy = value; MyResize(); }
        }

        [Category("(自定义)"), Description("写在右装饰音上面的文字"), DefaultValue(""), DisplayName("(36)右装饰备注")]
        public string RightDecoratedSound_remark
        {
            get { return sRightDecoratedSound_remark; }
            set { sRightDecoratedSound_remark = value; MyResize(); }
        }

        [Category("(自定义)"), Description("右装饰音升降半音, 每个音一个字符"), DefaultValue(""), DisplayName("(37)右装饰升降")]
        public string RightHalf_Up_Down
        {
            get { return sRightHalf_Up_Down; }
            set { sRightHalf_Up_Down = value; MyResize(); }
        }

        [Category("(自定义)"), Description("右装饰音音量, 每个音3位数字加逗号"), DefaultValue(""), DisplayName("(38)右装饰音量")]
        public string RightSound_Volume
        {
            get { return sRightSound_Volume; }
            set { sRightSound_Volume = value; }
        }

        /// <summary>
        /// 音符(数字)可见顶端离控件顶端的距离; 排版时以此对齐同一行的音符: Top = 行Y - Sound_symbol_top - 4
        /// </summary>
        [Category("(自定义_隐藏)"), Description("音符顶端离控件顶端的距离, 随内容自动计算"), DisplayName("(39)音符顶端")]
        public int Sound_symbol_top
        {
            get { return nSound_symbol_top; }
            // Any value set here is overwritten by the next layout pass.
            set { nSound_symbol_top = value; }
        }

        /// <summary>
        /// "y,行距,条数"; 下划线不是从控件左端画到右端时为 "左移:y:右延长,行距,条数"(打印时由调用者按此画下划线)
        /// </summary>
        [Category("(自定义_隐藏)"), Description("y,行距,条数 或 左移:y:右延长,行距,条数"), DisplayName("(40)下划线信息"), ReadOnly(true)]
        public string MyUnderlineInfo
        {
            // Written only by MyRender.
            get { return sMyUnderlineInfo; }
        }

        [Category("(自定义)"), Description("指定的宽度(按CTL键拖动改变), 0=用标准宽度"), DefaultValue(0), DisplayName("(41)宽度")]
        public int MyWidth
        {
            get { return nMyWidth; }
            // 0 falls back to MyStdWidth in MyRender. The underline end and the right extension in
            // MyUnderlineInfo follow the chosen width.
            set { nMyWidth = value; MyResize(); }
        }

        [Category("(自定义)"), Description("按内容计算的宽度"), DefaultValue(0), DisplayName("(42)标准宽度")]
        public int MyStdWidth
        {
            get { return nMyStdWidth; }
            // Recomputed on every layout pass, so a value set from outside does not last.
            set { nMyStdWidth = value; }
        }

        [Category("(自定义)"), Description("多连音整体相当的几分音符, 0=未设(按4)"), DefaultValue(0), DisplayName("(43)多连音实际时值")]
        public int MyMultiSymbolsStdDevidedBy
        {
            get { return nMyMultiSymbolsStdDevidedBy; }
            set { nMyMultiSymbolsStdDevidedBy = value; this.Invalidate(); }
        }

        [Category("(自定义)"), Description("与前一音符的间隔(像素), 下划线向左延长此距离与前一音符的下划线相连; 0=不相连"), DefaultValue(0), DisplayName("(44)与前音相连间隔")]
        public int MyIsHaveIntervalWithPrevious
        {
            get { return nMyIsHaveIntervalWithPrevious; }
            // Enters MyUnderlineInfo as a leftward shift of the underline start.
            set { nMyIsHaveIntervalWithPrevious = value; MyResize(); }
        }

        [Category("(自定义_隐藏)"), Description("本小节中本音符之前的拍数(4分音符为1)"), DisplayName("(45)之前拍数"), ReadOnly(true)]
        public decimal TotalBeats96BeforeMe
        {
            get { return dTotalBeats96BeforeMe; }
            set { dTotalBeats96BeforeMe = value; }
        }

        [Category("(自定义_隐藏)"), Description("每小节拍数(4分音符为1)"), DisplayName("(46)每小节拍数"), ReadOnly(true)]
        public decimal BeatsPerSection
        {
            get { return dBeatsPerSection; }
            set { dBeatsPerSection = value; }
        }

        /// <summary>
        /// 下划线条数: 比4分音符每短一半加一条, 8->1, 16->2, 32->3
        /// </summary>
        private static int MyUnderlineCount(int devided_by)
        {
            int n = 0;
            // Halves until below 8: 32 runs at 32, 16 and 8, giving 3; 4 gives 0. A value that is
            // not a power of two, such as 12, counts once and stops at 6.
            for (int d = devided_by; d >= 8; d /= 2)
            {
                n++;
            }
            return n;
        }

        /// <summary>
        /// 第i个音的八度: "0"=0, "1".."9"=高, "A","B","C","D"=低1..4; 没有该字符为0
        /// </summary>
        private static int MyLevel(string levels, int i)
        {
            // A levels string shorter than the symbols is allowed; the missing notes are middle
            // octave.
            if (levels == null || i >= levels.Length) return 0;
            char c = levels[i];
            if (c >= '1' && c <= '9') return c - '0';
            // 'A' to 'D' give -1 to -4. Any other character, '0' included, finds no match (-1) and
            // yields -(0) = 0.
            return -("ABCD".IndexOf(c) + 1);
        }

        private static string MyHalfMark(string halfs, int i)
        {
            if (halfs == null || i >= halfs.Length) return "";
            int n = "1A2".IndexOf(halfs[i]);
            // The position in "1A2" selects the mark at the same position: '1' gives #, 'A' gives
            // b, '2' gives ♮.
            return n < 0 ? "" : "#b♮".Substring(n, 1);
        }

        private static void MyLevelRange(int count, string levels, ref int up, ref int down)
        {
            // up collects the highest level and down the deepest low level as a positive count.
            // Both start from the caller's values, so left and right graces can be merged into one
            // pair, and neither result goes below zero.
            for (int i = 0; i < count; i++)
            {
                int lv = MyLevel(levels, i);
                up = Math.Max(up, lv);
                down = Math.Max(down, -lv);
            }
        }

        private static float MyTextWidth(string s, Font f)
        {
            // GenericTypographic drops GDI+ padding, so widths match the DrawString calls, which
            // use the same format.
            return p_g_measure.MeasureString(s, f, PointF.Empty, StringFormat.GenericTypographic).Width;
        }

        private static void MyFontMetrics(Font f, out float asc, out float cap)
        {
            FontFamily ff = f.FontFamily;
            float h = f.GetHeight(p_g_measure);
            float ls = ff.GetLineSpacing(f.Style);
            // asc scales the font's pixel line height by cell ascent over line spacing, giving the
            // distance from the drawing origin down to the baseline.
            asc = h * ff.GetCellAscent(f.Style) / ls;
            // Scales the em height to pixels, then by 0.72, to get the digit height stored in cap.
            cap = h * ff.GetEmHeight(f.Style) / ls * 0.72F;
        }

        /// <summary>
        /// 第i个音上的装饰代码; 全0与A50(不画)为空
        /// </summary>
        private static string MyRemarkItem(string remark, int i)
        {
            string s = MainX.GetColumn(remark, i, ",");
            // The test runs on the text before "=". Both "000" and "0" reduce to nothing after
            // trimming zeros, while "S:x={...}" keeps "S:x". A50 returns empty because it hides
            // the digit rather than drawing a mark.
            if (s == "A50" || MainX.GetColumn(s, 0, "=").Trim('0') == "") return "";
            return s;
        }

        /// <summary>
        /// "S:字符={字体/大小/样式}" 的字体, 没写大小按12
        /// </summary>
        private static Font MyRemarkFont(string item)
        {
            // "S:p={Arial/14/Bold}" gives the spec "Arial/14/Bold", size "14" and style "Bold". A
            // size that is missing or not positive becomes "12", and a missing style becomes
            // Regular.
            string spec = MainX.GetColumn(MainX.GetColumn(item, 1, "={"), 0, "}");
            string size = MainX.GetColumn(spec, 1, "/");
            if (MainX.MyConvertToDecimal(size) <= 0) size = "12";
            string style = MainX.GetColumn(spec, 2, "/");
            return MainX.getFontFromString(item, size, style == "" ? "Regular" : style);
        }

        private float MyRemarkRowHeight(string remark, int count)
        {
            float h = 0;
            for (int i = 0; i < count; i++)
            {
                string s = MyRemarkItem(remark, i);
                if (s == "") continue;
                // A row stays 0 high when no note in it has a remark, so it takes no space.
                // Otherwise it is at least one lyric line high, and taller for a larger "S:" font.
                h = Math.Max(h, p_word_line_height);
                if (s.IndexOf("S:") == 0) h = Math.Max(h, MyRemarkFont(s).GetHeight(p_g_measure));
            }
            return h;
        }

        private void MyDrawRemark(Graphics g, string item, float cx, float top, float h)
        {
            if (item == "") return;
            Brush b = new SolidBrush(cForeColor_Symbol);
            Pen p = new Pen(cForeColor_Symbol, 1F);
            // Drawn shapes are centred on cy, the middle of the row; text is drawn from the row
            // top.
            float cy = top + h / 2;
            string code = item.Length > 3 ? item.Substring(0, 3) : item;
            // Checked on the whole item before the three-character code, because an S: item's code
            // would be "S:" plus its first character.
            if (item.IndexOf("S:") == 0)
            {
                string s = MainX.GetColumn(item.Substring(2), 0, "={");
                Font f = MyRemarkFont(item);
                g.DrawString(s, f, b, cx - MyTextWidth(s, f) / 2, top, StringFormat.GenericTypographic);
            }
            else if (code == "Z01")  //延长
            {
                g.DrawArc(p, cx - 5, cy - 3, 10, 10, 180, 180);
                g.FillEllipse(b, cx - 1, cy + 1, 2.5F, 2.5F);
            }
            else if (code == "Z04")  //顿音1
            {
                g.FillPolygon(b, new PointF[] { new PointF(cx - 2, cy - 3), new PointF(cx + 2, cy - 3), new PointF(cx, cy + 4) });
            }
            else if (code == "Z05")  //顿音2
            {
                g.FillEllipse(b, cx - 1.5F, cy, 3, 3);
            }
            else if (code == "A02" || code == "A03")  //上波音,下波音
            {
                g.DrawLines(p, new PointF[] { new PointF(cx - 6, cy + 2), new PointF(cx - 3, cy - 2), new PointF(cx, cy + 2), new PointF(cx + 3, cy - 2), new PointF(cx + 6, cy + 2) });
                if (code == "A03") g.DrawLine(p, cx, cy - 5, cx, cy + 5);
            }
            else if (code == "A10")  //半孔指
            {
                g.DrawEllipse(p, cx - 4, cy - 4, 8, 8);
                g.FillPie(b, cx - 4, cy - 4, 8, 8, 90, 180);
            }
            else
            {
                int n = p_remark_texts.IndexOf(code + "=");
                // A code not in the table draws its raw item text.
                string s = n < 0 ? item : MainX.GetColumn(p_remark_texts.Substring(n + 4), 0, ",");
                g.DrawString(s, fWordFont, b, cx - MyTextWidth(s, fWordFont) / 2, top, StringFormat.GenericTypographic);
            }
        }

        /// <summary>
        /// 画装饰音(小号字), 返回画完后的x; vt为装饰音数字的可见顶端
        /// </summary>
        private float MyDrawGraces(Graphics g, bool bDraw, string syms, string levels, string halfs, string divs, float x, float vt, Color c)
        {
            Brush b = new SolidBrush(c);
            Pen p = new Pen(c, 1F);
            // Baseline of the grace digits. vt is their visible top.
            float bl = vt + fCap2;
            for (int i = 0; i < syms.Length; i++)
            {
                string hm = MyHalfMark(halfs, i);
                if (hm != "")
                {
                    // The origin is asc above the baseline and the digit top is cap above it.
                    // Drawing at vt - (asc - cap) therefore puts the digit's top exactly at vt.
                    if (bDraw) g.DrawString(hm, fSmallFont, b, x, vt - (fAsc2 - fCap2), StringFormat.GenericTypographic);
                    x += MyTextWidth(hm, fSmallFont);
                }
                string ch = syms.Substring(i, 1);
                // An extension mark "-" is measured as "0", so its bar is as wide as a digit.
                float w = MyTextWidth(ch == "-" ? "0" : ch, fSmallFont);
                int lv = MyLevel(levels, i);
                // One duration digit per grace. When there are fewer digits than graces, the last
                // one is reused: "32" with three graces gives 3, 2, 2.
                string sd = divs == null || divs == "" ? "" : divs.Substring(Math.Min(i, divs.Length - 1), 1);
                // Digit n gives n - 2 underlines: 3 (eighth) gives 1, 4 gives 2, 2 or less gives
                // 0.
                int ul = Math.Max(0, MainX.MyConvertToInt32(sd) - 2);
                if (bDraw)
                {
                    if (ch == "-") g.FillRectangle(b, x + 1, vt + fCap2 / 2, w - 2, 1.5F);
                    else g.DrawString(ch, fSmallFont, b, x, vt - (fAsc2 - fCap2), StringFormat.GenericTypographic);
                    // High dots stack upward from 3 px above the top. Underlines run 2 px apart
                    // under the baseline, and low dots continue below the last underline.
                    for (int k = 0; k < lv; k++) g.FillEllipse(b, x + w / 2 - 1, vt - 3 - 3 * k, 2, 2);
                    for (int k = 0; k < ul; k++) g.DrawLine(p, x, bl + 1 + 2 * k, x + w, bl + 1 + 2 * k);
                    for (int k = 0; k < -lv; k++) g.FillEllipse(b, x + w / 2 - 1, bl + 2 + 2 * ul + 3 * k, 2, 2);
                }
                // 1 px gap between graces. The measuring pass advances x exactly like the drawing
                // pass, so the returned end point is the same for both.
                x += w + 1;
            }
            return x;
        }

        /// <summary>
        /// 计算布局(尺寸, Sound_symbol_top, MyUnderlineInfo, MyStdWidth), bDraw时同时画出
        /// </summary>
        private void MyRender(Graphics g, bool bDraw)
        {
            int i, k;
            // "CRD=Am" shows "Am" as one symbol with no octave dots. Text without "=" and three
            // characters long is a three-note tuplet.
            bool is_name = sMusicSymbol.IndexOf("=") >= 0;   //CRD=,DRM= 只显示名称
            string syms = is_name ? sMusicSymbol.Substring(sMusicSymbol.IndexOf("=") + 1) : sMusicSymbol;
            int n_syms = is_name ? 1 : syms.Length;
            bool is_chord = sLeftDecoratedType == "DY" || sLeftDecoratedType == "DY0" || sLeftDecoratedType == "DRM";
            // For chord types, the left symbols become digits stacked above the first note instead
            // of left graces. Names get no stack.
            string stack = is_chord && !is_name ? sLeftDecoratedSound_Symbol : "";
            bool is_left_line = stack != "" && sLeftDecoratedType == "DY";
            string l_grace = is_chord ? "" : sLeftDecoratedSound_Symbol;
            string r_grace = sRightDecoratedSound_Symbol;
            // Wrapping in commas matches A50 only as a whole item in either list: "000,A50"
            // becomes ",000,A50,,", which contains ",A50,". A hidden note is still laid out, only
            // drawn in light grey.
            bool is_hidden = ("," + sTop_Sound_Remark1 + "," + sTop_Sound_Remark2 + ",").IndexOf(",A50,") >= 0;

            // 纵向
            int up = 0, down = 0, st_up = 0, st_down = 0, g_up = 0, g_down = 0, g_ul = 0;
            if (!is_name) MyLevelRange(n_syms, sSound_level, ref up, ref down);
            MyLevelRange(stack.Length, sLeftDecoratedSound_Level, ref st_up, ref st_down);
            MyLevelRange(l_grace.Length, sLeftDecoratedSound_Level, ref g_up, ref g_down);
            // Left and right graces share g_up and g_down, so both sides reserve the same vertical
            // room.
            MyLevelRange(r_grace.Length, sRightDecoratedSound_Level, ref g_up, ref g_down);
            // Only the duration digits of sides that have graces count. Each digit contributes its
            // value minus 2 underlines, and the largest wins.
            foreach (char c in (l_grace == "" ? "" : sLeftDecoratedSound_DevidedBy) + (r_grace == "" ? "" : sRightDecoratedSound_DevidedBy))
            {
                g_ul = Math.Max(g_ul, MainX.MyConvertToInt32(c.ToString()) - 2);
            }
            int ul = MyUnderlineCount(nDevidedBy);
            // Each stacked row is a digit height plus 3, plus room for the stack's own dots. With
            // cap 12 and one high level this is 12 + 3 + 4 = 19.
            float st_pitch = fCap1 + 3 + p_dot_step * (st_up + st_down);
            float above_main = up * p_dot_step + (up > 0 ? 2 : 0) + stack.Length * st_pitch + (is_left_line ? 1 : 0);
            float l_arc = l_grace != "" ? nLeftArcHeight / 2F : 0;
            float r_arc = r_grace != "" ? nRightArcHeight / 2F : 0;
            bool is_g_remark = (l_grace != "" && sLeftDecoratedSound_remark != "") || (r_grace != "" && sRightDecoratedSound_remark != "");
            // Graces sit half a small digit higher than the main digit. Their upper room is that
            // half, 3 per high dot, 2 more, the taller arc half, and a lyric line if either side
            // has a remark.
            float above_grace = (l_grace + r_grace) == "" ? 0 : fCap2 / 2 + g_up * 3 + 2 + Math.Max(l_arc, r_arc) + (is_g_remark ? p_word_line_height : 0);

            float h_r2 = MyRemarkRowHeight(sTop_Sound_Remark2, n_syms);
            float h_r1 = MyRemarkRowHeight(sTop_Sound_Remark1, n_syms);
            bool is_tuplet = n_syms >= 2;
            // The tuplet number row lies below both remark rows. Remark 2 starts at 1 and remark 1
            // at 1 + h_r2.
            float tup_top = 1 + h_r2 + h_r1;
            // Rounded up so that Sound_symbol_top, the int of vt, matches the drawn position
            // exactly. Example: a single note one octave up with no remarks has above_main 4 + 2 =
            // 6, so vt = ceil(1 + 6) = 7.
            float vt = (float)Math.Ceiling(tup_top + (is_tuplet ? fCap2 + 6 : 0) + Math.Max(above_main, above_grace));
            float bl = vt + fCap1;
            int ul_y = (int)Math.Round(bl + 2);
            float gvt = vt - fCap2 / 2;
            // Below the underline start come 3 px per underline, then 4 px per low octave dot.
            float bottom = ul_y + p_underline_step * ul + p_dot_step * down;
            if ((l_grace + r_grace) != "") bottom = Math.Max(bottom, gvt + fCap2 + 3 + 2 * g_ul + 3 * g_down);
            int last_word = -1;
            // A blank line before the last filled one still takes a row: Word1 empty and Word2
            // "la" give last_word 1 and two rows.
            for (k = 0; k < 6 && nHideWords == 0; k++)
            {
                if (!string.IsNullOrEmpty(sWords[k])) last_word = k;
            }
            // Lyrics start at least 18 below the baseline, and at least 1 below everything else.
            float word_top = Math.Max(bl + 18, bottom + 1);
            if (last_word >= 0) bottom = word_top + p_word_line_height * (last_word + 1);

            // 横向
            Brush b_sym = new SolidBrush(is_hidden ? Color.LightGray : cForeColor_Symbol);
            Brush b_left = new SolidBrush(cForeColor_LeftDecorate);
            Pen p_left = new Pen(cForeColor_LeftDecorate, 1F);
            // With a chord line, the content starts at 4 to leave room for the line drawn at x 2.
            float x = is_left_line ? 4 : 1;
            x = MyDrawGraces(g, bDraw, l_grace, sLeftDecoratedSound_Level, sLeftHalf_Up_Down, sLeftDecoratedSound_DevidedBy, x, gvt, cForeColor_LeftDecorate);
            float l_grace_end = x;
            // The underline starts where the left graces end, or at 0 when there are none.
            int x0 = l_grace == "" ? 0 : (int)x;
            float first_cx = x, last_cx = x, syms_x = x;
            for (i = 0; i < n_syms; i++)
            {
                string ch = is_name ? syms : syms.Substring(i, 1);
                // An accidental comes before its digit in the small font and advances x.
                string hm = is_name ? "" : MyHalfMark(sHalf_Up_Down, i);
                if (hm != "")
                {
                    if (bDraw) g.DrawString(hm, fSmallFont, b_sym, x, vt - (fAsc2 - fCap2), StringFormat.GenericTypographic);
                    x += MyTextWidth(hm, fSmallFont);
                }
                float w = MyTextWidth(ch == "-" ? "0" : ch, fLabelFont);
                float cx = x + w / 2;
                if (i == 0) first_cx = cx;
                last_cx = cx;
                if (bDraw)
                {
                    int lv = is_name ? 0 : MyLevel(sSound_level, i);
                    if (ch == "-") g.FillRectangle(b_sym, x + 1, vt + fCap1 / 2 - 1, w - 2, 2);
                    else g.DrawString(ch, fLabelFont, b_sym, x, vt - (fAsc1 - fCap1), StringFormat.GenericTypographic);
                    // High dots rise from 5 above the digit top. Low dots start below the last
                    // underline, which matches the bottom computed earlier.
                    for (k = 0; k < lv; k++) g.FillEllipse(b_sym, cx - 1.5F, vt - 5 - p_dot_step * k, 3, 3);
                    for (k = 0; k < -lv; k++) g.FillEllipse(b_sym, cx - 1.5F, ul_y + p_underline_step * ul + p_dot_step * k, 3, 3);
                    MyDrawRemark(g, MyRemarkItem(sTop_Sound_Remark1, i), cx, 1 + h_r2, h_r1);
                    MyDrawRemark(g, MyRemarkItem(sTop_Sound_Remark2, i), cx, 1, h_r2);
                    // 和弦叠音: 从上到下按字符串顺序叠在第一个音上面
                    for (k = 0; i == 0 && k < stack.Length; k++)
                    {
                        // Row k = 0 is the highest. Rows sit above the first digit's high dots,
                        // and each row is shifted down by its own high dots so they fit inside its
                        // pitch.
                        float row_vt = vt - up * p_dot_step - (up > 0 ? 2 : 0) - (stack.Length - k) * st_pitch + st_up * p_dot_step;
                        int slv = MyLevel(sLeftDecoratedSound_Level, k);
                        string sc = stack.Substring(k, 1);
                        g.DrawString(sc, fLabelFont, b_left, cx - MyTextWidth(sc, fLabelFont) / 2, row_vt - (fAsc1 - fCap1), StringFormat.GenericTypographic);
                        for (int m = 0; m < slv; m++) g.FillEllipse(b_left, cx - 1.5F, row_vt - 5 - p_dot_step * m, 3, 3);
                        for (int m = 0; m < -slv; m++) g.FillEllipse(b_left, cx - 1.5F, row_vt + fCap1 + 1 + p_dot_step * m, 3, 3);
                    }
                }
                x += w;
            }
            // Each augmentation dot takes 5 px and sits at mid-digit height.
            for (k = 0; k < nAttachingPoint; k++)
            {
                if (bDraw) g.FillEllipse(b_sym, x + 2, vt + fCap1 / 2 - 1.5F, 3, 3);
                x += 5;
            }
            if (bDraw && is_tuplet)  //多连音: 弧线和音符个数
            {
                string sn = n_syms.ToString();
                Pen p_sym = new Pen(cForeColor_Symbol, 1F);
                // The arc spans the digits and their dots. The rectangle filled with the
                // background colour then clears the arc behind the centred count.
                g.DrawArc(p_sym, syms_x, tup_top + fCap2 / 2 + 2, x - syms_x, fCap2 + 4, 180, 180);
                g.FillRectangle(new SolidBrush(this.BackColor), (syms_x + x) / 2 - MyTextWidth(sn, fSmallFont) / 2 - 1, tup_top, MyTextWidth(sn, fSmallFont) + 2, fCap2 + 3);
                g.DrawString(sn, fSmallFont, b_sym, (syms_x + x) / 2 - MyTextWidth(sn, fSmallFont) / 2, tup_top - (fAsc2 - fCap2) + 1, StringFormat.GenericTypographic);
            }
            x += 1;
            float r_grace_x = x;
            x = MyDrawGraces(g, bDraw, r_grace, sRightDecoratedSound_Level, sRightHalf_Up_Down, sRightDecoratedSound_DevidedBy, x, gvt, cForeColor_RightDecorate);
            // The standard width ends 1 px after the right graces, and lyrics wider than the note
            // widen it further.
            float std = x + 1;
            float[] word_x = new float[6];
            for (k = 0; k <= last_word; k++)
            {
                float ww = MyTextWidth(sWords[k] ?? "", fWordFont);
                // Each lyric is centred on the first digit and clamped at the left edge.
                word_x[k] = Math.Max(0, first_cx - ww / 2);
                std = Math.Max(std, word_x[k] + ww + 1);
            }

            nMyStdWidth = (int)Math.Ceiling(std);
            // MyWidth changes only the displayed width. MyStdWidth is always the content width.
            int width = nMyWidth > 0 ? nMyWidth : nMyStdWidth;
            // With right graces, the underlines stop where those graces begin.
            int x_end = r_grace == "" ? width : (int)r_grace_x;
            int l_shift = x0 - nMyIsHaveIntervalWithPrevious;
            int r_ext = x_end - l_shift - width;
            // With no left grace and no interval, l_shift and r_ext are 0, giving just "y,3,n",
            // e.g. "27,3,1". With left graces ending at 20 and an interval of 6, l_shift is 14;
            // with no right grace, r_ext is -14, giving "14:27:-14,3,1".
            sMyUnderlineInfo = (l_shift == 0 && r_ext == 0 ? ul_y.ToString() : l_shift + ":" + ul_y + ":" + r_ext) + "," + p_underline_step + "," + ul;
            nSound_symbol_top = (int)vt;
            if (this.Width != width) this.Width = width;
            // Sizes are set only when they differ, which avoids a resize, and its relayout, on
            // every pass. The height adds 2 below the content.
            if (this.Height != (int)Math.Ceiling(bottom) + 2) this.Height = (int)Math.Ceiling(bottom) + 2;
            // The measuring pass from MyResize ends here, once all layout values are set.
            if (!bDraw) return;

            Pen p_ul = new Pen(cForeColor_UnderScore, 1F);
            for (k = 0; k < ul && isDisplayBox != 3; k++)  //打印时下划线由调用者按MyUnderlineInfo画
            {
                // Lines run from x0 to x_end - 1, 3 px apart.
                g.DrawLine(p_ul, x0, ul_y + p_underline_step * k, x_end - 1, ul_y + p_underline_step * k);
            }
            Brush b_word = new SolidBrush(cForeColor_Word);
            for (k = 0; k <= last_word; k++)
            {
                // Lyric line k is drawn 12 px below line k - 1, starting at word_top.
                g.DrawString(sWords[k] ?? "", fWordFont, b_word, word_x[k], word_top + p_word_line_height * k, StringFormat.GenericTypographic);
            }
            if (is_left_line)
            {
                // The chord line runs at x 2 from the top of the stacked rows down to the main
                // baseline.
                g.DrawLine(p_left, 2, vt - above_main, 2, bl);
            }
            // Top of the grace area, above the graces' high dots.
            float g_top = gvt - g_up * 3 - 2;
            if (l_arc > 0)
            {
                // The upper half of an ellipse 2 × l_arc high, from the middle of the left graces
                // to the centre of the first digit. Its peak rises l_arc above g_top.
                g.DrawArc(p_left, (1 + l_grace_end) / 2, g_top - l_arc, first_cx - (1 + l_grace_end) / 2, l_arc * 2, 180, 180);
            }
            if (r_arc > 0)
            {
                // Mirrors the left arc, from the centre of the last digit to the middle of the
                // right graces.
                g.DrawArc(new Pen(cForeColor_RightDecorate, 1F), last_cx, g_top - r_arc, (r_grace_x + x) / 2 - last_cx, r_arc * 2, 180, 180);
            }
            if (l_grace != "" && sLeftDecoratedSound_remark != "")
            {
                // The grace remark sits one lyric line above the arc's peak.
                g.DrawString(sLeftDecoratedSound_remark, fWordFont, b_left, 1, g_top - l_arc - p_word_line_height, StringFormat.GenericTypographic);
            }
            if (r_grace != "" && sRightDecoratedSound_remark != "")
            {
                g.DrawString(sRightDecoratedSound_remark, fWordFont, new SolidBrush(cForeColor_RightDecorate), r_grace_x, g_top - r_arc - p_word_line_height, StringFormat.GenericTypographic);
            }
        }

        /// <summary>
        /// 内容改变: 重新计算尺寸、音符顶端、下划线信息并重画
        /// </summary>
        private void MyResize()
        {
            // Until LabelFont is set, the fonts are null and the metrics zero, so there is nothing
            // to lay out.
            if (fLabelFont == null) return;
            // The measuring pass sets the size and positions without drawing; Invalidate then asks
            // Paint to draw with the same layout.
            MyRender(p_g_measure, false);
            this.Invalidate();
        }

        private void UserControl1_Load(object sender, System.EventArgs e)
        {
            // 可拖动
            this.Cursor = System.Windows.Forms.Cursors.SizeAll;
        }

        private void UserControl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            MyRender(e.Graphics, true);
            // Smoothing is switched off before the frame so its 1 px lines stay sharp.
            e.Graphics.SmoothingMode = SmoothingMode.None;
            // 与UserControl2一样: 1为红色实线框, 2为黑色虚线框, 其它(含打印用的3)不画框
            if (isDisplayBox == 1)
            {
                e.Graphics.DrawRectangle(new Pen(Color.Red, red_rect_thick), 0, 0, this.Width - red_rect_thick, this.Height - red_rect_thick);
            }
            else if (isDisplayBox == 2)
            {
                Pen pen2 = new Pen(Color.Black, red_rect_thick);
                pen2.DashStyle = DashStyle.Dot;
                e.Graphics.DrawRectangle(pen2, 0, 0, this.Width - red_rect_thick, this.Height - red_rect_thick);
            }
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UserControl1
            // 
            // 尺寸由内容计算, 不随字体缩放
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.DoubleBuffered = true;
            this.Name = "UserControl1";
            this.Size = new System.Drawing.Size(14, 28);
            this.Load += new System.EventHandler(this.UserControl1_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UserControl1_Paint);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
