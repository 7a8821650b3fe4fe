using System.Drawing;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace MusicTalent
{
    public partial class frmMusicTemplate : Form
    {
        // Fields
        public static int p_nPage_No = 0;
        /// <summary>
        /// Static, so all instances of this form share one drag origin.
        /// </summary>
        public static int p_x0 = 0;
        public static int p_y0 = 0;
        public static Rectangle p_theRectangle = new Rectangle(new Point(0, 0), new Size(0, 0));
        /// <summary>
        /// Rectangle is a struct, so this copies the empty rectangle once at startup; later changes
        /// to p_theRectangle do not carry over here.
        /// </summary>
        public static Rectangle p_last_theRectangle = p_theRectangle;
        public static string p_last_underlined_ctl_names = "";

        // Nested Types
        private enum EnumMousePointPosition
        {
            /// <summary>
            /// The numeric values are not in declaration order, so code must compare by name, not
            /// rely on ordinal sequence.
            /// </summary>
            MouseDrag = 9,
            MouseSizeBottom = 3,
            MouseSizeBottomLeft = 7,
            MouseSizeBottomRight = 8,
            MouseSizeLeft = 2,
            MouseSizeNone = 0,
            MouseSizeRight = 1,
            MouseSizeTop = 4,
            MouseSizeTopLeft = 5,
            MouseSizeTopRight = 6
        }
    }
}
