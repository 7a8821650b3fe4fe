/*
 * Builds a tool palette: a tree of notation tools grouped by category, a browser pane and a
 * version label. A click on a leaf joins the node's ancestor texts into a path string, checks the
 * shared MusicTalent selection or input point for that group, and then stores the path as the
 * current and last graphic name. On load, the chord and drum groups are refilled from
 * comma-separated code and description strings in MusicTalent, icons are drawn for nodes whose
 * tags name a font, and the form is placed beside frmMain. Resize stacks the three controls
 * vertically.
 */
using System;
using System.Windows.Forms; 
using System.Drawing;
using System.ComponentModel;

namespace MusicTalent
{
    public class frmToolBox : Form
    {
        /// <summary>
        /// Running count of images in imageList1. Load seeds it from the designer images, and each
        /// drawn icon adds one, which gives the number in the next NEW_ key.
        /// </summary>
        int p2_origin_img_count;  

        private IContainer components = null;
        private TreeView treeView1;
        private ImageList imageList1;
        private WebBrowser webBrowser1;
        private Label label1;

        public frmToolBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns at once while MusicTalent.p_is_playing is set. Its only results are the
        /// MessageBox prompts and the writes to shared MusicTalent fields.
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            string s;
            string tag = "";
            int nCount;

            int t = 2;              //需求的节点数
            bool Valid = true;      //有效否及追加提示

            TreeNode tNode = e.Node;

            if (tNode.Tag != null)
            {
                tag = tNode.Tag.ToString();
            }
            if (tag != "")
            {
                tag = ",TAG:" + tag;
            }
            
            // Example: a node 延长 with tag CODE=Z01 starts as "延长,TAG:CODE=Z01", and the walk below
            // prefixes its parents to it.
            s = tNode.Text + tag;

            if (MusicTalent.p_is_playing)
            {
                return;
            }
     
            // Clicking a top-level group does nothing.
            if (tNode.Level > 0)
            {
                // s becomes the full path joined by "_", such as "常用1_特殊段". A tag is appended as
                // ",TAG:..." and is searched by the IndexOf checks too.
                while (tNode.Level > 0)
                {
                    tNode = tNode.Parent;
                    s = tNode.Text + "_" + s;
                }

                // t defaults to 2, is 3 for 多连音, and is 1 for the decoration groups. The 光标 node
                // under 常用1 needs no selection.
                nCount = MusicTalent.CountOfString(MusicTalent.p_selected_ctl_names, MusicTalent.p_sReturn);

                // (音符上的)、常用1的修饰部分和有特殊段的必须选择至少一个对象
                if ((s.IndexOf("常用1") >= 0 && s.IndexOf("光标") < 0) || s.IndexOf("音符上装饰") >= 0 || s.IndexOf("节线上装饰") >= 0)
                {
                    if (s.IndexOf("多连音") >= 0)
                    {
                        t = 3;
                    }
                    else if (s.IndexOf("音符上装饰") >= 0 || s.IndexOf("节线上装饰") >= 0)
                    {
                        t = 1;
                    }
                    // Example: clicking 常用1_多连音 with nCount 2 gives 2 < 3, so the prompt shows and
                    // Valid stays false.
                    if (nCount < t)
                    {
                        Valid = false;
                        MessageBox.Show("请选择好足够的处理对象,至少:" + t.ToString() + " 个!");
                    }
                }

                // 常用2和其它工具都必须选择一个输入点(为了像常用1那样自由组合)
                if (s.IndexOf("常用2") >= 0 || s.IndexOf("节线类") >= 0 || s.IndexOf("和弦类") >= 0 || s.IndexOf("鼓点类") >= 0)
                {
                    Valid = MusicTalent.is_have_input_point(false, true);
                }

                // 力度类/文本类(除乐曲名和标题)
                if (s.IndexOf("文本类") >= 0 || s.IndexOf("力度类") >= 0)
                {
                    if ((s.IndexOf("标题") >= 0) || (s.IndexOf("乐曲名") >= 0))
                    {

                    }
                    else
                    {
                        // A text or dynamics item passes only when exactly one object is selected
                        // and the current control's type equals p_const_type_sound.
                        Valid = false;
                        if (nCount == 1)
                        {
                            int vType = MusicTalent.GetTypeOfControl(MusicTalent.p_cur_control_name);
                            if (vType == MusicTalent.p_const_type_sound)
                            {
                                Valid = true;
                            }
                        }
                        if (!Valid)
                        {
                            MessageBox.Show("请确保选择一个音符作为挂靠!");
                        }
                    }
                }


                if (Valid)
                {
                    // The exact match only hits nodes without a tag.
                    if ((s == "常用1_特殊段"))
                    {
                        // This branch does not check MusicTalent.p_s, so the graphic name is set
                        // once the dialog closes, whatever was entered.
                        frmMyInputBox MyInputBox1 = new frmMyInputBox("请输入文本信息后按回车", "");
                        MyInputBox1.ShowDialog();
                        MyInputBox1.Dispose();
                    }
                    else if ((s == "常用2_音符间的文本"))
                    {
                        // The entry is checked through MusicTalent.p_s after the modal dialog
                        // closes and is disposed.
                        frmMyInputBox MyInputBox1 = new frmMyInputBox("请输入文本信息后按回车", "");
                        MyInputBox1.ShowDialog();
                        MyInputBox1.Dispose();
                        // An empty entry cancels, so the current graphic is left unchanged.
                        if (MusicTalent.p_s == "")
                        {
                            return;
                        }
                    }

                    // Both names are set, so the last graphic can be chosen again later.
                    MusicTalent.p_cur_graphic_name = s;
                    MusicTalent.p_last_graphic_name = s;
                }
            }
        }


        /// <summary>
        /// Walks the node and its descendants depth-first. Each node whose tag holds CODE= and a ={
        /// font part gets a drawn image added to imageList1 under a new key, and that key becomes
        /// its normal and selected image.
        /// </summary>
        private void SetTreeNodeImage(TreeNode subTn)
        {
            Font MyFont;
            string StrDisplayValue, tag, Key;
            int i;

            //递归
            tag = "";
            if (subTn.Tag != null)
            {
                tag = subTn.Tag.ToString();
            }

            i = tag.IndexOf("CODE=");
            // Only tags with "={" get a drawn icon. Tags like "CODE=Z01" fall through and keep
            // their designer image.
            if ((i >= 0) && (tag.IndexOf("={") >= 0))
            {
                // This drops everything up to and including CODE=. For example,
                // "CODE=S:1={DORVIDOR_JP_GUZHENG_01}" becomes "S:1={DORVIDOR_JP_GUZHENG_01}"; the
                // next lines draw "1" in the font named DORVIDOR_JP_GUZHENG_01.
                tag = tag.Substring(i + 5, tag.Length - i - 5);
                StrDisplayValue = MusicTalent.GetColumn(tag, 0, "={");
                tag = MusicTalent.GetColumn(tag, 1, "={");
                tag = MusicTalent.GetColumn(tag, 0, "}");
                StrDisplayValue = MusicTalent.GetColumn(StrDisplayValue, 1, "S:");

                Bitmap img = new Bitmap(16, 16);
                Graphics  gh= Graphics.FromImage(img);
                SolidBrush b1 = new SolidBrush(Color.Black);
                // Only the text before a "/" is used as the font name, at size "14" and Regular
                // style. The symbol is drawn at the bitmap's top-left corner.
                MyFont = MusicTalent.getFontFromString(MusicTalent.GetColumn(tag, 0, "/"), "14", "Regular");
                gh.DrawString(
                      StrDisplayValue, MyFont, b1,
                      new PointF(0.0F, 0.0F));
                // The brush, font and Graphics are disposed after drawing, while the bitmap itself
                // is passed to imageList1.
                b1.Dispose();
                MyFont.Dispose();
                // Keys continue after the designer images. With 58 loaded, the first drawn icon is
                // "NEW_0059", so every key stays unique.
                Key = "NEW_" + (p2_origin_img_count + 1).ToString().PadLeft(4, '0');
                imageList1.Images.Add(Key, img);
                subTn.ImageKey = Key;
                subTn.SelectedImageKey = Key;
                p2_origin_img_count = p2_origin_img_count + 1;
                gh.Dispose();
                // A node that gets a drawn icon is a leaf, so its children are not visited.
                return;
            }
            
            foreach (TreeNode subTn1 in subTn.Nodes)
            {
                SetTreeNodeImage(subTn1);
            }
        }

        /// <summary>
        /// Steps run in this order: refill 和弦类 and 鼓点类, show the version, seed the image counter,
        /// draw the icons, place the form against frmMain, then lay it out.
        /// </summary>
        private void frmToolBox_Load(object sender, EventArgs e)
        {
            // Pass 0 fills the chord group and pass 1 fills the drum group, each from its own pair
            // of code and description strings.
            for (int i = 0; i < 2; i++)
            {
                string codesStr, descsStr;
                string groupName;
                if (i == 0)
                {
                    codesStr = MusicTalent.p_cur_chord_codes;
                    descsStr = MusicTalent.p_cur_chord_descs;
                    groupName = "和弦类";
                }
                else {
                    codesStr = MusicTalent.p_cur_drum_codes;
                    descsStr = MusicTalent.p_cur_drum_descs;
                    groupName = "鼓点类";
                }
                // The group is looked up by the node Name set in the designer. It is cleared first
                // so that loading again does not add duplicates.
                treeView1.Nodes[groupName].Nodes.Clear();
                int nCount;
                // The loop runs once per comma, so each code must be followed by a comma. For
                // example, "C,G," gives two entries. Descriptions are paired with codes by
                // position.
                nCount = MusicTalent.CountOfString(codesStr, ",");
                for (int ii = 0; ii < nCount; ii++)
                {
                    string code = MusicTalent.GetColumn(codesStr, ii, ",");
                    string desc = MusicTalent.GetColumn(descsStr, ii, ",");
                    desc = desc.Trim();
                    // Each node's text is the code and the trimmed description joined by a comma,
                    // so a click on it yields a path like 和弦类_code,desc.
                    treeView1.Nodes[groupName].Nodes.Add(code + "," + desc);
                }
            }

            label1.Text = string.Format("在用版本:{0}",
           System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());

            // This must run before the SetTreeNodeImage loop, because it seeds the key counter.
            p2_origin_img_count = imageList1.Images.Count;
            

            //加上编码值的图
            foreach (TreeNode Tn in treeView1.Nodes)
            {
                SetTreeNodeImage(Tn);
            }
            // Places the toolbox 35 pixels in from the right edge of frmMain's client area and 70
            // pixels below checkBox6.
            this.Left = MusicTalent.frmMain.ClientRectangle.Width - this.Width - 35;
            this.Top = MusicTalent.frmMain.checkBox6.Bottom + 70;

            // Load calls the layout directly because Resize does not fire for the initial size.
            frmToolBox_Resize(this, null);  //修正大小
        }

        /// <summary>
        /// Stacks the tree, a 20-pixel strip for label1 and a 200-pixel browser pane. Only the
        /// tree's Left is set, so it keeps its top of 2 from the designer.
        /// </summary>
        private void frmToolBox_Resize(object sender, EventArgs e)
        {
            int n1 = 20; //脱离大小用的增量(网页)
            int n2 = 200;  //脱离大小用的增量(在用版本)
            treeView1.Left = 0;
            treeView1.Width = this.Width - 9;
            // The bottom 255 pixels are reserved. For example, a height of 600 gives a tree height
            // of 345.
            treeView1.Height = this.Height - n1 - n2 - 35;

            webBrowser1.Left = treeView1.Left + 1;
            // Example: a tree height of 345 puts the tree bottom at 347, the browser top at 347 +
            // 20 + 4 = 371, and label1 at 351.
            webBrowser1.Top = treeView1.Bottom + n1 + 4;
            webBrowser1.Width = treeView1.Width;
            webBrowser1.Height = n2;

            label1.Top = webBrowser1.Top - n1;
        }

        /// <summary>
        /// When disposing is true, releases the components container, which owns imageList1, and
        /// then disposes the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed node tree, with image indexes, Names and CODE= tags. It loads
        /// imageList1 from the form's resources and wires the NodeMouseClick, Load and Resize
        /// handlers. Load looks up only the Names 和弦类 and 鼓点类, so those two must match the group
        /// texts used there.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            TreeNode treeNode1 = new TreeNode("光标", 2, 2);
            TreeNode treeNode2 = new TreeNode("连音0", 3, 3);
            TreeNode treeNode3 = new TreeNode("连音1", 30, 30);
            TreeNode treeNode4 = new TreeNode("连音2", 31, 31);
            TreeNode treeNode5 = new TreeNode("连音3", 29, 29);
            TreeNode treeNode6 = new TreeNode("渐强(下方)", 15, 15);
            TreeNode treeNode7 = new TreeNode("渐弱(下方)", 16, 16);
            TreeNode treeNode8 = new TreeNode("特殊段", 33, 33);
            TreeNode treeNode9 = new TreeNode("多连音", 40, 40);
            TreeNode treeNode10 = new TreeNode("渐强(上方)", 15, 15);
            TreeNode treeNode11 = new TreeNode("渐弱(上方)", 16, 16);
            TreeNode treeNode12 = new TreeNode("竖排音符", 56, 56);
            TreeNode treeNode13 = new TreeNode("常用1", -2, -2, new TreeNode[] {
                treeNode1, treeNode2, treeNode3, treeNode4, treeNode5, treeNode6,
                treeNode7, treeNode8, treeNode9, treeNode10, treeNode11, treeNode12});
            TreeNode treeNode14 = new TreeNode("上滑音", 22, 22);
            TreeNode treeNode15 = new TreeNode("下滑音", 25, 25);
            TreeNode treeNode16 = new TreeNode("上历音", 24, 24);
            TreeNode treeNode17 = new TreeNode("下历音", 23, 23);
            TreeNode treeNode18 = new TreeNode("换气", 8, 8);
            TreeNode treeNode19 = new TreeNode("左括号", 20, 20);
            TreeNode treeNode20 = new TreeNode("右括号", 21, 21);
            TreeNode treeNode21 = new TreeNode("腹震音", 49, 49);
            TreeNode treeNode22 = new TreeNode("音符间的文本", 34, 34);
            TreeNode treeNode23 = new TreeNode("乐器信息");
            TreeNode treeNode24 = new TreeNode("图像");
            TreeNode treeNode25 = new TreeNode("空格");
            TreeNode treeNode26 = new TreeNode("常用2", new TreeNode[] {
                treeNode14, treeNode15, treeNode16, treeNode17, treeNode18, treeNode19,
                treeNode20, treeNode21, treeNode22, treeNode23, treeNode24, treeNode25});
            TreeNode treeNode27 = new TreeNode("整曲开始", 36, 36);
            TreeNode treeNode28 = new TreeNode("整曲结束", 37, 37);
            TreeNode treeNode29 = new TreeNode("局部结束", 51, 51);
            TreeNode treeNode30 = new TreeNode("小节线");
            TreeNode treeNode31 = new TreeNode("循环开始", 39, 39);
            TreeNode treeNode32 = new TreeNode("循环结束", 35, 35);
            TreeNode treeNode33 = new TreeNode("循环结束兼开始", 50, 50);
            TreeNode treeNode34 = new TreeNode("房子1结束", 52, 52);
            TreeNode treeNode35 = new TreeNode("房子2结束", 53, 53);
            TreeNode treeNode36 = new TreeNode("节线类", -2, -2, new TreeNode[] {
                treeNode27, treeNode28, treeNode29, treeNode30, treeNode31,
                treeNode32, treeNode33, treeNode34, treeNode35});
            TreeNode treeNode37 = new TreeNode("pppp");
            TreeNode treeNode38 = new TreeNode("ppp");
            TreeNode treeNode39 = new TreeNode("pp");
            TreeNode treeNode40 = new TreeNode("p");
            TreeNode treeNode41 = new TreeNode("mp");
            TreeNode treeNode42 = new TreeNode("mf");
            TreeNode treeNode43 = new TreeNode("f");
            TreeNode treeNode44 = new TreeNode("ff");
            TreeNode treeNode45 = new TreeNode("fff");
            TreeNode treeNode46 = new TreeNode("ffff");
            TreeNode treeNode47 = new TreeNode("力度类", -2, -2, new TreeNode[] {
                treeNode37, treeNode38, treeNode39, treeNode40, treeNode41,
                treeNode42, treeNode43, treeNode44, treeNode45, treeNode46});
            TreeNode treeNode48 = new TreeNode("删装饰", 12, 12);
            TreeNode treeNode49 = new TreeNode("延长", 18, 18);
            TreeNode treeNode50 = new TreeNode("加重", 19, 19);
            TreeNode treeNode51 = new TreeNode("保持音", 28, 28);
            TreeNode treeNode52 = new TreeNode("顿音1", 54, 54);
            TreeNode treeNode53 = new TreeNode("顿音2", 55, 55);
            TreeNode treeNode54 = new TreeNode("腹震音", 49, 49);
            TreeNode treeNode55 = new TreeNode("特殊符号", 32, 32);
            TreeNode treeNode56 = new TreeNode("花舌", 4, 4);
            TreeNode treeNode57 = new TreeNode("上波音", 5, 5);
            TreeNode treeNode58 = new TreeNode("下波音", 6, 6);
            TreeNode treeNode59 = new TreeNode("颤音", 7, 7);
            TreeNode treeNode60 = new TreeNode("吐音", 11, 11);
            TreeNode treeNode61 = new TreeNode("T音", 27, 27);
            TreeNode treeNode62 = new TreeNode("K音", 26, 26);
            TreeNode treeNode63 = new TreeNode("叠音", 13, 13);
            TreeNode treeNode64 = new TreeNode("打音", 14, 14);
            TreeNode treeNode65 = new TreeNode("长颤音", 17, 17);
            TreeNode treeNode66 = new TreeNode("半孔指", 57, 57);
            TreeNode treeNode67 = new TreeNode("笛子类", new TreeNode[] {
                treeNode56, treeNode57, treeNode58, treeNode59, treeNode60, treeNode61,
                treeNode62, treeNode63, treeNode64, treeNode65, treeNode66});
            TreeNode treeNode68 = new TreeNode("外弦", 41, 41);
            TreeNode treeNode69 = new TreeNode("内弦", 42, 42);
            TreeNode treeNode70 = new TreeNode("一指", 43, 43);
            TreeNode treeNode71 = new TreeNode("二指", 44, 44);
            TreeNode treeNode72 = new TreeNode("三指", 45, 45);
            TreeNode treeNode73 = new TreeNode("四指", 46, 46);
            TreeNode treeNode74 = new TreeNode("O号", 47, 47);
            TreeNode treeNode75 = new TreeNode("+号", 48, 48);
            TreeNode treeNode76 = new TreeNode("二胡类", new TreeNode[] {
                treeNode68, treeNode69, treeNode70, treeNode71,
                treeNode72, treeNode73, treeNode74, treeNode75});
            TreeNode treeNode77 = new TreeNode("/");
            TreeNode treeNode78 = new TreeNode("|");
            TreeNode treeNode79 = new TreeNode("1");
            TreeNode treeNode80 = new TreeNode("2");
            TreeNode treeNode81 = new TreeNode("3");
            TreeNode treeNode82 = new TreeNode("4");
            TreeNode treeNode83 = new TreeNode("5");
            TreeNode treeNode84 = new TreeNode("6");
            TreeNode treeNode85 = new TreeNode("7");
            TreeNode treeNode86 = new TreeNode("8");
            TreeNode treeNode87 = new TreeNode("9");
            TreeNode treeNode88 = new TreeNode("0");
            TreeNode treeNode89 = new TreeNode("q");
            TreeNode treeNode90 = new TreeNode("w");
            TreeNode treeNode91 = new TreeNode("e");
            TreeNode treeNode92 = new TreeNode("r");
            TreeNode treeNode93 = new TreeNode("t");
            TreeNode treeNode94 = new TreeNode("y");
            TreeNode treeNode95 = new TreeNode("u");
            TreeNode treeNode96 = new TreeNode("i");
            TreeNode treeNode97 = new TreeNode("o");
            TreeNode treeNode98 = new TreeNode("p");
            TreeNode treeNode99 = new TreeNode("a");
            TreeNode treeNode100 = new TreeNode("s");
            TreeNode treeNode101 = new TreeNode("d");
            TreeNode treeNode102 = new TreeNode("f");
            TreeNode treeNode103 = new TreeNode("g");
            TreeNode treeNode104 = new TreeNode("h");
            TreeNode treeNode105 = new TreeNode("j");
            TreeNode treeNode106 = new TreeNode("k");
            TreeNode treeNode107 = new TreeNode("l");
            TreeNode treeNode108 = new TreeNode(";");
            TreeNode treeNode109 = new TreeNode("'");
            TreeNode treeNode110 = new TreeNode("z");
            TreeNode treeNode111 = new TreeNode("x");
            TreeNode treeNode112 = new TreeNode("c");
            TreeNode treeNode113 = new TreeNode("v");
            TreeNode treeNode114 = new TreeNode("b");
            TreeNode treeNode115 = new TreeNode("n");
            TreeNode treeNode116 = new TreeNode("-");
            TreeNode treeNode117 = new TreeNode("=");
            TreeNode treeNode118 = new TreeNode("[");
            TreeNode treeNode119 = new TreeNode("古筝类", new TreeNode[] {
                treeNode77, treeNode78, treeNode79, treeNode80, treeNode81, treeNode82,
                treeNode83, treeNode84, treeNode85, treeNode86, treeNode87, treeNode88,
                treeNode89, treeNode90, treeNode91, treeNode92, treeNode93, treeNode94,
                treeNode95, treeNode96, treeNode97, treeNode98, treeNode99, treeNode100,
                treeNode101, treeNode102, treeNode103, treeNode104, treeNode105, treeNode106,
                treeNode107, treeNode108, treeNode109, treeNode110, treeNode111, treeNode112,
                treeNode113, treeNode114, treeNode115, treeNode116, treeNode117, treeNode118});
            TreeNode treeNode120 = new TreeNode("音符上装饰", -2, -2, new TreeNode[] {
                treeNode48, treeNode49, treeNode50, treeNode51, treeNode52, treeNode53,
                treeNode54, treeNode55, treeNode67, treeNode76, treeNode119});
            TreeNode treeNode121 = new TreeNode("乐曲名");
            TreeNode treeNode122 = new TreeNode("左标题");
            TreeNode treeNode123 = new TreeNode("右标题");
            TreeNode treeNode124 = new TreeNode("/");
            TreeNode treeNode125 = new TreeNode("|");
            TreeNode treeNode126 = new TreeNode("!");
            TreeNode treeNode127 = new TreeNode("\"");
            TreeNode treeNode128 = new TreeNode("#");
            TreeNode treeNode129 = new TreeNode("$");
            TreeNode treeNode130 = new TreeNode("%");
            TreeNode treeNode131 = new TreeNode("&");
            TreeNode treeNode132 = new TreeNode("'");
            TreeNode treeNode133 = new TreeNode("(");
            TreeNode treeNode134 = new TreeNode(")");
            TreeNode treeNode135 = new TreeNode("*");
            TreeNode treeNode136 = new TreeNode("+");
            TreeNode treeNode137 = new TreeNode(",");
            TreeNode treeNode138 = new TreeNode("-");
            TreeNode treeNode139 = new TreeNode(".");
            TreeNode treeNode140 = new TreeNode("0");
            TreeNode treeNode141 = new TreeNode("1");
            TreeNode treeNode142 = new TreeNode("2");
            TreeNode treeNode143 = new TreeNode("3");
            TreeNode treeNode144 = new TreeNode("4");
            TreeNode treeNode145 = new TreeNode("5");
            TreeNode treeNode146 = new TreeNode("6");
            TreeNode treeNode147 = new TreeNode("7");
            TreeNode treeNode148 = new TreeNode("8");
            TreeNode treeNode149 = new TreeNode("9");
            TreeNode treeNode150 = new TreeNode("::");
            TreeNode treeNode151 = new TreeNode(";");
            TreeNode treeNode152 = new TreeNode("<");
            TreeNode treeNode153 = new TreeNode("=");
            TreeNode treeNode154 = new TreeNode(">");
            TreeNode treeNode155 = new TreeNode("?");
            TreeNode treeNode156 = new TreeNode("@");
            TreeNode treeNode157 = new TreeNode("A");
            TreeNode treeNode158 = new TreeNode("B");
            TreeNode treeNode159 = new TreeNode("C");
            TreeNode treeNode160 = new TreeNode("D");
            TreeNode treeNode161 = new TreeNode("E");
            TreeNode treeNode162 = new TreeNode("F");
            TreeNode treeNode163 = new TreeNode("G");
            TreeNode treeNode164 = new TreeNode("H");
            TreeNode treeNode165 = new TreeNode("I");
            TreeNode treeNode166 = new TreeNode("J");
            TreeNode treeNode167 = new TreeNode("K");
            TreeNode treeNode168 = new TreeNode("L");
            TreeNode treeNode169 = new TreeNode("M");
            TreeNode treeNode170 = new TreeNode("N");
            TreeNode treeNode171 = new TreeNode("O");
            TreeNode treeNode172 = new TreeNode("P");
            TreeNode treeNode173 = new TreeNode("Q");
            TreeNode treeNode174 = new TreeNode("R");
            TreeNode treeNode175 = new TreeNode("S");
            TreeNode treeNode176 = new TreeNode("T");
            TreeNode treeNode177 = new TreeNode("U");
            TreeNode treeNode178 = new TreeNode("V");
            TreeNode treeNode179 = new TreeNode("W");
            TreeNode treeNode180 = new TreeNode("X");
            TreeNode treeNode181 = new TreeNode("Y");
            TreeNode treeNode182 = new TreeNode("Z");
            TreeNode treeNode183 = new TreeNode("[");
            TreeNode treeNode184 = new TreeNode("\\");
            TreeNode treeNode185 = new TreeNode("]");
            TreeNode treeNode186 = new TreeNode("^");
            TreeNode treeNode187 = new TreeNode("_");
            TreeNode treeNode188 = new TreeNode("`");
            TreeNode treeNode189 = new TreeNode("a");
            TreeNode treeNode190 = new TreeNode("b");
            TreeNode treeNode191 = new TreeNode("c");
            TreeNode treeNode192 = new TreeNode("d");
            TreeNode treeNode193 = new TreeNode("e");
            TreeNode treeNode194 = new TreeNode("f");
            TreeNode treeNode195 = new TreeNode("g");
            TreeNode treeNode196 = new TreeNode("h");
            TreeNode treeNode197 = new TreeNode("i");
            TreeNode treeNode198 = new TreeNode("j");
            TreeNode treeNode199 = new TreeNode("k");
            TreeNode treeNode200 = new TreeNode("l");
            TreeNode treeNode201 = new TreeNode("常用符号", new TreeNode[] {
                treeNode124, treeNode125, treeNode126, treeNode127, treeNode128, treeNode129,
                treeNode130, treeNode131, treeNode132, treeNode133, treeNode134, treeNode135,
                treeNode136, treeNode137, treeNode138, treeNode139, treeNode140, treeNode141,
                treeNode142, treeNode143, treeNode144, treeNode145, treeNode146, treeNode147,
                treeNode148, treeNode149, treeNode150, treeNode151, treeNode152, treeNode153,
                treeNode154, treeNode155, treeNode156, treeNode157, treeNode158, treeNode159,
                treeNode160, treeNode161, treeNode162, treeNode163, treeNode164, treeNode165,
                treeNode166, treeNode167, treeNode168, treeNode169, treeNode170, treeNode171,
                treeNode172, treeNode173, treeNode174, treeNode175, treeNode176, treeNode177,
                treeNode178, treeNode179, treeNode180, treeNode181, treeNode182, treeNode183,
                treeNode184, treeNode185, treeNode186, treeNode187, treeNode188, treeNode189,
                treeNode190, treeNode191, treeNode192, treeNode193, treeNode194, treeNode195,
                treeNode196, treeNode197, treeNode198, treeNode199, treeNode200});
            TreeNode treeNode202 = new TreeNode("各种符号", new TreeNode[] {
                treeNode201});
            TreeNode treeNode203 = new TreeNode("其它注释");
            TreeNode treeNode204 = new TreeNode("特殊符号", 32, 32);
            TreeNode treeNode205 = new TreeNode("文本类", new TreeNode[] {
                treeNode121, treeNode122, treeNode123, treeNode202, treeNode203, treeNode204});
            TreeNode treeNode206 = new TreeNode("延长", 18, 18);
            TreeNode treeNode207 = new TreeNode("特殊符号", 32, 32);
            TreeNode treeNode208 = new TreeNode("节线上装饰", new TreeNode[] {
                treeNode206, treeNode207});
            TreeNode treeNode209 = new TreeNode("和弦类");
            TreeNode treeNode210 = new TreeNode("鼓点类");
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmToolBox));
            this.treeView1 = new TreeView();
            this.imageList1 = new ImageList(this.components);
            this.webBrowser1 = new WebBrowser();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.ForeColor = Color.Blue;
            this.treeView1.FullRowSelect = true;
            this.treeView1.HideSelection = false;
            this.treeView1.HotTracking = true;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Indent = 19;
            this.treeView1.Location = new Point(0, 2);
            this.treeView1.Name = "treeView1";
            treeNode1.Name = "节点0";
            treeNode2.Name = "节点4";
            treeNode3.Name = "节点0";
            treeNode4.Name = "节点1";
            treeNode5.Name = "节点2";
            treeNode6.Name = "节点0";
            treeNode7.Name = "节点1";
            treeNode8.Name = "节点0";
            treeNode9.Name = "节点0";
            treeNode10.Name = "节点0";
            treeNode11.Name = "节点1";
            treeNode12.Name = "节点0";
            treeNode13.ForeColor = Color.Blue;
            treeNode13.Name = "节点0";
            treeNode14.Name = "节点13";
            treeNode15.Name = "节点14";
            treeNode16.Name = "节点15";
            treeNode17.Name = "节点16";
            treeNode18.Name = "节点0";
            treeNode19.Name = "节点0";
            treeNode20.Name = "节点1";
            treeNode21.Name = "节点0";
            treeNode22.Name = "节点0";
            treeNode23.Name = "节点2";
            treeNode24.Name = "节点0";
            treeNode25.Name = "节点1";
            treeNode26.Name = "节点1";
            treeNode27.Name = "节点5";
            treeNode28.Name = "节点9";
            treeNode29.Name = "节点0";
            treeNode30.ImageKey = "Icon_section_03_section_end.ico";
            treeNode30.Name = "节点10";
            treeNode30.SelectedImageIndex = 38;
            treeNode31.Name = "节点11";
            treeNode32.Name = "节点12";
            treeNode33.Name = "节点0";
            treeNode34.Name = "节点0";
            treeNode35.Name = "节点1";
            treeNode36.ForeColor = Color.Blue;
            treeNode36.Name = "节点1";
            treeNode37.Name = "节点0";
            treeNode38.Name = "节点0";
            treeNode39.Name = "节点1";
            treeNode40.Name = "节点2";
            treeNode41.Name = "节点3";
            treeNode42.Name = "节点4";
            treeNode43.Name = "节点5";
            treeNode44.Name = "节点6";
            treeNode45.Name = "节点7";
            treeNode46.Name = "节点1";
            treeNode47.ForeColor = Color.Blue;
            treeNode47.Name = "节点2";
            treeNode48.Name = "节点0";
            treeNode48.Tag = "CODE=NULL";
            treeNode49.Name = "节点0";
            treeNode49.Tag = "CODE=Z01";
            treeNode50.Name = "节点3";
            treeNode50.Tag = "CODE=Z02";
            treeNode51.Name = "节点0";
            treeNode51.Tag = "CODE=Z03";
            treeNode52.Name = "节点0";
            treeNode52.Tag = "CODE=Z04";
            treeNode53.Name = "节点1";
            treeNode53.Tag = "CODE=Z05";
            treeNode54.Name = "节点0";
            treeNode54.Tag = "CODE=R01";
            treeNode55.Name = "节点0";
            treeNode56.Name = "节点1";
            treeNode56.Tag = "CODE=A01";
            treeNode57.Name = "节点0";
            treeNode57.Tag = "CODE=A02";
            treeNode58.Name = "节点1";
            treeNode58.Tag = "CODE=A03";
            treeNode59.Name = "节点0";
            treeNode59.Tag = "CODE=A04";
            treeNode60.Name = "节点1";
            treeNode60.Tag = "CODE=A05";
            treeNode61.Name = "节点4";
            treeNode61.Tag = "CODE=A06";
            treeNode62.Name = "节点5";
            treeNode62.Tag = "CODE=A07";
            treeNode63.Name = "节点0";
            treeNode63.Tag = "CODE=A08";
            treeNode64.Name = "节点0";
            treeNode64.Tag = "CODE=A09";
            treeNode65.Name = "节点0";
            treeNode66.Name = "节点0";
            treeNode66.Tag = "CODE=A10";
            treeNode67.Name = "节点0";
            treeNode68.Name = "节点1";
            treeNode68.Tag = "CODE=B01";
            treeNode69.Name = "节点2";
            treeNode69.Tag = "CODE=B02";
            treeNode70.Name = "节点3";
            treeNode70.Tag = "CODE=B03";
            treeNode71.Name = "节点4";
            treeNode71.Tag = "CODE=B04";
            treeNode72.Name = "节点5";
            treeNode72.Tag = "CODE=B05";
            treeNode73.Name = "节点6";
            treeNode73.Tag = "CODE=B06";
            treeNode74.Name = "节点0";
            treeNode74.Tag = "CODE=B07";
            treeNode75.Name = "节点1";
            treeNode75.Tag = "CODE=B08";
            treeNode76.Name = "节点0";
            treeNode77.Name = "节点0";
            treeNode77.Tag = "CODE=S:/={DORVIDOR_JP_GUZHENG_01}";
            treeNode78.Name = "节点1";
            treeNode78.Tag = "CODE=S:|={DORVIDOR_JP_GUZHENG_01}";
            treeNode79.Name = "节点1";
            treeNode79.Tag = "CODE=S:1={DORVIDOR_JP_GUZHENG_01}";
            treeNode80.Name = "节点2";
            treeNode80.Tag = "CODE=S:2={DORVIDOR_JP_GUZHENG_01}";
            treeNode81.Name = "节点3";
            treeNode81.Tag = "CODE=S:3={DORVIDOR_JP_GUZHENG_01}";
            treeNode82.Name = "节点4";
            treeNode82.Tag = "CODE=S:4={DORVIDOR_JP_GUZHENG_01}";
            treeNode83.Name = "节点5";
            treeNode83.Tag = "CODE=S:5={DORVIDOR_JP_GUZHENG_01}";
            treeNode84.Name = "节点6";
            treeNode84.Tag = "CODE=S:6={DORVIDOR_JP_GUZHENG_01}";
            treeNode85.Name = "节点7";
            treeNode85.Tag = "CODE=S:7={DORVIDOR_JP_GUZHENG_01}";
            treeNode86.Name = "节点8";
            treeNode86.Tag = "CODE=S:8={DORVIDOR_JP_GUZHENG_01}";
            treeNode87.Name = "节点9";
            treeNode87.Tag = "CODE=S:9={DORVIDOR_JP_GUZHENG_01}";
            treeNode88.Name = "节点10";
            treeNode88.Tag = "CODE=S:0={DORVIDOR_JP_GUZHENG_01}";
            treeNode89.Name = "节点11";
            treeNode89.Tag = "CODE=S:q={DORVIDOR_JP_GUZHENG_01}";
            treeNode90.Name = "节点12";
            treeNode90.Tag = "CODE=S:w={DORVIDOR_JP_GUZHENG_01}";
            treeNode91.Name = "节点13";
            treeNode91.Tag = "CODE=S:e={DORVIDOR_JP_GUZHENG_01}";
            treeNode92.Name = "节点14";
            treeNode92.Tag = "CODE=S:r={DORVIDOR_JP_GUZHENG_01}";
            treeNode93.Name = "节点15";
            treeNode93.Tag = "CODE=S:t={DORVIDOR_JP_GUZHENG_01}";
            treeNode94.Name = "节点16";
            treeNode94.Tag = "CODE=S:y={DORVIDOR_JP_GUZHENG_01}";
            treeNode95.Name = "节点17";
            treeNode95.Tag = "CODE=S:u={DORVIDOR_JP_GUZHENG_01}";
            treeNode96.Name = "节点0";
            treeNode96.Tag = "CODE=S:i={DORVIDOR_JP_GUZHENG_01}";
            treeNode97.Name = "节点1";
            treeNode97.Tag = "CODE=S:o={DORVIDOR_JP_GUZHENG_01}";
            treeNode98.Name = "节点2";
            treeNode98.Tag = "CODE=S:p={DORVIDOR_JP_GUZHENG_01}";
            treeNode99.Name = "节点3";
            treeNode99.Tag = "CODE=S:a={DORVIDOR_JP_GUZHENG_01}";
            treeNode100.Name = "节点4";
            treeNode100.Tag = "CODE=S:s={DORVIDOR_JP_GUZHENG_01}";
            treeNode101.Name = "节点5";
            treeNode101.Tag = "CODE=S:d={DORVIDOR_JP_GUZHENG_01}";
            treeNode102.Name = "节点6";
            treeNode102.Tag = "CODE=S:f={DORVIDOR_JP_GUZHENG_01}";
            treeNode103.Name = "节点7";
            treeNode103.Tag = "CODE=S:g={DORVIDOR_JP_GUZHENG_01}";
            treeNode104.Name = "节点8";
            treeNode104.Tag = "CODE=S:h={DORVIDOR_JP_GUZHENG_01}";
            treeNode105.Name = "节点9";
            treeNode105.Tag = "CODE=S:j={DORVIDOR_JP_GUZHENG_01}";
            treeNode106.Name = "节点10";
            treeNode106.Tag = "CODE=S:k={DORVIDOR_JP_GUZHENG_01}";
            treeNode107.Name = "节点11";
            treeNode107.Tag = "CODE=S:l={DORVIDOR_JP_GUZHENG_01}";
            treeNode108.Name = "节点12";
            treeNode108.Tag = "CODE=S:;={DORVIDOR_JP_GUZHENG_01}";
            treeNode109.Name = "节点20";
            treeNode109.Tag = "CODE=S:'={DORVIDOR_JP_GUZHENG_01}";
            treeNode110.Name = "节点13";
            treeNode110.Tag = "CODE=S:z={DORVIDOR_JP_GUZHENG_01}";
            treeNode111.Name = "节点14";
            treeNode111.Tag = "CODE=S:x={DORVIDOR_JP_GUZHENG_01}";
            treeNode112.Name = "节点15";
            treeNode112.Tag = "CODE=S:c={DORVIDOR_JP_GUZHENG_01}";
            treeNode113.Name = "节点16";
            treeNode113.Tag = "CODE=S:v={DORVIDOR_JP_GUZHENG_01}";
            treeNode114.Name = "节点17";
            treeNode114.Tag = "CODE=S:b={DORVIDOR_JP_GUZHENG_01}";
            treeNode115.Name = "节点18";
            treeNode115.Tag = "CODE=S:n={DORVIDOR_JP_GUZHENG_01}";
            treeNode116.Name = "节点21";
            treeNode116.Tag = "CODE=S:-={DORVIDOR_JP_GUZHENG_01}";
            treeNode117.Name = "节点22";
            treeNode117.Tag = "CODE=S:=={DORVIDOR_JP_GUZHENG_01}";
            treeNode118.Name = "节点23";
            treeNode118.Tag = "CODE=S:[={DORVIDOR_JP_GUZHENG_01}";
            treeNode119.Name = "节点0";
            treeNode120.ForeColor = Color.Blue;
            treeNode120.Name = "节点3";
            treeNode121.Name = "节点1";
            treeNode122.Name = "节点2";
            treeNode123.Name = "节点3";
            treeNode124.Name = "节点7";
            treeNode124.Tag = "CODE=S:/={DORVIDOR_JP_CHANGYONG_01}";
            treeNode125.Name = "节点0";
            treeNode125.Tag = "CODE=S:|={DORVIDOR_JP_CHANGYONG_01}";
            treeNode126.Name = "节点1";
            treeNode126.Tag = "CODE=S:!={DORVIDOR_JP_CHANGYONG_01}";
            treeNode127.Name = "节点2";
            treeNode127.Tag = "CODE=S:\"={DORVIDOR_JP_CHANGYONG_01}";
            treeNode128.Name = "节点3";
            treeNode128.Tag = "CODE=S:#={DORVIDOR_JP_CHANGYONG_01}";
            treeNode129.Name = "节点4";
            treeNode129.Tag = "CODE=S:$={DORVIDOR_JP_CHANGYONG_01}";
            treeNode130.Name = "节点5";
            treeNode130.Tag = "CODE=S:%={DORVIDOR_JP_CHANGYONG_01}";
            treeNode131.Name = "节点6";
            treeNode131.Tag = "CODE=S:&={DORVIDOR_JP_CHANGYONG_01}";
            treeNode132.Name = "节点7";
            treeNode132.Tag = "CODE=S:'={DORVIDOR_JP_CHANGYONG_01}";
            treeNode133.Name = "节点8";
            treeNode133.Tag = "CODE=S:(={DORVIDOR_JP_CHANGYONG_01}";
            treeNode134.Name = "节点9";
            treeNode134.Tag = "CODE=S:)={DORVIDOR_JP_CHANGYONG_01}";
            treeNode135.Name = "节点10";
            treeNode135.Tag = "CODE=S:*={DORVIDOR_JP_CHANGYONG_01}";
            treeNode136.Name = "节点11";
            treeNode136.Tag = "CODE=S:+={DORVIDOR_JP_CHANGYONG_01}";
            treeNode137.Name = "节点12";
            treeNode137.Tag = "CODE=S:,={DORVIDOR_JP_CHANGYONG_01}";
            treeNode138.Name = "节点13";
            treeNode138.Tag = "CODE=S:-={DORVIDOR_JP_CHANGYONG_01}";
            treeNode139.Name = "节点14";
            treeNode139.Tag = "CODE=S:.={DORVIDOR_JP_CHANGYONG_01}";
            treeNode140.Name = "节点15";
            treeNode140.Tag = "CODE=S:0={DORVIDOR_JP_CHANGYONG_01}";
            treeNode141.Name = "节点16";
            treeNode141.Tag = "CODE=S:1={DORVIDOR_JP_CHANGYONG_01}";
            treeNode142.Name = "节点17";
            treeNode142.Tag = "CODE=S:2={DORVIDOR_JP_CHANGYONG_01}";
            treeNode143.Name = "节点18";
            treeNode143.Tag = "CODE=S:3={DORVIDOR_JP_CHANGYONG_01}";
            treeNode144.Name = "节点19";
            treeNode144.Tag = "CODE=S:4={DORVIDOR_JP_CHANGYONG_01}";
            treeNode145.Name = "节点20";
            treeNode145.Tag = "CODE=S:5={DORVIDOR_JP_CHANGYONG_01}";
            treeNode146.Name = "节点21";
            treeNode146.Tag = "CODE=S:6={DORVIDOR_JP_CHANGYONG_01}";
            treeNode147.Name = "节点22";
            treeNode147.Tag = "CODE=S:7={DORVIDOR_JP_CHANGYONG_01}";
            treeNode148.Name = "节点23";
            treeNode148.Tag = "CODE=S:8={DORVIDOR_JP_CHANGYONG_01}";
            treeNode149.Name = "节点24";
            treeNode149.Tag = "CODE=S:9={DORVIDOR_JP_CHANGYONG_01}";
            treeNode150.Name = ":";
            treeNode150.Tag = "CODE=S::={DORVIDOR_JP_CHANGYONG_01}";
            treeNode151.Name = "节点26";
            treeNode151.Tag = "CODE=S:;={DORVIDOR_JP_CHANGYONG_01}";
            treeNode152.Name = "节点0";
            treeNode152.Tag = "CODE=S:<={DORVIDOR_JP_CHANGYONG_01}";
            treeNode153.Name = "节点1";
            treeNode153.Tag = "CODE=S:=={DORVIDOR_JP_CHANGYONG_01}";
            treeNode154.Name = "节点2";
            treeNode154.Tag = "CODE=S:>={DORVIDOR_JP_CHANGYONG_01}";
            treeNode155.Name = "节点3";
            treeNode155.Tag = "CODE=S:?={DORVIDOR_JP_CHANGYONG_01}";
            treeNode156.Name = "节点4";
            treeNode156.Tag = "CODE=S:@={DORVIDOR_JP_CHANGYONG_01}";
            treeNode157.Name = "节点5";
            treeNode157.Tag = "CODE=S:A={DORVIDOR_JP_CHANGYONG_01}";
            treeNode158.Name = "节点6";
            treeNode158.Tag = "CODE=S:B={DORVIDOR_JP_CHANGYONG_01}";
            treeNode159.Name = "节点7";
            treeNode159.Tag = "CODE=S:C={DORVIDOR_JP_CHANGYONG_01}";
            treeNode160.Name = "节点8";
            treeNode160.Tag = "CODE=S:D={DORVIDOR_JP_CHANGYONG_01}";
            treeNode161.Name = "节点9";
            treeNode161.Tag = "CODE=S:E={DORVIDOR_JP_CHANGYONG_01}";
            treeNode162.Name = "节点10";
            treeNode162.Tag = "CODE=S:F={DORVIDOR_JP_CHANGYONG_01}";
            treeNode163.Name = "节点11";
            treeNode163.Tag = "CODE=S:G={DORVIDOR_JP_CHANGYONG_01}";
            treeNode164.Name = "节点12";
            treeNode164.Tag = "CODE=S:H={DORVIDOR_JP_CHANGYONG_01}";
            treeNode165.Name = "节点13";
            treeNode165.Tag = "CODE=S:I={DORVIDOR_JP_CHANGYONG_01}";
            treeNode166.Name = "节点14";
            treeNode166.Tag = "CODE=S:J={DORVIDOR_JP_CHANGYONG_01}";
            treeNode167.Name = "节点15";
            treeNode167.Tag = "CODE=S:K={DORVIDOR_JP_CHANGYONG_01}";
            treeNode168.Name = "节点16";
            treeNode168.Tag = "CODE=S:L={DORVIDOR_JP_CHANGYONG_01}";
            treeNode169.Name = "节点17";
            treeNode169.Tag = "CODE=S:M={DORVIDOR_JP_CHANGYONG_01}";
            treeNode170.Name = "节点18";
            treeNode170.Tag = "CODE=S:N={DORVIDOR_JP_CHANGYONG_01}";
            treeNode171.Name = "节点19";
            treeNode171.Tag = "CODE=S:O={DORVIDOR_JP_CHANGYONG_01}";
            treeNode172.Name = "节点20";
            treeNode172.Tag = "CODE=S:P={DORVIDOR_JP_CHANGYONG_01}";
            treeNode173.Name = "节点21";
            treeNode173.Tag = "CODE=S:Q={DORVIDOR_JP_CHANGYONG_01}";
            treeNode174.Name = "节点22";
            treeNode174.Tag = "CODE=S:R={DORVIDOR_JP_CHANGYONG_01}";
            treeNode175.Name = "节点23";
            treeNode175.Tag = "CODE=S:S={DORVIDOR_JP_CHANGYONG_01}";
            treeNode176.Name = "节点24";
            treeNode176.Tag = "CODE=S:T={DORVIDOR_JP_CHANGYONG_01}";
            treeNode177.Name = "节点25";
            treeNode177.Tag = "CODE=S:U={DORVIDOR_JP_CHANGYONG_01}";
            treeNode178.Name = "节点26";
            treeNode178.Tag = "CODE=S:V={DORVIDOR_JP_CHANGYONG_01}";
            treeNode179.Name = "节点27";
            treeNode179.Tag = "CODE=S:W={DORVIDOR_JP_CHANGYONG_01}";
            treeNode180.Name = "节点28";
            treeNode180.Tag = "CODE=S:X={DORVIDOR_JP_CHANGYONG_01}";
            treeNode181.Name = "节点29";
            treeNode181.Tag = "CODE=S:Y={DORVIDOR_JP_CHANGYONG_01}";
            treeNode182.Name = "节点30";
            treeNode182.Tag = "CODE=S:Z={DORVIDOR_JP_CHANGYONG_01}";
            treeNode183.Name = "节点31";
            treeNode183.Tag = "CODE=S:[={DORVIDOR_JP_CHANGYONG_01}";
            treeNode184.Name = "节点32";
            treeNode184.Tag = "CODE=S:\\={DORVIDOR_JP_CHANGYONG_01}";
            treeNode185.Name = "节点33";
            treeNode185.Tag = "CODE=S:]={DORVIDOR_JP_CHANGYONG_01}";
            treeNode186.Name = "节点34";
            treeNode186.Tag = "CODE=S:^={DORVIDOR_JP_CHANGYONG_01}";
            treeNode187.Name = "节点35";
            treeNode187.Tag = "CODE=S:_={DORVIDOR_JP_CHANGYONG_01}";
            treeNode188.Name = "节点36";
            treeNode188.Tag = "CODE=S:`={DORVIDOR_JP_CHANGYONG_01}";
            treeNode189.Name = "节点37";
            treeNode189.Tag = "CODE=S:a={DORVIDOR_JP_CHANGYONG_01}";
            treeNode190.Name = "节点38";
            treeNode190.Tag = "CODE=S:b={DORVIDOR_JP_CHANGYONG_01}";
            treeNode191.Name = "节点39";
            treeNode191.Tag = "CODE=S:c={DORVIDOR_JP_CHANGYONG_01}";
            treeNode192.Name = "节点40";
            treeNode192.Tag = "CODE=S:d={DORVIDOR_JP_CHANGYONG_01}";
            treeNode193.Name = "节点41";
            treeNode193.Tag = "CODE=S:e={DORVIDOR_JP_CHANGYONG_01}";
            treeNode194.Name = "节点42";
            treeNode194.Tag = "CODE=S:f={DORVIDOR_JP_CHANGYONG_01}";
            treeNode195.Name = "节点43";
            treeNode195.Tag = "CODE=S:g={DORVIDOR_JP_CHANGYONG_01}";
            treeNode196.Name = "节点44";
            treeNode196.Tag = "CODE=S:h={DORVIDOR_JP_CHANGYONG_01}";
            treeNode197.Name = "节点45";
            treeNode197.Tag = "CODE=S:i={DORVIDOR_JP_CHANGYONG_01}";
            treeNode198.Name = "节点0";
            treeNode198.Tag = "CODE=S:j={DORVIDOR_JP_CHANGYONG_01}";
            treeNode199.Name = "节点1";
            treeNode199.Tag = "CODE=S:k={DORVIDOR_JP_CHANGYONG_01}";
            treeNode200.Name = "节点0";
            treeNode200.Tag = "CODE=S:l={DORVIDOR_JP_CHANGYONG_01}";
            treeNode201.Name = "节点1";
            treeNode202.Name = "节点0";
            treeNode203.Name = "节点4";
            treeNode204.Name = "节点0";
            treeNode205.Name = "节点0";
            treeNode206.Name = "节点1";
            treeNode206.Tag = "CODE=Z01";
            treeNode207.Name = "节点2";
            treeNode208.Name = "节点0";
            treeNode209.Name = "和弦类";
            treeNode210.Name = "鼓点类";
            this.treeView1.Nodes.AddRange(new TreeNode[] {
                treeNode13, treeNode26, treeNode36, treeNode47, treeNode120,
                treeNode205, treeNode208, treeNode209, treeNode210});
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new Size(151, 349);
            this.treeView1.TabIndex = 0;
            this.treeView1.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Icon_Sys_Folder.ico");
            this.imageList1.Images.SetKeyName(1, "Icon_Sys_folderopen.ico");
            this.imageList1.Images.SetKeyName(2, "Icon_cursor.ico");
            this.imageList1.Images.SetKeyName(3, "Icon_changyong_01_lianyin.ico");
            this.imageList1.Images.SetKeyName(4, "Icon_cuizou_01_huashe.ico");
            this.imageList1.Images.SetKeyName(5, "Icon_cuizou_02_dieyin_a.ico");
            this.imageList1.Images.SetKeyName(6, "Icon_cuizou_03_dieyin_b.ico");
            this.imageList1.Images.SetKeyName(7, "Icon_cuizou_04_canyin.ico");
            this.imageList1.Images.SetKeyName(8, "Icon_cuizou_51_huanqi.ico");
            this.imageList1.Images.SetKeyName(9, "Icon_cuizou_52_xialiyin.ico");
            this.imageList1.Images.SetKeyName(10, "Icon_cuizou_53_shangliyin.ico");
            this.imageList1.Images.SetKeyName(11, "Icon_cuizou_05_tuyin.ico");
            this.imageList1.Images.SetKeyName(12, "Icon_changyong_00_shangchu.ico");
            this.imageList1.Images.SetKeyName(13, "Icon_cuizou_08_dieyin.ico");
            this.imageList1.Images.SetKeyName(14, "Icon_cuizou_09_dayin.ico");
            this.imageList1.Images.SetKeyName(15, "Icon_changyong_07_jianqiang.ico");
            this.imageList1.Images.SetKeyName(16, "Icon_changyong_08_jianruo.ico");
            this.imageList1.Images.SetKeyName(17, "Icon_cuizou_10_trn.ico");
            this.imageList1.Images.SetKeyName(18, "Icon_changyong_02_@.ico");
            this.imageList1.Images.SetKeyName(19, "Icon_changyong_05_jiazhong.ico");
            this.imageList1.Images.SetKeyName(20, "Icon_changyong_03_zuokuohao.ico");
            this.imageList1.Images.SetKeyName(21, "Icon_changyong_04_youkuohao.ico");
            this.imageList1.Images.SetKeyName(22, "Icon_cuizou_55_shanghuayin.ico");
            this.imageList1.Images.SetKeyName(23, "Icon_cuizou_52_xialiyin.ico");
            this.imageList1.Images.SetKeyName(24, "Icon_cuizou_53_shangliyin.ico");
            this.imageList1.Images.SetKeyName(25, "Icon_cuizou_54_xiahuayin.ico");
            this.imageList1.Images.SetKeyName(26, "Icon_cuizou_07_tuyin_K.ico");
            this.imageList1.Images.SetKeyName(27, "Icon_cuizou_06_tuyin_T.ico");
            this.imageList1.Images.SetKeyName(28, "Icon_changyong_06_baochi.ico");
            this.imageList1.Images.SetKeyName(29, "Icon_changyong_11_lianyin4.ico");
            this.imageList1.Images.SetKeyName(30, "Icon_changyong_09_lianyin2.ico");
            this.imageList1.Images.SetKeyName(31, "Icon_changyong_10_lianyin3.ico");
            this.imageList1.Images.SetKeyName(32, "Icon_changyong_13_tesufuhao.ico");
            this.imageList1.Images.SetKeyName(33, "Icon_changyong_12_tesuduan.ico");
            this.imageList1.Images.SetKeyName(34, "Icon_changyong_14_musictext.ico");
            this.imageList1.Images.SetKeyName(35, "Icon_section_05_repeat_end.ico");
            this.imageList1.Images.SetKeyName(36, "Icon_section_01_body_begin.ico");
            this.imageList1.Images.SetKeyName(37, "Icon_section_02_body_end.ico");
            this.imageList1.Images.SetKeyName(38, "Icon_section_03_section_end.ico");
            this.imageList1.Images.SetKeyName(39, "Icon_section_04_repeat_begin.ico");
            this.imageList1.Images.SetKeyName(40, "Icon_changyong_15_duolianyin.ico");
            this.imageList1.Images.SetKeyName(41, "Icon_lazou_01_wai.ico");
            this.imageList1.Images.SetKeyName(42, "Icon_lazou_02_nei.ico");
            this.imageList1.Images.SetKeyName(43, "Icon_lazou_03_yi.ico");
            this.imageList1.Images.SetKeyName(44, "Icon_lazou_04_er.ico");
            this.imageList1.Images.SetKeyName(45, "Icon_lazou_05_san.ico");
            this.imageList1.Images.SetKeyName(46, "Icon_lazou_06_si.ico");
            this.imageList1.Images.SetKeyName(47, "Icon_lazou_07_ou.ico");
            this.imageList1.Images.SetKeyName(48, "Icon_lazou_08_jiahao.ico");
            this.imageList1.Images.SetKeyName(49, "Icon_cuizou_56_fuzhenyin.ico");
            this.imageList1.Images.SetKeyName(50, "Icon_section_06_repeat_end_begin.ico");
            this.imageList1.Images.SetKeyName(51, "Icon_section_07_phase_end.ico");
            this.imageList1.Images.SetKeyName(52, "Icon_section_08_house_end1.ico");
            this.imageList1.Images.SetKeyName(53, "Icon_section_09_house_end2.ico");
            this.imageList1.Images.SetKeyName(54, "Icon_changyong_16_dunyin1.ico");
            this.imageList1.Images.SetKeyName(55, "Icon_changyong_17_dunyin2.ico");
            this.imageList1.Images.SetKeyName(56, "Icon_changyong_18_shupaiyinfu.ico");
            this.imageList1.Images.SetKeyName(57, "Icon_cuizou_57_bankongzhi.ico");
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new Point(4, 370);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(147, 196);
            this.webBrowser1.TabIndex = 1;
            this.webBrowser1.Url = new Uri("http://www.dorvidor.example/faq_entry.html", UriKind.Absolute);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.ForeColor = Color.Red;
            this.label1.Location = new Point(6, 354);
            this.label1.Name = "label1";
            this.label1.Size = new Size(68, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "在用版本";
            // 
            // frmToolBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(157, 568);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.treeView1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmToolBox";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "frmToolBox";
            this.Load += new EventHandler(this.frmToolBox_Load);
            this.Resize += new EventHandler(this.frmToolBox_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
