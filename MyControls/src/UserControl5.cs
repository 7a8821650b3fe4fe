/*
 * Shows a piece of text and sizes the control to fit the measured text. Setting LabelText,
 * LabelType or LabelFont re-measures the text, using the same font that the Paint handler draws
 * with, and then repaints. LabelForeColor and DisplayBox only repaint, since they don't change the
 * size. Of the LabelType codes, this code reacts only to "<>" appearing anywhere in it, which
 * switches to bold italic; the other codes are only stored here, as are the neighbour names and
 * the vertical distance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MyControls
{
    /// <summary>
    /// 文本(备注)控件。LabelType: "TITLE=00/01/02" 乐曲名/左标题/右标题, "TRACK_REMARK=n" 轨道备注,
    /// "PAGE_NO_REMARK" 页码备注, "&lt;&gt;" 力度记号(挂在音符下方, 粗斜体), 空为一般备注。大小随文本而定。
    /// </summary>
    public partial class UserControl5 : System.Windows.Forms.UserControl
    {
        private string sLeft_Ctl_Name = "";
        /// <summary>
        /// 不挂靠右控件时存与挂靠音符的横向距离(像素数的文本)
        /// </summary>
        public string sRight_Ctl_Name = "";
        private int nVerticalDistanceFromLeftCtl;
        private string sLabelText = "";
        private string sLabelType = "";
        private Font fLabelFont = new Font("Microsoft Sans Serif", 9F);
        private Color cLabelForeColor = Color.Black;
        private int isDisplayBox;
        private int red_rect_thick = 1;  //红线粗细

        public UserControl5()
        {
            // 该调用是 Windows.Forms 窗体设计器所必需的。
            InitializeComponent();
        }

        [Category("(自定义_隐藏)"), Description("显示外框"), DefaultValue("1"), DisplayName("(8)显示外框")]
        public int DisplayBox
        {
            get { return isDisplayBox; }
            set
            {
                isDisplayBox = value;
                this.Invalidate();
            }
        }

        [Category("(自定义)"), Description("文本"), DefaultValue(""), DisplayName("(1)文本")]
        public string LabelText
        {
            get { return sLabelText; }
            set
            {
                sLabelText = value;
                // Resized before Invalidate, so the repaint uses the new bounds.
                MySetSize();
                this.Invalidate();
            }
        }

        [Category("(自定义)"), Description("TITLE=00,TITLE=01,TITLE=02,TRACK_REMARK=n,<>"), DefaultValue(""), DisplayName("(2)文本类型")]
        public string LabelType
        {
            get { return sLabelType; }
            set
            {
                sLabelType = value;
                MySetSize();
                this.Invalidate();
            }
        }

        [Category("(自定义)"), Description("字体"), DefaultValue(""), DisplayName("(3)字体")]
        public Font LabelFont
        {
            get { return fLabelFont; }
            set
            {
                fLabelFont = value;
                MySetSize();
                this.Invalidate();
            }
        }

        [Category("(自定义)"), Description("颜色"), DefaultValue(""), DisplayName("(4)颜色")]
        public Color LabelForeColor
        {
            get { return cLabelForeColor; }
            set
            {
                cLabelForeColor = value;
                this.Invalidate();
            }
        }

        [Category("(自定义)"), Description("左控件"), DefaultValue(""), DisplayName("(5)左控件"), ReadOnly(true), Browsable(true)]
        public string Left_Ctl_Name
        {
            get { return sLeft_Ctl_Name; }
            set { sLeft_Ctl_Name = value; }
        }

        [Category("(自定义)"), Description("右控件"), DefaultValue(""), DisplayName("(6)右控件"), ReadOnly(true), Browsable(true)]
        public string Right_Ctl_Name
        {
            get { return sRight_Ctl_Name; }
            set { sRight_Ctl_Name = value; }
        }

        [Category("(自定义)"), Description("与左控件纵向距离"), DefaultValue(""), DisplayName("(7)与左控件纵向距离"), ReadOnly(true), Browsable(true)]
        public int VerticalDistanceFromLeftCtl
        {
            get { return nVerticalDistanceFromLeftCtl; }
            set { nVerticalDistanceFromLeftCtl = value; }
        }

        //力度记号("<>")用粗斜体
        private Font MyGetDrawFont()
        {
            // Matches "<>" anywhere in the type, not only the exact value.
            if (sLabelType.IndexOf("<>") >= 0)
            {
                // A new Font on every call; the plain case returns the stored font itself.
                return new Font(fLabelFont, FontStyle.Bold | FontStyle.Italic);
            }
            return fLabelFont;
        }

        //控件大小随文本(可多行)
        private void MySetSize()
        {
            // Adds a 1 px margin on each side: text measuring 50x15 gives a 52x17 control, which
            // matches drawing the text at (1,1).
            Size sz = TextRenderer.MeasureText(sLabelText, MyGetDrawFont());
            this.Width = sz.Width + 2;
            this.Height = sz.Height + 2;
        }

        private void UserControl5_Load(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.SizeAll;
        }

        private void UserControl5_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Drawn with MyGetDrawFont, like the measurement, so the text fits the size set by
            // MySetSize.
            TextRenderer.DrawText(g, sLabelText, MyGetDrawFont(), new Point(1, 1), cLabelForeColor);

            // Red box for 1, dotted black box for 2, no box for other values.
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
