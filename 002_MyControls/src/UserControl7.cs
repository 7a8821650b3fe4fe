using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyControls
{
    /// <summary>
    /// 五线谱(FIVE_LINES): 五条线居中, 线距为高度的1/8, 上下留出加线的位置, 左端有竖线。
    /// </summary>
    public partial class UserControl7 : System.Windows.Forms.UserControl
    {
        public UserControl7()
        {
            // 该调用是 Windows.Forms 窗体设计器所必需的。
            InitializeComponent();
        }

        private void UserControl7_Paint(object sender, PaintEventArgs e)
        {
            Pen pen = new Pen(this.ForeColor, 1);
            int d = this.Height / 8;
            int y = this.Height / 2;
            for (int i = -2; i <= 2; i++)
            {
                e.Graphics.DrawLine(pen, 0, y + i * d, this.Width, y + i * d);
            }
            e.Graphics.DrawLine(pen, 0, y - 2 * d, 0, y + 2 * d);
        }
    }
}
