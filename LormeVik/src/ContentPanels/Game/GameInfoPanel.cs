/*
 * A picture overlay that shows one image above the bottom bar. setImage loads a file into
 * mainPictureBox. The confirm button hides the panel and clears the picture. The home button only
 * hides the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using LormeVik.Library;
using LormeVik.Library.CoolButton;
using LormeVik.Library.RecipientBar;

namespace LormeVik.ContentPanels.Game
{
	/// <summary>
	/// Summary description for GameInfoPanel.
	/// </summary>
	public class GameInfoPanel : System.Windows.Forms.UserControl
	{
		
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// recipientBar2 starts hidden, and no method in this class shows it.
		/// </summary>
		private Library.RecipientBar.RecipientBar recipientBar2;
		private Library.CoolButton.CoolButton homeCoolButton;
		private Library.CoolButton.CoolButton confirmCoolButton;
		/// <summary>
		/// The picture box is anchored on all four sides, so it grows and shrinks with the panel,
		/// while the bottom bar keeps its height.
		/// </summary>
		private System.Windows.Forms.PictureBox mainPictureBox;

		/// <summary>
		/// 必需的設計器變數。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GameInfoPanel()
		{
			// 此為 Windows.Forms Class Designer 
			// 此為 .NET Framework 元件設計工具支援所必需的
			InitializeComponent();
		}

		/// <summary> 
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

	
		#region 元件設計工具產生的程式碼

		private void InitializeComponent()
		{
			System.Resources.ResourceManager bgResources = new System.Resources.ResourceManager(typeof(GameInfoPanel));
			this.mainPictureBox = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.recipientBar2 = new Library.RecipientBar.RecipientBar();
			this.homeCoolButton = new Library.CoolButton.CoolButton();
			this.confirmCoolButton = new Library.CoolButton.CoolButton();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainPictureBox
			// 
			this.mainPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.mainPictureBox.Location = new System.Drawing.Point(8, 8);
			this.mainPictureBox.Name = "mainPictureBox";
			this.mainPictureBox.Size = new System.Drawing.Size(528, 288);
			this.mainPictureBox.TabIndex = 0;
			this.mainPictureBox.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(87)), ((System.Byte)(188)), ((System.Byte)(184)));
			this.panel1.Controls.Add(this.recipientBar2);
			this.panel1.Controls.Add(this.homeCoolButton);
			this.panel1.Controls.Add(this.confirmCoolButton);
			this.panel1.Location = new System.Drawing.Point(0, 312);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(544, 40);
			this.panel1.TabIndex = 48;
			// 
			// recipientBar2
			// 
			this.recipientBar2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.recipientBar2.Location = new System.Drawing.Point(87, 4);
			this.recipientBar2.Name = "recipientBar2";
			this.recipientBar2.Size = new System.Drawing.Size(360, 32);
			this.recipientBar2.TabIndex = 50;
			this.recipientBar2.Visible = false;
			// 
			// homeCoolButton
			// 
			this.homeCoolButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.homeCoolButton.BorderImage = null;
			this.homeCoolButton.DisableImage = null;
			this.homeCoolButton.EnableBtn = true;
			this.homeCoolButton.Location = new System.Drawing.Point(7, 8);
			this.homeCoolButton.MouseDownImage = ((System.Drawing.Image)(bgResources.GetObject("homeCoolButton.MouseDownImage")));
			this.homeCoolButton.MouseOverImage = ((System.Drawing.Image)(bgResources.GetObject("homeCoolButton.MouseOverImage")));
			this.homeCoolButton.Name = "homeCoolButton";
			this.homeCoolButton.OriginalImage = ((System.Drawing.Image)(bgResources.GetObject("homeCoolButton.OriginalImage")));
			this.homeCoolButton.Size = new System.Drawing.Size(71, 29);
			this.homeCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.homeCoolButton.TabIndex = 49;
			this.homeCoolButton.Click += new System.EventHandler(this.homeCoolButton_Click_1);
			// 
			// confirmCoolButton
			// 
			this.confirmCoolButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.confirmCoolButton.BorderImage = null;
			this.confirmCoolButton.DisableImage = null;
			this.confirmCoolButton.EnableBtn = true;
			this.confirmCoolButton.Location = new System.Drawing.Point(468, 3);
			this.confirmCoolButton.MouseDownImage = ((System.Drawing.Image)(bgResources.GetObject("confirmCoolButton.MouseDownImage")));
			this.confirmCoolButton.MouseOverImage = ((System.Drawing.Image)(bgResources.GetObject("confirmCoolButton.MouseOverImage")));
			this.confirmCoolButton.Name = "confirmCoolButton";
			this.confirmCoolButton.OriginalImage = ((System.Drawing.Image)(bgResources.GetObject("confirmCoolButton.OriginalImage")));
			this.confirmCoolButton.Size = new System.Drawing.Size(70, 35);
			this.confirmCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.confirmCoolButton.TabIndex = 48;
			this.confirmCoolButton.Click += new System.EventHandler(this.confirmCoolButton_Click_1);
			// 
			// GameInfoPanel
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(252)), ((System.Byte)(252)));
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.mainPictureBox);
			this.Name = "GameInfoPanel";
			this.Size = new System.Drawing.Size(544, 352);
			this.Load += new System.EventHandler(this.GameInfoPanel_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private void GameInfoPanel_Load(object sender, System.EventArgs e)
		{
			
		}
		/// <summary>
		/// Called by the page that hosts this panel before it makes the panel visible. A failed
		/// load leaves the last picture in place.
		/// </summary>
		public void setImage(string  filepath)
		{
			// Any load failure is swallowed and the earlier picture stays. Image.FromFile keeps
			// the file open while the image is in use.
			try
			{
				this.mainPictureBox.Image = Image.FromFile(filepath);
			}
			catch
			{
			}
		}
		private void confirmCoolButton_Click(object sender, System.EventArgs e)
		{

		}

		private void confirmCoolButton_Click_1(object sender, System.EventArgs e)
		{
			this.Visible = false;
			// Clearing the image here leaves the panel blank when it is next shown.
			this.mainPictureBox.Image = null;
		}

		private void homeCoolButton_Click(object sender, System.EventArgs e)
		{
			this.Visible = false;
		}

		/// <summary>
		/// Hiding leaves the picture set, so it stays until the next setImage call.
		/// </summary>
		private void homeCoolButton_Click_1(object sender, System.EventArgs e)
		{
			this.Visible = false;
		}
	



	}
}
