//显示五线谱: 每轨一个五线谱 FIVE_LINES###n
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MyControls;

namespace MusicTalent
{
    public partial class frmMusicTemplate : Form
    {
        /// <summary>
        /// 查看 > 显示五线谱 (p_is_show_5lines) 的开关, 排版后也调用。先去掉已有的五线谱, 开着时给每个有音符的
        /// 轨道建一个 "FIVE_LINES" + 3位轨道号 + 行序号(每轨一行, 为0) 的五线谱, 放在该轨音符和歌词下面预留的
        /// 12 * p_fivelines_lines 高的位置, 从第一个音符到最后一个音符; 每个音符数字一个符头(调号取前面最近的乐器)。
        /// 带"-"的延长音把前一个符头改为空心。
        /// </summary>
        public void SetFiveLines()
        {
            // Walks backwards so that removing a control does not shift the indexes still to be
            // visited.
            for (int i = panel1.Controls.Count - 1; i >= 0; i--)
            {
                Control c = panel1.Controls[i];
                if (c.Name.StartsWith("FIVE_LINES"))
                {
                    panel1.Controls.Remove(c);
                    c.Dispose();
                }
            }
            // Old staves are cleared first, so turning the option off simply leaves none.
            if (!MusicTalent.p_is_show_5lines) { return; }

            // Declared outside the track loop, so a track with no instrument before its first note
            // inherits the last key from an earlier track.
            string tone = "C";
            for (int t = 0; t < MusicTalent.p_max_tracks_count; t++)
            {
                string[] found = MusicTalent.GetSortedSoundControlNames("SOUND,INSTRUMENT", t.ToString(), 0, 0, false, false, false, 0);
                UserControl1 first = null, last = null;
                int top = 0;
                List<string[]> heads = new List<string[]>();
                foreach (string f in found)
                {
                    Control ctl = panel1.Controls[MusicTalent.GetColumn(f, 2, "@")];
                    if (ctl is UserControl2) { tone = ((UserControl2)ctl).BaseTone; continue; }
                    UserControl1 note = (UserControl1)ctl;
                    if (first == null) { first = note; }
                    last = note;
                    int shown = 0;
                    string[] words = { note.Word1, note.Word2, note.Word3, note.Word4, note.Word5, note.Word6 };
                    // shown becomes the position of the last non-empty lyric, and stays 0 when
                    // lyrics are hidden on this note.
                    for (int k = 0; k < 6 && note.HideWords == 0; k++)
                    {
                        if (!string.IsNullOrEmpty(words[k])) { shown = k + 1; }
                    }
                    // top is the lowest lyric-free bottom over all notes, e.g. Bottom 100, word
                    // height 20, shown 2 gives 58.
                    top = Math.Max(top, note.Bottom - 2 - UserControl1.p_word_line_height * shown);
                    string syms = note.MusicSymbol + "", levels = note.Sound_level + "", halfs = note.Half_Up_Down + "";
                    // A symbol string containing "=" yields no heads at all.
                    for (int k = 0; k < syms.Length && syms.IndexOf("=") < 0; k++)
                    {
                        // A '-' hollows the previous head, even one from an earlier note.
                        if (syms[k] == '-' && heads.Count > 0) { heads[heads.Count - 1][2] = "0"; }
                        if (syms[k] < '1' || syms[k] > '7') { continue; }
                        // Each digit takes its own octave level; if levels is shorter, the last
                        // one is reused, and '0' is used when it is empty.
                        char level = levels.Length > 0 ? levels[Math.Min(k, levels.Length - 1)] : '0';
                        int n = k < halfs.Length ? "1A2".IndexOf(halfs[k]) : -1;
                        // x is the centre of digit k's equal slot, e.g. Left 10, Width 40, two
                        // digits, k=1 gives 40; the third field is "0" (hollow) when DevidedBy is
                        // below 4.
                        heads.Add(new string[] { (note.Left + note.Width * (2 * k + 1) / (2 * syms.Length)).ToString(),
                            UserControl7.FiveLinesSteps(tone, level, syms[k]).ToString(), note.DevidedBy < 4 ? "0" : "1", n < 0 ? "" : "#b♮".Substring(n, 1) });
                    }
                }
                // Tracks without notes get no staff.
                if (first == null) { continue; }
                UserControl7 staff = new UserControl7();
                // Track 5 gives "FIVE_LINES0050".
                staff.Name = "FIVE_LINES" + t.ToString().PadLeft(3, '0') + "0";
                if (!MusicTalent.p_is_hide_words) { top += UserControl1.p_word_line_height * MusicTalent.p_word_lines; }
                staff.SetBounds(first.Left, top, last.Right - first.Left, 12 * MusicTalent.p_fivelines_lines);
                string s = "";
                foreach (string[] h in heads)
                {
                    // x is made relative to the staff's own left edge.
                    h[0] = (MusicTalent.MyConvertToInt32(h[0]) - first.Left).ToString();
                    // Each head is encoded as "x:steps:filled:accidental;".
                    s += string.Join(":", h) + ";";
                }
                staff.Notes = s;
                staff.MouseEnter += new EventHandler(this.userControl71_MouseEnter);
                staff.MouseLeave += new EventHandler(this.userControl71_MouseLeave);
                panel1.Controls.Add(staff);
            }
        }
    }
}
