/*
 * Declares a private enum nested in the form naming ten mouse positions: no sizing, four edges,
 * four corners, and dragging.
 */
using System.Windows.Forms;

namespace MusicTalent
{
    public partial class frmMusicTemplate : Form
    {
        private enum EnumMousePointPosition
        {
            /// <summary>
            /// Values are set explicitly, so listing order differs from numeric order;
            /// MouseSizeNone is 0, the enum's default value.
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
