/*
 * A scrollable hub that fills mainPanel with a stretched background picture and overlays ten image
 * buttons in two rows of five. Seven content panels are stacked at one spot, (8,112), and start
 * hidden. Clicking coolButton1 shows the sport panel and raises it above the grid. Double-clicking
 * buttons 7, 8 or 10 opens a subscription dialog modally, and the hub stays visible afterwards.
 * Whenever this control's visibility changes, all seven content panels are hidden again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LormeVik.ContentPanels;
using LormeVik.Dialogs.SubscriptionSuccess;

namespace LormeVik.ContentPanels.CoolWorld
{
	/// <summary>
	/// Summary description for CoolWorldContentPanel.
	/// </summary>
	public class CoolWorldContentPanel : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.Panel mainPanel;
        private LormeVik.Library.CoolButton.CoolButton coolButton10;
        private LormeVik.Library.CoolButton.CoolButton coolButton9;
        private LormeVik.Library.CoolButton.CoolButton coolButton8;
        private LormeVik.Library.CoolButton.CoolButton coolButton7;
        private LormeVik.Library.CoolButton.CoolButton coolButton6;
        private LormeVik.Library.CoolButton.CoolButton coolButton5;
        private LormeVik.Library.CoolButton.CoolButton coolButton4;
        private LormeVik.Library.CoolButton.CoolButton coolButton3;
        private LormeVik.Library.CoolButton.CoolButton coolButton2;
        private LormeVik.Library.CoolButton.CoolButton coolButton1;
        /// <summary>
        /// One of seven content panels that share the same location and start hidden; at most the
        /// one raised last covers the buttons.
        /// </summary>
        private LormeVik.ContentPanels.CoolWorld.AmusementPanel amusementPanel1;
        private LormeVik.ContentPanels.CoolWorld.EconPanel econPanel1;
        private LormeVik.ContentPanels.CoolWorld.LuckPanel luckPanel1;
        private LormeVik.ContentPanels.CoolWorld.MarkSixPanel markSixPanel1;
        private LormeVik.ContentPanels.CoolWorld.NewsPanel newsPanel1;
        private LormeVik.ContentPanels.CoolWorld.SportPanel sportPanel1;
        private LormeVik.ContentPanels.CoolWorld.WeatherPanel weatherPanel1;
        /// <summary>
        /// Anchored on all sides with StretchImage so the background scales with mainPanel.
        /// </summary>
        private PictureBox mainPictureBox;
        
		#region Constructor and OnDispose
		private System.ComponentModel.Container components = null;

		public CoolWorldContentPanel()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion Constructor and OnDispose
		
		#region Component Designer generated code
		/// <summary>
		/// Controls.Add order sets z-order: buttons go in front of the picture box, which is in
		/// front of the content panels. Because of this, a content panel that is only made visible
		/// stays hidden behind them.
		/// </summary>
		private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CoolWorldContentPanel));
            this.mainPanel = new System.Windows.Forms.Panel();
            this.coolButton10 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton9 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton8 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton7 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton6 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton5 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton4 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton3 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton2 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton1 = new LormeVik.Library.CoolButton.CoolButton();
            this.mainPictureBox = new System.Windows.Forms.PictureBox();
            this.weatherPanel1 = new LormeVik.ContentPanels.CoolWorld.WeatherPanel();
            this.sportPanel1 = new LormeVik.ContentPanels.CoolWorld.SportPanel();
            this.newsPanel1 = new LormeVik.ContentPanels.CoolWorld.NewsPanel();
            this.luckPanel1 = new LormeVik.ContentPanels.CoolWorld.LuckPanel();
            this.econPanel1 = new LormeVik.ContentPanels.CoolWorld.EconPanel();
            this.amusementPanel1 = new LormeVik.ContentPanels.CoolWorld.AmusementPanel();
            this.markSixPanel1 = new LormeVik.ContentPanels.CoolWorld.MarkSixPanel();
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mainPanel.AutoScroll = true;
            this.mainPanel.Controls.Add(this.coolButton10);
            this.mainPanel.Controls.Add(this.coolButton9);
            this.mainPanel.Controls.Add(this.coolButton8);
            this.mainPanel.Controls.Add(this.coolButton7);
            this.mainPanel.Controls.Add(this.coolButton6);
            this.mainPanel.Controls.Add(this.coolButton5);
            this.mainPanel.Controls.Add(this.coolButton4);
            this.mainPanel.Controls.Add(this.coolButton3);
            this.mainPanel.Controls.Add(this.coolButton2);
            this.mainPanel.Controls.Add(this.coolButton1);
            this.mainPanel.Controls.Add(this.mainPictureBox);
            this.mainPanel.Controls.Add(this.weatherPanel1);
            this.mainPanel.Controls.Add(this.sportPanel1);
            this.mainPanel.Controls.Add(this.newsPanel1);
            this.mainPanel.Controls.Add(this.luckPanel1);
            this.mainPanel.Controls.Add(this.econPanel1);
            this.mainPanel.Controls.Add(this.amusementPanel1);
            this.mainPanel.Controls.Add(this.markSixPanel1);
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(740, 493);
            this.mainPanel.TabIndex = 0;
            // 
            // coolButton10
            // 
            this.coolButton10.BorderImage = null;
            this.coolButton10.DisableImage = null;
            this.coolButton10.EnableBtn = true;
            this.coolButton10.Location = new System.Drawing.Point(584, 272);
            this.coolButton10.MouseDownImage = null;
            this.coolButton10.MouseOverImage = null;
            this.coolButton10.Name = "coolButton10";
            this.coolButton10.OriginalImage = ((System.Drawing.Image)(resources.GetObject("coolButton10.OriginalImage")));
            this.coolButton10.Size = new System.Drawing.Size(135, 131);
            this.coolButton10.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton10.TabIndex = 10;
            this.coolButton10.DoubleClick += new System.EventHandler(this.coolButton10_DoubleClick);
            // 
            // coolButton9
            // 
            this.coolButton9.BorderImage = null;
            this.coolButton9.DisableImage = null;
            this.coolButton9.EnableBtn = true;
            this.coolButton9.Location = new System.Drawing.Point(440, 272);
            this.coolButton9.MouseDownImage = null;
            this.coolButton9.MouseOverImage = null;
            this.coolButton9.Name = "coolButton9";
            this.coolButton9.OriginalImage = ((System.Drawing.Image)(resources.GetObject("coolButton9.OriginalImage")));
            this.coolButton9.Size = new System.Drawing.Size(135, 131);
            this.coolButton9.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton9.TabIndex = 9;
            this.coolButton9.Click += new System.EventHandler(this.markSixCoolButton_Click);
            // 
            // coolButton8
            // 
            this.coolButton8.BorderImage = null;
            this.coolButton8.DisableImage = null;
            this.coolButton8.EnableBtn = true;
            this.coolButton8.Location = new System.Drawing.Point(296, 272);
            this.coolButton8.MouseDownImage = null;
            this.coolButton8.MouseOverImage = null;
            this.coolButton8.Name = "coolButton8";
            this.coolButton8.OriginalImage = ((System.Drawing.Image)(resources.GetObject("coolButton8.OriginalImage")));
            this.coolButton8.Size = new System.Drawing.Size(135, 131);
            this.coolButton8.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton8.TabIndex = 8;
            this.coolButton8.DoubleClick += new System.EventHandler(this.coolButton8_DoubleClick);
            // 
            // coolButton7
            // 
            this.coolButton7.BorderImage = null;
            this.coolButton7.DisableImage = null;
            this.coolButton7.EnableBtn = true;
            this.coolButton7.Location = new System.Drawing.Point(152, 272);
            this.coolButton7.MouseDownImage = null;
            this.coolButton7.MouseOverImage = null;
            this.coolButton7.Name = "coolButton7";
            this.coolButton7.OriginalImage = ((System.Drawing.Image)(resources.GetObject("coolButton7.OriginalImage")));
            this.coolButton7.Size = new System.Drawing.Size(135, 131);
            this.coolButton7.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton7.TabIndex = 7;
            this.coolButton7.DoubleClick += new System.EventHandler(this.coolButton7_DoubleClick);
            // 
            // coolButton6
            // 
            this.coolButton6.BorderImage = null;
            this.coolButton6.DisableImage = null;
            this.coolButton6.EnableBtn = true;
            this.coolButton6.Location = new System.Drawing.Point(8, 272);
            this.coolButton6.MouseDownImage = null;
            this.coolButton6.MouseOverImage = null;
            this.coolButton6.Name = "coolButton6";
            this.coolButton6.OriginalImage = ((System.Drawing.Image)(resources.GetObject("coolButton6.OriginalImage")));
            this.coolButton6.Size = new System.Drawing.Size(135, 131);
            this.coolButton6.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton6.TabIndex = 6;
            this.coolButton6.Click += new System.EventHandler(this.luckCoolButton_Click);
            // 
            // coolButton5
            // 
            this.coolButton5.BorderImage = null;
            this.coolButton5.DisableImage = null;
            this.coolButton5.EnableBtn = true;
            this.coolButton5.Location = new System.Drawing.Point(584, 120);
            this.coolButton5.MouseDownImage = null;
            this.coolButton5.MouseOverImage = null;
            this.coolButton5.Name = "coolButton5";
            this.coolButton5.OriginalImage = ((System.Drawing.Image)(resources.GetObject("coolButton5.OriginalImage")));
            this.coolButton5.Size = new System.Drawing.Size(135, 131);
            this.coolButton5.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton5.TabIndex = 5;
            this.coolButton5.Click += new System.EventHandler(this.amusementCoolButton_Click);
            // 
            // coolButton4
            // 
            this.coolButton4.BorderImage = null;
            this.coolButton4.DisableImage = null;
            this.coolButton4.EnableBtn = true;
            this.coolButton4.Location = new System.Drawing.Point(440, 120);
            this.coolButton4.MouseDownImage = null;
            this.coolButton4.MouseOverImage = null;
            this.coolButton4.Name = "coolButton4";
            this.coolButton4.OriginalImage = ((System.Drawing.Image)(resources.GetObject("coolButton4.OriginalImage")));
            this.coolButton4.Size = new System.Drawing.Size(135, 131);
            this.coolButton4.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton4.TabIndex = 4;
            this.coolButton4.Click += new System.EventHandler(this.newsCoolButton_Click);
            // 
            // coolButton3
            // 
            this.coolButton3.BorderImage = null;
            this.coolButton3.DisableImage = null;
            this.coolButton3.EnableBtn = true;
            this.coolButton3.Location = new System.Drawing.Point(296, 120);
            this.coolButton3.MouseDownImage = null;
            this.coolButton3.MouseOverImage = null;
            this.coolButton3.Name = "coolButton3";
            this.coolButton3.OriginalImage = ((System.Drawing.Image)(resources.GetObject("coolButton3.OriginalImage")));
            this.coolButton3.Size = new System.Drawing.Size(135, 131);
            this.coolButton3.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton3.TabIndex = 3;
            this.coolButton3.Click += new System.EventHandler(this.weatherCoolButton_Click);
            // 
            // coolButton2
            // 
            this.coolButton2.BorderImage = null;
            this.coolButton2.DisableImage = null;
            this.coolButton2.EnableBtn = true;
            this.coolButton2.Location = new System.Drawing.Point(152, 120);
            this.coolButton2.MouseDownImage = null;
            this.coolButton2.MouseOverImage = null;
            this.coolButton2.Name = "coolButton2";
            this.coolButton2.OriginalImage = ((System.Drawing.Image)(resources.GetObject("coolButton2.OriginalImage")));
            this.coolButton2.Size = new System.Drawing.Size(135, 131);
            this.coolButton2.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton2.TabIndex = 2;
            this.coolButton2.Click += new System.EventHandler(this.econCoolButton_Click);
            // 
            // coolButton1
            // 
            this.coolButton1.BorderImage = null;
            this.coolButton1.DisableImage = null;
            this.coolButton1.EnableBtn = true;
            this.coolButton1.Location = new System.Drawing.Point(8, 120);
            this.coolButton1.MouseDownImage = null;
            this.coolButton1.MouseOverImage = null;
            this.coolButton1.Name = "coolButton1";
            this.coolButton1.OriginalImage = ((System.Drawing.Image)(resources.GetObject("coolButton1.OriginalImage")));
            this.coolButton1.Size = new System.Drawing.Size(135, 131);
            this.coolButton1.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton1.TabIndex = 1;
            this.coolButton1.Click += new System.EventHandler(this.coolButton1_Click);
            // 
            // mainPictureBox
            // 
            this.mainPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mainPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("mainPictureBox.Image")));
            this.mainPictureBox.Location = new System.Drawing.Point(0, 0);
            this.mainPictureBox.Name = "mainPictureBox";
            this.mainPictureBox.Size = new System.Drawing.Size(740, 493);
            this.mainPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.mainPictureBox.TabIndex = 0;
            this.mainPictureBox.TabStop = false;
            // 
            // weatherPanel1
            // 
            this.weatherPanel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(204)), ((System.Byte)(234)), ((System.Byte)(254)));
            this.weatherPanel1.Location = new System.Drawing.Point(8, 112);
            this.weatherPanel1.Name = "weatherPanel1";
            this.weatherPanel1.Size = new System.Drawing.Size(720, 344);
            this.weatherPanel1.TabIndex = 17;
            this.weatherPanel1.Visible = false;
            // 
            // sportPanel1
            // 
            this.sportPanel1.AutoScroll = true;
            this.sportPanel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(204)), ((System.Byte)(234)), ((System.Byte)(254)));
            this.sportPanel1.Location = new System.Drawing.Point(8, 112);
            this.sportPanel1.Name = "sportPanel1";
            this.sportPanel1.Size = new System.Drawing.Size(720, 336);
            this.sportPanel1.TabIndex = 16;
            this.sportPanel1.Visible = false;
            // 
            // newsPanel1
            // 
            this.newsPanel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(204)), ((System.Byte)(234)), ((System.Byte)(254)));
            this.newsPanel1.Location = new System.Drawing.Point(8, 112);
            this.newsPanel1.Name = "newsPanel1";
            this.newsPanel1.Size = new System.Drawing.Size(720, 344);
            this.newsPanel1.TabIndex = 15;
            this.newsPanel1.Visible = false;
            // 
            // luckPanel1
            // 
            this.luckPanel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(204)), ((System.Byte)(234)), ((System.Byte)(254)));
            this.luckPanel1.Location = new System.Drawing.Point(8, 112);
            this.luckPanel1.Name = "luckPanel1";
            this.luckPanel1.Size = new System.Drawing.Size(720, 336);
            this.luckPanel1.TabIndex = 13;
            this.luckPanel1.Visible = false;
            // 
            // econPanel1
            // 
            this.econPanel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(204)), ((System.Byte)(234)), ((System.Byte)(254)));
            this.econPanel1.Location = new System.Drawing.Point(8, 112);
            this.econPanel1.Name = "econPanel1";
            this.econPanel1.Size = new System.Drawing.Size(720, 336);
            this.econPanel1.TabIndex = 12;
            this.econPanel1.Visible = false;
            // 
            // amusementPanel1
            // 
            this.amusementPanel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(204)), ((System.Byte)(234)), ((System.Byte)(254)));
            this.amusementPanel1.Location = new System.Drawing.Point(8, 112);
            this.amusementPanel1.Name = "amusementPanel1";
            this.amusementPanel1.Size = new System.Drawing.Size(712, 328);
            this.amusementPanel1.TabIndex = 11;
            this.amusementPanel1.Visible = false;
            // 
            // markSixPanel1
            // 
            this.markSixPanel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(204)), ((System.Byte)(234)), ((System.Byte)(254)));
            this.markSixPanel1.Location = new System.Drawing.Point(8, 112);
            this.markSixPanel1.Name = "markSixPanel1";
            this.markSixPanel1.Size = new System.Drawing.Size(720, 336);
            this.markSixPanel1.TabIndex = 14;
            this.markSixPanel1.Visible = false;
            // 
            // CoolWorldContentPanel
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.mainPanel);
            this.Name = "CoolWorldContentPanel";
            this.Size = new System.Drawing.Size(740, 493);
            this.VisibleChanged += new System.EventHandler(this.CoolWorldContentPanel_VisibleChanged);
            this.mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
		
		private void econCoolButton_Click(object sender, System.EventArgs e)
		{
		}

		private void weatherCoolButton_Click(object sender, System.EventArgs e)
		{
		}

		private void newsCoolButton_Click(object sender, System.EventArgs e)
		{
		}

		private void amusementCoolButton_Click(object sender, System.EventArgs e)
		{
		}

		private void luckCoolButton_Click(object sender, System.EventArgs e)
		{
		}

		private void markSixCoolButton_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// BringToFront is needed besides Visible because sportPanel1 starts behind the picture and
		/// buttons. At (8,112) with height 336 it spans y 112–448, which covers both button rows (y
		/// 120–251 and 272–403).
		/// </summary>
		private void coolButton1_Click(object sender, System.EventArgs e)
		{
			this.sportPanel1.Visible = true ; 
			this.sportPanel1.BringToFront() ; 
		}

        /// <summary>
        /// Unlike AmusementPanel's handlers, this one does not hide anything after the dialog
        /// closes.
        /// </summary>
        private void coolButton7_DoubleClick(object sender, System.EventArgs e)
        {
            SubscriptionSuccessDialog successDialog = new SubscriptionSuccessDialog();
            successDialog.ShowDialog(this);
        }

        private void coolButton8_DoubleClick(object sender, System.EventArgs e)
        {
            SubscriptionSuccessDialog successDialog = new SubscriptionSuccessDialog();
            successDialog.ShowDialog(this);
        }

        private void coolButton10_DoubleClick(object sender, System.EventArgs e)
        {
            SubscriptionSuccessDialog successDialog = new SubscriptionSuccessDialog();
            successDialog.ShowDialog(this);
        }

        /// <summary>
        /// Runs on both hide and show. Clearing all seven panels means the hub always reappears
        /// with its button grid uncovered, whichever panel was open before.
        /// </summary>
        private void CoolWorldContentPanel_VisibleChanged(object sender, System.EventArgs e)
        {
            this.amusementPanel1.Visible = false;
            this.econPanel1.Visible = false;
            this.luckPanel1.Visible = false;
            this.markSixPanel1.Visible = false;
            this.newsPanel1.Visible = false;
            this.sportPanel1.Visible = false;
            this.weatherPanel1.Visible = false;
        }
	}
}
