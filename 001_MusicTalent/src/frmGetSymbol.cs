namespace MusicTalent { public partial class frmGetSymbol : System.Windows.Forms.Form { } }
