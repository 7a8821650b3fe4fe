/*
 * Static string helpers for a music-notation control library: lenient number parsing,
 * delimiter-based field extraction and counting, font building from stored strings, keyword
 * classification of control names, and lookups in comma-separated tables of two-character note
 * codes. Each table entry takes three characters (code plus comma), so a match position divided by
 * 3 is an entry index and an index times 3 is a substring start.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace MyControls
{
    class MainX
    {
        /// <summary>
        /// Twelve pitch names, each two characters (leading '0' or a sharp/flat sign) followed by a
        /// comma; index-aligned with p_std_line1_ms.
        /// </summary>
        public static string p_std_12_tones = "0C,#C,0D,bE,0E,0F,#F,0G,bA,0A,bB,0B,";
        /// <summary>
        /// Parallel table read by getLine1MsOfBaseTone: it returns the entry at the same index as
        /// the tone's position in p_std_12_tones.
        /// </summary>
        public static string p_std_line1_ms = "03,02,02,01,01,A7,A6,A6,A5,A5,A4,A4,";
        public static string p_sReturn = "\r\n";
        /// <summary>
        /// Imports GDI's GetTextMetrics, which fills a TEXTMETRIC for the font selected into the
        /// given device context and returns false on failure.
        /// </summary>
        [DllImport("Gdi32.dll", CharSet = CharSet.Auto)]
        public static extern bool GetTextMetrics(IntPtr hdc, out TEXTMETRIC lptm);

        public MainX()
        {
        }
        /// <summary>
        /// Empty text and any text Convert.ToDecimal rejects both give 0, because the exception is
        /// swallowed: "12.5" gives 12.5, "abc" gives 0.
        /// </summary>
        public static decimal MyConvertToDecimal(string s)
        {
            decimal d = 0;
            if (s == "")
            {
                d = 0;
            }
            else
            {
                try { d = Convert.ToDecimal(s); }
                catch { }
            }
            return d;
        }

        /// <summary>
        /// Same lenient rule for Int32: empty, non-numeric or out-of-range text all yield 0 instead
        /// of throwing.
        /// </summary>
        public static int MyConvertToInt32(string s)
        {
            int d = 0;
            if (s == "")
            {
                d = 0;
            }
            else
            {
                try { d = Convert.ToInt32(s); }
                catch { }
            }
            return d;
        }

        /// <summary>
        /// Case-sensitive substring tests in the fixed order SOUND, INSTRUMENT, SECTION, GRAPHIC,
        /// REMARK, PICTURE; the first keyword found wins, and a name with none of them returns 0.
        /// </summary>
        public static int GetTypeOfControl(string ctl_name)
        {
            int t = 0;
            if (ctl_name.IndexOf("SOUND") >= 0)
            {
                t = 1;									// 表示是音符
            }
            else if (ctl_name.IndexOf("INSTRUMENT") >= 0)
            {
                t = 2;									// 表示是乐器
            }
            else if (ctl_name.IndexOf("SECTION") >= 0)
            {
                t = 3;									// 表示是节
            }
            else if (ctl_name.IndexOf("GRAPHIC") >= 0)
            {
                t = 4;									// 表示是图形
            }
            else if (ctl_name.IndexOf("REMARK") >= 0)
            {
                t = 5;									// 表示是备注
            }
            else if (ctl_name.IndexOf("PICTURE") >= 0)
            {
                t = 6;									// 表示是图片
            }
            return t;
        }

        /// <summary>
        /// Returns zero-based field seqn of s split by delimited_s, or "" for null s or a missing
        /// field; appending the delimiter first terminates the last field.
        /// </summary>
        public static string GetColumn(string s, int seqn, string delimited_s)
        {
            int i;
            int j;
            int k;
            int dwLength;
            string s1;
            string aStr;

            aStr = "";
            if (s == null) { return ""; }
            s1 = s + delimited_s;
            // Without tabs in s, the delimiter is swapped for a tab and Split does the work:
            // GetColumn("2/4", 1, "/") turns "2/4/" into "2\t4\t" and returns "4". Text already
            // holding a tab would split wrongly that way, so it is scanned instead.
            if (s1.IndexOf("\t") < 0)
            {
                s1 = s1.Replace(delimited_s, "\t");
                string[] sa = s1.Split('\t');
                if (seqn < sa.Length)
                {
                    aStr = sa[seqn];
                }
            }
            else
            {
                // j is the end of the previous delimiter, starting at -dwLength so the first field
                // begins at 0; k counts delimiters, and when it reaches seqn+1 the text between is
                // the field.
                dwLength = delimited_s.Length;
                j = -dwLength;
                k = 0;
                i = CountOfString(s, delimited_s);
                if (seqn >= 0 && seqn < i)
                {
                    for (; ; )
                    {
                        i = s1.IndexOf(delimited_s, j + dwLength);
                        if (i < 0) break;
                        k = k + 1;
                        if (k == seqn + 1)
                        {
                            aStr = s1.Substring(j + dwLength, i - j - dwLength);
                            break;
                        }
                        j = i;
                    }
                }
            }

            return aStr;
        }//GetColumn()

        /// <summary>
        /// Counts fields after making sure s ends with the delimiter: "a,b" and "a,b," both give 2,
        /// "" gives 1, null gives 0.
        /// </summary>
        public static int CountOfString(string s, string delimited_s)
        {
            string aStr;
            int len1;
            int j;
            int dwCount;

            if (s == null) { return 0; }
            aStr = s;
            len1 = aStr.Length;
            j = -1;
            dwCount = 0;
            if (len1 - delimited_s.Length >= 0)
            {
                if (aStr.IndexOf(delimited_s, len1 - delimited_s.Length) != len1 - delimited_s.Length)
                {
                    aStr = s + delimited_s;
                }
            }
            else
            {
                aStr = s + delimited_s;
            }
            for (; ; )
            {
                len1 = aStr.IndexOf(delimited_s, j + 1);
                if (len1 < 0) break;
                dwCount = dwCount + 1;
                j = len1;
            }

            return dwCount;
        }

        /// <summary>
        /// A name like "Name={Arial/1}" is reduced to the text after "={", before "}" and before
        /// "/", giving "Arial". An unknown style falls back to Bold; unparseable size text becomes
        /// 0, which the Font constructor rejects with an exception.
        /// </summary>
        public static Font getFontFromString(string sFont_Name1, string sFont_Size1, string sFont_Style1)
        {
            string f_name;
            Font f1;
            string f_style;
            FontStyle f_style1;

            f_style = sFont_Style1;
            f_name = sFont_Name1;
            if (f_name.IndexOf("={") >= 0)
            {
                f_name = GetColumn(f_name, 1, "={");
                f_name = GetColumn(f_name, 0, "}");
                f_name = GetColumn(f_name, 0, "/");
            }

            f_style1 = FontStyle.Bold;
            switch (f_style.ToUpper())
            {
                case "BOLD":
                    f_style1 = FontStyle.Bold;
                    break;
                case "ITALIC":
                    f_style1 = FontStyle.Italic;
                    break;
                case "REGULAR":
                    f_style1 = FontStyle.Regular;
                    break;
                case "STRIKEOUT":
                    f_style1 = FontStyle.Strikeout;
                    break;
                case "UNDERLINE":
                    f_style1 = FontStyle.Underline;
                    break;
                default:
                    break;
            }
            f1 = new Font(f_name, (float)MyConvertToDecimal(sFont_Size1), f_style1);

            return f1;
        }

        /// <summary>
        /// Five enharmonic spellings are normalised to those in the table and a one-letter name is
        /// padded with '0'. For "D": "0D" is at position 6, 6/3 = 2, and characters 6-7 of
        /// p_std_line1_ms give "02". An unknown name maps to index 0.
        /// </summary>
        public static string getLine1MsOfBaseTone(string sBaseTone)
        {
            int n;
            string aStr;
            string bStr;

            aStr = sBaseTone;
            if (aStr == "bD") { aStr = "#C"; }
            else if (aStr == "#D") { aStr = "bE"; }
            else if (aStr == "bG") { aStr = "#F"; }
            else if (aStr == "#G") { aStr = "bA"; }
            else if (aStr == "#A") { aStr = "bB"; }
            aStr = aStr.PadLeft(2, '0');

            n = p_std_12_tones.IndexOf(aStr); if (n < 0) { n = 0; }
            n = n / 3;
            bStr = p_std_line1_ms.Substring(n * 3, 2);
            return bStr;
        }//getLine1MsOfBaseTone()

        /// <summary>
        /// Steps dlt_seqn entries through a fixed ordered code list. "01" is at position 126, so
        /// 126/3 + 1 = 43 selects "02"; "07" plus 1 gives "11". An unknown symbol gives IndexOf -1,
        /// which truncates to 0, so counting starts at "F1"; stepping past either end makes
        /// Substring throw.
        /// </summary>
        public static string getNextMusicSymbol(string cur_Music_Symbol, int dlt_seqn)
        {
            string sRec;
            string aStr;
            int i;
            int dlt_pianokey;

            aStr = "";
            aStr = aStr + "F1,F2,F3,F4,F5,F6,F7,E1,E2,E3,E4,E5,E6,E7,D1,D2,D3,D4,D5,D6,D7,C1,C2,C3,C4,C5,C6,C7,B1,B2,B3,B4,B5,B6,B7,A1,A2,A3,A4,A5,A6,A7,01,02,";
            aStr = aStr + "03,04,05,06,07,11,12,13,14,15,";
            aStr = aStr + "16,17,21,22,23,24,25,26,27,31,32,33,34,35,36,37,41,42,43,44,45,46,47,51,52,53,54,55,56,57,61,62,63,64,65,66,67,71,72,73,74,75,76,77,";
            i = aStr.IndexOf(cur_Music_Symbol + ",");
            dlt_pianokey = i / 3 + dlt_seqn;
            sRec = aStr.Substring(dlt_pianokey * 3, 2);
            return sRec;
        }//getNextMusicSymbol()
    }
}
