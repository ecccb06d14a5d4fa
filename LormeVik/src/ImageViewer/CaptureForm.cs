/*
 * A borderless, always-on-top 63x60 form that holds a single capture button; its red background
 * matches TransparencyKey, so only the button is drawn. Clicking the button sets the public
 * capture flag and disposes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using LormeVik.Library;
using LormeVik.Library.CoolButton;

namespace LormeVik.ImageViewer
{
	/// <summary>
	/// Summary description for CaptureForm.
	/// </summary>
	public class CaptureForm : System.Windows.Forms.Form
	{
		private LormeVik.Library.CoolButton.CoolButton btnCapture;
		public bool capture = false;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CaptureForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Replaces the icon loaded in InitializeComponent with the embedded image-viewer icon.
			this.Icon=new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.CoOLIcons.cool-icon-imageviewer.ico"));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CaptureForm));
			this.btnCapture = new LormeVik.Library.CoolButton.CoolButton();
			this.SuspendLayout();
			// 
			// btnCapture
			// 
		
			this.btnCapture.BackgroundColor = System.Drawing.Color.Empty;
			this.btnCapture.BorderImage = null;
			this.btnCapture.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnCapture.DisableImage = null;
			this.btnCapture.EnableBtn = true;
			this.btnCapture.Engaged = false;
			this.btnCapture.EngagedImage = null;
			this.btnCapture.Location = new System.Drawing.Point(0, 0);
			this.btnCapture.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnCapture.MouseDownImage")));
			this.btnCapture.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnCapture.MouseOverImage")));
			this.btnCapture.Name = "btnCapture";
			this.btnCapture.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnCapture.OriginalImage")));
			this.btnCapture.Size = new System.Drawing.Size(63, 60);
			this.btnCapture.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btnCapture.TabIndex = 34;
			this.btnCapture.ToolTips = "";
			this.btnCapture.Click += new System.EventHandler(this.btnCapture_Click);
			// 
			// CaptureForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Red;
			this.ClientSize = new System.Drawing.Size(63, 60);
			this.ControlBox = false;
			this.Controls.Add(this.btnCapture);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CaptureForm";
			this.Text = "CoOL!";
			this.TopMost = true;
			this.TransparencyKey = System.Drawing.Color.Red;
			this.Load += new System.EventHandler(this.CaptureForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void CaptureForm_Load(object sender, System.EventArgs e)
		{
			try{
				// The form is pinned to the screen's top-left corner when it first loads, and any
				// failure here is ignored.
				this.Location = new Point(0,0);
			}
			catch{

			}
		}

		private void btnCapture_Click(object sender, System.EventArgs e)
		{
			try{
				// The flag is set before Dispose so that it can still be read on the object after
				// the form is gone.
				this.capture=true;
				this.Dispose();
			}
			catch{

			}
		}
	}
}
