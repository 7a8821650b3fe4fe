namespace MusicTalent { public partial class frmSetMultiSymbolsRealDividedByValue : System.Windows.Forms.Form { } }
