/*
 * Builds an image button from a UserControl holding two picture boxes. mainPictureBox shows the
 * current state image, and borderPictureBox, hidden until BorderImage is given a value, frames it.
 * Mouse handlers on mainPictureBox swap among the stored images and prefer engagedImage over
 * originalImage while engaged is true. Each handler then calls a protected UserControl On...
 * method through reflection, so events on the child box are raised again as this control's own
 * events. Most setters and every handler catch exceptions; where a message is shown, it appears
 * only when Global.Debug is above zero.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LormeVik.Library.CoolButton
{
	/// <summary>
	/// Summary description for CoolButton.
	/// </summary>
	public class CoolButton : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Owns toolTip1, which is created with this container, so Dispose releases the tooltip
		/// through it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Public, so outside code can reach the box directly; images set that way are not recorded
		/// in the fields below.
		/// </summary>
		public System.Windows.Forms.PictureBox mainPictureBox;
		private System.Windows.Forms.PictureBox borderPictureBox;
		private Image originalImage;
		/// <summary>
		/// When true, leave, up and click restore engagedImage instead of originalImage, and
		/// enabling the control shows engagedImage.
		/// </summary>
		private bool engaged = false;
		Image mouseOverImage;
		Image mouseDownImage;
		Image disableImage;
		Image borderImage;
		Image engagedImage;
		System.Windows.Forms.ToolTip toolTip1;
		private Color backColor;

		public CoolButton()
		{
			// This call is required by the Window Form Designer.
			InitializeComponent();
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


		#region <<properties>>

        /// <summary>
        /// Paints both picture boxes with the colour, but the UserControl's own BackColor is not
        /// touched, so any area no box covers keeps its former colour.
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return this.backColor;
            }
            set
            {
                try
                {
                    this.backColor = value;
                    this.mainPictureBox.BackColor = value;
                    this.borderPictureBox.BackColor = value;
                }
                catch
                {
                }
            }
        }

		/// <summary>
		/// The tip is attached to the control and to both boxes so it appears wherever the pointer
		/// rests. The getter reads it back from mainPictureBox only.
		/// </summary>
		public string ToolTips
		{
			get 
			{ 
				return toolTip1.GetToolTip(this.mainPictureBox); 
			}
			set 
			{
                try
                {
                    toolTip1.SetToolTip(this, value);
                    toolTip1.SetToolTip(this.borderPictureBox, value);
                    toolTip1.SetToolTip(this.mainPictureBox, value);
                }
                catch (Exception ex)
                {
                    if (Global.Debug > 0)
                    {
                        MessageBox.Show("ToolTips: " + ex.ToString());
                    }
                }
			}
		}

		/// <summary>
		/// Shows the new resting image at once, even while engaged or disabled.
		/// </summary>
		public Image OriginalImage 
		{ 
			get 
			{
                return originalImage; 
			} 
			set 
			{
                try
                {
                    originalImage = value; 
                    mainPictureBox.Image = originalImage;
                    mainPictureBox.Refresh();
                }
                catch
                {
                }
			}
		}

		/// <summary>
		/// Switches the picture between engagedImage and originalImage immediately without reading
		/// EnableBtn, so setting it while disabled replaces the disable picture. A null image
		/// leaves the box empty.
		/// </summary>
		public bool Engaged 
		{ 
			get 
			{
				return engaged; 
			} 
			set 
			{
				engaged = value; 
				if (engaged) 
				{
					mainPictureBox.Image = engagedImage;
				}
				else
				{
					mainPictureBox.Image = originalImage;
				}
				mainPictureBox.Refresh();
			}
		}

		/// <summary>
		/// Like OriginalImage and DisableImage, this setter displays its image straight away
		/// whatever the state. Whichever of the three is set last stays on screen until a mouse
		/// event, Engaged or EnableBtn chooses again.
		/// </summary>
		public Image EngagedImage 
		{ 
			get 
			{
                return engagedImage; 
			}
			set 
			{
				try
				{
                    engagedImage = value; 
                    mainPictureBox.Image = engagedImage;
                    mainPictureBox.Refresh();
				}
				catch
				{
				}
			}
		}

		public Image DisableImage 
		{
			get 
			{
                return disableImage; 
			} 
			set 
			{
				try
				{
                    disableImage = value; 
                    mainPictureBox.Image = disableImage;
                    mainPictureBox.Refresh();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// A non-null image shows the border box and shrinks mainPictureBox to 100 by 100 at (20,
		/// 10). Because mainPictureBox was added to Controls first, it stays in front of the
		/// border. Null returns mainPictureBox to (0, 0) at the control's full size and hides the
		/// border.
		/// </summary>
		public Image BorderImage 
		{
			get 
			{
                return borderImage; 
			} 
			set
			{
				try
				{
					if (value!=null) 
					{
						borderImage = value; 
						borderPictureBox.Image = borderImage;
						borderPictureBox.Visible = true;
						borderPictureBox.Refresh();
						mainPictureBox.Location = new Point(20, 10);
						mainPictureBox.Size = new Size(100, 100);
					} 
					else 
					{
						mainPictureBox.Location = new Point(0, 0);
						mainPictureBox.Size = this.Size;
						borderPictureBox.Visible = false;
					}
				}
				catch (Exception ex)
				{
                    if (Global.Debug > 0)
                    {
                        MessageBox.Show("BorderImage: " + ex.ToString());
                    }
				}
			}
		}

		/// <summary>
		/// Wraps Enabled so that the picture follows it: false shows disableImage, and true shows
		/// engagedImage when engaged or originalImage otherwise. The mouse handlers read this
		/// property and do nothing while it is false.
		/// </summary>
		public Boolean EnableBtn 
		{ 
			get 
			{
				return base.Enabled; 
			} 
			set 
			{
				try
				{
					base.Enabled = value;
					if (!value) 
					{
						mainPictureBox.Image = disableImage;
					} 
					else if (engaged)
					{
						mainPictureBox.Image = engagedImage;
					} 
					else 
					{
						mainPictureBox.Image = originalImage;
					}
					mainPictureBox.Refresh();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Only stores the image, which appears on the next mouse move. While it is null, both the
		/// hover swap and the relayed MouseMove event are skipped.
		/// </summary>
		public Image MouseOverImage 
		{ 
			get 
			{
                return mouseOverImage; 
			} 
			set
			{
				try
				{
					mouseOverImage = value;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Only stores the image. While it is null, MouseDown is never raised on this control.
		/// </summary>
		public Image MouseDownImage 
		{ 
			get 
			{
                return mouseDownImage; 
			} 
			set
			{
                try
				{
					mouseDownImage = value;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Passes straight through to mainPictureBox, which the designer starts at StretchImage.
		/// </summary>
		public PictureBoxSizeMode sizeMode 
		{
			get 
			{
				return mainPictureBox.SizeMode;
			} 
			set 
			{
				try
				{
					mainPictureBox.SizeMode = value;
				}
				catch
				{
				}
			}
		}

		#endregion
	 
		#region <<Methods>>
        /// <summary>
        /// Same effect as the OriginalImage setter.
        /// </summary>
        public void setImage(Image image)
		{
			try
			{
				originalImage = image; 
				mainPictureBox.Image = originalImage;
                mainPictureBox.Refresh();
			}
			catch
			{
			}
		}

		public void setMouseOverImage(Image mouseOverImage)
		{
			try
			{
				this.mouseOverImage = mouseOverImage;
			}
			catch
			{
			}
		}

		public void setMouseDownImage(Image mouseDownImage)
		{
			try
			{
				this.mouseDownImage = mouseDownImage;
			}
			catch
			{
			}
		}

		#endregion
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainPictureBox = new System.Windows.Forms.PictureBox();
			this.borderPictureBox = new System.Windows.Forms.PictureBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// mainPictureBox
			// 
			this.mainPictureBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.mainPictureBox.Location = new System.Drawing.Point(0, 0);
			this.mainPictureBox.Name = "mainPictureBox";
			this.mainPictureBox.Size = new System.Drawing.Size(136, 120);
			this.mainPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.mainPictureBox.TabIndex = 0;
			this.mainPictureBox.TabStop = false;
			this.mainPictureBox.Click += new System.EventHandler(this.mainPictureBox_Click);
			this.mainPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mainPictureBox_MouseUp);
			this.mainPictureBox.DoubleClick += new System.EventHandler(this.mainPictureBox_DoubleClick);
			this.mainPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mainPictureBox_MouseMove);
			this.mainPictureBox.MouseLeave += new System.EventHandler(this.mainPictureBox_MouseLeave);
			this.mainPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mainPictureBox_MouseDown);
			// 
			// borderPictureBox
			// 
			this.borderPictureBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.borderPictureBox.Location = new System.Drawing.Point(0, 0);
			this.borderPictureBox.Name = "borderPictureBox";
			this.borderPictureBox.Size = new System.Drawing.Size(136, 120);
			this.borderPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.borderPictureBox.TabIndex = 1;
			this.borderPictureBox.TabStop = false;
			this.borderPictureBox.Visible = false;
			this.borderPictureBox.Click += new System.EventHandler(this.borderPictureBox_Click);
			this.borderPictureBox.DoubleClick += new System.EventHandler(this.borderPictureBox_DoubleClick);
			// 
			// CoolButton
			// 
			this.Controls.Add(this.mainPictureBox);
			this.Controls.Add(this.borderPictureBox);
			this.Name = "CoolButton";
			this.Size = new System.Drawing.Size(136, 120);
			this.Click += new System.EventHandler(this.CoolButton_Click);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Every move over mainPictureBox reapplies the hover image. OnMouseMove is protected, so
		/// it is looked up on UserControl by reflection and invoked on this instance. The original
		/// MouseEventArgs is passed on, so its coordinates stay relative to mainPictureBox, which
		/// is offset by (20, 10) when a border is shown.
		/// </summary>
		public void mainPictureBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if ((mouseOverImage!=null) && EnableBtn) 
				{
					mainPictureBox.Image = mouseOverImage;
					// force call to mouse move
					typeof(System.Windows.Forms.UserControl).GetMethod("OnMouseMove", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.InvokeMethod).Invoke(this, new object[] { e});
				}
			}
			catch (Exception ex)
			{
                if (Global.Debug > 0)
                {
                    MessageBox.Show("mainPictureBox_MouseMove: " + ex.ToString());
                }
			}
		}

		/// <summary>
		/// Shows the pressed image and raises MouseDown on this control, but only when
		/// mouseDownImage is set and the control is enabled.
		/// </summary>
		private void mainPictureBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if ((mouseDownImage!=null) && EnableBtn) 
				{
					mainPictureBox.Image = mouseDownImage;
					typeof(System.Windows.Forms.UserControl).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance  | System.Reflection.BindingFlags.InvokeMethod).Invoke(this, new object[] { e});
				}
			}
			catch (Exception ex)
			{
                if (Global.Debug > 0)
                {
                    MessageBox.Show("mainPictureBox_MouseDown: " + ex.ToString());
                }
			}
		}

		/// <summary>
		/// The check is on originalImage, not on the hover image. With originalImage null or the
		/// control disabled, neither the restore nor the relayed MouseLeave happens.
		/// </summary>
		private void mainPictureBox_MouseLeave(object sender, System.EventArgs e)
		{
			try
			{
				if ((originalImage!=null) && EnableBtn) 
				{
					if (engaged)
					{
						mainPictureBox.Image = engagedImage;
					} 
					else 
					{
						mainPictureBox.Image = originalImage;
					}
                    typeof(System.Windows.Forms.UserControl).GetMethod("OnMouseLeave", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.InvokeMethod).Invoke(this, new object[] { e});
                }
			}
			catch (Exception ex)
			{
                if (Global.Debug > 0)
                {
                    MessageBox.Show("mainPictureBox_MouseLeave: " + ex.ToString());
                }
			}
		}

		/// <summary>
		/// When originalImage is set and the control is enabled, release replaces the pressed image
		/// with the engaged or resting one before MouseUp is relayed.
		/// </summary>
		private void mainPictureBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if ((originalImage!=null) && EnableBtn) 
				{
					if (engaged)
					{
						mainPictureBox.Image = engagedImage;
					} 
					else 
					{
						mainPictureBox.Image = originalImage;
					}
                    typeof(System.Windows.Forms.UserControl).GetMethod("OnMouseUp", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.InvokeMethod|System.Reflection.BindingFlags.Instance).Invoke(this, new object[] { e});
                }
			}
			catch (Exception ex)
			{
                if (Global.Debug > 0)
                {
                    MessageBox.Show("mainPictureBox_MouseUp: " + ex.ToString());
                }
			}
		}

		/// <summary>
		/// Checks neither the images nor EnableBtn. OnClick raises this control's Click event,
		/// whose handlers include CoolButton_Click, so a click on the picture runs that method as
		/// well as any outside subscriber.
		/// </summary>
		private void mainPictureBox_Click(object sender, System.EventArgs e)
		{
			try
			{
                // force call to click
                typeof(System.Windows.Forms.UserControl).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance| System.Reflection.BindingFlags.InvokeMethod).Invoke(this, new object[] { e});
            }
			catch (Exception ex)
			{
                if (Global.Debug > 0)
                {
                    MessageBox.Show("mainPictureBox_Click: " + ex.ToString());
                }
			}
		}

		/// <summary>
		/// Relays DoubleClick the same way, with no state check.
		/// </summary>
		private void mainPictureBox_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
                typeof(System.Windows.Forms.UserControl).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance).Invoke(this, new object[] { e });
            }
			catch (Exception ex)
			{
                if (Global.Debug > 0)
                {
                    MessageBox.Show("mainPictureBox_DoubleClick: " + ex.ToString());
                }
			}
		}

		/// <summary>
		/// Runs for the relayed clicks from both boxes as well as for clicks on the control itself.
		/// It restores the engaged or resting picture without reading EnableBtn.
		/// </summary>
		private void CoolButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (originalImage!=null) 
				{
					if (engaged) 
					{
						mainPictureBox.Image = engagedImage;
					} 
					else 
					{
						mainPictureBox.Image = originalImage;
					}
				}
			}
			catch (Exception ex)
			{
                if (Global.Debug > 0)
                {
                    MessageBox.Show("CoolButton_Click: " + ex.ToString());
                }
			}
		}

		/// <summary>
		/// Clicks on the exposed border edge are relayed as this control's Click, so the whole
		/// framed area acts as one button.
		/// </summary>
		private void borderPictureBox_Click(object sender, System.EventArgs e)
		{
			try
			{
                // force call to click
                typeof(System.Windows.Forms.UserControl).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance).Invoke(this, new object[] { e});
            }
			catch (Exception ex)
			{
                if (Global.Debug > 0)
                {
                    MessageBox.Show("borderPictureBox_Click: " + ex.ToString());
                }
			}
		}

		private void borderPictureBox_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
                typeof(System.Windows.Forms.UserControl).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance).Invoke(this, new object[] { e});
            }
			catch (Exception ex)
			{
                if (Global.Debug > 0)
                {
                    MessageBox.Show("borderPictureBox_DoubleClick: " + ex.ToString());
                }
			}
		}
	}
}
