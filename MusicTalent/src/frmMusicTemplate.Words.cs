//编辑歌词: 每轨一个歌词表格 DGV###
using System;
using System.Windows.Forms;
using MyControls;

namespace MusicTalent
{
    public partial class frmMusicTemplate : Form
    {
        /// <summary>
        /// 查看 > 编辑歌词 (p_is_edit_words) 的开关, 排版后也调用。先去掉已有的歌词表格, 开着时给每个有音符的
        /// 轨道建一个 "DGV" + 3位轨道号 的表格, 放在该轨音符下面歌词行的位置(盖住音符上的歌词): 每个音符一列,
        /// 列名是音符控件名, 列从音符的左边开始到下一个音符为止; 本轨歌词行数(最多6行)是 Word1..Word6。
        /// 表格的样子和事件与模板表格 dataGridView1 相同, 输入的歌词由 dataGridView1_CellLeave 写回音符。
        /// </summary>
        public void SetWordsGrids()
        {
            // Walks backwards because Remove shifts every later control down one index, so a
            // forward walk would skip the control after each removed grid. All earlier per-track
            // grids are dropped. Each call therefore rebuilds from the current layout, and
            // switching the option off leaves no grids.
            for (int i = panel1.Controls.Count - 1; i >= 0; i--)
            {
                Control c = panel1.Controls[i];
                if (c is DataGridView && c.Name.StartsWith("DGV"))
                {
                    panel1.Controls.Remove(c);
                    c.Dispose();
                }
            }
            // The template grid survives the loop because its name does not start with "DGV". It
            // is fetched again from panel1 by name.
            dataGridView1 = (DataGridView)panel1.Controls["dataGridView1"];
            // When editing is off the method stops here, right after the clean-up, so no grid
            // remains on the panel.
            if (!MusicTalent.p_is_edit_words) { return; }

            for (int t = 0; t < MusicTalent.p_max_tracks_count; t++)
            {
                // Only the third "@" column of each entry is used, as the name of a note control
                // in panel1. A track with no entries gets no grid.
                string[] found = MusicTalent.GetSortedSoundControlNames("SOUND", t.ToString(), 0, 0, false, false, false, 0);
                if (found.Length == 0) { continue; }
                // 输入本轨歌词行数设过的轨道用它自己的行数("轨道号3位=行数,"), 其它轨道用 p_word_lines
                string s3 = t.ToString().PadLeft(3, '0') + "=";
                int rows = MusicTalent.p_word_lines;
                if (MusicTalent.p_track_nos_which_have_diff_word_lines.IndexOf(s3) >= 0)
                {
                    // Takes the text after s3 up to the next comma. Example: with "002=4,005=3,"
                    // and track 5, s3 is "005=", the text is "3", and rows becomes 3.
                    rows = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(MusicTalent.GetColumn(MusicTalent.p_track_nos_which_have_diff_word_lines, 1, s3), 0, ","));
                }
                // Capped at 6 because each note carries only six lyric lines. A larger count would
                // index past the end of words[i] in the fill loop below.
                rows = Math.Min(rows, 6);
                DataGridView dgv = new DataGridView();
                dgv.Name = "DGV" + t.ToString().PadLeft(3, '0');
                dgv.AllowUserToAddRows = false;
                dgv.RowHeadersVisible = false;
                dgv.ColumnHeadersVisible = false;   //行就在歌词行的位置
                int top = 0, width = 0;
                UserControl1 first = null;
                string[][] words = new string[found.Length][];
                for (int i = 0; i < found.Length; i++)
                {
                    UserControl1 note = (UserControl1)panel1.Controls[MusicTalent.GetColumn(found[i], 2, "@")];
                    DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                    col.Name = note.Name;
                    col.HeaderText = "";
                    col.SortMode = DataGridViewColumnSortMode.NotSortable;
                    col.Width = note.Width;
                    if (i + 1 < found.Length)
                    {
                        // Spans from this note's Left to the next note's Left; Left 100 and 130
                        // give 30. The MinimumWidth floor stops overlapping notes from producing a
                        // width the column would reject. The last note keeps its own width.
                        col.Width = Math.Max(col.MinimumWidth, panel1.Controls[MusicTalent.GetColumn(found[i + 1], 2, "@")].Left - note.Left);
                    }
                    dgv.Columns.Add(col);
                    width += col.Width;
                    if (first == null) { first = note; }
                    // 歌词行从音符高度减去它显示的歌词行处开始(没有歌词的音符: 紧接它的下边)
                    words[i] = new string[] { note.Word1, note.Word2, note.Word3, note.Word4, note.Word5, note.Word6 };
                    int shown = 0;
                    for (int k = 0; k < 6 && note.HideWords == 0; k++)
                    {
                        if (!string.IsNullOrEmpty(words[i][k])) { shown = k + 1; }
                    }
                    // For a note that shows lyrics this lands on its first lyric line, because the
                    // note's height is its last lyric line plus 2; Bottom 80 with two lyric lines
                    // gives 80 - 2 - 24 = 54. A note without lyrics gives the line just under its
                    // content. The maximum puts the grid below the lowest content in the track.
                    top = Math.Max(top, note.Bottom - 2 - UserControl1.p_word_line_height * shown);
                }
                for (int r = 0; r < rows; r++)
                {
                    dgv.Rows.Add();
                    // Notes with fewer lyric lines than rows show empty cells there.
                    for (int i = 0; i < found.Length; i++) { dgv[i, r].Value = words[i][r]; }
                }
                // The grid starts at the first note's Left. The +3 in both sizes leaves room for
                // the grid border.
                dgv.SetBounds(first.Left, top, width + 3, rows * dgv.RowTemplate.Height + 3);
                dgv.CellLeave += new DataGridViewCellEventHandler(this.dataGridView1_CellLeave);
                dgv.Enter += new EventHandler(this.dataGridView1_Enter);
                dgv.KeyUp += new KeyEventHandler(this.dataGridView1_KeyUp);
                dgv.MouseUp += new MouseEventHandler(this.dataGridView1_MouseUp);
                panel1.Controls.Add(dgv);
                // Brought to the front so it covers the lyrics the notes draw underneath.
                dgv.BringToFront();
            }
        }
    }
}
