/*
 * Same design as EconPanel but with two tiles: double-clicking either tile opens a
 * subscription-success dialog modally and hides this panel when it closes, while the home button
 * hides the panel on a single click.
 */
namespace LormeVik.ContentPanels.CoolWorld
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class LuckPanel : System.Windows.Forms.UserControl
	{
        private LormeVik.Library.CoolButton.CoolButton coolButton2;
        private LormeVik.Library.CoolButton.CoolButton coolButton1;
        private LormeVik.Library.CoolButton.CoolButton homeCoolButton;
        /// <summary>
        /// Coloured strip anchored on all four sides that forms the background of the bottom bar;
        /// it is added to Controls last, so the home button and the recipient bar draw above it.
        /// </summary>
        private System.Windows.Forms.Label label1;
        private LormeVik.Library.RecipientBar.RecipientBar recipientBar1;
        
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public LuckPanel()
		{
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LuckPanel));
        this.coolButton2 = new LormeVik.Library.CoolButton.CoolButton();
        this.coolButton1 = new LormeVik.Library.CoolButton.CoolButton();
        this.homeCoolButton = new LormeVik.Library.CoolButton.CoolButton();
        this.label1 = new System.Windows.Forms.Label();
        this.recipientBar1 = new LormeVik.Library.RecipientBar.RecipientBar();
        this.SuspendLayout();
			// 
			// coolButton2
			// 
        this.coolButton2.BorderImage = null;
        this.coolButton2.DisableImage = null;
        this.coolButton2.EnableBtn = true;
        this.coolButton2.Location = new System.Drawing.Point(152, 8);
        this.coolButton2.MouseDownImage = null;
        this.coolButton2.MouseOverImage = null;
        this.coolButton2.Name = "coolButton2";
        this.coolButton2.OriginalImage = ((System.Drawing.Image)(resources.GetObject("coolButton2.OriginalImage")));
        this.coolButton2.Size = new System.Drawing.Size(133, 130);
        this.coolButton2.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
        this.coolButton2.TabIndex = 4;
        this.coolButton2.DoubleClick += new System.EventHandler(this.coolButton2_DoubleClick);
			// 
			// coolButton1
			// 
        this.coolButton1.BorderImage = null;
        this.coolButton1.DisableImage = null;
        this.coolButton1.EnableBtn = true;
        this.coolButton1.Location = new System.Drawing.Point(8, 8);
        this.coolButton1.MouseDownImage = null;
        this.coolButton1.MouseOverImage = null;
        this.coolButton1.Name = "coolButton1";
        this.coolButton1.OriginalImage = ((System.Drawing.Image)(resources.GetObject("coolButton1.OriginalImage")));
        this.coolButton1.Size = new System.Drawing.Size(133, 130);
        this.coolButton1.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
        this.coolButton1.TabIndex = 3;
        this.coolButton1.DoubleClick += new System.EventHandler(this.coolButton1_DoubleClick);
			// 
			// homeCoolButton
			// 
        this.homeCoolButton.BorderImage = null;
        this.homeCoolButton.DisableImage = null;
        this.homeCoolButton.EnableBtn = true;
        this.homeCoolButton.Location = new System.Drawing.Point(8, 296);
        this.homeCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.MouseDownImage")));
        this.homeCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.MouseOverImage")));
        this.homeCoolButton.Name = "homeCoolButton";
        this.homeCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.OriginalImage")));
        this.homeCoolButton.Size = new System.Drawing.Size(67, 30);
        this.homeCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
        this.homeCoolButton.TabIndex = 6;
        this.homeCoolButton.Click += new System.EventHandler(this.homeCoolButton_Click);
			// 
			// label1
			// 
        this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(185)), ((System.Byte)(220)), ((System.Byte)(245)));
        this.label1.Location = new System.Drawing.Point(0, 288);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(560, 40);
        this.label1.TabIndex = 7;
			// 
			// recipientBar1
			// 
        this.recipientBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
        this.recipientBar1.Location = new System.Drawing.Point(80, 288);
        this.recipientBar1.Name = "recipientBar1";
        this.recipientBar1.Size = new System.Drawing.Size(448, 32);
        this.recipientBar1.TabIndex = 9;
			// 
			// LuckPanel
			// 
        this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(204)), ((System.Byte)(234)), ((System.Byte)(254)));
        this.Controls.Add(this.recipientBar1);
        this.Controls.Add(this.homeCoolButton);
        this.Controls.Add(this.coolButton2);
        this.Controls.Add(this.coolButton1);
        this.Controls.Add(this.label1);
        this.Name = "LuckPanel";
			this.Size = new System.Drawing.Size(552, 328);
			this.Load += new System.EventHandler(this.LuckPanel_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void coolButton1_DoubleClick(object sender, System.EventArgs e)
		{
			LormeVik.Dialogs.SubscriptionSuccess.SubscriptionSuccessDialog frm = new LormeVik.Dialogs.SubscriptionSuccess.SubscriptionSuccessDialog();

            // ShowDialog is passed this panel, so the form that holds it owns the dialog; the
            // panel is hidden only after the dialog closes.
            frm.ShowDialog(this);
			this.Visible = false;
		}

		private void coolButton2_DoubleClick(object sender, System.EventArgs e)
		{
			LormeVik.Dialogs.SubscriptionSuccess.SubscriptionSuccessDialog frm = new LormeVik.Dialogs.SubscriptionSuccess.SubscriptionSuccessDialog();

            frm.ShowDialog(this);
			this.Visible = false;
		}

		private void homeCoolButton_Click(object sender, System.EventArgs e)
		{
			this.Visible = false;
		}

		private void LuckPanel_Load(object sender, System.EventArgs e)
		{
			this.Focus();
		}
	}
}
