/*
 * xUnit tests for UserControl3, UserControl4, UserControl5 and UserControl7. Each test sets code
 * strings or properties, then checks either the control's resulting size or which pixel rows in
 * one column render dark. DarkRows is the shared probe: it paints the control onto a white bitmap
 * and lists the dark rows in one column. Spread reduces that list to the distance between the
 * first and last dark row. Each test builds its own controls and does not depend on the others
 * running first.
 */
using System.Drawing;
using System.Windows.Forms;
using MyControls;
using Xunit;

public class UserControl3457Tests
{
    // Renders a control on white and returns the rows (top to bottom) where column x is dark.
    static System.Collections.Generic.List<int> DarkRows(Control c, int x)
    {
        // The bitmap takes the control's current size, so any setter that resizes the control must
        // run before this call. A zero width or height would make the Bitmap constructor throw.
        var b = new Bitmap(c.Width, c.Height);
        // Painting on white is what lets the 0.5 brightness threshold pick out only the strokes
        // the control draws. It also leaves the control's BackColor changed afterwards.
        c.BackColor = Color.White;
        c.DrawToBitmap(b, new Rectangle(0, 0, c.Width, c.Height));
        var rows = new System.Collections.Generic.List<int>();
        for (int y = 0; y < b.Height; y++)
            if (b.GetPixel(x, y).GetBrightness() < 0.5f) rows.Add(y);
        return rows;
    }

    static int Spread(Control c, int x)
    {
        var r = DarkRows(c, x);
        // Throws when column x has no dark pixel, because the list is then empty and both indexes
        // fall out of range.
        return r[r.Count - 1] - r[0];
    }

    [Fact]
    public void SectionCodeGivesItsWidth_TopRemarkAndUnknownCodeKeepIt()
    {
        var c = new UserControl3();
        c.SectionName = "SEC=FLAG";
        Assert.Equal(8, c.MyWidth);
        c.SectionName = "BODY=END";
        Assert.Equal(12, c.Width);
        c.SectionName = "SEC=END_BEGIN";
        Assert.Equal(24, c.MyWidth);
        c.SectionName = "SEC=END_BEGIN;TOP_REM=Z01";
        Assert.Equal(24, c.MyWidth);
        // This code has no '=' form, and the width stays at the previous 24 instead of being
        // reset.
        c.SectionName = "PEER-1:A1:0";
        Assert.Equal(24, c.MyWidth);
    }

    [Fact]
    public void SpaceWidthIsItsRepeatTimes_BothWays()
    {
        var c = new UserControl3();
        c.SectionName = "DECOR=A50";
        c.RepeatTimes = 15;
        Assert.Equal(15, c.Width);
        // Writing MyWidth feeds back into RepeatTimes, so the two values stay equal whichever one
        // is set.
        c.MyWidth = 40;
        Assert.Equal(40, c.RepeatTimes);
        c.SectionName = "DECOR=A50;TOP_REM=Z01";
        Assert.Equal(40, c.MyWidth);
    }

    [Fact]
    public void TextSectionFitsItsTextAndFont()
    {
        var c = new UserControl3();
        c.SectionName = "TEXT=ab";
        int w1 = c.MyWidth;
        c.SectionName = "TEXT=abcdefgh";
        Assert.True(c.MyWidth > w1);
        int w2 = c.MyWidth;
        c.LabelFont = new Font(FontFamily.GenericSansSerif, 20F);
        Assert.True(c.MyWidth > w2);
    }

    [Fact]
    public void BarLineSpansHalfHeightFromQuarter_TopRemarkShiftsItDown8()
    {
        var c = new UserControl3();
        c.SectionName = "SEC=FLAG";
        var rows = DarkRows(c, c.Width / 2);
        Assert.Equal(c.Height / 4, rows[0]);
        // For example, with Height 40 the line covers rows 10 through 30 inclusive.
        Assert.Equal(c.Height / 4 + c.Height / 2, rows[rows.Count - 1]);
        c.SectionName = "SEC=FLAG;TOP_REM=S:x={Arial/9/Regular}";
        // After the top remark, row Height/4+8 must be dark. The row one past the shifted end,
        // Height/4+Height/2+9, must stay light.
        Assert.Contains(c.Height / 4 + 8, DarkRows(c, c.Width / 2));
        Assert.DoesNotContain(c.Height / 4 + c.Height / 2 + 9, DarkRows(c, c.Width / 2));
    }

    [Fact]
    public void HiddenSectionIsNotOutput_EmptyCodeIsFullHeightPromptLine()
    {
        var c = new UserControl3();
        c.SectionName = "SEC=FLAG;TOP_REM=A50";
        c.DisplayBox = 3;
        Assert.Empty(DarkRows(c, c.Width / 2));
        var p = new UserControl3();
        p.Height = 100;
        // A fresh control with no code must be dark in every one of its 100 rows at the middle
        // column.
        Assert.Equal(100, DarkRows(p, p.Width / 2).Count);
    }

    [Fact]
    public void HlineRowsStartAtOffsetMinusStartNo()
    {
        var c = new UserControl3();
        c.SectionName = "PEER-1:A1:0;HLINE_YCONFIG=HL0048:1::5,6,3";
        // Column 1 must be dark at exactly three rows, spaced six apart.
        Assert.Equal(new[] { 4, 10, 16 }, DarkRows(c, 1).ToArray());
    }

    [Fact]
    public void GraphicNameGivesHeight()
    {
        var c = new UserControl4();
        c.Graphic_Name = "ARC=N";
        Assert.Equal(10, c.Height);
        c.Graphic_Name = "[]=3";
        // The expectation is written relative to Font.Height because this height depends on the
        // control's Font.
        Assert.Equal(c.Font.Height + 6, c.Height);
        c.Graphic_Name = "TR=N";
        Assert.Equal(c.Font.Height + 2, c.Height);
    }

    [Fact]
    public void HairpinOpensTowardsItsSign()
    {
        var c = new UserControl4();
        c.Graphic_Name = "<>=<";
        c.Width = 80;
        c.Height = 20;
        // Columns 75 and 4 sit near the right and left edges of the 80-pixel width. The wide end
        // must span more than 10 rows beyond the narrow end.
        Assert.True(Spread(c, 75) > Spread(c, 4) + 10);
        c.Graphic_Name = "<>=>T";
        // Height is set again after Graphic_Name because assigning a code can change the height.
        c.Height = 20;
        Assert.True(Spread(c, 4) > Spread(c, 75) + 10);
    }

    [Fact]
    public void RemarkSizeFollowsTextLines_DynamicsAreBoldItalic()
    {
        var c = new UserControl5();
        c.LabelText = "crescendo";
        int h1 = c.Height, w1 = c.Width;
        c.LabelText = "crescendo\ncrescendo";
        Assert.True(c.Height > h1 + c.LabelFont.Height / 2);
        c.LabelText = "crescendo";
        c.LabelType = "<>";
        Assert.True(c.Width > w1);
    }

    [Fact]
    public void StaffHasFiveLines()
    {
        var c = new UserControl7();
        int d = c.Height / 8, m = c.Height / 2;
        // Column 200 requires the control to be wider than 200 pixels, or GetPixel throws.
        Assert.Equal(new[] { m - 2 * d, m - d, m, m + d, m + 2 * d }, DarkRows(c, 200).ToArray());
    }

    [Fact]
    public void StaffPositionCountsLinesAndSpacesFromTheKeysBottomLineNote()
    {
        Assert.Equal(-2, UserControl7.FiveLinesSteps("C", '0', '1'));   // C4: 第一线(E4)下两位
        Assert.Equal(5, UserControl7.FiveLinesSteps("C", '1', '1'));    // C5: 第三间
        Assert.Equal(-1, UserControl7.FiveLinesSteps("D", '0', '1'));   // D调的1(D4)
        Assert.Equal(-5, UserControl7.FiveLinesSteps("C", 'A', '5'));   // 低音5(G3)
        var c = new UserControl7 { Notes = "50:1:1:;150:1:0:#;" };   // 第一间: 实心, 空心
        // For example, with Height 80: d is 10, so y is 40+20-5=55, half a gap above the bottom
        // line.
        int d = c.Height / 8, y = c.Height / 2 + 2 * d - d / 2;
        Assert.Contains(y, DarkRows(c, 50));
        // At column 150 the same row stays light, since the note drawn there is not filled.
        Assert.DoesNotContain(y, DarkRows(c, 150));
    }
}
