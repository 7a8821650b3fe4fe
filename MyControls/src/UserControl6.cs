/*
 * Shows an image stretched inside a disabled panel, with an optional red outline around it. Load
 * seeds the stored width and height from the control's size. Setters for the image, size, name and
 * outline flag invalidate the control so the next paint applies them. Each paint resizes the
 * control to the stored size, copies any assigned image into the picture box, then places the
 * panel by the outline setting.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MyControls
{
	/// <summary>
	/// UserControl6 的摘要说明。
	/// </summary>
	public class UserControl6 : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private Color old_bk_color;
		private Color new_bk_color;
		/// <summary>
		/// Only the value 1 turns the outline on; any other value, including the default 0, makes
		/// the panel fill the whole control.
		/// </summary>
		private int isDisplayBox;
		public string sLeft_Ctl_Name="";
		public string sRight_Ctl_Name="";
		/// <summary>
		/// Public field behind VerticalDistanceFromLeftCtl, so callers can also write it directly
		/// without going through the read-only property.
		/// </summary>
		public int nVerticalDistanceFromLeftCtl;

		private System.Drawing.Image imgPicture_Info;
		private string sPicture_Name="IMAGE";
		private string sPicture_Type="";
		/// <summary>
		/// nWidth and nHeight are applied to the control on every paint, so a size set directly on
		/// the control is overwritten by the next paint.
		/// </summary>
		private int nWidth;
		//对象宽度
		private int nHeight;
		//对象高度			
		private int red_rect_thick=1;  //红线粗细
		private System.ComponentModel.IContainer components;

		public UserControl6()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();
		}
		/// <summary>
		/// 显示框
		/// </summary>
		[Category("(自定义_隐藏)"),Description("显示外框"),DefaultValue("1"),DisplayName("(4)显示外框")]
		public int DisplayBox
		{
			get
			{       
				return isDisplayBox;                       
			}
			set
			{
				isDisplayBox = value; 
				this.Invalidate();
			}			
		}
		/// <summary>
		/// 图像名称
		/// </summary>
		[Category("(自定义)"),Description("IMAGE=IO"),DefaultValue("IMAGE"), DisplayName("(1)图像名称")]
		public string Picture_Name
		{
			get
			{       
				return sPicture_Name;       
			}
			set
			{     
				// Stored upper-cased, so setting "image" reads back as "IMAGE".
				sPicture_Name=value.ToUpper(); 
				this.Invalidate();
			}
		}
		/// <summary>
		/// 图像类型
		/// </summary>
		[Category("(自定义)"),DisplayName("(2)图像类型"),Description("为空或TITLE??表示为题头"),DefaultValue("")]
		public string Picture_Type
		{
			get
			{       
				return sPicture_Type;       
			}
			set
			{     
				// Unlike the other setters this one does not invalidate, since Paint does not read
				// the type.
				sPicture_Type=value;        
			}
		}		
		/// <summary>
		/// 图像信息
		/// </summary>
		[Category("(自定义)"),Description("imgPicture_Info"),DefaultValue(""), DisplayName("(3)图像信息")]
		public System.Drawing.Image Picture_Info
		{
			get
			{       
				return imgPicture_Info;                       
			}
			set
			{
				// Setting null stores null, but Paint only copies a non-null image, so the picture
				// box keeps showing the previous one.
				imgPicture_Info = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// 宽度:属性显示的名称MyWidth为真实名称在对面设置大小时用到：
		/// </summary>
		[Category("(自定义)"),Description("图像宽度"),DefaultValue(""), DisplayName("(5)图像宽度")]
		public int MyWidth
		{
			get
			{       
				return nWidth;       
			}
			set
			{     
				nWidth = value; 
				this.Invalidate();
			}
		}
		/// <summary>
		/// 高度
		/// </summary>
		[Category("(自定义)"),Description("图像高度"),DefaultValue(""), DisplayName("(6)图像高度")]
		public int MyHeight
		{
			get
			{       
				return nHeight;       
			}
			set
			{     
				nHeight = value;      
				this.Invalidate(); 
			}
		}
		/// <summary>
		/// 当前控件左面的控件
		/// </summary>
		[Category("(自定义)"),Description("左控件"),DefaultValue(""), DisplayName("(7)左控件"),ReadOnly(true),Browsable(true)]
		public string Left_Ctl_Name
		{
			get
			{       
				return sLeft_Ctl_Name;       
			}
			set
			{
				sLeft_Ctl_Name = value; 		
			}
		}
		/// <summary>
		/// 当前控件右面的控件
		/// </summary>
		[Category("(自定义)"),ReadOnly(true),Browsable(true),Description("右控件"),DefaultValue(""), DisplayName("(8)右控件")]
		public string Right_Ctl_Name
		{
			get
			{       
				return sRight_Ctl_Name;       
			}
			set
			{
				sRight_Ctl_Name = value;            
			}
		}
		/// <summary>
		/// 当前控件左面控件的纵向距离
		/// </summary>
		[Browsable(true),Category("(自定义)"),Description("与左控件纵向距离"),DefaultValue(""), DisplayName("(9)与左控件纵向距离"),ReadOnly(true)]
		public int VerticalDistanceFromLeftCtl
		{
			get
			{       
				return nVerticalDistanceFromLeftCtl;       
			}
			set 
			{
				nVerticalDistanceFromLeftCtl = value;            
			}
		}

		private void UserControl6_Load(object sender, System.EventArgs e)
		{    
			// Without this seeding the first paint would resize the control to 0 by 0, because
			// both fields start at zero.
			nHeight = this.Height; 
			nWidth = this.Width;     

			// The panel covers the whole control until the first paint applies the outline
			// setting.
			this.panel1.Left=0;
			this.panel1.Top=0;
			this.panel1.Width=this.Width; 
			this.panel1.Height=this.Height;

			this.old_bk_color = this.BackColor;
			this.new_bk_color = Color.Red;    
			this.Cursor = System.Windows.Forms.Cursors.SizeAll;
		}
		private void UserControl6_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Pen myPen = new Pen(Color.Red,red_rect_thick);

			// When the stored size differs from the current size, the control is resized here.
			this.Width=nWidth;//改变大小
			this.Height=nHeight;//改变大小      

			if(imgPicture_Info!=null){

				this.pictureBox1.Image   =Picture_Info;
			}		
			this.pictureBox1.SizeMode=PictureBoxSizeMode.StretchImage;

			// With thickness 1 on a 96x57 control, the panel sits at (1,1) sized 94x55. The
			// rectangle is 95 wide and 56 high, so its right and bottom edges land on columns 95
			// and 56, the last ones inside the control.
			if(isDisplayBox==1){
				this.panel1.Left=red_rect_thick;
				this.panel1.Top=red_rect_thick;
				this.panel1.Width=this.Width-red_rect_thick*2; 
				this.panel1.Height=this.Height-red_rect_thick*2; 
				e.Graphics.DrawRectangle(myPen,0,0,this.Width-red_rect_thick,this.Height-red_rect_thick);
			}else{//如果取消显示红色外框，就将panel的面积变为控件的大小
				this.panel1.Left=0;
				this.panel1.Top=0;
				this.panel1.Width=this.Width; 
				this.panel1.Height=this.Height; 

			}	
			// Each paint creates its own pen, so it is released here rather than kept between
			// paints.
			myPen.Dispose();

		}
		 
		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are released only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Enabled = false;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(73, 49);
			this.panel1.TabIndex = 0;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.SystemColors.Control;
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Enabled = false;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(73, 49);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			// 
			// UserControl6
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.panel1);
			this.Name = "UserControl6";
			this.Size = new System.Drawing.Size(96, 57);
			this.Load += new System.EventHandler(this.UserControl6_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.UserControl6_Paint);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
