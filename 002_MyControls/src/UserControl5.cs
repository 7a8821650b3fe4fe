namespace MyControls { public partial class UserControl5 : System.Windows.Forms.UserControl { } }
