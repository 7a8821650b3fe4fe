using System;
using System.Drawing;
using System.Windows.Forms;

namespace MusicTalent
{
    /// <summary>
    /// 选取特殊符号: 在所选字体下列出字符, 双击加入 textBox1 (也可直接输入).
    /// 确定后符号放在 MusicTalent.p_s2, 所用字体放在 MusicTalent.p_cur_special_symbols_font; 取消时 p_s2 不变.
    /// </summary>
    public partial class frmGetSymbol : Form
    {
        // 符号字体把符号放在这些键位上, 后面是几个常用的特殊符号
        private const string p2_symbol_chars = "!\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~"
            + "♩♪♫♬♭♮♯※△▲○●◎□■◇◆☆★↑↓←→∨∧〇";

        public frmGetSymbol()
        {
            InitializeComponent();
            foreach (char c in p2_symbol_chars)
            {
                listBox1.Items.Add(c.ToString());
            }
            // The first font that is set wins: the last symbol font chosen, then the default
            // remark font, then the form's own font.
            SetSymbolFont(MusicTalent.p_cur_special_symbols_font ?? MusicTalent.p_def_remark_font ?? this.Font);
        }

        private void SetSymbolFont(Font f)
        {
            listBox1.Font = f;
            // Rows and columns scale with the font. For example, a font 20 pixels high gives
            // 24-pixel rows and 40-pixel columns.
            listBox1.ItemHeight = f.Height + 4;
            listBox1.ColumnWidth = f.Height * 2;
            textBox1.Font = f;
            label2.Text = f.Name + " " + f.Size.ToString() + " " + f.Style.ToString();
        }

        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            if (listBox1.SelectedItem != null)
            {
                // SelectedText replaces any selected text or inserts at the caret, so a
                // double-click does not simply append.
                textBox1.SelectedText = listBox1.SelectedItem.ToString();
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            fontDialog1.Font = textBox1.Font;
            if (fontDialog1.ShowDialog() == DialogResult.OK)
            {
                SetSymbolFont(fontDialog1.Font);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            MusicTalent.p_s2 = textBox1.Text;
            // The font is stored even when the text is empty.
            MusicTalent.p_cur_special_symbols_font = textBox1.Font;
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
