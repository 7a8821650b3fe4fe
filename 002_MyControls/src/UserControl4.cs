namespace MyControls { public partial class UserControl4 : System.Windows.Forms.UserControl { } }
