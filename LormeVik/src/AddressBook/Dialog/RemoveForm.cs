/*
 * Asks the user to confirm deleting a set of address-book entries, whose keys arrive as an
 * ArrayList. On confirmation it removes them from the shared AddrBookGlobal.addrBookDataList and
 * saves through the AddrBookDataManager passed in. The borderless window draws its own look:
 * picture boxes act as Yes and No buttons that swap between normal, hover and pressed images, and
 * the background can be dragged to move the form. loadImages must run before
 * setTransparentWindows, which shapes the window from the loaded background, and loadEventHandlers
 * wires the drag, Escape and image-swap handlers.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D ;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using System.Reflection;
using LormeVik.AddressBook.Data;
using LormeVik.Library;

namespace LormeVik.AddressBook.Dialog
{
	public partial class RemoveForm : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Used only on confirmation, to write the already-modified shared list to file.
		/// </summary>
		private AddrBookDataManager objDataManager;
		/// <summary>
		/// Each element is cast to string and used as a key into AddrBookGlobal.addrBookDataList.
		/// </summary>
		private ArrayList objRemoveMobileNoList;

		/// <summary>
		/// Drag state: the screen position of the mouse and the form location at the last step,
		/// both refreshed on each move so that every move applies only the new delta.
		/// </summary>
		private Point ptMouseCurrentPos;
	    private Point ptMouseNewPos;
     	private Point ptFormPos;
		private Point ptFormNewPos;
	    private Bitmap bitmapBgPicture;
		private Bitmap bm;

        /// <summary>
        /// Three images per button, for normal, hover and pressed; loadImages loads them and the
        /// picture-box mouse handlers swap them in.
        /// </summary>
        private Image imgConfirmBtn;
		private Image imgConfirmMouseOverBtn;
		private Image imgConfirmMouseDownBtn;

		private Image imgCancelBtn;
		private Image imgCancelMouseOverBtn;
		private Image imgCancelMouseDownBtn;

		private System.Windows.Forms.PictureBox picBoxBgPicture;
		private System.Windows.Forms.PictureBox picBoxConfirmBtn;
		private System.Windows.Forms.PictureBox picBoxCancelBtn;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// True only while the left button is held after a press on the form background;
		/// RemoveForm_MouseMove moves the form only while it is set.
		/// </summary>
		private bool boolMouseDown = false;

		public RemoveForm(AddrBookDataManager objDataManager , ArrayList removeList)
		{
			this.objDataManager = objDataManager;
			this.objRemoveMobileNoList = removeList;
			InitializeComponent();
			this.Icon = new System.Drawing.Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RemoveForm));
			this.picBoxBgPicture = new System.Windows.Forms.PictureBox();
			this.picBoxConfirmBtn = new System.Windows.Forms.PictureBox();
			this.picBoxCancelBtn = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// picBoxBgPicture
			// 
			this.picBoxBgPicture.Location = new System.Drawing.Point(0, 0);
			this.picBoxBgPicture.Name = "picBoxBgPicture";
			this.picBoxBgPicture.Size = new System.Drawing.Size(260, 140);
			this.picBoxBgPicture.TabIndex = 0;
			this.picBoxBgPicture.TabStop = false;
			this.picBoxBgPicture.Visible = false;
			// 
			// picBoxConfirmBtn
			// 
			this.picBoxConfirmBtn.Image = ((System.Drawing.Image)(resources.GetObject("picBoxConfirmBtn.Image")));
			this.picBoxConfirmBtn.Location = new System.Drawing.Point(53, 76);
			this.picBoxConfirmBtn.Name = "picBoxConfirmBtn";
			this.picBoxConfirmBtn.Size = new System.Drawing.Size(77, 47);
			this.picBoxConfirmBtn.TabIndex = 1;
			this.picBoxConfirmBtn.TabStop = false;
			this.picBoxConfirmBtn.Click += new System.EventHandler(this.picBoxConfirmBtn_Click);
			// 
			// picBoxCancelBtn
			// 
			this.picBoxCancelBtn.Image = ((System.Drawing.Image)(resources.GetObject("picBoxCancelBtn.Image")));
			this.picBoxCancelBtn.Location = new System.Drawing.Point(132, 76);
			this.picBoxCancelBtn.Name = "picBoxCancelBtn";
			this.picBoxCancelBtn.Size = new System.Drawing.Size(77, 47);
			this.picBoxCancelBtn.TabIndex = 4;
			this.picBoxCancelBtn.TabStop = false;
			this.picBoxCancelBtn.Click += new System.EventHandler(this.picBoxCancelBtn_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(64, 37);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(132, 33);
			this.pictureBox1.TabIndex = 3;
			this.pictureBox1.TabStop = false;
			// 
			// RemoveForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(260, 140);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.picBoxCancelBtn);
			this.Controls.Add(this.picBoxConfirmBtn);
			this.Controls.Add(this.picBoxBgPicture);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "RemoveForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CoOL!";
			this.TransparencyKey = System.Drawing.SystemColors.Control;
			this.Load += new System.EventHandler(this.RemoveForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void loadImages()
		{
			try
			{
				bitmapBgPicture = new System.Drawing.Bitmap(Bitmap.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.SmallDialogBg.png")));
				imgConfirmMouseOverBtn = Bitmap.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.yesMouseOverBtn.png"));
				imgConfirmBtn = Bitmap.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.yesBtn.png"));
				imgConfirmMouseDownBtn = Bitmap.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.yesMouseDownBtn.png"));
				imgCancelMouseOverBtn = Bitmap.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.noMouseOverBtn.png"));
				imgCancelBtn = Bitmap.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.noBtn.png"));
				imgCancelMouseDownBtn = Bitmap.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.noMouseDownBtn.png"));
			}
			catch(Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("loadImages: " + exp.ToString());
			}
		}

		private void loadEventHandlers()
		{
			try 
			{
				this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RemoveForm_MouseDown);
				this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RemoveForm_MouseUp);
				this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RemoveForm_MouseMove);
				this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RemoveForm_KeyUp);

				this.picBoxConfirmBtn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picBoxConfirmBtn_MouseMove);
				this.picBoxConfirmBtn.MouseLeave += new System.EventHandler(this.picBoxConfirmBtn_MouseLeave);
				this.picBoxConfirmBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picBoxConfirmBtn_MouseDown);
			
				this.picBoxCancelBtn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picBoxCancelBtn_MouseMove);
				this.picBoxCancelBtn.MouseLeave += new System.EventHandler(this.picBoxCancelBtn_MouseLeave);
				this.picBoxCancelBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picBoxCancelBtn_MouseDown);
			
			}
			catch(Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("loadEventHandlers: " + exp.ToString());
			}
		}

		private void setTransparentWindows()
		{
			try 
			{
				// Clears the designer's Control-colour transparency key so that the window shape
				// comes only from the Region built below.
				this.TransparencyKey = Color.Empty;
				bm = new Bitmap(this.Width, this.Height);
				Graphics g = Graphics.FromImage(bm);
				Rectangle rect = new Rectangle(0 , 0 , bm.Width , bm.Height);
				// The bitmap is filled black first, so any area the background image does not
				// cover is black rather than left unset.
				Brush b = new SolidBrush(Color.Black);
				g.FillRectangle(b,rect);

				g.DrawImage(bitmapBgPicture,0,0);
				g.Dispose();
				Color cmode = Color.Red;
				// BitmapToRegion.Convert turns the composed bitmap into the form's Region, with
				// Red as the key colour. If bitmapBgPicture is still null, DrawImage throws above
				// and the form keeps its rectangular shape.
				this.Region = BitmapToRegion.Convert(bm, cmode, TransparencyMode.ColorKeyTransparent);
				this.BackgroundImage = bm;			
			}
			catch(Exception exp) 
			{
				// Unlike the other handlers, this one reports an error only when Global.Debug is
				// above 1.
				if (Global.Debug > 1)
					MessageBox.Show("setTransparentWindows: " + exp.ToString());
			}
		}

		private void RemoveForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) 
			{
				boolMouseDown = true;
				ptMouseCurrentPos = MousePosition;
				ptFormPos = this.Location;
			}
		}

		private void RemoveForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) 
			{
				boolMouseDown = false;
			}
		}

		private void RemoveForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (boolMouseDown) 
			{
				ptMouseNewPos = MousePosition;		
				// The new location is the old one plus the mouse movement since the last step. For
				// example, with the form at (50,60) and the mouse going from (100,100) to
				// (110,95), the form moves to (60,55), and then both baselines advance.
				ptFormNewPos.X = ptMouseNewPos.X - ptMouseCurrentPos.X + ptFormPos.X;
				ptFormNewPos.Y = ptMouseNewPos.Y - ptMouseCurrentPos.Y + ptFormPos.Y;
				this.Location = ptFormNewPos;					
				ptFormPos = ptFormNewPos;
				ptMouseCurrentPos = ptMouseNewPos;
			}
		}

		private void picBoxCancelBtn_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Fires on every move over the button, so after a press the next move swaps the
			// pressed image back to the hover image; no MouseUp handler resets it.
			picBoxCancelBtn.Image = imgCancelMouseOverBtn;
		}

		private void picBoxCancelBtn_MouseLeave(object sender, System.EventArgs e)
		{
			picBoxCancelBtn.Image = imgCancelBtn;
		}

		private void picBoxCancelBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			picBoxCancelBtn.Image = imgCancelMouseDownBtn;
		}

		private void picBoxCancelBtn_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}

		private void picBoxConfirmBtn_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			picBoxConfirmBtn.Image = imgConfirmMouseOverBtn;
		}

		private void picBoxConfirmBtn_MouseLeave(object sender, System.EventArgs e)
		{
			picBoxConfirmBtn.Image = imgConfirmBtn;
		}

		private void picBoxConfirmBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			picBoxConfirmBtn.Image = imgConfirmMouseDownBtn;
		}

		private void picBoxConfirmBtn_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// Removes entries from the shared list itself, so other code sees the change even
				// before the save. SortedList.Remove ignores absent keys; a null or non-string
				// element throws, which skips the save.
				System.Collections.SortedList sl = AddrBookGlobal.addrBookDataList;
				foreach( string temp in objRemoveMobileNoList)
				{
					sl.Remove(temp);
				}

				// Save to file.
				objDataManager.saveAddressBookFile(false);
			}
			catch(Exception exp) 
			{
				if (Global.Debug > 0)
					MessageBox.Show("picBoxConfirmBtn_Click: " + exp.ToString());
			}
			finally
			{
				// Closes the dialog whether or not removal and save succeeded; entries removed
				// before a failure stay removed in memory.
				this.Dispose();
			}
		}

		private void RemoveForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try 
			{
				if (e.KeyCode == Keys.Escape) 
				{
					this.Dispose();
				}
			}
			catch 
			{
			} 
		}

		protected override void WndProc(ref Message m)
		{
			try
			{
 				// As in the other dialogs, message 0x0011 ends the process with code 0 and
 				// bypasses the finally block; any error here is ignored without a message.
 				if (m.Msg == 0x0011)
				{
					Environment.Exit(0);
				}
			}
			catch
			{
			}
			finally 
			{
				base.WndProc(ref m);
			}	
		}
	}
}
