/*
 * A dialog that edits one value shared with its caller through MusicTalent.p_s.
 */
using System;
using System.Windows.Forms;

namespace MusicTalent
{
    /// <summary>
    /// 设置多连音的实际时值除数 (如 4 = 占一个四分音符的时值). 调用者把当前值放在 MusicTalent.p_s,
    /// 确定后新值放回 p_s; 取消时 p_s 不变.
    /// </summary>
    public partial class frmSetMultiSymbolsRealDividedByValue : Form
    {
        public frmSetMultiSymbolsRealDividedByValue()
        {
            InitializeComponent();
            // p_s is read in the constructor, so it must hold the current value before the form is
            // created.
            comboBox1.Text = MusicTalent.p_s;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Typed text is accepted after trimming; the list only suggests 1 to 32.
            MusicTalent.p_s = comboBox1.Text.Trim();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
