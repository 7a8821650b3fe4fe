/*
 * Finds and inserts score objects on the form's panel and handles editing of the graphic objects.
 * The neighbour lookups walk the sorted "track@x@name" lists that GetSortedSoundControlNames
 * returns. InsertSection2 places a section control in code and records it in its track list and in
 * undo. The UserControl4 handlers share userControl4x, p_is_mouse_down and p_is_draged: a press
 * sets them, a move drags vertically relative to the anchor note, and a release records undo and
 * opens the menu. The menu handlers clear anchors, SetActiveScore rebuilds the shared track lists,
 * and MyDrawControl renders a control tree into a Graphics.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MyControls;

namespace MusicTalent
{
    public partial class frmMusicTemplate : Form
    {
        /// <summary>
        /// 取输入点左右最近的控件名,放入 p_left_nearest_ctl_name 和 p_right_nearest_ctl_name。
        /// 有当前控件(音符、乐器、小节线)时它就是输入点: 左边是本轨排在它前面的那个, 右边是它自己,
        /// 所以 insertBlank 从它开始右移(调用处把它作为排除名传入)。没有当前控件时输入点是 textBox2:
        /// 按轨道上的先后, 右缘不超过输入点的是左边的; 第一个越过输入点的, 或与前一个重叠的(刚在输入点插入
        /// 音符、还没右移的那个), 是右边的。
        /// </summary>
        private void getLeftRightNearlyControlName()
        {
            string ref_name = MusicTalent.p_cur_control_name;
            string track_no, ctl_name;
            // last_right starts at int.MinValue so the first control can never count as
            // overlapping a previous one.
            int x = 0, last_right = int.MinValue;
            Control ctl;
            int type = MusicTalent.GetTypeOfControl(ref_name);

            // Both names stay empty when the track has no control on that side.
            MusicTalent.p_left_nearest_ctl_name = "";
            MusicTalent.p_right_nearest_ctl_name = "";

            // The current control is only used when it still exists on panel1 and is a note,
            // instrument or section. Anything else falls back to the caret.
            if (ref_name != "" && panel1.Controls[ref_name] != null && (type == MusicTalent.p_const_type_sound || type == MusicTalent.p_const_type_instrument || type == MusicTalent.p_const_type_section))
            {
                track_no = MusicTalent.GetColumn(panel1.Controls[ref_name].Tag.ToString(), 0, ",");
            }
            else
            {
                ref_name = "";
                // The track comes from where the caret stands now; its Tag may still hold the old
                // track (panel1_MouseUp sets it after this call).
                track_no = MusicTalent.GetColumn(MyGetPosYInfoAfterMultiPage(textBox2.Top + textBox2.Height / 3, 0, false), 1, ",");
                // x is the caret's left edge, in the same panel coordinates as the controls' Right
                // values.
                x = textBox2.Left;
            }

            // The track text is passed through MyConvertToInt32 before it is handed to the lookup.
            string[] names = MusicTalent.GetSortedSoundControlNames("SOUND,INSTRUMENT,SECTION", MusicTalent.MyConvertToInt32(track_no).ToString(),
                0, 0, false, false, false, MusicTalent.p_nCur_track_no);
            foreach (string item in names)
            {
                ctl_name = MusicTalent.GetColumn(item, 2, "@");
                ctl = panel1.Controls[ctl_name];
                // Example: with controls whose right edges are 100 and 140 and the caret at x =
                // 120, the first becomes the left neighbour and the second, since 140 > 120, the
                // right one.
                if (ctl_name == ref_name || (ref_name == "" && (ctl.Right > x || ctl.Left < last_right)))
                {
                    MusicTalent.p_right_nearest_ctl_name = ctl_name;
                    break;
                }
                MusicTalent.p_left_nearest_ctl_name = ctl_name;
                last_right = ctl.Right;
            }
        }

        /// <summary>
        /// is_between 为 true: 取 x 两侧的控件, 返回 "左控件名@右控件名"(任一侧没有则为空)。x 是含滚动量的乐谱坐标,
        /// 与各项(轨道@左边位置@控件名@...)里的位置比较, sorted_names 按位置排好。
        /// is_between 为 false: 取文本或图片挂靠的音符, 即离 (x,y) 最近的音符(x,y 为 panel1 坐标, 一般是左下角)。
        /// type 含 "&lt;&gt;" 的挂在音符下方, 量到音符底边, 否则量到顶边; 半个轨道间距之内没有音符时返回空。
        /// </summary>
        private string GetNearlyOrBetweenCtlName(string[] sorted_names, int x, int y, string type, bool is_between)
        {
            string left_name = "", right_name = "", ctl_name;
            int best = -1, dx, dy;
            Control ctl;

            foreach (string item in sorted_names)
            {
                ctl_name = MusicTalent.GetColumn(item, 2, "@");
                if (is_between)
                {
                    // An item whose position equals x counts as the right-hand control.
                    if (MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(item, 1, "@")) >= x)
                    {
                        right_name = ctl_name;
                        break;
                    }
                    left_name = ctl_name;
                }
                else
                {
                    ctl = panel1.Controls[ctl_name];
                    dx = Math.Abs(ctl.Left - x);
                    // Distance is measured as dx + dy. Both must be within half of p_pos_y_mod_by:
                    // a value of 60 allows 30 each. With strict "<", an earlier note wins a tie.
                    dy = Math.Abs((type.IndexOf("<>") >= 0 ? ctl.Bottom : ctl.Top) - y);
                    if (dx <= MusicTalent.p_pos_y_mod_by / 2 && dy <= MusicTalent.p_pos_y_mod_by / 2 && (best < 0 || dx + dy < best))
                    {
                        best = dx + dy;
                        left_name = ctl_name;
                    }
                }
            }

            return is_between ? left_name + "@" + right_name : left_name;
        }

        /// <summary>
        /// 不经鼠标放置, 直接在 track_no 轨插入一个段落对象(如 DECOR=A50 空格), 右缘紧挨 left 之前。
        /// left 是含滚动量的乐谱坐标; n 为重复次数(对空格即其宽度)。与 InsertSection 一样挂上事件、
        /// 记入轨道列表并记录撤消。
        /// </summary>
        private void InsertSection2(string sec_name, int n, int track_no, int left)
        {
            // Nothing is inserted while the score is playing.
            if (MusicTalent.p_is_playing)
            {
                return;
            }

            // The new control is kept in the shared field userControl3x.
            userControl3x = new MyControls.UserControl3();
            userControl3x.SectionName = sec_name;
            if (sec_name == "DECOR=A50")
            {
                // Spaces follow the hide-space setting.
                userControl3x.Visible = !MusicTalent.p_is_hide_space;
            }
            userControl3x.RepeatTimes = n;
            userControl3x.LineColor = MusicTalent.p_def3_cLineColor;
            userControl3x.DisplayBox = 0;

            // Same row snapping as userControl31_MouseUp02: the track's y less a quarter of the
            // height and 4.
            userControl3x.Left = left - panel1.HorizontalScroll.Value - userControl3x.Width;
            userControl3x.Top = MusicTalent.MyGetPosYFromTag(track_no.ToString()) - panel1.VerticalScroll.Value - userControl3x.Height / 4 - 4;

            // x_pos is the control's centre in score coordinates. It goes into both the name and
            // the Tag.
            int x_pos = userControl3x.Left + userControl3x.Width / 2 + panel1.HorizontalScroll.Value;
            string s_track = track_no.ToString().PadLeft(2, '0');
            // Several sections can be inserted within one millisecond, so x is added to the name.
            userControl3x.Name = "SECTION:" + sec_name + "_" + MusicTalent.GetYYMMDD_HHMMSSMS() + "_" + x_pos.ToString();
            // The Tag follows "track,x,y,width,0". The track is padded to two digits and x and y
            // use p_xy_fixed_len digits, matching the entries in the track lists.
            userControl3x.Tag = s_track + "," + MusicTalent.GetFixedNumeric(x_pos, MusicTalent.p_xy_fixed_len) + "," + MusicTalent.GetFixedNumeric(userControl3x.Top, MusicTalent.p_xy_fixed_len)
                + "," + MusicTalent.GetFixedNumeric(userControl3x.Width, 3) + "," + 0;

            panel1.Controls.Add(userControl3x);
            userControl3x.MouseUp += new MouseEventHandler(userControl31_MouseUp);
            userControl3x.MouseDown += new MouseEventHandler(userControl31_MouseDown);
            userControl3x.MouseMove += new MouseEventHandler(userControl31_MouseMove);
            userControl3x.MouseDoubleClick += new MouseEventHandler(userControl31_MouseDoubleClick);
            userControl3x.KeyUp += new KeyEventHandler(userControl31_KeyUp);
            userControl3x.KeyDown += new KeyEventHandler(userControl31_KeyDown);
            userControl3x.MouseEnter += new EventHandler(userControl31_MouseEnter);
            userControl3x.MouseLeave += new EventHandler(userControl31_MouseLeave);

            // The list entry is "Tag@Name", the same form that SetActiveScore rebuilds.
            MusicTalent.p_ListBoxS[track_no].Items.Add(userControl3x.Tag + "@" + userControl3x.Name);

            SetUndoControls(userControl3x.Name);
            SetUndoAddings();
        }

        #region 图形(UserControl4)的鼠标与按键
        public void userControl41_MouseDown(object sender, MouseEventArgs e)
        {
            if (MusicTalent.p_is_playing)
            {
                return;
            }

            // The press is handled only in cursor mode and only when no other press is active.
            // p_is_mouse_down blocks new presses until MouseUp.
            if (!MusicTalent.p_is_mouse_down && MusicTalent.p_is_in_cursor_mode)
            {
                MusicTalent.p_is_mouse_down = true;
                userControl4x = (UserControl4)sender;
                userControl4x.Focus();

                Rectangle rect1 = new Rectangle(userControl4x.Left, userControl4x.Top, userControl4x.Width, userControl4x.Height);
                // When centre clicks are required, a press anywhere but the centre ("C") is
                // cancelled and the selection is cleared.
                if (isCursorInTheControl(rect1, true) != "C" && MusicTalent.p_is_need_center_click)
                {
                    MusicTalent.p_is_mouse_down = false;
                    ClearSelectedFlag();
                    MusicTalent.MyBottomPrompt("注意:在边界,点击对象必须点击中心点!");
                    return;
                }

                userControl4x.DisplayBox = 1;
                Op_MouseDown(e, userControl4x.Name, userControl4x.Tag.ToString());
            }
        }

        /// <summary>
        /// 挂靠在音符上的图形, 左右位置和宽度由挂靠音符决定(ArrangeGraphics), 只能上下拖动, 改变的是与挂靠音符的
        /// 距离(与 ArrangeGraphics 的量法相同: "&lt;&gt;" 且无 T 的量到底边, 其它量到顶边)。没有挂靠的图形像其它对象一样拖动。
        /// </summary>
        public void userControl41_MouseMove(object sender, MouseEventArgs e)
        {
            if (MusicTalent.p_is_playing || !MusicTalent.p_is_mouse_down)
            {
                return;
            }

            userControl4x = (UserControl4)sender;
            // The anchor is the first "+" column of Left_Ctl_Name, or of Right_Ctl_Name when the
            // left one is empty.
            string anchor = MusicTalent.GetColumn(userControl4x.Left_Ctl_Name, 0, "+");
            if (anchor == "")
            {
                anchor = MusicTalent.GetColumn(userControl4x.Right_Ctl_Name, 0, "+");
            }
            Control anchor_ctl = anchor == "" ? null : panel1.Controls[anchor];
            // If there is no anchor, or its name matches no control, the graphic is dragged the
            // normal way.
            if (anchor_ctl == null)
            {
                Op_MouseMove(sender, e);
                return;
            }

            int dlt_y = e.Y - MusicTalent.p_dlt_y2;
            if (dlt_y != 0)
            {
                userControl4x.Top += dlt_y;
                string sName = MusicTalent.GetColumn(userControl4x.Graphic_Name, 0, ":");
                int ref_y = (sName.IndexOf("<>") >= 0 && sName.IndexOf("T") < 0) ? anchor_ctl.Bottom : anchor_ctl.Top;
                // The distance is positive when the graphic sits above its reference edge.
                // Example: anchor top 200 and graphic top 150 give 50.
                userControl4x.VerticalDistanceFromLeftCtl = ref_y - userControl4x.Top;
                // This flag tells MouseUp to record the move for undo.
                MusicTalent.p_is_draged = true;
            }
        }

        public void userControl41_MouseUp(object sender, MouseEventArgs e)
        {
            if (MusicTalent.p_is_playing)
            {
                return;
            }

            MusicTalent.p_is_mouse_down = false;
            // When no graphic was pressed, the release only clears the mouse flag.
            if (userControl4x == null)
            {
                return;
            }

            if (p_property_frm1.Visible)
            {
                // The property grid is updated to show the released graphic and its state is
                // recorded for undo.
                ResolvePropertyGrid(false);
                p_property_frm1.propertyGrid1.SelectedObject = sender;
                SetUndoControls(MusicTalent.p_cur_control_name);
            }

            // Graphics are placed directly by SelectedControlsAddingConnectedGraphic, never
            // floating, so only the cursor-mode end of a drag is handled.
            if (MusicTalent.p_is_in_cursor_mode)
            {
                if (MusicTalent.p_is_draged)
                {
                    // Undo is recorded only when a drag really moved the graphic.
                    SetUndoChanges();
                }
                if (e.Button == MouseButtons.Right)
                {
                    contextMenuStrip1.Show(userControl4x, 10, 10);
                }
            }
            // The drag flag is always cleared so the next click starts fresh.
            MusicTalent.p_is_draged = false;
        }

        public void userControl41_KeyUp(object sender, KeyEventArgs e)
        {
            // The shared key handling runs before Op_KeyUp.
            ResolveKeyUp01(e);
            Op_KeyUp(sender, e);
        }
        #endregion

        #region 右键菜单: 删除图形、文本、图片的左右连接
        private void 删除左连接ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteLeftRightConnection(true, false);
        }

        private void 删除右连接ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteLeftRightConnection(false, true);
        }

        private void x删除左右连接ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteLeftRightConnection(true, true);
        }

        /// <summary>
        /// 选中的图形、文本、图片去掉左和/或右挂靠(文本、图片的右连接放的是与左挂靠音符的横向距离),
        /// 去掉后不再被重排带动, 可以左右拖动。其它类型的选中对象不变。整批作为一次撤消。
        /// </summary>
        private void DeleteLeftRightConnection(bool is_left, bool is_right)
        {
            string sname, names = GetSelectedControlNames();
            int type;

            // The selection is recorded before any anchor is cleared, and SetUndoChanges
            // afterwards closes the batch.
            SetUndoControls(names);
            // Selected names are separated by p_sReturn.
            for (int i = 0; i < MusicTalent.CountOfString(names, MusicTalent.p_sReturn); i++)
            {
                sname = MusicTalent.GetColumn(names, i, MusicTalent.p_sReturn);
                type = MusicTalent.GetTypeOfControl(sname);
                if (type == MusicTalent.p_const_type_graphic)
                {
                    userControl4x = (UserControl4)panel1.Controls[sname];
                    if (is_left) userControl4x.Left_Ctl_Name = "";
                    if (is_right) userControl4x.Right_Ctl_Name = "";
                }
                else if (type == MusicTalent.p_const_type_remark)
                {
                    userControl5x = (UserControl5)panel1.Controls[sname];
                    if (is_left) userControl5x.Left_Ctl_Name = "";
                    if (is_right) userControl5x.Right_Ctl_Name = "";
                }
                else if (type == 6)
                {
                    userControl6x = (UserControl6)panel1.Controls[sname];
                    if (is_left) userControl6x.Left_Ctl_Name = "";
                    if (is_right) userControl6x.Right_Ctl_Name = "";
                }
            }
            SetUndoChanges();
        }
        #endregion

        /// <summary>
        /// 主窗体切换当前乐谱时调用: 工具箱和插入节线等请求是共用的静态量, 只由当前乐谱的 timer2 取;
        /// 轨道列表 p_ListBoxS 只有一套, 先清空, 再同 CMD_AFTER_OPENFILE 一样由当前乐谱自己的面板重建
        /// (读盘中不重建, 读完由 CMD_AFTER_OPENFILE 建立)。
        /// </summary>
        public void SetActiveScore(bool is_active)
        {
            // Only the active score's timer2 runs, so only that score handles the shared requests.
            timer2.Enabled = is_active;
            // Nothing is rebuilt when the score is inactive, when the track lists do not exist
            // yet, or while a file is being read.
            if (!is_active || MusicTalent.p_ListBoxS[0] == null || MusicTalent.p_is_opening)
            {
                return;
            }
            for (int i = 0; i < MusicTalent.p_max_tracks_count; i++)
            {
                MusicTalent.p_ListBoxS[i].Items.Clear();
            }
            foreach (Control ctl in panel1.Controls)
            {
                // Controls are matched by a substring of their name. The track comes from the
                // first Tag column.
                if (ctl.Name.IndexOf("SOUND") >= 0 || ctl.Name.IndexOf("SECTION") >= 0 || ctl.Name.IndexOf("INSTRUMENT") >= 0)
                {
                    MusicTalent.p_ListBoxS[MusicTalent.MyConvertToInt32(MusicTalent.GetColumn(ctl.Tag.ToString(), 0, ","))].Items.Add(ctl.Tag + "@" + ctl.Name);
                }
            }
        }

        /// <summary>
        /// 把控件连同其子控件画到 graphics 的原点处(打印、预览、输出到Word、复制为图片用)。
        /// DrawToBitmap 在 Mono 下不画子控件, 所以子控件按层次从下到上逐个画在其位置上。
        /// </summary>
        private static class MyDrawControl
        {
            public static void DrawControl(Control control, Graphics graphics)
            {
                // A hidden control, together with all its children, is skipped, and so is one with
                // no area.
                if (!control.Visible || control.Width <= 0 || control.Height <= 0)
                {
                    return;
                }

                using (Bitmap bmp = new Bitmap(control.Width, control.Height))
                {
                    control.DrawToBitmap(bmp, new Rectangle(0, 0, control.Width, control.Height));
                    graphics.DrawImage(bmp, 0, 0, control.Width, control.Height);
                }

                // Looping from the last index to the first draws the bottom of the z-order first,
                // so controls higher in the z-order are drawn over it.
                for (int i = control.Controls.Count - 1; i >= 0; i--)
                {
                    Control child = control.Controls[i];
                    // Saving and restoring the graphics state keeps each child's offset from
                    // adding to the next one. The offsets are relative to the parent, so deeper
                    // levels nest correctly.
                    GraphicsState state = graphics.Save();
                    graphics.TranslateTransform(child.Left, child.Top);
                    DrawControl(child, graphics);
                    graphics.Restore(state);
                }
            }
        }
    }
}
