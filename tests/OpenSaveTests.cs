/*
 * Saves scores built on a frmMusicTemplate through MusicTalent.SaveToFile, reopens them with
 * OpenFromFile and compares controls, option globals and track remarks with what was set before
 * saving; one fact loads the shipped chord and drum library files into the global chord and drum
 * lists instead. Every fact starts from the form in child slot 0, and that slot is emptied before
 * reopening. Saved files get unique temp names and are deleted once read, and Dispose closes every
 * form still in the child slots.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MyControls;
using Xunit;

namespace MusicTalent.Tests
{
    /// <summary>
    /// Reading a .ZQX back (MusicTalent.OpenFromFile) against what SaveToFile wrote, and the
    /// chord/drum libraries shipped in MusicTalent/CHORD_DRUM.
    /// </summary>
    public class OpenSaveTests : IDisposable
    {
        private readonly frmMusicTemplate form = new frmMusicTemplate();

        public OpenSaveTests()
        {
            // Every slot is cleared first so no form from an earlier fact stays registered; the
            // new form then becomes slot 0 and both the current and last slot numbers point at it.
            for (int i = 0; i < MusicTalent.p_max_count_of_views; i++)
            {
                MusicTalent.p_child_form_names[i] = null;
            }
            MusicTalent.p_child_form_names[0] = form;
            MusicTalent.p_cur_child_form_seqn = 0;
            MusicTalent.p_last_child_form_seqn = 0;
        }

        public void Dispose()
        {
            // a score form left open keeps polling its command box on later DoEvents
            foreach (frmMusicTemplate f in MusicTalent.p_child_form_names)
            {
                if (f != null && !f.IsDisposed)
                {
                    f.Dispose();
                }
            }
            form.Dispose();
        }

        private static string NewFileName()
        {
            return Path.Combine(Path.GetTempPath(), "OPENSAVE" + Guid.NewGuid().ToString("N").ToUpper() + ".ZQX");
        }

        private T Add<T>(T c, string name, int left, int top) where T : Control
        {
            c.Name = name;
            // The tag names track 01 and repeats left and top as 8-digit fields, with width 020
            // and 1 beat; Left and Top are set to the same values so position and tag agree.
            c.Tag = "01," + MusicTalent.GetFixedNumeric(left, 8) + "," + MusicTalent.GetFixedNumeric(top, 8) + ",020,1";
            c.Left = left;
            c.Top = top;
            form.panel1.Controls.Add(c);
            return c;
        }

        /// <summary>Saves the score, frees the form's slot as a close would, and reads the file back.</summary>
        private frmMusicTemplate SaveAndOpen()
        {
            string wjm = NewFileName();
            Assert.True(MusicTalent.SaveToFile(wjm));
            MusicTalent.p_child_form_names[0] = null;
            MusicTalent.p_last_child_form_seqn = -1;
            frmMusicTemplate read = MusicTalent.OpenFromFile(wjm);
            // The file is deleted right after opening, so the checks rely only on what
            // OpenFromFile built.
            File.Delete(wjm);
            Assert.NotNull(read);
            return read;
        }

        [Fact]
        public void SavedScoreReadsBackWithTheSameControls()
        {
            UserControl1 note = Add(new UserControl1(), "SOUND:5_1", 120, 200);
            note.MusicSymbol = "5";
            note.Sound_level = "1";
            note.DevidedBy = 8;
            note.AttachingPoint = 1;
            note.Half_Up_Down = "A";
            note.Word1 = "la";
            note.ForeColor_Symbol = Color.Red;
            UserControl3 bar = Add(new UserControl3(), "SECTION:|_2", 160, 200);
            bar.SectionName = "|";
            bar.RepeatTimes = 2;
            UserControl5 remark = Add(new UserControl5(), "REMARK:Allegro_3", 120, 150);
            remark.LabelText = "Allegro";
            remark.Left_Ctl_Name = note.Name;
            UserControl2 instrument = Add(new UserControl2(), "INSTRUMENT:_4", 40, 200);
            instrument.BeatsPerMinute = 90;

            frmMusicTemplate read = SaveAndOpen();

            // The opened form is expected to become the current child form.
            Assert.Same(read, MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn]);
            UserControl1 note2 = (UserControl1)read.panel1.Controls[note.Name];
            // Colours are compared by ToArgb because Color equality also compares names, so
            // Color.Red and the same ARGB value read back need not be equal.
            Assert.Equal(new object[] { "5", "1", 8, 1, "A", "la", Color.Red.ToArgb(), note.Tag, 120, 200 },
                new object[] { note2.MusicSymbol, note2.Sound_level, note2.DevidedBy, note2.AttachingPoint, note2.Half_Up_Down,
                    note2.Word1, note2.ForeColor_Symbol.ToArgb(), note2.Tag, note2.Left, note2.Top });
            UserControl3 bar2 = (UserControl3)read.panel1.Controls[bar.Name];
            Assert.Equal(new object[] { "|", 2, 160 }, new object[] { bar2.SectionName, bar2.RepeatTimes, bar2.Left });
            UserControl5 remark2 = (UserControl5)read.panel1.Controls[remark.Name];
            Assert.Equal(new object[] { "Allegro", note.Name }, new object[] { remark2.LabelText, remark2.Left_Ctl_Name });
            Assert.Equal(90, ((UserControl2)read.panel1.Controls[instrument.Name]).BeatsPerMinute);
            // the track lists are built by the score's timer from this command
            Assert.Equal("CMD_AFTER_OPENFILE", read.textBox1.Text);
        }

        [Fact]
        public void OptionsRecordIsRestored()
        {
            // Non-default option values are set before saving and overwritten after it, so the
            // asserts can only pass if OpenFromFile reads them back from the file.
            MusicTalent.p_word_lines = 5;
            MusicTalent.p_print_is_landscape = true;
            MusicTalent.p_print_margin_left = 0.75;
            MusicTalent.p_def3_cLineColor = Color.Blue;
            MusicTalent.p_track_groups_repeat_times = "01=2,";
            Add(new UserControl1(), "SOUND:1_1", 100, 200);
            string wjm = NewFileName();
            Assert.True(MusicTalent.SaveToFile(wjm));
            MusicTalent.p_word_lines = 3;
            MusicTalent.p_print_is_landscape = false;
            MusicTalent.p_print_margin_left = 0.5;
            MusicTalent.p_def3_cLineColor = Color.Black;
            MusicTalent.p_track_groups_repeat_times = "";
            // Empties slot 0 as SaveAndOpen does, keeping the file name so the file can be opened
            // directly.
            MusicTalent.p_child_form_names[0] = null;
            MusicTalent.p_last_child_form_seqn = -1;

            Assert.NotNull(MusicTalent.OpenFromFile(wjm));
            File.Delete(wjm);

            Assert.Equal(5, MusicTalent.p_word_lines);
            Assert.True(MusicTalent.p_print_is_landscape);
            Assert.Equal(0.75, MusicTalent.p_print_margin_left);
            Assert.Equal(Color.Blue.ToArgb(), MusicTalent.p_def3_cLineColor.ToArgb());
            Assert.Equal("01=2,", MusicTalent.p_track_groups_repeat_times);
        }

        [Fact]
        public void TrackRemarksSurviveTheFormLoad()
        {
            // The score form's Load clears the remarks, so they are restored after it.
            form.Show();
            // Only track 3 gets a remark, so track 4 is expected to be empty after reopening.
            MusicTalent.p_track_remark_text[3] = "Intro";
            Add(new UserControl1(), "SOUND:1_1", 100, 200);

            SaveAndOpen();

            Assert.Equal("Intro", MusicTalent.p_track_remark_text[3]);
            Assert.Equal("", MusicTalent.p_track_remark_text[4]);
        }

        [Fact]
        public void SpaceSectionIsHiddenWhenSpacesAreHidden()
        {
            // With spaces hidden, a DECOR section is expected to be invisible after opening while
            // the plain bar "|" stays visible.
            MusicTalent.p_is_hide_space = true;
            Add(new UserControl3(), "SECTION:DECOR=A50_1", 100, 200).SectionName = "DECOR=A50";
            Add(new UserControl3(), "SECTION:|_2", 140, 200).SectionName = "|";

            frmMusicTemplate read = SaveAndOpen();

            // out of the (unshown) form, Visible is the control's own setting
            Control space = read.panel1.Controls["SECTION:DECOR=A50_1"], bar = read.panel1.Controls["SECTION:|_2"];
            read.panel1.Controls.Remove(space);
            read.panel1.Controls.Remove(bar);
            Assert.False(space.Visible);
            Assert.True(bar.Visible);
        }

        [Fact]
        public void ShippedLibrariesGiveTheChordKeysAndADrumPattern()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test's base directory until a parent holds a MusicTalent folder,
            // so the shipped libraries are found from the build output.
            while (!Directory.Exists(Path.Combine(dir, "MusicTalent")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            dir = Path.Combine(dir, "MusicTalent", "CHORD_DRUM");
            // The second argument is true for the chord file and false for the drum file.
            MusicTalent.p_cur_chord_ctls = MusicTalent.LoadChordOrDrumLib(Path.Combine(dir, "DEF_CHORD_001.CRD"), true);
            MusicTalent.p_cur_drum_ctls = MusicTalent.LoadChordOrDrumLib(Path.Combine(dir, "DEF_DRUM_001.DRM"), false);

            foreach (string key in new[] { "A", "B", "C", "D", "E", "F", "G" })
            {
                // Each chord descriptor is held padded to p_chord_drum_desc_max_len and followed
                // by a comma, so the padded key plus comma is searched as one whole entry.
                Assert.Contains(key.PadRight(MusicTalent.p_chord_drum_desc_max_len) + ",", MusicTalent.p_cur_chord_descs);
            }
            // the C key inserts CRD=C: C E G sounding together
            UserControl1 chord = new UserControl1();
            MusicTalent.SetChordAndDrum(chord, "CRD=C");
            // A "DY" left decoration carries the three tones 1, 3, 5 at level 000.
            Assert.Equal(new object[] { "DY", "135", "000" }, new object[] { chord.LeftDecoratedType, chord.LeftDecoratedSound_Symbol, chord.LeftDecoratedSound_Level });
            // the drum pattern fills one quarter beat
            UserControl1 drum = new UserControl1();
            // The first drum descriptor, trimmed of padding, names the pattern inserted as DRM=.
            MusicTalent.SetChordAndDrum(drum, "DRM=" + MusicTalent.p_cur_drum_descs.Split(',')[0].Trim());
            Assert.Equal(new object[] { "DRM", 4 }, new object[] { drum.LeftDecoratedType, drum.DevidedBy });
        }
    }
}
