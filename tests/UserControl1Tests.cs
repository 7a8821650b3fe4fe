/*
 * Checks the layout UserControl1 computes for one note: where the digit sits, how many underlines
 * it gets and where, how octave dots, top remarks, lyrics and chord tones move the symbol or grow
 * the control, and how its width is chosen. Most checks read Sound_symbol_top, Height, Width and
 * the fields of MyUnderlineInfo after changing one property. One fact draws the control to a
 * bitmap and samples pixel colours.
 */
using System.Drawing;
using MyControls;
using Xunit;

namespace MusicTalent.Tests
{
    public class UserControl1Tests
    {
        // MyUnderlineInfo: "y,rowHeight,count" or "leftShift:y:rightExtension,rowHeight,count"
        static string[] Ul(UserControl1 u) { return u.MyUnderlineInfo.Split(','); }

        [Fact]
        public void PaintsTheDigitAndItsUnderlineInTheirColours()
        {
            var u = new UserControl1 { MusicSymbol = "5", DevidedBy = 8, BackColor = Color.White };
            var bmp = new Bitmap(u.Width, u.Height);
            u.DrawToBitmap(bmp, new Rectangle(0, 0, u.Width, u.Height));
            // Counts bluish pixels (blue over 150, red under 100) between the symbol top and just
            // above the underline row, where the digit is drawn.
            int y = int.Parse(Ul(u)[0]), blue = 0;
            for (int x = 0; x < u.Width; x++)
                for (int r = u.Sound_symbol_top; r < y - 1; r++)
                    if (bmp.GetPixel(x, r).B > 150 && bmp.GetPixel(x, r).R < 100) blue++;
            Assert.True(blue > 10);
            Color c = bmp.GetPixel(u.Width / 2, y);
            // The pixel at the middle of the underline row is expected to be green.
            Assert.True(c.G > 100 && c.R < 100 && c.B < 100);
        }

        [Fact]
        public void OneUnderlinePerHalvingBelowAQuarterBelowTheSymbol()
        {
            var u = new UserControl1();
            var counts = new int[4];
            int[] d = { 4, 8, 16, 32 };
            for (int i = 0; i < 4; i++) { u.DevidedBy = d[i]; counts[i] = int.Parse(Ul(u)[2]); }
            // Each halving below a quarter adds one underline: 4 gives 0, 8 gives 1, 16 gives 2,
            // 32 gives 3.
            Assert.Equal(new[] { 0, 1, 2, 3 }, counts);
            int y = int.Parse(Ul(u)[0]), step = int.Parse(Ul(u)[1]);
            Assert.True(y > u.Sound_symbol_top);
            // With DevidedBy 32 left over from the loop, the third underline at y + 2 * step must
            // still fit inside the control.
            Assert.True(u.Height > y + 2 * step);
        }

        [Fact]
        public void HighOctaveDotsRaiseTheSymbolTopLowDotsHangBelowTheUnderlines()
        {
            var u = new UserControl1 { DevidedBy = 8 };
            int top0 = u.Sound_symbol_top, y0 = int.Parse(Ul(u)[0]), h0 = u.Height;
            u.Sound_level = "2";
            // Level "2" moves both the symbol top and the underline down by two dot steps plus 2
            // pixels; level "B" keeps both and only adds two dot steps of height below.
            Assert.Equal(top0 + 2 * UserControl1.p_dot_step + 2, u.Sound_symbol_top);
            Assert.Equal(y0 + 2 * UserControl1.p_dot_step + 2, int.Parse(Ul(u)[0]));
            u.Sound_level = "B";
            Assert.Equal(top0, u.Sound_symbol_top);
            Assert.Equal(y0, int.Parse(Ul(u)[0]));
            Assert.Equal(h0 + 2 * UserControl1.p_dot_step, u.Height);
        }

        [Fact]
        public void TopRemarksTakeARowUnlessAllZeroOrTheHideMark()
        {
            var u = new UserControl1();
            int top0 = u.Sound_symbol_top;
            u.Top_Sound_Remark1 = "Z01";
            Assert.Equal(top0 + UserControl1.p_word_line_height, u.Sound_symbol_top);
            // "A50" adds no row, so the top returns to its first value.
            u.Top_Sound_Remark1 = "A50";
            Assert.Equal(top0, u.Sound_symbol_top);
        }

        [Fact]
        public void WidthIsTheContentWidthUnlessMyWidthIsGiven()
        {
            var u = new UserControl1();
            int w0 = u.Width;
            Assert.Equal(u.MyStdWidth, w0);
            u.AttachingPoint = 2;
            // Two attaching dots add 10 pixels to the content width.
            Assert.Equal(w0 + 10, u.Width);
            u.Half_Up_Down = "1";
            int std = u.Width;
            Assert.True(std > w0 + 10);
            u.MyWidth = 60;
            Assert.Equal(60, u.Width);
            // MyWidth 60 sets Width but MyStdWidth keeps the content width, and MyWidth 0 goes
            // back to it.
            Assert.Equal(std, u.MyStdWidth);
            u.MyWidth = 0;
            Assert.Equal(std, u.Width);
        }

        [Fact]
        public void UnderlineReachesBackOverTheIntervalAndStopsBeforeRightGraces()
        {
            var u = new UserControl1 { DevidedBy = 16 };
            Assert.DoesNotContain(":", Ul(u)[0]);
            u.MyIsHaveIntervalWithPrevious = 6;
            string[] p = Ul(u)[0].Split(':');
            // An interval of 6 with the previous note shifts the underline 6 to the left and
            // extends it 6 to the right.
            Assert.Equal("-6", p[0]);
            Assert.Equal("6", p[2]);
            u.RightDecoratedSound_Symbol = "5";
            p = Ul(u)[0].Split(':');
            // A right grace note makes leftShift plus rightExtension negative, so the underline
            // ends short of the control's right edge.
            Assert.True(int.Parse(p[0]) + u.Width + int.Parse(p[2]) < u.Width);
        }

        [Fact]
        public void LyricsHangBelowWithoutMovingTheSymbolAndHideWordsDropsThem()
        {
            var u = new UserControl1();
            int top0 = u.Sound_symbol_top, h0 = u.Height;
            u.Word2 = "天";
            Assert.Equal(top0, u.Sound_symbol_top);
            Assert.True(u.Height > h0 + UserControl1.p_word_line_height);
            u.HideWords = 1;
            Assert.Equal(h0, u.Height);
        }

        [Fact]
        public void ChordTonesStackAboveADigitButNotAboveAChordName()
        {
            var u = new UserControl1();
            int top0 = u.Sound_symbol_top;
            u.LeftDecoratedType = "DY";
            u.LeftDecoratedSound_Symbol = "35";
            Assert.True(u.Sound_symbol_top > top0 + 20);
            u.MusicSymbol = "CRD=C";
            // A chord name as the symbol drops the extra height of the stacked tones.
            Assert.Equal(top0, u.Sound_symbol_top);
        }
    }
}
