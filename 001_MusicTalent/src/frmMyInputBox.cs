namespace MusicTalent { public partial class frmMyInputBox : System.Windows.Forms.Form { public frmMyInputBox(string a, string b){} } }
