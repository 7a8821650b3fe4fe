namespace MusicTalent { public partial class frmSetInstrumentInfo : System.Windows.Forms.Form { } }
