//撤消删除和打开文件时把对象控件加到乐谱上
using System.Windows.Forms;

namespace MusicTalent
{
    public partial class frmMusicTemplate : System.Windows.Forms.Form
    {
        /// <summary>
        /// 把对象控件加到panel1上,并挂上该类对象的事件处理(撤消删除和打开文件共用)
        /// </summary>
        public void AddObjectToPanel(Control obj)
        {
            // The control is added first because every subscription below fetches it again by Name
            // from panel1.Controls, which returns the first control with that name. Names must
            // therefore be unique on the panel; with a duplicate, the handlers would be attached
            // to the earlier control. Left and Top are expected in view coordinates already,
            // because the panel places its children relative to its scrolled area.
            this.panel1.Controls.Add(obj);
            // The handler sets differ by type: UserControl2 gets no KeyDown, and UserControl4 and
            // UserControl6 get no MouseDoubleClick. A control of any other type is still added to
            // the panel but gets no handlers. Each call subscribes again, so passing the same
            // control twice makes every handler run twice per event.
            if (obj is MyControls.UserControl1)
            {
                (this.panel1.Controls[obj.Name] as MyControls.UserControl1).MouseUp += new System.Windows.Forms.MouseEventHandler(this.userControl11_MouseUp);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl1).MouseDown += new System.Windows.Forms.MouseEventHandler(this.userControl11_MouseDown);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl1).MouseMove += new System.Windows.Forms.MouseEventHandler(this.userControl11_MouseMove);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl1).MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.userControl11_MouseDoubleClick);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl1).KeyUp += new System.Windows.Forms.KeyEventHandler(this.userControl11_KeyUp);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl1).KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl11_KeyDown);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl1).MouseEnter += new System.EventHandler(this.userControl11_MouseEnter);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl1).MouseLeave += new System.EventHandler(this.userControl11_MouseLeave);
            }
            else if (obj is MyControls.UserControl2)
            {
                (this.panel1.Controls[obj.Name] as MyControls.UserControl2).MouseUp += new System.Windows.Forms.MouseEventHandler(this.userControl21_MouseUp);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl2).MouseDown += new System.Windows.Forms.MouseEventHandler(this.userControl21_MouseDown);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl2).MouseMove += new System.Windows.Forms.MouseEventHandler(this.userControl21_MouseMove);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl2).KeyUp += new System.Windows.Forms.KeyEventHandler(this.userControl21_KeyUp);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl2).MouseEnter += new System.EventHandler(this.userControl21_MouseEnter);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl2).MouseLeave += new System.EventHandler(this.userControl21_MouseLeave);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl2).MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.userControl21_MouseDoubleClick);
            }
            else if (obj is MyControls.UserControl3)
            {
                (this.panel1.Controls[obj.Name] as MyControls.UserControl3).MouseUp += new System.Windows.Forms.MouseEventHandler(this.userControl31_MouseUp);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl3).MouseDown += new System.Windows.Forms.MouseEventHandler(this.userControl31_MouseDown);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl3).MouseMove += new System.Windows.Forms.MouseEventHandler(this.userControl31_MouseMove);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl3).MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.userControl31_MouseDoubleClick);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl3).KeyUp += new System.Windows.Forms.KeyEventHandler(this.userControl31_KeyUp);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl3).KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl31_KeyDown);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl3).MouseEnter += new System.EventHandler(this.userControl31_MouseEnter);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl3).MouseLeave += new System.EventHandler(this.userControl31_MouseLeave);
            }
            else if (obj is MyControls.UserControl4)
            {
                (this.panel1.Controls[obj.Name] as MyControls.UserControl4).MouseUp += new System.Windows.Forms.MouseEventHandler(this.userControl41_MouseUp);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl4).MouseDown += new System.Windows.Forms.MouseEventHandler(this.userControl41_MouseDown);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl4).MouseMove += new System.Windows.Forms.MouseEventHandler(this.userControl41_MouseMove);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl4).KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl41_KeyDown);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl4).KeyUp += new System.Windows.Forms.KeyEventHandler(this.userControl41_KeyUp);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl4).MouseEnter += new System.EventHandler(this.userControl41_MouseEnter);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl4).MouseLeave += new System.EventHandler(this.userControl41_MouseLeave);
            }
            else if (obj is MyControls.UserControl5)
            {
                (this.panel1.Controls[obj.Name] as MyControls.UserControl5).MouseUp += new System.Windows.Forms.MouseEventHandler(this.userControl51_MouseUp);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl5).MouseDown += new System.Windows.Forms.MouseEventHandler(this.userControl51_MouseDown);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl5).MouseMove += new System.Windows.Forms.MouseEventHandler(this.userControl51_MouseMove);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl5).MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.userControl51_MouseDoubleClick);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl5).KeyUp += new System.Windows.Forms.KeyEventHandler(this.userControl51_KeyUp);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl5).KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl51_KeyDown);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl5).MouseEnter += new System.EventHandler(this.userControl51_MouseEnter);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl5).MouseLeave += new System.EventHandler(this.userControl51_MouseLeave);
            }
            else if (obj is MyControls.UserControl6)
            {
                (this.panel1.Controls[obj.Name] as MyControls.UserControl6).MouseUp += new System.Windows.Forms.MouseEventHandler(this.userControl61_MouseUp);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl6).MouseDown += new System.Windows.Forms.MouseEventHandler(this.userControl61_MouseDown);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl6).MouseMove += new System.Windows.Forms.MouseEventHandler(this.userControl61_MouseMove);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl6).KeyUp += new System.Windows.Forms.KeyEventHandler(this.userControl61_KeyUp);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl6).KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl61_KeyDown);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl6).MouseEnter += new System.EventHandler(this.userControl61_MouseEnter);
                (this.panel1.Controls[obj.Name] as MyControls.UserControl6).MouseLeave += new System.EventHandler(this.userControl61_MouseLeave);
            }
        }
    }
}
