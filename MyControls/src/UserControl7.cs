/*
 * Paints a five-line staff and, optionally, note heads on it. The line spacing d is Height/8 in
 * whole pixels and the middle line sits at Height/2, so the outer lines are at ±2d and space is
 * left above and below for ledger lines. Notes are parsed from the Notes string on every paint,
 * each placed by a step count of half line spacings upward from the bottom line. FiveLinesSteps
 * gives such a step count from a key and a level-and-digit pitch.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MyControls
{
    /// <summary>
    /// 五线谱(FIVE_LINES): 五条线居中, 线距为高度的1/8, 上下留出加线的位置, 左端有竖线。
    /// </summary>
    public partial class UserControl7 : System.Windows.Forms.UserControl
    {
        private int isDisplayBox;
        private string sNotes = "";
        private int red_rect_thick = 1;  //红线粗细

        public UserControl7()
        {
            // 该调用是 Windows.Forms 窗体设计器所必需的。
            InitializeComponent();
        }

        /// <summary>
        /// 显示框
        /// </summary>
        [Category("(自定义_隐藏)"), Description("显示外框"), DefaultValue(0), DisplayName("(2)显示外框")]
        public int DisplayBox
        {
            get { return isDisplayBox; }
            set
            {
                isDisplayBox = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 音符: "x:线位:实心:升降号;..."。线位从第一线(最下面的线)数起, 线与间各算一位, 负数在第一线下面;
        /// 实心为1(四分音符及更短), 0为空心; 升降号为 #, b, ♮ 或空。
        /// </summary>
        [Category("(自定义)"), Description("x:线位:实心(1/0):升降号;... 线位从第一线(0)数起"), DefaultValue(""), DisplayName("(1)音符")]
        public string Notes
        {
            get { return sNotes; }
            set
            {
                sNotes = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 音符在五线谱上的线位: 从调(base tone)的第一线音(getLine1MsOfBaseTone, 如C调为"03")数到音符
        /// "级位+数字"(如"A5")的线/间数, 按 getNextMusicSymbol 的顺序 F1..A7,01..07,11..77。
        /// </summary>
        public static int FiveLinesSteps(string sBaseTone, char level, char digit)
        {
            // The result must have at least two characters, because the next line reads [0] and
            // [1].
            string line1 = MainX.getLine1MsOfBaseTone(sBaseTone);
            // Each level character covers 7 steps and digits '1'–'7' pick one within it, so if
            // line1 is "03", a pitch '0','3' gives 6·7+2 − 44 = 0 (the bottom line) and '1','1'
            // gives 49 − 44 = 5. A character missing from the string counts as −1.
            return "FEDCBA01234567".IndexOf(level) * 7 + (digit - '1') - ("FEDCBA01234567".IndexOf(line1[0]) * 7 + (line1[1] - '1'));
        }

        private void UserControl7_Paint(object sender, PaintEventArgs e)
        {
            Pen pen = new Pen(this.ForeColor, 1);
            Brush brush = new SolidBrush(this.ForeColor);
            // Integer division: a height of 84 gives d=10, y=42 and lines at 22, 32, 42, 52, 62;
            // below 8 px high, d is 0 and all lines fall on one row.
            int d = this.Height / 8;
            int y = this.Height / 2;
            for (int i = -2; i <= 2; i++)
            {
                e.Graphics.DrawLine(pen, 0, y + i * d, this.Width, y + i * d);
            }
            // Left bar from the top line to the bottom line only.
            e.Graphics.DrawLine(pen, 0, y - 2 * d, 0, y + 2 * d);

            // Accidentals use a pixel size of 2d, but no less than 6 px.
            Font f = new Font(FontFamily.GenericSansSerif, Math.Max(2 * d, 6), GraphicsUnit.Pixel);
            // Empty entries are skipped, so a trailing ";" is harmless.
            foreach (string item in sNotes.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Each entry needs all four fields; the accidental may be empty, as in "30:4:1:".
                string[] a = item.Split(':');
                int x = MainX.MyConvertToInt32(a[0]);
                int steps = MainX.MyConvertToInt32(a[1]);
                // With d=10, steps 0 lands on y=62 (the bottom line), steps 8 on 22 (the top line)
                // and steps −2 on 72 (the first ledger line below).
                float cy = y + 2 * d - steps * d / 2F;   //第一线在 y+2d, 每位半个线距
                float w = d * 1.4F;
                // 加线: 第一线下面和第五线上面的线位
                for (int s = -2; s >= steps; s -= 2) { e.Graphics.DrawLine(pen, x - w, y + 2 * d - s * d / 2F, x + w, y + 2 * d - s * d / 2F); }
                for (int s = 10; s <= steps; s += 2) { e.Graphics.DrawLine(pen, x - w, y + 2 * d - s * d / 2F, x + w, y + 2 * d - s * d / 2F); }
                // Head is w wide (1.4d) and d high, centred on x and cy.
                if (a[2] == "1") { e.Graphics.FillEllipse(brush, x - w / 2, cy - d / 2F, w, d); }
                else { e.Graphics.DrawEllipse(pen, x - w / 2, cy - d / 2F, w, d); }
                // 符干: 第三线以下向上(在右边), 以上向下(在左边)
                if (steps < 4) { e.Graphics.DrawLine(pen, x + w / 2, cy, x + w / 2, cy - 3.5F * d); }
                else { e.Graphics.DrawLine(pen, x - w / 2, cy, x - w / 2, cy + 3.5F * d); }
                // Right-aligned to the head's left edge and centred vertically on it.
                if (a[3] != "") { e.Graphics.DrawString(a[3], f, brush, x - w / 2 - e.Graphics.MeasureString(a[3], f).Width, cy - f.GetHeight() / 2); }
            }
            if (isDisplayBox != 0)
            {
                // Any nonzero value shows a solid box: red for 1, black otherwise, with no dotted
                // style here.
                e.Graphics.DrawRectangle(new Pen(isDisplayBox == 1 ? Color.Red : Color.Black, red_rect_thick), 0, 0, this.Width - red_rect_thick, this.Height - red_rect_thick);
            }
        }
    }
}
