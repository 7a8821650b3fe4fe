//整曲重排(排版)
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MyControls;

namespace MusicTalent
{
    public partial class frmMusicTemplate : Form
    {
        /// <summary>
        /// RepeatTimes of the bar lines the arrange puts by itself where the beats close a full
        /// section. A bar line the user inserts carries 0, so isSection tells them apart and a later
        /// arrange moves, reuses or drops only its own.
        /// </summary>
        private const int p_auto_section_repeat_times = -1;
        private int p_auto_section_seqn = 0;

        // 合奏分组(p_track_groups_that_section_should_in_same_time): 组序号(从1起,0为不在组中),起止轨
        private int[] p_arr_grp_idx = new int[MusicTalent.p_max_tracks_count];
        private int[] p_arr_grp_start = new int[MusicTalent.p_max_tracks_count];
        private int[] p_arr_grp_end = new int[MusicTalent.p_max_tracks_count];
        // 待重用的自动节线
        private Queue<Control> p_arr_auto_sections = new Queue<Control>();
        // 符号间距(distance_for_symbols)与拍间距(再加p_dlt_x_for_per_beat)
        private int p_arr_symbol_gap, p_arr_beat_gap;

        /// <summary>
        /// One object of an arranged line: the control, the beats it lasts (a quarter is 1, 0 for
        /// anything but a note), whether a beat starts with it (so does the first object of a
        /// line), and the beats already in its section and the beat structure before it, where a
        /// wrapped line goes on from.
        /// </summary>
        private class ArrangeItem
        {
            public Control Ctl;
            public decimal Len;
            public bool Gap;
            public decimal C;
            public string Struct;
        }

        /// <summary>
        /// Lays out the score. The notes, instrument marks and section objects of a track go in
        /// reading order along the track's line from its start, distance_for_symbols apart and
        /// p_dlt_x_for_per_beat more before each beat, on the track's y. Where the
        /// beats close a full section a bar line is put (p_is_section_auto_create). A line that
        /// would pass the page's right margin goes on at the start of the next line, or of the next
        /// ensemble group of its size. Sections of one column group are widened to the widest
        /// (getDLT); with p_is_need_arrange_by_same_time the beats of an ensemble group line up by
        /// time instead. Tags, track lists, page count, page breaks, label99's extent and the
        /// progress bar follow, and the graphics are aligned last.
        /// is_reinit arranges the whole score (after the page or the settings were set up again);
        /// otherwise only the current track (its ensemble group) and the lines its overflow goes
        /// on to, widened against the section widths the other lines kept from their last arrange.
        /// Mode 2 re-spaces the current track as it stands (after its notes were spread), without
        /// wrapping, automatic bar lines or widening.
        /// </summary>
        public void CMD_Arrange(int distance_for_symbols, bool is_reinit, int mode)
        {
            int max_tracks = MusicTalent.p_max_tracks_count;
            int max_secs = MusicTalent.p_max_sections_count_per_track;
            int limit = MusicTalent.MyGetRealPaperWidth() - MusicTalent.p_margin_right - (int)MusicTalent.p_print_margin_right;
            int t, i, k, n, s, x, a, b, first;
            string sName, bst, st;
            string[] found;
            decimal c;
            List<ArrangeItem>[] own = new List<ArrangeItem>[max_tracks];
            List<ArrangeItem>[] lines = new List<ArrangeItem>[max_tracks];
            List<int>[] secs = new List<int>[max_tracks];
            bool[] together = new bool[max_tracks];

            MusicTalent.p_is_on_arrange = true;
            p_arr_symbol_gap = distance_for_symbols;
            p_arr_beat_gap = MusicTalent.p_dlt_x_for_per_beat + distance_for_symbols;
            MusicTalent.MyBottomPrompt("请稍候...排版");
            Application.DoEvents();
            for (t = 0; t < max_tracks; t++)
            {
                p_arr_grp_idx[t] = ArrangeGroupOf(MusicTalent.p_track_groups_that_section_should_in_same_time, t, out p_arr_grp_start[t], out p_arr_grp_end[t]);
            }
            first = 0;
            if (!is_reinit)
            {
                first = MusicTalent.p_nCur_track_no;
                if (mode == 1 && p_arr_grp_idx[first] != 0) { first = p_arr_grp_start[first]; }
            }
            // The beat structure in force at the first line: the last instrument mark before it.
            bst = null;
            for (t = first - 1; t >= 0 && bst == null; t--)
            {
                found = MusicTalent.GetSortedSoundControlNames("INSTRUMENT", t.ToString(), 0, 0, false, false, false, 0);
                if (found.Length > 0) { bst = ((UserControl2)panel1.Controls[MusicTalent.GetColumn(found[found.Length - 1], 2, "@")]).BeatStruct; }
            }
            if (bst == null) { bst = MusicTalent.p_def_beat_struct; }

            p_arr_auto_sections.Clear();
            if (mode == 2)
            {
                lines[first] = ArrangeFlow(first, ArrangeOwn(own, first), false, 0, ref bst);
            }
            else
            {
                List<ArrangeItem>[] carry = null;
                int carry_to = -1;
                for (t = first; t < max_tracks; t = b + 1)
                {
                    if (!is_reinit && t > first && carry_to < 0) { break; }
                    a = t;
                    b = t;
                    if (p_arr_grp_idx[t] != 0 && p_arr_grp_start[t] == t && p_arr_grp_end[t] > t) { b = Math.Min(p_arr_grp_end[t], max_tracks - 1); }
                    k = b - a + 1;
                    string bst0 = bst;
                    for (i = 0; i < k; i++)
                    {
                        // A wrapped line goes on with the beats and the beat structure it stopped at.
                        List<ArrangeItem> stream = new List<ArrangeItem>();
                        c = 0;
                        st = bst0;
                        if (carry_to == a && i < carry.Length && carry[i].Count > 0)
                        {
                            stream.AddRange(carry[i]);
                            c = carry[i][0].C;
                            st = carry[i][0].Struct;
                        }
                        stream.AddRange(ArrangeOwn(own, a + i));
                        bool is_auto = MusicTalent.p_is_section_auto_create
                            && MusicTalent.p_tracks_that_section_not_auto_create.IndexOf((a + i).ToString().PadLeft(3, '0')) < 0;
                        lines[a + i] = ArrangeFlow(a + i, stream, is_auto, c, ref st);
                        if (i == 0) { bst = st; }
                        together[a + i] = k > 1 && MusicTalent.p_is_need_arrange_by_same_time;
                    }
                    if (carry_to == a) { carry_to = -1; }

                    // 超出右边界:其余部分折到下一行(或下一个同样大小的合奏分组)开头
                    int[] cut = ArrangeCut(lines, a, k, limit);
                    n = cut == null ? -1 : ArrangeWrapTarget(a, b, own);
                    if (n >= 0)
                    {
                        carry = new List<ArrangeItem>[k];
                        for (i = 0; i < k; i++)
                        {
                            carry[i] = lines[a + i].GetRange(cut[i], lines[a + i].Count - cut[i]);
                            lines[a + i].RemoveRange(cut[i], lines[a + i].Count - cut[i]);
                        }
                        carry_to = n;
                    }
                }
                // 没再用上的自动节线
                while (p_arr_auto_sections.Count > 0)
                {
                    Control ctl = p_arr_auto_sections.Dequeue();
                    panel1.Controls.Remove(ctl);
                    ctl.Dispose();
                }
            }

            // 小节宽度、拍数,以及同列小节的最大宽度(未重排的行用它们上次留下的宽度,末小节除外)
            Dictionary<string, int[]> col_max = new Dictionary<string, int[]>();
            n = 0;
            for (t = 0; t < max_tracks; t++)
            {
                bool in_column = MusicTalent.p_tracks_that_section_not_in_same_column.IndexOf(t.ToString().PadLeft(3, '0')) < 0;
                sName = ArrangeColumnKey(t);
                if (!col_max.ContainsKey(sName)) { col_max[sName] = new int[max_secs]; }
                if (lines[t] == null)
                {
                    for (s = 0; s + 1 < max_secs && mode == 1 && in_column && MusicTalent.p_track_max_pos_x[t] > 0; s++)
                    {
                        if (MusicTalent.p_SectionWidth[t, s + 1] > 0) { col_max[sName][s] = Math.Max(col_max[sName][s], MusicTalent.p_SectionWidth[t, s]); }
                    }
                    continue;
                }
                MusicTalent.p_track_max_pos_x[t] = 0;
                n += lines[t].Count;
                secs[t] = ArrangeSections(lines[t]);
                for (s = 0; s < max_secs; s++)
                {
                    int w = 0, beats = 0;
                    if (s < secs[t].Count) { w = ArrangeSectionWidth(lines[t], secs[t], s, out beats); }
                    MusicTalent.p_SectionWidth[t, s] = w;
                    MusicTalent.p_SectionBeatCount[t, s] = beats;
                    MusicTalent.p_max_SectionWidth[t, s] = w;
                    if (mode == 1 && in_column && !together[t] && ArrangeIsClosed(lines[t], secs[t], s)) { col_max[sName][s] = Math.Max(col_max[sName][s], w); }
                }
            }
            for (t = 0; t < max_tracks; t++)
            {
                if (lines[t] == null || mode != 1 || together[t]) { continue; }
                x = ArrangeLineStart(t);
                for (s = 0; s < secs[t].Count && s < max_secs; s++)
                {
                    if (ArrangeIsClosed(lines[t], secs[t], s)) { MusicTalent.p_max_SectionWidth[t, s] = col_max[ArrangeColumnKey(t)][s]; }
                    x += MusicTalent.p_max_SectionWidth[t, s] + (s > 0 ? p_arr_beat_gap : 0);
                }
                // Widened to its column the line would pass the right margin: it keeps its own widths.
                if (x > limit)
                {
                    for (s = 0; s < max_secs; s++) { MusicTalent.p_max_SectionWidth[t, s] = MusicTalent.p_SectionWidth[t, s]; }
                }
            }

            MusicTalent.frmMain.toolStripProgressBar1.Value = 0;
            MusicTalent.frmMain.toolStripProgressBar1.Maximum = Math.Max(n, 1);
            panel1.SuspendLayout();
            for (t = 0; t < max_tracks; t++)
            {
                if (lines[t] == null || (together[t] && p_arr_grp_start[t] != t)) { continue; }
                if (together[t] && ArrangePlaceTogether(lines, t, p_arr_grp_end[t])) { continue; }
                b = together[t] ? p_arr_grp_end[t] : t;
                for (i = t; i <= b; i++) { ArrangePlaceLine(lines[i], secs[i], i); }
            }
            panel1.ResumeLayout();

            // 页数变了则重排分页线和页码
            if (textBox2.Tag == null) { textBox2.Tag = "0"; }
            n = MusicTalent.p_page_count;
            MusicTalent.p_curr_tracks_count = MyGetMaxTrackNo() + 1;
            if (n != MusicTalent.p_page_count) { InitMargin(); }

            // 乐谱总宽度和高度: 打印和打开文件时按它算页数
            for (t = 0, x = 0, k = 0; t < max_tracks; t++)
            {
                if (MusicTalent.p_track_max_pos_x[t] > 0)
                {
                    x = Math.Max(x, MusicTalent.p_track_max_pos_x[t]);
                    k = MusicTalent.p_track_pos_y[t] + MusicTalent.p_pos_y_mod_by;
                }
            }
            label99.Tag = x.ToString() + "," + k.ToString();
            MusicTalent.p_label99_tag = label99.Tag.ToString();

            MusicTalent.frmMain.toolStripProgressBar1.Value = 0;
            MusicTalent.MyBottomPrompt("");
            MusicTalent.p_is_on_arrange = false;
            ArrangeGraphics(MusicTalent.p_cur_child_form_seqn, true, "456");
            if (MusicTalent.p_is_edit_words) { SetWordsGrids(); }
            if (MusicTalent.p_is_show_5lines) { SetFiveLines(); }
        }

        /// <summary>
        /// The objects of a track in order of position, read once: lengths restored and counted by
        /// ResolveTTbeatsBeforeMe, and their old entries taken out of the track list, where
        /// ArrangePlace enters them again at their new place.
        /// </summary>
        private List<ArrangeItem> ArrangeOwn(List<ArrangeItem>[] own, int track_no)
        {
            if (own[track_no] != null) { return own[track_no]; }
            string[] found = MusicTalent.GetSortedSoundControlNames("SOUND,INSTRUMENT,SECTION", track_no.ToString(), 0, 0, false, false, false, 0);
            string sName;
            ResolveTTbeatsBeforeMe(found);
            own[track_no] = new List<ArrangeItem>();
            foreach (string one in found)
            {
                ArrangeItem it = new ArrangeItem { Ctl = panel1.Controls[MusicTalent.GetColumn(one, 2, "@")] };
                if (MusicTalent.GetTypeOfControl(it.Ctl.Name) == MusicTalent.p_const_type_sound)
                {
                    // The length the insert code puts in the tag, from the note as it is now (a dot or
                    // duration set on it later leaves the tag behind), or 4 / DevidedBy for a dash.
                    UserControl1 note = (UserControl1)it.Ctl;
                    if (it.Ctl.Name.IndexOf(":-") < 0) { it.Len = note.DevidedBy != 0 ? (2 - (decimal)Math.Pow(0.5, note.AttachingPoint)) * 4 / note.DevidedBy : MusicTalent.MyConvertToDecimal(MusicTalent.GetColumn(one, 3, "@")); }
                    else { it.Len = note.DevidedBy != 0 ? 4 / (decimal)note.DevidedBy : 1; }
                }
                own[track_no].Add(it);
            }
            for (int i = MusicTalent.p_ListBoxS[track_no].Items.Count - 1; i >= 0; i--)
            {
                sName = MusicTalent.GetColumn(MusicTalent.p_ListBoxS[track_no].Items[i].ToString(), 1, "@");
                if (sName.IndexOf("SOUND") == 0 || sName.IndexOf("INSTRUMENT") == 0 || sName.IndexOf("SECTION") == 0)
                {
                    MusicTalent.p_ListBoxS[track_no].Items.RemoveAt(i);
                }
            }
            return own[track_no];
        }

        /// <summary>
        /// Puts the objects of one line in order, with an automatic bar line before the note that
        /// starts a new section and one at the end when the last section is full. Automatic bar
        /// lines met on the way wait in p_arr_auto_sections to be reused where they now belong.
        /// c is the beats already in the section at the start; bst comes back as the beat
        /// structure at the end.
        /// </summary>
        private List<ArrangeItem> ArrangeFlow(int track_no, List<ArrangeItem> stream, bool is_auto, decimal c, ref string bst)
        {
            List<ArrangeItem> line = new List<ArrangeItem>();
            decimal bps = MusicTalent.GetBeatsPerSection(bst) * 4;

            foreach (ArrangeItem one in stream)
            {
                if (is_auto && isSection(one.Ctl.Name, p_auto_section_repeat_times))
                {
                    p_arr_auto_sections.Enqueue(one.Ctl);
                    continue;
                }
                if (is_auto && bps > 0 && c >= bps && MusicTalent.GetTypeOfControl(one.Ctl.Name) == MusicTalent.p_const_type_sound)
                {
                    ArrangeAdd(line, track_no, ArrangeAutoSection(), 0, ref c, ref bps, ref bst);
                }
                ArrangeAdd(line, track_no, one.Ctl, one.Len, ref c, ref bps, ref bst);
            }
            if (is_auto && bps > 0 && c >= bps && line.Count > 0 && !ArrangeIsBar(line[line.Count - 1].Ctl))
            {
                ArrangeAdd(line, track_no, ArrangeAutoSection(), 0, ref c, ref bps, ref bst);
            }
            return line;
        }

        /// <summary>
        /// Appends one object. A note starts a beat unless it stays on the beat of the note before
        /// it (is_need_jgf, asked behind that note, which also groups 6/8 by 1.5 beats); any other
        /// object always starts one. An instrument mark sets the beat structure and a bar line
        /// starts the count again.
        /// </summary>
        private void ArrangeAdd(List<ArrangeItem> line, int track_no, Control ctl, decimal len, ref decimal c, ref decimal bps, ref string bst)
        {
            ArrangeItem it = new ArrangeItem { Ctl = ctl, Len = len, C = c, Struct = bst };
            int type = MusicTalent.GetTypeOfControl(ctl.Name);
            string prev = line.Count > 0 ? line[line.Count - 1].Ctl.Name : "";
            it.Gap = prev == "" || type != MusicTalent.p_const_type_sound || MusicTalent.GetTypeOfControl(prev) != MusicTalent.p_const_type_sound
                || is_need_jgf(track_no.ToString(), c, prev, track_no.ToString() + "@@" + ctl.Name, true, bst == "6/8");
            if (type == MusicTalent.p_const_type_instrument)
            {
                bst = ((UserControl2)ctl).BeatStruct;
                bps = MusicTalent.GetBeatsPerSection(bst) * 4;
                c = 0;
            }
            else if (ArrangeIsBar(ctl))
            {
                c = (bps > 0 && c > bps) ? c % bps : 0;
            }
            c += len;
            line.Add(it);
        }

        /// <summary>
        /// The next waiting automatic bar line, or a new one made the way InsertSection makes a
        /// section, marked with p_auto_section_repeat_times.
        /// </summary>
        private Control ArrangeAutoSection()
        {
            if (p_arr_auto_sections.Count > 0) { return p_arr_auto_sections.Dequeue(); }
            UserControl3 sec = new UserControl3();
            sec.SectionName = "SEC=FLAG";
            sec.RepeatTimes = p_auto_section_repeat_times;
            sec.LineColor = MusicTalent.p_def3_cLineColor;
            sec.DisplayBox = 0;
            // The counter keeps names apart when several are made within one millisecond.
            p_auto_section_seqn++;
            sec.Name = "SECTION:" + sec.SectionName + "_" + MusicTalent.GetYYMMDD_HHMMSSMS() + "_" + p_auto_section_seqn.ToString();
            sec.Tag = "00,0,0,0,0";
            sec.MouseUp += new MouseEventHandler(userControl31_MouseUp);
            sec.MouseDown += new MouseEventHandler(userControl31_MouseDown);
            sec.MouseMove += new MouseEventHandler(userControl31_MouseMove);
            sec.MouseDoubleClick += new MouseEventHandler(userControl31_MouseDoubleClick);
            sec.KeyUp += new KeyEventHandler(userControl31_KeyUp);
            sec.KeyDown += new KeyEventHandler(userControl31_KeyDown);
            sec.MouseEnter += new EventHandler(userControl31_MouseEnter);
            sec.MouseLeave += new EventHandler(userControl31_MouseLeave);
            panel1.Controls.Add(sec);
            return sec;
        }

        /// <summary>
        /// Bar lines are the SEC= (bar, repeat begin/end) and BODY= (piece begin/end) sections;
        /// DECOR= and TEXT= sections sit between notes.
        /// </summary>
        private bool ArrangeIsBar(Control ctl)
        {
            if (MusicTalent.GetTypeOfControl(ctl.Name) != MusicTalent.p_const_type_section) { return false; }
            string sn = ((UserControl3)ctl).SectionName;
            return sn.IndexOf("SEC") == 0 || sn.IndexOf("BODY") == 0;
        }

        /// <summary>
        /// Index of the first object of each section. A bar line closes a section that has
        /// something before it; bar lines at the start of a line (begin marks) lead the first one.
        /// </summary>
        private List<int> ArrangeSections(List<ArrangeItem> line)
        {
            List<int> starts = new List<int>();
            bool has_content = false;
            if (line.Count > 0) { starts.Add(0); }
            for (int j = 0; j < line.Count; j++)
            {
                if (!ArrangeIsBar(line[j].Ctl)) { has_content = true; }
                else if (has_content)
                {
                    has_content = false;
                    if (j + 1 < line.Count) { starts.Add(j + 1); }
                }
            }
            return starts;
        }

        // A section is closed by a bar line (the last one of a line may be open).
        private bool ArrangeIsClosed(List<ArrangeItem> line, List<int> starts, int s)
        {
            if (s >= starts.Count) { return false; }
            int e = (s + 1 < starts.Count ? starts[s + 1] : line.Count) - 1;
            return s + 1 < starts.Count || (e > starts[s] && ArrangeIsBar(line[e].Ctl));
        }

        /// <summary>
        /// Width of section s from its first object to the end of its last one, and its beats: the
        /// beats starting inside it plus one (getDLT shares a widening over the gaps before them).
        /// </summary>
        private int ArrangeSectionWidth(List<ArrangeItem> line, List<int> starts, int s, out int beats)
        {
            int w = 0;
            int e = s + 1 < starts.Count ? starts[s + 1] : line.Count;
            beats = 1;
            for (int j = starts[s]; j < e; j++)
            {
                if (j > starts[s])
                {
                    w += ArrangeSpace(line[j]);
                    if (line[j].Gap) { beats++; }
                }
                w += ArrangeWidth(line[j].Ctl);
            }
            return w;
        }

        /// <summary>
        /// A space (DECOR=A50) takes the gap it holds in RepeatTimes; anything else its width.
        /// </summary>
        private int ArrangeWidth(Control ctl)
        {
            if (MusicTalent.GetTypeOfControl(ctl.Name) == MusicTalent.p_const_type_section && ((UserControl3)ctl).SectionName.IndexOf("DECOR=A50") >= 0)
            {
                return Math.Max(ctl.Width, ((UserControl3)ctl).RepeatTimes);
            }
            return ctl.Width;
        }

        private int ArrangeSpace(ArrangeItem it)
        {
            return it.Gap ? p_arr_beat_gap : p_arr_symbol_gap;
        }

        /// <summary>
        /// Notes start right of both extra left margins; an ensemble group further right by its
        /// offset in p_track_groups_dlt_x_values (set by dragging its group mark).
        /// </summary>
        private int ArrangeLineStart(int track_no)
        {
            int x = MusicTalent.p_margin_left + MusicTalent.p_ext_margin_left2 + MusicTalent.p_ext_margin_left1;
            if (p_arr_grp_idx[track_no] != 0)
            {
                string s = MusicTalent.GetColumn(MusicTalent.p_track_groups_dlt_x_values, 1, p_arr_grp_idx[track_no].ToString().PadLeft(3, '0') + "=");
                x += MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(s, 0, ","));
            }
            return x;
        }

        /// <summary>
        /// Position (from 1) and range of the entry of "start-end[=...]," groups holding the track, or 0.
        /// </summary>
        private int ArrangeGroupOf(string groups, int track_no, out int start, out int end)
        {
            string s = get_belong_to_track_groups(track_no, track_no, MusicTalent.GetColumn(MusicTalent.get_seperated_track_group_info(groups), 0, "=>"));
            string range = MusicTalent.GetColumn(s, 1, "=");
            start = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(range, 0, "-"));
            end = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(range, 1, "-"));
            return MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(s, 0, "="));
        }

        /// <summary>
        /// Tracks whose sections line up in columns: the groups of
        /// p_track_groups_that_section_should_in_same_column when it is set (a track outside them
        /// stands alone), otherwise each ensemble group, and all other tracks together.
        /// </summary>
        private string ArrangeColumnKey(int track_no)
        {
            int start, end;
            string cols = MusicTalent.p_track_groups_that_section_should_in_same_column;
            if (cols != "")
            {
                int g = ArrangeGroupOf(cols, track_no, out start, out end);
                return g != 0 ? "C" + g.ToString() : "T" + track_no.ToString();
            }
            return p_arr_grp_idx[track_no] != 0 ? "G" + p_arr_grp_idx[track_no].ToString() : "ALL";
        }

        /// <summary>
        /// Where lines a.. (k of them) break: before the first section that would pass the right
        /// margin (the sections of a group taken at their widest), or, for a single line whose first
        /// section is already too wide, before the object that passes it. Null when all fits.
        /// </summary>
        private int[] ArrangeCut(List<ArrangeItem>[] lines, int a, int k, int limit)
        {
            int i, s, j, w, xs, beats, ns = 0;
            int x = ArrangeLineStart(a);
            int[] cut = new int[k];
            List<int>[] starts = new List<int>[k];

            for (i = 0; i < k; i++)
            {
                starts[i] = ArrangeSections(lines[a + i]);
                ns = Math.Max(ns, starts[i].Count);
                cut[i] = lines[a + i].Count;
            }
            for (s = 0; s < ns; s++)
            {
                w = 0;
                for (i = 0; i < k; i++)
                {
                    if (s < starts[i].Count) { w = Math.Max(w, ArrangeSectionWidth(lines[a + i], starts[i], s, out beats)); }
                }
                xs = x + (s > 0 ? p_arr_beat_gap : 0) + w;
                if (xs > limit && s > 0)
                {
                    for (i = 0; i < k; i++)
                    {
                        if (s < starts[i].Count) { cut[i] = starts[i][s]; }
                    }
                    return cut;
                }
                if (xs > limit && k == 1)
                {
                    for (j = 0; j < lines[a].Count; j++)
                    {
                        if (j > 0) { x += ArrangeSpace(lines[a][j]); }
                        w = ArrangeWidth(lines[a][j].Ctl);
                        if (j > 0 && x + w > limit) { cut[0] = j; return cut; }
                        x += w;
                    }
                    return null;
                }
                x = xs;
            }
            return null;
        }

        /// <summary>
        /// First track of the lines going on from lines a..b: the next track when it is in no
        /// group; for a group, the next group of its size, or the empty tracks right after it
        /// (from the next page rather than across a page break), which become a new ensemble group.
        /// -1 when there is no such place.
        /// </summary>
        private int ArrangeWrapTarget(int a, int b, List<ArrangeItem>[] own)
        {
            int k = b - a + 1, n = b + 1, i, p;
            string s;

            if (k > 1 && n < MusicTalent.p_max_tracks_count && p_arr_grp_idx[n] == 0)
            {
                for (p = 0; p + 1 < MusicTalent.p_max_page_count; p++)
                {
                    if (n >= MusicTalent.tracks_info_in_page[p, 0] && n <= MusicTalent.tracks_info_in_page[p, 1])
                    {
                        if (n + k - 1 > MusicTalent.tracks_info_in_page[p, 1] && MusicTalent.tracks_info_in_page[p + 1, 0] > n)
                        {
                            n = MusicTalent.tracks_info_in_page[p + 1, 0];
                        }
                        break;
                    }
                }
            }
            if (n + k > MusicTalent.p_max_tracks_count) { return -1; }
            if (k == 1) { return p_arr_grp_idx[n] == 0 ? n : -1; }
            if (p_arr_grp_start[n] == n && p_arr_grp_end[n] == n + k - 1) { return n; }
            for (i = n; i < n + k; i++)
            {
                if (p_arr_grp_idx[i] != 0 || (own[i] != null ? own[i].Count : MusicTalent.GetSortedSoundControlNames("SOUND,INSTRUMENT,SECTION", i.ToString(), 0, 0, false, false, false, 0).Length) > 0)
                {
                    return -1;
                }
            }
            s = MusicTalent.p_track_groups_that_section_should_in_same_time;
            if (s != "" && !s.EndsWith(",")) { s = s + ","; }
            s = s + n.ToString().PadLeft(3, '0') + "-" + (n + k - 1).ToString().PadLeft(3, '0') + ",";
            MusicTalent.p_track_groups_that_section_should_in_same_time = s;
            for (i = n; i < n + k; i++)
            {
                p_arr_grp_idx[i] = ArrangeGroupOf(s, i, out p_arr_grp_start[i], out p_arr_grp_end[i]);
            }
            return n;
        }

        /// <summary>
        /// Places one line from its start, and before each beat inside a section the share of its
        /// widening that getDLT gives (p_beats_count counts from each section start).
        /// </summary>
        private void ArrangePlaceLine(List<ArrangeItem> line, List<int> starts, int track_no)
        {
            int x = ArrangeLineStart(track_no), s = 0;
            for (int j = 0; j < line.Count; j++)
            {
                if (s + 1 < starts.Count && j == starts[s + 1]) { s++; }
                if (j == starts[s]) { MusicTalent.p_beats_count = 0; }
                if (j > 0)
                {
                    x += ArrangeSpace(line[j]);
                    if (line[j].Gap && j != starts[s] && s < MusicTalent.p_max_sections_count_per_track) { x += getDLT(track_no, s); }
                }
                ArrangePlace(line[j], track_no, x);
                x += ArrangeWidth(line[j].Ctl);
                MusicTalent.p_track_max_pos_x[track_no] = x;
            }
        }

        /// <summary>
        /// Places the lines a..b of an ensemble group by time. Each line is cut into beats keyed by
        /// the beats before them, bar lines and marks ahead of the notes at the same time.
        /// p_beats_info1 holds the keys, p_beats_info2 first the width of each beat and then where
        /// it went. The beats with one key start where the furthest of their lines has got to.
        /// False when a line has more beats than the arrays hold.
        /// </summary>
        private bool ArrangePlaceTogether(List<ArrangeItem>[] lines, int a, int b)
        {
            int i, j, u, x, xj, e, k = b - a + 1, cap = MusicTalent.p_max_sections_count_per_track * 4;
            int[] cnt = new int[k], ptr = new int[k], cur = new int[k];
            List<int>[] ustart = new List<int>[k];
            SortedSet<string> keys = new SortedSet<string>(StringComparer.Ordinal);

            for (i = 0; i < k; i++)
            {
                decimal tm = 0;
                string prev = "", prev_base = "", key, key_base;
                int ord = 0;
                ustart[i] = new List<int>();
                for (j = 0; j < lines[a + i].Count; j++)
                {
                    if (j == 0 || lines[a + i][j].Gap)
                    {
                        if (ustart[i].Count >= cap) { return false; }
                        key_base = ((long)(tm * 960)).ToString("D10") + (MusicTalent.GetTypeOfControl(lines[a + i][j].Ctl.Name) == MusicTalent.p_const_type_sound ? "1" : "0");
                        ord = key_base == prev_base ? ord + 1 : 0;
                        key = key_base + ord.ToString("D3");
                        if (string.CompareOrdinal(key, prev) <= 0) { key = prev + "+"; }
                        MusicTalent.p_beats_info1[a + i, ustart[i].Count] = key;
                        MusicTalent.p_beats_info2[a + i, ustart[i].Count] = 0;
                        ustart[i].Add(j);
                        keys.Add(key);
                        prev = key;
                        prev_base = key_base;
                    }
                    MusicTalent.p_beats_info2[a + i, ustart[i].Count - 1] += ArrangeWidth(lines[a + i][j].Ctl) + (j == ustart[i][ustart[i].Count - 1] ? 0 : p_arr_symbol_gap);
                    tm += lines[a + i][j].Len;
                }
                cnt[i] = ustart[i].Count;
                cur[i] = ArrangeLineStart(a + i);
            }
            foreach (string key in keys)
            {
                x = 0;
                for (i = 0; i < k; i++)
                {
                    if (ptr[i] < cnt[i] && MusicTalent.p_beats_info1[a + i, ptr[i]] == key) { x = Math.Max(x, cur[i]); }
                }
                for (i = 0; i < k; i++)
                {
                    if (ptr[i] >= cnt[i] || MusicTalent.p_beats_info1[a + i, ptr[i]] != key) { continue; }
                    u = ptr[i]++;
                    e = u + 1 < cnt[i] ? ustart[i][u + 1] : lines[a + i].Count;
                    xj = x;
                    cur[i] = x + (int)MusicTalent.p_beats_info2[a + i, u] + p_arr_beat_gap;
                    MusicTalent.p_beats_info2[a + i, u] = x;
                    for (j = ustart[i][u]; j < e; j++)
                    {
                        if (j > ustart[i][u]) { xj += p_arr_symbol_gap; }
                        ArrangePlace(lines[a + i][j], a + i, xj);
                        xj += ArrangeWidth(lines[a + i][j].Ctl);
                    }
                    MusicTalent.p_track_max_pos_x[a + i] = xj;
                }
            }
            return true;
        }

        /// <summary>
        /// Puts one object at content x on its track: Left and Top on screen less the scroll, its
        /// symbol line on the track's y the way the other placing code does (a note by its
        /// Sound_symbol_top, a section by a quarter of its height, anything else by half), the tag
        /// "track,x,y,width,length" and its track-list entry. A note on the beat of the note before
        /// it gets the distance between them in MyIsHaveIntervalWithPrevious, where its underline
        /// joins the other's; 0 when a beat starts.
        /// </summary>
        private void ArrangePlace(ArrangeItem it, int track_no, int x)
        {
            Control ctl = it.Ctl;
            int type = MusicTalent.GetTypeOfControl(ctl.Name);
            int anchor = ctl.Height / 2;
            int top;

            if (type == MusicTalent.p_const_type_sound)
            {
                UserControl1 note = (UserControl1)ctl;
                int interval = it.Gap ? 0 : p_arr_symbol_gap;
                anchor = note.Sound_symbol_top;
                if (note.MyIsHaveIntervalWithPrevious != interval) { note.MyIsHaveIntervalWithPrevious = interval; }
            }
            else if (type == MusicTalent.p_const_type_section)
            {
                string sn = ((UserControl3)ctl).SectionName;
                anchor = ctl.Height / 4;
                if (sn.IndexOf("TOP_REM") >= 0 && sn.IndexOf("TOP_REM=A50") < 0) { anchor += 8; }
            }
            top = MusicTalent.MyGetPosYFromTag(track_no.ToString()) - anchor - 4;
            ctl.Left = x - panel1.HorizontalScroll.Value;
            ctl.Top = top - panel1.VerticalScroll.Value;
            ctl.Tag = track_no.ToString().PadLeft(2, '0') + "," + MusicTalent.GetFixedNumeric(x, MusicTalent.p_xy_fixed_len) + ","
                + MusicTalent.GetFixedNumeric(top, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(ctl.Width, MusicTalent.p_xy_fixed_len) + ","
                + (type == MusicTalent.p_const_type_sound ? it.Len.ToString() : MusicTalent.GetColumn(ctl.Tag.ToString(), 4, ","));
            MusicTalent.p_ListBoxS[track_no].Items.Add(ctl.Tag + "@" + ctl.Name);
            if (MusicTalent.frmMain.toolStripProgressBar1.Value < MusicTalent.frmMain.toolStripProgressBar1.Maximum)
            {
                MusicTalent.frmMain.toolStripProgressBar1.Value++;
            }
        }
    }
}
