/*
 * Copies the Win32 TEXTMETRIC layout field for field in the same order, so sequential layout lets
 * it pass to the native call unchanged.
 */
using System.Runtime.InteropServices;

namespace MyControls
{
    /// <summary>
    /// Win32 的 TEXTMETRIC 结构 (MainX.GetTextMetrics 填写)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct TEXTMETRIC
    {
        /// <summary>
        /// As in Win32, the height is the ascent plus the descent.
        /// </summary>
        public int tmHeight;
        public int tmAscent;
        public int tmDescent;
        public int tmInternalLeading;
        public int tmExternalLeading;
        public int tmAveCharWidth;
        public int tmMaxCharWidth;
        public int tmWeight;
        public int tmOverhang;
        public int tmDigitizedAspectX;
        public int tmDigitizedAspectY;
        /// <summary>
        /// With CharSet.Auto, these char fields marshal as two-byte characters on Unicode systems,
        /// matching the wide form of the structure.
        /// </summary>
        public char tmFirstChar;
        public char tmLastChar;
        public char tmDefaultChar;
        public char tmBreakChar;
        public byte tmItalic;
        public byte tmUnderlined;
        public byte tmStruckOut;
        public byte tmPitchAndFamily;
        public byte tmCharSet;
    }
}
