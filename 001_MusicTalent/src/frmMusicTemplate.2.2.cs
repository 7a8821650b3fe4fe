using System.Windows.Forms;

using MyControls;

using System.Runtime.CompilerServices;
using Microsoft.Office;
using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Word;



namespace MusicTalent
{
    public partial class frmMusicTemplate : System.Windows.Forms.Form
    {
        #region 送外部模块的全局函数

        #endregion

        #region 本程序内部的全局函数/过程

        #endregion

        #region 界面事件



        #endregion
    }
}
