namespace MyControls { public partial class UserControl3 : System.Windows.Forms.UserControl { } }
