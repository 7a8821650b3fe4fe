/*
 * Checks the static text and score helpers of MainX against fixed inputs: field extraction and
 * counting on delimited strings, the base-tone code table, stepping between note symbols, and the
 * numeric kind taken from a control name.
 */
using MyControls;
using Xunit;

namespace MusicTalent.Tests
{
    public class MainXTests
    {
        [Fact]
        public void GetColumn_SplitsFieldsAndHandlesEdges()
        {
            // Fields are counted from zero, so index 1 of "2/4" is "4"; an index past the last
            // field, or null input, gives an empty string.
            Assert.Equal("4", MainX.GetColumn("2/4", 1, "/"));
            Assert.Equal("", MainX.GetColumn("2/4", 2, "/"));
            Assert.Equal("", MainX.GetColumn(null, 0, "/"));
            // tab in the data: the delimiter-scanning branch
            Assert.Equal("b\tc", MainX.GetColumn("a@@b\tc@@d", 1, "@@"));
            Assert.Equal("", MainX.GetColumn("a@@b\tc", 5, "@@"));
        }

        [Fact]
        public void CountOfString_CountsFieldsNotDelimiters()
        {
            Assert.Equal(2, MainX.CountOfString("a,b", ","));
            // A trailing delimiter adds no empty field, while an empty string still counts as one
            // field and null as none.
            Assert.Equal(2, MainX.CountOfString("a,b,", ","));
            Assert.Equal(1, MainX.CountOfString("", ","));
            Assert.Equal(0, MainX.CountOfString(null, ","));
            Assert.Equal(3, MainX.CountOfString("a\r\nb\r\nc", "\r\n"));
        }

        [Fact]
        public void GetLine1MsOfBaseTone_MapsTonesAndEnharmonics()
        {
            Assert.Equal("03", MainX.getLine1MsOfBaseTone("C"));
            Assert.Equal("02", MainX.getLine1MsOfBaseTone("D"));
            Assert.Equal(MainX.getLine1MsOfBaseTone("bE"), MainX.getLine1MsOfBaseTone("#D"));
            Assert.Equal("A4", MainX.getLine1MsOfBaseTone("#A"));
            Assert.Equal("03", MainX.getLine1MsOfBaseTone("H"));
        }

        [Fact]
        public void GetNextMusicSymbol_StepsAlongThePianoKeys()
        {
            Assert.Equal("11", MainX.getNextMusicSymbol("07", 1));
            Assert.Equal("06", MainX.getNextMusicSymbol("07", -1));
            // An unknown symbol such as "ZZ" is expected to step to "F2" rather than fail.
            Assert.Equal("F2", MainX.getNextMusicSymbol("ZZ", 1));
        }

        [Fact]
        public void GetTypeOfControl_UsesNameOrder()
        {
            Assert.Equal(1, MainX.GetTypeOfControl("TRACK1_SOUND_12"));
            Assert.Equal(2, MainX.GetTypeOfControl("INSTRUMENT_1"));
            Assert.Equal(3, MainX.GetTypeOfControl("SECTION_3"));
            Assert.Equal(4, MainX.GetTypeOfControl("GRAPHIC_3"));
            Assert.Equal(5, MainX.GetTypeOfControl("REMARK_3"));
            Assert.Equal(6, MainX.GetTypeOfControl("PICTURE_3"));
            // Only the leading word decides: "SOUND_SECTION" counts as a sound, and lowercase
            // "sound" matches nothing and gives 0.
            Assert.Equal(1, MainX.GetTypeOfControl("SOUND_SECTION"));
            Assert.Equal(0, MainX.GetTypeOfControl("sound"));
        }
    }
}
