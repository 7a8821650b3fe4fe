using System.Windows.Forms;

namespace MusicTalent
{
    /// <summary>
    /// 属性窗口: 工具窗口, 乐谱窗体和和弦鼓点设计窗体把 propertyGrid1 指向所选的对象,
    /// 并把大小设为 p_def_property_win_width/height.
    /// </summary>
    public partial class frmPropertyWin1 : Form
    {
        public frmPropertyWin1()
        {
            InitializeComponent();
        }
    }
}
