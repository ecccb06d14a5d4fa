/*
 * Builds a two-state image button from a UserControl with one picture box, mainPictureBox, whose
 * picture follows the stored images and the selected flag. The flag is changed only by the
 * Selected setter; clicks never toggle it, so the owner must set Selected itself. Mouse handlers
 * on the box swap in hover and pressed images and relay each event to the UserControl's protected
 * On... methods through reflection, so callers subscribe to this control rather than to the box.
 * Unlike CoolButton, nothing here catches exceptions.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LormeVik.Library.CoolToggleButton
{
	/// <summary>
	/// Summary description for CoolToggleButton.
	/// </summary>
	public class CoolToggleButton : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox mainPictureBox;
		private Image originalImage;
		Image mouseOverImage;
		Image mouseDownImage;
		Image disableImage;
		Image selectedImage;
		System.Windows.Forms.ToolTip toolTip1;
	
		/// <summary>
		/// While true, leave and up restore selectedImage, and the OriginalImage setter leaves the
		/// display alone.
		/// </summary>
		private bool selected = false;
		/// <summary>
		/// When true, a selected button shows no hover image and raises no MouseMove.
		/// </summary>
		private Boolean disabledMouseOverAfterSelected = false;

		public CoolToggleButton()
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


		#region <<Properties>>

		/// <summary>
		/// Updates the display only when not selected, so replacing the resting image of a selected
		/// button keeps the selected picture showing.
		/// </summary>
		public Image OriginalImage 
		{ 
			get 
			{
                return originalImage; 
			} 
			set 
			{
                originalImage = value; 
                if (!selected)
                {
                    mainPictureBox.Image = originalImage;
                    mainPictureBox.Refresh();
                }
			}
		}

		/// <summary>
		/// Shows the disable image at once, whatever the enabled or selected state.
		/// </summary>
		public Image DisableImage 
		{
			get 
			{
                return disableImage; 
			} 
			set 
			{
                disableImage = value; 
                mainPictureBox.Image = disableImage;
                mainPictureBox.Refresh();
			}
		}

		/// <summary>
		/// Mirror of OriginalImage: the display changes only while selected.
		/// </summary>
		public Image SelectedImage 
		{ 
			get 
			{
                return selectedImage; 
			} 
			set 
			{
				selectedImage = value;
				if (this.selected)
				{
					mainPictureBox.Image = selectedImage;
					mainPictureBox.Refresh();
				}
			}
		}

		public string ToolTips
		{
			get 
			{ 
				return toolTip1.GetToolTip(this.mainPictureBox); 
			}
			set 
			{
				toolTip1.SetToolTip(this, value);
				toolTip1.SetToolTip(this.mainPictureBox, value);
			}
		}

		/// <summary>
		/// False shows disableImage; true shows originalImage.
		/// </summary>
		public Boolean EnableBtn 
		{ 
			get 
			{
				return base.Enabled; 
			} 
			set 
			{
				base.Enabled = value;
				if (!value) 
				{
					mainPictureBox.Image = disableImage;
				} 
				else 
				{
					mainPictureBox.Image = originalImage;
				}
				mainPictureBox.Refresh();
			}
		}

		/// <summary>
		/// The only place selected is assigned. A null SelectedImage leaves the box empty while
		/// selected.
		/// </summary>
		public bool Selected 
		{ 
			get 
			{
                return selected; 
			} 
			set 
			{
				selected = value; 
				if (value) 
				{
					mainPictureBox.Image = SelectedImage;
				} 
				else 
				{
					mainPictureBox.Image = originalImage;
				}
				mainPictureBox.Refresh();
			}
		}

		public Boolean DisableMouseOverAfterSelected 
		{ 
			get 
			{
                return disabledMouseOverAfterSelected; 
			} 
			set 
			{
                disabledMouseOverAfterSelected = value;
			}
		}

		public Image MouseOverImage 
		{ 
			get 
			{
                return mouseOverImage; 
			}
			set 
			{
                mouseOverImage = value;
			}
		}

		public Image MouseDownImage 
		{ 
			get 
			{
                return mouseDownImage; 
			} 
			set 
			{
                mouseDownImage = value;
			}
		}

		public PictureBoxSizeMode sizeMode 
		{
			get 
			{
				return mainPictureBox.SizeMode;
			} 
			set 
			{
				mainPictureBox.SizeMode = value;
			}
		}

		#endregion
		#region <<Methods>>
		public void setImage(Image image)
		{
			 
			originalImage = image; 
			mainPictureBox.Image = originalImage;
			mainPictureBox.Refresh();
			 
		}

		public void setMouseOverImage(Image mouseOverImage)
		{

				this.mouseOverImage = mouseOverImage;

		}

		public void setMouseDownImage(Image mouseDownImage)
		{

				this.mouseDownImage = mouseDownImage;
			 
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
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// mainPictureBox
			// 
			this.mainPictureBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.mainPictureBox.Location = new System.Drawing.Point(0, 0);
			this.mainPictureBox.Name = "mainPictureBox";
			this.mainPictureBox.Size = new System.Drawing.Size(136, 120);
			this.mainPictureBox.TabIndex = 0;
			this.mainPictureBox.TabStop = false;
			this.mainPictureBox.Click += new System.EventHandler(this.mainPictureBox_Click);
			this.mainPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mainPictureBox_MouseUp);
			this.mainPictureBox.DoubleClick += new System.EventHandler(this.mainPictureBox_DoubleClick);
			this.mainPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mainPictureBox_MouseMove);
			this.mainPictureBox.MouseLeave += new System.EventHandler(this.mainPictureBox_MouseLeave);
			this.mainPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mainPictureBox_MouseDown);
			// 
			// CoolToggleButton
			// 
			this.Controls.Add(this.mainPictureBox);
			this.Name = "CoolToggleButton";
			this.Size = new System.Drawing.Size(136, 120);
			this.Click += new System.EventHandler(this.CoolToggleButton_Click);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The inner test equals !(DisableMouseOverAfterSelected &amp;&amp; selected). With the
		/// flag on and selected true, nothing happens and MouseMove is not raised here. In the
		/// other three combinations, the hover image shows and the event is relayed.
		/// </summary>
		private void mainPictureBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ((mouseOverImage!=null) && EnableBtn) 
			{
				if ((!DisableMouseOverAfterSelected  || 
					(DisableMouseOverAfterSelected && !selected))) 
				{
					mainPictureBox.Image = mouseOverImage;
                    typeof(System.Windows.Forms.UserControl).GetMethod("OnMouseMove", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.InvokeMethod|System.Reflection.BindingFlags.Instance).Invoke(this, new object[] { e});
                }
			}
		}

		/// <summary>
		/// Needs both a pressed image and an enabled control before it swaps the picture and relays
		/// MouseDown.
		/// </summary>
		private void mainPictureBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ((mouseDownImage!=null) && EnableBtn) 
			{
				mainPictureBox.Image = mouseDownImage;
                typeof(System.Windows.Forms.UserControl).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.InvokeMethod).Invoke(this, new object[] { e});
            }
		}

		/// <summary>
		/// Restores the selected or resting picture. With originalImage null, the whole handler is
		/// skipped, including the relayed MouseLeave, even if selectedImage is set.
		/// </summary>
		private void mainPictureBox_MouseLeave(object sender, System.EventArgs e)
		{
			if ((originalImage!=null) && EnableBtn) 
			{
				if (selected)
				{
					mainPictureBox.Image = SelectedImage;
				} 
				else 
				{
					mainPictureBox.Image = originalImage;
				}
                typeof(System.Windows.Forms.UserControl).GetMethod("OnMouseLeave", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance).Invoke(this, new object[] { e});
            }
		}

		private void mainPictureBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ((originalImage!=null) && EnableBtn) 
			{
				if (selected)
				{
					mainPictureBox.Image = SelectedImage;
				} 
				else 
				{
					mainPictureBox.Image = originalImage;
				}
                typeof(System.Windows.Forms.UserControl).GetMethod("OnMouseUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.InvokeMethod).Invoke(this, new object[] { e});
            }
		}

		/// <summary>
		/// Unconditional relay: OnClick raises this control's Click event, whose subscribers
		/// include CoolToggleButton_Click.
		/// </summary>
		private void mainPictureBox_Click(object sender, System.EventArgs e)
		{
            // force call to click
            typeof(System.Windows.Forms.UserControl).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance).Invoke(this, new object[] { e});
        }

		private void mainPictureBox_DoubleClick(object sender, System.EventArgs e)
		{
            typeof(System.Windows.Forms.UserControl).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.NonPublic| System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance).Invoke(this, new object[] { e});
        }

		/// <summary>
		/// Shows originalImage after every click when one is set, without reading selected or
		/// EnableBtn.
		/// </summary>
		private void CoolToggleButton_Click(object sender, System.EventArgs e)
		{
			if (originalImage!=null) 
			{
				mainPictureBox.Image = originalImage;
			}
		}
	}
}
