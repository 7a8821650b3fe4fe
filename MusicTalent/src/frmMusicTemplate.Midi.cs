/*
 * Converts the notes placed on a score panel into MIDI file bytes. ConvertToMidi reads each
 * track's items in the order GetMidiPlayingOrder returns, with repeats expanded. Instrument
 * controls become "@instrument:tone:tempo" entries. Sound controls, with their ornaments, tuplets
 * and ties, become "ppvv,ticks" entries through local helpers that share nTime, nTone, nBpm and
 * nLast. When a track is finished, each tick count is turned into variable-length hex and
 * MidiMaker builds the track body from the entries. The header is put in front, the hex pairs
 * become bytes, and the file is written. The onsets of sounding notes from all tracks are stored,
 * sorted, in p_played_song_info_in_beat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MyControls;

namespace MusicTalent
{
    public partial class frmMusicTemplate : Form
    {
        #region 转换成MIDI

        /// <summary>
        /// Writes the notes on panel as a MIDI file: the meta track of GetMidiHeaderMidi, then one
        /// GetMidiBodyMidi track per score track that sounds, its channel being its index (0-15).
        /// A track's items come in order from GetSortedSoundControlNames; with is_chord_drum they
        /// are the chord and drum designer's p_played_song_info. Times are in ticks of
        /// p_def_delta_time_per_beat4 per beat, rescaled to the first instrument's tempo, so every
        /// tempo event carries that first tempo. p_played_song_info_in_beat gets one
        /// "track@x@name@onset~" entry per sounding note, sorted by onset in beats of the first
        /// tempo; the name has /X1 for a left ornament, /X2 for a right one, /Y1 for a chord note.
        /// Returns false, after a message, when nothing sounds or the file cannot be written.
        /// </summary>
        public bool ConvertToMidi(Panel panel, string midi_file_name, bool is_chord_drum)
        {
            // This single MidiMaker supplies the default volume, every track body and the header.
            MusicTalent.MidiMaker mm = new MusicTalent.MidiMaker();
            // nBeat is the MIDI division written in the header, and it is also the divisor that
            // turns tick times into beats for the onset list.
            int nBeat = MusicTalent.p_def_delta_time_per_beat4;//每拍(四分音符)的时值
            // Notes whose own Sound_Volume is 0 or below play at this default volume.
            int nDefVolume = MusicTalent.GetDecFromHex(mm.Sound_Volume);
            // When this is false the ornament types and symbols stay empty, so DecoratedTicks
            // returns empty arrays and AddDecorated adds nothing.
            bool is_decorated = MusicTalent.p_is_play_decorated_music || is_chord_drum;
            // nBpm of 0 means no instrument has been set yet on the current track. nLast is the
            // index of the last entry with positive length, or -1 if there is none.
            int nTracks = 0, nTime = 0, nTone = 0, nBpm = 0, nLast = -1;
            string sBodies = "", sTrackNo = "", sPosX = "";
            // 音符项: "ppvv,时值" (时值最后才转成变长数,以便延长线加长前一个音), 或 "@乐器:基调:速度"
            List<string> arrEntries = new List<string>();
            // arrPlayed is not cleared per track, so it collects the onsets of every written
            // track.
            List<KeyValuePair<double, string>> arrPlayed = new List<KeyValuePair<double, string>>();

            // 时值换算到第一个乐器的速度
            int ToTicks(double raw) => (int)Math.Round(raw * MusicTalent.p_first_beats_per_minute / nBpm);

            void SetInstrument(int instrument_no, string base_tone, int beats_per_minute)
            {
                nTone = MusicTalent.GetBaseTone(base_tone + "_" + MusicTalent.p_def_big_tone_base);
                nBpm = beats_per_minute > 0 ? beats_per_minute : MusicTalent.p_def_beats_per_minute;
                if (MusicTalent.p_first_beats_per_minute == 0)
                {
                    MusicTalent.p_first_beats_per_minute = nBpm;
                }
                arrEntries.Add("@" + instrument_no.ToString() + ":" + nTone.ToString() + ":" + MusicTalent.p_first_beats_per_minute.ToString());
            }

            // Only an entry with positive ticks becomes nLast, so zero-length chord notes are
            // never lengthened by a tie. The onset is nTime/nBeat in beats: nTime = 3*nBeat gives
            // 3. nTime advances by the ticks, so a zero-tick note shares its onset with the sound
            // that follows it.
            void AddSound(string symbol, string level, string half, int volume, int ticks, string name)
            {
                // 只有1-7发音; 0(休止), X 等只占时值
                int nNo = (symbol.Length == 1 && "1234567".IndexOf(symbol) >= 0) ? Convert.ToInt32(symbol) : 0;
                // Only the first four characters of the sound value are kept. The tick count stays
                // decimal here and is converted at the end of the track.
                arrEntries.Add(MusicTalent.GetSoundValueAndSpeed(nTone, nBeat, nNo, level, half, 0, 0, volume, 0, 0).Substring(0, 4) + "," + ticks.ToString());
                if (ticks > 0)
                {
                    nLast = arrEntries.Count - 1;
                }
                if (nNo != 0 && volume > 0)
                {
                    double dOnset = (double)nTime / nBeat;
                    arrPlayed.Add(new KeyValuePair<double, string>(dOnset, sTrackNo + "@" + sPosX + "@" + name + "@" + dOnset.ToString() + "~"));
                }
                nTime += ticks;
            }

            // 装饰音各音的时值: 和弦(DY,DY0)与主音同时发音为0; 鼓(DRM)按分音串,n=全音符/2^n,0=与后一音同时;
            // 其它(倚音YY)共占本音的1/4
            int[] DecoratedTicks(string type, string symbols, string devided_bys, int total)
            {
                // Types beginning with "DY" keep the array's default of 0 ticks, so chord notes
                // sound together with the main note.
                int[] ticks = new int[symbols.Length];
                for (int k = 0; k < symbols.Length; k++)
                {
                    if (type == "DRM")
                    {
                        // Drum symbol k takes the digit at position k, or the last digit if the
                        // string is shorter. Example: with d = 3, nBeat*4/8 is half a beat, which
                        // is then rescaled by ToTicks. Drum lengths are not limited by total.
                        int d = devided_bys.Length == 0 ? 0 : MusicTalent.MyConvertToInt32(devided_bys.Substring(Math.Min(k, devided_bys.Length - 1), 1));
                        ticks[k] = d == 0 ? 0 : ToTicks(nBeat * 4.0 / Math.Pow(2, d));
                    }
                    else if (type.IndexOf("DY") != 0)
                    {
                        // Integer division. Example: total 480 with two grace notes gives 480/4/2
                        // = 60 ticks each.
                        ticks[k] = total / 4 / symbols.Length;
                    }
                }
                return ticks;
            }

            // Each ornament symbol is one character. Its level and sharp/flat marks are read by
            // position, or left empty if the string is shorter. Its volume is column k of a comma
            // list and falls back to main_volume when that value is 0 or below.
            void AddDecorated(string symbols, string levels, string halfs, string volumes, int[] ticks, int main_volume, string name)
            {
                for (int k = 0; k < symbols.Length; k++)
                {
                    int v = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(volumes, k, ","));
                    AddSound(symbols.Substring(k, 1), levels.Length > k ? levels.Substring(k, 1) : "",
                        halfs.Length > k ? halfs.Substring(k, 1) : "", v > 0 ? v : main_volume, ticks[k], name);
                }
            }

            try
            {
                // nTracks is also the MIDI channel, so the loop stops once 16 tracks are written.
                for (int t = 0; t < MusicTalent.p_max_tracks_count && nTracks < 16; t++)
                {
                    string[] arrItems;
                    if (is_chord_drum)
                    {
                        // In chord/drum mode the designer's list is the only track.
                        if (t > 0)
                        {
                            break;
                        }
                        arrItems = MusicTalent.p_played_song_info;
                    }
                    else
                    {
                        // Tracks with no list or with an empty list are skipped.
                        if (MusicTalent.p_ListBoxS[t] == null || MusicTalent.p_ListBoxS[t].Items.Count == 0)
                        {
                            continue;
                        }
                        arrItems = MusicTalent.GetSortedSoundControlNames("SOUND,INSTRUMENT,SECTION", t.ToString(), 0, 0, false, false, false, MusicTalent.p_nCur_track_no);
                    }
                    arrEntries.Clear();
                    // nBpm is reset to 0 so the first note of each track sets an instrument first.
                    nTime = 0; nLast = -1; nBpm = 0;
                    // arrPlayed growing beyond this count shows that the track produced at least
                    // one sounding note.
                    int nPlayedBefore = arrPlayed.Count;
                    foreach (string sItem in GetMidiPlayingOrder(panel, arrItems))
                    {
                        sTrackNo = MusicTalent.GetColumn(sItem, 0, "@");
                        sPosX = MusicTalent.GetColumn(sItem, 1, "@");
                        string sName = MusicTalent.GetColumn(sItem, 2, "@");
                        int nType = MusicTalent.GetTypeOfControl(sName);
                        // An instrument control can change the tone and tempo partway through a
                        // track.
                        if (nType == MusicTalent.p_const_type_instrument)
                        {
                            UserControl2 c2 = (UserControl2)panel.Controls[sName];
                            SetInstrument(c2.InstrumentNo, c2.BaseTone, c2.BeatsPerMinute);
                            continue;
                        }
                        // When playing by selection outside chord/drum mode, an unselected note is
                        // skipped completely and takes up no time. The check is a substring search
                        // in p_selected_ctl_names.
                        if (nType != MusicTalent.p_const_type_sound || (MusicTalent.p_is_play_by_sel && !is_chord_drum && MusicTalent.p_selected_ctl_names.IndexOf(sName) < 0))
                        {
                            continue;
                        }
                        UserControl1 c1 = (UserControl1)panel.Controls[sName];
                        // A track with no instrument before its first note uses the default
                        // instrument and tone. The tempo is the first tempo, or the default if
                        // none has been set yet.
                        if (nBpm == 0)
                        {
                            SetInstrument(MusicTalent.p_def_instrument, MusicTalent.p_def_tone_base, MusicTalent.p_first_beats_per_minute);
                        }
                        // DevidedByBak takes priority when it is non-zero. A divisor of 0 or below
                        // is treated as a quarter note. Example: an eighth note with one dot gives
                        // nBeat*4/8*(2-0.5) = 0.75*nBeat before rescaling.
                        int nDiv = c1.DevidedByBak != 0 ? c1.DevidedByBak : c1.DevidedBy;
                        // 附点: 每个点加前一部分的一半
                        int nTotal = ToTicks(nBeat * 4.0 / (nDiv > 0 ? nDiv : 4) * (2 - Math.Pow(0.5, c1.AttachingPoint)));
                        // Spaces and line breaks are removed before the symbol is compared.
                        string sSymbol = (c1.MusicSymbol + "").Replace(" ", "").Replace("\r", "").Replace("\n", "");
                        if (sSymbol == "-")
                        {
                            // 延长线: 前一个音延长
                            if (nLast >= 0)
                            {
                                // The tie adds its length to the last entry that has positive
                                // ticks, so the note keeps sounding instead of being struck again.
                                string sLast = arrEntries[nLast];
                                arrEntries[nLast] = MusicTalent.GetColumn(sLast, 0, ",") + "," + (MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(sLast, 1, ",")) + nTotal).ToString();
                                nTime += nTotal;
                            }
                            else
                            {
                                // A tie with no earlier note becomes a silent rest of the same
                                // length.
                                AddSound("0", "", "", 0, nTotal, sName);
                            }
                            continue;
                        }
                        // 和弦/鼓符号本身不发音, 由左装饰音发音; "n=..." 的多连音取 "=" 后的符号
                        if (MusicTalent.is_Symbol_for_CRD_or_DRM(sSymbol) || sSymbol == "")
                        {
                            // The main part becomes a rest, so it keeps its time; any sound comes
                            // from the ornaments.
                            sSymbol = "0";
                        }
                        else if (sSymbol.IndexOf("=") >= 0)
                        {
                            // Example: "3=123" becomes "123", which is played as a triplet below.
                            sSymbol = sSymbol.Substring(sSymbol.IndexOf("=") + 1);
                        }
                        int nVolume = c1.Sound_Volume > 0 ? c1.Sound_Volume : nDefVolume;
                        string sLType = "", sLSymbols = "", sRType = "", sRSymbols = "";
                        if (is_decorated)
                        {
                            sLType = c1.LeftDecoratedType + ""; sLSymbols = c1.LeftDecoratedSound_Symbol + "";
                            sRType = c1.RightDecoratedType + ""; sRSymbols = c1.RightDecoratedSound_Symbol + "";
                        }
                        int[] nLTicks = DecoratedTicks(sLType, sLSymbols, c1.LeftDecoratedSound_DevidedBy + "", nTotal);
                        int[] nRTicks = DecoratedTicks(sRType, sRSymbols, c1.RightDecoratedSound_DevidedBy + "", nTotal);
                        // Example: total 480 with two 60-tick grace notes on the left and none on
                        // the right leaves 360 ticks for the main note.
                        int nMain = nTotal - nLTicks.Sum() - nRTicks.Sum();
                        // A right-hand chord is emitted before the main notes so it starts at the
                        // same onset. Other right-hand ornaments follow the main notes.
                        bool is_right_chord = sRType.IndexOf("DY") == 0;

                        AddDecorated(sLSymbols, c1.LeftDecoratedSound_Level + "", c1.LeftHalf_Up_Down + "", c1.LeftSound_Volume + "",
                            nLTicks, nVolume, sName + (sLType.IndexOf("DY") == 0 ? "/Y1" : "/X1"));
                        if (is_right_chord)
                        {
                            AddDecorated(sRSymbols, c1.RightDecoratedSound_Level + "", c1.RightHalf_Up_Down + "", c1.RightSound_Volume + "",
                                nRTicks, nVolume, sName + "/Y1");
                        }
                        // If the ornaments use up the whole length, nothing is emitted for the
                        // main symbol.
                        if (nMain > 0)
                        {
                            // 多连音: 各音平分时值; 音级不够时沿用最后一个
                            string sLevel = c1.Sound_level + "", sHalf = c1.Half_Up_Down + "";
                            // Each note of a tuplet gets nMain/n ticks and the last note takes the
                            // remainder. Example: 500 ticks over 3 notes gives 166, 166, 168.
                            int n = sSymbol.Length;
                            for (int k = 0; k < n; k++)
                            {
                                AddSound(sSymbol.Substring(k, 1), sLevel.Length > 0 ? sLevel.Substring(Math.Min(k, sLevel.Length - 1), 1) : "",
                                    sHalf.Length > k ? sHalf.Substring(k, 1) : "", nVolume, k < n - 1 ? nMain / n : nMain - nMain / n * (n - 1), sName);
                            }
                        }
                        if (!is_right_chord)
                        {
                            AddDecorated(sRSymbols, c1.RightDecoratedSound_Level + "", c1.RightHalf_Up_Down + "", c1.RightSound_Volume + "",
                                nRTicks, nVolume, sName + "/X2");
                        }
                    }
                    // Tracks with no sounding note are dropped. Their entries are discarded and
                    // the channel number is not used.
                    if (arrPlayed.Count > nPlayedBefore)
                    {
                        string[] arrHex = new string[arrEntries.Count];
                        for (int k = 0; k < arrHex.Length; k++)
                        {
                            string e = arrEntries[k];
                            // Instrument entries pass through unchanged. Note entries become
                            // "ppvv" followed by the variable-length hex of their tick count.
                            arrHex[k] = e.Substring(0, 1) == "@" ? e :
                                MusicTalent.GetColumn(e, 0, ",") + MusicTalent.GetVarHexFromDec(MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(e, 1, ",")));
                        }
                        sBodies += mm.GetMidiBodyMidi(nTracks, arrHex);
                        nTracks++;
                    }
                }
                if (nTracks == 0)
                {
                    MessageBox.Show("没有可播放的音符!");
                    return false;
                }

                // The header gets the first tempo as microseconds per beat, nBeat as the division,
                // the track count and the body byte count. The byte count is the hex length
                // divided by 2.
                string sMidi = mm.GetMidiHeaderMidi(MusicTalent.p_first_microSecsPerBeat4, nBeat, nTracks, sBodies.Length / 2, true) + sBodies;
                // Each pair of hex characters becomes one byte.
                byte[] bt = new byte[sMidi.Length / 2];
                for (int i = 0; i < bt.Length; i++)
                {
                    bt[i] = (byte)MusicTalent.GetDecFromHex(sMidi.Substring(i * 2, 2));
                }
                // WriteAllBytes replaces any existing file with the same name.
                System.IO.File.WriteAllBytes(midi_file_name, bt);

                // OrderBy is stable: notes with the same onset keep track and chord order
                MusicTalent.p_played_song_info_in_beat = string.Concat(arrPlayed.OrderBy(p => p.Key).Select(p => p.Value));
                return true;
            }
            catch (System.Exception err)
            {
                // Any exception, including a failed write, ends up here.
                // p_played_song_info_in_beat is left as it was.
                MessageBox.Show("转换MIDI失败: " + err.Message);
                return false;
            }
        }

        /// <summary>
        /// Order in which one track's items are played. A repeat end (SEC=END, SEC=END_BEGIN,
        /// SEC=HOUSE_END1) plays again what follows the last repeat start (SEC=BEGIN, or the
        /// previous repeat end, or the track start), RepeatTimes passes in all; after a first
        /// ending (HOUSE_END1) the later passes stop at the bar line before it.
        /// </summary>
        private List<string> GetMidiPlayingOrder(Panel panel, string[] items)
        {
            // Every item is added once in its original order. Repeated passes are added right
            // after the section control that ends them. nStart marks where the repeat body starts
            // and nBar is the index just after the last SEC=FLAG bar line.
            List<string> arrOrder = new List<string>();
            int nStart = 0, nBar = 0;
            for (int i = 0; i < items.Length; i++)
            {
                arrOrder.Add(items[i]);
                string sName = MusicTalent.GetColumn(items[i], 2, "@");
                if (MusicTalent.GetTypeOfControl(sName) != MusicTalent.p_const_type_section)
                {
                    continue;
                }
                UserControl3 c3 = (UserControl3)panel.Controls[sName];
                string s = (c3.SectionName + "").ToUpper();
                // "SEC=END_BEGIN" does not contain "SEC=BEGIN", so it goes to the end branch.
                // Setting nStart after that branch then makes it the start of the next repeat as
                // well.
                if (s.IndexOf("SEC=BEGIN") >= 0)
                {
                    nStart = i + 1;
                }
                else if (s.IndexOf("SEC=FLAG") >= 0)
                {
                    nBar = i + 1;
                }
                else if (s.IndexOf("SEC=END") >= 0 || s.IndexOf("SEC=HOUSE_END1") >= 0)
                {
                    // nBar only counts if it lies after the current start, so an older bar line
                    // cannot shorten the repeat. The end marker itself, at index i, is never
                    // repeated.
                    int nEnd = (s.IndexOf("HOUSE_END1") >= 0 && nBar > nStart) ? nBar : i;
                    // RepeatTimes counts every pass, including the one already added. Example:
                    // items A, B, END(2) give A, B, END, A, B. A value of 1 or below adds nothing.
                    for (int n = 1; n < c3.RepeatTimes; n++)
                    {
                        for (int m = nStart; m < nEnd; m++)
                        {
                            arrOrder.Add(items[m]);
                        }
                    }
                    nStart = i + 1;
                }
            }
            return arrOrder;
        }

        #endregion
    }
}
