/*
 * A modal prompt that returns its result through the shared MusicTalent.p_s, not through a return
 * value. The constructor stores the default and puts it in textBox1. A caller may overwrite
 * textBox1.Text before ShowDialog. Load then compares that text with the stored default to pick
 * the box, and stacks label, box and buttons from top to bottom.
 */
using System;
using System.Windows.Forms;

namespace MusicTalent
{
    /// <summary>
    /// 输入框: 显示提示, 在单行 textBox1 或多行 richTextBox1 中输入, 确定后答案放在 MusicTalent.p_s.
    /// 调用者在 ShowDialog 前把 textBox1.Text 改成 "宽,高" 时, 用该尺寸的多行框 richTextBox1 (歌词、文本).
    /// 取消或关闭时 p_s 为默认值.
    /// </summary>
    public partial class frmMyInputBox : Form
    {
        private string m_default;
        private bool m_is_multi_line;

        public frmMyInputBox(string prompt, string def_txt)
        {
            InitializeComponent();
            m_default = def_txt;
            label1.Text = prompt;
            textBox1.Text = def_txt;
        }

        private void frmMyInputBox_Load(object sender, EventArgs e)
        {
            TextBoxBase box = textBox1;
            // 取消时的值
            MusicTalent.p_s = m_default;
            // Any change to textBox1.Text made before the form is shown switches to the multi-line
            // box, not only a size.
            m_is_multi_line = textBox1.Text != m_default;
            if (m_is_multi_line)
            {
                richTextBox1.Width = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(textBox1.Text, 0, ","));
                richTextBox1.Height = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(textBox1.Text, 1, ","));
                richTextBox1.Text = m_default;
                textBox1.Visible = false;
                richTextBox1.Visible = true;
                // 多行框中回车是换行
                this.AcceptButton = null;
                box = richTextBox1;
            }
            box.Top = label1.Bottom + 8;
            button1.Top = box.Bottom + 10;
            button2.Top = button1.Top;
            // Example: a 400-wide box at Left 12 ends at 412, so the client width is 424, button2
            // sits at 337 and button1 at 254.
            this.ClientSize = new System.Drawing.Size(Math.Max(360, box.Right + 12), button1.Bottom + 10);
            button2.Left = this.ClientSize.Width - button2.Width - 12;
            button1.Left = button2.Left - button1.Width - 8;
            box.Focus();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Reads whichever box Load made visible.
            if (m_is_multi_line)
            {
                MusicTalent.p_s = richTextBox1.Text;
            }
            else
            {
                MusicTalent.p_s = textBox1.Text;
            }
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
