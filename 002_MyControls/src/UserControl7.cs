namespace MyControls { public partial class UserControl7 : System.Windows.Forms.UserControl { } }
