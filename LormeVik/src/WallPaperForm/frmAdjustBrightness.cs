/*
 * A dialog sets brightness and contrast for the WallPaperPanel given to the constructor. Each
 * slider move sends both current values to the panel's adjustBrightnessAndContrast as a preview.
 * OK passes them to applyBrightnessAndContrast, unless both are zero, and then sets DialogResult
 * to OK. The Closing handler reads that result, so any other way out resets the preview to 0 and
 * 0.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LormeVik.WallPaperForm
{
	/// <summary>
	/// Brightness and contrast of the wallpaper: moving a slider previews on the panel, OK applies
	/// the values to the picture, Cancel or closing shows the unchanged picture again.
	/// </summary>
	public class frmAdjustBrightness : System.Windows.Forms.Form
	{
		private WallPaperPanel wallPaperPanel;
		private System.Windows.Forms.Label labelBrightness;
		private System.Windows.Forms.TrackBar trackBarBrightness;
		private System.Windows.Forms.Label labelBrightnessValue;
		private System.Windows.Forms.Label labelContrast;
		private System.Windows.Forms.TrackBar trackBarContrast;
		private System.Windows.Forms.Label labelContrastValue;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The panel may be null; the preview and the closing reset both check for that before
		/// calling it.
		/// </summary>
		public frmAdjustBrightness(WallPaperPanel panel)
		{
			InitializeComponent();
			this.Icon = new System.Drawing.Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
			wallPaperPanel = panel;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.labelBrightness = new System.Windows.Forms.Label();
			this.trackBarBrightness = new System.Windows.Forms.TrackBar();
			this.labelBrightnessValue = new System.Windows.Forms.Label();
			this.labelContrast = new System.Windows.Forms.Label();
			this.trackBarContrast = new System.Windows.Forms.TrackBar();
			this.labelContrastValue = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.trackBarBrightness)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarContrast)).BeginInit();
			this.SuspendLayout();
			// 
			// labelBrightness
			// 
			this.labelBrightness.Location = new System.Drawing.Point(8, 16);
			this.labelBrightness.Name = "labelBrightness";
			this.labelBrightness.Size = new System.Drawing.Size(72, 20);
			this.labelBrightness.TabIndex = 0;
			this.labelBrightness.Text = Global.Text_Brightness;
			// 
			// trackBarBrightness
			// 
			this.trackBarBrightness.LargeChange = 10;
			this.trackBarBrightness.Location = new System.Drawing.Point(80, 8);
			this.trackBarBrightness.Maximum = 100;
			this.trackBarBrightness.Minimum = -100;
			this.trackBarBrightness.Name = "trackBarBrightness";
			this.trackBarBrightness.Size = new System.Drawing.Size(200, 45);
			this.trackBarBrightness.TabIndex = 1;
			this.trackBarBrightness.TickFrequency = 20;
			this.trackBarBrightness.ValueChanged += new System.EventHandler(this.trackBar_ValueChanged);
			// 
			// labelBrightnessValue
			// 
			this.labelBrightnessValue.Location = new System.Drawing.Point(284, 16);
			this.labelBrightnessValue.Name = "labelBrightnessValue";
			this.labelBrightnessValue.Size = new System.Drawing.Size(36, 20);
			this.labelBrightnessValue.TabIndex = 2;
			this.labelBrightnessValue.Text = "0";
			// 
			// labelContrast
			// 
			this.labelContrast.Location = new System.Drawing.Point(8, 64);
			this.labelContrast.Name = "labelContrast";
			this.labelContrast.Size = new System.Drawing.Size(72, 20);
			this.labelContrast.TabIndex = 3;
			this.labelContrast.Text = Global.Text_Contrast;
			// 
			// trackBarContrast
			// 
			this.trackBarContrast.LargeChange = 10;
			this.trackBarContrast.Location = new System.Drawing.Point(80, 56);
			this.trackBarContrast.Maximum = 100;
			this.trackBarContrast.Minimum = -100;
			this.trackBarContrast.Name = "trackBarContrast";
			this.trackBarContrast.Size = new System.Drawing.Size(200, 45);
			this.trackBarContrast.TabIndex = 4;
			this.trackBarContrast.TickFrequency = 20;
			this.trackBarContrast.ValueChanged += new System.EventHandler(this.trackBar_ValueChanged);
			// 
			// labelContrastValue
			// 
			this.labelContrastValue.Location = new System.Drawing.Point(284, 64);
			this.labelContrastValue.Name = "labelContrastValue";
			this.labelContrastValue.Size = new System.Drawing.Size(36, 20);
			this.labelContrastValue.TabIndex = 5;
			this.labelContrastValue.Text = "0";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(156, 112);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.TabIndex = 6;
			this.btnOK.Text = Global.Text_OK;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(237, 112);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = Global.Text_Cancel;
			// 
			// frmAdjustBrightness
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(324, 148);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.labelContrastValue);
			this.Controls.Add(this.trackBarContrast);
			this.Controls.Add(this.labelContrast);
			this.Controls.Add(this.labelBrightnessValue);
			this.Controls.Add(this.trackBarBrightness);
			this.Controls.Add(this.labelBrightness);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAdjustBrightness";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Global.Title_AdjustBrightness;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAdjustBrightness_Closing);
			((System.ComponentModel.ISupportInitialize)(this.trackBarBrightness)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarContrast)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Previews the two values on the panel without changing its picture.
		/// </summary>
		private void trackBar_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The value labels update even when no panel is set.
				labelBrightnessValue.Text = trackBarBrightness.Value.ToString();
				labelContrastValue.Text = trackBarContrast.Value.ToString();
				if (wallPaperPanel != null)
				{
					// Both sliders run from -100 to 100, so the contrast always fits the sbyte
					// range of -128 to 127 (for example, -100 casts to -100).
					wallPaperPanel.adjustBrightnessAndContrast(trackBarBrightness.Value, (sbyte)trackBarContrast.Value);
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("trackBar_ValueChanged: " + exp.ToString());
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// When both values are zero, nothing is applied because the picture would not
				// change. The dialog still closes with OK below.
				if (trackBarBrightness.Value != 0 || trackBarContrast.Value != 0)
				{
					wallPaperPanel.applyBrightnessAndContrast(trackBarBrightness.Value, (sbyte)trackBarContrast.Value);
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("btnOK_Click: " + exp.ToString());
			}
			// Setting DialogResult closes the modal dialog. Because the result is already OK when
			// Closing runs, the applied picture is not reset.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Leaving any way but OK shows the unchanged picture again.
		/// </summary>
		private void frmAdjustBrightness_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// Cancel, Escape (the CancelButton) and the close box all reach this point with a
				// result other than OK.
				if (this.DialogResult != DialogResult.OK && wallPaperPanel != null)
				{
					// Zero brightness and zero contrast preview the picture unchanged.
					wallPaperPanel.adjustBrightnessAndContrast(0, 0);
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("frmAdjustBrightness_Closing: " + exp.ToString());
			}
		}
	}
}
