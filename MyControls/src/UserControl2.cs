/*
 * A designer-editable header block for a score that paints instrument name, tempo, key and time
 * signature as text. Its designer labels stay invisible and serve as position and font anchors:
 * Paint draws each string at a label's location, reads the label's auto-sized right edge to set
 * the control's width, then draws an optional border. Every property setter stores its value and
 * calls Invalidate, so all visible output comes from UserControl2_Paint. The constructor fills the
 * static instrument list that the InstrumentNo setter looks up, and Load records the background
 * colour that Paint restores.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MyControls
{
    public partial class UserControl2 : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Separator used both to build p_instrument_names and to split it in the InstrumentNo
        /// setter; the two uses must match for lookups to work.
        /// </summary>
        public static string p_sReturn = "\n\r";
        /// <summary>
        /// Colour of all painted text and of the time-signature fraction bar.
        /// </summary>
        private Color cForeColor_Word = System.Drawing.Color.YellowGreen;
        /// <summary>
        /// Pen width for the border, also subtracted from the rectangle size in Paint.
        /// </summary>
        private int red_rect_thick = 1;
        /// <summary>
        /// Text painted on the first row; set by the InstrumentNo setter, and public, so it can
        /// also be assigned directly.
        /// </summary>
        public string InstrumentName = "钢琴";
        private string sBaseTone = "C";			// 如: D
        private string sBeatStruct = "2/4";			// 如: 2/4, 4/4, 7/8
        /// <summary>
        /// Read by Paint as visibility flags: containing H1, H2, H3 or H4 in any case hides
        /// instrument, tempo, key or beat structure respectively.
        /// </summary>
        private string sBigBaseTone = "C";
        private int nBeatsPerMinute = 96;
        /// <summary>
        /// One "NNN,name" line per instrument separated by p_sReturn; every constructor call
        /// rebuilds it, so all instances share the same text.
        /// </summary>
        public static string p_instrument_names;
        /// <summary>
        /// Background captured in Load and put back by Paint whenever at least one item is shown.
        /// </summary>
        public System.Drawing.Color old_bk_color;
        /// <summary>
        /// SeaShell background applied by Paint when every item is hidden and the control has
        /// shrunk to 4 pixels.
        /// </summary>
        public System.Drawing.Color new_bk_color;

        /// <summary>
        /// Entries are numbered from 001 while InstrumentNo counts from 0, so InstrumentNo 0
        /// selects line "001".
        /// </summary>
        public UserControl2()
        {
            InitializeComponent();

            string aStr = "";
            aStr += "001,钢琴(壮丽的)" + UserControl2.p_sReturn;
            aStr += "002,钢琴(明亮的)" + UserControl2.p_sReturn;
            aStr += "003,电钢琴(壮丽的)" + UserControl2.p_sReturn;
            aStr += "004,钢琴(酒吧的)" + UserControl2.p_sReturn;
            aStr += "005,钢琴(罗得斯)" + UserControl2.p_sReturn;
            aStr += "006,电钢琴(合唱的)" + UserControl2.p_sReturn;
            aStr += "007,古钢琴1" + UserControl2.p_sReturn;
            aStr += "008,古钢琴2" + UserControl2.p_sReturn;
            aStr += "009,钟琴" + UserControl2.p_sReturn;
            aStr += "010,钢片琴1" + UserControl2.p_sReturn;
            aStr += "011,音乐盒" + UserControl2.p_sReturn;
            aStr += "012,钢片琴2" + UserControl2.p_sReturn;
            aStr += "013,木琴1" + UserControl2.p_sReturn;
            aStr += "014,木琴2" + UserControl2.p_sReturn;
            aStr += "015,钟琴" + UserControl2.p_sReturn;
            aStr += "016,杨琴" + UserControl2.p_sReturn;
            aStr += "017,管风琴" + UserControl2.p_sReturn;
            aStr += "018,管风琴(敲击的)" + UserControl2.p_sReturn;
            aStr += "019,管风琴(摇滚的)" + UserControl2.p_sReturn;
            aStr += "020,管风琴(教堂的)" + UserControl2.p_sReturn;
            aStr += "021,簧风琴" + UserControl2.p_sReturn;
            aStr += "022,手风琴" + UserControl2.p_sReturn;
            aStr += "023,口琴" + UserControl2.p_sReturn;
            aStr += "024,手风琴(探戈舞的)" + UserControl2.p_sReturn;
            aStr += "025,吉他(尼龙弦)" + UserControl2.p_sReturn;
            aStr += "026,吉他(钢丝弦)" + UserControl2.p_sReturn;
            aStr += "027,电吉他(爵士乐的)" + UserControl2.p_sReturn;
            aStr += "028,电吉他(干净的)" + UserControl2.p_sReturn;
            aStr += "029,电吉他(沙哑的)" + UserControl2.p_sReturn;
            aStr += "030,电吉他(热烈的)" + UserControl2.p_sReturn;
            aStr += "031,电吉他(失真的)" + UserControl2.p_sReturn;
            aStr += "032,电贝司(合音的)" + UserControl2.p_sReturn;
            aStr += "033,贝司" + UserControl2.p_sReturn;
            aStr += "034,电贝司(手指弹奏)" + UserControl2.p_sReturn;
            aStr += "035,电贝司(匹克弹奏)" + UserControl2.p_sReturn;
            aStr += "036,电贝司(干净的)" + UserControl2.p_sReturn;
            aStr += "037,电贝司(敲击的)1" + UserControl2.p_sReturn;
            aStr += "038,电贝司(敲击的)2" + UserControl2.p_sReturn;
            aStr += "039,合成器贝司1" + UserControl2.p_sReturn;
            aStr += "040,合成器贝司2" + UserControl2.p_sReturn;
            aStr += "041,小提琴" + UserControl2.p_sReturn;
            aStr += "042,中提琴" + UserControl2.p_sReturn;
            aStr += "043,大提琴" + UserControl2.p_sReturn;
            aStr += "044,低音提琴" + UserControl2.p_sReturn;
            aStr += "045,弦乐(散弓)" + UserControl2.p_sReturn;
            aStr += "046,弦乐(拨弦)" + UserControl2.p_sReturn;
            aStr += "047,竖琴" + UserControl2.p_sReturn;
            aStr += "048,定音鼓" + UserControl2.p_sReturn;
            aStr += "049,弦乐全体1" + UserControl2.p_sReturn;
            aStr += "050,弦乐全体2" + UserControl2.p_sReturn;
            aStr += "051,合成器(弦乐)1" + UserControl2.p_sReturn;
            aStr += "052,合成器(弦乐)2" + UserControl2.p_sReturn;
            aStr += "053,合成器(合唱)" + UserControl2.p_sReturn;
            aStr += "054,哆(人声)" + UserControl2.p_sReturn;
            aStr += "055,合成器(人声)" + UserControl2.p_sReturn;
            aStr += "056,管弦乐全体" + UserControl2.p_sReturn;
            aStr += "057,小号" + UserControl2.p_sReturn;
            aStr += "058,长号" + UserControl2.p_sReturn;
            aStr += "059,低音号" + UserControl2.p_sReturn;
            aStr += "060,小号(加弱音器)" + UserControl2.p_sReturn;

            aStr += "061,法国圆号" + UserControl2.p_sReturn;
            aStr += "062,铜管乐器" + UserControl2.p_sReturn;
            aStr += "063,合成器(铜管乐器)1" + UserControl2.p_sReturn;
            aStr += "064,合成器(铜管乐器)2" + UserControl2.p_sReturn;
            aStr += "065,高音萨克斯" + UserControl2.p_sReturn;
            aStr += "066,Alto萨克斯" + UserControl2.p_sReturn;
            aStr += "067,Tenor萨克斯" + UserControl2.p_sReturn;
            aStr += "068,中音萨克斯" + UserControl2.p_sReturn;
            aStr += "069,双簧管" + UserControl2.p_sReturn;
            aStr += "070,英国管" + UserControl2.p_sReturn;
            aStr += "071,巴松管" + UserControl2.p_sReturn;
            aStr += "072,单簧管" + UserControl2.p_sReturn;
            aStr += "073,短笛" + UserControl2.p_sReturn;
            aStr += "074,长笛" + UserControl2.p_sReturn;
            aStr += "075,合成器笛(回忆的)" + UserControl2.p_sReturn;
            aStr += "076,排箫" + UserControl2.p_sReturn;
            aStr += "077,吹瓶口" + UserControl2.p_sReturn;
            aStr += "078,日本笛" + UserControl2.p_sReturn;
            aStr += "079,口哨" + UserControl2.p_sReturn;
            aStr += "080,埙" + UserControl2.p_sReturn;

            aStr += "081,合成器LD1(适度的)" + UserControl2.p_sReturn;
            aStr += "082,合成器LD2(锯齿的)" + UserControl2.p_sReturn;
            aStr += "083,合成器LD3(汽笛的)" + UserControl2.p_sReturn;
            aStr += "084,合成器LD4(莺歌唱的)" + UserControl2.p_sReturn;
            aStr += "085,合成器LD5(精灵的)" + UserControl2.p_sReturn;
            aStr += "086,合成器LD6(歌唱的)" + UserControl2.p_sReturn;
            aStr += "087,合成器LD7(五度音)" + UserControl2.p_sReturn;
            aStr += "088,合成器LD8(超级贝司)" + UserControl2.p_sReturn;
            aStr += "089,合成器(PD1) (歌唱新年)" + UserControl2.p_sReturn;
            aStr += "090,合成器(PD2) (温情的)" + UserControl2.p_sReturn;
            aStr += "091,合成器(PD3) (多音合成)" + UserControl2.p_sReturn;
            aStr += "092,合成器(PD4) (合唱)" + UserControl2.p_sReturn;
            aStr += "093,合成器(PD5) (温和的)" + UserControl2.p_sReturn;
            aStr += "094,合成器(PD6) (光泽的)" + UserControl2.p_sReturn;
            aStr += "095,合成器(PD7) (多彩的)" + UserControl2.p_sReturn;
            aStr += "096,合成器(PD8) (平静的)" + UserControl2.p_sReturn;
            aStr += "097,合成器FX1(雨点的)" + UserControl2.p_sReturn;
            aStr += "098,合成器FX2(多音素的)" + UserControl2.p_sReturn;
            aStr += "099,合成器FX3(清澈的)" + UserControl2.p_sReturn;
            aStr += "100,合成器FX4(和谐的)" + UserControl2.p_sReturn;
            aStr += "101,合成器FX5(明亮的)" + UserControl2.p_sReturn;
            aStr += "102,合成器FX6(神秘的)" + UserControl2.p_sReturn;
            aStr += "103,合成器FX7(回声)" + UserControl2.p_sReturn;
            aStr += "104,合成器FX8(星光的)" + UserControl2.p_sReturn;
            aStr += "105,印度锡塔琴" + UserControl2.p_sReturn;
            aStr += "106,班卓琴" + UserControl2.p_sReturn;
            aStr += "107,日本三味弦" + UserControl2.p_sReturn;
            aStr += "108,筝" + UserControl2.p_sReturn;
            aStr += "109,非洲克林巴琴" + UserControl2.p_sReturn;
            aStr += "110,苏格兰风笛" + UserControl2.p_sReturn;
            aStr += "111,小提琴" + UserControl2.p_sReturn;
            aStr += "112,风笛" + UserControl2.p_sReturn;
            aStr += "113,编钟" + UserControl2.p_sReturn;
            aStr += "114,铁皮角" + UserControl2.p_sReturn;
            aStr += "115,钢鼓" + UserControl2.p_sReturn;
            aStr += "116,木鱼" + UserControl2.p_sReturn;
            aStr += "117,大鼓" + UserControl2.p_sReturn;
            aStr += "118,排鼓" + UserControl2.p_sReturn;
            aStr += "119,电子鼓" + UserControl2.p_sReturn;
            aStr += "120,钹(轮击)" + UserControl2.p_sReturn;
            aStr += "121,滑弦声" + UserControl2.p_sReturn;
            aStr += "122,吹气声" + UserControl2.p_sReturn;
            aStr += "123,海岸声" + UserControl2.p_sReturn;
            aStr += "124,鸟叫声" + UserControl2.p_sReturn;
            aStr += "125,电话铃声" + UserControl2.p_sReturn;
            aStr += "126,直升飞机声" + UserControl2.p_sReturn;
            aStr += "127,掌声" + UserControl2.p_sReturn;
            aStr += "128,射击声" + UserControl2.p_sReturn;
            p_instrument_names = aStr;
        }

        /// <summary>
        /// Border style read by Paint: 1 draws a solid red frame, 2 a dotted black frame, any other
        /// value none. Browsable(false) keeps it out of the property grid.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DisplayName("(6)显示外框否")]
        [Category("(自定义_隐藏)")]
        [Description("显示外框")]
        [DefaultValue("1")]
        public int DisplayBox
        {
            get { return isDisplayBox; }
            set
            {
                isDisplayBox = value;
                this.Invalidate();
            }
        }
        private int isDisplayBox;

        [DisplayName("(1)乐器编号")]
        [DefaultValue(0)]
        [Category("(自定义)")]
        [Description("0,1,2,...127")]
        public int InstrumentNo
        {
            get { return nInstrumentNo; }
            set
            {
                // Takes line number value, then the text after its first comma: value 2 gives
                // "003,电钢琴(壮丽的)" and then "电钢琴(壮丽的)". A value past the last line yields "", which
                // still overwrites InstrumentName; a negative value makes the array lookup inside
                // GetColumn throw.
                string sRec = MainX.GetColumn(p_instrument_names, value, UserControl2.p_sReturn);
                sRec = MainX.GetColumn(sRec, 1, ",");
                nInstrumentNo = value;
                InstrumentName = sRec;
                this.Invalidate();
            }
        }
        private int nInstrumentNo;

        [DisplayName("(2)基调")]
        [DefaultValue("1=C")]
        [Category("(自定义)")]
        [Description("C,D...")]
        public string BaseTone
        {
            // Painted as "1=" plus this text on the key row.
            get { return sBaseTone; }
            set
            {
                sBaseTone = value;
                this.Invalidate();
            }
        }

        [DefaultValue("C")]
        [DisplayName("(3)标志")]
        [Description("标志")]
        [Category("(自定义)")]
        public string BigBaseTone
        {
            // Changing it repaints because Paint reads its hide flags.
            get { return sBigBaseTone; }
            set
            {
                sBigBaseTone = value;
                this.Invalidate();
            }
        }

        [Category("(自定义)")]
        [DisplayName("(4)拍结构")]
        [Description("2/4,4/4,7/8")]
        [DefaultValue("0")]
        public string BeatStruct
        {
            // Either "n/m" or a bare number; Paint appends "/4" to a bare number only when it
            // draws a stacked fraction.
            get { return sBeatStruct; }
            set
            {
                sBeatStruct = value;
                this.Invalidate();
            }
        }

        [Description("每分钟拍数")]
        [Category("(自定义)")]
        [DisplayName("(5)每分钟拍数")]
        [DefaultValue("96")]
        public int BeatsPerMinute
        {
            // Painted as the tempo text on the second row; no range check is made.
            get { return nBeatsPerMinute; }
            set
            {
                nBeatsPerMinute = value;
                this.Invalidate();
            }
        }

        [Category("(自定义)")]
        [DisplayName("(6)颜色")]
        [Description("颜色")]
        [DefaultValue("")]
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
        /// Load runs before the control is first shown, so the colour Paint restores is the one in
        /// effect at that point.
        /// </summary>
        private void UserControl2_Load(object sender, EventArgs e)
        {
            old_bk_color = this.BackColor;
            new_bk_color = System.Drawing.Color.SeaShell;
            this.Cursor = Cursors.SizeAll;
        }

        /// <summary>
        /// Draws s at the location and in the font of the child named "Label"+LabelNo. The
        /// ControlCollection string indexer ignores case, so "Label41" finds label41; a number with
        /// no label (anything but 1, 2, 3, 5, 41, 42) gives null and the property access throws.
        /// </summary>
        private void MyShowLabel(Graphics g, string s, int LabelNo)
        {
            float x;
            float y;
            SolidBrush aSolidBrush = new SolidBrush(cForeColor_Word);

            x = this.Controls["Label" + LabelNo.ToString()].Location.X;
            y = this.Controls["Label" + LabelNo.ToString()].Location.Y;
            g.DrawString(s, this.Controls["Label" + LabelNo.ToString()].Font, aSolidBrush, new PointF(x, y));
            aSolidBrush.Dispose();
        }

        /// <summary>
        /// Paints items in a fixed order; each shown item widens dwWidth to its label's right edge,
        /// starting from a 15-pixel minimum.
        /// </summary>
        private void UserControl2_Paint(object sender, PaintEventArgs e)
        {
            int x1, y1, x2, y2;
            string sRec, aStr, bStr;
            bool bShowInstrument;
            bool bShowTempo;
            bool bShowKey;
            bool bShowBeatStruct;
            bool bShowBigBaseTone;
            int dwWidth;

            Pen pen1 = new Pen(Color.Red, (float)red_rect_thick);
            Pen pen2 = new Pen(Color.Black, (float)red_rect_thick);
            pen2.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            Pen pen3 = new Pen(cForeColor_Word, 1.0f);
            Graphics myGraphics = e.Graphics;
            // The hide flags come from BigBaseTone; for example "h2 h4" hides tempo and beat
            // structure but leaves instrument and key.
            sRec = sBigBaseTone.ToUpper().Trim();
            bShowInstrument = (sRec.IndexOf("H1") < 0);
            bShowTempo = (sRec.IndexOf("H2") < 0);
            bShowKey = (sRec.IndexOf("H3") < 0);
            bShowBeatStruct = (sRec.IndexOf("H4") < 0);
            bShowBigBaseTone = false;
            dwWidth = 15;

            if (bShowInstrument)
            {
                sRec = InstrumentName;
                // Assigning Text to the auto-size label resizes it, so label1.Right already
                // reflects the new string when compared.
                label1.Text = sRec;
                MyShowLabel(myGraphics, sRec, 1);
                if (dwWidth < label1.Right) { dwWidth = label1.Right; }
            }
            if (bShowTempo)
            {
                sRec = "每分=" + BeatsPerMinute.ToString() + " 拍";
                label2.Text = sRec;
                MyShowLabel(myGraphics, sRec, 2);
                if (dwWidth < label2.Right) { dwWidth = label2.Right; }
            }

            if (bShowKey)
            {
                sRec = "1=" + BaseTone;
                label3.Text = sRec;
                MyShowLabel(myGraphics, sRec, 3);
                if (dwWidth < label3.Right) { dwWidth = label3.Right; }
                // The beat-structure column starts 2 pixels right of the key text, or at the key's
                // own left edge when the key is hidden.
                label41.Left = label3.Right + 2;
            }
            else
            {
                label41.Left = label3.Left;
            }

            label42.Left = label41.Left;
            if (bShowBeatStruct)
            {
                sRec = BeatStruct;

                // With tempo shown, the first two rows are taken, so the beat structure goes
                // inline on the key row as one string such as "2/4".
                if (bShowTempo)
                {
                    label41.Text = sRec;
                    label41.Top = label3.Top;
                    MyShowLabel(myGraphics, sRec, 41);
                }
                else
                {
                    // Otherwise the tempo row is free: the numerator is drawn there at label2's
                    // height and the denominator below at label42's height, with a bare "3"
                    // treated as "3/4".
                    if (sRec.IndexOf("/") < 0) { sRec = sRec + "/4"; }
                    aStr = MainX.GetColumn(sRec, 0, "/");
                    bStr = MainX.GetColumn(sRec, 1, "/");
                    label41.Text = aStr;
                    label42.Text = bStr;
                    label41.Top = label2.Top;
                    label42.Left = label41.Left;

                    MyShowLabel(myGraphics, aStr, 41);
                    MyShowLabel(myGraphics, bStr, 42);
                    // Fraction bar: a horizontal line one pixel above the denominator, as wide as
                    // the numerator label; y2 is 0, so both ends share y1, which is 31 with the
                    // designer positions.
                    x1 = label41.Left;
                    y1 = label42.Top - 1;
                    x2 = label41.Width;
                    y2 = 0;
                    myGraphics.DrawLine(pen3, new Point(x1, y1 + y2), new Point(x1 + x2, y1));
                }

                if (dwWidth < label41.Right) { dwWidth = label41.Right; }
            }

            // When bShowBigBaseTone is true, draws "大=" followed by the BigBaseTone text at
            // label5's position.
            if (bShowBigBaseTone)
            {
                sRec = "大=" + sBigBaseTone;
                label5.Text = sRec;
                MyShowLabel(myGraphics, sRec, 5);
                if (dwWidth < label5.Right) { dwWidth = label5.Right; }
            }

            // With all four items hidden the control shrinks to 4 pixels; assigning Width here is
            // what resizes the control to fit its painted text.
            if (bShowInstrument == false && bShowTempo == false && bShowKey == false && bShowBeatStruct == false) { dwWidth = 4; }
            this.Width = dwWidth;
            if (isDisplayBox == 1)
            {
                // Shrinking the rectangle by the pen width keeps the right and bottom edges inside
                // the client area.
                myGraphics.DrawRectangle(pen1, 0, 0, this.Width - red_rect_thick, this.Height - red_rect_thick);
            }
            else if (isDisplayBox == 2)
            {
                myGraphics.DrawRectangle(pen2, 0, 0, this.Width - red_rect_thick, this.Height - red_rect_thick);
            }

            // bShowBigBaseTone is part of this test, so it too keeps the captured background.
            if (bShowInstrument == true || bShowTempo == true || bShowKey == true || bShowBeatStruct == true || bShowBigBaseTone == true)
            {
                this.BackColor = old_bk_color;
            }
            else
            {
                this.BackColor = new_bk_color;
            }
            // Pens are created on every paint and released here; the Graphics belongs to the event
            // and is not disposed.
            pen1.Dispose();
            pen2.Dispose();
            pen3.Dispose();
        }//UserControl2_Paint()

        private void UserControl2_MouseEnter(object sender, EventArgs e)
        {
        }

        private void UserControl2_MouseLeave(object sender, EventArgs e)
        {
        }

        private void UserControl2_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void UserControl2_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void UserControl2_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void label4_Click(object sender, EventArgs e)
        {
        }

    }//UserControl2

}//namespace
