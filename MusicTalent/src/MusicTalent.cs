/*
 * Keeps the program's shared state in static fields of one partial class, with the startup routine
 * and helpers the rest of the program calls. Main reads paths from the registry, creates the
 * working folders, loads the chord and drum libraries and runs the registration and usage-count
 * check before starting the main window. Other members build MIDI tracks as hex text, play files
 * through the Windows multimedia API, save the open score with BinaryFormatter and parse the
 * comma, '=' and '-' lists options are kept in. Nearly all helpers read or write the statics, so
 * call order matters: GetMidiBodyMidi, for one, leaves tempo and instrument in them.
 */
namespace MusicTalent
{
    using System;
    using System.Windows.Forms;
    using System.Security.Cryptography;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Drawing;
    using System.Drawing.Printing;

    public partial class MusicTalent
    {
        public static string p_s = "";
        public static string p_s2 = "";
        //GetTypeOfControl 返回的对象类型
        public const int p_const_type_sound = 1;
        public const int p_const_type_instrument = 2;
        public const int p_const_type_section = 3;
        public const int p_const_type_graphic = 4;
        public const int p_const_type_remark = 5;
        /// <summary>
        /// GetTypeOfControl also returns the bare codes 6, 7, 8 and 9, and 0 for no match. This
        /// value stands apart from them, and SaveToFile writes group controls with the same record
        /// class as sections.
        /// </summary>
        public const int p_const_type_group = 37;

        public static int p_ctl_org_width = 0;//移动控制对象时,保存正确缩放时的原始宽度
        public static int p_ctl_org_height = 0;//移动控制对象时,保存正确缩放时的原始高度
        public static int p_ctl_org_left = 0;//移动控制对象时,保存正确缩放时的左坐标
        //========================
        public static bool p_is_hide_sound = true;
        public static bool p_is_hide_space = true;

        /// <summary>
        /// MyGetPosYModBy picks p_pos_y2_mod_by instead of p_pos_y1_mod_by while this is true.
        /// </summary>
        public static bool p_is_hide_words = false;
        public static bool p_is_edit_words = false;

        public static bool p_is_show_5lines = false;
        public static bool p_is_hide_prompt = true;
        /// <summary>
        /// GetSortedSoundControlNames also reads this flag: while it is set, an x-range selection
        /// takes matching items from every track instead of only from the starting track.
        /// </summary>
        public static bool p_is_in_sync_mode = false;//特殊功能:把所有轨道画面都当主音轨来作

        public static bool p_is_play_decorated_music = true;

        public static bool p_is_section_in_same_column = true;
        public static bool p_is_section_auto_create = true;
        /// <summary>
        /// Comma lists of track numbers; getFormattedTrackNos turns them into three-digit entries
        /// such as "001,007".
        /// </summary>
        public static string p_tracks_that_section_not_in_same_column = "";
        public static string p_tracks_that_section_not_auto_create = "";
        /// <summary>
        /// Group lists of the form "001-004,005-008". isValidTrackGroups checks them and
        /// getFormattedTrackGroups1 normalizes them.
        /// </summary>
        public static string p_track_groups_that_section_should_in_same_column = "";
        public static string p_track_groups_that_section_should_in_same_time = "";
        /// <summary>
        /// Items of the form "NNN=value", where NNN is a group's 1-based position in
        /// p_track_groups_that_section_should_in_same_time. getFormattedTrackGroupDltX and
        /// getFormattedTrackGroupRepeatTimes produce this form.
        /// </summary>
        public static string p_track_groups_dlt_x_values = "";
        public static string p_track_groups_repeat_times = "";//含分段重复次数
        public static bool p_is_need_arrange_by_same_time = false;
        //========================
        public static bool p_is_hide_page_break = true;
        public static bool p_is_opening = false;
        /// <summary>
        /// SaveToFile sets this to true before writing controls and back to false when it finishes,
        /// whether or not the save worked.
        /// </summary>
        public static bool p_is_saving = false;
        public static bool p_is_playing = false;
        public static bool p_is_form_closing = false;

        public static int p_def_points_for_moving_to_right = 50;

        /// <summary>
        /// p_max_page_count is a const, so it can be used here before its declaration. A plain
        /// static field declared further down would still read as zero at this point, because
        /// static initializers run in textual order. Each page row has three int slots.
        /// </summary>
        public static int[,] tracks_info_in_page = new int[p_max_page_count,3];
        
        /// <summary>
        /// Main fills this with every track number from 000 to 199 as three-digit text, each
        /// followed by a comma. GetSortedSoundControlNames falls back to it when it gets no track
        /// list.
        /// </summary>
        public static string p_all_tracks_nos = "";

        public static int p_curr_tracks_count = 0;
        /// <summary>
        /// Sets the size of p_ListBoxS, the per-track arrays and Main's p_all_tracks_nos loop.
        /// Track numbers are formatted with three digits, so the format holds up to 999.
        /// </summary>
        public const int  p_max_tracks_count = 200;
        /// <summary>
        /// This is not a const, but the array sizes below read it during type initialization.
        /// Changing it later at run time does not resize them. The beats arrays use four slots per
        /// section.
        /// </summary>
        public static int p_max_sections_count_per_track = 20;
        public const int p_max_page_count = 100;

        public static bool p_is_play_by_sel = false;
        public static int p_xy_fixed_len = 8;

        //========================
        public static string p_selected_ctl_names = "";
        public static bool p_is_mouse_down2 = false;
        public static bool p_is_ctl_key_down = false;
        public static bool p_is_alt_key_down = false;
        public static bool p_is_shift_key_down = false;
        public static bool p_is_draged = false;
        public static int p_prompt_line_dlt_y = 20;
        public static int p_delay_ms_when_playing = 0;

        public static int p_old_ctl_width = 0;
        public static int p_old_ctl_height = 0;

        public static string p_nearly_ctl_name = "";
        public static int p_main_track_no = 1;

        //======================== 有关配置信息
        public static int p_def_delta_time_per_beat4 = 96;
        /// <summary>
        /// Traced through GetHexFromDec: 60000000 / 100 = 600000 = 0x927C0, padded to
        /// "00000000000927C0", and Substring(10, 6) gives this six-digit text. It therefore matches
        /// p_def_beats_per_minute of 100.
        /// </summary>
        public static string p_def_microSecsPerBeat4 = "0927C0";//600000;60000000/microSecsPerBeat=p_def_beats_per_minute
        /// <summary>
        /// GetMidiBodyMidi sets this to the tempo text it puts at the head of each track. It stays
        /// empty until the first track is built.
        /// </summary>
        public static string p_cur_microSecsPerBeat4 = "";
        /// <summary>
        /// Set from the first tempo seen and not overwritten after that. GetMidiBodyMidi falls back
        /// to the default when no '@' entry has set it.
        /// </summary>
        public static string p_first_microSecsPerBeat4 = "";

        public static int p_def_distance_for_symbols = 0;
        /// <summary>
        /// Reads p_def_distance_for_symbols from the line above. Static initializers run in textual
        /// order, so this line has to stay below that one.
        /// </summary>
        public static int p_cur_distance_for_symbols = MusicTalent.p_def_distance_for_symbols;

        public static int p_def_instrument = 0;
        /// <summary>
        /// -1 means no instrument has been chosen yet. GetMidiBodyMidi takes the first '@' entry's
        /// instrument, or p_def_instrument when none appears, and leaves the value set for later
        /// calls.
        /// </summary>
        public static int p_cur_instrument = -1;

        public static int p_def_beats_per_minute = 100;
        /// <summary>
        /// 0 means unset. GetMidiBodyMidi overwrites this with the tempo of every '@' entry, so the
        /// tempo written at the head of a track is the last one it saw.
        /// </summary>
        public static int p_cur_beats_per_minute = 0;
        /// <summary>
        /// Set only once, from the first '@' tempo. GetSoundValueAndSpeed rescales note times by
        /// first / current when both are non-zero and differ.
        /// </summary>
        public static int p_first_beats_per_minute = 0;

        /// <summary>
        /// GetBeatsPerSection parses this as numerator/denominator: "4/4" gives 1 and "3/4" gives
        /// 0.75.
        /// </summary>
        public static string p_def_beat_struct = "4/4";
        public static string p_cur_beat_struct = "4/4";

        /// <summary>
        /// GetBaseTone turns this into a semitone number; traced there, "1=C" gives 24.
        /// </summary>
        public static string p_def_tone_base = "1=C";
        public static string p_cur_tone_base = "1=C";

        public static string p_def_big_tone_base = "D";
        public static string p_cur_big_tone_base = "D";

        public static int p_last_h_scroll_value = 0;
        public static int p_last_h_scroll_value2 = -1;
        public static int p_last_h_scroll_maximum = 0;

        public static int p_last_v_scroll_value = 0;
        public static int p_last_v_scroll_value2 = -1;

        public static int p_cur_h_scroll_value = 0;
        public static int p_cur_h_scroll_maximum = 0;
        public static int p_cur_v_scroll_value = 0;
        public static int p_cur_v_scroll_maximum = 0;
        
        public static int p_dlt_x2 = 0;
        public static int p_dlt_y2 = 0;
        //========================
        public static string p_sReturn = "\r\n";
        public static string[] p_played_song_info;
        public static string p_played_song_info_in_beat = "";
        public static string p_cur_sound_in_beat = "";
        public static string p_last_sound_in_beat = "";

        /// <summary>
        /// Must end with a separator, because file names are appended to it directly. Main swaps
        /// backslashes for '/' when the platform separator differs, then makes sure the folder
        /// exists.
        /// </summary>
        public static string p_temp_path = "C:\\temp\\";

        public static string p_def_work_path = "C:\\USERS\\USER01\\DORVIDOR\\";
        /// <summary>
        /// Main replaces this with the registry's DefaultWorkPath when one is stored.
        /// GetFullDocName appends a name and the suffix straight onto it.
        /// </summary>
        public static string p_cur_work_path = MusicTalent.p_def_work_path;

        /// <summary>
        /// Built from p_temp_path during type initialization, before Main can convert separators.
        /// Main therefore rebuilds both this name and adi0 on platforms that use '/'.
        /// </summary>
        public static string p_temp_midi_fname = MusicTalent.p_temp_path + "tmp_midi.mid";
        public static string p_midi_path = "";
        public static string p_midi_fname = "";
        public static int p_seqn = -1;
        public static string p_music_string = "1234567";
        /// <summary>
        /// One shared MCI player for the temporary MIDI file, under the alias "song1". It is
        /// created before Main runs, and Main replaces it when it converts paths.
        /// </summary>
        public static MusicTalent.Audio adi0 = new MusicTalent.Audio(MusicTalent.p_temp_midi_fname, "song1");

        public static int p_dlt_x = 0;
        public static int p_dlt_y = 0;
        public static int p_dlt_y_for_5flines = 28;

        public static string p_cur_sound_level8 = "0";//高低
        public static string p_cur_sound_12345670 = "1";
        public static string p_cur_sound_X = "X";
        public static int p_cur_sound_devided_by = 4;
        public static int p_cur_attached_point = 0;//实际共计2个点
        public static string p_cur_half_up_down = "";

        public static string p_cur_control_name = "";
        public static string p_old_control_name = "";
        public static string p_cur_graphic_name = "";
        public static SystemTime p_system_time1;
        public static SystemTime p_system_time2;
        public static bool p_is_in_cursor_mode = true;
        public static string[] p_sound_array;
        public static string p_cur_doc_full_name = "";
        public static string p_def_doc_short_name = "TmpMusic";
        /// <summary>
        /// GetFullDocName appends this suffix, and SaveToFile builds its backup name by splitting
        /// the upper-cased file name on it.
        /// </summary>
        public static string p_def_doc_suffix = ".ZQX";
        public static int p_max_count_of_views = 2;
        /// <summary>
        /// Holds p_max_count_of_views child windows. Most helpers index it with
        /// p_cur_child_form_seqn and expect that slot to hold an open form.
        /// </summary>
        public static frmMusicTemplate[] p_child_form_names = new frmMusicTemplate[MusicTalent.p_max_count_of_views];

        public static int p_cur_child_form_seqn = 0;
        public static int p_last_child_form_seqn = -1;

        public static int p_word_lines = 3;
        public static string p_track_nos_which_have_diff_word_lines = "";

        public static int p_fivelines_lines = 3;
        public static int p_fivelines_height = 84;

        public static int p_defa_pos_y1_mod_by = 160;//5线谱显示时,歌词移动
        public static int p_defa_pos_y2_mod_by = 80;//5线谱不显示时,歌词移动
        public static int p_min_pos_y2_mod_by = 42;
        public static int p_pos_y1_mod_by = MusicTalent.p_defa_pos_y1_mod_by;//5线谱显示时,歌词移动
        public static int p_pos_y2_mod_by = MusicTalent.p_defa_pos_y2_mod_by;//5线谱不显示时,歌词移动
        /// <summary>
        /// Initialized from p_pos_y1_mod_by above, which itself came from p_defa_pos_y1_mod_by, so
        /// these lines must keep this textual order. Refresh_Pos_Y_Mod_By later recomputes both.
        /// </summary>
        public static int p_pos_y_mod_by_last = MusicTalent.p_pos_y1_mod_by;
        public static int p_pos_y_mod_by = MusicTalent.p_pos_y1_mod_by;
        public static int p_pos_x_mod_by = -1;

        public static int p_dlt_x_for_per_beat = 6;
        public static int p_dlt_x_for_per_space = 20;

        public static int p_min_volume = 0;
        /// <summary>
        /// MIDI velocity range. GetSoundValueAndSpeed writes the volume with GetHex2FromDec, which
        /// keeps only the low byte.
        /// </summary>
        public static int p_max_volume = 127;
        public static int p_def_sound_volume;
        public static bool p_is_mouse_down = false;//注意,有两个变量!
        public static bool p_is_need_old_music = false;
        public static bool p_is_need_center_click = false;
        //======================================= undo and clipboard
        public static int p_max_undo_steps = 50;
        public static int p_max_undo_objs_per_step = 10000;
        public static int p_max_clipboard_objs = 10000;
        /// <summary>
        /// MyUndoInit sets both indexes to -1. MyCancelUndo moves the _rec index back to the _op
        /// index after marking the steps between them.
        /// </summary>
        public static int p_undo_cur_seqn_op;
        public static int p_undo_cur_seqn_rec;
        public static int[] p_undo_his_objs_count = new int[MusicTalent.p_max_undo_steps];
        public static string[] p_undo_his_objs_name = new string[MusicTalent.p_max_undo_steps];
        /// <summary>
        /// These are two arrays of 50 by 10000 object references each. They are allocated when the
        /// class is first used and hold the old and new objects of each step.
        /// </summary>
        public static MyObject[,] p_undo_his_objs_old = new MyObject[MusicTalent.p_max_undo_steps, MusicTalent.p_max_undo_objs_per_step];
        public static MyObject[,] p_undo_his_objs_new = new MyObject[MusicTalent.p_max_undo_steps, MusicTalent.p_max_undo_objs_per_step];
        /// <summary>
        /// One text per undo step. MyUndoInit clears each entry to "", and MyCancelUndo marks
        /// dropped steps with "?".
        /// </summary>
        public static string[] p_undo_his_ADU = new string[MusicTalent.p_max_undo_steps];

        public static int p_ClipBoard_objs_count;
        /// <summary>
        /// Sized by p_max_clipboard_objs once, at type initialization.
        /// </summary>
        public static MyObject[] p_ClipBoard_objs_old = new MyObject[MusicTalent.p_max_clipboard_objs];
        public static string p_ClipBoard_objs_name;
        /// <summary>
        /// Comma list with a comma after the last name, the same shape as the other lists here.
        /// </summary>
        public static string p_valid_object_left_name = "SOUND,INSTRUMENT,SECTION,GRAPHIC,REMARK,";
        //==========================
        
        //========有关直接上字的模式=============
        public static bool p_is_get_music_from_mouse = false;
        public static bool p_is_need_show_dgv2 = false;
        public static bool p_is_need_set_object_info = false;
        public static string p_need_set_sound_info_type;
        public static bool p_is_on_arrange = false;
        public static bool p_is_for_left_connection;
        public static string p_left_nearest_ctl_name = "";
        public static string p_right_nearest_ctl_name = "";
        //========================================

        //==========================
        public static bool p_is_need_check_controls_top = false;
        public static bool p_is_need_check_controls_top2 = false;
        public static bool p_is_need_check_color = false;

        /// <summary>
        /// The margins are derived from this 15 in textual order: left = 15 + 2 = 17, top = 15,
        /// right and bottom copy left (17), title height = 60, second top = 15 + 60 = 75, and the
        /// second extra left = 15 * 3 / 2 = 22 in integer math. Moving a line above a field it
        /// reads would leave that field at zero.
        /// </summary>
        public static int p_cannot_move_dlt_area =
        /*打印角差值*/  15;
        public static int p_margin_left = p_cannot_move_dlt_area +
        /*边距1=距离边缘的距离(点用)*/  2;
        public static int p_margin_top = p_cannot_move_dlt_area;
        public static int p_margin_right = p_margin_left;
        public static int p_margin_bottom = p_margin_left;
        public static int p_title_height = p_cannot_move_dlt_area * 4;
        public static int p_margin2_top = p_margin_top + p_title_height;
        public static int p_ext_margin_left1 = 0;//距离边缘的距离(点用)
        public static int p_ext_margin_top1 = 0;//距离边缘的距离(点用)
        public static int p_ext_margin_left2 = p_cannot_move_dlt_area * 3 / 2;//距离边缘的距离(点用)

        public static string p_last_single_object_name = "";
        /// <summary>
        /// Main fills this from GetAllMusicInstruments: one name per line, each ended by p_sReturn,
        /// in list order.
        /// </summary>
        public static string p_all_instrument_names = "";

        /// <summary>
        /// Created by a static initializer, so the form exists as soon as the class is first used,
        /// before the first line of Main runs. Main later passes this same instance to
        /// Application.Run.
        /// </summary>
        public static MDIParent1 frmMain = new MDIParent1();//程序开始运行时建立该对象!!
        
        public static int p_def_space_len = 3;// 设置默认的小节间距为3个像素点

        public static string p_my_company_phone_no = "00000000000";
        public static string p_my_company_attn_name = "王明";
        public static string p_my_company_author_name = "王明";
        public static string p_my_company_email = "support@vendor.example";
        /// <summary>
        /// Read from the application at type initialization. p_my_regKey_folder1 below includes the
        /// product name, so the registry location follows it.
        /// </summary>
        public static string p_my_product_name = Application.ProductName;
        public static string p_my_product_id = "";
        public static string p_my_product_rev = Application.ProductVersion;
        public static string p_my_company_name = "示例软件有限公司";
        public static string p_my_copyright = "本产品版权归" + p_my_company_author_name + "先生所有,侵犯必究";
        public static string p_my_register_code = "";
        public static string p_my_register_phone_no = "";
        public static bool p_my_register_sta_is_ok = false;
        public static string p_my_register_desc = "";
        public static string p_my_register_desc1 = "这是正式版,您可以一直使用本软件!";
        /// <summary>
        /// Main shows this text followed by the number of uses left.
        /// </summary>
        public static string p_my_register_desc2 = "这是试用版,请注意注册,否则您还可用本软件的次数为:";
        public static string p_my_register_desc3 = "对不起!试用期已过,您已不能使用本软件,除非进行注册!";

        /// <summary>
        /// Registry prefix for the settings that Main and the registration helpers read and write.
        /// The Get/SetRegKeyValue helpers split it on backslashes and take column 1 as the hive
        /// name, adding a leading backslash if it is missing.
        /// </summary>
        public static string p_my_regKey_folder1 =
            "\\HKEY_LOCAL_MACHINE\\SOFTWARE\\" + p_my_company_name + "\\" + p_my_product_name;//慎用!
        /// <summary>
        /// CheckPassword keeps its encrypted usage count under this key, in a value named by
        /// p_my_used_count_key_name.
        /// </summary>
        public static string p_my_regKey_folder2 = "\\HKEY_LOCAL_MACHINE\\SOFTWARE\\MICROSOFT\\WINDOWS\\HELP";//慎用!

        public static string p_my_used_count_key_name = "pelrano.hlp";
        public static int p_my_used_count_max = 80;
        /// <summary>
        /// Starts at the maximum, but CheckPassword resets it to 0 before reading the stored count.
        /// A stored value whose number is not positive sets it back to the maximum.
        /// </summary>
        public static int p_my_used_count_cur = p_my_used_count_max;

        public static string p_register_code_key_name = "RegisterCode";
        public static string p_register_phone_no_key_name = "UserPhoneNo";
        public static string p_def_work_path_key_name = "DefaultWorkPath";
        public static string p_recently_used_symbols_key_name = "RecentlyUsedSymbols";
        public static string p_recently_opened_file_names = "RecentlyOpenedFileNames";
        /// <summary>
        /// When true, the register code and phone number pass through MyEncrypt and MyDecrypt on
        /// their way to and from the registry.
        /// </summary>
        public static bool p_is_need_encrypt = true;
        /// <summary>
        /// MyEncrypt returns "" for text shorter than this, and MyDecrypt returns "" when the
        /// decoded text is shorter. A six-character value therefore cannot be stored encrypted.
        /// </summary>
        public static int p_min_length_for_envrypt_string = 7;

        public static int p_def_property_win_width = 300;
        public static int p_def_property_win_height = 500;

        public static bool p_has_been_edited = false;//to avoid set dirty when selected!
        //====发送Midi=======================
        public class MidiMaker
        {
            /// <summary>
            /// Each field holds the fixed hex text of one MIDI record kind, and the rest of the
            /// field name spells out the bytes that follow it. The methods build whole tracks as
            /// hex strings, two characters per byte, from these pieces.
            /// </summary>
            public string Midiheader_4D54686400000006ffffnnnndddd = "4D54686400000006";//固定长度(固定值)；Format=0 or 1 or 2；Tracks count；Delta_Time_per_beat
            public string TrackHeader_4D54726Bxxxxxxxx = "4D54726B";//固定长度(固定值)；Length of Track Body
            public string Sound_Volume = "40";
            //=============================
            public string TrackNo_FF0002nn = "FF0002";//TrackNo
            public string Remark_FF01nntts = "FF01";//Remark
            public string RevInfo_FF02nntts = "FF02";
            public string TrackName_FF03nntts = "FF03";//TrackName
            public string InstrumentName_FF04nntts = "FF04";
            public string SongWord_FF05nntts = "FF05";
            public string Tag_FF06nntts = "FF06";
            public string FloatSymbol_FF07nntts = "FF07";
            public string TrackEndFlag_FF2F = "FF2F";

            public string microSecsPerBeat4_FF5103nnnnnn = "FF5103";//microSecsPerBeat
            public string BeatInfo_FF5804nnddccbb = "FF5804";//BeatInfo
            public string ToneSymbol_FF5902sfmi = "FF5902";

            public string MidiInfo_FF7Fnntts = "FF7F";//MIDI Relative Info
            public string SycAllTimer_FFF8 = "FFF8";
            public string StartCurQueue_FFFA = "FFFA";
            public string ContinueCurQueue_FFFB = "FFFB";
            public string StopCurQueue_FFFC = "FFFC";
            //=============================
            public string SoundClose_8xnnvv = "8";//SoundClose
            public string SoundOpen_9xnnvv = "9";//SoundOpen
            public string SoundTouch_Axnnvv = "A";//SoundTouch 音的颤动(类似小提琴)
            public string ChangeTone_Bxccvv = "B";
            public string ChangeProgram_Cxpp = "C";//ProgramChange, x=Track
            public string TunnelTouch_Dxcc = "D";
            public string Mixed_Exbbtt = "E";//Mixed
            //=============================
            public string GetMidiBodyMidi(int TrackNo, string[] SoundValueAndSpeeds)
            {
                // Builds one complete track chunk as hex text from a list of entries. An entry
                // starting with '@' holds colon fields (instrument in field 0, tempo in field 2)
                // and adds a program change and a tempo event. An entry starting with '#' is
                // skipped. Any other entry is note text from GetSoundValueAndSpeed and becomes a
                // note-on, plus note-offs when its time is not zero. The method then puts the
                // tempo and the starting instrument in front, appends end-of-track, and wraps
                // everything in a track header with its byte length.
                string Midimessage;
                int i;
                string sSoundValueAndSpeed, sLen, sPendingNoteOffs, sChannel;
                int SoundValueAndSpeeds_length = SoundValueAndSpeeds.Length;
                Midimessage = "";
                // Note-offs for zero-length notes collect here until the next note that has a
                // length closes them.
                sPendingNoteOffs = "";

                // sChannel is one hex digit, the channel nibble of every status byte, so TrackNo
                // must be 0 to 15.
                sChannel = MusicTalent.GetHex1FromDec(TrackNo);

                for (i = 0; i < SoundValueAndSpeeds_length; i++)
                {
                    sSoundValueAndSpeed = SoundValueAndSpeeds[i];
                    if (sSoundValueAndSpeed != "")
                    {
                        if (sSoundValueAndSpeed.Substring(0, 1) == "@")
                        {
                            // 写轨道乐器信息
                            //==============================================
                            sSoundValueAndSpeed =
                                MusicTalent.GetColumn(sSoundValueAndSpeed, 1, "@");
                            // After the '@' is stripped, field 0 is the instrument number.
                            // GetHex2FromDec keeps only its low byte, so 25 becomes "19". The
                            // program change is written as C, the channel, the program, then delta
                            // 00.
                            sLen = MusicTalent.GetHex2FromDec(System.Convert.ToInt16(
                                MusicTalent.GetColumn(sSoundValueAndSpeed, 0, ":")));

                            Midimessage = Midimessage + ChangeProgram_Cxpp +
                                sChannel + sLen + "00";//设置乐器类型

                            // The instrument is taken only while the field is still -1, so the
                            // first '@' entry wins. Because the field is static, a value left over
                            // from an earlier call also wins.
                            if (MusicTalent.p_cur_instrument == -1)
                            {
                                MusicTalent.p_cur_instrument =
                                    System.Convert.ToInt16(MusicTalent.GetColumn(sSoundValueAndSpeed, 0, ":"));
                            }

                            // Field 2 is beats per minute, and 0 makes the division below throw.
                            // For 120: 60000000 / 120 = 500000 = 0x7A120, and Substring(10, 6) of
                            // the 16-digit text gives "07A120", the three data bytes of the tempo
                            // event.
                            int mBeatsPerMinute =
                                System.Convert.ToInt16(MusicTalent.GetColumn(sSoundValueAndSpeed, 2, ":"));
                            sLen = MusicTalent.GetHexFromDec(60000000 / mBeatsPerMinute);
                            sLen = sLen.Substring(10, 6);//经验公式

                            Midimessage = Midimessage + microSecsPerBeat4_FF5103nnnnnn + sLen + "00";// no 10H

                            // The p_cur_ values are overwritten by every '@' entry, while the
                            // p_first_ values keep the first one.
                            MusicTalent.p_cur_microSecsPerBeat4 = sLen;
                            MusicTalent.p_cur_beats_per_minute = mBeatsPerMinute;
                            if (MusicTalent.p_first_microSecsPerBeat4 == "")
                            {
                                MusicTalent.p_first_microSecsPerBeat4 = sLen;
                            }
                            if (MusicTalent.p_first_beats_per_minute == 0)
                            {
                                MusicTalent.p_first_beats_per_minute = mBeatsPerMinute;
                            }
                        }
                        else if (sSoundValueAndSpeed.Substring(0, 1) != "#")
                        {
                            // Note text is note (2 digits) + velocity (2 digits) + delta-time VLQ,
                            // so this emits 9, the channel, the note, the velocity and the time
                            // until the next event. A note 3C with velocity 40 and time 60 on
                            // channel 0 gives "903C4060".
                            Midimessage = Midimessage + SoundOpen_9xnnvv + sChannel + sSoundValueAndSpeed;
                            // Characters 4-5 are the first byte of the delta time, and "00" means
                            // a zero-length note. An entry shorter than six characters that
                            // reaches this test makes Substring throw.
                            if (sSoundValueAndSpeed.Substring(4, 2) != "00")
                            {
                                // A note with a length closes itself with velocity 00 and delta
                                // 00, then closes every note queued in sPendingNoteOffs at the same
                                // moment. All notes of a chord therefore end together.
                                Midimessage = Midimessage + SoundClose_8xnnvv + sChannel + sSoundValueAndSpeed.Substring(0, 2) + "0000";
                                Midimessage = Midimessage + sPendingNoteOffs;
                                sPendingNoteOffs = "";
                            }
                            else
                            {
                                // Zero-length chord members keep sounding; their note-offs wait
                                // here.
                                sPendingNoteOffs = sPendingNoteOffs + SoundClose_8xnnvv + sChannel + sSoundValueAndSpeed.Substring(0, 2) + "0000";
                            }
                        }
                    }
                }
                //检查以下内容

                if (MusicTalent.p_cur_beats_per_minute == 0)
                {
                    // These defaults fill in whatever no '@' entry set, so a track without one
                    // still gets a tempo and a program.
                    MusicTalent.p_cur_beats_per_minute = MusicTalent.p_def_beats_per_minute;
                }
                if (MusicTalent.p_first_microSecsPerBeat4 == "")
                {
                    MusicTalent.p_first_microSecsPerBeat4 = MusicTalent.p_def_microSecsPerBeat4;
                }
                if (MusicTalent.p_cur_instrument == -1)
                {
                    MusicTalent.p_cur_instrument = MusicTalent.p_def_instrument;
                }
                // Built after the loop and put in front, so the track starts with whatever
                // instrument p_cur_instrument holds now. A program change from an '@' entry in the
                // body comes after it.
                sSoundValueAndSpeed = ChangeProgram_Cxpp + sChannel +
                        MusicTalent.GetHex2FromDec(MusicTalent.p_cur_instrument) + "00";//设置乐器类型
                Midimessage = sSoundValueAndSpeed + Midimessage;

                // The tempo put in front next comes from p_cur_beats_per_minute. By now that holds
                // the last '@' tempo, or the default 100.
                int mmBeatsPerMinute = MusicTalent.p_cur_beats_per_minute;

                sLen = MusicTalent.GetHexFromDec(60000000 / mmBeatsPerMinute);
                sLen = sLen.Substring(10, 6);//经验公式
                MusicTalent.p_cur_microSecsPerBeat4 = sLen;
                sSoundValueAndSpeed = microSecsPerBeat4_FF5103nnnnnn +
                    MusicTalent.p_cur_microSecsPerBeat4 + "00";//no 10H
                // Because this is prepended last, the track starts with the tempo event, then the
                // program change, then the body.
                Midimessage = sSoundValueAndSpeed + Midimessage;

                // End-of-track meta event with zero length; no delta follows it because it closes
                // the chunk.
                Midimessage = Midimessage + TrackEndFlag_FF2F + "00";

                // Length in bytes of everything after the length field. The body is hex at two
                // characters per byte, and the +1 counts the "00" delta written right after the
                // length. A 20-character body gives 11, and Substring(8, 8) keeps four bytes:
                // "0000000B".
                sSoundValueAndSpeed = MusicTalent.GetHexFromDec(Midimessage.Length / 2 + 1);
                sSoundValueAndSpeed = sSoundValueAndSpeed.Substring(8, 8);
                Midimessage = TrackHeader_4D54726Bxxxxxxxx + sSoundValueAndSpeed + "00" + Midimessage;

                return Midimessage;
            }
            /// <summary>
            /// Builds the file header followed by a first track that holds only meta events: name,
            /// revision, remark, time signature, key signature and tempo. countOftracks + 1 counts
            /// that extra track. cur_microSecsPerBeat must be six hex digits, as GetMidiBodyMidi
            /// produces.
            /// </summary>
            public string GetMidiHeaderMidi(string cur_microSecsPerBeat, int delta_time_per_beat,
                int countOftracks, int lenOfotherTracks, bool isSyncForEveryTrack)
            {
                string midi_message1 = Midiheader_4D54686400000006ffffnnnndddd;

                //格式:0=单轨道,只有一轨道,格式为SMF0
                //1=多轨道,可有一无多个轨道，格式为SMF1。(轨道这种格式为同步轨道结构.第一个轨道为:全部同步信息,其它轨道为各个轨个信息)
                //2=多音序,可有一个到多个非同步的轨道(每个轨道是完全独立的一首曲目),格式为SMF2

                string sLen;

                if (isSyncForEveryTrack)
                {
                    midi_message1 = midi_message1 + "0001";//SMF1
                }
                else
                {
                    midi_message1 = midi_message1 + "0001";//SMF1
                }
                // Substring(12, 4) keeps the low two bytes: 3 tracks give 3 + 1 = 4 and "0004".
                sLen = MusicTalent.GetHexFromDec(countOftracks + 1);
                sLen = sLen.Substring(12, 4);//最高2位用0填充
                midi_message1 = midi_message1 + sLen;

                string S0, S3;
                // Every event here is a prefix, a length byte, fixed data bytes and then a 00
                // delta.
                S0 = TrackName_FF03nntts + "0341424300";//TrackName
                S0 = S0 + RevInfo_FF02nntts + "0341424300";
                S0 = S0 + Remark_FF01nntts + "0341424300";//Remark
                S0 = S0 + BeatInfo_FF5804nnddccbb + "0402180800";//BeatInfo
                S0 = S0 + ToneSymbol_FF5902sfmi + "000000";//sf=0,mi=0
                // This is the only event whose content depends on the caller's input.
                S0 = S0 + microSecsPerBeat4_FF5103nnnnnn + cur_microSecsPerBeat + "00";// no 10H
                S0 = S0 + TrackEndFlag_FF2F + "00";

                // The length covers S0 plus the "00" delta placed right after the length field,
                // hence the +1. That "00" is the delta before the first event of S0.
                S3 = TrackHeader_4D54726Bxxxxxxxx + MusicTalent.GetHexFromDec(S0.Length / 2 + 1).Substring(8, 8) + "00";

                // The division field is "00" plus one byte, so delta_time_per_beat above 255 loses
                // its high bits. 96 gives "0060".
                midi_message1 = midi_message1 + "00" + MusicTalent.GetHex2FromDec(delta_time_per_beat) +
                S3 + S0;

                return midi_message1;
            }
        }
        //=================================
        public class Audio
        {
            /// <summary>
            /// Only stores the file name and alias; nothing is opened until Open is called.
            /// </summary>
            public Audio(string musicFileName1, string musicAliasName1)
            {
                musicFileName = musicFileName1;
                musicAliasName = musicAliasName1;
            }
            private string musicFileName;
            private string musicAliasName;//别名
            /// <summary>
            /// Thin imports of the Windows multimedia API. mciSendString takes text commands that
            /// address a device by its alias.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("winmm.dll", EntryPoint = "mciSendString")]
            public static extern int mciSendString(string lpstrCommand, string lpstrReturnString,
            int uReturnLength, int hwndCallback);//和DLL建立链接
            [System.Runtime.InteropServices.DllImport("Winmm.dll", EntryPoint = "waveOutSetVolume")]
            public static extern int waveOutSetVolume(int hwo, uint pdwVolume);//设声音
            [System.Runtime.InteropServices.DllImport("Winmm.dll", EntryPoint = "waveOutGetVolume")]
            public static extern uint waveOutGetVolume(int hwo, out uint pdwVolume);//取声音
            [System.Runtime.InteropServices.DllImport("Winmm.dll", EntryPoint = "midiOutSetVolume")]
            public static extern int midiOutSetVolume(int hwo, uint pdwVolume);//设midi声音
            [System.Runtime.InteropServices.DllImport("Winmm.dll", EntryPoint = "midiOutGetVolume")]
            public static extern uint midiOutGetVolume(int hwo, out uint pdwVolume);//取midi声音
            /// <summary>
            /// GetShortPathName writes the short form of an existing path into the buffer. For a
            /// missing file it writes nothing, so Open then sends an empty name.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetShortPathName", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
            public static extern int GetShortPathName(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] 
            string path,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] 
            System.Text.StringBuilder shortPath,
            int shortPathLength);
            //取得短文件名
            /// <summary>
            /// 打开音乐文件
            /// </summary>
            public void Open()
            {
                // The short form has no spaces, so it can sit unquoted in the MCI command text.
                // The buffer holds 255 characters.
                System.Text.StringBuilder shortPath = new System.Text.StringBuilder(255);
                GetShortPathName(musicFileName, shortPath, shortPath.Capacity);
                string s = shortPath.ToString();
                // Play, Stop, Pause and Close all address the device by this alias, so Open has to
                // run first. Opening the same alias twice without Close in between is refused by
                // MCI.
                mciSendString("open " + s + " alias " + musicAliasName, "", 0, 0);
            }
            /// <summary>
            /// 播放音乐文件
            /// </summary>
            public void Play()
            {
                // Without a "wait" flag, MCI play returns at once while the music keeps playing.
                mciSendString("play " + musicAliasName, "", 0, 0);
            }
            /// <summary>
            /// 停止播放
            /// </summary>
            public void Stop()
            {
                mciSendString("stop " + musicAliasName, "", 0, 0);
            }
            public void Pause()
            {
                mciSendString("pause " + musicAliasName, "", 0, 0);
            }
            public void Close()
            {
                // Close frees the alias, so a later Open can use it again.
                mciSendString("close " + musicAliasName, "", 0, 0);
            }
        }
        //=================================
        public class MyWave
        {
            /// <summary>
            /// Managed mirror of the format block passed by reference to waveInOpen and
            /// waveOutOpen.
            /// </summary>
            public struct WAVEFORMAT
            {
                public int wFormatTag;
                public int nChannels;
                public int nSamplesPerSec;
                public int nAvgBytesPerSec;
                public int nBlockAlign;
            }
            /// <summary>
            /// Buffer header passed by reference to the prepare, add-buffer and write calls.
            /// </summary>
            public struct WAVEHDR
            {
                public string lpData;
                public int dwBufferLength;
                public int dwBytesRecorded;
                public int dwUser;
                public int dwFlags;
                public int dwLoops;
                public int lpNext;
                public int Reserved;
            }

            /// <summary>
            /// Message and flag values for the wave API. WAVE_MAPPER (-1) as the device ID lets the
            /// system choose the device.
            /// </summary>
            public const int MM_WIM_OPEN = 0x3BE;
            public const int MM_WIM_DATA = 0x3C0;
            public const int MM_WOM_CLOSE = 0x3BC;
            public const int WAVE_FORMAT_PCM = 0x1;
            public const int WAVE_MAPPER = -1;
            [System.Runtime.InteropServices.DllImport("winmm.dll", EntryPoint = "waveInGetNumDevs")]
            public static extern int waveInGetNumDevs();
            [System.Runtime.InteropServices.DllImport("winmm.dll", EntryPoint = "waveInOpen")]
            public static extern int waveInOpen(ref int lphWaveIn, int uDeviceID, ref WAVEFORMAT lpFormat, int dwCallback, int dwInstance, int dwFlags);
            [System.Runtime.InteropServices.DllImport("winmm.dll", EntryPoint = "waveInPrepareHeader")]
            public static extern int waveInPrepareHeader(int hWaveIn, ref WAVEHDR lpWaveInHdr, int uSize);
            [System.Runtime.InteropServices.DllImport("winmm.dll", EntryPoint = "waveInAddBuffer")]
            public static extern int waveInAddBuffer(int hWaveIn, ref WAVEHDR lpWaveInHdr, int uSize);
            [System.Runtime.InteropServices.DllImport("winmm.dll", EntryPoint = "waveInStart")]
            public static extern int waveInStart(int hWaveIn);
            [System.Runtime.InteropServices.DllImport("winmm.dll", EntryPoint = "waveInUnprepareHeader")]
            public static extern int waveInUnprepareHeader(int hWaveIn, ref WAVEHDR lpWaveInHdr, int uSize);
            [System.Runtime.InteropServices.DllImport("winmm.dll", EntryPoint = "waveInReset")]
            public static extern int waveInReset(int hWaveIn);
            [System.Runtime.InteropServices.DllImport("winmm.dll", EntryPoint = "waveInClose")]
            public static extern int waveInClose(int hWaveIn);
            [System.Runtime.InteropServices.DllImport("winmm.dll", EntryPoint = "waveOutOpen")]
            public static extern int waveOutOpen(ref int lphWaveOut, int uDeviceID, ref WAVEFORMAT lpFormat, int dwCallback, int dwInstance, int dwFlags);
            [System.Runtime.InteropServices.DllImport("winmm.dll", EntryPoint = "waveOutPrepareHeader")]
            public static extern int waveOutPrepareHeader(int hWaveOut, ref WAVEHDR lpWaveOutHdr, int uSize);
            [System.Runtime.InteropServices.DllImport("winmm.dll", EntryPoint = "waveOutWrite")]
            public static extern int waveOutWrite(int hWaveOut, ref WAVEHDR lpWaveOutHdr, int uSize);
            //连接DLL文件
        }
        /// <summary>
        /// Lets BinaryFormatter resolve only ChordOrDrum_SAVE_New; any other type name in the
        /// stream throws SerializationException. The first pass of LoadChordOrDrumLib treats any
        /// exception as the end of the data, so in a file that holds another type, only the records
        /// before it are counted.
        /// </summary>
        internal class ChordOrDrumBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type allowedType = typeof(ChordOrDrum_SAVE_New);
                if (typeName == allowedType.FullName)
                {
                    return allowedType;
                }
                throw new System.Runtime.Serialization.SerializationException("不允许的类型:" + typeName);
            }
        }
        public static ListBox[] p_ListBoxS = new ListBox[MusicTalent.p_max_tracks_count];//音乐轨道库

        public static int[,] p_SectionWidth = new int[MusicTalent.p_max_tracks_count, MusicTalent.p_max_sections_count_per_track];
        public static int[,] p_SectionBeatCount = new int[MusicTalent.p_max_tracks_count, MusicTalent.p_max_sections_count_per_track];
        public static int[,] p_max_SectionWidth = new int[MusicTalent.p_max_tracks_count, MusicTalent.p_max_sections_count_per_track];
        public static string[,] p_sound_width_ext_info = new string[MusicTalent.p_max_tracks_count, 2];//增加装饰音的宽度
        public static string[] p_arr_sorted_sound_names;
        public static string[] p_arr_sorted_all_names;
        
        public static string[,] p_beats_info1 = new string[MusicTalent.p_max_tracks_count, MusicTalent.p_max_sections_count_per_track * 4];
        public static double[,] p_beats_info2 = new double[MusicTalent.p_max_tracks_count, MusicTalent.p_max_sections_count_per_track * 4];//进行虚位以待实位!
        public static int[] p_track_pos_y = new int[MusicTalent.p_max_tracks_count];//轨道的y轴位置
        public static int[] p_track_max_pos_x = new int[MusicTalent.p_max_tracks_count];//轨道最大长度
        public static string[] p_track_remark_text = new string[MusicTalent.p_max_tracks_count];
        public static int p_track_remark_left = 4;//输入轨道文本离起始点的距离
        public static string p_tracks_which_are_empty;
        public static string p_cur_chord_file_type_name = "CRD";
        public static string p_cur_drum_file_type_name = "DRM";
        public static string p_manage_chord_file_name;
        public static string p_manage_drum_file_name;

        public static int p_chord_drum_desc_max_len = 20;
        public static ChordOrDrum_SAVE_New[] p_cur_chord_ctls;
        public static ChordOrDrum_SAVE_New[] p_cur_drum_ctls;
        
        public static string p_def_chord_file_name;
        public static string p_def_drum_file_name;
        
        public static string p_cur_chord_file_name;//不要改,为保留标志,帮助信息选用
        public static string p_cur_drum_file_name;//不要改,为保留标志,帮助信息选用

        public static string p_cur_chord_codes;// p_cur_chord_file_name 对应的所有代码
        public static string p_cur_chord_descs;// p_cur_chord_file_name 对应的所有描述
        public static string p_cur_drum_codes;// p_cur_drum_file_name 对应的所有代码
        public static string p_cur_drum_descs;// p_cur_drum_file_name 对应的所有描述

        public static string p_m_symbols =
            "B0,B1,B2,B3,B4,B5,B6,B7,BX," +
            "A0,A1,A2,A3,A4,A5,A6,A7,AX," +
            "00,01,02,03,04,05,06,07,0X," +
            "10,11,12,13,14,15,16,17,1X," +
            "20,21,22,23,24,25,26,27,2X,";
        public static int p_ponits_per_symbols = 3;

        public static bool p_is_in_capture_screen_mode = false;

        public static int p_recently_used_symbols_max_len = 160;

        public static string p_def_special_sysmbols =
            "\x05\\a\\b\x0e\x12#$%&⊙∮∯∽∿≌▲△◯◐◑↑↗→↱↘↓↴↙←↖↸↔↕↷↻↶↺╾╱╲╳※☀♩♪♫♬♭♮♯✱サ㊀㊆㊂㊤㊦㊥㊈㊁㊄㊇㊅㊃";

        public static string p_recently_used_symbols_string = "";
        public static int p_beats_count = 0;
        //=======================
        public static double p_test_dlt1 = 15;
        public static double p_test_dlt2 = 80;

        public static string p_chord_drum_path;
        public static string p_template_path;
        public static string p_app_root_path;

        public static double p_print_enlarge_rate = 100;
        public static double p_print_margin_left = 0.5;
        public static double p_print_margin_top = 0.5;
        public static double p_print_margin_right = 0.5;
        public static double p_print_margin_bottom = 0.5;
        public static bool p_print_is_landscape = false;
        public const int p_print_resolution = 100;

        public static int p_page_no_of_first_page = 1;   //注意:这里的第一页是模拟中的第一页,不是打印出来的第一页
        public static int p_manual_page_count = 0;//如果大于0,就说明是手工设置的页数
        public static string p_page_no_format = "";
        public static string p_page_no_lr_arrangement = "4";
        public static int p_page_no_dlt_y_from_bottom_margin = 0;

        public static double p_print_papersize_width = MusicTalent.p_def_page_width;
        public static double p_print_papersize_height = MusicTalent.p_def_page_height;
        public static string p_print_papersize_papername = "A4";
        public static string p_print_papersize_kind = "A4";

        public static bool p_print_mode_is_ttf = true;
        public static bool p_is_print_to_eps_pdf = false;
        public static int p_page_count = 1;
        public static int p_page_interval_h = 0;
        public static int p_page_interval_w = 0;
        public const int p_can_not_print_area_right = /*右边能打印的最大面积应比分页距离右边的距离小*/  30;
        public const int p_can_not_print_area_bottom = /*下边能打印的最大面积应比分页距离下边的距离小*/ 45;

        public static string p_page_break_panel_names = "";//页码和页码底线
        public static string p_page_margin_panel_names = "";
        public static string p_page_no_control_names = "";
        public static string p_label99_tag = "";
        public static bool p_is_print_order_down_first = false;


        //======   页面的设计参数   ================
        public const double p_def_page_width = 826;
        public const double p_def_page_height = 1169;

        public static System.Drawing.Point p_point_mousedown = new Point(0, 0);
        public static System.Drawing.Point p_point_mousemove = new Point(0, 0);

        //最近打开的文件名===============================
        public static string p_opened_file_names = "";
        public static int p_opened_files_max_count = 16;
        public static string p_help_chm_name = "";
        public static string p_last_op_cmd = "";
        public static string p_last_graphic_name = "";
        public static int p_nCur_track_no = 0;
        public static string p_sCur_track_no = "";
        public static string p_my_short_cut_keys = "";
        public static string p_init_file_name_to_open = "";
        public static frmDesignChordAndDrum p_frmDesignChordAndDrum;
        public static string p_last_instrument_info1 = "";
        public static string p_last_instrument_info2 = "";
        public static string p_def_ps_printer_name = "Linotronic 930 v52.3";
        public static string p_type_of_control_cur_putting;
        public static int p_track_count_per_page;

        //====加密/解密=========
        public static string p_my_serial_no;
        public static System.Security.Cryptography.RSAParameters p_rsa_info;
        public static byte[] p_my_encrypted_password;

        public static System.Drawing.Font p_def_sound_font;
        public static System.Drawing.Font p_def_remark_font;
        public static System.Drawing.Color p_def_remark_color;
        public static System.Drawing.Font p_cur_special_symbols_font;

        //====颜色=========
        public static bool p_is_using_mono_color;
        public static System.Drawing.Color p_def_mono_color;
        public static System.Drawing.Color p_def1_cForeColor_Symbol;
        public static System.Drawing.Color p_def1_cForeColor_Word;
        public static System.Drawing.Color p_def1_cForeColor_UnderScore;
        public static System.Drawing.Color p_def1_cForeColor_LeftDecorate;
        public static System.Drawing.Color p_def1_cForeColor_RightDecorate;
        public static System.Drawing.Color p_def2_cForeColor_Word;
        public static System.Drawing.Color p_def3_cLineColor;
        public static System.Drawing.Color p_def4_cForeColor_Word;
        public static System.Drawing.Color p_def5_cLabelForeColor;

        /// <summary>
        /// Startup, in this order: work path from the registry, paths under the program folder,
        /// separator conversion on non-Windows platforms, folder creation (a refusal ends the
        /// program), file association, colors, recently used symbols, shortcut text, chord and drum
        /// libraries, undo ring, instrument list, then the registration check. Only when that check
        /// passes does Main record the file argument and start frmMain.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            int nCount;
            string sValue = "";
            string sKey, sName, sDefault, sQuote;
            RSACryptoServiceProvider rsa;
            int n;
            bool is_ok;
            frmAbout frm;
            char cQuote = '"';
            sQuote = cQuote.ToString();
            sKey = MusicTalent.p_my_regKey_folder1;
            sName = MusicTalent.p_def_work_path_key_name;
            // An empty result means no stored path, because GetRegKeyValue turns any read error
            // into "". In that case the default is used and shown to the user.
            sValue = MusicTalent.GetRegKeyValue(sKey + "\\" + sName, false);
            if (sValue == "")
            {
                MusicTalent.p_cur_work_path = MusicTalent.p_def_work_path;
                MessageBox.Show("注意,当前默认工作目录是:" + MusicTalent.p_cur_work_path + ",您可以在工具下选项画面进行修改!");
            }
            else
            {
                MusicTalent.p_cur_work_path = sValue;
            }
            // Splits the executable path on backslashes and keeps everything before the file name
            // as the root. For C:\Apps\Prog.exe, CountOfString gives 3, column 2 is "Prog.exe",
            // and column 0 split on that name is "C:\Apps\", ending in a separator.
            sValue = Application.ExecutablePath;
            nCount = MusicTalent.CountOfString(sValue, "\\");
            sName = MusicTalent.GetColumn(sValue, nCount - 1, "\\");
            sKey = MusicTalent.GetColumn(sValue, 0, sName);
            MusicTalent.p_app_root_path = sKey;
            MusicTalent.p_midi_path = MusicTalent.p_app_root_path;
            MusicTalent.p_chord_drum_path = MusicTalent.p_app_root_path + "CHORD_DRUM\\";
            MusicTalent.p_template_path = MusicTalent.p_app_root_path + "TEMPLATE\\";
            MusicTalent.p_def_chord_file_name = MusicTalent.p_chord_drum_path + "DEF_CHORD_001." + MusicTalent.p_cur_chord_file_type_name;
            MusicTalent.p_def_drum_file_name = MusicTalent.p_chord_drum_path + "DEF_DRUM_001." + MusicTalent.p_cur_drum_file_type_name;
            MusicTalent.p_cur_chord_file_name = MusicTalent.p_def_chord_file_name;
            MusicTalent.p_cur_drum_file_name = MusicTalent.p_def_drum_file_name;
            MusicTalent.p_help_chm_name = MusicTalent.p_app_root_path + "DORVIDOR_HELP.CHM";
            //非Windows(Mono)下目录分隔符是'/',程序带的目录和文件才能找到
            if (System.IO.Path.DirectorySeparatorChar != '\\')
            {
                MusicTalent.p_temp_path = MusicTalent.p_temp_path.Replace('\\', '/');
                // The shared player is rebuilt because adi0 captured the backslash name during
                // type initialization. The assignment inside the call updates p_temp_midi_fname as
                // well.
                MusicTalent.adi0 = new MusicTalent.Audio(MusicTalent.p_temp_midi_fname = MusicTalent.p_temp_midi_fname.Replace('\\', '/'), "song1");
                MusicTalent.p_cur_work_path = MusicTalent.p_cur_work_path.Replace('\\', '/');
                MusicTalent.p_chord_drum_path = MusicTalent.p_chord_drum_path.Replace('\\', '/');
                MusicTalent.p_template_path = MusicTalent.p_template_path.Replace('\\', '/');
                // The chained assignments update the default and current library names together.
                MusicTalent.p_cur_chord_file_name = MusicTalent.p_def_chord_file_name = MusicTalent.p_def_chord_file_name.Replace('\\', '/');
                MusicTalent.p_cur_drum_file_name = MusicTalent.p_def_drum_file_name = MusicTalent.p_def_drum_file_name.Replace('\\', '/');
            }
            // Each required folder is created without asking. If creation fails and the user
            // declines to continue, Main returns and the program ends before any window opens.
            if (!MusicTalent.toEnsureDirExists(MusicTalent.p_temp_path, true))
            {
                return;
            }
            if (!MusicTalent.toEnsureDirExists(MusicTalent.p_cur_work_path, true))
            {
                return;
            }
            if (!MusicTalent.toEnsureDirExists(MusicTalent.p_chord_drum_path, true))
            {
                return;
            }
            if (!MusicTalent.toEnsureDirExists(MusicTalent.p_template_path, true))
            {
                return;
            }
            //文件关联
            sKey = "HKEY_CLASSES_ROOT\\.zqx";
            // The registry helpers turn "(DEFAULT)" into the empty value name, which is the key's
            // default value. The association is written only when the read gives "", so an
            // existing one is left alone.
            sName = "(DEFAULT)";
            sDefault = "zqx_auto_file";
            sValue = MusicTalent.GetRegKeyValue(sKey + "\\" + sName, false);
            if (sValue == "")
            {
                MusicTalent.SetRegKeyValue(sKey + "\\" + sName, sDefault, false);
            }
            sKey = "HKEY_CLASSES_ROOT\\zqx_auto_file\\shell\\open\\command";
            sName = "(DEFAULT)";
            // The command quotes both the program path and %1, so a path with spaces reaches Main
            // as one argument, args[0].
            sDefault = sQuote + MusicTalent.p_app_root_path + "MusicTalent.exe" + sQuote + " " + sQuote + "%1" + sQuote;
            sValue = MusicTalent.GetRegKeyValue(sKey + "\\" + sName, false);
            if (sValue == "")
            {
                MusicTalent.SetRegKeyValue(sKey + "\\" + sName, sDefault, false);
            }
            // False selects the color scheme and also sets p_def_mono_color to black, so a later
            // switch to mono copies black.
            MusicTalent.SetDefaultColors(false);
            sKey = MusicTalent.p_my_regKey_folder1;
            sName = MusicTalent.p_recently_used_symbols_key_name;
            // On the first run the default symbol set is stored, so later reads find it.
            sValue = MusicTalent.GetRegKeyValue(sKey + "\\" + sName, false);
            if (sValue == "")
            {
                sValue = MusicTalent.p_def_special_sysmbols;
                sKey = MusicTalent.p_my_regKey_folder1;
                sName = MusicTalent.p_recently_used_symbols_key_name;
                MusicTalent.SetRegKeyValue(sKey + "\\" + sName, sValue, false);
            }
            MusicTalent.p_recently_used_symbols_string = sValue;
            //快捷键说明
            sValue = "";
            sValue = sValue + "CTRL+N=新建乐谱文档" + p_sReturn;
            sValue = sValue + "CTRL+O=打开现有文档" + p_sReturn;
            sValue = sValue + "CTRL+S=保存现有文档" + p_sReturn;
            sValue = sValue + "CTRL+F4=关闭当前文档" + p_sReturn;
            sValue = sValue + "8或\\=设置成初始状态" + p_sReturn;
            sValue = sValue + "     (即:4分音符,无高低,无升降,无附点)" + p_sReturn;
            sValue = sValue + "F4=设置工具栏中的符号时,重复上一操作" + p_sReturn;
            sValue = sValue + "F5=开始播放" + p_sReturn;
            sValue = sValue + "CTRL+F5=停止播放" + p_sReturn;
            sValue = sValue + "F6=整曲重排" + p_sReturn;
            sValue = sValue + "F7=当前轨道重排" + p_sReturn;
            sValue = sValue + "F8=查看修改属性" + p_sReturn;
            sValue = sValue + "F9=所选择区域均匀分布" + p_sReturn;
            sValue = sValue + "CTL+SHIFT+P=开始抓屏" + p_sReturn;
            sValue = sValue + "   (须打开文件菜单下的抓屏工具)" + p_sReturn;
            sValue = sValue + "CTL+C=复制" + p_sReturn;
            sValue = sValue + "CTL+V=粘贴音符" + p_sReturn;
            sValue = sValue + "CTL+B=粘贴图像" + p_sReturn;
            sValue = sValue + "CTL+L=粘贴为左装饰音" + p_sReturn;
            sValue = sValue + "CTL+M=粘贴为竖排和弦" + p_sReturn;
            sValue = sValue + "CTL+R=粘贴为右装饰音" + p_sReturn;
            sValue = sValue + "CTL+I=导入OCR识别的音符串" + p_sReturn;
            sValue = sValue + "ALT+H=向后推" + p_sReturn;
            sValue = sValue + "ALT+L=插入节线" + p_sReturn;
            sValue = sValue + "(=插入左括号" + p_sReturn;
            sValue = sValue + ")=插入右括号" + p_sReturn;
            sValue = sValue + "@=头上加延长符号" + p_sReturn;
            sValue = sValue + "*=头上加花舌符号" + p_sReturn;
            sValue = sValue + "<=下面加渐强符号" + p_sReturn;
            sValue = sValue + ">=下面加渐弱符号" + p_sReturn;
            sValue = sValue + "_=上面加连音符号" + p_sReturn;
            sValue = sValue + "[音符键盘输入]" + p_sReturn;
            sValue = sValue + "    (也可用鼠标或音符面板输入)" + p_sReturn;
            sValue = sValue + "    12345670X=主音符" + p_sReturn;
            sValue = sValue + "    ~键(在1旁边)=续音符号" + p_sReturn;
            sValue = sValue + "[高低音]" + p_sReturn;
            sValue = sValue + "    向上方向键=向上调高8度" + p_sReturn;
            sValue = sValue + "    向下方向键=向下调底8度" + p_sReturn;
            sValue = sValue + "[时值线(分音线)]" + p_sReturn;
            sValue = sValue + "     -键=设置为8分音" + p_sReturn;
            sValue = sValue + "     =键=设置为16分音" + p_sReturn;
            sValue = sValue + "     [键=时值减慢一倍(少一下划线)" + p_sReturn;
            sValue = sValue + "     \\键=设置为四分音符(无下划线)" + p_sReturn;
            sValue = sValue + "     ]键=时值加快一倍(多一下划线)" + p_sReturn;
            sValue = sValue + "[附点]" + p_sReturn;
            sValue = sValue + "    .键=单附点,击键双次则取消" + p_sReturn;
            sValue = sValue + "    /键=双附点,击键双次则取消" + p_sReturn;
            sValue = sValue + "[和弦]" + p_sReturn;
            sValue = sValue + "    A键=A和弦" + p_sReturn;
            sValue = sValue + "    B键=B和弦" + p_sReturn;
            sValue = sValue + "    C键=C和弦" + p_sReturn;
            sValue = sValue + "    D键=D和弦" + p_sReturn;
            sValue = sValue + "    E键=E和弦" + p_sReturn;
            sValue = sValue + "    F键=F和弦" + p_sReturn;
            sValue = sValue + "    G键=G和弦" + p_sReturn;
            sValue = sValue + "[其它装饰符号]" + p_sReturn;
            sValue = sValue + "    选择区域后到工具栏中点相应符号" + p_sReturn;
            sValue = sValue + "     如连音,或音符上装饰." + p_sReturn;
            sValue = sValue + "    若有相同的操作重复多次,则按F4." + p_sReturn;
            MusicTalent.p_my_short_cut_keys = sValue;
            // A missing library file makes LoadChordOrDrumLib show a message and return null. The
            // matching codes and descs fields are then left as they were.
            MusicTalent.p_cur_chord_ctls = MusicTalent.LoadChordOrDrumLib(MusicTalent.p_cur_chord_file_name, true);
            MusicTalent.p_cur_drum_ctls = MusicTalent.LoadChordOrDrumLib(MusicTalent.p_cur_drum_file_name, false);
            // The undo ring has to be reset before the first edit records into it.
            MusicTalent.MyUndoInit();
            MusicTalent.p_all_instrument_names = MusicTalent.GetAllMusicInstruments();
            //注册信息
            MusicTalent.p_my_serial_no = MusicTalent.GetSerialNo();
            MusicTalent.p_my_register_code = MusicTalent.GetColumn(MusicTalent.GetRegisterCode(), 0, p_sReturn);
            MusicTalent.p_my_register_phone_no = MusicTalent.GetColumn(MusicTalent.GetRegisterPhoneNo(), 0, p_sReturn);
            // CheckPassword's RSA calls import this key, so it must be set first. A new key pair
            // is generated on every start.
            rsa = new RSACryptoServiceProvider();
            MusicTalent.p_rsa_info = rsa.ExportParameters(true);
            is_ok = true;
            // Passing true also adds one to the stored usage count on every start of an
            // unregistered copy, and of a registered one too.
            MusicTalent.CheckPassword(true);
            if (!MusicTalent.p_my_register_sta_is_ok)
            {
                // Once the count passes the maximum, Main shows the expiry text and the About box
                // and never reaches Application.Run. Otherwise it shows how many uses remain, for
                // example 80 - 5 = 75.
                if (MusicTalent.p_my_used_count_cur > MusicTalent.p_my_used_count_max)
                {
                    is_ok = false;
                    MessageBox.Show(MusicTalent.p_my_register_desc3);
                    frm = new frmAbout();
                    frm.ShowDialog();
                }
                else
                {
                    n = MusicTalent.p_my_used_count_max - MusicTalent.p_my_used_count_cur;
                    MessageBox.Show(MusicTalent.p_my_register_desc2 + n.ToString());
                }
            }
            if (is_ok)
            {
                // args[0] is the file passed by the association command; only the first argument
                // is used.
                if (args.Length > 0)
                {
                    MusicTalent.p_init_file_name_to_open = args[0];
                }
                // Builds "000,001,...,199," once at startup.
                for (n = 0; n < MusicTalent.p_max_tracks_count; n++)
                {
                    MusicTalent.p_all_tracks_nos = MusicTalent.p_all_tracks_nos + n.ToString().PadLeft(3, '0') + ",";
                }
                Application.Run(frmMain);
            }
        }
        /// <summary>
        /// True when s is one of the characters 1 to 7 or 0, any longer text, or the empty string,
        /// because IndexOf("") returns 0. "X" gives false and "12" gives true.
        /// </summary>
        public static bool is_12345670_sound(string s)
        {
            bool is_sound = false;
            if ("12345670".IndexOf(s) >= 0 || s.Length > 1)
            {
                is_sound = true;
            }
            return is_sound;
        }
        /// <summary>
        /// Writes to the main window's status bar. frmMain always exists by then, because the
        /// static initializer builds it.
        /// </summary>
        public static void MyBottomPrompt(string txt)
        {
            frmMain.toolStripStatusLabel1.Text = txt;
        }
        /// <summary>
        /// In mono mode every drawing color copies p_def_mono_color. Only the colored branch sets
        /// that field to black; Main calls this with false first, so a later mono switch gets
        /// black.
        /// </summary>
        public static void SetDefaultColors(bool is_mono)
        {
            MusicTalent.p_is_using_mono_color = is_mono;
            if (is_mono)
            {
                MusicTalent.p_def1_cForeColor_Symbol = MusicTalent.p_def_mono_color;
                MusicTalent.p_def1_cForeColor_Word = MusicTalent.p_def_mono_color;
                MusicTalent.p_def1_cForeColor_UnderScore = MusicTalent.p_def_mono_color;
                MusicTalent.p_def1_cForeColor_LeftDecorate = MusicTalent.p_def_mono_color;
                MusicTalent.p_def1_cForeColor_RightDecorate = MusicTalent.p_def_mono_color;
                MusicTalent.p_def2_cForeColor_Word = MusicTalent.p_def_mono_color;
                MusicTalent.p_def3_cLineColor = MusicTalent.p_def_mono_color;
                MusicTalent.p_def4_cForeColor_Word = MusicTalent.p_def_mono_color;
                MusicTalent.p_def5_cLabelForeColor = MusicTalent.p_def_mono_color;
                return;
            }
            MusicTalent.p_def_mono_color = Color.Black;
            MusicTalent.p_def1_cForeColor_Symbol = Color.Blue;
            MusicTalent.p_def1_cForeColor_Word = Color.BlueViolet;
            MusicTalent.p_def1_cForeColor_UnderScore = Color.Green;
            MusicTalent.p_def1_cForeColor_LeftDecorate = Color.Purple;
            MusicTalent.p_def1_cForeColor_RightDecorate = Color.Purple;
            MusicTalent.p_def2_cForeColor_Word = Color.YellowGreen;
            MusicTalent.p_def3_cLineColor = Color.Magenta;
            MusicTalent.p_def4_cForeColor_Word = Color.Orchid;
            MusicTalent.p_def5_cLabelForeColor = Color.Black;
        }
        /// <summary>
        /// Maps a print enlargement percent to an offset through fixed steps and linear pieces.
        /// Traced: 100 gives 15, 150 gives 15 - 50 / 10 = 10, 90 gives 18 - 5 / 5 = 17, 60 gives 27
        /// - 5 / 5 * 2 = 25. Anything below 10 keeps the starting 15.
        /// </summary>
        public static float GetDlt1ForPrintRate(float rate)
        {
            float dlt = 15f;
            if (rate >= 280f)
            {
                dlt = 5f;
            }
            else if (rate >= 240f)
            {
                dlt = 6f;
            }
            else if (rate >= 210f)
            {
                dlt = 7f;
            }
            else if (rate >= 180f)
            {
                dlt = 8f;
            }
            else if (rate >= 160f)
            {
                dlt = 9f;
            }
            else if (rate >= 100f)
            {
                dlt = 15f - (rate - 100f) / 10f;
            }
            else if (rate >= 85f)
            {
                dlt = 18f - (rate - 85f) / 5f;
            }
            else if (rate >= 65f)
            {
                dlt = 23f - (rate - 65f) / 5f;
            }
            else if (rate >= 55f)
            {
                dlt = 27f - (rate - 55f) / 5f * 2f;
            }
            else if (rate >= 35f)
            {
                dlt = 45f - (rate - 35f) / 5f * 5f;
            }
            else if (rate >= 30f)
            {
                dlt = 50f - (rate - 30f);
            }
            else if (rate >= 25f)
            {
                dlt = 60f - (rate - 25f) * 2f;
            }
            else if (rate >= 20f)
            {
                dlt = 80f - (rate - 20f) * 4f;
            }
            else if (rate >= 15f)
            {
                dlt = 110f - (rate - 15f) * 8f;
            }
            else if (rate >= 10f)
            {
                dlt = 150f - (rate - 10f) * 16f;
            }
            return dlt;
        }
        /// <summary>
        /// Same idea for a second offset: 120 gives 46 - 20 / 10 = 44, 95 gives 60, 22 gives 250.
        /// Below 20, the starting 15 is returned.
        /// </summary>
        public static float GetDlt2ForPrintRate(float rate)
        {
            float dlt = 15f;
            if (rate >= 100f)
            {
                dlt = 46f - (rate - 100f) / 10f;
            }
            else if (rate >= 90f)
            {
                dlt = 60f;
            }
            else if (rate >= 85f)
            {
                dlt = 70f;
            }
            else if (rate >= 80f)
            {
                dlt = 80f;
            }
            else if (rate >= 70f)
            {
                dlt = 95f;
            }
            else if (rate >= 65f)
            {
                dlt = 97f;
            }
            else if (rate >= 60f)
            {
                dlt = 100f;
            }
            else if (rate >= 50f)
            {
                dlt = 105f;
            }
            else if (rate >= 45f)
            {
                dlt = 120f;
            }
            else if (rate >= 40f)
            {
                dlt = 135f;
            }
            else if (rate >= 30f)
            {
                dlt = 170f;
            }
            else if (rate >= 25f)
            {
                dlt = 220f;
            }
            else if (rate >= 20f)
            {
                dlt = 250f;
            }
            return dlt;
        }
        /// <summary>
        /// Clears all ten note buttons, then sets button 10 + n to isChecked for n from 1 to 10;
        /// any other n leaves all ten cleared. It returns early if the current child form's panel
        /// is disabled. If there is no form, the check throws inside the try, the error is ignored,
        /// and the method goes on.
        /// </summary>
        public static void Set12345670dash_Checked(int n, bool isChecked, bool is_need_insert_sound)
        {
            bool is_checked_off = false;
            try
            {
                if (!MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn].panel1.Enabled)
                {
                    return;
                }
            }
            catch
            {
            }
            frmMain.toolStripButton11.Checked = is_checked_off;
            frmMain.toolStripButton12.Checked = is_checked_off;
            frmMain.toolStripButton13.Checked = is_checked_off;
            frmMain.toolStripButton14.Checked = is_checked_off;
            frmMain.toolStripButton15.Checked = is_checked_off;
            frmMain.toolStripButton16.Checked = is_checked_off;
            frmMain.toolStripButton17.Checked = is_checked_off;
            frmMain.toolStripButton18.Checked = is_checked_off;
            frmMain.toolStripButton19.Checked = is_checked_off;
            frmMain.toolStripButton20.Checked = is_checked_off;
            if (n == 1)
            {
                frmMain.toolStripButton11.Checked = isChecked;
            }
            else if (n == 2)
            {
                frmMain.toolStripButton12.Checked = isChecked;
            }
            else if (n == 3)
            {
                frmMain.toolStripButton13.Checked = isChecked;
            }
            else if (n == 4)
            {
                frmMain.toolStripButton14.Checked = isChecked;
            }
            else if (n == 5)
            {
                frmMain.toolStripButton15.Checked = isChecked;
            }
            else if (n == 6)
            {
                frmMain.toolStripButton16.Checked = isChecked;
            }
            else if (n == 7)
            {
                frmMain.toolStripButton17.Checked = isChecked;
            }
            else if (n == 8)
            {
                frmMain.toolStripButton18.Checked = isChecked;
            }
            else if (n == 9)
            {
                frmMain.toolStripButton19.Checked = isChecked;
            }
            else if (n == 10)
            {
                frmMain.toolStripButton20.Checked = isChecked;
            }
            // Puts the command text "CMD_INSERT_SOUND" into the form's textBox1. Errors here, such
            // as no open form, are ignored.
            if (is_need_insert_sound)
            {
                try
                {
                    MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn].textBox1.Text = "CMD_INSERT_SOUND";
                }
                catch
                {
                }
            }
            MusicTalent.p_is_need_check_controls_top2 = true;
        }
        /// <summary>
        /// Normalizes a comma list of track numbers to three-digit text. It drops duplicates, zero,
        /// negative numbers, non-numbers and values of 1000 or more. "7,12,7,x" gives "007,012":
        /// 1000 + 7 = 1007, and Substring(1, 3) drops the leading 1.
        /// </summary>
        public static string getFormattedTrackNos(string s)
        {
            int i, nCount, nTrackNo;
            int nWidth = 3;
            nCount = MusicTalent.CountOfString(s, ",") + 1;
            string sResult = "";
            for (i = 0; i < nCount; i++)
            {
                string sTrackNo = MusicTalent.GetColumn(s, i, ",");
                nTrackNo = MusicTalent.MyConvertToInt32(sTrackNo);
                if (nTrackNo > 0 && nTrackNo < Math.Pow(10d, (double)nWidth))
                {
                    string sFormatted = Convert.ToString(Math.Pow(10d, (double)nWidth) + nTrackNo);
                    sFormatted = sFormatted.Substring(1, nWidth);
                    if (sResult.IndexOf(sFormatted) < 0)
                    {
                        sResult = sResult + sFormatted + ",";
                    }
                }
            }
            if (sResult != "")
            {
                sResult = sResult.Substring(0, sResult.Length - 1);
            }
            return sResult;
        }
        /// <summary>
        /// Checks a list such as "001-004,005-008". Each group needs start &lt; end, and no track
        /// may fall in two groups. On request, the groups together must also cover one unbroken
        /// range and all be the same size. Each failure shows a message and the scan continues, so
        /// one call can show several messages.
        /// </summary>
        public static bool isValidTrackGroups(string s, bool b_is_need_continuoes, bool b_is_need_same_size)
        {
            bool is_valid = true;
            int i, nTrack, nGroupCount, nStart, nEnd, nWidth;
            string sAllTracks, sGroup, sStart, sEnd, sFormatted;
            int nMin = 1000;
            int nMax = -1;
            int nTotal = 0;
            string sSizes = "";
            nWidth = 3;
            nGroupCount = MusicTalent.CountOfString(s, ",") + 1;
            sAllTracks = "";
            for (i = 0; i < nGroupCount; i++)
            {
                sGroup = MusicTalent.GetColumn(s, i, ",");
                if (sGroup != "")
                {
                    sStart = MusicTalent.GetColumn(sGroup, 0, "-");
                    sEnd = MusicTalent.GetColumn(sGroup, 1, "-");
                    nStart = MusicTalent.MyConvertToInt32(sStart);
                    nEnd = MusicTalent.MyConvertToInt32(sEnd);
                    nMin = Math.Min(nStart, nMin);
                    nMax = Math.Max(nEnd, nMax);
                    // A single-track group such as "5-5" fails this test.
                    if (nStart < nEnd)
                    {
                        sFormatted = (nEnd - nStart + 1).ToString().PadLeft(nWidth, '0');
                        if (sSizes.IndexOf(sFormatted) < 0)
                        {
                            sSizes = sSizes + sFormatted + ",";
                        }
                        for (nTrack = nStart; nTrack <= nEnd; nTrack++)
                        {
                            nTotal++;
                            sFormatted = nTrack.ToString().PadLeft(nWidth, '0');
                            if (sAllTracks.IndexOf(sFormatted) < 0)
                            {
                                sAllTracks = sAllTracks + sFormatted + ",";
                            }
                            else
                            {
                                is_valid = false;
                                MessageBox.Show(s + " 分组非法,有重码,请检查:" + sFormatted + " 音轨属于不只一个分组!");
                            }
                        }
                    }
                    else
                    {
                        is_valid = false;
                        MessageBox.Show(s + " 分组非法,起始音轨必须<终止音轨,请检查:" + sGroup);
                    }
                    // Runs after every group, against the groups read so far. For
                    // "001-004,006-008", after the second group 7 tracks have been counted but 8 -
                    // 1 + 1 = 8, so the list is not continuous.
                    if (b_is_need_continuoes && nTotal != nMax - nMin + 1)
                    {
                        is_valid = false;
                        MessageBox.Show(s + " 分组非法,整体不连续!");
                    }
                    // CountOfString counts the entries, so "004,003," gives 2, which means two
                    // different sizes.
                    if (b_is_need_same_size && MusicTalent.CountOfString(sSizes, ",") > 1)
                    {
                        is_valid = false;
                        MessageBox.Show(s + " 分组非法,各组大小不相同,有如右不同大小:" + sSizes);
                    }
                }
            }
            return is_valid;
        }
        /// <summary>
        /// Rewrites each "start-end" group with three-digit numbers. Only groups with both ends
        /// from 1 to 999 and start &lt;= end are kept, and repeats are dropped. "1-4,x,9-2" gives
        /// "001-004". Unlike isValidTrackGroups, this keeps "5-5". When nothing is kept, it returns
        /// if_empty_then_str.
        /// </summary>
        public static string getFormattedTrackGroups1(string s, string if_empty_then_str)
        {
            int i, nCount, nStart, nEnd;
            int nWidth = 3;
            nCount = MusicTalent.CountOfString(s, ",") + 1;
            string sResult = "";
            for (i = 0; i < nCount; i++)
            {
                string sGroup = MusicTalent.GetColumn(s, i, ",");
                string sStart = MusicTalent.GetColumn(sGroup, 0, "-");
                string sEnd = MusicTalent.GetColumn(sGroup, 1, "-");
                nStart = MusicTalent.MyConvertToInt32(sStart);
                nEnd = MusicTalent.MyConvertToInt32(sEnd);
                if (nStart > 0 && nStart < Math.Pow(10d, (double)nWidth) && nEnd > 0 && nEnd < Math.Pow(10d, (double)nWidth) && nStart <= nEnd)
                {
                    sStart = nStart.ToString().PadLeft(nWidth, '0');
                    sEnd = nEnd.ToString().PadLeft(nWidth, '0');
                    string sFormatted = sStart + "-" + sEnd;
                    if (sResult.IndexOf(sFormatted) < 0)
                    {
                        sResult = sResult + sFormatted + ",";
                    }
                }
            }
            if (sResult != "")
            {
                sResult = sResult.Substring(0, sResult.Length - 1);
            }
            else
            {
                sResult = if_empty_then_str;
            }
            return sResult;
        }
        /// <summary>
        /// Rewrites "track=value" items with a three-digit track number and a comma after each:
        /// "2=40,10=3" gives "002=40,010=3,". Non-numbers convert to 0 and are kept as "000",
        /// because the test is &gt;= 0. Negative numbers are dropped.
        /// </summary>
        public static string getFormattedTrackNoInProperties(string s)
        {
            string sResult = "";
            string sItem, sTrackNo, sValue;
            int i, nTrackNo;
            int nCount = MusicTalent.CountOfString(s, ",") + 1;
            for (i = 0; i < nCount; i++)
            {
                sItem = MusicTalent.GetColumn(s, i, ",");
                if (sItem != "")
                {
                    sTrackNo = MusicTalent.GetColumn(sItem, 0, "=");
                    sValue = MusicTalent.GetColumn(sItem, 1, "=");
                    nTrackNo = MusicTalent.MyConvertToInt32(sTrackNo);
                    if (nTrackNo >= 0)
                    {
                        sResult = sResult + nTrackNo.ToString().PadLeft(3, '0') + "=" + sValue + ",";
                    }
                }
            }
            return sResult;
        }
        /// <summary>
        /// Keeps one "NNN=value" item for each group defined in
        /// p_track_groups_that_section_should_in_same_time, where NNN is the group's 1-based
        /// position. The value must be between 1 and the printable width minus one. With two groups
        /// and input "1=30,2=900", portrait A4 gives a width of 796, so the result is "001=30,".
        /// </summary>
        public static string getFormattedTrackGroupDltX(string s)
        {
            int i, nValue, nCount;
            string sResult = "";
            string sGroupNo, sValue;
            string sGroupNos = "";
            string sProperties = MusicTalent.getFormattedTrackNoInProperties(s);
            // Positions are counted before empty entries are skipped, so in "001-004,,009-010" the
            // third group is numbered 003.
            nCount = MusicTalent.CountOfString(MusicTalent.p_track_groups_that_section_should_in_same_time, ",") + 1;
            for (i = 0; i < nCount; i++)
            {
                sValue = MusicTalent.GetColumn(MusicTalent.p_track_groups_that_section_should_in_same_time, i, ",");
                if (sValue != "")
                {
                    sGroupNos = sGroupNos + (i + 1).ToString().PadLeft(3, '0') + ",";
                }
            }
            nCount = MusicTalent.CountOfString(sGroupNos, ",");
            for (i = 0; i < nCount; i++)
            {
                sGroupNo = MusicTalent.GetColumn(sGroupNos, i, ",");
                // Column 1 split on "NNN=" is everything after that text, and column 0 of that
                // split on ',' is the value alone.
                sValue = MusicTalent.GetColumn(sProperties, 1, sGroupNo + "=");
                sValue = MusicTalent.GetColumn(sValue, 0, ",");
                nValue = MusicTalent.MyConvertToInt32(sValue);
                if (nValue > 0 && nValue < MusicTalent.MyGetRealPaperWidth())
                {
                    sResult = sResult + sGroupNo + "=" + nValue.ToString() + ",";
                }
            }
            return sResult;
        }
        /// <summary>
        /// Same lookup as getFormattedTrackGroupDltX, but any positive count is kept, with no upper
        /// bound.
        /// </summary>
        public static string getFormattedTrackGroupRepeatTimes(string s)
        {
            int i, nValue, nCount;
            string sResult = "";
            string sGroupNo, sValue;
            string sGroupNos = "";
            string sProperties = MusicTalent.getFormattedTrackNoInProperties(s);
            nCount = MusicTalent.CountOfString(MusicTalent.p_track_groups_that_section_should_in_same_time, ",") + 1;
            for (i = 0; i < nCount; i++)
            {
                sValue = MusicTalent.GetColumn(MusicTalent.p_track_groups_that_section_should_in_same_time, i, ",");
                if (sValue != "")
                {
                    sGroupNos = sGroupNos + (i + 1).ToString().PadLeft(3, '0') + ",";
                }
            }
            nCount = MusicTalent.CountOfString(sGroupNos, ",");
            for (i = 0; i < nCount; i++)
            {
                sGroupNo = MusicTalent.GetColumn(sGroupNos, i, ",");
                sValue = MusicTalent.GetColumn(sProperties, 1, sGroupNo + "=");
                sValue = MusicTalent.GetColumn(sValue, 0, ",");
                nValue = MusicTalent.MyConvertToInt32(sValue);
                if (nValue > 0)
                {
                    sResult = sResult + sGroupNo + "=" + nValue.ToString() + ",";
                }
            }
            return sResult;
        }
        /// <summary>
        /// For each track from 000 to 199 that has an item in the input, emits "NNN=value" with the
        /// value converted to an integer. Because the test is on the text, a value that is not a
        /// number is kept as 0. Tracks of 200 and above are dropped.
        /// </summary>
        public static string getFormattedTrackWordLines(string s)
        {
            int i, nValue, nCount;
            string sResult = "";
            string sTrackNo, sValue;
            string sTrackNos = "";
            string sProperties = MusicTalent.getFormattedTrackNoInProperties(s);
            for (i = 0; i < MusicTalent.p_max_tracks_count; i++)
            {
                sTrackNos = sTrackNos + i.ToString().PadLeft(3, '0') + ",";
            }
            nCount = MusicTalent.CountOfString(sTrackNos, ",");
            for (i = 0; i < nCount; i++)
            {
                sTrackNo = MusicTalent.GetColumn(sTrackNos, i, ",");
                sValue = MusicTalent.GetColumn(sProperties, 1, sTrackNo + "=");
                sValue = MusicTalent.GetColumn(sValue, 0, ",");
                nValue = MusicTalent.MyConvertToInt32(sValue);
                if (sValue != "")
                {
                    sResult = sResult + sTrackNo + "=" + nValue.ToString() + ",";
                }
            }
            return sResult;
        }
        /// <summary>
        /// Returns true when the folder exists or has been created. If it is missing, is_forced
        /// creates it without asking; otherwise the user is asked first. If creation fails, the
        /// path is shown and the user may choose to continue anyway, which also returns true.
        /// Declining either question returns false.
        /// </summary>
        public static bool toEnsureDirExists(string dir_name, bool is_forced)
        {
            bool is_need_create = is_forced;
            bool is_exists = false;
            if (!System.IO.Directory.Exists(dir_name))
            {
                string sMsg, sTitle;
                if (!is_need_create)
                {
                    sMsg = "目录:" + dir_name + " 不存在是否创建?";
                    sTitle = "请确认!";
                    if (MessageBox.Show(sMsg, sTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        is_need_create = true;
                    }
                }
                if (is_need_create)
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(dir_name);
                        is_exists = true;
                    }
                    catch
                    {
                        MessageBox.Show("建立以下目录失败:" + dir_name);
                        sMsg = "是否忽略并继续?";
                        sTitle = "请确认!";
                        if (MessageBox.Show(sMsg, sTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            is_exists = true;
                        }
                    }
                }
            }
            else
            {
                is_exists = true;
            }
            return is_exists;
        }
        /// <summary>
        /// Reads a file of BinaryFormatter records written one after another, in two passes. The
        /// first pass deserializes until any exception, to count the records; then the stream is
        /// rewound and that many records are read into the array. A record whose description is
        /// already loaded is skipped, so slots at the end can stay null. The method also rebuilds
        /// the codes and descs text that SetChordAndDrum searches.
        /// </summary>
        public static ChordOrDrum_SAVE_New[] LoadChordOrDrumLib(string lib_name, bool is_chord)
        {
            string sCode, sDesc;
            string sFileName = lib_name;
            if (!System.IO.File.Exists(sFileName))
            {
                MessageBox.Show("文件不存在!请检查:" + sFileName);
                return null;
            }
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new ChordOrDrumBinder();
            System.IO.Stream stream =
                new System.IO.FileStream(sFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            object obj;
            ChordOrDrum_SAVE_New cd;
            int i;
            int nCount = 0;
            while (true)
            {
                // DoEvents keeps the window responsive during a long load, but it also lets other
                // events run in the middle of this method.
                Application.DoEvents();
                try
                {
                    // Reaching the end of the stream stops the count the same way a damaged record
                    // does: by an exception.
                    obj = formatter.Deserialize(stream);
                    nCount++;
                }
                catch
                {
                    break;
                }
            }
            if (is_chord)
            {
                MusicTalent.p_cur_chord_codes = "";
                MusicTalent.p_cur_chord_descs = "";
            }
            else
            {
                MusicTalent.p_cur_drum_codes = "";
                MusicTalent.p_cur_drum_descs = "";
            }
            int nLoaded;
            ChordOrDrum_SAVE_New[] cd_ctls = new ChordOrDrum_SAVE_New[nCount];
            stream.Seek(0L, System.IO.SeekOrigin.Begin);
            nLoaded = 0;
            for (i = 0; i < nCount; i++)
            {
                Application.DoEvents();
                try
                {
                    obj = formatter.Deserialize(stream);
                    cd = (ChordOrDrum_SAVE_New)obj;
                    sCode = cd.cd_code;
                    sDesc = cd.cd_desc;
                    // Padding to 20 characters gives every desc entry a fixed width of 21 with its
                    // comma. SetChordAndDrum uses that width to turn a text position into an array
                    // index. A longer description keeps its full length, and positions after it
                    // then no longer divide evenly.
                    sDesc = sDesc.PadRight(MusicTalent.p_chord_drum_desc_max_len, ' ');
                    string sLoadedDescs = is_chord ? MusicTalent.p_cur_chord_descs : MusicTalent.p_cur_drum_descs;
                    // After padding, sDesc is never empty, so only the duplicate test can skip a
                    // record.
                    if (sDesc != "" && sLoadedDescs.IndexOf(sDesc) < 0)
                    {
                        // nLoaded, not i, indexes the array, so the array stays packed in the same
                        // order as the desc text.
                        cd_ctls[nLoaded] = cd;
                        if (is_chord)
                        {
                            MusicTalent.p_cur_chord_codes = MusicTalent.p_cur_chord_codes + sCode + ",";
                            MusicTalent.p_cur_chord_descs = MusicTalent.p_cur_chord_descs + sDesc + ",";
                        }
                        else
                        {
                            MusicTalent.p_cur_drum_codes = MusicTalent.p_cur_drum_codes + sCode + ",";
                            MusicTalent.p_cur_drum_descs = MusicTalent.p_cur_drum_descs + sDesc + ",";
                        }
                        nLoaded++;
                    }
                }
                catch (SystemException theException)
                {
                    MessageBox.Show(theException.Message);
                    sCode = "有些内容打开时有问题,是否继续?";
                    sDesc = "请确认!";
                    if (MessageBox.Show(sCode, sDesc, MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        break;
                    }
                }
            }
            stream.Close();
            return cd_ctls;
        }
        /// <summary>
        /// True when the part before '=' in every item is empty or made only of '0' characters.
        /// "000=5,000=7," gives true and "000=5,003=1," gives false. CountOfString treats a missing
        /// final comma as if it were there.
        /// </summary>
        public static bool is_full_zero(string s)
        {
            bool is_zero = true;
            int i;
            int nCount = MusicTalent.CountOfString(s, ",");
            for (i = 0; i < nCount; i++)
            {
                string sValue = MusicTalent.GetColumn(MusicTalent.GetColumn(s, i, ","), 0, "=");
                if (sValue != "" && sValue != "".PadRight(sValue.Length, '0'))
                {
                    is_zero = false;
                    break;
                }
            }
            return is_zero;
        }
        /// <summary>
        /// Prefix tests on the symbol text. SetChordAndDrum expects the full form "CRD=name" or
        /// "DRM=name".
        /// </summary>
        public static bool is_Symbol_for_CRD_or_DRM(string symbol)
        {
            bool is_ok = false;
            if (symbol.IndexOf("CRD") == 0 || symbol.IndexOf("DRM") == 0)
            {
                is_ok = true;
            }
            return is_ok;
        }
        public static bool is_Symbol_for_CRD(string symbol)
        {
            bool is_ok = false;
            if (symbol.IndexOf("CRD") == 0)
            {
                is_ok = true;
            }
            return is_ok;
        }
        public static bool is_Symbol_for_DRM(string symbol)
        {
            bool is_ok = false;
            if (symbol.IndexOf("DRM") == 0)
            {
                is_ok = true;
            }
            return is_ok;
        }
        /// <summary>
        /// For a symbol "CRD=name" or "DRM=name", finds the library record by its padded
        /// description and copies its symbols, levels, accidentals, volumes and divisions into the
        /// control's left-decoration properties. If no record matches, those properties are cleared
        /// and DevidedBy is set to 4. Other symbols leave the control unchanged.
        /// </summary>
        public static void SetChordAndDrum(MyControls.UserControl1 obj1, string m_symbol)
        {
            if (MusicTalent.is_Symbol_for_CRD_or_DRM(m_symbol))
            {
                ChordOrDrum_SAVE_New cd;
                string sType = m_symbol;
                string sDesc;
                int nIndex;
                int nTypeLen = 4;
                // The first four characters are the type with its '=': "CRD=X1" gives the type
                // "CRD=" and the description "X1".
                sDesc = sType.Substring(nTypeLen, sType.Length - nTypeLen);
                sType = sType.Substring(0, nTypeLen);
                cd = null;
                if (sType == "DRM=")
                {
                    sDesc = sDesc.PadRight(MusicTalent.p_chord_drum_desc_max_len, ' ') + ",";
                    nIndex = MusicTalent.p_cur_drum_descs.IndexOf(sDesc);
                    if (nIndex >= 0)
                    {
                        // Each entry is 20 characters plus a comma, so a match at position 42
                        // divided by 21 gives index 2 in the loaded array.
                        nIndex /= MusicTalent.p_chord_drum_desc_max_len + 1;
                        cd = MusicTalent.p_cur_drum_ctls[nIndex];
                    }
                }
                else if (sType == "CRD=")
                {
                    sDesc = sDesc.PadRight(MusicTalent.p_chord_drum_desc_max_len, ' ') + ",";
                    nIndex = MusicTalent.p_cur_chord_descs.IndexOf(sDesc);
                    if (nIndex >= 0)
                    {
                        nIndex /= MusicTalent.p_chord_drum_desc_max_len + 1;
                        cd = MusicTalent.p_cur_chord_ctls[nIndex];
                    }
                }
                if (cd != null)
                {
                    obj1.LeftDecoratedType = "DRM";
                    // The record stores this flag as text, so only the exact text "True" selects
                    // "DY".
                    if (cd.cd_is_duo_yin_true_false == "True")
                    {
                        obj1.LeftDecoratedType = "DY";
                    }
                    obj1.LeftDecoratedSound_Symbol = cd.cd_symbols;
                    obj1.LeftDecoratedSound_Level = cd.cd_levels;
                    obj1.LeftHalf_Up_Down = cd.cd_half_up_downs;
                    obj1.LeftSound_Volume = cd.cd_volumes;
                    obj1.LeftDecoratedSound_DevidedBy = cd.cd_divided_bys;
                    // A total of 0, or text that cannot be read, resets DevidedBy to 4. Otherwise
                    // only a drum sets DevidedBy, to 1 / total cast to int: 0.25 gives 4, 0.5
                    // gives 2, and a total above 1 gives 0.
                    double dTotalBeats = (double)MusicTalent.MyConvertToDecimal(cd.cd_total_beats);
                    if (dTotalBeats != 0d)
                    {
                        if (MusicTalent.is_Symbol_for_DRM(m_symbol))
                        {
                            obj1.DevidedBy = (int)(1d / dTotalBeats);
                        }
                    }
                    else
                    {
                        obj1.DevidedBy = 4;
                    }
                }
                else
                {
                    obj1.LeftDecoratedType = "";
                    obj1.LeftDecoratedSound_Symbol = "";
                    obj1.LeftDecoratedSound_Level = "";
                    obj1.LeftHalf_Up_Down = "";
                    obj1.LeftSound_Volume = "";
                    obj1.LeftDecoratedSound_DevidedBy = "";
                    obj1.DevidedBy = 4;
                }
            }
        }
        /// <summary>
        /// Works out the expected password from the serial number and the stored phone number,
        /// round-trips it through RSA, and compares it with the stored register code in
        /// MyAuthentication, which sets p_my_register_sta_is_ok. For an unregistered copy it reads
        /// the usage count from the registry. When the flag is set, it adds one to the count and
        /// writes it back. Returns MyAuthentication's text.
        /// </summary>
        public static string CheckPassword(bool is_need_rec_used_count)
        {
            string pt = MusicTalent.GetPassword(p_my_serial_no, p_my_register_phone_no, "FIXED_KEY_TEXT_PLACEHOLDER");
            p_my_encrypted_password = myRSAencrypt(pt);
            string dt = MusicTalent.MyAuthentication(p_my_register_code);
            // The count is reset before reading, so a registered copy keeps 0 here and the
            // increment below makes it 1.
            MusicTalent.p_my_used_count_cur = 0;
            if (MusicTalent.p_my_register_sta_is_ok == false)
            {
                // The stored value is encrypted text of the form MY_USED_COUNT=n, and column 1
                // after '=' is n. A missing value, or one that decrypts to "", starts at 0. A
                // value whose number is not positive jumps to the maximum.
                string CUC = MusicTalent.GetRegKeyValue(MusicTalent.p_my_regKey_folder2 + "\\" + MusicTalent.p_my_used_count_key_name, true);
                if (CUC == "")
                {
                    MusicTalent.p_my_used_count_cur = 0;
                }
                else
                {
                    string s;
                    int n;
                    s = MusicTalent.GetColumn(CUC, 1, "=");
                    n = MusicTalent.MyConvertToInt32(s);
                    if (n > 0)
                    {
                        MusicTalent.p_my_used_count_cur = n;
                    }
                    else
                    {
                        MusicTalent.p_my_used_count_cur = MusicTalent.p_my_used_count_max;
                    }
                }
            }
            if (is_need_rec_used_count)
            {
                // Written back encrypted. MY_USED_COUNT=5 is 15 characters, above the 7-character
                // minimum, so MyEncrypt stores it.
                MusicTalent.p_my_used_count_cur = MusicTalent.p_my_used_count_cur + 1;
                MusicTalent.SetRegKeyValue(MusicTalent.p_my_regKey_folder2 + "\\"
                    + MusicTalent.p_my_used_count_key_name, "MY_USED_COUNT=" + MusicTalent.p_my_used_count_cur.ToString(), true);
            }
            return dt;
        }
        /// <summary>
        /// Encrypts the UTF-16 bytes of s with the public half of p_rsa_info, with OAEP off, so
        /// PKCS#1 v1.5 padding is used. The 16-character GetPassword text is 32 bytes, within the
        /// limit for the default key size. A null s makes GetBytes throw ArgumentNullException, and
        /// the fallback bytes are returned.
        /// </summary>
        public static byte[] myRSAencrypt(string s)
        {
            System.Text.UnicodeEncoding ByteConverter = new System.Text.UnicodeEncoding();

            byte[] encryptedData;
            byte[] encryptedData0 = ByteConverter.GetBytes("Encryption Failed!");
            try
            {
                byte[] dataToEncrypt = ByteConverter.GetBytes(s);
                RSACryptoServiceProvider newRSA = new RSACryptoServiceProvider();
                newRSA.ImportParameters(MusicTalent.p_rsa_info);
                encryptedData = RSAEncrypt(dataToEncrypt, newRSA.ExportParameters(false), false);

                encryptedData0 = encryptedData;
            }
            catch (ArgumentNullException)
            {
                //Catch this exception in case the encryption did
                //not succeed.
            }
            return encryptedData0;
        }
        /// <summary>
        /// Decrypts with the private half of p_rsa_info. A null input makes RSA.Decrypt throw
        /// ArgumentNullException, which passes through RSADecrypt and is caught here, giving the
        /// fallback bytes. A CryptographicException inside RSADecrypt gives null instead.
        /// </summary>
        public static byte[] myRSAdecrypt(byte[] bt0)
        {
            System.Text.UnicodeEncoding ByteConverter = new System.Text.UnicodeEncoding();
            byte[] decryptedData;
            byte[] decryptedData0 = ByteConverter.GetBytes("Decryption Failed!");
          
            try
            {
                RSACryptoServiceProvider newRSA = new RSACryptoServiceProvider();
                newRSA.ImportParameters(MusicTalent.p_rsa_info);
                decryptedData = RSADecrypt(bt0, newRSA.ExportParameters(true), false);
                decryptedData0 = decryptedData;
            }
            catch (ArgumentNullException)
            {
                //Catch this exception in case the decryption did
                //not succeed.
            }
            return decryptedData0;
        }
        /// <summary>
        /// Imports the given key into a new provider and encrypts; DoOAEPPadding false selects
        /// PKCS#1 v1.5. A CryptographicException is written to the console and null is returned;
        /// other exceptions propagate.
        /// </summary>
        public static byte[] RSAEncrypt(byte[] DataToEncrypt, RSAParameters RSAKeyInfo, bool DoOAEPPadding)
        {
            try
            {
                //Create a new instance of RSACryptoServiceProvider.
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
                //Import the RSA Key information. This only needs
                //toinclude the public key information.
                RSA.ImportParameters(RSAKeyInfo);

                //Encrypt the passed byte array and specify OAEP padding.  
                return RSA.Encrypt(DataToEncrypt, DoOAEPPadding);
            }
            //Catch and display a CryptographicException 
            //to the console.
            catch (CryptographicException e)
            {
                Console.WriteLine(e.Message);

                return null;
            }
        }
        /// <summary>
        /// Needs the private parameters, which myRSAdecrypt exports with true. Errors are handled
        /// as in RSAEncrypt, but the whole exception is printed.
        /// </summary>
        public static byte[] RSADecrypt(byte[] DataToDecrypt, RSAParameters RSAKeyInfo, bool DoOAEPPadding)
        {
            try
            {
                //Create a new instance of RSACryptoServiceProvider.
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();

                //Import the RSA Key information. This needs
                //to include the private key information.
                RSA.ImportParameters(RSAKeyInfo);

                //Decrypt the passed byte array and specify OAEP padding.  
                return RSA.Decrypt(DataToDecrypt, DoOAEPPadding);
            }
            //Catch and display a CryptographicException 
            //to the console.
            catch (CryptographicException e)
            {
                Console.WriteLine(e.ToString());

                return null;
            }
        }
        /// <summary>
        /// MD5 of the UTF-16 bytes of s as uppercase hex. The full form gives 32 digits, with byte
        /// 171 giving "AB". The short form gives 16 digits, each from a byte halved and taken mod
        /// 16: byte 171 gives 85 % 16 = 5, so only bits 1 to 4 of each byte are kept.
        /// </summary>
        public static string GetMd5Txt(string s, bool is_8_bytes)
        {
            string jstxt;
            int i, j0, j1, tmp0, tmp1;
            System.Security.Cryptography.MD5 md5 = new MD5CryptoServiceProvider();
            byte[] t1 = System.Text.Encoding.Unicode.GetBytes(s);
            byte[] t2 = md5.ComputeHash(t1);
            jstxt = "";
            if (is_8_bytes)
            {
                for (i = 0; i < t2.Length / 2; i++)
                {
                    tmp0 = (int)t2[i * 2];
                    tmp1 = (int)t2[i * 2 + 1];
                    tmp0 = tmp0 / 2;
                    tmp1 = tmp1 / 2;
                    tmp0 = tmp0 % 16;
                    tmp1 = tmp1 % 16;
                    jstxt = jstxt + MusicTalent.GetHex1FromDec(tmp0) + MusicTalent.GetHex1FromDec(tmp1);
                }
            }
            else
            {
                for (i = 0; i < t2.Length; i++)
                {
                    j0 = (int)t2[i];
                    j1 = j0 % 16;
                    j0 = (j0 - j1) / 16;
                    jstxt = jstxt + MusicTalent.GetHex1FromDec(j0) + MusicTalent.GetHex1FromDec(j1);
                }
            }
            return jstxt;
        }
        /// <summary>
        /// Decrypts p_my_encrypted_password with this run's key pair, which gives back the
        /// GetPassword text, and compares it with s. A match sets the registered flag and the
        /// full-version text and returns "". A mismatch clears the flag and returns the decrypted
        /// text.
        /// </summary>
        public static string MyAuthentication(string s)
        {
            string old_txt;
            byte[] tmp_byte;
            System.Text.UnicodeEncoding ByteConverter = new System.Text.UnicodeEncoding();

            tmp_byte = (MusicTalent.myRSAdecrypt(MusicTalent.p_my_encrypted_password));
            old_txt = ByteConverter.GetString(tmp_byte);
            if (s == old_txt)
            {
                MusicTalent.p_my_register_sta_is_ok = true;
                MusicTalent.p_my_register_desc = MusicTalent.p_my_register_desc1;
                old_txt = "";
            }
            else
            {
                MusicTalent.p_my_register_sta_is_ok = false;
                MusicTalent.p_my_register_desc = MusicTalent.p_my_register_desc2;
            }
            return old_txt;
        }
        //====加密/解密=========
        public static string GetRegisterCode()
        {
            // Reads the register code under p_my_regKey_folder1, decrypted when p_is_need_encrypt
            // is set. Returns "" when the value is absent or cannot be read. Main keeps only the
            // first line.
            string r_code;
            r_code = MusicTalent.GetRegKeyValue(MusicTalent.p_my_regKey_folder1 + "\\" + MusicTalent.p_register_code_key_name,
            MusicTalent.p_is_need_encrypt);
            return r_code;
        }
        /// <summary>
        /// Stores the code, encrypted when p_is_need_encrypt is set. A code shorter than 7
        /// characters is stored as "", because MyEncrypt returns that.
        /// </summary>
        public static bool SetRegisterCode(string kv)
        {
            bool sta;
            sta = MusicTalent.SetRegKeyValue(MusicTalent.p_my_regKey_folder1 + "\\" + MusicTalent.p_register_code_key_name,
            kv, MusicTalent.p_is_need_encrypt);
            return sta;
        }
        /// <summary>
        /// Phone-number counterpart of GetRegisterCode, with the same decryption and empty-result
        /// rules.
        /// </summary>
        public static string GetRegisterPhoneNo()
        {
            string r_phone_no;
            r_phone_no = MusicTalent.GetRegKeyValue
                (MusicTalent.p_my_regKey_folder1 + "\\" + MusicTalent.p_register_phone_no_key_name,
            MusicTalent.p_is_need_encrypt);
            return r_phone_no;
        }
        /// <summary>
        /// Phone-number counterpart of SetRegisterCode; values under 7 characters are stored as ""
        /// when encryption is on.
        /// </summary>
        public static bool SetRegisterPhoneNo(string kv)
        {
            bool sta;
            sta = MusicTalent.SetRegKeyValue(MusicTalent.p_my_regKey_folder1 + "\\" + MusicTalent.p_register_phone_no_key_name,
            kv, MusicTalent.p_is_need_encrypt);
            return sta;
        }
        //====注册表=========
        public static string GetRegKeyValue(string full_key_item, bool is_need_derypt)
        {
            // Takes a full path whose last part is the value name. Column 1 picks the hive,
            // columns 2 to n-2 are opened as subkeys, and the last column is the value name. Any
            // failure, such as a missing key or value, returns "". With the decrypt flag set, the
            // text passes through MyDecrypt.
            string sValue = "";
            string sKeyName, sValueName;
            string sFullKey = full_key_item.Trim();
            string sSep = "\\";
            try
            {
                if (sFullKey.Length > 0)
                {
                    // A leading backslash is added, so column 0 is always empty and the hive name
                    // is always column 1.
                    if (sFullKey.Substring(0, 1) != sSep)
                    {
                        sFullKey = "\\" + sFullKey;
                    }
                    int i;
                    // Trailing backslashes are trimmed, so the last column is the value name.
                    for (i = sFullKey.Length - 1; i > -1; i--)
                    {
                        if (sFullKey.Substring(i, 1) != sSep)
                        {
                            break;
                        }
                    }
                    sFullKey = sFullKey.Substring(0, i + 1);
                    // For \HKEY_CLASSES_ROOT\.zqx\(DEFAULT) the count is 4 once a final backslash
                    // is counted. The loop opens only .zqx, and column 3 is the value name, which
                    // becomes "" for the default value.
                    int nCount = MusicTalent.CountOfString(sFullKey, sSep);
                    sKeyName = MusicTalent.GetColumn(sFullKey, 1, sSep);
                    Microsoft.Win32.RegistryKey regKey = MusicTalent.GetRegKey0ByName(sKeyName);
                    for (i = 2; i < nCount - 1; i++)
                    {
                        sKeyName = MusicTalent.GetColumn(sFullKey, i, sSep);
                        // OpenSubKey returns null for a missing key. The next use of that null
                        // throws into the empty catch, and the result is "".
                        regKey = regKey.OpenSubKey(sKeyName);
                    }
                    sValueName = MusicTalent.GetColumn(sFullKey, nCount - 1, sSep);
                    if (sValueName.ToUpper() == "(DEFAULT)")
                    {
                        sValueName = "";
                    }
                    // A missing value makes GetValue return null, and ToString then throws, which
                    // also ends in "".
                    sValue = regKey.GetValue(sValueName).ToString();
                    if (is_need_derypt)
                    {
                        sValue = MusicTalent.MyDecrypt(sValue);
                    }
                }
            }
            catch
            {
            }
            return sValue;
        }
        /// <summary>
        /// Same path walk as GetRegKeyValue, but it returns the raw value cast to a byte array. It
        /// returns null on any failure, including a value that is not binary.
        /// </summary>
        public static byte[] GetRegKeyValue2(string full_key_item)
        {
            string sKeyName, sValueName;
            string sFullKey = full_key_item.Trim();
            string sSep = "\\";
            byte[] btValue = null;
            try
            {
                if (sFullKey.Length > 0)
                {
                    if (sFullKey.Substring(0, 1) != sSep)
                    {
                        sFullKey = "\\" + sFullKey;
                    }
                    int i;
                    for (i = sFullKey.Length - 1; i > -1; i--)
                    {
                        if (sFullKey.Substring(i, 1) != sSep)
                        {
                            break;
                        }
                    }
                    sFullKey = sFullKey.Substring(0, i + 1);
                    int nCount = MusicTalent.CountOfString(sFullKey, sSep);
                    sKeyName = MusicTalent.GetColumn(sFullKey, 1, sSep);
                    Microsoft.Win32.RegistryKey regKey = MusicTalent.GetRegKey0ByName(sKeyName);
                    for (i = 2; i < nCount - 1; i++)
                    {
                        sKeyName = MusicTalent.GetColumn(sFullKey, i, sSep);
                        regKey = regKey.OpenSubKey(sKeyName);
                    }
                    sValueName = MusicTalent.GetColumn(sFullKey, nCount - 1, sSep);
                    if (sValueName.ToUpper() == "(DEFAULT)")
                    {
                        sValueName = "";
                    }
                    btValue = (byte[])regKey.GetValue(sValueName);
                }
            }
            catch
            {
            }
            return btValue;
        }
        /// <summary>
        /// Same path split as GetRegKeyValue. Each subkey level is created when no existing subkey
        /// matches its name, and opened writable otherwise. The text is written as the value,
        /// encrypted when asked, and the method returns true. On failure it shows the message and
        /// returns false.
        /// </summary>
        public static bool SetRegKeyValue(string full_key_item, string kv, bool is_need_enrypt)
        {
            string sKeyName, sValueName, sFullKey, sSep;
            string[] arrSubKeyNames;
            int i, nCount, j, nSubKeyCount;
            Microsoft.Win32.RegistryKey regKey;
            bool is_found;
            bool sta = false;
            try
            {
                sSep = "\\";
                sFullKey = full_key_item.Trim();
                if (sFullKey.Length > 0)
                {
                    if (sFullKey.Substring(0, 1) != sSep)
                    {
                        sFullKey = "\\" + sFullKey;
                    }
                    for (i = sFullKey.Length - 1; i > -1; i--)
                    {
                        if (sFullKey.Substring(i, 1) != sSep)
                        {
                            break;
                        }
                    }
                    sFullKey = sFullKey.Substring(0, i + 1);
                    nCount = MusicTalent.CountOfString(sFullKey, sSep);
                    sKeyName = MusicTalent.GetColumn(sFullKey, 1, sSep);
                    regKey = MusicTalent.GetRegKey0ByName(sKeyName);
                    for (i = 2; i < nCount - 1; i++)
                    {
                        sKeyName = MusicTalent.GetColumn(sFullKey, i, sSep);
                        arrSubKeyNames = regKey.GetSubKeyNames();
                        nSubKeyCount = arrSubKeyNames.Length;
                        is_found = false;
                        for (j = 0; j < nSubKeyCount; j++)
                        {
                            // Registry names are compared without case, so both sides are compared
                            // in upper case.
                            if (arrSubKeyNames[j].ToUpper() == sKeyName.ToUpper())
                            {
                                is_found = true;
                                break;
                            }
                        }
                        if (!is_found)
                        {
                            regKey = regKey.CreateSubKey(sKeyName, Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                        }
                        else
                        {
                            regKey = regKey.OpenSubKey(sKeyName, Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                        }
                    }
                    sValueName = MusicTalent.GetColumn(sFullKey, nCount - 1, sSep);
                    if (sValueName.ToUpper() == "(DEFAULT)")
                    {
                        sValueName = "";
                    }
                    sFullKey = kv;
                    // When encryption is on, text under 7 characters becomes "" and is written
                    // that way.
                    if (is_need_enrypt)
                    {
                        sFullKey = MusicTalent.MyEncrypt(kv);
                    }
                    regKey.SetValue(sValueName, (object)sFullKey);
                    sta = true;
                }
            }
            catch (SystemException theException)
            {
                MessageBox.Show(theException.Message);
            }
            return sta;
        }
        /// <summary>
        /// Byte-array version of SetRegKeyValue, without encryption.
        /// </summary>
        public static bool SetRegKeyValue2(string full_key_item, byte[] kv)
        {
            string sKeyName, sValueName, sFullKey, sSep;
            string[] arrSubKeyNames;
            int i, nCount, j, nSubKeyCount;
            Microsoft.Win32.RegistryKey regKey;
            bool is_found;
            bool sta = false;
            try
            {
                sSep = "\\";
                sFullKey = full_key_item.Trim();
                if (sFullKey.Length > 0)
                {
                    if (sFullKey.Substring(0, 1) != sSep)
                    {
                        sFullKey = "\\" + sFullKey;
                    }
                    for (i = sFullKey.Length - 1; i > -1; i--)
                    {
                        if (sFullKey.Substring(i, 1) != sSep)
                        {
                            break;
                        }
                    }
                    sFullKey = sFullKey.Substring(0, i + 1);
                    nCount = MusicTalent.CountOfString(sFullKey, sSep);
                    sKeyName = MusicTalent.GetColumn(sFullKey, 1, sSep);
                    regKey = MusicTalent.GetRegKey0ByName(sKeyName);
                    for (i = 2; i < nCount - 1; i++)
                    {
                        sKeyName = MusicTalent.GetColumn(sFullKey, i, sSep);
                        arrSubKeyNames = regKey.GetSubKeyNames();
                        nSubKeyCount = arrSubKeyNames.Length;
                        is_found = false;
                        for (j = 0; j < nSubKeyCount; j++)
                        {
                            if (arrSubKeyNames[j].ToUpper() == sKeyName.ToUpper())
                            {
                                is_found = true;
                                break;
                            }
                        }
                        if (!is_found)
                        {
                            regKey = regKey.CreateSubKey(sKeyName, Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                        }
                        else
                        {
                            regKey = regKey.OpenSubKey(sKeyName, Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                        }
                    }
                    sValueName = MusicTalent.GetColumn(sFullKey, nCount - 1, sSep);
                    if (sValueName.ToUpper() == "(DEFAULT)")
                    {
                        sValueName = "";
                    }
                    regKey.SetValue(sValueName, (object)kv);
                    sta = true;
                }
            }
            catch (SystemException theException)
            {
                MessageBox.Show(theException.Message);
            }
            return sta;
        }
        /// <summary>
        /// Maps a hive name to its root key; any name that does not match gives HKEY_LOCAL_MACHINE.
        /// Names must be in upper case as written.
        /// </summary>
        public static Microsoft.Win32.RegistryKey GetRegKey0ByName(string s1)
        {
            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine;
            if (s1 == "HKEY_CLASSES_ROOT")
            {
                regKey = Microsoft.Win32.Registry.ClassesRoot;
            }
            else if (s1 == "HKEY_CURRENT_USER")
            {
                regKey = Microsoft.Win32.Registry.CurrentUser;
            }
            else if (s1 == "HKEY_LOCAL_MACHINE")
            {
                regKey = Microsoft.Win32.Registry.LocalMachine;
            }
            if (s1 == "HKEY_USERS")
            {
                regKey = Microsoft.Win32.Registry.Users;
            }
            else if (s1 == "HKEY_CURRENT_CONFIG")
            {
                regKey = Microsoft.Win32.Registry.CurrentConfig;
            }
            return regKey;
        }
        /// <summary>
        /// Hashes each of the three inputs to 32 hex digits, joins them, and hashes the 96
        /// characters again in the short form, giving a 16-digit password. Any change to GetMd5Txt
        /// or to the inputs changes every expected register code.
        /// </summary>
        public static string GetPassword(string serial_no, string tel_no, string fixed_key_text)
        {
            string sPassword;
            string sSerialMd5 = MusicTalent.GetMd5Txt(serial_no, false);
            string sTelMd5 = MusicTalent.GetMd5Txt(tel_no, false);
            string sKeyMd5 = MusicTalent.GetMd5Txt(fixed_key_text, false);
            sPassword = MusicTalent.GetMd5Txt(sSerialMd5 + sTelMd5 + sKeyMd5, true);
            return sPassword;
        }
        /// <summary>
        /// Collects eight registry values about the BIOS and the first processor, each followed by
        /// a line break, passes the text through MyEncrypt, hashes it to 16 short-form digits, and
        /// groups them by four, as in 1234-5678-9ABC-DEF0. A missing value adds only its line
        /// break.
        /// </summary>
        public static string GetSerialNo()
        {
            string sSerialNo = "";
            try
            {
                string sKeyPath = "\\HKEY_LOCAL_MACHINE\\HARDWARE\\DESCRIPTION\\System";
                string sItems = "Identifier,SystemBiosDate,SystemBiosVersion,VideoBiosDate,VideoBiosVersion,";
                string sItem;
                int i;
                // The item lists end with a comma, so CountOfString gives 5 here and 3 for the
                // processor list.
                int nCount = MusicTalent.CountOfString(sItems, ",");
                for (i = 0; i < nCount; i++)
                {
                    sItem = MusicTalent.GetColumn(sItems, i, ",");
                    sSerialNo = sSerialNo + MusicTalent.GetRegKeyValue(sKeyPath + "\\" + sItem, false) + p_sReturn;
                }
                sKeyPath = "\\HKEY_LOCAL_MACHINE\\HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0";
                sItems = "Identifier,ProcessorNameString,VendorIdentifier,";
                nCount = MusicTalent.CountOfString(sItems, ",");
                for (i = 0; i < nCount; i++)
                {
                    sItem = MusicTalent.GetColumn(sItems, i, ",");
                    sSerialNo = sSerialNo + MusicTalent.GetRegKeyValue(sKeyPath + "\\" + sItem, false) + p_sReturn;
                }
                // The collected text always has eight line breaks, 16 characters, so it is long
                // enough for MyEncrypt to return a non-empty result.
                sKeyPath = MusicTalent.MyEncrypt(sSerialNo);
                sSerialNo = MusicTalent.GetMd5Txt(sKeyPath, true);
                // Hex digits contain no spaces, so this keeps the whole text.
                sSerialNo = MusicTalent.GetColumn(sSerialNo, 0, " ");
                int nGroupLen = 4;
                string sSep = "-";
                string sFormatted = "";
                nCount = sSerialNo.Length;
                for (i = 0; i < nCount; i++)
                {
                    sFormatted += sSerialNo.Substring(i, 1);
                    // A dash goes after every fourth character except the last, so 16 digits give
                    // four groups.
                    if ((i + 1) % nGroupLen == 0 && i != nCount - 1)
                    {
                        sFormatted += sSep;
                    }
                }
                sSerialNo = sFormatted;
            }
            catch (SystemException theException)
            {
                MessageBox.Show(theException.Message);
            }
            return sSerialNo;
        }
        /// <summary>
        /// Turns each character into two characters from a 96-character table (space to '~', then
        /// tab): the low and the high nibble of the character's low byte, each shifted by a row
        /// offset of 0 to 5 times 16. The offset depends on the position, the length and a
        /// checksum. The checksum's four hex digits go around the body, two in front and two at the
        /// end. Text under 7 characters gives "".
        /// </summary>
        public static string MyEncrypt(string s)
        {
            string sChars = "";
            string sChar, sResult;
            uint nChar, nLow, nHigh;
            int i;
            for (i = 32; i < 127; i++)
            {
                sChars += Convert.ToString((char)i);
            }
            sChars += Convert.ToString('\t');
            int nOffset, nLen;
            int nSum = 0;
            string sSum;
            for (i = 0; i < s.Length; i++)
            {
                sChar = s.Substring(i, 1);
                // Only the low byte of each character is used, so a character above 255 loses its
                // high bits and decodes to a different character.
                nChar = (byte)sChar.ToCharArray()[0];
                nSum += (int)nChar;
                // Sum of those bytes, kept below 65536. GetHexFromDec gives 16 digits, and the
                // last 4 are kept.
                nSum %= 65536;
            }
            sSum = MusicTalent.GetHexFromDec(nSum);
            sSum = sSum.Substring(sSum.Length - 4, 4);
            sResult = "";
            nLen = s.Length;
            for (i = 0; i < s.Length; i++)
            {
                sChar = s.Substring(i, 1);
                nChar = (byte)sChar.ToCharArray()[0];
                nLow = nChar % 16u;
                nHigh = (nChar - nLow) / 16u;
                // Row offset 0 to 5, from the position, the length squared and the sum squared.
                // MyDecrypt computes the same expression, so both sides get the same row.
                nOffset = (i + nLen * nLen + nSum * nSum) % 6;
                nOffset *= 16;
                // With offset 0, 'A' (65: low 1, high 4) becomes "!$", table positions 1 and 4.
                // With offset 16 it becomes positions 17 and 20, "14". The largest index, 15 + 80
                // = 95, is the tab.
                sResult = sResult + sChars.Substring((int)nLow + nOffset, 1) + sChars.Substring((int)nHigh + nOffset, 1);
            }
            if (nLen >= MusicTalent.p_min_length_for_envrypt_string)
            {
                // Layout: two checksum digits, two characters per input character, then two more
                // checksum digits, so 10 input characters give 24.
                sChar = sSum.Substring(0, 2) + sResult + sSum.Substring(2, 2);
            }
            else
            {
                sChar = "";
            }
            return sChar;
        }
        /// <summary>
        /// Reverses MyEncrypt. The first two and last two characters rebuild the checksum. Each
        /// pair of body characters is looked up in the same table and shifted back by the same row
        /// offset to give the low and high nibble. Input of 4 characters or fewer keeps checksum 0
        /// and uses the whole text as the body. Results under 7 characters are returned as "".
        /// </summary>
        public static string MyDecrypt(string s0)
        {
            string sChars = "";
            string sBody, sLow, sHigh, sResult;
            uint nChar, nLow, nHigh;
            int i;
            for (i = 32; i < 127; i++)
            {
                sChars += Convert.ToString((char)i);
            }
            sChars += Convert.ToString('\t');
            int nOffset, nHalf, nLen, nSum;
            string sSum = "0000";
            sBody = s0;
            nLen = sBody.Length;
            if (nLen > 4)
            {
                sSum = s0.Substring(0, 2) + s0.Substring(nLen - 2, 2);
                sBody = s0.Substring(2, sBody.Length - 4);
            }
            nSum = MusicTalent.GetDecFromHex(sSum);
            sResult = "";
            nHalf = sBody.Length / 2;
            for (i = 0; i < nHalf; i++)
            {
                sLow = sBody.Substring(i * 2, 1);
                sHigh = sBody.Substring(i * 2 + 1, 1);
                nLow = (uint)sChars.IndexOf(sLow);
                nHigh = (uint)sChars.IndexOf(sHigh);
                // nHalf equals the original length, so this offset matches the one MyEncrypt used.
                nOffset = (i + nHalf * nHalf + nSum * nSum) % 6;
                nOffset *= 16;
                // A character that is not in the table gives IndexOf -1, which as uint is a very
                // large number. The character built from it comes out wrong instead of raising an
                // error.
                nLow -= (uint)nOffset;
                nHigh -= (uint)nOffset;
                nChar = nHigh * 16u + nLow;
                sResult += Convert.ToString((char)nChar);
            }
            if (nHalf >= MusicTalent.p_min_length_for_envrypt_string)
            {
                sLow = sResult;
            }
            else
            {
                sLow = "";
            }
            return sLow;
        }
        /// <summary>
        /// Classifies a control by the first word found in its name, in this order, so order
        /// matters. A name containing both SOUND and REMARK counts as a sound, and
        /// "REMARK_FOR_PAGE_NO_" is tested before plain REMARK so it gives 8. PICTURE, FIVE_LINES
        /// and TRACK_NO give the bare codes 6, 7 and 9; no match gives 0.
        /// </summary>
        public static int GetTypeOfControl(string ctl_name)
        {
            int nType = 0;
            if (ctl_name.IndexOf("SOUND") >= 0)
            {
                nType = MusicTalent.p_const_type_sound;
            }
            else if (ctl_name.IndexOf("SECTION") >= 0)
            {
                nType = MusicTalent.p_const_type_section;
            }
            else if (ctl_name.IndexOf("GRAPHIC") >= 0)
            {
                nType = MusicTalent.p_const_type_graphic;
            }
            else if (ctl_name.IndexOf("REMARK_FOR_PAGE_NO_") >= 0)
            {
                nType = 8;
            }
            else if (ctl_name.IndexOf("REMARK") >= 0)
            {
                nType = MusicTalent.p_const_type_remark;
            }
            else if (ctl_name.IndexOf("PICTURE") >= 0)
            {
                nType = 6;
            }
            else if (ctl_name.IndexOf("INSTRUMENT") >= 0)
            {
                nType = MusicTalent.p_const_type_instrument;
            }
            else if (ctl_name.IndexOf("FIVE_LINES") >= 0)
            {
                nType = 7;
            }
            else if (ctl_name.IndexOf("GROUP") >= 0)
            {
                nType = MusicTalent.p_const_type_group;
            }
            else if (ctl_name.IndexOf("TRACK_NO") >= 0)
            {
                nType = 9;
            }
            return nType;
        }
        //====撤消=========
        public static void MyUndoInit()
        {
            // Empties the undo ring: both positions go to -1, and every step's count and text are
            // cleared. The object arrays keep their old references.
            MusicTalent.p_undo_cur_seqn_op = -1;
            MusicTalent.p_undo_cur_seqn_rec = -1;
            for (int i = 0; i < MusicTalent.p_max_undo_steps; i++)
            {
                MusicTalent.p_undo_his_objs_count[i] = 0;
                MusicTalent.p_undo_his_ADU[i] = "";
            }
        }
        /// <summary>
        /// Drops the steps after p_undo_cur_seqn_op up to just before p_undo_cur_seqn_rec by
        /// marking them "?", then sets rec back to op. When rec has wrapped below op, 50 is added
        /// so the loop runs forward: with op 48 and rec 2 it marks 49, 0 and 1.
        /// </summary>
        public static void MyCancelUndo()
        {
            int i, nSeqn;
            int nEnd = MusicTalent.p_undo_cur_seqn_rec;
            if (MusicTalent.p_undo_cur_seqn_rec < MusicTalent.p_undo_cur_seqn_op)
            {
                nEnd = MusicTalent.p_undo_cur_seqn_rec + MusicTalent.p_max_undo_steps;
            }
            for (i = MusicTalent.p_undo_cur_seqn_op + 1; i < nEnd; i++)
            {
                nSeqn = i % MusicTalent.p_max_undo_steps;
                MusicTalent.p_undo_his_ADU[nSeqn] = "?";
            }
            MusicTalent.p_undo_cur_seqn_rec = MusicTalent.p_undo_cur_seqn_op;
        }
        /// <summary>
        /// Next slot in the ring: 49 wraps to 0, and -1 gives 0.
        /// </summary>
        public static int GetNextUndoSeqn(int cur_seqn)
        {
            int nNext = (cur_seqn + 1) % MusicTalent.p_max_undo_steps;
            return nNext;
        }
        /// <summary>
        /// Sign plus zero-padded magnitude: (7, 3) gives "+007" and (-12, 3) gives "-012". Longer
        /// numbers are not cut, so (12345, 3) gives "+12345".
        /// </summary>
        public static string GetFixedNumeric(int nx, int len)
        {
            string sSign, sValue;
            if (nx >= 0)
            {
                sSign = "+";
                sValue = nx.ToString();
            }
            else
            {
                sSign = "-";
                sValue = (-1 * nx).ToString();
            }
            sValue = sValue.PadLeft(len, '0');
            sValue = sSign + sValue;
            return sValue;
        }
        /// <summary>
        /// Returns 0 for "" or for any text Convert.ToDecimal rejects under the current culture's
        /// number format. Null goes to Convert, which gives 0.
        /// </summary>
        public static decimal MyConvertToDecimal(string s)
        {
            decimal dValue = new decimal(0);
            if (s == "")
            {
                dValue = new decimal(0);
            }
            else
            {
                try
                {
                    dValue = Convert.ToDecimal(s);
                }
                catch
                {
                }
            }
            return dValue;
        }
        /// <summary>
        /// Same rules for Int32: "", null or bad text give 0, so callers cannot tell 0 from invalid
        /// input. "3.5" gives 0, because Convert.ToInt32 rejects decimals.
        /// </summary>
        public static int MyConvertToInt32(string s)
        {
            int nValue = 0;
            if (s == "")
            {
                nValue = 0;
            }
            else
            {
                try
                {
                    nValue = Convert.ToInt32(s);
                }
                catch
                {
                }
            }
            return nValue;
        }
        /// <summary>
        /// Turns a key such as "1=C", with an optional "_" part, into a semitone number. The key
        /// letter indexes a twelve-entry table (position / 3 - 2). The octave character picks a
        /// block of 12 from "ABCDEFG", offset by 2. "1=C" gives base 0 and octave 2, so 24. "1=G"
        /// gives 27 / 3 - 2 = 7, so 31.
        /// </summary>
        public static int GetBaseTone(string sBaseTone)
        {
            int nTone, nBase, nOctave;
            string sTone, sOctave;
            string sTones = "0B,BC,0C,BD,0D,BE,0E,0F,BG,0G,BA,0A,";
            string sOctaves = "ABCDEFG";
            sTone = MusicTalent.GetColumn(sBaseTone, 0, "_").ToUpper();
            sOctave = MusicTalent.GetColumn(sBaseTone, 1, "_").ToUpper();
            if (sTone.IndexOf("=") >= 0)
            {
                sTone = MusicTalent.GetColumn(sTone, 1, "=");
            }
            // When the last character is B or F (or a comma), only that character is kept.
            if (sTone.Length > 0 && "B,F".IndexOf(sTone.Substring(sTone.Length - 1, 1)) >= 0)
            {
                sTone = sTone.Substring(sTone.Length - 1, 1);
            }
            if (sTone.Length < 2)
            {
                sTone = sTone.PadLeft(2, '0');
            }
            if (sOctave.Length > 1)
            {
                sOctave = sOctave.Substring(1, 1);
            }
            // A letter that is not in the table gives -1 / 3, which is 0 in integer division, so
            // the base is -2.
            nBase = sTones.IndexOf(sTone + ",") / 3 - 2;
            // An empty octave part gives IndexOf("") = 0, so the block is 2. A character not in
            // "ABCDEFG" gives -1 + 2 = 1.
            nOctave = sOctaves.IndexOf(sOctave) + 2;
            nTone = nOctave * 12 + nBase;
            return nTone;
        }
        /// <summary>
        /// Twelve digits from the time read by Win32.GetSystemTime. Each part is padded to four
        /// digits and cut to its last two, so a four-digit year keeps its last two digits and hour
        /// 7 gives "07". It also overwrites the shared p_system_time1.
        /// </summary>
        public static string GetYYMMDD_HHMMSS()
        {
            p_system_time1 = new SystemTime();
            Win32.GetSystemTime(ref MusicTalent.p_system_time1);
            string s = "";
            s = s + p_system_time1.wYear.ToString().PadLeft(4, '0').Substring(2, 2);
            s = s + p_system_time1.wMonth.ToString().PadLeft(4, '0').Substring(2, 2);
            s = s + p_system_time1.wDay.ToString().PadLeft(4, '0').Substring(2, 2);
            s = s + p_system_time1.wHour.ToString().PadLeft(4, '0').Substring(2, 2);
            s = s + p_system_time1.wMinute.ToString().PadLeft(4, '0').Substring(2, 2);
            s = s + p_system_time1.wSecond.ToString().PadLeft(4, '0').Substring(2, 2);
            return s;
        }
        /// <summary>
        /// Adds three millisecond digits: 45 padded to "0045", and Substring(1, 3) gives "045".
        /// </summary>
        public static string GetYYMMDD_HHMMSSMS()
        {
            p_system_time1 = new SystemTime();
            Win32.GetSystemTime(ref MusicTalent.p_system_time1);
            string s = "";
            s = s + p_system_time1.wYear.ToString().PadLeft(4, '0').Substring(2, 2);
            s = s + p_system_time1.wMonth.ToString().PadLeft(4, '0').Substring(2, 2);
            s = s + p_system_time1.wDay.ToString().PadLeft(4, '0').Substring(2, 2);
            s = s + p_system_time1.wHour.ToString().PadLeft(4, '0').Substring(2, 2);
            s = s + p_system_time1.wMinute.ToString().PadLeft(4, '0').Substring(2, 2);
            s = s + p_system_time1.wSecond.ToString().PadLeft(4, '0').Substring(2, 2);
            s = s + p_system_time1.wMiliseconds.ToString().PadLeft(4, '0').Substring(1, 3);
            return s;
        }
        /// <summary>
        /// Numerator over denominator of "n/d" text, as a decimal: "3/4" and "6/8" both give 0.75.
        /// Bad text or a zero denominator is caught, and 1 is returned.
        /// </summary>
        public static decimal GetBeatsPerSection(string beat_struct)
        {
            string sNumerator;
            string sDenominator;
            decimal cBeatsPerSection = new decimal(1);
            sNumerator = MusicTalent.GetColumn(beat_struct, 0, "/");
            sDenominator = MusicTalent.GetColumn(beat_struct, 1, "/");
            try
            {
                cBeatsPerSection = new decimal(1) * (decimal)System.Convert.ToInt16(sNumerator) / (decimal)System.Convert.ToInt16(sDenominator);
            }
            catch
            {
            }
            return (cBeatsPerSection);
        }
        /// <summary>
        /// Milliseconds from st1 to st2, using only hours, minutes, seconds and milliseconds. The
        /// date is ignored, so 23:59:59.900 to 00:00:00.100 gives -86399800.
        /// </summary>
        public static double DiffSystemTime(SystemTime st1, SystemTime st2)
        {
            double mil;
            mil = System.Convert.ToDouble
            (
              (st2.wHour - st1.wHour) * 3600 +
              (st2.wMinute - st1.wMinute) * 60 +
              (st2.wSecond - st1.wSecond)
            );
            mil = mil * 1000 + System.Convert.ToDouble(st2.wMiliseconds - st1.wMiliseconds);
            return mil;
        }
        /// <summary>
        /// Returns a one-note MIDI file for an instrument and note, made on first use by copying
        /// sound_x.mid from p_midi_path and patching three bytes. The name uses the first two
        /// characters of SoundAndSpeed, so instrument 5 and note 3C give tmpSound_005_3C.mid. An
        /// existing file is reused without checking its contents.
        /// </summary>
        public static string GetMidiFileName1234567(int instrument, string SoundAndSpeed)
        {
            int nSound;
            byte[] bt = new byte[1];
            string sTemplateFileName = MusicTalent.p_midi_path + "sound_x.mid";
            string sFileName;
            System.IO.Stream stream;
            sFileName = MusicTalent.p_temp_path + "tmpSound_" + instrument.ToString().PadLeft(3, '0') + "_" +
                SoundAndSpeed.Substring(0, 2) + ".mid";
            if (!System.IO.File.Exists(sFileName))
            {
                System.IO.File.Copy(sTemplateFileName, sFileName);
                stream = new System.IO.FileStream(sFileName, System.IO.FileMode.Open, System.IO.FileAccess.Write, System.IO.FileShare.None);
                bt[0] = Convert.ToByte(instrument);
                stream.Seek(78L, System.IO.SeekOrigin.Begin);//乐器
                stream.Write(bt, 0, 1);
                nSound = MusicTalent.GetDecFromHex(SoundAndSpeed.Substring(0, 2));
                bt[0] = Convert.ToByte(nSound);
                stream.Seek(81L, System.IO.SeekOrigin.Begin);//开音
                stream.Write(bt, 0, 1);
                stream.Seek(85L, System.IO.SeekOrigin.Begin);//关音
                stream.Write(bt, 0, 1);
                stream.Close();
            }
            return sFileName;
        }
        /// <summary>
        /// Finds para_name in text of "[name]=value" lines and returns the value up to the line
        /// break. It matches the first occurrence anywhere, so the name should include its
        /// brackets: "[p_page_count]" in "...[p_page_count]=3" followed by a line break gives "3".
        /// A name that is not found gives "".
        /// </summary>
        public static string GetParaValue(string para_info, string para_name)
        {
            string sLine, sValue;
            int i;
            int nPos = para_info.IndexOf(para_name);
            sValue = "";
            if (nPos >= 0)
            {
                int nEnd = para_info.Length - 1;
                for (i = nPos; i < para_info.Length - 1; i++)
                {
                    if (para_info.Substring(i, 2) == MusicTalent.p_sReturn)
                    {
                        nEnd = i - 1;
                        break;
                    }
                }
                sLine = para_info.Substring(nPos, nEnd - nPos + 1);
                sValue = MusicTalent.GetColumn(sLine, 1, "]=");
            }
            return sValue;
        }
        /// <summary>
        /// Returns field seqn (counting from 0) of s split on delimited_s, or "" when there are
        /// fewer fields. A delimiter is appended first, so "a,b" has fields "a" and "b", and field
        /// 2 is "".
        /// </summary>
        public static string GetColumn(string s, int seqn, string delimited_s)
        {
            string sAll;
            string sColumn = "";
            sAll = s + delimited_s;
            string[] arrColumns;
            int nPos, nLastPos, nFound, nDelimLen;
            // Replacing the delimiter with a tab and splitting only works when no tab is already
            // present, hence the slower IndexOf scan in the other branch.
            if (sAll.IndexOf("\t") < 0)
            {
                sAll = sAll.Replace(delimited_s, "\t");
                arrColumns = sAll.Split('\t');
                if (seqn < arrColumns.Length)
                {
                    sColumn = arrColumns[seqn];
                }
            }
            else
            {
                nDelimLen = delimited_s.Length;
                nLastPos = -nDelimLen;
                nFound = 0;
                // The scan path counts delimiters first. With the appended delimiter that is the
                // number of fields, so a seqn outside 0 to count - 1 gives "".
                nPos = MusicTalent.CountOfString(sAll, delimited_s);
                if (seqn >= 0 && seqn < nPos)
                {
                    while (true)
                    {
                        nPos = sAll.IndexOf(delimited_s, nLastPos + nDelimLen);
                        if (nPos < 0)
                        {
                            break;
                        }
                        nFound++;
                        if (nFound == seqn + 1)
                        {
                            sColumn = sAll.Substring(nLastPos + nDelimLen, nPos - nLastPos - nDelimLen);
                            break;
                        }
                        nLastPos = nPos;
                    }
                }
            }
            return sColumn;
        }
        /// <summary>
        /// Counts delimited fields: the number of delimiters after one is appended when the text
        /// does not already end with it. "a,b" and "a,b," both give 2, and "" or null gives 0. A
        /// one-character text always gets a delimiter appended, so "," gives 2. Callers that add 1
        /// count one extra field, which GetColumn returns as "".
        /// </summary>
        public static int CountOfString(string s, string delimited_s)
        {
            int nPos, nLastPos, nLen, nDelimLen;
            int nCount = 0;
            string sAll = s;
            if (sAll == null)
            {
                sAll = "";
            }
            nLen = sAll.Length;
            if (nLen == 0)
            {
                return 0;
            }
            nDelimLen = delimited_s.Length;
            if (nLen < 2)
            {
                sAll += delimited_s;
            }
            else if (sAll.IndexOf(delimited_s, nLen - nDelimLen) != nLen - nDelimLen)
            {
                sAll += delimited_s;
            }
            nLastPos = -1;
            nCount = 0;
            while (true)
            {
                // The search resumes one character after the last match, so overlapping matches of
                // a longer delimiter are counted: "aaa" with "aa" counts twice.
                nPos = sAll.IndexOf(delimited_s, nLastPos + 1);
                if (nPos < 0)
                {
                    break;
                }
                nLastPos = nPos;
                nCount++;
            }
            return nCount;
        }
        /// <summary>
        /// Work path + name + ".ZQX"; the work path has to end with a separator.
        /// </summary>
        public static string GetFullDocName(string wjm)
        {
            string sFullName = MusicTalent.p_cur_work_path + wjm + MusicTalent.p_def_doc_suffix;
            return sFullName;
        }
        /// <summary>
        /// Encodes a non-negative number as a MIDI variable-length quantity in hex: seven bits per
        /// byte, most significant first, with the high bit set on every byte except the last. 96
        /// gives "60", 200 gives 72 and then 1, written "8148", and 0 gives "00".
        /// </summary>
        public static string GetVarHexFromDec(int num)
        {
            int nRest = num;
            int nLow, nByte;
            string sHex;
            int nSeqn = 0;
            sHex = "";
            while (true)
            {
                nLow = nRest % 128;
                if (nSeqn == 0)
                {
                    nByte = nLow;
                }
                else
                {
                    nByte = 128 + nLow;
                }
                sHex = MusicTalent.GetHexFromDec(nByte).Substring(14, 2) + sHex;
                nRest = (nRest - nLow) / 128;
                if (nRest == 0)
                {
                    break;
                }
                nSeqn++;
            }
            return sHex;
        }
        /// <summary>
        /// Uppercase hex of a non-negative number, left-padded with zeros to 16 characters. Callers
        /// take the low bytes with Substring, for example characters 14-15 for one byte or 8-15 for
        /// four. 255 gives "00000000000000FF".
        /// </summary>
        public static string GetHexFromDec(int num)
        {
            int nRest, nLow;
            string sHex = "";
            nRest = num;
            do
            {
                nLow = nRest % 16;
                sHex = MusicTalent.GetHex1FromDec(nLow) + sHex;
                nRest = (nRest - nLow) / 16;
            } while (nRest != 0);
            sHex = sHex.PadLeft(16, '0');
            return sHex;
        }
        /// <summary>
        /// One hex digit: 0-9 as text, and 10-15 as 'A'-'F' through n + 55 (10 + 55 = 65, which is
        /// 'A').
        /// </summary>
        public static string GetHex1FromDec(int n)
        {
            System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
            byte[] bt = new byte[1];
            string sHex;
            if (n < 10)
            {
                sHex = n.ToString();
            }
            else
            {
                bt[0] = Convert.ToByte(Convert.ToChar(n + 55));
                sHex = ascii.GetString(bt);
            }
            return sHex;
        }
        /// <summary>
        /// Low byte of n as two hex digits: 300 gives "2C", because 300 = 0x12C.
        /// </summary>
        public static string GetHex2FromDec(int n)
        {
            string sHex = MusicTalent.GetHexFromDec(n);
            sHex = sHex.Substring(14, 2);
            return sHex;
        }
        /// <summary>
        /// Parses uppercase hex from right to left. Digits subtract 48, and letters subtract a
        /// further 7, so 'A' (65) becomes 10 and "0927C0" gives 600000. Lowercase letters and other
        /// characters are not read as hex and give other numbers.
        /// </summary>
        public static int GetDecFromHex(string hex)
        {
            System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
            byte[] bt;
            int nValue, nWeight, i, nDigit;
            int nLen = hex.Length;
            nValue = 0;
            nWeight = 1;
            for (i = nLen - 1; i >= 0; i--)
            {
                string sDigit = hex.Substring(i, 1);
                bt = ascii.GetBytes(sDigit);
                nDigit = Convert.ToInt16(bt[0]);
                nDigit -= 48;
                if (nDigit > 10)
                {
                    nDigit -= 7;
                }
                nValue += nWeight * nDigit;
                nWeight *= 16;
            }
            return nValue;
        }
        /// <summary>
        /// Splits "group=value" items into two parts joined by "=&gt;". The first part lists the
        /// groups, each followed by a comma. The second holds "NNN=value" for items that have a
        /// value or an '=', numbered from 1. "001-004=2,005-008," gives
        /// "001-004,005-008,=&gt;001=2,".
        /// </summary>
        public static string get_seperated_track_group_info(string track_groups)
        {
            string sGroup, sItem;
            string sGroups = "";
            string sValues = "";
            int i;
            int nCount = MusicTalent.CountOfString(track_groups, ",");
            for (i = 0; i < nCount; i++)
            {
                sItem = MusicTalent.GetColumn(track_groups, i, ",");
                sGroup = MusicTalent.GetColumn(sItem, 0, "=");
                sGroups = sGroups + sGroup + ",";
                sItem = MusicTalent.GetColumn(sItem, 1, "=");
                if (sItem != "" || track_groups.IndexOf(sGroup + "=") >= 0)
                {
                    sValues = sValues + (i + 1).ToString().PadLeft(3, '0') + "=" + sItem + ",";
                }
            }
            return sGroups + "=>" + sValues;
        }
        /// <summary>
        /// Reverses the split: for each group in s, "=value" is appended when t has a non-empty
        /// value under the group's 1-based three-digit number. s "001-004,005-008," with t "001=2,"
        /// gives "001-004=2,005-008,".
        /// </summary>
        public static string get_combined_track_group_info(string s, string t)
        {
            string sGroup, sItem, sNo, sValue;
            string sResult = "";
            int i, j, nPos;
            int nGroupCount = MusicTalent.CountOfString(s, ",");
            int nValueCount = MusicTalent.CountOfString(t, ",");
            for (i = 0; i < nGroupCount; i++)
            {
                sGroup = MusicTalent.GetColumn(s, i, ",");
                sResult += sGroup;
                // Quick pre-check with IndexOf. It can also match inside a value; the loop below
                // then finds no item.
                nPos = t.IndexOf((i + 1).ToString().PadLeft(3, '0'));
                if (nPos >= 0)
                {
                    for (j = 0; j < nValueCount; j++)
                    {
                        sItem = MusicTalent.GetColumn(t, j, ",");
                        sNo = MusicTalent.GetColumn(sItem, 0, "=");
                        if (sNo == (i + 1).ToString().PadLeft(3, '0'))
                        {
                            sValue = MusicTalent.GetColumn(sItem, 1, "=");
                            if (sValue != "")
                            {
                                sResult = sResult + "=" + sValue;
                            }
                            break;
                        }
                    }
                }
                sResult += ",";
            }
            return sResult;
        }
        /// <summary>
        /// True when the current child form's textBox2, the input point, is visible and wider than
        /// 1. Otherwise it either makes the box visible at width 8 and still returns true, or
        /// returns false, with a message if asked.
        /// </summary>
        public static bool is_have_input_point(bool is_need_set_to_input, bool is_need_prompt)
        {
            bool has_input_point = true;
            int nCur_child_form_seqn = MusicTalent.p_cur_child_form_seqn;
            if (MusicTalent.p_child_form_names[nCur_child_form_seqn].textBox2.Width <= 1 ||
                !MusicTalent.p_child_form_names[nCur_child_form_seqn].textBox2.Visible)
            {
                if (is_need_set_to_input)
                {
                    MusicTalent.p_child_form_names[nCur_child_form_seqn].textBox2.Width = 8;
                    MusicTalent.p_child_form_names[nCur_child_form_seqn].textBox2.Visible = true;
                }
                else
                {
                    has_input_point = false;
                    if (is_need_prompt)
                    {
                        MessageBox.Show("没有输入点不能输入,请在屏幕上要输入的位置点击一下!");
                    }
                }
            }
            return has_input_point;
        }
        /// <summary>
        /// Collects items from the track list boxes of the given tracks (all 200 when track_nos is
        /// empty) that pass a position filter and a name-prefix filter, and returns them as
        /// '@'-joined text. Start and end both 0 take everything. A start of -1 takes the names
        /// listed in p_selected_ctl_names. Any other negative start takes nothing. Items come out
        /// in track-list order and then list-box order.
        /// </summary>
        public static string[] GetSortedSoundControlNames(string ctlNameStartWith, string track_nos, int start_pos_x, int end_pos_x,
            bool is_need_beat_info, bool is_need_level_info, bool is_need_left_decorate_dy, int start_track_no)
        {
            int i, nTrackNo, nStartWithCount, nTrackCount, nCtlType, nItem, nItemCount, nFound, nCtlCount, nPosX, nWidth, nEndX;
            int nCur_child_form_seqn = MusicTalent.p_cur_child_form_seqn;
            nCtlCount = MusicTalent.p_child_form_names[nCur_child_form_seqn].panel1.Controls.Count;
            int nItemTrackNo;
            string sPosInfo, sItem, sCtlName, sTrackNo, sExtInfo, sTrackNos, sDecoratedType;
            string sSep = "@";
            string[] arrItem, arrPos, arrStartWith;
            string[] arrFound = new string[nCtlCount];
            bool is_selected;
            MyControls.UserControl1 ctl1;
            MyControls.UserControl2 ctl2;
            nStartWithCount = MusicTalent.CountOfString(ctlNameStartWith, ",");
            arrStartWith = ctlNameStartWith.Split(',');
            nFound = 0;
            sTrackNos = "," + track_nos + ",";
            // An empty track list becomes Main's full list. Its leading comma gives an empty first
            // field, which is skipped below.
            if (sTrackNos == ",,")
            {
                sTrackNos = "," + MusicTalent.p_all_tracks_nos;
            }
            nTrackCount = MusicTalent.CountOfString(sTrackNos, ",");
            for (int t = 0; t < nTrackCount; t++)
            {
                sTrackNo = MusicTalent.GetColumn(sTrackNos, t, ",");
                if (sTrackNo != "")
                {
                    nTrackNo = MusicTalent.MyConvertToInt32(sTrackNo);
                    nItemCount = MusicTalent.p_ListBoxS[nTrackNo].Items.Count;
                    for (nItem = 0; nItem < nItemCount; nItem++)
                    {
                        is_selected = false;
                        sItem = MusicTalent.p_ListBoxS[nTrackNo].Items[nItem].ToString();
                        // Each item must contain '@'; an item without one makes arrItem[1] throw.
                        arrItem = sItem.Split('@');
                        sPosInfo = arrItem[0];
                        sCtlName = arrItem[1];
                        arrPos = sPosInfo.Split(',');
                        nPosX = 0;
                        nWidth = 0;
                        nItemTrackNo = 0;
                        // Positions need at least four fields. A shorter item counts as x 0, width
                        // 0, on track 0.
                        if (arrPos.Length >= 4)
                        {
                            nItemTrackNo = MusicTalent.MyConvertToInt32(arrPos[0]);
                            nPosX = MusicTalent.MyConvertToInt32(arrPos[1]);
                            nWidth = MusicTalent.MyConvertToInt32(arrPos[3]);
                        }
                        sExtInfo = "0";
                        if (arrPos.Length >= 5)
                        {
                            sExtInfo = arrPos[4];
                        }
                        nEndX = nPosX + nWidth;
                        // Overlap test: an item at x 100 with width 20 is taken for the range 110
                        // to 300, since 120 >= 110 and 100 <= 300. A 0 at either end of the range
                        // leaves that side open.
                        if (start_pos_x == 0 && end_pos_x == 0)
                        {
                            is_selected = true;
                        }
                        else if (start_pos_x >= 0)
                        {
                            if (MusicTalent.p_is_in_sync_mode)
                            {
                                if ((nEndX >= start_pos_x || start_pos_x == 0) && (nPosX <= end_pos_x || end_pos_x == 0))
                                {
                                    is_selected = true;
                                }
                            }
                            else if (nItemTrackNo == start_track_no)
                            {
                                if ((nEndX >= start_pos_x || start_pos_x == 0) && (nPosX <= end_pos_x || end_pos_x == 0))
                                {
                                    is_selected = true;
                                }
                            }
                            else if (nItemTrackNo > start_track_no)
                            {
                                is_selected = true;
                            }
                        }
                        else if (start_pos_x == -1 && MusicTalent.p_selected_ctl_names.IndexOf(sCtlName) >= 0)
                        {
                            is_selected = true;
                        }
                        // Name prefixes come from a comma list, so "SOUND,INSTRUMENT," keeps names
                        // that start with either. The trailing comma gives an empty last prefix,
                        // but CountOfString stops the loop before reaching it.
                        if (is_selected && ctlNameStartWith != "")
                        {
                            is_selected = false;
                            for (i = 0; i < nStartWithCount; i++)
                            {
                                if (sCtlName.IndexOf(arrStartWith[i]) == 0)
                                {
                                    is_selected = true;
                                    break;
                                }
                            }
                        }
                        if (is_selected)
                        {
                            // Output field order: track, x, name, extra ("0" when missing), then
                            // the third position field.
                            sItem = arrPos[0] + sSep + arrPos[1] + sSep + sCtlName + sSep + sExtInfo + sSep + arrPos[2];
                            nCtlType = MusicTalent.GetTypeOfControl(sCtlName);
                            // Level info adds three fields: for a sound, its level, accidental and
                            // symbol; for an instrument, its base tone and two empty fields;
                            // otherwise three empty fields, so every item has the same field
                            // count.
                            if (is_need_level_info)
                            {
                                if (nCtlType == MusicTalent.p_const_type_sound)
                                {
                                    ctl1 = (MyControls.UserControl1)MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn].panel1.Controls[sCtlName];
                                    sItem = sItem + sSep + ctl1.Sound_level + sSep + ctl1.Half_Up_Down + sSep + ctl1.MusicSymbol;
                                }
                                else if (nCtlType == MusicTalent.p_const_type_instrument)
                                {
                                    ctl2 = (MyControls.UserControl2)MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn].panel1.Controls[sCtlName];
                                    sItem = sItem + sSep + ctl2.BaseTone.ToString() + sSep + sSep;
                                }
                                else
                                {
                                    sItem = sItem + sSep + sSep + sSep;
                                }
                            }
                            // Decoration info adds three more fields, filled only for sound
                            // controls whose left decoration type is "DY".
                            if (is_need_left_decorate_dy)
                            {
                                if (nCtlType == MusicTalent.p_const_type_sound)
                                {
                                    ctl1 = (MyControls.UserControl1)MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn].panel1.Controls[sCtlName];
                                    sDecoratedType = ctl1.LeftDecoratedType;
                                    if (sDecoratedType == "DY")
                                    {
                                        sItem = sItem + sSep + "L" + sDecoratedType + "=" + ctl1.LeftDecoratedSound_Symbol +
                                            sSep + ctl1.LeftDecoratedSound_Level + sSep + ctl1.LeftHalf_Up_Down;
                                    }
                                    else
                                    {
                                        sItem = sItem + sSep + sSep + sSep;
                                    }
                                }
                                else
                                {
                                    sItem = sItem + sSep + sSep + sSep;
                                }
                            }
                            arrFound[nFound] = sItem;
                            // While p_is_show_5lines is set, the last instrument item found is
                            // kept in p_last_instrument_info2.
                            if (nCtlType == MusicTalent.p_const_type_instrument && MusicTalent.p_is_show_5lines)
                            {
                                MusicTalent.p_last_instrument_info2 = sItem;
                            }
                            nFound++;
                        }
                    }
                }
            }
            // The working array was sized to the panel's control count, and only the filled part
            // is copied out.
            string[] arrResult = new string[nFound];
            Array.Copy(arrFound, 0, arrResult, 0, nFound);
            return arrResult;
        }
        /// <summary>
        /// Same output as GetSoundValueAndSpeed, but the note is given directly as a semitone
        /// offset from tone_base, with no rest handling.
        /// </summary>
        public static string GetSoundValueAndSpeed2(int tone_base, int delta_time_per_beat4, int nStdSoundValue, int time_value,
            int AttachingPoint, int sound_volume, int first_beats_per_minute, int cur_beats_per_minute)
        {
            int nSound, nVolume;
            int nTime = time_value;
            if (cur_beats_per_minute != first_beats_per_minute && cur_beats_per_minute != 0 && first_beats_per_minute != 0)
            {
                nTime = (int)(time_value * (first_beats_per_minute * 1d / cur_beats_per_minute));
            }
            nVolume = sound_volume;
            nSound = tone_base;
            nSound += nStdSoundValue;
            if (AttachingPoint != 0)
            {
                nTime += nTime / 2;
            }
            string sSoundAndVolume = MusicTalent.GetHex2FromDec(nSound);
            sSoundAndVolume += MusicTalent.GetHex2FromDec(nVolume);
            string sTime = MusicTalent.GetVarHexFromDec(nTime);
            return sSoundAndVolume + sTime;
        }
        /// <summary>
        /// Builds the note text that GetMidiBodyMidi reads: note (2 hex digits), velocity (2 hex
        /// digits), then the duration as a variable-length quantity. The note is tone_base +
        /// MyGetStdSound. Tone 60, degree 1 with no accidentals, 96 ticks and volume 64 give
        /// "3C4060".
        /// </summary>
        public static string GetSoundValueAndSpeed(int tone_base, int delta_time_per_beat4, int Sound_No, string up_down8, string up_down_half,
            int time_value, int AttachingPoint, int sound_volume, int first_beats_per_minute, int cur_beats_per_minute)
        {
            int nSound, nVolume;
            int nTime = time_value;
            // Tempo rescaling: with first 100 and current 120, 96 ticks become (int)(96 * 100 /
            // 120) = 80.
            if (cur_beats_per_minute != first_beats_per_minute && cur_beats_per_minute != 0 && first_beats_per_minute != 0)
            {
                nTime = (int)(time_value * (first_beats_per_minute * 1d / cur_beats_per_minute));
            }
            nVolume = sound_volume;
            // A rest still produces a note event, silent at velocity 0, on the pitch MyGetStdSound
            // gives for degree 0.
            if (Sound_No == 0)
            {
                nVolume = 0;
            }
            nSound = tone_base;
            nSound += MusicTalent.MyGetStdSound(Sound_No, up_down8, up_down_half);
            // Any non-zero AttachingPoint adds half once, so 96 becomes 144 whether the value is 1
            // or 2.
            if (AttachingPoint != 0)
            {
                nTime += nTime / 2;
            }
            string sSoundAndVolume = MusicTalent.GetHex2FromDec(nSound);
            sSoundAndVolume += MusicTalent.GetHex2FromDec(nVolume);
            string sTime = MusicTalent.GetVarHexFromDec(nTime);
            return sSoundAndVolume + sTime;
        }
        /// <summary>
        /// Semitone offset of a scale degree from the tonic: (n - 1) * 2, minus one from degree 4
        /// up, so degrees 1 to 7 give 0, 2, 4, 5, 7, 9, 11. The octave text is a number, or A, B, C
        /// for -1, -2, -3 octaves. A half-step text of "1" raises by one and "A" lowers by one.
        /// Degree 0 becomes degree 1 three octaves down, -36.
        /// </summary>
        public static int MyGetStdSound(int nSound_No, string sUp_Down8, string sHalf_Up_Down)
        {
            int nStdSound = 0;
            int nSoundNo = nSound_No;
            int nStep;
            string sUpDown8 = sUp_Down8.ToUpper();
            int nLevel = 0;
            if (sUpDown8 != "")
            {
                if ("ABC".IndexOf(sUpDown8) >= 0)
                {
                    nLevel = -1 * ("ABC".IndexOf(sUpDown8) + 1);
                }
                else
                {
                    nLevel = Convert.ToInt16(sUpDown8);
                }
            }
            if (nSound_No == 0)
            {
                nSoundNo = 1;
                nLevel = -3;
            }
            nStdSound += nLevel * 12;
            nStep = (nSoundNo - 1) * 2;
            if (nSoundNo >= 4)
            {
                nStep--;
            }
            nStdSound += nStep;
            if (sHalf_Up_Down == "1")
            {
                nStdSound++;
            }
            else if (sHalf_Up_Down == "A")
            {
                nStdSound--;
            }
            return nStdSound;
        }
        /// <summary>
        /// Looks in the default printer's paper list for a paper whose kind name matches pk without
        /// case, such as "A4". With no valid printer, or no match, it returns an A4 PaperSize built
        /// with 793 by 1122.
        /// </summary>
        public static System.Drawing.Printing.PaperSize MyGetDefaultPaperSize(string pk)
        {
            System.Drawing.Printing.PageSettings ps0 = new PageSettings();
            System.Drawing.Printing.PaperSize ps;
            ps = new PaperSize("A4", 793, 1122);

            if (ps0.PrinterSettings.IsValid)//应先检查可用性
            {
                foreach (PaperSize p2 in ps0.PrinterSettings.PaperSizes)
                {
                    if (p2.Kind.ToString().ToUpper() == pk.ToUpper())
                    {
                        ps = p2;
                        break;
                    }
                }
            }
            return ps;
        }//查找默认的PaperSize
        /// <summary>
        /// Writes the current child form's score to wjm with BinaryFormatter. First comes one
        /// options record of "[name]=value" lines, then one record per panel control in panel
        /// order, with the record class chosen by GetTypeOfControl. Other controls are not written.
        /// Left and Top are stored with the scroll offsets added. An existing file is first copied
        /// to a .BAK file, which is deleted only after success.
        /// </summary>
        public static bool SaveToFile(string wjm)//写盘,按文件格式存盘
        {
            // Any name that contains the default short name, in any case, is refused. The check
            // looks at the whole path, folder included.
            if (wjm.ToUpper().IndexOf(MusicTalent.p_def_doc_short_name.ToUpper()) >= 0)
            {
                MessageBox.Show("文件名开头不能与模板相同,请使用文件下的另存为功能另取文件名,开头不能为:" + MusicTalent.p_def_doc_short_name);
                return false;
            }
            if (wjm.IndexOf(",") >= 0)
            {
                MessageBox.Show("文件名不能有逗号:" + wjm);
                return false;
            }
            bool sta = false;
            bool is_need_to_del_bak = false;
            // "D:\Songs\Tune.zqx" gives "D:\Songs\TUNE.BAK" (the folder keeps its case, which
            // matters where paths are case-sensitive). A name without ".ZQX" gets ".BAK" added.
            string wjm_bak = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(wjm), MusicTalent.GetColumn(System.IO.Path.GetFileName(wjm).ToUpper(), 0, ".ZQX") + ".BAK");
            if (System.IO.File.Exists(wjm))
            {
                // The backup overwrites any earlier .BAK of the same name.
                System.IO.File.Copy(wjm, wjm_bak, true);
                is_need_to_del_bak = true;
            }
            System.IO.Stream stream = null;
            try
            {
                string CtlName;
                int nCur_child_form_seqn = MusicTalent.p_cur_child_form_seqn;

                BinaryFormatter formatter = new BinaryFormatter();
                // FileMode.Create truncates the original file at once, which is why the backup is
                // made first.
                stream =
                    new System.IO.FileStream(wjm, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);

                // Set here and reset at the end on every path that reaches it, including a caught
                // failure.
                p_is_saving = true;

                int HScrollValue = 0, VScrollValue = 0;

                // Adding the scroll offsets makes stored positions independent of how far the
                // panel is scrolled when saving.
                HScrollValue = MusicTalent.p_child_form_names[nCur_child_form_seqn].panel1.HorizontalScroll.Value;
                VScrollValue = MusicTalent.p_child_form_names[nCur_child_form_seqn].panel1.VerticalScroll.Value;

                // Each option is one "[name]=value" line ended by p_sReturn, the form GetParaValue
                // reads back by name.
                Option_Info_SAVE_New op0 = new Option_Info_SAVE_New();
                op0.s_OptionInfo = "";
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_pos_y1_mod_by]=" + MusicTalent.p_pos_y1_mod_by.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_pos_y2_mod_by]=" + MusicTalent.p_pos_y2_mod_by.ToString() + MusicTalent.p_sReturn;

                op0.s_OptionInfo = op0.s_OptionInfo + "[p_is_section_in_same_column]=" + MusicTalent.p_is_section_in_same_column.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_is_hide_prompt]=" + MusicTalent.p_is_hide_prompt.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_is_hide_sound]=" + MusicTalent.p_is_hide_sound.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_is_hide_space]=" + MusicTalent.p_is_hide_space.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_is_hide_page_break]=" + MusicTalent.p_is_hide_page_break.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_word_lines]=" + MusicTalent.p_word_lines.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_fivelines_lines]=" + MusicTalent.p_fivelines_lines.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_dlt_y_for_5flines]=" + MusicTalent.p_dlt_y_for_5flines.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_print_enlarge_rate]=" + MusicTalent.p_print_enlarge_rate.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_print_margin_left]=" + MusicTalent.p_print_margin_left.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_print_margin_top]=" + MusicTalent.p_print_margin_top.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_print_margin_right]=" + MusicTalent.p_print_margin_right.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_print_margin_bottom]=" + MusicTalent.p_print_margin_bottom.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_print_is_landscape]=" + MusicTalent.p_print_is_landscape.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_print_papersize_width]=" + MusicTalent.p_print_papersize_width.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_print_papersize_height]=" + MusicTalent.p_print_papersize_height.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_print_papersize_papername]=" + MusicTalent.p_print_papersize_papername.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_print_papersize_kind]=" + MusicTalent.p_print_papersize_kind.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_page_count]=" + MusicTalent.p_page_count.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_label99_tag]=" + MusicTalent.p_label99_tag + MusicTalent.p_sReturn;
                // Booleans without ToString() are still converted by string concatenation, giving
                // "True" or "False" like the others.
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_is_section_auto_create]=" + MusicTalent.p_is_section_auto_create + MusicTalent.p_sReturn; 
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_tracks_that_section_not_auto_create]=" + MusicTalent.p_tracks_that_section_not_auto_create + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_tracks_that_section_not_in_same_column]=" + MusicTalent.p_tracks_that_section_not_in_same_column + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_track_groups_that_section_should_in_same_column]=" + MusicTalent.p_track_groups_that_section_should_in_same_column + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_track_groups_that_section_should_in_same_time]=" + MusicTalent.p_track_groups_that_section_should_in_same_time + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_track_groups_dlt_x_values]=" + MusicTalent.p_track_groups_dlt_x_values + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_track_groups_repeat_times]=" + MusicTalent.p_track_groups_repeat_times + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_tracks_which_are_empty]=" + MusicTalent.p_tracks_which_are_empty + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_track_nos_which_have_diff_word_lines]=" + MusicTalent.p_track_nos_which_have_diff_word_lines + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_is_need_arrange_by_same_time]=" + MusicTalent.p_is_need_arrange_by_same_time + MusicTalent.p_sReturn;

                op0.s_OptionInfo = op0.s_OptionInfo + "[p_is_using_mono_color]=" + MusicTalent.p_is_using_mono_color.ToString() + MusicTalent.p_sReturn;
                // Colors are stored as ARGB integers from ToArgb.
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_def1_cForeColor_Symbol]=" + MusicTalent.p_def1_cForeColor_Symbol.ToArgb().ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_def1_cForeColor_Word]=" + MusicTalent.p_def1_cForeColor_Word.ToArgb().ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_def1_cForeColor_UnderScore]=" + MusicTalent.p_def1_cForeColor_UnderScore.ToArgb().ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_def1_cForeColor_LeftDecorate]=" + MusicTalent.p_def1_cForeColor_LeftDecorate.ToArgb().ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_def1_cForeColor_RightDecorate]=" + MusicTalent.p_def1_cForeColor_RightDecorate.ToArgb().ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_def2_cForeColor_Word]=" + MusicTalent.p_def2_cForeColor_Word.ToArgb().ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_def3_cLineColor]=" + MusicTalent.p_def3_cLineColor.ToArgb().ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_def4_cForeColor_Word]=" + MusicTalent.p_def4_cForeColor_Word.ToArgb().ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_def5_cLabelForeColor]=" + MusicTalent.p_def5_cLabelForeColor.ToArgb().ToString() + MusicTalent.p_sReturn;

                op0.s_OptionInfo = op0.s_OptionInfo + "[p_cur_distance_for_symbols]=" + MusicTalent.p_cur_distance_for_symbols.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_page_no_of_first_page]=" + MusicTalent.p_page_no_of_first_page.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_manual_page_count]=" + MusicTalent.p_manual_page_count.ToString() + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_page_no_format]=" + MusicTalent.p_page_no_format + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_page_no_lr_arrangement]=" + MusicTalent.p_page_no_lr_arrangement + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_page_no_dlt_y_from_bottom_margin]=" + MusicTalent.p_page_no_dlt_y_from_bottom_margin.ToString() + MusicTalent.p_sReturn;

                string p_track_remark_text_all = "";
                int xi;
                // All 200 remark texts go on one line as "index:text,". A null text adds nothing
                // after the colon, and a comma inside a text is written as it is.
                for (xi = 0; xi < MusicTalent.p_max_tracks_count; xi++)
                {
                    p_track_remark_text_all = p_track_remark_text_all + xi.ToString() + ":" + MusicTalent.p_track_remark_text[xi] + ",";
                }

                op0.s_OptionInfo = op0.s_OptionInfo + "[p_track_remark_text]=" + p_track_remark_text_all + MusicTalent.p_sReturn;
                op0.s_OptionInfo = op0.s_OptionInfo + "[p_track_remark_left]=" + MusicTalent.p_track_remark_left.ToString() + MusicTalent.p_sReturn;
                formatter.Serialize(stream, op0);
                //以下写其它内容 After Option_Info************************************
                frmMain.toolStripProgressBar1.Value = 0;
                frmMain.toolStripProgressBar1.Maximum = MusicTalent.p_child_form_names[nCur_child_form_seqn].panel1.Controls.Count;

                // DoEvents inside the loop keeps the window painting while p_is_saving is true.
                foreach (Control obj in MusicTalent.p_child_form_names[nCur_child_form_seqn].panel1.Controls)
                {
                    System.Windows.Forms.Application.DoEvents();
                    frmMain.toolStripProgressBar1.Value = frmMain.toolStripProgressBar1.Value + 1;
                    CtlName = obj.Name;
                    // GetTypeOfControl decides both the record class and the cast, so a control's
                    // name has to match its control class.
                    if (MusicTalent.GetTypeOfControl(CtlName) == MusicTalent.p_const_type_sound)
                    {
                        MyControls.UserControl1 c_ctl_1;
                        MusicSong_Detail_Save_New c_ctl_save_1 =
                            new MusicSong_Detail_Save_New();
                        c_ctl_1 = (MyControls.UserControl1)obj;
                        c_ctl_save_1.Sound_level = c_ctl_1.Sound_level;
                        c_ctl_save_1.MusicSymbol = c_ctl_1.MusicSymbol;
                        c_ctl_save_1.DevidedBy = c_ctl_1.DevidedBy;
                        c_ctl_save_1.DevidedByBak = c_ctl_1.DevidedByBak;

                        c_ctl_save_1.Name = c_ctl_1.Name;
                        // A null Tag is saved as "", so the record field is never null.
                        if (c_ctl_1.Tag != null)
                        {
                            c_ctl_save_1.Tag = c_ctl_1.Tag.ToString();
                        }
                        else
                        {
                            c_ctl_save_1.Tag = "";
                        }
                        c_ctl_save_1.Left = c_ctl_1.Left;
                        c_ctl_save_1.Top = c_ctl_1.Top;
                        c_ctl_save_1.Width = c_ctl_1.Width;
                        c_ctl_save_1.Height = c_ctl_1.Height;
                        c_ctl_save_1.Left = c_ctl_save_1.Left + HScrollValue;
                        c_ctl_save_1.Top = c_ctl_save_1.Top + VScrollValue;

                        c_ctl_save_1.AttachingPoint = c_ctl_1.AttachingPoint;
                        c_ctl_save_1.Half_Up_Down = c_ctl_1.Half_Up_Down;
                        c_ctl_save_1.HideWords = c_ctl_1.HideWords;
                        c_ctl_save_1.LeftDecoratedSound_Symbol =
                            c_ctl_1.LeftDecoratedSound_Symbol;
                        c_ctl_save_1.LeftDecoratedSound_Level =
                            c_ctl_1.LeftDecoratedSound_Level;
                        c_ctl_save_1.LeftDecoratedSound_DevidedBy =
                            c_ctl_1.LeftDecoratedSound_DevidedBy;
                        c_ctl_save_1.LeftDecoratedSound_remark = c_ctl_1.LeftDecoratedSound_remark;

                        c_ctl_save_1.LeftSound_Volume = c_ctl_1.LeftSound_Volume;
                        c_ctl_save_1.LeftHalf_Up_Down = c_ctl_1.LeftHalf_Up_Down;
                        c_ctl_save_1.LeftDecoratedType = c_ctl_1.LeftDecoratedType;

                        c_ctl_save_1.RightDecoratedSound_Symbol =
                            c_ctl_1.RightDecoratedSound_Symbol;
                        c_ctl_save_1.RightDecoratedSound_Level =
                            c_ctl_1.RightDecoratedSound_Level;
                        c_ctl_save_1.RightDecoratedSound_DevidedBy =
                            c_ctl_1.RightDecoratedSound_DevidedBy;
                        c_ctl_save_1.RightDecoratedSound_remark =
                            c_ctl_1.RightDecoratedSound_remark;
                        c_ctl_save_1.RightSound_Volume = c_ctl_1.RightSound_Volume;
                        c_ctl_save_1.RightHalf_Up_Down = c_ctl_1.RightHalf_Up_Down;
                        c_ctl_save_1.RightDecoratedType = c_ctl_1.RightDecoratedType;
                        c_ctl_save_1.Top_Sound_Remark1 = c_ctl_1.Top_Sound_Remark1;
                        c_ctl_save_1.Top_Sound_Remark2 = c_ctl_1.Top_Sound_Remark2;
                        c_ctl_save_1.Word1 = c_ctl_1.Word1;
                        c_ctl_save_1.Word2 = c_ctl_1.Word2;
                        c_ctl_save_1.Word3 = c_ctl_1.Word3;
                        c_ctl_save_1.Word4 = c_ctl_1.Word4;
                        c_ctl_save_1.Word5 = c_ctl_1.Word5;
                        c_ctl_save_1.Word6 = c_ctl_1.Word6;
                        c_ctl_save_1.LeftArcHeight = c_ctl_1.LeftArcHeight;
                        c_ctl_save_1.RightArcHeight = c_ctl_1.RightArcHeight;
                        c_ctl_save_1.LabelFont = c_ctl_1.LabelFont;

                        c_ctl_save_1.ForeColor_LeftDecorate = c_ctl_1.ForeColor_LeftDecorate;
                        c_ctl_save_1.ForeColor_RightDecorate = c_ctl_1.ForeColor_RightDecorate;
                        c_ctl_save_1.ForeColor_Symbol = c_ctl_1.ForeColor_Symbol;
                        c_ctl_save_1.ForeColor_UnderScore = c_ctl_1.ForeColor_UnderScore;
                        c_ctl_save_1.ForeColor_Word = c_ctl_1.ForeColor_Word;

                        c_ctl_save_1.Sound_symbol_top = c_ctl_1.Sound_symbol_top;
                        formatter.Serialize(stream, c_ctl_save_1);
                    }
                    else if (MusicTalent.GetTypeOfControl(CtlName) == MusicTalent.p_const_type_instrument)
                    {
                        MyControls.UserControl2 c_ctl_2;
                        Instrument_Info_SAVE_Old c_ctl_save_2 = new Instrument_Info_SAVE_Old();
                        c_ctl_2 = (MyControls.UserControl2)obj;
                        c_ctl_save_2.BaseTone = c_ctl_2.BaseTone;
                        c_ctl_save_2.BigBaseTone = c_ctl_2.BigBaseTone;
                        c_ctl_save_2.InstrumentNo = c_ctl_2.InstrumentNo;
                        c_ctl_save_2.BeatStruct = c_ctl_2.BeatStruct;
                        c_ctl_save_2.BeatsPerMinute = c_ctl_2.BeatsPerMinute;

                        c_ctl_save_2.Name = c_ctl_2.Name;
                        if (c_ctl_2.Tag != null)
                        {
                            c_ctl_save_2.Tag = c_ctl_2.Tag.ToString();
                        }
                        else
                        {
                            c_ctl_save_2.Tag = "";
                        }
                        c_ctl_save_2.Left = c_ctl_2.Left;
                        c_ctl_save_2.Top = c_ctl_2.Top;
                        c_ctl_save_2.Width = c_ctl_2.Width;
                        c_ctl_save_2.Height = c_ctl_2.Height;
                        c_ctl_save_2.Left = c_ctl_save_2.Left + HScrollValue;
                        c_ctl_save_2.Top = c_ctl_save_2.Top + VScrollValue;
                       
                        c_ctl_save_2.ForeColor_Word = c_ctl_2.ForeColor_Word;
                        
                        formatter.Serialize(stream, c_ctl_save_2);
                    }

                    else if (MusicTalent.GetTypeOfControl(CtlName) == MusicTalent.p_const_type_section || MusicTalent.GetTypeOfControl(CtlName) == MusicTalent.p_const_type_group)
                    {
                        MyControls.UserControl3 c_ctl_3;
                        Section_Info_SAVE_Old c_ctl_save_3 = new Section_Info_SAVE_Old();
                        c_ctl_3 = (MyControls.UserControl3)obj;
                        c_ctl_save_3.SectionName = c_ctl_3.SectionName;
                        c_ctl_save_3.RepeatTimes = c_ctl_3.RepeatTimes;

                        c_ctl_save_3.Name = c_ctl_3.Name;
                        if (c_ctl_3.Tag != null)
                        {
                            c_ctl_save_3.Tag = c_ctl_3.Tag.ToString();
                        }
                        else
                        {
                            c_ctl_save_3.Tag = "";
                        }
                        c_ctl_save_3.Left = c_ctl_3.Left;
                        c_ctl_save_3.Top = c_ctl_3.Top;
                        c_ctl_save_3.Left = c_ctl_save_3.Left + HScrollValue;
                        c_ctl_save_3.Top = c_ctl_save_3.Top + VScrollValue;

                        c_ctl_save_3.Width = c_ctl_3.Width;
                        c_ctl_save_3.Height = c_ctl_3.Height;
                        c_ctl_save_3.LineColor = c_ctl_3.LineColor;
                        c_ctl_save_3.LabelFont = c_ctl_3.LabelFont;

                        formatter.Serialize(stream, c_ctl_save_3);
                    }
                    else if (MusicTalent.GetTypeOfControl(CtlName) == MusicTalent.p_const_type_graphic)
                    {
                        MyControls.UserControl4 c_ctl_4;
                        Graphic_Info_SAVE_New c_ctl_save_4 = new Graphic_Info_SAVE_New();
                        c_ctl_4 = (MyControls.UserControl4)obj;
                        c_ctl_save_4.Graphic_Name = c_ctl_4.Graphic_Name;
                        
                        c_ctl_save_4.Name = c_ctl_4.Name;
                        if (c_ctl_4.Tag != null)
                        {
                            c_ctl_save_4.Tag = c_ctl_4.Tag.ToString();
                        }
                        else
                        {
                            c_ctl_save_4.Tag = "";
                        }
                        c_ctl_save_4.Left_Ctl_Name = c_ctl_4.Left_Ctl_Name;
                        c_ctl_save_4.Right_Ctl_Name = c_ctl_4.Right_Ctl_Name;
                        c_ctl_save_4.Width = c_ctl_4.Width;
                        c_ctl_save_4.Height = c_ctl_4.Height;
                        c_ctl_save_4.VerticalDistanceFromLeftCtl = c_ctl_4.VerticalDistanceFromLeftCtl;
                        c_ctl_save_4.Left = c_ctl_4.Left;
                        c_ctl_save_4.Top = c_ctl_4.Top;
                        c_ctl_save_4.Left = c_ctl_save_4.Left + HScrollValue;
                        c_ctl_save_4.Top = c_ctl_save_4.Top + VScrollValue;
                        c_ctl_save_4.ForeColor_Word = c_ctl_4.ForeColor_Word;
                        formatter.Serialize(stream, c_ctl_save_4);
                    }
                    else if (MusicTalent.GetTypeOfControl(CtlName) == MusicTalent.p_const_type_remark)//文本,标注
                    {
                        MyControls.UserControl5 c_ctl_5;
                        Label_Info_SAVE_New c_ctl_save_5 = new Label_Info_SAVE_New();
                        c_ctl_5 = (MyControls.UserControl5)obj;
                        c_ctl_save_5.Name = c_ctl_5.Name;

                        if (c_ctl_5.Tag != null)
                        {
                            c_ctl_save_5.Tag = c_ctl_5.Tag.ToString();
                        }
                        else
                        {
                            c_ctl_save_5.Tag = "";
                        }
                        c_ctl_save_5.Left = c_ctl_5.Left;
                        c_ctl_save_5.Top = c_ctl_5.Top;

                        c_ctl_save_5.Left = c_ctl_save_5.Left + HScrollValue;
                        c_ctl_save_5.Top = c_ctl_save_5.Top + VScrollValue;
                        c_ctl_save_5.Width = c_ctl_5.Width;
                        c_ctl_save_5.Height = c_ctl_5.Height;
                        c_ctl_save_5.LabelFont = c_ctl_5.LabelFont;
                        c_ctl_save_5.LabelText = c_ctl_5.LabelText;
                        c_ctl_save_5.LabelType = c_ctl_5.LabelType;
                        c_ctl_save_5.LabelFoeColor = c_ctl_5.LabelForeColor;

                        c_ctl_save_5.Left_Ctl_Name = c_ctl_5.Left_Ctl_Name;
                        // CtlName is reused here for the right neighbour's name, with null stored
                        // as "". This reuse is harmless because the type tests for this control
                        // have already run.
                        CtlName = c_ctl_5.Right_Ctl_Name;
                        if (CtlName == null)
                        {
                            CtlName = "";
                        }
                        c_ctl_save_5.Right_Ctl_Name = CtlName;
                        c_ctl_save_5.VerticalDistanceFromLeftCtl = c_ctl_5.VerticalDistanceFromLeftCtl;
                        formatter.Serialize(stream, c_ctl_save_5);
                    }
                    else if (MusicTalent.GetTypeOfControl(CtlName) == 6)//图片
                    {
                        MyControls.UserControl6 c_ctl_6;
                        Picture_Info_SAVE_New c_ctl_save_6 = new Picture_Info_SAVE_New();
                        c_ctl_6 = (MyControls.UserControl6)obj;
                        c_ctl_save_6.Name = c_ctl_6.Name;
                        if (c_ctl_6.Tag != null)
                        {
                            c_ctl_save_6.Tag = c_ctl_6.Tag.ToString();
                        }
                        else
                        {
                            c_ctl_save_6.Tag = "";
                        }
                        c_ctl_save_6.Left = c_ctl_6.Left;
                        c_ctl_save_6.Top = c_ctl_6.Top;
                        //===============
                        c_ctl_save_6.Left = c_ctl_save_6.Left + HScrollValue;
                        c_ctl_save_6.Top = c_ctl_save_6.Top + VScrollValue;
                        //===============
                        c_ctl_save_6.Width = c_ctl_6.Width;
                        c_ctl_save_6.Height = c_ctl_6.Height;
                        c_ctl_save_6.Picture_Name = c_ctl_6.Picture_Name;
                        c_ctl_save_6.Picture_Type = c_ctl_6.Picture_Type;

                        c_ctl_save_6.Left_Ctl_Name = c_ctl_6.Left_Ctl_Name;

                        CtlName = c_ctl_6.Right_Ctl_Name;
                        if (CtlName == null)
                        {
                            CtlName = "";
                        }
                        c_ctl_save_6.Right_Ctl_Name = CtlName;

                        c_ctl_save_6.VerticalDistanceFromLeftCtl = c_ctl_6.VerticalDistanceFromLeftCtl;

                        c_ctl_save_6.Picture_Info = c_ctl_6.Picture_Info;
                        formatter.Serialize(stream, c_ctl_save_6);
                    }
                }
                // Closing comes before sta is set, so a failure while closing is also reported as
                // a failed save.
                stream.Close();
                sta = true;
            }
            catch (System.Exception theException)
            {
                // The file is closed on failure too, so it does not stay locked.
                if (stream != null)
                {
                    stream.Close();
                }
                MessageBox.Show(theException.Message);
                if (is_need_to_del_bak)
                {
                    MessageBox.Show("因存盘时发生错误,原来的旧文件有一个备份,可改名打开参考!" + wjm_bak);
                }
            }
            // The backup is removed only after a full save. After a failure it stays, and the
            // message names it.
            if (sta)
            {
                System.IO.File.Delete(wjm_bak);
            }
            // Runs whether or not the save succeeded.
            frmMain.toolStripProgressBar1.Value = 0;
            p_is_saving = false;
            return sta;
        }
        /// <summary>
        /// Field 1 of the comma text is a height, turned into a page count by the printable page
        /// height. With portrait defaults that height is 1169 - 45 = 1124, so 2000 gives 2000 /
        /// 1124 + 1 = 2. An exact multiple still adds a page: 1124 gives 2.
        /// </summary>
        public static int MyGetPageCountFromLabel99Tag(string s1)
        {
            int pageCount;
            s1 = MusicTalent.GetColumn(s1, 1, ",");
            pageCount = MusicTalent.MyConvertToInt32(s1);
            pageCount = pageCount / MusicTalent.MyGetRealPaperHeight() + 1;
            return pageCount;
        }
        /// <summary>
        /// Printable width: the paper width minus the 30 right area, or in landscape the paper
        /// height minus the 45 bottom area. The defaults give 826 - 30 = 796 in portrait and 1169 -
        /// 45 = 1124 in landscape.
        /// </summary>
        public static int MyGetRealPaperWidth()
        {
            int myOrgImageWidth = (int)MusicTalent.p_print_papersize_width - MusicTalent.p_can_not_print_area_right;
            if (MusicTalent.p_print_is_landscape)
            {
                myOrgImageWidth = (int)MusicTalent.p_print_papersize_height - MusicTalent.p_can_not_print_area_bottom;
            }
            return myOrgImageWidth;
        }//取去掉边缘后去真实宽度
        /// <summary>
        /// Height counterpart: 1169 - 45 = 1124 in portrait and 826 - 30 = 796 in landscape.
        /// </summary>
        public static int MyGetRealPaperHeight()
        {
            int myOrgImageHeight = (int)MusicTalent.p_print_papersize_height - MusicTalent.p_can_not_print_area_bottom;
            if (MusicTalent.p_print_is_landscape)
            {
                myOrgImageHeight = (int)MusicTalent.p_print_papersize_width - MusicTalent.p_can_not_print_area_right;
            }
            return myOrgImageHeight;
        }//取去掉边缘后去真实高度
        //=== 与乐谱的y向位置有关的函数 =======
        public static int MyGetPosYFromTag(string sTag)
        {
            // Field 0 of the tag is a track number, mapped to that track's y position. Non-numeric
            // text maps to track 0, a negative number is returned unchanged, and 200 or more is
            // outside p_track_pos_y and throws.
            int Pos_Y = 0;
            Pos_Y = MyConvertToInt32(MusicTalent.GetColumn(sTag, 0, ","));
            if (Pos_Y >= 0)
            {
                Pos_Y = MusicTalent.p_track_pos_y[Pos_Y];
            }
            return Pos_Y;
        }//取轨道y轴向位置
        /// <summary>
        /// Picks the row spacing: p_pos_y2_mod_by while words are hidden, otherwise
        /// p_pos_y1_mod_by.
        /// </summary>
        public static int MyGetPosYModBy()
        {
            int n;
            if (MusicTalent.p_is_hide_words)
            {
                n = MusicTalent.p_pos_y2_mod_by;
            }
            else
            {
                n = MusicTalent.p_pos_y1_mod_by;
            }
            return n;
        }//取轨道当前文字行数时,y轴向距离(受到文字行数影响,不一定是轨道位置)
        /// <summary>
        /// Recomputes the spacing with words from the spacing without words: y2 + 20, plus 12 per
        /// word line and per staff line. The defaults give 80 + 20 + 12 * (3 + 3) = 172. The
        /// previous spacing goes into p_pos_y_mod_by_last before p_pos_y_mod_by is refreshed, so
        /// callers can compare the two.
        /// </summary>
        public static void Refresh_Pos_Y_Mod_By()
        {
            MusicTalent.p_pos_y1_mod_by = MusicTalent.p_pos_y2_mod_by + 20;
            MusicTalent.p_pos_y1_mod_by += 12 * (MusicTalent.p_word_lines + MusicTalent.p_fivelines_lines);
			
            p_pos_y_mod_by_last = p_pos_y_mod_by;
            MusicTalent.p_pos_y_mod_by = MusicTalent.MyGetPosYModBy();
        }
        /// <summary>
        /// Y distance between the tag's track and the track above it (is_from_above) or below it:
        /// p_track_pos_y[n] - p_track_pos_y[n-1], or [n+1] - [n]. Track 0 measured from above gives
        /// 0, because index -1 is rejected.
        /// </summary>
        public static int MyGetTrackIntervalFromTag(string sTag, bool is_from_above)//取相邻轨道的y轴向间距
        {
            int Pos_Y = 0;
            int Pos_Y0 = 0;
            int Pos_Y1 = 0;
            Pos_Y = MyConvertToInt32(MusicTalent.GetColumn(sTag, 0, ","));
            if (is_from_above == true)
            {
                Pos_Y0 = Pos_Y - 1;
                Pos_Y1 = Pos_Y;
            }
            else
            {
                Pos_Y0 = Pos_Y;
                Pos_Y1 = Pos_Y + 1;
            }
            Pos_Y = 0;
            if (Pos_Y0 >= 0 && Pos_Y1 >= 0)
            {
                Pos_Y = MusicTalent.p_track_pos_y[Pos_Y1] - MusicTalent.p_track_pos_y[Pos_Y0];
            }
            return Pos_Y;
        }
        /// <summary>
        /// Returns 128 lines, one name each, in fixed order, with a line break after the last one.
        /// Some names appear twice, so a name alone does not identify a line.
        /// </summary>
        public static string GetAllMusicInstruments()
        {
            // This local has the same name as the static field and hides it. Main stores the
            // returned text into the field.
            string p_all_instrument_names;
            p_all_instrument_names = "";
            p_all_instrument_names = p_all_instrument_names + "钢琴(壮丽的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "钢琴(明亮的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "电钢琴(壮丽的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "钢琴(酒吧的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "钢琴(罗得斯)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "电钢琴(合唱的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "古钢琴1" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "古钢琴2" + p_sReturn;
            //================
            p_all_instrument_names = p_all_instrument_names + "钟琴" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "钢片琴1" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "音乐盒" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "钢片琴2" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "木琴1" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "木琴2" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "钟琴" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "杨琴" + p_sReturn;
            //===========================
            p_all_instrument_names = p_all_instrument_names + "管风琴" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "管风琴(敲击的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "管风琴(摇滚的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "管风琴(教堂的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "簧风琴" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "手风琴" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "口琴" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "手风琴(探戈舞的)" + p_sReturn;
            //=============================
            p_all_instrument_names = p_all_instrument_names + "吉他(尼龙弦)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "吉他(钢丝弦)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "电吉他(爵士乐的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "电吉他(干净的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "电吉他(沙哑的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "电吉他(热烈的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "电吉他(失真的)" + p_sReturn;
            //========================
            p_all_instrument_names = p_all_instrument_names + "电贝司(合音的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "贝司" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "电贝司(手指弹奏)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "电贝司(匹克弹奏)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "电贝司(干净的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "电贝司(敲击的)1" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "电贝司(敲击的)2" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器贝司1" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器贝司2" + p_sReturn;
            //==================
            p_all_instrument_names = p_all_instrument_names + "小提琴" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "中提琴" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "大提琴" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "低音提琴" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "弦乐(散弓)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "弦乐(拨弦)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "竖琴" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "定音鼓" + p_sReturn;
            //===================
            p_all_instrument_names = p_all_instrument_names + "弦乐全体1" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "弦乐全体2" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器(弦乐)1" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器(弦乐)2" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器(合唱)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "哆(人声)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器(人声)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "管弦乐全体" + p_sReturn;
            //===================
            p_all_instrument_names = p_all_instrument_names + "小号" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "长号" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "低音号" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "小号(加弱音器)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "法国圆号" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "铜管乐器" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器(铜管乐器)1" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器(铜管乐器)2" + p_sReturn;
            //===================
            p_all_instrument_names = p_all_instrument_names + "高音萨克斯" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "Alto萨克斯" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "Tenor萨克斯" + p_sReturn; 
            p_all_instrument_names = p_all_instrument_names + "中音萨克斯" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "双簧管" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "英国管" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "巴松管" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "单簧管" + p_sReturn;
            //=================================
            p_all_instrument_names = p_all_instrument_names + "短笛" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "长笛" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器笛(回忆的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "排箫" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "吹瓶口" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "日本笛" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "口哨" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "埙" + p_sReturn;
            //==================================
            p_all_instrument_names = p_all_instrument_names + "合成器LD1(适度的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器LD2(锯齿的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器LD3(汽笛的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器LD4(莺歌唱的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器LD5(精灵的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器LD6(歌唱的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器LD7(五度音)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器LD8(超级贝司)" + p_sReturn;
            //=================================
            p_all_instrument_names = p_all_instrument_names + "合成器(PD1) (歌唱新年)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器(PD2) (温情的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器(PD3) (多音合成)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器(PD4) (合唱)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器(PD5) (温和的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器(PD6) (光泽的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器(PD7) (多彩的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器(PD8) (平静的)" + p_sReturn;
            //==================================
            p_all_instrument_names = p_all_instrument_names + "合成器FX1(雨点的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器FX2(多音素的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器FX3(清澈的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器FX4(和谐的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器FX5(明亮的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器FX6(神秘的)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器FX7(回声)" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "合成器FX8(星光的)" + p_sReturn;
            //==================================
            p_all_instrument_names = p_all_instrument_names + "印度锡塔琴" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "班卓琴" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "日本三味弦" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "筝" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "非洲克林巴琴" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "苏格兰风笛" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "小提琴" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "风笛" + p_sReturn;
            //=================================
            p_all_instrument_names = p_all_instrument_names + "编钟" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "铁皮角" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "钢鼓" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "木鱼" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "大鼓" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "排鼓" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "电子鼓" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "钹(轮击)" + p_sReturn;
            //================================
            p_all_instrument_names = p_all_instrument_names + "滑弦声" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "吹气声" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "海岸声" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "鸟叫声" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "电话铃声" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "直升飞机声" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "掌声" + p_sReturn;
            p_all_instrument_names = p_all_instrument_names + "射击声" + p_sReturn;
            return p_all_instrument_names;
        }
        /// <summary>
        /// Builds a font from text parts. The style name is matched without case against five
        /// names, and anything else keeps Bold. The size goes through MyConvertToDecimal, so bad
        /// size text gives 0, which the Font constructor rejects with an exception.
        /// </summary>
        public static System.Drawing.Font getFontFromString(string sFont_Name1, string sFont_Size1, string sFont_Style1)
        {
            System.Drawing.Font sFont;
            System.Drawing.FontStyle fStyle = FontStyle.Bold;
            switch (sFont_Style1.ToUpper())
            {
                case "BOLD":
                    fStyle = FontStyle.Bold;
                    break;
                case "ITALIC":
                    fStyle = FontStyle.Italic;
                    break;
                case "REGULAR":
                    fStyle = FontStyle.Regular;
                    break;
                case "STRIKEOUT":
                    fStyle = FontStyle.Strikeout;
                    break;
                case "UNDERLINE":
                    fStyle = FontStyle.Underline;
                    break;
            }
            sFont = new System.Drawing.Font(sFont_Name1, (float)MusicTalent.MyConvertToDecimal(sFont_Size1), fStyle);
            return sFont;
        }
        /// <summary>
        /// Matches the name exactly, ignoring case, against the installed printer names; returns
        /// true on the first match.
        /// </summary>
        public static bool b_is_printer_installed(string sPrinterName)
        {
            int i, nCount;
            string sInstalledName;
            bool is_installed = false;
            nCount = PrinterSettings.InstalledPrinters.Count;
            for (i = 0; i < nCount; i++)
            {
                sInstalledName = PrinterSettings.InstalledPrinters[i].ToString().ToUpper();
                if (sPrinterName.ToUpper() == sInstalledName)
                {
                    is_installed = true;
                    break;
                }
            }
            return is_installed;
        }
    }
}
