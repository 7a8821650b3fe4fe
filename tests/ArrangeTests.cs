using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MyControls;
using Xunit;

namespace MusicTalent.Tests
{
    /// <summary>
    /// frmMusicTemplate.CMD_Arrange on scores typed through the form's own insert code (InsertSound at
    /// the caret, as the keyboard does). Needs the tests project to reference MusicTalent.
    /// </summary>
    public class ArrangeTests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private readonly frmMusicTemplate form = new frmMusicTemplate();

        public ArrangeTests()
        {
            MusicTalent.p_child_form_names[0] = form;
            MusicTalent.p_cur_child_form_seqn = 0;
            MusicTalent.p_selected_ctl_names = "";
            MusicTalent.p_is_in_cursor_mode = true;
            MusicTalent.p_track_groups_that_section_should_in_same_time = "";
            MusicTalent.p_is_section_auto_create = true;
            MusicTalent.p_is_section_in_same_column = true;
            form.Show(); // Load: the track lists and the page (track positions)
        }

        public void Dispose()
        {
            // Nothing to save: closing must not stop on the save question.
            MusicTalent.MyUndoInit();
            MusicTalent.p_has_been_edited = false;
            form.Close();
            form.Dispose();
        }

        // Puts the caret on a track and types notes there, nudging the caret a little after some of
        // them so the spacing is uneven.
        private void Type(int track, int count, int devided_by)
        {
            MethodInfo insert = typeof(frmMusicTemplate).GetMethod("InsertSound", Any);
            MusicTalent.p_cur_sound_devided_by = devided_by;
            form.textBox2.Left = MusicTalent.p_margin_left + MusicTalent.p_ext_margin_left2 + 40;
            form.textBox2.Top = MusicTalent.p_track_pos_y[track] - MusicTalent.p_pos_y_mod_by / 2 - form.panel1.VerticalScroll.Value;
            form.textBox2.Width = 5;
            form.textBox2.Visible = true;
            for (int i = 0; i < count; i++)
            {
                insert.Invoke(form, new object[] { "1234567".Substring(i % 7, 1), true });
                form.textBox2.Left += i % 3 * 4;
            }
        }

        // Notes and bar lines in reading order: by track, then from left to right.
        private List<Control> Score()
        {
            return form.panel1.Controls.Cast<Control>()
                .Where(c => c.Name.StartsWith("SOUND") || c.Name.StartsWith("SECTION"))
                .OrderBy(c => MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(c.Tag.ToString(), 0, ","))).ThenBy(c => c.Left).ToList();
        }

        private static int Track(Control c)
        {
            return MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(c.Tag.ToString(), 0, ","));
        }

        [Fact]
        public void ALongLineWrapsAtTheRightMarginAndKeepsItsNotesInOrder()
        {
            Type(1, 60, 4);
            List<string> typed = Score().Select(c => c.Name).ToList();

            form.CMD_Arrange(MusicTalent.p_cur_distance_for_symbols, true, 1);

            List<Control> score = Score();
            int right = MusicTalent.MyGetRealPaperWidth() - MusicTalent.p_margin_right - (int)MusicTalent.p_print_margin_right;
            Assert.All(score, c => Assert.True(c.Right + form.panel1.HorizontalScroll.Value <= right, c.Name + " passes the margin"));
            Assert.True(score.Select(Track).Distinct().Count() >= 2);
            Assert.Equal(typed, score.Where(c => c.Name.StartsWith("SOUND")).Select(c => c.Name).ToList());
            // Each line starts at the left start, and the tag and track list follow the new place.
            Control first = score.First(c => Track(c) == 2);
            Assert.Equal(MusicTalent.p_margin_left + MusicTalent.p_ext_margin_left2 + MusicTalent.p_ext_margin_left1,
                first.Left + form.panel1.HorizontalScroll.Value);
            Assert.Contains(first.Tag + "@" + first.Name, MusicTalent.p_ListBoxS[2].Items.Cast<object>().Select(o => o.ToString()));
        }

        [Fact]
        public void ABarLineClosesEachFullSectionAndTheSectionsOfTwoLinesLineUp()
        {
            Type(1, 8, 4);  // two sections of quarters
            Type(2, 16, 8); // two sections of eighths
            form.CMD_Arrange(MusicTalent.p_cur_distance_for_symbols, true, 1);

            List<Control> score = Score();
            foreach (int track in new[] { 1, 2 })
            {
                string shape = string.Concat(score.Where(c => Track(c) == track).Select(c => c.Name.StartsWith("SECTION:SEC=FLAG") ? "|" : "n"));
                Assert.Equal(track == 1 ? "nnnn|nnnn|" : "nnnnnnnn|nnnnnnnn|", shape);
            }
            int[] bars1 = score.Where(c => Track(c) == 1 && c.Name.StartsWith("SECTION")).Select(c => c.Left).ToArray();
            int[] bars2 = score.Where(c => Track(c) == 2 && c.Name.StartsWith("SECTION")).Select(c => c.Left).ToArray();
            Assert.Equal(bars1, bars2);
        }

        [Fact]
        public void ArrangingAgainChangesNothing()
        {
            Type(1, 30, 4);
            Type(3, 10, 8);
            form.CMD_Arrange(MusicTalent.p_cur_distance_for_symbols, true, 1);
            string before = string.Join(";", Score().Select(c => c.Name + "=" + c.Tag + "/" + c.Left + "," + c.Top));

            form.CMD_Arrange(MusicTalent.p_cur_distance_for_symbols, true, 1);

            Assert.Equal(before, string.Join(";", Score().Select(c => c.Name + "=" + c.Tag + "/" + c.Left + "," + c.Top)));
        }

        [Fact]
        public void ADotPutOnNotesAfterTypingCountsInTheirSection()
        {
            Type(1, 9, 8);
            List<Control> notes = Score();
            // '.' dots the notes the way the dot key does (SetObjectInfo): two dotted eighths make a
            // full section of seven notes.
            MusicTalent.p_selected_ctl_names = notes[0].Name + MusicTalent.p_sReturn + notes[1].Name + MusicTalent.p_sReturn;
            MusicTalent.p_need_set_sound_info_type = "ATTACHED_POINT";
            MusicTalent.p_cur_attached_point = 1;
            typeof(frmMusicTemplate).GetMethod("SetObjectInfo", Any).Invoke(form, new object[] { false });
            MusicTalent.p_selected_ctl_names = "";
            MusicTalent.p_cur_attached_point = 0;

            form.CMD_Arrange(MusicTalent.p_cur_distance_for_symbols, true, 1);

            List<Control> line = Score().Where(c => Track(c) == 1).ToList();
            Assert.Equal("nnnnnnn|nn", string.Concat(line.Select(c => c.Name.StartsWith("SECTION") ? "|" : "n")));
            Assert.Equal("0.75", MusicTalent.GetColumn(line[0].Tag.ToString(), 4, ","));
        }

        [Fact]
        public void ABarLineTheUserPutStaysAndTheCountStartsAgainAfterIt()
        {
            Type(1, 2, 4);
            // A bar line after a two-beat pick-up, typed the way the bar-line tool puts it.
            typeof(frmMusicTemplate).GetMethod("InsertSection", Any).Invoke(form, new object[] { "SEC=FLAG", 0, true });
            form.textBox2.Left += 10;
            MethodInfo insert = typeof(frmMusicTemplate).GetMethod("InsertSound", Any);
            for (int i = 0; i < 4; i++) { insert.Invoke(form, new object[] { "5", true }); }

            form.CMD_Arrange(MusicTalent.p_cur_distance_for_symbols, true, 1);

            List<Control> line = Score().Where(c => Track(c) == 1).ToList();
            Assert.Equal("nn|nnnn|", string.Concat(line.Select(c => c.Name.StartsWith("SECTION") ? "|" : "n")));
            Assert.Equal(0, ((UserControl3)line[2]).RepeatTimes);
            Assert.Equal(-1, ((UserControl3)line[7]).RepeatTimes);
        }
    }
}
