namespace MusicTalent { public partial class frmPropertyWin1 : System.Windows.Forms.Form { } }
