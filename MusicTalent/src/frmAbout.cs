using System;
using System.Windows.Forms;

namespace MusicTalent
{
    /// <summary>
    /// 关于: 产品、版本、公司、版权、序列号和注册状态; 在此输入注册码和电话号码, 存入注册表后重新检查注册.
    /// </summary>
    public partial class frmAbout : Form
    {
        public frmAbout()
        {
            InitializeComponent();
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {
            label1.Text = MusicTalent.p_my_product_name;
            label2.Text = "版本: " + MusicTalent.p_my_product_rev;
            label3.Text = MusicTalent.p_my_company_name;
            label4.Text = MusicTalent.p_my_copyright;
            textBox1.Text = MusicTalent.p_my_serial_no;
            textBox2.Text = MusicTalent.p_my_register_code;
            textBox3.Text = MusicTalent.p_my_register_phone_no;
            ShowRegisterState();
        }

        private void ShowRegisterState()
        {
            if (MusicTalent.p_my_register_sta_is_ok)
            {
                label5.Text = MusicTalent.p_my_register_desc1;
            }
            else if (MusicTalent.p_my_used_count_cur > MusicTalent.p_my_used_count_max)
            {
                label5.Text = MusicTalent.p_my_register_desc3;
            }
            else
            {
                label5.Text = MusicTalent.p_my_register_desc2 + (MusicTalent.p_my_used_count_max - MusicTalent.p_my_used_count_cur).ToString();
            }
        }

        //注册: 保存注册码和电话号码, 再检查 (不计使用次数)
        private void button1_Click(object sender, EventArgs e)
        {
            MusicTalent.p_my_register_code = textBox2.Text.Trim();
            MusicTalent.p_my_register_phone_no = textBox3.Text.Trim();
            MusicTalent.SetRegisterCode(MusicTalent.p_my_register_code);
            MusicTalent.SetRegisterPhoneNo(MusicTalent.p_my_register_phone_no);
            MusicTalent.CheckPassword(false);
            ShowRegisterState();
            MessageBox.Show(label5.Text);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
