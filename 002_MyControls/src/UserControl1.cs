namespace MyControls { public partial class UserControl1 : System.Windows.Forms.UserControl { } }
