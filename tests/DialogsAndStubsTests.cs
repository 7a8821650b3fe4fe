/*
 * Checks a timestamp helper, the Audio wrapper and the input box form. The timestamp must parse as
 * yyMMddHHmmss and lie no more than five seconds before the current UTC time. Audio must open,
 * play and close without throwing. The input box answers through the shared field MT.p_s: the
 * multi-line box's text when OK is clicked, and the given default when cancelled.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Xunit;
using MT = MusicTalent.MusicTalent;

// GetYYMMDD_HHMMSS and Audio go through the Windows-DLL stand-in stubs/win32 (libwin32stub.so,
// mapped by <dllmap> in MusicTalent.exe.config); the forms need a display (xvfb-run).
public class DialogsAndStubsTests
{
    [Fact]
    public void GetYYMMDD_HHMMSS_GivesNowInUtc()
    {
        string s = MT.GetYYMMDD_HHMMSS();
        DateTime t = DateTime.ParseExact(s, "yyMMddHHmmss", CultureInfo.InvariantCulture);
        // Truncating to whole seconds can only make the parsed time earlier, so the lower bound of
        // 0 holds. A time ahead of UTC, such as local time east of Greenwich, gives a negative
        // difference and fails.
        Assert.InRange((DateTime.UtcNow - t).TotalSeconds, 0, 5);
    }

    [Fact]
    public void Audio_OpenPlayClose_RunThroughStandIn()
    {
        MT.Audio a = new MT.Audio("/tmp/MusicTalent test.mid", "test_audio");
        Assert.Null(Record.Exception(() => { a.Open(); a.Play(); a.Close(); }));
    }

    [Fact]
    public void InputBox_SizeInTextBox1_AnswersFromMultiLineBox()
    {
        MusicTalent.frmMyInputBox f = new MusicTalent.frmMyInputBox("请输入歌词内容", "a\nb");
        // With a size pair in textBox1, the OK answer must still come from richTextBox1, including
        // the line break typed there.
        f.textBox1.Text = "200,80";
        f.Show();
        Assert.Equal("a\nb", f.richTextBox1.Text);
        f.richTextBox1.Text = "c\nd";
        ((Button)f.Controls["button1"]).PerformClick();
        Assert.Equal("c\nd", MT.p_s);
    }

    [Fact]
    public void InputBox_Cancel_AnswersDefault()
    {
        // p_s is filled first, so the assertion shows that Cancel wrote the default "5" and did
        // not just leave an earlier answer; the "9" typed into textBox1 is dropped.
        MT.p_s = "stale";
        MusicTalent.frmMyInputBox f = new MusicTalent.frmMyInputBox("请输入文本信息后按回车", "5");
        f.Show();
        f.textBox1.Text = "9";
        f.CancelButton.PerformClick();
        Assert.Equal("5", MT.p_s);
    }
}
