namespace MusicTalent { public partial class MDIParent1 : System.Windows.Forms.Form { } }
