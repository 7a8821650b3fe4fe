/*
 * Tests editing jobs on score forms opened through the main window's NewScoreForm, driving the
 * form's private code by reflection. The constructor resets shared static state in MusicTalent
 * (view slots, selection, toolbox graphic, cursor mode, note length) and shows the main window.
 * Dispose clears undo and the edited flag before hiding it and disposing every open score. Helpers
 * place the caret on track 1, type digits one InsertSound call each, and leave a box selection in
 * p_theRectangle before calling panel1_MouseUp. Toolbox actions are requested by setting
 * p_cur_graphic_name and running timer2_Tick. Menu commands are written into textBox1 and run by
 * timer1_Tick.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MyControls;
using Xunit;

namespace MusicTalent.Tests
{
    /// <summary>
    /// Editing jobs on scores opened by the main window (MDIParent1.NewScoreForm) and typed through the
    /// form's own insert code: two scores at once, notes joined from a box selection, a screen grab,
    /// the 隐藏歌词 view setting.
    /// </summary>
    public class EditingTests : IDisposable
    {
        /// <summary>
        /// Public is included as well as NonPublic, so one set of flags reaches both the form's
        /// public fields and its private handlers such as InsertSound, timer2 and label92.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public EditingTests()
        {
            // The slots are static and outlive each test; clearing them keeps forms disposed by an
            // earlier test from counting as open scores.
            for (int i = 0; i < MusicTalent.p_max_count_of_views; i++)
            {
                MusicTalent.p_child_form_names[i] = null;
            }
            MusicTalent.p_last_child_form_seqn = -1;
            MusicTalent.p_selected_ctl_names = "";
            MusicTalent.p_cur_graphic_name = "";
            MusicTalent.p_is_in_cursor_mode = true;
            MusicTalent.p_cur_sound_devided_by = 4;     // quarters
            MusicTalent.p_is_section_auto_create = true;   // F6 closes a full section with a bar line
            // The scores are the main window's MDI children. The pointer is kept off them: under Xvfb
            // a window that appears or goes away under it sends the panel below mouse moves.
            Cursor.Position = new Point(0, 0);
            // The main window is placed at (20,20), which keeps it and the scores inside it off
            // the pointer parked at (0,0).
            MusicTalent.frmMain.StartPosition = FormStartPosition.Manual;
            MusicTalent.frmMain.Location = new Point(20, 20);
            MusicTalent.frmMain.Show();
        }

        public void Dispose()
        {
            // Undo history and the edited flag are reset before any window goes away, so hiding
            // and disposing do not wait on a question about saving.
            MusicTalent.MyUndoInit();
            MusicTalent.p_has_been_edited = false;
            MusicTalent.frmMain.Hide();
            // foreach casts each slot to frmMusicTemplate; null slots and forms already disposed,
            // for example by the test itself, are skipped.
            foreach (frmMusicTemplate f in MusicTalent.p_child_form_names)
            {
                if (f != null && !f.IsDisposed)
                {
                    f.Dispose();
                }
            }
        }

        private static frmMusicTemplate NewScore()
        {
            // A new GUID in each name gives every score its own file name, so two scores opened in
            // one test never share one.
            frmMusicTemplate form = MusicTalent.frmMain.NewScoreForm("EDIT" + Guid.NewGuid().ToString("N") + ".ZQX");
            form.Show();
            return form;
        }

        // Puts the caret at the start of track 1, which becomes the current track as a click there makes it.
        private static void Caret(frmMusicTemplate form)
        {
            MusicTalent.p_nCur_track_no = 1;
            // The caret stands 40 points right of the left margin plus its extension. Its top is
            // the track's y less half the track spacing, less the vertical scroll, because the
            // caret lies inside the scrolled panel.
            form.textBox2.Left = MusicTalent.p_margin_left + MusicTalent.p_ext_margin_left2 + 40;
            form.textBox2.Top = MusicTalent.p_track_pos_y[1] - MusicTalent.p_pos_y_mod_by / 2 - form.panel1.VerticalScroll.Value;
            form.textBox2.Width = 5;
            form.textBox2.Visible = true;
        }

        // Types at the caret, as the digit keys do.
        private static void Type(frmMusicTemplate form, string notes)
        {
            // The current control name is cleared before typing. As the neighbour tests in
            // FrmMusicTemplateTests show, a set name decides the caret's neighbours in place of
            // its position.
            MusicTalent.p_cur_control_name = "";
            foreach (char c in notes)
            {
                // Each character is its own InsertSound call, so "123" types three notes at the
                // caret.
                typeof(frmMusicTemplate).GetMethod("InsertSound", Any).Invoke(form, new object[] { c.ToString(), true });
            }
        }

        /// <summary>
        /// GetMethod looks the method up by name only. An overloaded name throws
        /// AmbiguousMatchException, and a name that is not found returns null, which then fails on
        /// Invoke.
        /// </summary>
        private static object Call(frmMusicTemplate form, string name, params object[] args)
        {
            return typeof(frmMusicTemplate).GetMethod(name, Any).Invoke(form, args);
        }

        // A box drawn with the mouse over the panel area r, Shift held or not, as panel1_MouseMove leaves it.
        private static void Box(frmMusicTemplate form, Rectangle r, bool shift)
        {
            // p_theRectangle is static and held in screen coordinates, so the panel-relative box
            // is converted before the mouse-up handler runs.
            frmMusicTemplate.p_theRectangle = form.panel1.RectangleToScreen(r);
            MusicTalent.p_is_shift_key_down = shift;
            // The point in the event args stays at (0,0); the box reaches the handler only through
            // p_theRectangle and the Shift flag.
            Call(form, "panel1_MouseUp", form.panel1, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        private static UserControl1[] Notes(frmMusicTemplate form)
        {
            // Ordering by Top and then Left puts the notes of an upper track first and each
            // track's notes left to right.
            return form.panel1.Controls.OfType<UserControl1>().Where(c => c.Name.StartsWith("SOUND")).OrderBy(c => c.Top).ThenBy(c => c.Left).ToArray();
        }

        // The score's notes and bar lines from left to right, a bar line as '|'.
        private static string Score(frmMusicTemplate form)
        {
            // Ordering is by Left alone, across tracks, so the string only reads correctly for a
            // score typed on one track. Anything that is not a UserControl1 shows as '|'.
            return string.Concat(form.panel1.Controls.Cast<Control>()
                .Where(c => c.Name.StartsWith("SOUND") || c.Name.StartsWith("SECTION")).OrderBy(c => c.Left)
                .Select(c => c is UserControl1 ? ((UserControl1)c).MusicSymbol : "|"));
        }

        [Fact]
        public void WithTwoScoresOpenTheActiveOneTakesTheBarLineAndEachKeepsItsOwnNotes()
        {
            // Each score gets its caret and notes before the next one opens, so second, opened
            // last, is the active score when the bar-line request is made.
            frmMusicTemplate first = NewScore();
            Caret(first);
            Type(first, "123");
            frmMusicTemplate second = NewScore();
            Caret(second);
            Type(second, "12");

            // 插入节线 (Alt+L): the request is taken by the next tick of a score's running timer2
            MusicTalent.p_cur_graphic_name = "节线类_小节线";
            // timer2_Tick is called by hand for each score whose timer2 is enabled. The assertions
            // below expect the bar line only in second.
            foreach (frmMusicTemplate f in new[] { first, second })
            {
                if (((Timer)typeof(frmMusicTemplate).GetField("timer2", Any).GetValue(f)).Enabled)
                {
                    Call(f, "timer2_Tick", f, EventArgs.Empty);
                }
            }
            // The bar line was put at the caret after "12", so the next note lands after it and
            // second reads "12|3", while first keeps "123".
            Type(second, "3");
            Assert.Equal("12|3", Score(second));
            Assert.Equal("123", Score(first));

            first.Activate();
            // After Activate, the shared track-1 list must hold exactly first's notes as
            // "Tag@Name" entries. The expected entries are sorted because the list is compared in
            // its item order.
            Assert.Equal(first.panel1.Controls.Cast<Control>().Where(c => c.Name.StartsWith("SOUND")).Select(c => c.Tag + "@" + c.Name).OrderBy(s => s),
                MusicTalent.p_ListBoxS[1].Items.Cast<object>().Select(o => o.ToString()));
            Type(first, "45");
            // With auto sections on and quarters typed, arranging closes the first four notes with
            // a bar line, "1234|5". Second's score must not change.
            first.CMD_Arrange(MusicTalent.p_cur_distance_for_symbols, true, 1);
            Assert.Equal("1234|5", Score(first));
            Assert.Equal("12|3", Score(second));
        }

        [Fact]
        public void WithTwoScoresOpenThePointerMovingOverTheInactiveOneLeavesTheActiveOnesTrackLists()
        {
            frmMusicTemplate first = NewScore();
            Caret(first);
            Type(first, "123");
            frmMusicTemplate second = NewScore();
            Caret(second);
            Type(second, "567");
            // This snapshot of the shared track-1 list is taken while second is the active score.
            string[] lists = MusicTalent.p_ListBoxS[1].Items.Cast<object>().Select(o => o.ToString()).ToArray();

            Control note = first.panel1.Controls.OfType<UserControl1>().First();
            // The move is given in panel coordinates, 2 points inside a note of the inactive first
            // score, with no button held.
            Call(first, "panel1_MouseMove", first.panel1, new MouseEventArgs(MouseButtons.None, 0, note.Left + 2, note.Top + 2, 0));

            // Neither the track list nor the current child form index may switch over to the score
            // under the pointer.
            Assert.Equal(lists, MusicTalent.p_ListBoxS[1].Items.Cast<object>().Select(o => o.ToString()));
            Assert.Same(second, MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn]);
        }

        [Fact]
        public void NotesSelectedByABoxJoinIntoATupletInReadingOrder()
        {
            frmMusicTemplate form = NewScore();
            Caret(form);
            Type(form, "567");
            Control[] notes = form.panel1.Controls.OfType<UserControl1>().ToArray();
            // The union of the three notes' bounds, grown by 2 points on each side, encloses every
            // note completely.
            Rectangle box = notes.Select(c => c.Bounds).Aggregate(Rectangle.Union);
            box.Inflate(2, 2);

            Box(form, box, false);
            MusicTalent.p_cur_graphic_name = "常用1_多连音";   // 增加多连音
            // The tuplet request is taken by timer2_Tick from p_cur_graphic_name, and it acts on
            // the notes left selected by the box.
            Call(form, "timer2_Tick", form, EventArgs.Empty);

            // After the join the score must still read "567" left to right: the notes keep their
            // order and no bar line is added.
            Assert.Equal("567", Score(form));
        }

        [Fact]
        public void AShiftBoxAddsOnlyNotesNotYetSelectedAndAShiftBoxOverNothingKeepsTheSelection()
        {
            frmMusicTemplate form = NewScore();
            Caret(form);
            Type(form, "567");
            Rectangle box = Notes(form).Select(c => c.Bounds).Aggregate(Rectangle.Union);
            box.Inflate(2, 2);

            Box(form, box, false);
            // The same box is drawn twice, the second time with Shift. Each name counts once, so
            // three notes give three p_sReturn separators, not six.
            Box(form, box, true);
            Assert.Equal(3, MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn));
            // This box lies 40 points below the notes and covers nothing. With Shift held, the
            // selection of three must stay.
            Box(form, new Rectangle(box.Left, box.Bottom + 40, 60, 20), true);
            Assert.Equal(3, MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn));
        }

        [Fact]
        public void AnArcOverNotesOnTwoTracksSitsAtTheSameGapOverEachTrack()
        {
            frmMusicTemplate form = NewScore();
            Caret(form);
            Type(form, "123");
            // The caret moves down to track 2 by the same formula Caret uses for track 1, so "567"
            // is typed under "123".
            form.textBox2.Top = MusicTalent.p_track_pos_y[2] - MusicTalent.p_pos_y_mod_by / 2 - form.panel1.VerticalScroll.Value;
            Type(form, "567");
            Rectangle box = Notes(form).Select(c => c.Bounds).Aggregate(Rectangle.Union);
            box.Inflate(2, 2);
            Box(form, box, false);

            MusicTalent.p_cur_graphic_name = "常用1_连音1";
            Call(form, "timer2_Tick", form, EventArgs.Empty);

            // Only the GRAPHIC: arcs are taken, ordered by Top, which gives one arc for each
            // track.
            UserControl4[] arcs = form.panel1.Controls.OfType<UserControl4>().Where(c => c.Name.StartsWith("GRAPHIC:")).OrderBy(c => c.Top).ToArray();
            Assert.Equal(2, arcs.Length);
            // For each arc, the gap from its left note's top down to the arc's own top is taken.
            // Distinct must leave a single value, equal to the first arc's
            // VerticalDistanceFromLeftCtl.
            Assert.Equal(arcs.Select(a => form.panel1.Controls[a.Left_Ctl_Name].Top - a.Top).Distinct(), new[] { arcs[0].VerticalDistanceFromLeftCtl });
        }

        [Fact]
        public void ABlankAfterTheSelectedNoteMovesOnlyTheNotesAfterItAndAScrolledMoveKeepsTheirRow()
        {
            frmMusicTemplate form = NewScore();
            Caret(form);
            Type(form, "123");
            // The check on the scroll value confirms the panel really scrolled by 60, so the move
            // below runs on a scrolled view.
            form.panel1.VerticalScroll.Value = 60;
            Assert.Equal(60, form.panel1.VerticalScroll.Value);
            UserControl1[] notes = Notes(form);
            int[] lefts = notes.Select(n => n.Left).ToArray();

            // The insert-blank command works on p_cur_control_name, here the middle note.
            MusicTalent.p_cur_control_name = notes[1].Name;
            Call(form, "toolStripMenuItem11_Click", null, EventArgs.Empty);   // 音符后插空

            // Only the third note moves, by p_def_points_for_moving_to_right; the selected note
            // and the one before it keep their Left.
            Assert.Equal(new[] { lefts[0], lefts[1], lefts[2] + MusicTalent.p_def_points_for_moving_to_right }, notes.Select(n => n.Left));
            // Column 2 of a Tag is the stored y. Equal values for the first and third notes show
            // the moved note kept its row and was not shifted by the 60-point scroll.
            Assert.Equal(MusicTalent.GetColumn(notes[0].Tag.ToString(), 2, ","), MusicTalent.GetColumn(notes[2].Tag.ToString(), 2, ","));
        }

        [Fact]
        public void JoiningTheRestOfATrackToTheNextTrackPutsTheCaretOnTheNextTrack()
        {
            frmMusicTemplate form = NewScore();
            Caret(form);
            Type(form, "1234");
            UserControl1[] notes = Notes(form);
            // The selection holds only the third note: one name followed by p_sReturn.
            MusicTalent.p_selected_ctl_names = notes[2].Name + MusicTalent.p_sReturn;

            Call(form, "接到到下轨开头ToolStripMenuItem_Click", null, EventArgs.Empty);

            // Column 0 of each Tag is the two-digit track. The selected note and every note after
            // it move to "02", while the notes before it stay on "01".
            Assert.Equal(new[] { "01", "01", "02", "02" }, notes.Select(n => MusicTalent.GetColumn(n.Tag.ToString(), 0, ",")));
            // The caret's Tag carries the track it stands on, which must now be track 2.
            Assert.Equal("2", form.textBox2.Tag);
        }

        [Fact]
        public void UnderliningByDraggingHalvesTheNotesUpToThePointer()
        {
            frmMusicTemplate form = NewScore();
            Caret(form);
            Type(form, "1234");
            UserControl1[] notes = Notes(form);
            MusicTalent.p_cur_control_name = notes[0].Name;
            // The underline handle label92 is read after SetExtendPanel is called with the first
            // note and true.
            Call(form, "SetExtendPanel", notes[0], true);
            Label underline = (Label)typeof(frmMusicTemplate).GetField("label92", Any).GetValue(form);

            // a drag with the right button marks nothing
            Call(form, "label92_MouseDown", underline, new MouseEventArgs(MouseButtons.Right, 1, 2, 2, 0));
            // The x in the event args is in label92's coordinates: the third note's right edge
            // less the label's Left, so the drag ends over the third note.
            Call(form, "label92_MouseMove", underline, new MouseEventArgs(MouseButtons.Right, 0, notes[2].Right - underline.Left, 2, 0));
            Call(form, "label92_MouseUp", underline, new MouseEventArgs(MouseButtons.Right, 1, notes[2].Right - underline.Left, 2, 0));
            // After a right-button drag, no note may be left with DisplayBox 2.
            Assert.DoesNotContain(notes, n => n.DisplayBox == 2);

            Call(form, "label92_MouseDown", underline, new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
            Call(form, "label92_MouseMove", underline, new MouseEventArgs(MouseButtons.Left, 0, notes[2].Right - underline.Left, 2, 0));
            Call(form, "label92_MouseUp", underline, new MouseEventArgs(MouseButtons.Left, 1, notes[2].Right - underline.Left, 2, 0));

            // A left-button drag to the third note halves the quarters up to the pointer, making
            // them eighths (8), while the fourth note stays a quarter (4).
            Assert.Equal(new[] { 8, 8, 8, 4 }, notes.Select(n => n.DevidedBy));
        }

        [Fact]
        public void ASecondPageStartsAtItsOwnTopAndDroppingItRemovesAllItsTrackLabels()
        {
            frmMusicTemplate form = NewScore();
            MethodInfo initMargin = typeof(frmMusicTemplate).GetMethod("InitMargin", Any);
            Panel labels = (Panel)typeof(frmMusicTemplate).GetField("panel3", Any).GetValue(form);
            try
            {
                MusicTalent.p_page_count = 2;
                // With two pages, InitMargin recomputes the track tops and tracks_info_in_page.
                initMargin.Invoke(form, null);
                // tracks_info_in_page[0,1] is used as the number of the last track on page 1.
                int last = MusicTalent.tracks_info_in_page[0, 1];
                // the last track of page 1 has no lyric line
                MusicTalent.p_track_nos_which_have_diff_word_lines = last.ToString().PadLeft(3, '0') + "=0,";
                initMargin.Invoke(form, null);
                // The first track of page 2 must sit exactly one paper height below the first
                // track of page 1, even though page 1's last track was made shorter.
                Assert.Equal(MusicTalent.p_track_pos_y[0] + MusicTalent.MyGetRealPaperHeight(), MusicTalent.p_track_pos_y[last + 1]);

                MusicTalent.p_page_count = 1;
                initMargin.Invoke(form, null);
                // Once the score is back to one page, no track label numbered past page 1's last
                // track may remain. Substring(12) skips the 12-character "LABEL_TN_NO=" prefix.
                Assert.DoesNotContain(labels.Controls.Cast<Control>(), c => c.Name.StartsWith("LABEL_TN_NO=") && int.Parse(c.Name.Substring(12)) > last);
            }
            finally
            {
                // These static settings are restored even when an assertion fails, because later
                // tests share them.
                MusicTalent.p_track_nos_which_have_diff_word_lines = "";
                MusicTalent.p_page_count = 1;
            }
        }

        [Fact]
        public void PastingNotesCopiedWithAPictureAddsEveryNote()
        {
            frmMusicTemplate form = NewScore();
            Caret(form);
            Type(form, "12");
            MusicTalent.p_cur_graphic_name = "常用2_图像";   // the toolbox's picture, inserted empty at the caret
            Call(form, "timer2_Tick", form, EventArgs.Empty);
            Type(form, "3");
            // The box covers the two notes, the empty picture and the third note, so the selection
            // holds four names.
            Rectangle box = form.panel1.Controls.Cast<Control>().Where(c => c.Name.StartsWith("SOUND") || c.Name.StartsWith("PICTURE"))
                .Select(c => c.Bounds).Aggregate(Rectangle.Union);
            box.Inflate(2, 2);
            Box(form, box, false);
            Assert.Equal(4, MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn));
            // Menu commands are written into textBox1 and run by calling timer1_Tick, first to
            // copy the selection.
            form.textBox1.Text = "CMD_COPY";
            Call(form, "timer1_Tick", form, EventArgs.Empty);

            // Paste leaves the picture out. A failure would stop in a message box, so the paste
            // runs on another thread that must come back.
            form.textBox1.Text = "CMD_PASTE";
            System.Threading.Thread t = new System.Threading.Thread(() => Call(form, "timer1_Tick", form, EventArgs.Empty)) { IsBackground = true };
            t.Start();
            Assert.True(t.Join(10000));
            // Six notes means the three typed plus three pasted. Notes counts only SOUND
            // UserControl1 controls, so the picture is not counted either way.
            Assert.Equal(6, Notes(form).Length);
        }

        [Fact]
        public void AScreenGrabDraggedUpAndLeftCopiesTheAreaItCovers()
        {
            frmMusicTemplate form = NewScore();
            // dragged from (300,200) to (180,120), as panel1_MouseMove keeps it
            frmMusicTemplate.p_last_theRectangle = new Rectangle(300, 200, -120, -80);
            form.textBox1.Text = "CMD_COPY_AS_PICTURE";
            Call(form, "timer1_Tick", form, EventArgs.Empty);

            // The negative width and height of a drag up and left are turned into a box from
            // (180,120), 120 by 80.
            Assert.Equal(new Rectangle(180, 120, 120, 80), frmMusicTemplate.p_last_theRectangle);

            // a flat box (no height) copies nothing
            frmMusicTemplate.p_last_theRectangle = new Rectangle(300, 200, 120, 0);
            // p_theRectangle is emptied as well, so no box left from an earlier step can be
            // copied.
            frmMusicTemplate.p_theRectangle = new Rectangle(0, 0, 0, 0);
            form.textBox1.Text = "CMD_COPY_AS_PICTURE";
            Call(form, "timer1_Tick", form, EventArgs.Empty);
            // For the box with no height, textBox1 must be empty once the tick has run.
            Assert.Equal("", form.textBox1.Text);
        }

        [Fact]
        public void HidingLyricsHidesTheWordsOfTheScoresNotesAndShowingBringsThemBack()
        {
            frmMusicTemplate form = NewScore();
            Caret(form);
            Type(form, "12");
            UserControl1[] notes = form.panel1.Controls.OfType<UserControl1>().ToArray();
            notes[0].Word1 = "la";
            // The first note gets a word and its height is recorded, so the change in size can be
            // checked.
            int height = notes[0].Height;
            ToolStripMenuItem hideWords = (ToolStripMenuItem)typeof(MDIParent1).GetField("hideWordsToolStripMenuItem", Any).GetValue(MusicTalent.frmMain);
            // 查看 opens (its items take the settings), then 隐藏歌词 is clicked
            typeof(MDIParent1).GetMethod("viewToolStripMenuItem_DropDownOpening", Any).Invoke(MusicTalent.frmMain, new object[] { null, EventArgs.Empty });

            // The first click turns hiding on: the global flag is set, every note's HideWords
            // becomes 1, and the first note gets shorter.
            hideWords.PerformClick();
            Assert.True(MusicTalent.p_is_hide_words);
            Assert.All(notes, n => Assert.Equal(1, n.HideWords));
            Assert.True(notes[0].Height < height);

            // The second click turns hiding off: HideWords goes back to 0 and the first note
            // returns to its recorded height.
            hideWords.PerformClick();
            Assert.All(notes, n => Assert.Equal(0, n.HideWords));
            Assert.Equal(height, notes[0].Height);
        }
    }
}
