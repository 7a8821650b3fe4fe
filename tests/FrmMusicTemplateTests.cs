/*
 * Tests frmMusicTemplate on a form that is never shown. The constructor makes it the current child
 * form, gives every track a new sorted ListBox and sets each track top by the page-0 formula. Add
 * puts a Label on a track with a Tag of two-digit track, fixed-width x and y, three-digit width
 * and 1, and adds the matching "Tag@Name" entry to that track's list. The neighbour and placement
 * methods work from those lists and bounds. Private members are called by name through reflection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MyControls;
using Xunit;

namespace MusicTalent.Tests
{
    /// <summary>
    /// frmMusicTemplate's designer part and the neighbour / placement helpers (frmMusicTemplate.Neighbours.cs),
    /// on a score laid out like the insert code does it (Tag "track,x,y,width,...", "Tag@Name" in the track list).
    /// </summary>
    public class FrmMusicTemplateTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        private readonly frmMusicTemplate form = new frmMusicTemplate();

        public FrmMusicTemplateTests()
        {
            MusicTalent.p_child_form_names[0] = form;
            MusicTalent.p_cur_child_form_seqn = 0;
            MusicTalent.p_cur_control_name = "";
            // Page 0 is set to begin at track 0.
            MusicTalent.tracks_info_in_page[0, 0] = 0;
            for (int i = 0; i < MusicTalent.p_max_tracks_count; i++)
            {
                MusicTalent.p_ListBoxS[i] = new ListBox();
                // A sorted list keeps the "Tag@Name" entries in Tag order. Within one track that
                // means left to right, because x is written at a fixed width.
                MusicTalent.p_ListBoxS[i].Sorted = true;
                // Track tops as show_track_no computes them on page 0.
                MusicTalent.p_track_pos_y[i] = MusicTalent.p_margin2_top + (int)MusicTalent.p_print_margin_top + i * MusicTalent.p_pos_y_mod_by;
            }
        }

        private object Call(string name, params object[] args)
        {
            return typeof(frmMusicTemplate).GetMethod(name, Any).Invoke(form, args);
        }

        private Control Add(int track, string name, int left, int width)
        {
            Control c = new Label();
            c.Name = name;
            c.SetBounds(left, MusicTalent.p_track_pos_y[track], width, 20);
            // x and y are padded to p_xy_fixed_len and width to three digits, so string order
            // matches number order; for example, x 100 sorts before x 126.
            c.Tag = track.ToString().PadLeft(2, '0') + "," + MusicTalent.GetFixedNumeric(left, MusicTalent.p_xy_fixed_len) + ","
                + MusicTalent.GetFixedNumeric(c.Top, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(width, 3) + ",1";
            form.panel1.Controls.Add(c);
            MusicTalent.p_ListBoxS[track].Items.Add(c.Tag + "@" + c.Name);
            return c;
        }

        [Fact]
        public void DesignerCreatesEveryComponentAndFillsTheMenus()
        {
            // These six fields are left out of the null check. Every other Component or IContainer
            // field must be set once the constructor returns.
            string[] working = { "userControl1x", "userControl2x", "userControl3x", "userControl4x", "userControl5x", "userControl6x" };
            var missing = typeof(frmMusicTemplate).GetFields(Any)
                .Where(f => !f.IsStatic && (typeof(Component).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(IContainer)))
                .Where(f => !working.Contains(f.Name) && f.GetValue(form) == null)
                .Select(f => f.Name);
            Assert.Empty(missing);

            var menus = typeof(frmMusicTemplate).GetFields(Any).Where(f => f.FieldType == typeof(ContextMenuStrip))
                .Select(f => (ContextMenuStrip)f.GetValue(form)).ToList();
            // There must be exactly six context menus, none of them empty and none with a menu
            // item whose text is empty.
            Assert.Equal(6, menus.Count);
            Assert.All(menus, m => Assert.NotEmpty(m.Items));
            Assert.All(menus.SelectMany(m => m.Items.OfType<ToolStripMenuItem>()), i => Assert.NotEqual("", i.Text));

            Assert.Equal(96f, ((PictureBox)typeof(frmMusicTemplate).GetField("pictureBox1", Any).GetValue(form)).Image.HorizontalResolution);
            // The caret textBox2 is a child of panel1, so its Left and Top share the notes' panel
            // coordinates.
            Assert.Same(form.panel1, form.textBox2.Parent);
        }

        [Fact]
        public void CaretNeighboursAreTheNotesAroundItAndASelectedNoteIsItsOwnRightNeighbour()
        {
            Add(1, "SOUND:1_a", 100, 14);
            Add(1, "SOUND:2_b", 126, 14);
            Add(1, "SOUND:3_c", 152, 14);
            Add(2, "SOUND:5_other_track", 110, 14);
            // The caret is set on track 1, its top a third of its own height above the track top.
            form.textBox2.Top = MusicTalent.p_track_pos_y[1] - form.textBox2.Height / 3;

            form.textBox2.Left = 145;   // in the gap after b
            Call("getLeftRightNearlyControlName");
            Assert.Equal("SOUND:2_b", MusicTalent.p_left_nearest_ctl_name);
            Assert.Equal("SOUND:3_c", MusicTalent.p_right_nearest_ctl_name);

            form.textBox2.Left = 135;   // inside b
            Call("getLeftRightNearlyControlName");
            Assert.Equal("SOUND:1_a", MusicTalent.p_left_nearest_ctl_name);
            Assert.Equal("SOUND:2_b", MusicTalent.p_right_nearest_ctl_name);

            // With a current control name set, the selected note c is its own right neighbour and
            // b its left, although the caret still stands at 135 inside b.
            MusicTalent.p_cur_control_name = "SOUND:3_c";
            Call("getLeftRightNearlyControlName");
            Assert.Equal("SOUND:2_b", MusicTalent.p_left_nearest_ctl_name);
            Assert.Equal("SOUND:3_c", MusicTalent.p_right_nearest_ctl_name);
        }

        [Fact]
        public void ANoteOverlappingTheOneJustTypedIsStillRightOfTheCaret()
        {
            // A note typed at the caret lands on the gap before its neighbour is pushed; the caret
            // already stands one beat past the new note.
            Add(1, "SOUND:1_a", 100, 14);
            Add(1, "SOUND:4_new", 118, 14);
            Add(1, "SOUND:2_b", 122, 14);
            form.textBox2.Top = MusicTalent.p_track_pos_y[1] - form.textBox2.Height / 3;
            // The new note ends at 118 + 14 = 132, past b's left at 122. The caret stands one beat
            // beyond 132, yet the new note must still be the left neighbour and b the right.
            form.textBox2.Left = 132 + MusicTalent.p_dlt_x_for_per_beat;

            Call("getLeftRightNearlyControlName");
            Assert.Equal("SOUND:4_new", MusicTalent.p_left_nearest_ctl_name);
            Assert.Equal("SOUND:2_b", MusicTalent.p_right_nearest_ctl_name);
        }

        [Fact]
        public void BetweenGivesBothSidesAndNearlyPicksTheClosestNoteWithinOneTrack()
        {
            Control a = Add(1, "SOUND:1_a", 100, 14);
            Control b = Add(1, "SOUND:2_b", 140, 14);
            // sorted holds a and b in left-to-right order, which GetNearlyOrBetweenCtlName walks.
            string[] sorted = MusicTalent.GetSortedSoundControlNames("SOUND,", "1", 0, 0, false, false, false, 1);

            // With true, x 120 lies between a (100 to 114) and b (140 to 154), giving
            // "left@right". At x 200, past b, the right part is empty.
            Assert.Equal("SOUND:1_a@SOUND:2_b", Call("GetNearlyOrBetweenCtlName", sorted, 120, 0, "", true));
            Assert.Equal("SOUND:2_b@", Call("GetNearlyOrBetweenCtlName", sorted, 200, 0, "", true));

            // With false, a single nearest note is picked: x 138 lies just left of b and 24 past
            // a's right edge, so b is chosen.
            Assert.Equal("SOUND:2_b", Call("GetNearlyOrBetweenCtlName", sorted, 138, a.Top - 2, "", false));
            // "<>" marks hang below the note, so the distance is taken from its bottom edge.
            Assert.Equal("SOUND:1_a", Call("GetNearlyOrBetweenCtlName", sorted, 102, a.Bottom + 3, "<>", false));
            // A point more than one track spacing above the notes matches nothing and gives an
            // empty string.
            Assert.Equal("", Call("GetNearlyOrBetweenCtlName", sorted, 120, b.Top - MusicTalent.p_pos_y_mod_by - 5, "", false));
        }

        [Fact]
        public void InsertSection2PutsTheBarLineJustBeforeThePointOnItsTrack()
        {
            Add(3, "SOUND:1_a", 300, 14);
            // The bar line is placed on track 3 at x 299, so it must end right at 299, just before
            // the note that starts at 300.
            Call("InsertSection2", "DECOR=A50", 12, 3, 299);

            UserControl3 sec = form.panel1.Controls.OfType<UserControl3>().Single(c => c.Name.StartsWith("SECTION:DECOR=A50_"));
            Assert.Equal(299, sec.Right);
            Assert.Equal("03", MusicTalent.GetColumn(sec.Tag.ToString(), 0, ","));
            // Column 1 after '@' is the control name. In track 3's sorted list the bar line must
            // come before the note.
            Assert.Equal(new[] { sec.Name, "SOUND:1_a" },
                MusicTalent.p_ListBoxS[3].Items.Cast<object>().Select(o => MusicTalent.GetColumn(o.ToString(), 1, "@")));
        }

        [Fact]
        public void DeletingConnectionsFreesTheSelectedRemarkAndGraphicAndIsUndoable()
        {
            Control note = Add(1, "SOUND:1_a", 100, 14);
            UserControl4 slur = new UserControl4 { Name = "GRAPHIC:_1", Tag = "01", Left_Ctl_Name = note.Name, Right_Ctl_Name = "SOUND:2_b" };
            UserControl5 remark = new UserControl5 { Name = "REMARK:x_1", Tag = "01", Left_Ctl_Name = note.Name, Right_Ctl_Name = "4" };
            form.panel1.Controls.Add(slur);
            form.panel1.Controls.Add(remark);
            // Both connected objects are selected, each name followed by p_sReturn.
            MusicTalent.p_selected_ctl_names = slur.Name + MusicTalent.p_sReturn + remark.Name + MusicTalent.p_sReturn;
            Func<string, ToolStripMenuItem> item = n => (ToolStripMenuItem)typeof(frmMusicTemplate).GetField(n + "ToolStripMenuItem", Any).GetValue(form);

            item("删除左连接").PerformClick();
            // Deleting the left connection empties only Left_Ctl_Name and keeps the right one. The
            // current undo record keeps the old left name for undo.
            Assert.Equal(("", "SOUND:2_b"), (slur.Left_Ctl_Name, slur.Right_Ctl_Name));
            Assert.Equal(note.Name, MusicTalent.p_undo_his_objs_old[MusicTalent.p_undo_cur_seqn_rec, 0].G_Left_Ctl_Name);
            // Deleting both connections clears the remark's two links and also the slur's
            // remaining right link.
            item("x删除左右连接").PerformClick();
            Assert.Equal(("", ""), (remark.Left_Ctl_Name, remark.sRight_Ctl_Name));
            Assert.Equal("", slur.Right_Ctl_Name);
        }

        [Fact]
        public void EditWordsBuildsAGridPerTrackAndALeftCellSpreadsItsWordsIntoTheNotes()
        {
            UserControl1[] notes = new UserControl1[3];
            for (int i = 0; i < 3; i++)
            {
                // Three notes are placed 30 points apart from x 100, and only the third has a
                // word.
                notes[i] = new UserControl1 { Name = "SOUND:" + i + "_n", Left = 100 + 30 * i, MusicSymbol = "1", Word1 = i == 2 ? "x" : "" };
                form.panel1.Controls.Add(notes[i]);
                // Their entries go into track 2's list, which is the list SetWordsGrids builds
                // grid DGV002 from.
                MusicTalent.p_ListBoxS[2].Items.Add("02," + MusicTalent.GetFixedNumeric(notes[i].Left, MusicTalent.p_xy_fixed_len) + ",00000,014,1@" + notes[i].Name);
            }
            MusicTalent.p_is_edit_words = true;
            // The edit-words flag is shared static state, so it is turned off again in finally
            // even when the call throws.
            try { form.SetWordsGrids(); } finally { MusicTalent.p_is_edit_words = false; }

            DataGridView dgv = (DataGridView)form.panel1.Controls["DGV002"];
            Assert.Equal(notes.Select(n => n.Name), dgv.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
            // The grid has p_word_lines rows, starts at the first note's x (100), takes the note
            // spacing of 30 as column width and shows the third note's word "x".
            Assert.Equal((MusicTalent.p_word_lines, 100, 30, "x"), (dgv.RowCount, dgv.Left, dgv.Columns[0].Width, dgv[2, 0].Value));
            dgv[0, 0].Value = "a b c";
            // Leaving the first cell with "a b c" spreads the words one per note, overwriting "x",
            // and the grid cells are refilled to match.
            Call("dataGridView1_CellLeave", dgv, new DataGridViewCellEventArgs(0, 0));
            Assert.Equal(new[] { "a", "b", "c" }, notes.Select(n => n.Word1));
            Assert.Equal("b", dgv[1, 0].Value);

            // Called again with the flag off, SetWordsGrids removes the grid.
            form.SetWordsGrids();
            Assert.Null(form.panel1.Controls["DGV002"]);
        }

        [Fact]
        public void DrawControlDrawsTheChildrenToo()
        {
            Panel outer = new Panel { BackColor = Color.Red, Size = new Size(40, 30) };
            outer.Controls.Add(new Panel { BackColor = Color.Blue, Bounds = new Rectangle(10, 5, 10, 10) });
            Bitmap bmp = new Bitmap(40, 30);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // DrawControl is a static method of a nested type, so it is invoked with a null
                // target.
                typeof(frmMusicTemplate).GetNestedType("MyDrawControl", Any).GetMethod("DrawControl").Invoke(null, new object[] { outer, g });
            }
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(2, 2).ToArgb());
            // Pixel (2,2) lies only in the red outer panel, while (14,9) falls inside the blue
            // child at (10,5) of size 10 by 10. Blue there shows the child was drawn over its
            // parent.
            Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(14, 9).ToArgb());
        }
    }
}
