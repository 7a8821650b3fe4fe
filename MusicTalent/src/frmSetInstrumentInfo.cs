/*
 * Relays checkbox clicks to the active score form as text commands written into that form's
 * textBox1.
 */
using System;
using System.Windows.Forms;

namespace MusicTalent
{
    /// <summary>
    /// 设置乐器信息的显示: checkBox1..4 勾上时显示乐器、速度、调号、拍号 (BigBaseTone 中没有 H1..H4).
    /// 每点一次, 由当前乐谱窗体执行 CMD_SET_INSTRUMENT_ALL_INFO:HIDE_SHOW=Hn, 切换所选乐器的该标志.
    /// </summary>
    public partial class frmSetInstrumentInfo : Form
    {
        public frmSetInstrumentInfo()
        {
            InitializeComponent();
        }

        private void checkBox_Click(object sender, EventArgs e)
        {
            // Only the Tag, H1 to H4, goes into the command. A click therefore sends the same
            // toggle whether the box became checked or unchecked.
            MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn].textBox1.Text =
                "CMD_SET_INSTRUMENT_ALL_INFO:HIDE_SHOW=" + ((CheckBox)sender).Tag.ToString();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
