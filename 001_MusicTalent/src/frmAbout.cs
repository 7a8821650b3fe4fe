namespace MusicTalent { public partial class frmAbout : System.Windows.Forms.Form { } }
