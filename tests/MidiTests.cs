/*
 * Builds small scores in code on a frmMusicTemplate, runs its MIDI conversion, play timer or note
 * insertion, and checks the result by parsing the written standard MIDI file back into tempos,
 * program changes and note spans. Add places each control 20 pixels right of the previous one and
 * records it both on the form's panel and in its track's sorted list. ConvertScore resets the
 * conversion's globals before each run, and Parse and Played turn the output into plain arrays
 * that the facts compare whole.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MyControls;
using Xunit;

namespace MusicTalent.Tests
{
    /// <summary>
    /// frmMusicTemplate.ConvertToMidi on scores laid out the way the insert code does it
    /// (Tag "track,x,y,width,beats", "Tag@Name" in the track list); the written bytes are parsed back.
    /// </summary>
    public class MidiTests
    {
        /// <summary>
        /// xUnit builds a new instance for every fact, so each fact starts with a fresh form, x and
        /// track lists, while the static MusicTalent fields keep their values between facts.
        /// </summary>
        private readonly frmMusicTemplate form = new frmMusicTemplate();
        private int x = 20;

        public MidiTests()
        {
            MusicTalent.p_child_form_names[0] = form;
            MusicTalent.p_cur_child_form_seqn = 0;
            MusicTalent.p_is_play_by_sel = false;
            MusicTalent.p_is_play_decorated_music = true;
            // Every track slot gets an empty sorted list, so its "Tag@Name" entries stay in tag
            // order.
            for (int i = 0; i < MusicTalent.p_max_tracks_count; i++)
            {
                MusicTalent.p_ListBoxS[i] = new ListBox();
                MusicTalent.p_ListBoxS[i].Sorted = true;
            }
        }

        private void Add(int track, Control c, string name, double beats)
        {
            x += 20;
            c.Name = name;
            // The track is padded to two digits and x, y and width are fixed-width, so string
            // order of the tags follows track and then position; x starts at 20 and the first
            // control gets 40, the second 60.
            c.Tag = track.ToString().PadLeft(2, '0') + "," + MusicTalent.GetFixedNumeric(x, MusicTalent.p_xy_fixed_len) + ","
                + MusicTalent.GetFixedNumeric(100, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(c.Width, 3) + "," + beats;
            form.panel1.Controls.Add(c);
            MusicTalent.p_ListBoxS[track].Items.Add(c.Tag + "@" + c.Name);
        }

        private void AddInstrument(int track, int no, string tone, int bpm)
        {
            UserControl2 c = new UserControl2();
            c.InstrumentNo = no; c.BaseTone = tone; c.BeatsPerMinute = bpm;
            Add(track, c, "INSTRUMENT:" + track + "_" + no, 0);
        }

        private UserControl1 AddNote(int track, string name, string symbol, string level, int devided_by, int dots)
        {
            UserControl1 c = new UserControl1();
            c.MusicSymbol = symbol; c.Sound_level = level; c.DevidedBy = devided_by; c.AttachingPoint = dots; c.Sound_Volume = 100;
            // The beats field is 4 divided by DevidedBy: 4 gives one beat, 8 half a beat, 2 two
            // beats.
            Add(track, c, name, 4.0 / devided_by);
            return c;
        }

        private class Midi
        {
            public int Format, Tracks, Division;
            public List<int> Tempos = new List<int>();
            public List<int[]> Programs = new List<int[]>();
            public List<int[]> Notes = new List<int[]>();   // channel, pitch, on tick, off tick
        }

        private static int Var(byte[] b, ref int p)
        {
            int v = 0;
            byte c;
            // Reads a MIDI variable-length number, seven bits per byte with the high bit set on
            // every byte but the last; e.g. 0x81 0x00 reads as 128.
            do { c = b[p++]; v = (v << 7) | (c & 0x7F); } while ((c & 0x80) != 0);
            return v;
        }

        // Converts like CMD_CONVERT_MIDI (same globals reset first) and parses the file.
        private Midi ConvertScore()
        {
            MusicTalent.p_played_song_info_in_beat = "";
            MusicTalent.p_cur_microSecsPerBeat4 = "";
            MusicTalent.p_cur_beats_per_minute = 0;
            MusicTalent.p_cur_instrument = -1;
            MusicTalent.p_first_microSecsPerBeat4 = "";
            MusicTalent.p_first_beats_per_minute = 0;
            string fname = Path.GetTempFileName();
            Assert.True(form.ConvertToMidi(form.panel1, fname, false));
            byte[] b = File.ReadAllBytes(fname);
            File.Delete(fname);
            return Parse(b);
        }

        private static Midi Parse(byte[] b)
        {
            Assert.Equal("MThd", Encoding.ASCII.GetString(b, 0, 4));
            Midi m = new Midi { Format = b[8] << 8 | b[9], Tracks = b[10] << 8 | b[11], Division = b[12] << 8 | b[13] };
            int p = 14;
            for (int t = 0; t < m.Tracks; t++)
            {
                Assert.Equal("MTrk", Encoding.ASCII.GetString(b, p, 4));
                // The chunk length is a big-endian 32-bit count after "MTrk" and its own four
                // bytes, so end is the first byte past this track.
                int end = p + 8 + (b[p + 4] << 24 | b[p + 5] << 16 | b[p + 6] << 8 | b[p + 7]);
                int time = 0;
                // Maps channel and pitch, packed as channel << 8 | pitch, to the tick where that
                // note started, so the matching off event can close it.
                Dictionary<int, int> open = new Dictionary<int, int>();
                for (p += 8; p < end; )
                {
                    time += Var(b, ref p);
                    int st = b[p++];
                    if (st == 0xFF)
                    {
                        int type = b[p++], len = Var(b, ref p);
                        // A 0x51 tempo event holds microseconds per quarter note in three bytes;
                        // 500000 is 120 bpm.
                        if (type == 0x51) { m.Tempos.Add(b[p] << 16 | b[p + 1] << 8 | b[p + 2]); }
                        p += len;
                    }
                    else if (st >> 4 == 0xC) { m.Programs.Add(new[] { st & 15, (int)b[p++] }); }
                    else
                    {
                        int key = (st & 15) << 8 | b[p];
                        bool on = st >> 4 == 9 && b[p + 1] > 0;
                        p += 2;
                        // A note-on with velocity 0 ends a note, as a note-off does; an off with
                        // no open note is ignored.
                        if (on) { open[key] = time; }
                        else if (open.ContainsKey(key)) { m.Notes.Add(new[] { st & 15, key & 255, open[key], time }); open.Remove(key); }
                    }
                }
                // Each event is read with its own status byte, so ending exactly on the chunk end
                // shows every event was decoded to its full length.
                Assert.Equal(end, p);
            }
            // Sorting by onset, then channel, then pitch fixes the order of notes that start
            // together, such as chord tones or notes on two tracks.
            m.Notes = m.Notes.OrderBy(n => n[2]).ThenBy(n => n[0]).ThenBy(n => n[1]).ToList();
            return m;
        }

        private static string[] Played()
        {
            // Entries are separated by '~' with the trailing one trimmed; fields 2 and 3 of each,
            // counted from zero, hold the control name and its start in beats, as the expected
            // lists show.
            return MusicTalent.p_played_song_info_in_beat.TrimEnd('~').Split('~')
                .Select(e => MusicTalent.GetColumn(e, 2, "@") + "@" + MusicTalent.GetColumn(e, 3, "@")).ToArray();
        }

        [Fact]
        public void TwoTracksGiveHeaderTempoProgramsNotesAndSortedPlayList()
        {
            AddInstrument(1, 24, "D", 120);
            AddNote(1, "SOUND:1_a", "1", "0", 4, 0);      // D4 = 62, one beat
            AddNote(1, "SOUND:2_a", "2", "0", 8, 0);      // half a beat, tied by the dash
            AddNote(1, "SOUND:-_a", "-", "0", 4, 0);
            AddNote(1, "SOUND:0_a", "0", "0", 4, 0);      // rest
            AddNote(1, "SOUND:5_a", "5", "1", 4, 1);      // dotted, an octave up: 81
            AddInstrument(2, 0, "C", 60);                  // half the first tempo: ticks doubled
            AddNote(2, "SOUND:1_b", "1", "A", 2, 0);      // C3 = 48, two beats

            Midi m = ConvertScore();

            // Format 1, three track chunks for the two score tracks, and 96 ticks per quarter
            // note.
            Assert.Equal(new[] { 1, 3, 96 }, new[] { m.Format, m.Tracks, m.Division });
            Assert.All(m.Tempos, t => Assert.Equal(500000, t));   // 120 bpm everywhere
            Assert.Contains(m.Programs, pc => pc[0] == 0 && pc[1] == 24);
            Assert.Contains(m.Programs, pc => pc[0] == 1 && pc[1] == 0);
            // At 96 ticks a beat: D4 plays 0 to 96; the eighth tied by the dash runs 96 to 240 (48
            // + 96); the rest takes 240 to 336; the dotted quarter runs 336 to 480 (96 × 1.5).
            // Track 2's two beats at 60 bpm become four beats at 120 bpm, 0 to 384.
            Assert.Equal(new[] { "0,62,0,96", "1,48,0,384", "0,64,96,240", "0,81,336,480" },
                m.Notes.Select(n => string.Join(",", n)).ToArray());
            // Rests and the dash are left out of the play list; the dotted note starts at beat 1 +
            // 0.5 + 1 + 1 = 3.5.
            Assert.Equal(new[] { "SOUND:1_a@0", "SOUND:1_b@0", "SOUND:2_a@1", "SOUND:5_a@" + 3.5 }, Played());
        }

        [Fact]
        public void ANoteTypedWithSoundOnPlaysACopyOfTheTemplateWithItsKeyAndInstrument()
        {
            // A new directory per run, so the single file found afterwards is the one the
            // insertion wrote.
            string temp = Path.Combine(Path.GetTempPath(), "SOUND" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(temp);
            MusicTalent.p_temp_path = temp;
            MusicTalent.p_midi_path = Path.GetDirectoryName(typeof(MusicTalent).Assembly.Location) + Path.DirectorySeparatorChar;   // sound_x.mid ships beside the program
            MusicTalent.p_def_instrument = 24;
            MusicTalent.p_is_hide_sound = false;   // 输入时不试听 unticked
            MusicTalent.p_is_in_cursor_mode = true;
            MusicTalent.p_cur_control_name = "";
            MusicTalent.p_selected_ctl_names = "";
            try
            {
                form.Show();
                form.textBox2.SetBounds(MusicTalent.p_margin_left + MusicTalent.p_ext_margin_left2 + 40, MusicTalent.p_track_pos_y[1] - MusicTalent.p_pos_y_mod_by / 2, 5, form.textBox2.Height);
                // InsertSound is private, so it is called by reflection with the symbol "3" and
                // true.
                typeof(frmMusicTemplate).GetMethod("InsertSound", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { "3", true });
            }
            finally
            {
                // Puts the globals back and disposes the shown form even when the insertion
                // throws.
                MusicTalent.p_is_hide_sound = true;
                MusicTalent.p_def_instrument = 0;
                form.Dispose();
            }

            Midi m = Parse(File.ReadAllBytes(Directory.GetFiles(temp).Single()));
            Directory.Delete(temp, true);
            Assert.Equal(new[] { 0, 24 }, m.Programs.Single());
            // Symbol "3" in the default key comes out as E4 (64), a quarter of 96 ticks, on
            // channel 0 with program 24 taken from p_def_instrument.
            Assert.Equal("0,64,0,96", string.Join(",", m.Notes.Single()));   // E4, a quarter
        }

        [Fact]
        public void PlayingARestThenOneNoteHighlightsTheNoteAndEnds()
        {
            AddInstrument(1, 0, "C", 60);
            AddNote(1, "SOUND:0_a", "0", "0", 4, 0);
            AddNote(1, "SOUND:1_a", "1", "0", 4, 0);
            MethodInfo tick = typeof(frmMusicTemplate).GetMethod("timer1_Tick", BindingFlags.Instance | BindingFlags.NonPublic);
            MusicTalent.p_last_sound_in_beat = "";
            form.textBox1.Text = "CMD_CONVERT_MIDI";   // 播放
            // The timer handler is private and takes the usual sender and EventArgs; with
            // "CMD_CONVERT_MIDI" in textBox1 the first tick is expected to start playing.
            tick.Invoke(form, new object[] { form, EventArgs.Empty });
            Assert.True(MusicTalent.p_is_playing);
            Assert.Single(MusicTalent.p_sound_array);

            // The next tick comes during the rest, before the note's onset. It runs on another
            // thread, so a tick that never returns fails the test.
            System.Threading.Thread t = new System.Threading.Thread(() => tick.Invoke(form, new object[] { form, EventArgs.Empty })) { IsBackground = true };
            t.Start();
            bool returned = t.Join(10000);
            // Cleared before the asserts so the flag is reset whether or not they pass.
            MusicTalent.p_is_playing = false;
            Assert.True(returned);
            // Field 2 of the last sounded entry names the note, showing the tick got past the
            // rest.
            Assert.StartsWith("SOUND:1_a", MusicTalent.GetColumn(MusicTalent.p_last_sound_in_beat, 2, "@"));
        }

        [Fact]
        public void LibraryChordSoundsTogetherAndRepeatEndPlaysTheSectionAgain()
        {
            // A one-entry chord library held in memory: the descriptor "C" padded to the fixed
            // width with a trailing comma, and tones 1, 3, 5 at level 0.
            MusicTalent.p_cur_chord_descs = "C".PadRight(MusicTalent.p_chord_drum_desc_max_len) + ",";
            MusicTalent.p_cur_chord_ctls = new[] { new ChordOrDrum_SAVE_New { cd_symbols = "135", cd_levels = "000",
                cd_half_up_downs = "000", cd_volumes = "090,090,090,", cd_divided_bys = "002", cd_total_beats = "0.25", cd_is_duo_yin_true_false = "True" } };
            AddInstrument(1, 0, "C", 100);
            UserControl1 chord = AddNote(1, "SOUND:CRD=C_a", "CRD=C", "0", 4, 0);
            MusicTalent.SetChordAndDrum(chord, "CRD=C");
            UserControl3 bar = new UserControl3();
            bar.SectionName = "SEC=END"; bar.RepeatTimes = 2;
            Add(1, bar, "SECTION:SEC=END_a", 0);
            AddNote(1, "SOUND:3_a", "3", "0", 4, 0);

            Midi m = ConvertScore();

            // C E G (60, 64, 67) sound together for 0 to 96 and again for 96 to 192 because of the
            // end bar's two repeats, then the following "3" (64) plays 192 to 288.
            Assert.Equal(new[] { "0,60,0,96", "0,64,0,96", "0,67,0,96", "0,60,96,192", "0,64,96,192", "0,67,96,192", "0,64,192,288" },
                m.Notes.Select(n => string.Join(",", n)).ToArray());
            // Each chord tone appears in the play list with "/Y1" added to the control name, three
            // at beat 0 and three at beat 1, then the "3" at beat 2.
            Assert.Equal(new[] { "@0", "@0", "@0", "@1", "@1", "@1" }.Select(s => "SOUND:CRD=C_a/Y1" + s).Concat(new[] { "SOUND:3_a@2" }), Played());
        }
    }
}
