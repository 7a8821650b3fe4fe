/*
 * Handles editing in the form's cell grid and on the controls in panel1. Grid keys (Delete,
 * Ctrl-I/D/C/V/X/W) edit cells, and each changed cell is pushed back through
 * UpdateDGVCellValueToControl. The grid's context-menu items replay those keys by building a
 * KeyEventArgs and calling the key handler. Font, decoration and picture edits follow one order:
 * SetUndoControls snapshots the named controls, the change is applied,
 * p_is_need_check_controls_top is set, and then SetUndoChanges (or SetUndoAddings for a new
 * picture) records it. Picture dragging runs MouseDown, then MouseMove, then MouseUp, sharing
 * state through MusicTalent fields such as p_is_mouse_down, p_is_draged, p_nearly_ctl_name and
 * p_is_for_left_connection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MusicTalent
{
    public partial class frmMusicTemplate : System.Windows.Forms.Form
    {
        /// <summary>
        /// Grid key handler. The menu items below also call it directly with a built KeyEventArgs,
        /// so it acts only on the grid passed as sender. KeyValue is the key code (46 Delete, 73 I,
        /// 68 D, 67 C, 86 V, 88 X, 87 W), and Control is true when Ctrl is part of the key data.
        /// </summary>
        void dataGridView1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            int row, col, curRow, curCol;
            string sClipBoard, sc, sFirstRow, sRow;
            bool ok;
            int lOffSet_row, lOffSet_col;
            int irows, icur_row, icur_col;
            int i;

            DataGridView DGV = (DataGridView)sender;
            // Commits any cell still being typed so its text is in Value before cells are cleared,
            // shifted or copied.
            DGV.CommitEdit(DataGridViewDataErrorContexts.Commit);

            curRow = DGV.CurrentCell.RowIndex;
            curCol = DGV.CurrentCell.ColumnIndex;

            if (e.KeyValue == 46) // del
            {
                // Clears every selected cell, not only the current one. Each cleared cell is also
                // passed to UpdateDGVCellValueToControl so the linked control follows the grid.
                foreach (DataGridViewCell cell in DGV.SelectedCells)
                {
                    cell.Value = "";
                    UpdateDGVCellValueToControl(DGV, cell.ColumnIndex, cell.RowIndex);
                }
            }
            else if (e.Control && e.KeyValue == 73) //ctl-i 后推
            {
                // Shifts the current row right, starting at the current column. For example, row
                // [a,b,c,d] with the cursor at column 1 becomes [a,"",b,c], and the value that was
                // in the last column is dropped.
                for (col = (DGV.ColumnCount - 1); col > curCol; col--)
                {
                    DGV[col, curRow].Value = DGV[col - 1, curRow].Value;
                    UpdateDGVCellValueToControl(DGV, col, curRow);
                }
                DGV[curCol, curRow].Value = "";
                UpdateDGVCellValueToControl(DGV, curCol, curRow);

            }
            else if (e.Control && e.KeyValue == 68) //ctl-d 前移
            {
                // Shifts values left into the current column. For example, [a,b,c,d] with the
                // cursor at column 1 becomes [a,c,d,""], and the current cell's old value is
                // overwritten.
                for (col = curCol; col < (DGV.ColumnCount - 1); col++)
                {
                    DGV[col, curRow].Value = DGV[col + 1, curRow].Value;
                    UpdateDGVCellValueToControl(DGV, col, curRow);
                }
                DGV[DGV.ColumnCount -1, curRow].Value = "";
                UpdateDGVCellValueToControl(DGV, DGV.ColumnCount - 1, curRow);
            }
            else if (e.Control && e.KeyValue == 67) //ctl-c 复制
            {
                CopyDGV(DGV);
            }
            else if (e.Control && e.KeyValue == 86) // ctl-v 粘帖
            {
                // Expected clipboard lines look like ROW=r;COL=c;VALUE=v. They are split into
                // lines by p_sReturn, into fields by ';' and into name and value by '='. Only each
                // field's position is used when reading, not its name.
                sClipBoard = Clipboard.GetText();
                irows = MusicTalent.CountOfString(sClipBoard, MusicTalent.p_sReturn);

                ok = true;
                sFirstRow = "";
                for (i = 0; i < irows; i++)
                {
                    sc = MusicTalent.GetColumn(sClipBoard, i, MusicTalent.p_sReturn);
                    // Every line must carry the ROW=, COL= and VALUE= markers, so text copied from
                    // elsewhere is not pasted.
                    if (sc.IndexOf("ROW=") < 0 || sc.IndexOf("COL=") < 0 || sc.IndexOf("VALUE=") < 0)
                    {
                        ok = false;
                    }
                    if (i == 0)
                    {
                        sFirstRow = sc;
                    }
                }
                // Nothing is pasted unless every line passed the marker check.
                if (ok)
                {
                    // The first line's ROW and COL anchor the block at the current cell, keeping
                    // the copied layout. If it reads ROW=2;COL=3 and the current cell is row 5,
                    // column 4, the offsets are 3 and 1, so a line ROW=3;COL=3 lands in row 6,
                    // column 4.
                    sc = MusicTalent.GetColumn(sFirstRow, 0, ";");
                    sc = MusicTalent.GetColumn(sc, 1, "=");
                    lOffSet_row = MusicTalent.MyConvertToInt32(sc);
                    lOffSet_row = DGV.CurrentCell.RowIndex - lOffSet_row;

                    sc = MusicTalent.GetColumn(sFirstRow, 1, ";");
                    sc = MusicTalent.GetColumn(sc, 1, "=");
                    lOffSet_col = MusicTalent.MyConvertToInt32(sc);
                    lOffSet_col = DGV.CurrentCell.ColumnIndex - lOffSet_col;

                    for (i = 0; i < irows; i++)
                    {
                        sRow = MusicTalent.GetColumn(sClipBoard, i, MusicTalent.p_sReturn);
                        sc = MusicTalent.GetColumn(sRow, 0, ";");
                        sc = MusicTalent.GetColumn(sc, 1, "=");
                        icur_row = MusicTalent.MyConvertToInt32(sc);
                        sc = MusicTalent.GetColumn(sRow, 1, ";");
                        sc = MusicTalent.GetColumn(sc, 1, "=");
                        icur_col = MusicTalent.MyConvertToInt32(sc);
                        row = icur_row + lOffSet_row;
                        col = icur_col + lOffSet_col;
                        // Cells that land outside the grid are skipped, not wrapped; the rest of
                        // the block is still pasted.
                        if (row >= 0 && row < DGV.RowCount && col >= 0 && col < DGV.ColumnCount)
                        {
                            sc = MusicTalent.GetColumn(sRow, 2, ";");
                            sc = MusicTalent.GetColumn(sc, 1, "=");
                            DGV[col, row].Value = sc;
                            UpdateDGVCellValueToControl(DGV, col, row);
                        }
                    }
                }
            }
            else if (e.Control && e.KeyValue == 88) //ctl-x 剪切
            {
                // Cut copies first and then clears, so the copy takes the values before the cells
                // are emptied.
                CopyDGV(DGV);
                foreach (DataGridViewCell cell in DGV.SelectedCells)
                {
                    cell.Value = "";
                    UpdateDGVCellValueToControl(DGV, cell.ColumnIndex, cell.RowIndex);
                }
            }
            else if (e.Control && e.KeyValue == 87) //ctl-w
            {
                toolStripMenuItem19_Click(this, null);
            }

        }
        private void dataGridView1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only the right button does anything. The clicked grid is stored in dataGridView1
            // first, because the menu handlers below always send their keys to dataGridView1.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                dataGridView1 = (DataGridView)sender;
                //显示快捷菜单
                this.contextMenuStrip2.Show(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
            }
        }
        /// <summary>
        /// Replays Ctrl-C through dataGridView1_KeyUp: Keys.C | Keys.Control gives KeyValue 67 with
        /// Control true, which matches the copy branch.
        /// </summary>
        private void 复制ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //copy
            KeyEventArgs k = new KeyEventArgs(System.Windows.Forms.Keys.C | (Keys.Control));
            dataGridView1_KeyUp(dataGridView1, k);

        }

        /// <summary>
        /// Same replay with Ctrl-X, so cut copies and then clears the selected cells.
        /// </summary>
        private void 剪切ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {

            //cut
            KeyEventArgs k = new KeyEventArgs(System.Windows.Forms.Keys.X | (Keys.Control));
            dataGridView1_KeyUp(dataGridView1, k);

        }

        /// <summary>
        /// Same replay with Ctrl-V, so paste needs the ROW=;COL=;VALUE= clipboard lines checked in
        /// the key handler.
        /// </summary>
        private void 粘贴ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //paste
            KeyEventArgs k = new KeyEventArgs(System.Windows.Forms.Keys.V | (Keys.Control));
            dataGridView1_KeyUp(dataGridView1, k);
        }

        /// <summary>
        /// Same replay with Ctrl-I, which shifts the current row right from the current cell.
        /// </summary>
        private void 后推ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //cell value Back Move
            KeyEventArgs k = new KeyEventArgs(System.Windows.Forms.Keys.I | (Keys.Control));
            dataGridView1_KeyUp(dataGridView1, k);

        }

        /// <summary>
        /// Same replay with Ctrl-D, which shifts the current row left into the current cell.
        /// </summary>
        private void 前移ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //cell value Forward Move
            KeyEventArgs k = new KeyEventArgs(System.Windows.Forms.Keys.D | (Keys.Control));
            dataGridView1_KeyUp(dataGridView1, k);

        }

        /// <summary>
        /// Passes the opposite of the property window's current visibility to ResolvePropertyGrid.
        /// It then selects the control named by p_cur_control_name and snapshots it with
        /// SetUndoControls, so edits made in the grid can be recorded. Any exception is swallowed,
        /// and the window may then not be shown.
        /// </summary>
        private void p属性ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                ResolvePropertyGrid(!this.p_property_frm1.Visible);
                this.p_property_frm1.propertyGrid1.SelectedObject = panel1.Controls[MusicTalent.p_cur_control_name];
                SetUndoControls(MusicTalent.p_cur_control_name);
                this.p_property_frm1.Show(this.Parent);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes false to op_selected_objs_cmd_copy_or_cut; SelectedControlsToChord135 passes true
        /// to the same method.
        /// </summary>
        private void c复制ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            op_selected_objs_cmd_copy_or_cut(false);
        }

        /// <summary>
        /// Paste is not done here. The text CMD_PASTE is written to textBox1 of the child form at
        /// p_cur_child_form_seqn in p_child_form_names, and any exception is swallowed.
        /// </summary>
        private void v粘贴ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn].textBox1.Text = "CMD_PASTE";
            }
            catch
            {
            }

        }

        /// <summary>
        /// Opens the font dialog for the selected controls and applies the chosen font to each
        /// sound, section and remark control among them; other types are left alone. It returns at
        /// once while playing or when the selection is empty.
        /// </summary>
        private void set_font_info()
        {
            int i;

            if (MusicTalent.p_is_playing)
            {
                return;
            }

            int cnt =  MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn);
            if (cnt == 0)
            {
                return;
            }
            // Only the first selected control seeds the dialog. A sound control sets both default
            // fonts; a section or remark control sets only the remark default, which is the font
            // the dialog opens with.
            string sname = MusicTalent.GetColumn(MusicTalent.p_selected_ctl_names, 0, MusicTalent.p_sReturn);
            if (MusicTalent.GetTypeOfControl(sname) == MusicTalent.p_const_type_sound)
            {
                userControl1x = (MyControls.UserControl1)panel1.Controls[sname];
                MusicTalent.p_def_sound_font = userControl1x.LabelFont;
                MusicTalent.p_def_remark_font = userControl1x.LabelFont;
            }
            if (MusicTalent.GetTypeOfControl(sname) == MusicTalent.p_const_type_section)
            {
                userControl3x = (MyControls.UserControl3)panel1.Controls[sname];
                MusicTalent.p_def_remark_font = userControl3x.LabelFont;
            }
            else if (MusicTalent.GetTypeOfControl(sname) == MusicTalent.p_const_type_remark)
            {
                userControl5x = (MyControls.UserControl5)panel1.Controls[sname];
                MusicTalent.p_def_remark_font = userControl5x.LabelFont;
            }

            fontDialog1.Font = MusicTalent.p_def_remark_font;
            // Cancel leaves the selected controls and the undo list as they are.
            if (fontDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            System.Drawing.Font f = fontDialog1.Font;
            MusicTalent.p_def_remark_font = f;

            // Snapshots the whole selection before any font changes, so SetUndoChanges at the end
            // records the batch as one step.
            SetUndoControls(MusicTalent.p_selected_ctl_names);
            for (i = 0; i < cnt; i++)
            {
                sname = MusicTalent.GetColumn(MusicTalent.p_selected_ctl_names, i, MusicTalent.p_sReturn);
                if (MusicTalent.GetTypeOfControl(sname) == MusicTalent.p_const_type_sound)
                {
                    userControl1x = (MyControls.UserControl1)panel1.Controls[sname];
                    userControl1x.LabelFont = f;
                    // The sound default changes only when a sound control is in the selection. The
                    // remark default was already set to the new font above.
                    MusicTalent.p_def_sound_font = f;
                }
                if (MusicTalent.GetTypeOfControl(sname) == MusicTalent.p_const_type_section)
                {
                    userControl3x = (MyControls.UserControl3)panel1.Controls[sname];
                    userControl3x.LabelFont = f;
                }
                else if (MusicTalent.GetTypeOfControl(sname) == MusicTalent.p_const_type_remark)
                {
                    userControl5x = (MyControls.UserControl5)panel1.Controls[sname];
                    userControl5x.LabelFont = f;
                }
                // DoEvents lets each control repaint between changes while the loop runs on the UI
                // thread.
                System.Windows.Forms.Application.DoEvents();
            }
            MusicTalent.p_is_need_check_controls_top = true;
            SetUndoChanges();
        }

        private void textBox18_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter writes the text into the remark control held in userControl5x and hides the
            // box. Esc hides the box without writing, and any other key leaves it open.
            if (e.KeyValue == 13)//Enter
            {
                this.userControl5x.LabelText = textBox18.Text;
                textBox18.Visible = false;
            }
            else if (e.KeyValue == 27)//Esc
            {
                textBox18.Visible = false;
            }
        }

        /// <summary>
        /// When p_has_been_edited is false, the last undo entry (at p_undo_cur_seqn_op, if that is
        /// not negative) still counts as an edit unless it is "" or "?". Yes saves to
        /// p_cur_doc_full_name, No closes without saving, and Cancel keeps the form open.
        /// </summary>
        private void frmMusicTemplate_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            int undo_last_seqn = MusicTalent.p_undo_cur_seqn_op;
            if ((!MusicTalent.p_has_been_edited) && (undo_last_seqn >= 0))
            {
                string s = MusicTalent.p_undo_his_ADU[undo_last_seqn];
                if (s != "" && s != "?")
                {
                    MusicTalent.p_has_been_edited = true;
                }

            }

            if (MusicTalent.p_has_been_edited)
            {
                DialogResult d = MessageBox.Show("内容已有变动,要存盘吗?", MusicTalent.p_my_product_name, MessageBoxButtons.YesNoCancel);
                if (d == System.Windows.Forms.DialogResult.Yes)
                {
                    // Cancel is held true while SaveToFile runs and is cleared only after it
                    // returns.
                    e.Cancel = true;
                    string sdoc_name = MusicTalent.p_cur_doc_full_name;
                    MusicTalent.SaveToFile(sdoc_name);

                    MusicTalent.MyUndoInit(); //undo 
                    MusicTalent.p_has_been_edited = false;
                    e.Cancel = false;
                }
                else if (d == System.Windows.Forms.DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
            // Reached after Yes or No. Undo history and the edited flag are reset,
            // p_is_form_closing is set, and the form disposes itself.
            if (!e.Cancel)
            {
                MusicTalent.MyUndoInit(); //undo 
                MusicTalent.p_has_been_edited = false;
                MusicTalent.p_is_form_closing = true;
                this.Dispose();
                GC.Collect();
            }
        }

        private void 删除左装饰音ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            DeleteLeftRightDecorate("L");
        }

        /// <summary>
        /// Clears only the decoration symbol, not its level, half-up-down value or type. The flag
        /// "L", "R" or "LR" picks the side, and any other flag still records an undo step with no
        /// change. It does nothing unless the current control is a sound control.
        /// </summary>
        private void DeleteLeftRightDecorate(string l_r_flag)
        {
            string sname = MusicTalent.p_cur_control_name;
            if (MusicTalent.GetTypeOfControl(sname) != MusicTalent.p_const_type_sound)
            {
                return;
            }
            userControl1x = (MyControls.UserControl1)panel1.Controls[sname];

            SetUndoControls(sname);
            if (l_r_flag == "L")
            {
                userControl1x.LeftDecoratedSound_Symbol = "";
            }
            else if (l_r_flag == "R")
            {
                userControl1x.RightDecoratedSound_Symbol = "";
            }
            else if (l_r_flag == "LR")
            {
                userControl1x.LeftDecoratedSound_Symbol = "";
                userControl1x.RightDecoratedSound_Symbol = "";
            }
            MusicTalent.p_is_need_check_controls_top = true;
            SetUndoChanges();
        }

        /// <summary>
        /// Makes the last selected sound control carry the other selected sound controls as its
        /// left decoration, of type "DY". Non-sound controls in the selection are ignored, and with
        /// no sound controls nothing happens. For example, selecting sounds A, B and C leaves C
        /// with A and B as its left decoration.
        /// </summary>
        private void SelectedControlsToChord135()
        {
            int i, cnt;
            int lYinXiangCnt = 0;
            string sname;
            string sMidOne = "";
            string soneControls = "";

            cnt = MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn);
            for (i = 0; i < cnt; i++)
            {
                sname = MusicTalent.GetColumn(MusicTalent.p_selected_ctl_names, i, MusicTalent.p_sReturn);
                if (MusicTalent.GetTypeOfControl(sname) == MusicTalent.p_const_type_sound)
                {
                    soneControls = soneControls + sname + MusicTalent.p_sReturn;
                    lYinXiangCnt++;
                }
            }
            if (lYinXiangCnt == 0)
            {
                return;
            }
            ClearSelectedFlag();
            MusicTalent.p_selected_ctl_names = "";
            for (i = 0; i < lYinXiangCnt; i++)
            {//最后一个作为主音,其余重新选中
                sname = MusicTalent.GetColumn(soneControls, i, MusicTalent.p_sReturn);

                if (i == (lYinXiangCnt - 1))
                {
                    sMidOne = sname;
                }
                else
                {
                    MusicTalent.p_selected_ctl_names = MusicTalent.p_selected_ctl_names + sname + MusicTalent.p_sReturn;
                }
            }
            // The other sounds, now in p_selected_ctl_names, go through
            // op_selected_objs_cmd_copy_or_cut(true). PasteToLeftRightDecorate then reads
            // p_ClipBoard_objs_name and p_ClipBoard_objs_old.
            op_selected_objs_cmd_copy_or_cut(true);
            ClearSelectedFlag();

            // The selection and current control are narrowed to the main sound, because
            // PasteToLeftRightDecorate works on p_cur_control_name.
            MusicTalent.p_selected_ctl_names = sMidOne + MusicTalent.p_sReturn;
            MusicTalent.p_cur_control_name = sMidOne;
            PasteToLeftRightDecorate("L", "DY");
        }

        private void 删除右装饰音ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            DeleteLeftRightDecorate("R");
        }

        private void 粘贴为左装饰音ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            PasteToLeftRightDecorate("L", "YY");
        }

        /// <summary>
        /// Builds three parallel strings from the sound entries on the internal clipboard by
        /// appending each entry's ToString in clipboard order; symbols 1 and 3 with levels 0 and 1
        /// give "13" and "01". These replace the chosen side's decoration on the current sound
        /// control, and decorated_type is set ("YY" from the menus, "DY" from
        /// SelectedControlsToChord135). With no sound entries, empty strings are written and the
        /// type is still set.
        /// </summary>
        private void PasteToLeftRightDecorate(string l_r_flag, string decorated_type)
        {
            string sname, sSoundSymbols, sSoundLevels, sHalf_Up_Downs;

            sname = MusicTalent.p_cur_control_name;
            if (MusicTalent.GetTypeOfControl(sname) != MusicTalent.p_const_type_sound)
            {
                return;
            }
            int i;
            int cnt = MusicTalent.p_ClipBoard_objs_count;

            sSoundSymbols = "";
            sSoundLevels = "";
            sHalf_Up_Downs = "";
            for (i = 0; i < cnt; i++)
            {
                sname = MusicTalent.GetColumn(MusicTalent.p_ClipBoard_objs_name, i, MusicTalent.p_sReturn);
                if (MusicTalent.GetTypeOfControl(sname) == MusicTalent.p_const_type_sound)
                {
                    // p_ClipBoard_objs_old is indexed by the same i as the name list, so the two
                    // lists must stay aligned.
                    MyObject objx = MusicTalent.p_ClipBoard_objs_old[i];

                    sSoundSymbols = sSoundSymbols + objx.D_MusicSymbol.ToString();
                    sSoundLevels = sSoundLevels + objx.D_Sound_level.ToString();
                    sHalf_Up_Downs = sHalf_Up_Downs + objx.D_Half_Up_Down.ToString();
                }
            }
            sname = MusicTalent.p_cur_control_name;
            userControl1x = (MyControls.UserControl1)panel1.Controls[sname];

            SetUndoControls(sname);
            if (l_r_flag == "L")
            {
                userControl1x.LeftDecoratedSound_Symbol = sSoundSymbols;
                userControl1x.LeftDecoratedSound_Level = sSoundLevels;
                userControl1x.LeftHalf_Up_Down = sHalf_Up_Downs;
                userControl1x.LeftDecoratedType = decorated_type;

            }
            else if (l_r_flag == "R")
            {
                userControl1x.RightDecoratedSound_Symbol = sSoundSymbols;
                userControl1x.RightDecoratedSound_Level = sSoundLevels;
                userControl1x.RightHalf_Up_Down = sHalf_Up_Downs;
                userControl1x.RightDecoratedType = decorated_type;
            }
            else if (l_r_flag == "LR")
            {
                userControl1x.LeftDecoratedSound_Symbol = sSoundSymbols;
                userControl1x.LeftDecoratedSound_Level = sSoundLevels;
                userControl1x.LeftHalf_Up_Down = sHalf_Up_Downs;

                userControl1x.RightDecoratedSound_Symbol = sSoundSymbols;
                userControl1x.RightDecoratedSound_Level = sSoundLevels;
                userControl1x.RightHalf_Up_Down = sHalf_Up_Downs;

                userControl1x.LeftDecoratedType = decorated_type;
                userControl1x.RightDecoratedType = decorated_type;
            }
            MusicTalent.p_is_need_check_controls_top = true;
            SetUndoChanges();
        }

        private void 粘贴为右装饰音ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            PasteToLeftRightDecorate("R", "YY");
        }

        /// <summary>
        /// Key presses on picture controls go to the shared Op_KeyUp handler.
        /// </summary>
        public void userControl61_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Op_KeyUp(sender, e);
        }

        public void userControl61_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A press starts only when not playing, in cursor mode, and with no press already in
            // progress.
            if (MusicTalent.p_is_playing)
            {
                return;
            }

            if (!MusicTalent.p_is_mouse_down && MusicTalent.p_is_in_cursor_mode)
            {
                MusicTalent.p_is_mouse_down = true;
                MyControls.UserControl6 puc = (sender as MyControls.UserControl6);
                userControl6x = puc;
                userControl6x.Focus();
                Rectangle r = new Rectangle(puc.Left, puc.Top, puc.Width, puc.Height);
                // When p_is_need_center_click is set, a press outside the centre
                // (isCursorInTheControl not returning "C") is refused: the press flag is undone
                // and the selection cleared.
                if ((isCursorInTheControl(r, true) != "C") && MusicTalent.p_is_need_center_click)
                {
                    MusicTalent.p_is_mouse_down = false;
                    ClearSelectedFlag();
                    MusicTalent.MyBottomPrompt("注意:在边界,点击对象必须点击中心点!");

                    return;
                }

                // The original size is kept for Shift-resizing in MouseMove, which adds the drag
                // distance to it.
                MusicTalent.p_ctl_org_width = puc.MyWidth;
                MusicTalent.p_ctl_org_height = puc.MyHeight;
                MusicTalent.p_is_mouse_down = true;

                // The sorted sound names for the current track are fetched once per press, so
                // every MouseMove can search them for a candidate link.
                MusicTalent.p_arr_sorted_sound_names = MusicTalent.GetSortedSoundControlNames("SOUND,", "", 0, 0, false, false, false, MusicTalent.p_nCur_track_no);
                userControl6x.DisplayBox = 1;
                Op_MouseDown(e, puc.Name, puc.Tag.ToString());
            }
        }
        /// <summary>
        /// Moves or resizes the pressed picture. With Shift held it resizes. Otherwise a picture
        /// with a left link moves only vertically unless Ctrl is held, and an unlinked picture
        /// moves freely while GetNearlyOrBetweenCtlName picks a sound control to highlight as a
        /// link target.
        /// </summary>
        public void userControl61_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (MusicTalent.p_is_playing)
            {
                return;
            }

            if (!MusicTalent.p_is_mouse_down)
            {
                return;
            }

            int x, dlt_x, dlt_y;
            string rCtlName, lCtlName, nearlyCtlName, s;
            int w;
            string sheadControlTag = "";
            MyControls.UserControl1 mC1;

            nearlyCtlName = "";
            userControl6x = (sender as MyControls.UserControl6);

            if (MusicTalent.p_is_mouse_down)
            {
                MusicTalent.p_is_draged = true;
                // Title pictures drop both links, so they always take the free-move path.
                if (userControl6x.Picture_Type.IndexOf("TITLE") >= 0)
                {
                    userControl6x.Left_Ctl_Name = "";
                    userControl6x.Right_Ctl_Name = "";
                }
                lCtlName = userControl6x.Left_Ctl_Name;
                rCtlName = userControl6x.Right_Ctl_Name;

                // The pointer is converted to panel coordinates by adding the control's Left and
                // Top. If it equals p_point_mousedown, nothing changes and p_is_draged ends false,
                // so MouseUp records no undo step.
                dlt_x = e.X - MusicTalent.p_dlt_x2;
                dlt_y = e.Y - MusicTalent.p_dlt_y2;
                MusicTalent.p_point_mousemove = new System.Drawing.Point(e.X, e.Y);
                MusicTalent.p_point_mousemove.X += userControl6x.Left;
                MusicTalent.p_point_mousemove.Y += userControl6x.Top;

                bool Draggge = true;

                if (MusicTalent.p_point_mousemove.X == MusicTalent.p_point_mousedown.X && MusicTalent.p_point_mousemove.Y == MusicTalent.p_point_mousedown.Y)
                {
                    Draggge = false;
                }

                if (Draggge)
                {
                    if (MusicTalent.p_is_shift_key_down)
                    {//拉伸

                        // Each size must stay at least 10. An original width of 50 dragged by -45
                        // would give 5, so the width is left as it was.
                        if (MusicTalent.p_ctl_org_width + dlt_x >= 10)
                        {
                            userControl6x.MyWidth = MusicTalent.p_ctl_org_width + dlt_x;
                        }
                        if (MusicTalent.p_ctl_org_height + dlt_y >= 10)
                        {
                            userControl6x.MyHeight = MusicTalent.p_ctl_org_height + dlt_y;
                        }
                    }
                    else
                    {

                        MusicTalent.MyBottomPrompt("注意:按SHIFT键然后拖动则会改变图像大小!");

                        if (lCtlName != "" || rCtlName != "")
                        {
                            if (lCtlName != "")
                            {
                                nearlyCtlName = lCtlName;
                            }
                            // The right link is cleared here, so the branches
                            // below treat the picture as having no right link.
                            rCtlName = "";

                            try
                            {
                                // For a linked picture, the vertical offset is measured from the
                                // linked control's bottom when Picture_Type contains "<>",
                                // otherwise from its top. The linked control's Tag is kept so its
                                // first field can replace the computed row below.
                                if (userControl6x.Picture_Type.IndexOf("<>") >= 0)
                                {
                                    userControl6x.VerticalDistanceFromLeftCtl = panel1.Controls[nearlyCtlName].Bottom - userControl6x.Top;
                                }
                                else
                                {
                                    userControl6x.VerticalDistanceFromLeftCtl = panel1.Controls[nearlyCtlName].Top - userControl6x.Top;
                                }
                                sheadControlTag = panel1.Controls[nearlyCtlName].Tag.ToString();
                            }
                            catch
                            {
                            }
                        }
                        if (lCtlName == "" || rCtlName == "")
                        {

                            if (lCtlName == "" && rCtlName == "")
                            {
                                MusicTalent.p_is_for_left_connection = false;
                                System.Drawing.Point p = System.Windows.Forms.Cursor.Position;
                                x = p.X - panel1.Left;

                                userControl6x.Left += dlt_x;
                                // Decides which side to link from. With Left 100 and Width 80, a
                                // pointer at x 120 gives 20 - 60 = -40, which is under 80/4 = 20,
                                // so p_is_for_left_connection is set; at x 170 it gives 60 and the
                                // flag stays false. MouseUp uses this flag to fill Left_Ctl_Name
                                // or Right_Ctl_Name.
                                if (Math.Abs(x - userControl6x.Left) - Math.Abs(x - userControl6x.Right) < (userControl6x.Width / 4))
                                {
                                    MusicTalent.p_is_for_left_connection = true;
                                }
                                if (MusicTalent.p_is_for_left_connection)
                                {
                                    nearlyCtlName = GetNearlyOrBetweenCtlName(MusicTalent.p_arr_sorted_sound_names, userControl6x.Left, userControl6x.Bottom, userControl6x.Picture_Type, false);
                                }
                                else
                                {
                                    nearlyCtlName = GetNearlyOrBetweenCtlName(MusicTalent.p_arr_sorted_sound_names, userControl6x.Left, userControl6x.Bottom, userControl6x.Picture_Type, false);
                                }

                            }
                            else if (lCtlName == "" && rCtlName != "")
                            {
                                MusicTalent.p_is_for_left_connection = true;

                                x = userControl6x.Left + dlt_x;
                                userControl6x.Left = x;
                                if (x > 10 && x < 2000)
                                {
                                    userControl6x.Width -= dlt_x;
                                }
                                nearlyCtlName = GetNearlyOrBetweenCtlName(MusicTalent.p_arr_sorted_sound_names, userControl6x.Left, userControl6x.Bottom, userControl6x.Picture_Type, false);
                            }
                            else if (lCtlName != "" && rCtlName == "")
                            {
                                nearlyCtlName = "";
                                // With a left link, horizontal moves need Ctrl. The offset from
                                // the linked control is then stored as text in sRight_Ctl_Name;
                                // for example, a linked Left of 200 and a new x of 150 give "50".
                                if (MusicTalent.p_is_ctl_key_down)
                                {

                                    x = userControl6x.Left + dlt_x;
                                    userControl6x.Left = x;
                                    nearlyCtlName = lCtlName;
                                    if (lCtlName.IndexOf("TRACK_NO") < 0)
                                    {
                                        userControl6x.sRight_Ctl_Name = (panel1.Controls[lCtlName].Left - x).ToString();
                                    }
                                    else
                                    {
                                        userControl6x.sRight_Ctl_Name = (panel3.Width + MusicTalent.p_track_remark_left + x).ToString();
                                    }

                                }
                                else
                                {
                                    MusicTalent.MyBottomPrompt("请按下CTRL键或删除左右连接,才能左右移动!");
                                }
                            }
                            userControl6x.Top += dlt_y;
                            userControl6x.Invalidate();
                            // Clears the highlight (DisplayBox 0) on the previous candidate and
                            // marks the new one with 2, so at most one sound control is
                            // highlighted during a drag. MouseUp reads p_nearly_ctl_name to make
                            // the link.
                            if (MusicTalent.p_nearly_ctl_name != "")
                            {
                                mC1 = (MyControls.UserControl1)panel1.Controls[MusicTalent.p_nearly_ctl_name];
                                mC1.DisplayBox = 0;
                            }
                            MusicTalent.p_nearly_ctl_name = nearlyCtlName;
                            if (MusicTalent.p_nearly_ctl_name != "")
                            {
                                mC1 = (MyControls.UserControl1)panel1.Controls[MusicTalent.p_nearly_ctl_name];
                                mC1.DisplayBox = 2;
                            }
                        }
                        else
                        {
                            userControl6x.Top += dlt_y;
                            if (dlt_x != 0)
                            {
                                MusicTalent.p_is_mouse_down = false;
                                MusicTalent.MyBottomPrompt("请删除左右连接,才能左右移动!");
                            }
                        }
                       
                        w = userControl6x.Height / 2;
                        x = userControl6x.Left;
                        int y = userControl6x.Top;

                        // The Tag is rebuilt as row,x,y. The row is the picture's vertical centre
                        // divided by p_pos_y_mod_by, rounded by Math.Round (to even at .5) and
                        // padded to two digits: if the divisor were 30, Top 100 and Height 40 give
                        // 120/30 = 4, stored as "04". A linked picture takes its row from the
                        // linked control's Tag instead.
                        s = Convert.ToString(Math.Round(1.0 * (y + w) / MusicTalent.p_pos_y_mod_by, 0));
                        s = s.PadLeft(2, '0');
                        if (sheadControlTag != "")
                        {
                            s = MusicTalent.GetColumn(sheadControlTag, 0, ",");
                        }

                        userControl6x.Tag = s + "," + MusicTalent.GetFixedNumeric(x, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(y, MusicTalent.p_xy_fixed_len);

                    }
                    MusicTalent.p_is_draged = true;
                }
                else
                {
                    MusicTalent.p_is_draged = false;
                }
            }
        }
        /// <summary>
        /// Places a newly dropped picture; MouseUp calls it when not in cursor mode. If another
        /// control sits at exactly the same Left and Top, the picture is removed instead of added.
        /// Otherwise it gets a PICTURE: name built from Picture_Name and a timestamp, is added to
        /// panel1, and is recorded with SetUndoControls and then SetUndoAddings.
        /// </summary>
        public void userControl61_MouseUp02()
        {
            int it;
            int y;
            string sRowNo;

            int w;
            int x = userControl6x.Left;

            y = userControl6x.Top;

            MusicTalent.p_is_in_cursor_mode = true;
            bool isnewly = true;
            foreach (Control c in panel1.Controls)
            {
                if (x == c.Left && y == c.Top && c.Name != userControl6x.Name)
                {
                    isnewly = false;
                    break;
                }
            }
            if (!isnewly)
            {
                panel1.Controls.Remove(userControl6x);
            }
            else
            {
                w = userControl6x.Width / 2;
                int h = userControl6x.Height / 2;

                x += w;
                x += panel1.HorizontalScroll.Value;

                // The row and y come from fields 1 and 2 of the comma text returned by
                // MyGetPosYInfoAfterMultiPage. It is given the top and an offset of minus half the
                // height minus 4.
                string pos = MyGetPosYInfoAfterMultiPage(y, -h - 4, false);
                it = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(pos, 1, ","));
                y = MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(pos, 2, ","));

                sRowNo = Convert.ToString(it);
                sRowNo = sRowNo.PadLeft(2, '0');

                userControl6x.Name = "PICTURE:" + userControl6x.Picture_Name + "_" + MusicTalent.GetYYMMDD_HHMMSSMS();

                // The Tag holds the row, the centre x including the horizontal scroll, y, and the
                // width as a three-digit fixed number.
                userControl6x.Tag = sRowNo + "," + MusicTalent.GetFixedNumeric(x, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(y, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(userControl6x.Width, 3);
                userControl6x.DisplayBox = 0;


                panel1.Controls.Add(userControl6x);

                MusicTalent.p_cur_control_name = userControl6x.Name;
                MusicTalent.p_is_in_cursor_mode = true;
                // textBox2 is placed one p_dlt_x_for_per_beat past the new picture's right edge
                // and tagged with its row.
                textBox2.Left = userControl6x.Left;
                textBox2.Top = userControl6x.Top;
                textBox2.Left += MusicTalent.p_dlt_x_for_per_beat + userControl6x.Width;
                textBox2.Tag = it.ToString();

                MusicTalent.p_cur_control_name = userControl6x.Name;
                MusicTalent.p_is_in_cursor_mode = true;
                // userControl6x is released before the undo calls, which work from
                // p_cur_control_name.
                userControl6x = null;

                SetUndoControls(MusicTalent.p_cur_control_name);
                SetUndoAddings();
            }
        }

        /// <summary>
        /// Ends a press on a picture. The press and modifier flags are reset, an open property
        /// window is pointed at the picture, and a candidate found during the drag becomes its
        /// link.
        /// </summary>
        public void userControl61_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (MusicTalent.p_is_playing)
            {
                return;
            }
            MusicTalent.MyBottomPrompt("");

            MusicTalent.p_is_mouse_down = false;
            MusicTalent.p_is_shift_key_down = false;
            MusicTalent.p_is_alt_key_down = false;
            MusicTalent.p_is_ctl_key_down = false;
            if (this.p_property_frm1.Visible)
            {
                ResolvePropertyGrid(false);
                this.p_property_frm1.propertyGrid1.SelectedObject = sender;
                SetUndoControls(MusicTalent.p_cur_control_name);
            }
            int ctlX = userControl6x.Left;
            int ctlY = userControl6x.Top;

            string nearlyCtlName;

            nearlyCtlName = MusicTalent.p_nearly_ctl_name;
            if (nearlyCtlName != "")
            {
                // In a left connection, the candidate becomes Left_Ctl_Name only if no left link
                // exists, and the vertical offset to its top is stored. Otherwise it becomes
                // Right_Ctl_Name only if that is empty and the candidate is not already the left
                // link. The highlight is always cleared in the left case, but in the right case
                // only when the link is made.
                if (MusicTalent.p_is_for_left_connection)
                {
                    userControl1x = (MyControls.UserControl1)panel1.Controls[MusicTalent.p_nearly_ctl_name];
                    userControl1x.DisplayBox = 0;
                    if (userControl6x.Left_Ctl_Name == "")
                    {
                        userControl6x.Left_Ctl_Name = MusicTalent.p_nearly_ctl_name;
                        userControl6x.VerticalDistanceFromLeftCtl = panel1.Controls[MusicTalent.p_nearly_ctl_name].Top - userControl6x.Top;
                    }
                }
                else
                {
                    if (userControl6x.Right_Ctl_Name == "" && userControl6x.Left_Ctl_Name != MusicTalent.p_nearly_ctl_name)
                    {
                        userControl6x.Right_Ctl_Name = MusicTalent.p_nearly_ctl_name;
                        userControl1x = (MyControls.UserControl1)panel1.Controls[MusicTalent.p_nearly_ctl_name];
                        userControl1x.DisplayBox = 0;
                        if (userControl6x.Left_Ctl_Name == "")
                        {
                            userControl6x.VerticalDistanceFromLeftCtl = panel1.Controls[MusicTalent.p_nearly_ctl_name].Top - userControl6x.Top;
                        }
                    }
                }

            }
            // Outside cursor mode the picture is a new drop and is placed by
            // userControl61_MouseUp02. In cursor mode, a real drag records an undo step and a
            // right click opens contextMenuStrip1 at the picture.
            if (!MusicTalent.p_is_in_cursor_mode)
            {
                userControl61_MouseUp02();
            }
            else
            {
                if (MusicTalent.p_is_draged)
                {
                    SetUndoChanges();
                }
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    //显示快捷菜单
                    this.contextMenuStrip1.Show(userControl6x, 10, 10);
                }
            }
            // Reset here so the next press starts without a drag.
            MusicTalent.p_is_draged = false;
        }

        private void 粘贴图像ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Writes CMD_PICTURE_PASTE into the current child form's textBox1, the same way the
            // paste menu does; exceptions are swallowed.
            try
            {
                MusicTalent.p_child_form_names[MusicTalent.p_cur_child_form_seqn].textBox1.Text = "CMD_PICTURE_PASTE";
            }
            catch
            {
            }
        }

        private void toolStripMenuItem1_Click(object sender, System.EventArgs e)
        {
            // Both delete items pass the selected control names to SelectedControlsDeleting with
            // true.
            SelectedControlsDeleting(GetSelectedControlNames(), true);
        }

        private void toolStripMenuItem2_Click(object sender, System.EventArgs e)
        {
            SelectedControlsDeleting(GetSelectedControlNames(), true);
        }
    }
}
