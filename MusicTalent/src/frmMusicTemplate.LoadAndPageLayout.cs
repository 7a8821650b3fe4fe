/*
 * Sets up the score page when the form loads and lays it out. It fills a symbol grid, then draws
 * rulers, margin bands, page-break strips, corner marks and page-number labels, then places the
 * track-number labels and track remarks page by page. frmMusicTemplate_Load calls InitMargin, and
 * InitMargin calls show_track_no before it builds the page-number labels, because those labels
 * read the MusicTalent.tracks_info_in_page rows that show_track_no fills. State is shared through
 * static MusicTalent fields, including comma-terminated lists of created control names that the
 * next layout pass uses to remove the old controls. InsertSound builds a sound control on panel1
 * and positions it through new_obj_move01.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MyControls;

namespace MusicTalent
{
    public partial class frmMusicTemplate : Form
    {
        /// <summary>
        /// Takes the default remark and sound fonts and the remark colour from label99, resets the
        /// per-track lists and editing flags, fills dataGridView2 with symbols, and runs the first
        /// layout pass through InitMargin, which reads this.Width and this.Height.
        /// </summary>
        private void frmMusicTemplate_Load(object sender, EventArgs e)
        {
            int i;
            String s;

            // label99 gets zero width, so it only serves as the source of the default font and
            // colour.
            label99.Width = 0;
            MusicTalent.p_def_remark_font = label99.Font;
            MusicTalent.p_def_sound_font = label99.Font;
            MusicTalent.p_def_remark_color = label99.ForeColor;

            this.WindowState = FormWindowState.Maximized;
            this.p_textbox1_left = textBox1.Left;
            MusicTalent.p_last_h_scroll_value2 = panel1.HorizontalScroll.Value;

            // Creates one sorted ListBox per track and empties each remark text, so show_track_no
            // creates no remark control for it; p_ListBoxS and p_track_remark_text must hold at
            // least p_max_tracks_count entries.
            for (i = 0; i < MusicTalent.p_max_tracks_count; i++)
            {
                MusicTalent.p_ListBoxS[i] = new ListBox();
                MusicTalent.p_ListBoxS[i].Items.Clear();
                MusicTalent.p_ListBoxS[i].Sorted = true;
                MusicTalent.p_track_remark_text[i] = "";
            }

            textBox1.Width = 1;
            // InsertSound later builds its simulated mouse position from textBox2.Location.
            textBox2.Width = 1 * 8;

            InitMargin();

            ResolvePropertyGrid(false);

            //显示符号表
            int iRowColumnIndex, iRow, iColumn;
            string sSymbols0 = MusicTalent.p_m_symbols;
            // The count of comma-separated symbol entries sets how many grid cells are filled
            // below.
            int iCountOfSymbols = MusicTalent.CountOfString(sSymbols0, ",");

            iColumn = dataGridView2.ColumnCount;
            // Adds one spare row for the ":" fillers. For example, 23 symbols over 5 columns gives
            // 5 + 1 = 6 rows (a part-filled row counts), so 5 rows are left for symbols.
            iRow = (iCountOfSymbols + iColumn - 1) / iColumn + 1;
            dataGridView2.Rows.Clear();
            dataGridView2.Rows.Add(iRow);
            int iRowHeight;

            // Shares the grid height among the rows, less one pixel, and makes the header three
            // pixels taller; for example a height of 201 over 6 rows gives 200 / 6 - 1 = 32 per
            // row and a 35-pixel header.
            iRowHeight = (dataGridView2.Height - 1) / iRow - 1;
            dataGridView2.ColumnHeadersHeight = iRowHeight + 3;
            // Fills the cells column by column from the bottom up, leaving the last row for the
            // fillers. With 6 rows (5 for symbols), symbol 7 has iRowColumnIndex 2 and column 1,
            // so it goes in row 6 - 1 - 2 - 1 = 2.
            for (i = 0; i < iCountOfSymbols; i++)
            {
                s = MusicTalent.GetColumn(sSymbols0, i, ",");
                if (s != "")
                {
                    // Only the second character of each entry is shown, so each non-empty entry
                    // needs at least two characters or Substring throws.
                    s = s.Substring(1, 1);
                    iRowColumnIndex = i % (iRow - 1);
                    iColumn = i / (iRow - 1);
                    dataGridView2.Rows[iRowColumnIndex].Height = iRowHeight;
                    dataGridView2[iColumn, iRow - 1 - iRowColumnIndex - 1].Value = s;
                }
            }

            // Puts ":" in columns 0 to 4 of the last row, which the row count above reserved.
            for (i = 0; i < 5; i++)
            {
                dataGridView2[i, iRow - 1].Value = ":";
            }

            // Clears the selection and nearest-control names and puts the editor back into cursor
            // mode, which InsertSound checks before it creates a new sound control.
            MusicTalent.p_cur_control_name = "";
            MusicTalent.p_nearly_ctl_name = "";
            MusicTalent.p_right_nearest_ctl_name = "";
            MusicTalent.p_left_nearest_ctl_name = "";
            MusicTalent.p_is_on_arrange = false;
            MusicTalent.p_is_playing = false;
            MusicTalent.p_is_in_cursor_mode = true;
            MusicTalent.p_is_in_capture_screen_mode = false;
            MusicTalent.p_is_alt_key_down = false;
            MusicTalent.p_is_ctl_key_down = false;

            // Needs pictureBox1.Image to be set. 25.4 divided by dots per inch gives millimetres
            // per dot; for example 96 dpi gives about 0.2646.
            p2_HResolution = pictureBox1.Image.HorizontalResolution;
            p2_VResolution = pictureBox1.Image.VerticalResolution;
            p2_f_h_points_per_inch = (float)(25.4 / p2_HResolution);
            p2_f_v_points_per_inch = (float)(25.4 / p2_VResolution);

            // The enlarge rate is kept as a percentage, so 150 becomes 1.5.
            p2_enlarge_rate = (float)(MusicTalent.p_print_enlarge_rate / 100d);
        }

        /// <summary>
        /// Lays out the paper frame inside the scrolling panel1: a top band, a left band spanning
        /// every page, a bottom band, a right band, the two rulers, the page-break strips, the
        /// corner marks and the page-number labels. The previous pass's generated controls are
        /// removed first, so the method can be run again.
        /// </summary>
        void InitMargin()
        {
            int i;
            string S;
            const int iLineLength = 100;
            int x, h, X0;
            int iRealPaperWidth = MusicTalent.MyGetRealPaperWidth();
            int iRealPaperHeight = MusicTalent.MyGetRealPaperHeight();
            X0 = (this.Width - iRealPaperWidth) / 2;
            if (X0 < 0) {
                X0 = 0;
            }
            // The vertical ruler lives in panel7, which stays outside panel1 and so does not
            // scroll with it.
            panel7.Width = toolStrip2.Width;
            toolStrip2.Parent = panel7;

            // Children of an auto-scrolling panel are placed relative to its visible area, so
            // every document position below has the current scroll offset subtracted.
            int iHorizontalScrollValue = panel1.HorizontalScroll.Value;
            int iVerticalScrollValue = panel1.VerticalScroll.Value;

            //page header
            Rectangle rRect = new Rectangle();
            rRect.X = -iHorizontalScrollValue;
            rRect.Y = -iVerticalScrollValue;
            rRect.Width = iRealPaperWidth;
            // The top band is as wide as the paper and as tall as p_margin_top.
            rRect.Height = MusicTalent.p_margin_top;
            panel2.Left = rRect.X;
            panel2.Top = rRect.Y;
            panel2.Width = rRect.Width;
            panel2.Height = rRect.Height;

            toolStrip1.Width = iRealPaperWidth + 3;
            // The vertical ruler must cover every page plus the bottom band.
            toolStrip2.Height = iRealPaperHeight * MusicTalent.p_page_count + panel4.Height;
            toolStrip2.Left = 0;
            toolStrip2.Top = 0;
            panel7.Left = 1;
            panel7.Top = panel1.Top;
            panel7.BackColor = panel3.BackColor;

            toolStrip1.Left = panel7.Left + panel7.Width;

            // Horizontal ruler: tick i sits at (int)(i * 100 / 2.54), so ticks fall at 0, 39, 78
            // and so on until the strip width is reached. Tick 0 gets no separator and no text.
            i = 0;
            ToolStripSeparator toolStripSep;
            ToolStripLabel toolStripLabelNo;
            toolStrip1.Items.Clear();
            while (true)
            {
                x = (int)(i * iLineLength / 2.54);
                if (x >= toolStrip1.Width)
                {
                    break;
                }
                toolStripSep = new ToolStripSeparator();
                toolStripLabelNo = new ToolStripLabel(i.ToString());
                h = 0;
                if (i != 0)
                {
                    toolStrip1.Items.Add(toolStripSep);
                }
                else
                {
                    h = -2;
                    toolStripLabelNo.Text = "";
                }
                if (i % 5 == 0)
                {
                    h -= 2;
                }
                toolStripLabelNo.AutoSize = false;
                toolStripLabelNo.TextAlign = ContentAlignment.MiddleLeft;
                // Each label fills about one step: (int)(39.37 + 1) = 40 minus the separator width
                // plus h. h is 0 normally, -2 on every fifth tick and -4 on tick 0.
                toolStripLabelNo.Width = (int)(iLineLength / 2.54 + 1) - toolStripSep.Width + h;
                toolStrip1.Items.Add(toolStripLabelNo);
                i++;
            }
            // The left band starts at the top band's Top and spans all pages, so track-number
            // labels placed inside it by show_track_no use page-absolute y values.
            rRect.X = -iHorizontalScrollValue;
            rRect.Y = panel2.Top;
            rRect.Width = MusicTalent.p_margin_left;
            rRect.Height = iRealPaperHeight * MusicTalent.p_page_count;
            panel3.Left = rRect.X;
            panel3.Top = rRect.Y;
            panel3.Width = rRect.Width;
            panel3.Height = rRect.Height;

            // Vertical ruler with the same step. Here h is +5 after the first tick and -5 on tick
            // 0, and every fifth tick loses 2 more, so tick 0 gets -7 and tick 5 gets +3. The text
            // is rotated 270 degrees.
            i = 0;
            ToolStripSeparator toolSSepLeft;
            ToolStripLabel toolLabelLeftNo;
            toolStrip2.Items.Clear();
            while (true)
            {
                x = (int)(i * iLineLength / 2.54);
                if (x >= toolStrip2.Height)
                {
                    break;
                }
                toolSSepLeft = new ToolStripSeparator();
                toolLabelLeftNo = new ToolStripLabel(i.ToString());
                h = 0;
                if (i != 0)
                {
                    toolStrip2.Items.Add(toolSSepLeft);
                    h = 0 + 5;
                }
                else
                {
                    h = 0 - 5;
                    toolLabelLeftNo.Text = "";
                }
                if (i % 5 == 0)
                {
                    h -= 2;
                }
                toolLabelLeftNo.AutoSize = false;
                toolLabelLeftNo.TextAlign = ContentAlignment.TopCenter;
                toolLabelLeftNo.Height = (int)(iLineLength / 2.54 + 1) - toolSSepLeft.Width + h;
                toolLabelLeftNo.TextDirection = ToolStripTextDirection.Vertical270;
                toolStrip2.Items.Add(toolLabelLeftNo);
                i++;
            }

            // The bottom band sits below the full height of the left band, that is, after the last
            // page.
            rRect.X = panel2.Left;
            rRect.Y = panel3.Bottom;
            rRect.Width = panel2.Width;
            rRect.Height = MusicTalent.p_margin_bottom;
            panel4.Left = rRect.X;
            panel4.Top = rRect.Y;
            panel4.Width = rRect.Width;
            panel4.Height = rRect.Height;
            // The right band starts at the paper's right edge; its width also takes up the spare
            // form width left of the rulers.
            rRect.X = panel3.Left + iRealPaperWidth;
            rRect.Y = panel3.Top;
            rRect.Width = MusicTalent.p_margin_right + this.Width - iRealPaperWidth - panel7.Width - toolStrip2.Width * 4; ;
            rRect.Height = panel3.Height;
            panel5.Left = rRect.X;
            panel5.Top = rRect.Y;
            panel5.Width = rRect.Width;
            panel5.Height = rRect.Height;

            // The bands are moved into panel1 so they scroll with the score; the loop after this
            // finds panel2 to panel6 by name in panel1.Controls, so this reparenting must come
            // first.
            panel2.Parent = panel1;
            panel3.Parent = panel1;
            panel4.Parent = panel1;
            panel5.Parent = panel1;
            panel6.Parent = panel1;

            for (i = 2; i < 7; i++)
            {
                panel1.Controls["panel" + i.ToString()].Visible = true;
            }


            // Derived bounds taken from the bands; for example a left band ending at 40 and 40
            // wide gives p2_m_x1 = 40 + 80 = 120.
            p2_m_x1 = panel3.Right + panel3.Width * 2;
            p2_m_x2 = panel5.Left - panel5.Width * 2;
            p2_m_y1 = panel2.Bottom + panel2.Height * 2;
            p2_m_y2 = panel4.Top - panel4.Height * 2;
            int iLeft = 2;
            int iRight = 18;
            int iTop = 24 ;
            int iBottom = 0;
            // panel1 fills the form beside panel7 and below toolStrip1, less fixed insets of 2, 18
            // and 24 pixels.
            panel1.Left = iLeft + panel7.Width;
            panel1.Width = this.Width - iLeft - iRight - panel7.Width; ;
            panel1.Top = toolStrip1.Height;
            panel1.Height = this.Height - iTop - iBottom - toolStrip1.Bottom;
            panel7.Height = panel1.Height;

            panel5.Height = toolStrip2.Height;

            // Removes the page-break strips recorded on the last pass by name, since each name is
            // stored followed by a comma, and then starts a new list.
            int iCountOfSeparator = MusicTalent.CountOfString(MusicTalent.p_page_break_panel_names, ",");
            string sNamePageBreak;
            int jj;
            for (jj = 0; jj < iCountOfSeparator; jj++)
            {
                sNamePageBreak = MusicTalent.GetColumn(MusicTalent.p_page_break_panel_names, jj, ",");
                panel1.Controls.Remove(panel1.Controls[sNamePageBreak]);
            }
            MusicTalent.p_page_break_panel_names = "";

            // Adds one strip for each boundary between pages; with 3 pages, strips go at 1 and 2
            // paper heights, shaped and coloured like the bottom band, and hidden when
            // p_is_hide_page_break is set.
            for (i = 1; i < MusicTalent.p_page_count; i++)
            {
                Panel panelPageBreak;
                panelPageBreak = new Panel();
                panelPageBreak.Name = "PANEL_FOR_PAGE_BREAK_" + i.ToString();
                panelPageBreak.Left = panel4.Left - iHorizontalScrollValue;
                panelPageBreak.Top = i * iRealPaperHeight - iVerticalScrollValue;
                panelPageBreak.Width = panel4.Width;
                panelPageBreak.Height = panel4.Height;
                panelPageBreak.BackColor = panel4.BackColor;
                panelPageBreak.Visible = !MusicTalent.p_is_hide_page_break;
                panel1.Controls.Add(panelPageBreak);
                MusicTalent.p_page_break_panel_names = MusicTalent.p_page_break_panel_names + panelPageBreak.Name + ",";
            }

            // Runs before the page-number labels are built, because their Tag reads
            // tracks_info_in_page rows filled by show_track_no.
            show_track_no();

            // Removes the corner marks recorded on the last pass.
            iCountOfSeparator = MusicTalent.CountOfString(MusicTalent.p_page_margin_panel_names, ",");
            for (jj = 0; jj < iCountOfSeparator; jj++)
            {
                sNamePageBreak = MusicTalent.GetColumn(MusicTalent.p_page_margin_panel_names, jj, ",");
                panel1.Controls.Remove(panel1.Controls[sNamePageBreak]);
            }

            int iCountOfPageNo = 20;
            iCountOfSeparator = iCountOfPageNo;
            // Removes the page-number labels 00 to 19 by name, whatever the current page count.
            for (jj = 0; jj < iCountOfPageNo; jj++)
            {
                sNamePageBreak = "REMARK_FOR_PAGE_NO_" + jj.ToString().PadLeft(2, '0');
                panel1.Controls.Remove(panel1.Controls[sNamePageBreak]);
            }

            MusicTalent.p_page_no_control_names = "";
            MusicTalent.p_page_margin_panel_names = "";
            // The scroll values are read again after the controls above were removed and added.
            iHorizontalScrollValue = panel1.HorizontalScroll.Value;
            iVerticalScrollValue = panel1.VerticalScroll.Value;
            // For each page, draws eight 20-pixel marks around the printable corners. Marks 0 to 3
            // are horizontal and 4 to 7 vertical; 0 and 4 are top-left, 1 and 5 top-right, 2 and 6
            // bottom-left, 3 and 7 bottom-right. Each meets the margin line from outside.
            for (i = 0; i < MusicTalent.p_page_count; i++)
            {
                Application.DoEvents();
                int MARGIN_LINE_LENGTH = 20;
                for (jj = 0; jj < 8; jj++)
                {
                    Panel panelMargin;
                    panelMargin = new Panel();
                    panelMargin.Name = "PANEL_FOR_PAGE_MARGIN_" + i.ToString() + "_" + jj.ToString();
                    panelMargin.BackColor = Color.FromArgb(192, 0, 0);
                    panelMargin.BorderStyle = BorderStyle.FixedSingle;
                    if (jj < 4)
                    {
                        panelMargin.Height = 1;
                    }
                    else
                    {
                        panelMargin.Height = MARGIN_LINE_LENGTH;
                    }

                    if (jj < 4)
                    {
                        panelMargin.Width = MARGIN_LINE_LENGTH;
                    }
                    else
                    {
                        panelMargin.Width = 1;
                    }

                    if (jj == 0 || jj == 2)
                    {
                        // Mark 0 or 2 ends where the left print margin begins: a margin of 60
                        // gives Left 40, so it runs from 40 to 60.
                        panelMargin.Left = (int)MusicTalent.p_print_margin_left - MARGIN_LINE_LENGTH;
                    }
                    if (jj == 1 || jj == 3)
                    {
                        panelMargin.Left = iRealPaperWidth - (int)MusicTalent.p_print_margin_right;
                    }

                    if (jj == 0 || jj == 1)
                    {
                        panelMargin.Top = (int)MusicTalent.p_print_margin_top;
                    }
                    if (jj == 2 || jj == 3)
                    {
                        panelMargin.Top = iRealPaperHeight - (int)MusicTalent.p_print_margin_bottom;
                    }
                    if (jj == 4 || jj == 6)
                    {
                        panelMargin.Left = (int)MusicTalent.p_print_margin_left;
                    }
                    if (jj == 5 || jj == 7)
                    {
                        panelMargin.Left = iRealPaperWidth - (int)MusicTalent.p_print_margin_right;
                    }

                    if (jj == 4 || jj == 5)
                    {
                        panelMargin.Top = (int)MusicTalent.p_print_margin_top - MARGIN_LINE_LENGTH;
                    }
                    if (jj == 6 || jj == 7)
                    {
                        panelMargin.Top = iRealPaperHeight - (int)MusicTalent.p_print_margin_bottom;
                    }

                    // Shifts the mark onto its page; for example page index 1 with an 1100-pixel
                    // paper height adds 1100.
                    panelMargin.Top = panelMargin.Top + i * iRealPaperHeight;
                    panelMargin.Left = panelMargin.Left - iHorizontalScrollValue;
                    panelMargin.Top = panelMargin.Top - iVerticalScrollValue;
                    panel1.Controls.Add(panelMargin);
                    MusicTalent.p_page_margin_panel_names = MusicTalent.p_page_margin_panel_names + panelMargin.Name + ",";
                }

                string sFormat1, sFormat2;
                string sNamePageNo = "REMARK_FOR_PAGE_NO_" + i.ToString().PadLeft(2, '0');
                // Removes any control still carrying this page's label name, so each page ends up
                // with at most one.
                Control[] ctls = panel1.Controls.Find(sNamePageNo, false);
                for (jj = 0; jj < ctls.Length; jj++)
                {
                    panel1.Controls.Remove(ctls[jj]);
                }

                if (MusicTalent.p_page_no_lr_arrangement != "1") //"啊为1"  强制本项功能关闭
                {
                    int iTotalPage;
                    sFormat2 = MusicTalent.p_page_no_format;
                    iTotalPage = MusicTalent.p_page_count;
                    //处理手工指定的页数
                    if (MusicTalent.p_manual_page_count != 0)
                    {
                        iTotalPage = MusicTalent.p_manual_page_count;
                    }
                    // Fills in the format: "%1" becomes i + p_page_no_of_first_page and "%2" the
                    // total. For example "Page %1 of %2" on index 0, with first page 1 and 3
                    // pages, gives "Page 1 of 3". A non-zero p_manual_page_count replaces the
                    // total.
                    sFormat1 = sFormat2;
                    if (sFormat2.IndexOf("%1") >= 0)
                    {
                        sFormat1 = MusicTalent.GetColumn(sFormat2, 0, "%1") + (i + MusicTalent.p_page_no_of_first_page).ToString()
                                    + MusicTalent.GetColumn(sFormat2, 1, "%1"); //替换页码信息
                    }
                    sFormat2 = sFormat1;
                    if (sFormat2.IndexOf("%2") >= 0)
                    {
                        sFormat1 = MusicTalent.GetColumn(sFormat2, 0, "%2") + iTotalPage.ToString()
                            + MusicTalent.GetColumn(sFormat2, 1, "%2"); //替换页码信息
                    }

                    Label lblPageNo;
                    lblPageNo = new Label();
                    lblPageNo.Name = sNamePageNo;
                    lblPageNo.Left = iRealPaperWidth - (int)MusicTalent.p_print_margin_right;
                    lblPageNo.Top = iRealPaperHeight - (int)MusicTalent.p_print_margin_bottom;
                    lblPageNo.ForeColor = Color.FromArgb(0, 0, 192);
                    panel1.Controls.Add(lblPageNo);
                    MusicTalent.p_page_no_control_names = MusicTalent.p_page_no_control_names + lblPageNo.Name + ",";

                    lblPageNo.Text = sFormat1;
                    lblPageNo.AutoSize = true;
                    // "5" and "6" alternate by page number. Under "5" an even page number is
                    // left-aligned ("2") and an odd one right-aligned ("4"); "6" does the
                    // opposite. For example page number 1 under "5" is right-aligned.
                    S = MusicTalent.p_page_no_lr_arrangement;
                    if (S == "5")
                    {
                        if ((i + MusicTalent.p_page_no_of_first_page) % 2 == 0)
                        {
                            S = "2";
                        }
                        else
                        {
                            S = "4";
                        }
                    }
                    else if (S == "6")
                    {
                        if ((i + MusicTalent.p_page_no_of_first_page) % 2 == 0)
                        {
                            S = "4";
                        }
                        else
                        {
                            S = "2";
                        }
                    }

                    // The label width is estimated as text length times font size plus 20; for
                    // example 11 characters at size 9 give 119. A value other than "2", "3" or "4"
                    // keeps the Left set above at the right print margin.
                    if (S == "4") //右对齐
                    {
                        lblPageNo.Left = iRealPaperWidth - (int)MusicTalent.p_print_margin_right -
                                    (int)(sFormat1.Length * lblPageNo.Font.Size + 20);
                    }
                    else if (S == "2")//左对齐
                    {
                        lblPageNo.Left = MusicTalent.p_margin_left + (int)MusicTalent.p_print_margin_left;
                    }
                    else if (S == "3")//居中
                    {
                        // Centres the estimated width between the left edge (band plus print
                        // margin) and the right edge (paper width less right band and right print
                        // margin).
                        lblPageNo.Left = MusicTalent.p_margin_left + (int)MusicTalent.p_print_margin_left
                        + (iRealPaperWidth - MusicTalent.p_margin_right - (int)MusicTalent.p_print_margin_right
                        - MusicTalent.p_margin_left - (int)MusicTalent.p_print_margin_left
                            - (int)(sFormat1.Length * lblPageNo.Font.Size + 20)) / 2;
                    }
                    // The label sits above the bottom margin line: for example height 1100, bottom
                    // margin 60, font 9, no extra offset and page index 1 give 1100 - 60 - 15 =
                    // 1025, then 1025 + 1100 - 45 = 2080.
                    lblPageNo.Top = iRealPaperHeight - (int)MusicTalent.p_print_margin_bottom - 15;
                    lblPageNo.Top = lblPageNo.Top + i * iRealPaperHeight - (int)lblPageNo.Font.Size * 5
                            - MusicTalent.p_page_no_dlt_y_from_bottom_margin;

                    iHorizontalScrollValue = panel1.HorizontalScroll.Value;
                    iVerticalScrollValue = panel1.VerticalScroll.Value;

                    lblPageNo.Left = lblPageNo.Left - iHorizontalScrollValue;
                    lblPageNo.Top = lblPageNo.Top - iVerticalScrollValue;

                    // The Tag holds the page's last track number, padded to three digits, and the
                    // label's position, such as "012,500,2080"; row i of tracks_info_in_page must
                    // already be filled.
                    lblPageNo.Tag = MusicTalent.tracks_info_in_page[i, 1].ToString().PadLeft(3, '0')
                     + "," + lblPageNo.Left.ToString() + "," + lblPageNo.Top.ToString();
                }
            }

            panel6.Left = panel2.Left;
            panel6.Width = panel2.Width;
            // panel6 spans the paper at p_margin2_top, and the vertical ruler is moved up by the
            // scroll value to stay level with the content.
            panel6.Top = MusicTalent.p_margin2_top - iVerticalScrollValue;
            toolStrip2.Top = -panel1.VerticalScroll.Value;

            // Stores the left and top print margins as whole pixels in p_ext_margin_left1 and
            // p_ext_margin_top1.
            MusicTalent.p_ext_margin_left1 = (int)MusicTalent.p_print_margin_left;
            MusicTalent.p_ext_margin_top1 = (int)MusicTalent.p_print_margin_top;

        }

        /// <summary>
        /// Two passes. The first fills tracks_info_in_page, each row holding the first track, the
        /// last track and the track count of one page. The second sets p_track_pos_y for each track
        /// on those pages and creates, updates or removes the track-number labels on panel3 and the
        /// remark controls on panel1 for pages below p_page_count.
        /// </summary>
        void show_track_no()
        {
            int i, j, k, l, iIndex;
            string s, s2, sID;
            string S_ID_TN_NO = "LABEL_TN_NO=";
            string S_ID_TRACK_REMARK = "REMARK_FOR_TRACK_";

            string S;
            int iPageHeight, iMinusHeight;
            int Y0 = (int)MusicTalent.p_print_margin_top;
            iPageHeight = MusicTalent.MyGetRealPaperHeight();
            // Usable height per page: paper height less top and bottom print margins and
            // p_margin2_top; for example 1100 - 60 - 60 - 40 = 940.
            iMinusHeight = iPageHeight;
            iMinusHeight -= Y0 + (int)MusicTalent.p_print_margin_bottom;
            iMinusHeight -= MusicTalent.p_margin2_top;
            l = -1;
            i = 0;
            k = 0;
            iIndex = 0;
            for (i = 0; i < MusicTalent.p_max_tracks_count; i++)
            {
                //compute diff_lines 发现本音轨曲词行数与基本行数不同的情况。并记录下来
                if (MusicTalent.p_is_hide_words == false)
                {
                    // The key is the previous track's number padded to three digits, or "CJZ"
                    // while k is 0, which marks the first track of a page.
                    if (k != 0)
                    {
                        S = ("000" + (i - 1).ToString());
                        S = S.Substring(S.Length - 3);
                    }
                    else
                    {
                        S = "CJZ";
                    }
                    s2 = S;
                    if (MusicTalent.p_track_nos_which_have_diff_word_lines.IndexOf(s2) >= 0)
                    {
                        // The list holds entries of the form key=count; this takes the text after
                        // key= up to the next comma. Each word line fewer than p_word_lines saves
                        // 12 pixels; for example 3 base lines and 1 here reduce k by 24.
                        s2 = MusicTalent.GetColumn(MusicTalent.p_track_nos_which_have_diff_word_lines, 1, s2 + "=");
                        s2 = MusicTalent.GetColumn(s2, 0, ",");
                        k -= (MusicTalent.p_word_lines - MusicTalent.MyConvertToInt32(s2)) * 12;
                    }
                }

                k += MusicTalent.p_pos_y_mod_by;

                //compute page number and track's index in the page
                if (k > iMinusHeight)
                {
                    l++;
                    MusicTalent.tracks_info_in_page[l, 0] = iIndex;
                    MusicTalent.tracks_info_in_page[l, 1] = i - 1;
                    MusicTalent.tracks_info_in_page[l, 2] = MusicTalent.tracks_info_in_page[l, 1]
                                                                - MusicTalent.tracks_info_in_page[l, 0] + 1;
                    iIndex = i;
                    k = 0;
                    i--;
                }
            }

            int iPageCount2 = l + 1;


            // k becomes the last track number on page p_page_count - 1; labels and remarks with
            // higher numbers are removed below. This row must have been filled by the first pass.
            k = MusicTalent.tracks_info_in_page[MusicTalent.p_page_count - 1, 1];

            //remove old lable and remark
            try
            {
                // Loops over a copy of the collection so removing controls does not disturb the
                // loop. Names carry a three-digit track number right after the prefix.
                foreach (Control ctl in new System.Collections.ArrayList(panel3.Controls))
                {
                    if (ctl.Name.IndexOf(S_ID_TN_NO) == 0)
                    {
                        S = ctl.Name.Substring(S_ID_TN_NO.Length, 3);
                        j = MusicTalent.MyConvertToInt32(S);
                        if (j > k)
                        {
                            panel3.Controls.Remove(ctl);
                        }
                    }
                }

                foreach (Control ctl in new System.Collections.ArrayList(panel1.Controls))
                {
                    if (ctl.Name.IndexOf(S_ID_TRACK_REMARK) == 0)
                    {
                        S = ctl.Name.Substring(S_ID_TRACK_REMARK.Length, 3);
                        j = MusicTalent.MyConvertToInt32(S);
                        if (j > k)
                        {
                            panel1.Controls.Remove(ctl);
                        }
                    }
                }
            }
            catch
            {
                ;
            }

            //Show label and remark
            i = -1;
            j = 0;
            k = 0;
            iIndex = 0;
            l = 0;
            Control[] ctl_arr;
            // For each page closed in the first pass, a track's y is the page top plus
            // p_margin2_top, the top print margin and its slot. For example page 1, height 1100,
            // 40, 60 and slot 2 at a pitch of 100 give 1400, less the word-line savings k so far
            // on that page.
            for (l = 0; l < iPageCount2; l++)
            {
                k = 0;
                iIndex = 0;
                for (iIndex = 0; iIndex < MusicTalent.tracks_info_in_page[l, 2]; iIndex++)
                {
                    j = MusicTalent.tracks_info_in_page[l, 0] + iIndex;
                    i = l * iPageHeight + MusicTalent.p_margin2_top
                        + Y0 + iIndex * MusicTalent.p_pos_y_mod_by;
                    //compute diff_lines 发现本音轨曲词行数与基本行数不同的情况。并记录下来
                    if (MusicTalent.p_is_hide_words == false)
                    {
                        // As in the first pass and MyGetPosYInfoAfterMultiPage, a page's first
                        // track has no track above it on the page and uses "CJZ".
                        if (iIndex != 0)
                        {
                            S = ("000" + (j - 1).ToString());
                            S = S.Substring(S.Length - 3);
                        }
                        else
                        {
                            S = "CJZ";
                        }

                        s2 = S;
                        if (MusicTalent.p_track_nos_which_have_diff_word_lines.IndexOf(s2) >= 0)
                        {
                            s = MusicTalent.GetColumn(MusicTalent.p_track_nos_which_have_diff_word_lines,
                                                        1, s2 + "=");
                            s = MusicTalent.GetColumn(s, 0, ",");
                            k += (MusicTalent.p_word_lines - MusicTalent.MyConvertToInt32(s)) * 12;
                        }
                    }
                    i -= k;
                    // Every track on every closed page gets a position, even on pages past
                    // p_page_count, for which no controls are made.
                    MusicTalent.p_track_pos_y[j] = i;
                    if (l < MusicTalent.p_page_count)//单页显示量。如果计算出的当前页大于实际的最大页数，则跳过本页
                    {
                        S = ("000" + (j).ToString());
                        S = S.Substring(S.Length - 3);
                        sID = S_ID_TN_NO + S;
                        // Labels are found by name and reused; event handlers are attached only
                        // when a label is first created, so they are not attached twice.
                        ctl_arr = panel3.Controls.Find(sID, false);
                        Label the_lbl;
                        if (ctl_arr.Length == 0)
                        {
                            the_lbl = new Label();
                            the_lbl.Name = sID;
                            panel3.Controls.Add(the_lbl);
                            the_lbl.Text = S;
                            the_lbl.AutoSize = true;
                            the_lbl.ForeColor = Color.FromArgb(192, 0, 0);
                            the_lbl.Cursor = label_track_no.Cursor;
                            the_lbl.MouseMove += new MouseEventHandler(label_track_no_MouseMove);
                            the_lbl.MouseDown += new MouseEventHandler(label_track_no_MouseDown);
                            the_lbl.MouseUp += new MouseEventHandler(label_track_no_MouseUp);
                        }
                        else
                        {
                            the_lbl = panel3.Controls.Find(sID, false)[0] as Label;
                            if (the_lbl.Text != S)
                            {
                                the_lbl.Text = S;
                            }
                        }

                        // panel3 is already moved by the vertical scroll, so the label takes the
                        // page-absolute y unchanged.
                        the_lbl.Left = -3;
                        the_lbl.Top = i;
                        s = MusicTalent.p_track_remark_text[j];
                        if (s == null)
                        {
                            s = "";
                        }
                        sID = S_ID_TRACK_REMARK + S;
                        ctl_arr = panel1.Controls.Find(sID, false);
                        // cs ends up non-null only when the remark text is non-empty, which is the
                        // only case where the block after this uses it.
                        UserControl5 cs; ;
                        if (ctl_arr.Length == 0)
                        {
                            if (s != "")
                            {
                                cs = new UserControl5();
                                cs.Name = sID;
                                cs.Left = panel3.Width + MusicTalent.p_track_remark_left;
                                cs.LabelType = "TRACK_REMARK=" + S;
                                 cs.LabelForeColor = Color.Black;
                                 // The Tag records the track number and position before Top has
                                 // been set.
                                 cs.Tag = S + "," + cs.Left.ToString() + "," + cs.Top.ToString();
                                cs.MouseUp += new MouseEventHandler(userControl51_MouseUp);
                                cs.MouseDown += new MouseEventHandler(userControl51_MouseDown);
                                cs.MouseMove += new MouseEventHandler(userControl51_MouseMove);
                                cs.MouseDoubleClick += new MouseEventHandler(userControl51_MouseDoubleClick);
                                cs.KeyUp += new KeyEventHandler(userControl51_KeyUp);
                                cs.KeyDown += new KeyEventHandler(userControl51_KeyDown);
                                cs.MouseEnter += new EventHandler(userControl51_MouseEnter);
                                cs.MouseLeave += new EventHandler(userControl51_MouseLeave);
                                panel1.Controls.Add(cs);
                            }
                            else
                            {
                                cs = null;
                            }
                        }
                        else
                        {
                            cs = panel1.Controls.Find(sID, false)[0] as UserControl5;

                            // A remark whose text became empty has its control removed.
                            if (s == "")
                            {
                                panel1.Controls.Remove(panel1.Controls[sID]);
                                cs = null;
                            }
                        }

                        if (s != "")
                        {
                            cs.LabelText = s;
                            // Horizontal place is p_track_remark_left plus the number held in
                            // Right_Ctl_Name, floored at 0; for example 10 and "-30" give 0, so
                            // Left equals panel3.Width. i can be reused because it is recomputed
                            // at the top of each slot.
                            i = MusicTalent.p_track_remark_left + MusicTalent.MyConvertToInt32(
                                    cs.Right_Ctl_Name);
                            if (i < 0)
                            {
                                i = 0;
                            }
                            cs.Left = panel3.Width + i;
                            i = MusicTalent.MyGetPosYFromTag(S);
                            // The vertical position comes from MyGetPosYFromTag and has the scroll
                            // subtracted, since panel1 children are placed relative to the visible
                            // area.
                            cs.Top = i - panel1.VerticalScroll.Value;
                        }
                        Application.DoEvents();

                    }
                }
            }

        }

        /// <summary>
        /// The selected names must go to SetDisplayBoxFlag before the list is emptied.
        /// </summary>
        private void ClearSelectedFlag()
        {
            SetDisplayBoxFlag(0, MusicTalent.p_selected_ctl_names, "");
            MusicTalent.p_selected_ctl_names = "";
            MusicTalent.p_cur_control_name = "";
            MusicTalent.p_last_single_object_name = "";
            MusicTalent.p_nearly_ctl_name = "";
            SetExtendPanel(null, false);
        }
        private void button1_Click(object sender, EventArgs e)
        {
            InsertSound(MusicTalent.p_cur_sound_12345670.ToString(), true);
        }
        /// <summary>
        /// Does nothing while playing or while any control is selected. In cursor mode, when an
        /// input point exists, it builds userControl1x from the current sound settings and
        /// handlers, leaves cursor mode and moves the control via a simulated left click. When
        /// b_is_insert_directly is set, it then commits the control and makes room with
        /// insertBlank. Outside cursor mode it only reapplies settings to userControl1x, which must
        /// exist from an earlier insertion.
        /// </summary>
        void InsertSound(String sMusicSymbol, bool b_is_insert_directly)
        {
            if (MusicTalent.p_is_playing)
            {
                return;
            }

            if (MusicTalent.p_selected_ctl_names != "") //当前已选中任意语汇时放弃插入操作(则单击只是取消选中操作)
            {
                return;
            }

            ClearSelectedFlag();

            MusicTalent.p_type_of_control_cur_putting = "SOUND";
            // Records the command as "CMD_INSERT_SOUND:" + symbol + "(" + level + ")"; for example
            // symbol "5" at level "0" gives "CMD_INSERT_SOUND:5(0)".
            MusicTalent.p_last_op_cmd = "CMD_INSERT_SOUND:" + sMusicSymbol + "(" + MusicTalent.p_cur_sound_level8 + ")";

            if (MusicTalent.p_is_in_cursor_mode)
            {
                if (MusicTalent.is_have_input_point(false, true))
                {
                    userControl1x = new MyControls.UserControl1();
                    userControl1x.DevidedBy = 0;
                    userControl1x.Sound_level = "0";
                    userControl1x.AttachingPoint = MusicTalent.p_cur_attached_point;
                    userControl1x.Half_Up_Down = MusicTalent.p_cur_half_up_down;
                    userControl1x.DevidedBy = MusicTalent.p_cur_sound_devided_by;
                    userControl1x.Sound_level = MusicTalent.p_cur_sound_level8;
                    userControl1x.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    userControl1x.Location = new Point(234, 4);
                    userControl1x.MusicSymbol = sMusicSymbol;
                    userControl1x.Name = "userControl1x";
                    userControl1x.TabIndex = 4;
                    userControl1x.LabelFont = MusicTalent.p_def_sound_font;
                    userControl1x.ForeColor_LeftDecorate = MusicTalent.p_def1_cForeColor_LeftDecorate;
                    userControl1x.ForeColor_RightDecorate = MusicTalent.p_def1_cForeColor_RightDecorate;
                    userControl1x.ForeColor_Symbol = MusicTalent.p_def1_cForeColor_Symbol;
                    userControl1x.ForeColor_UnderScore = MusicTalent.p_def1_cForeColor_UnderScore;
                    userControl1x.ForeColor_Word = MusicTalent.p_def1_cForeColor_Word;

                    panel1.Controls.Add(userControl1x);

                    // Handlers are attached through a lookup of the fixed name "userControl1x" in
                    // panel1.Controls.
                    panel1.Controls[userControl1x.Name].MouseUp +=
                            new MouseEventHandler(userControl11_MouseUp);
                    panel1.Controls[userControl1x.Name].MouseDown +=
                        new MouseEventHandler(userControl11_MouseDown);
                    panel1.Controls[userControl1x.Name].MouseMove +=
                        new MouseEventHandler(userControl11_MouseMove);
                    panel1.Controls[userControl1x.Name].MouseDoubleClick +=
                        new MouseEventHandler(userControl11_MouseDoubleClick);
                    panel1.Controls[userControl1x.Name].KeyUp +=
                        new KeyEventHandler(userControl11_KeyUp);
                    panel1.Controls[userControl1x.Name].KeyDown +=
                        new KeyEventHandler(userControl11_KeyDown);
                    panel1.Controls[userControl1x.Name].MouseEnter +=
                        new EventHandler(userControl11_MouseEnter);
                    panel1.Controls[userControl1x.Name].MouseLeave +=
                        new EventHandler(userControl11_MouseLeave);

                    //所有语汇类音符设置控制
                    bool b_is_symbol_of_crd_or_drm;
                    b_is_symbol_of_crd_or_drm = MusicTalent.is_Symbol_for_CRD_or_DRM(userControl1x.MusicSymbol);
                    if (b_is_symbol_of_crd_or_drm)
                    {
                        MusicTalent.SetChordAndDrum(userControl1x, userControl1x.MusicSymbol);
                    }

                    // Leaving cursor mode sends the next InsertSound call to the branch that
                    // reapplies settings instead of building a new control.
                    MusicTalent.p_is_in_cursor_mode = false;

                    //粗略定位但\配置控制的显示位置
                    Point p;
                    MouseEventArgs e;
                    textBox1.Text = userControl1x.MusicSymbol;
                    userControl1x.Refresh();
                    p = new Point();
                    // The simulated mouse position lies right of textBox2 by the new control's
                    // width.
                    p.X = textBox2.Location.X + userControl1x.Width;
                    p.Y = textBox2.Location.Y;
                    e = new MouseEventArgs(MouseButtons.Left, 0, p.X, p.Y, 0);


                    new_obj_move01(e);


                    if (b_is_insert_directly)
                    {
                        userControl11_MouseUp02();  //从配置面板里更新参数到所放的实际语汇里。并解除控制面板

                        // Opens a gap at the nearest control to the right equal to the new
                        // control's width plus the per-beat spacing.
                        insertBlank(MusicTalent.p_right_nearest_ctl_name,
                            userControl1x.Width + MusicTalent.p_dlt_x_for_per_beat, userControl1x.Name);//插入空白
                    }
                }
            }
            else
            {
                bool b_is_symbol_of_crd_or_drm = MusicTalent.is_Symbol_for_CRD_or_DRM(userControl1x.MusicSymbol);
                SetSoundInfo(userControl1x, !b_is_symbol_of_crd_or_drm);
            }
        }

        private void frmMusicTemplate_Activated(object sender, EventArgs e)
        {
            // The window title becomes the current document name, and the main form is told that
            // this score is active.
            MusicTalent.p_cur_doc_full_name = this.Text;
            MusicTalent.frmMain.ActivateScore(this);
        }

        private void frmMusicTemplate_Resize(object sender, EventArgs e)
        {
            // While a document is opening, a resize does not redraw the prompt line.
            if (!MusicTalent.p_is_opening)
            {
                ShowPromptLine(0, true);
            }
        }
    }
}
