/*
 * A dialog for choosing a target size for resizing or cropping a picture, in pixels or as a
 * percent of the original. The constructor loads the last-used text from Global.ini. Preset
 * buttons, the Keep Ratio box and every key release in a text box keep the pixel and percent boxes
 * in step through setPixel or setPercentage, and each of those ends in checkBounds. OK saves the
 * typed text to the ini, clamps it, parses it into width and height and disposes the form. Cancel,
 * Escape or closing the window leaves cancel true.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LormeVik.ImageViewer
{
	/// <summary>
	/// Summary description for SizeForm.
	/// </summary>
	public class SizeForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton640;
		private System.Windows.Forms.RadioButton radioButton720;
		private System.Windows.Forms.RadioButton radioButton800;
		private System.Windows.Forms.RadioButton radioButton1024;
		private System.Windows.Forms.RadioButton radioButton1280;
		private System.Windows.Forms.RadioButton radioButton1600;
		private System.Windows.Forms.Label labelWidth;
		private System.Windows.Forms.Label labelHeight;
		private System.Windows.Forms.TextBox textBoxWidth;
		private System.Windows.Forms.CheckBox checkBoxKeepRatio;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton radioButton400;
		private System.Windows.Forms.RadioButton radioButton300;
		private System.Windows.Forms.RadioButton radioButton200;
		private System.Windows.Forms.RadioButton radioButton75;
		private System.Windows.Forms.RadioButton radioButton50;
		private System.Windows.Forms.RadioButton radioButton25;
		private System.Windows.Forms.Label labelWidth2;
		private System.Windows.Forms.Label labelHeight2;
		private System.Windows.Forms.TextBox textBoxHeight;
		private System.Windows.Forms.TextBox textBoxWidth2;
		private System.Windows.Forms.TextBox textBoxHeight2;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// reSizemode true means resize and false means crop. It and originalSize must be set
		/// before the dialog is shown, since every ratio and limit uses them.
		/// </summary>
		public bool cancel, reSizemode;
		/// <summary>
		/// These are the results after OK. setPercentage also writes them while the user edits, so
		/// they only hold the final answer once buttonOK_Click has reset and re-parsed them.
		/// </summary>
		public int width, height;
		/// <summary>
		/// This is the divisor of every pixel-to-percent and ratio calculation in the form.
		/// </summary>
		public Size originalSize;

		/// <summary>
		/// w x h is the picture's size; resizeMode false asks for a crop size. The last values come
		/// back from the ini.
		/// </summary>
		public SizeForm(int w, int h, bool resizeMode)
		{
			// The text boxes are created here, so this call must come before any ini value is
			// written into them.
			InitializeComponent();
			originalSize = new Size(w, h);
			reSizemode = resizeMode;
			// Only buttonOK_Click sets this to false, so any other way of closing reports a
			// cancel.
			cancel = true;
			this.Text = reSizemode ? Global.Text_Filesize : Global.ToolTips_crop;
			// Crop mode uses the same two pixel boxes under the CropX and CropY keys. The percent
			// boxes are loaded only in resize mode.
			this.textBoxWidth.Text = Global.ini.IniReadValue("ImageViewer", reSizemode ? "SizeW" : "CropX");
			this.textBoxHeight.Text = Global.ini.IniReadValue("ImageViewer", reSizemode ? "SizeH" : "CropY");
			if (reSizemode)
			{
				this.textBoxWidth2.Text = Global.ini.IniReadValue("ImageViewer", "SizeWP");
				this.textBoxHeight2.Text = Global.ini.IniReadValue("ImageViewer", "SizeHP");
			}
		}


		/// <summary>
		/// OK and Cancel both call this directly to close the dialog.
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.textBoxHeight = new System.Windows.Forms.TextBox();
			this.textBoxWidth = new System.Windows.Forms.TextBox();
			this.labelHeight = new System.Windows.Forms.Label();
			this.labelWidth = new System.Windows.Forms.Label();
			this.radioButton1600 = new System.Windows.Forms.RadioButton();
			this.radioButton1280 = new System.Windows.Forms.RadioButton();
			this.radioButton1024 = new System.Windows.Forms.RadioButton();
			this.radioButton800 = new System.Windows.Forms.RadioButton();
			this.radioButton720 = new System.Windows.Forms.RadioButton();
			this.radioButton640 = new System.Windows.Forms.RadioButton();
			this.checkBoxKeepRatio = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.textBoxHeight2 = new System.Windows.Forms.TextBox();
			this.labelHeight2 = new System.Windows.Forms.Label();
			this.textBoxWidth2 = new System.Windows.Forms.TextBox();
			this.labelWidth2 = new System.Windows.Forms.Label();
			this.radioButton400 = new System.Windows.Forms.RadioButton();
			this.radioButton300 = new System.Windows.Forms.RadioButton();
			this.radioButton200 = new System.Windows.Forms.RadioButton();
			this.radioButton75 = new System.Windows.Forms.RadioButton();
			this.radioButton50 = new System.Windows.Forms.RadioButton();
			this.radioButton25 = new System.Windows.Forms.RadioButton();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.textBoxHeight,
																					this.textBoxWidth,
																					this.labelHeight,
																					this.labelWidth,
																					this.radioButton1600,
																					this.radioButton1280,
																					this.radioButton1024,
																					this.radioButton800,
																					this.radioButton720,
																					this.radioButton640});
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(296, 104);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Pixel";
			// 
			// textBoxHeight
			// 
			this.textBoxHeight.Location = new System.Drawing.Point(232, 42);
			this.textBoxHeight.Name = "textBoxHeight";
			this.textBoxHeight.Size = new System.Drawing.Size(48, 20);
			this.textBoxHeight.TabIndex = 9;
			this.textBoxHeight.Text = "";
			this.textBoxHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
			this.textBoxHeight.Leave += new System.EventHandler(this.textBoxHeight_Leave);
			this.textBoxHeight.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyUp);
			// 
			// textBoxWidth
			// 
			this.textBoxWidth.Location = new System.Drawing.Point(232, 17);
			this.textBoxWidth.Name = "textBoxWidth";
			this.textBoxWidth.Size = new System.Drawing.Size(48, 20);
			this.textBoxWidth.TabIndex = 8;
			this.textBoxWidth.Text = "";
			this.textBoxWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
			this.textBoxWidth.Leave += new System.EventHandler(this.textBoxWidth_Leave);
			this.textBoxWidth.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyUp);
			// 
			// labelHeight
			// 
			this.labelHeight.Location = new System.Drawing.Point(200, 45);
			this.labelHeight.Name = "labelHeight";
			this.labelHeight.Size = new System.Drawing.Size(48, 16);
			this.labelHeight.TabIndex = 7;
			this.labelHeight.Text = "Height";
			// 
			// labelWidth
			// 
			this.labelWidth.Location = new System.Drawing.Point(200, 21);
			this.labelWidth.Name = "labelWidth";
			this.labelWidth.Size = new System.Drawing.Size(48, 16);
			this.labelWidth.TabIndex = 6;
			this.labelWidth.Text = "Width";
			// 
			// radioButton1600
			// 
			this.radioButton1600.Location = new System.Drawing.Point(88, 64);
			this.radioButton1600.Name = "radioButton1600";
			this.radioButton1600.Size = new System.Drawing.Size(80, 24);
			this.radioButton1600.TabIndex = 5;
			this.radioButton1600.Text = "1600x1200";
			this.radioButton1600.Click += new System.EventHandler(this.radioButton_Click);
			// 
			// radioButton1280
			// 
			this.radioButton1280.Location = new System.Drawing.Point(88, 40);
			this.radioButton1280.Name = "radioButton1280";
			this.radioButton1280.Size = new System.Drawing.Size(80, 24);
			this.radioButton1280.TabIndex = 4;
			this.radioButton1280.Text = "1280x1024";
			this.radioButton1280.Click += new System.EventHandler(this.radioButton_Click);
			// 
			// radioButton1024
			// 
			this.radioButton1024.Location = new System.Drawing.Point(88, 16);
			this.radioButton1024.Name = "radioButton1024";
			this.radioButton1024.Size = new System.Drawing.Size(72, 24);
			this.radioButton1024.TabIndex = 3;
			this.radioButton1024.Text = "1024x768";
			this.radioButton1024.Click += new System.EventHandler(this.radioButton_Click);
			// 
			// radioButton800
			// 
			this.radioButton800.Location = new System.Drawing.Point(8, 64);
			this.radioButton800.Name = "radioButton800";
			this.radioButton800.Size = new System.Drawing.Size(72, 24);
			this.radioButton800.TabIndex = 2;
			this.radioButton800.Text = "800x600";
			this.radioButton800.Click += new System.EventHandler(this.radioButton_Click);
			// 
			// radioButton720
			// 
			this.radioButton720.Location = new System.Drawing.Point(8, 40);
			this.radioButton720.Name = "radioButton720";
			this.radioButton720.Size = new System.Drawing.Size(72, 24);
			this.radioButton720.TabIndex = 1;
			this.radioButton720.Text = "720x576";
			this.radioButton720.Click += new System.EventHandler(this.radioButton_Click);
			// 
			// radioButton640
			// 
			this.radioButton640.Location = new System.Drawing.Point(8, 16);
			this.radioButton640.Name = "radioButton640";
			this.radioButton640.Size = new System.Drawing.Size(72, 24);
			this.radioButton640.TabIndex = 0;
			this.radioButton640.Text = "640x480";
			this.radioButton640.Click += new System.EventHandler(this.radioButton_Click);
			// 
			// checkBoxKeepRatio
			// 
			this.checkBoxKeepRatio.Location = new System.Drawing.Point(8, 244);
			this.checkBoxKeepRatio.Name = "checkBoxKeepRatio";
			this.checkBoxKeepRatio.TabIndex = 10;
			this.checkBoxKeepRatio.Text = "Keep Ratio";
			this.checkBoxKeepRatio.CheckedChanged += new System.EventHandler(this.checkBoxKeepRatio_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.textBoxHeight2,
																					this.labelHeight2,
																					this.textBoxWidth2,
																					this.labelWidth2,
																					this.radioButton400,
																					this.radioButton300,
																					this.radioButton200,
																					this.radioButton75,
																					this.radioButton50,
																					this.radioButton25});
			this.groupBox2.Location = new System.Drawing.Point(8, 128);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(296, 104);
			this.groupBox2.TabIndex = 11;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Percent";
			// 
			// textBoxHeight2
			// 
			this.textBoxHeight2.Location = new System.Drawing.Point(232, 41);
			this.textBoxHeight2.Name = "textBoxHeight2";
			this.textBoxHeight2.Size = new System.Drawing.Size(42, 20);
			this.textBoxHeight2.TabIndex = 11;
			this.textBoxHeight2.Text = "";
			this.textBoxHeight2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
			this.textBoxHeight2.Leave += new System.EventHandler(this.textBoxHeight2_Leave);
			this.textBoxHeight2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyUp);
			// 
			// labelHeight2
			// 
			this.labelHeight2.Location = new System.Drawing.Point(201, 44);
			this.labelHeight2.Name = "labelHeight2";
			this.labelHeight2.Size = new System.Drawing.Size(91, 16);
			this.labelHeight2.TabIndex = 10;
			this.labelHeight2.Text = "Height                    %";
			// 
			// textBoxWidth2
			// 
			this.textBoxWidth2.Location = new System.Drawing.Point(232, 17);
			this.textBoxWidth2.Name = "textBoxWidth2";
			this.textBoxWidth2.Size = new System.Drawing.Size(42, 20);
			this.textBoxWidth2.TabIndex = 8;
			this.textBoxWidth2.Text = "";
			this.textBoxWidth2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
			this.textBoxWidth2.Leave += new System.EventHandler(this.textBoxWidth2_Leave);
			this.textBoxWidth2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyUp);
			// 
			// labelWidth2
			// 
			this.labelWidth2.Location = new System.Drawing.Point(201, 21);
			this.labelWidth2.Name = "labelWidth2";
			this.labelWidth2.Size = new System.Drawing.Size(91, 16);
			this.labelWidth2.TabIndex = 6;
			this.labelWidth2.Text = "Width                     %";
			// 
			// radioButton400
			// 
			this.radioButton400.Location = new System.Drawing.Point(88, 64);
			this.radioButton400.Name = "radioButton400";
			this.radioButton400.Size = new System.Drawing.Size(80, 24);
			this.radioButton400.TabIndex = 5;
			this.radioButton400.Text = "400%";
			this.radioButton400.Click += new System.EventHandler(this.radioButton_Click);
			// 
			// radioButton300
			// 
			this.radioButton300.Location = new System.Drawing.Point(88, 40);
			this.radioButton300.Name = "radioButton300";
			this.radioButton300.Size = new System.Drawing.Size(80, 24);
			this.radioButton300.TabIndex = 4;
			this.radioButton300.Text = "300%";
			this.radioButton300.Click += new System.EventHandler(this.radioButton_Click);
			// 
			// radioButton200
			// 
			this.radioButton200.Location = new System.Drawing.Point(88, 16);
			this.radioButton200.Name = "radioButton200";
			this.radioButton200.Size = new System.Drawing.Size(72, 24);
			this.radioButton200.TabIndex = 3;
			this.radioButton200.Text = "200%";
			this.radioButton200.Click += new System.EventHandler(this.radioButton_Click);
			// 
			// radioButton75
			// 
			this.radioButton75.Location = new System.Drawing.Point(8, 64);
			this.radioButton75.Name = "radioButton75";
			this.radioButton75.Size = new System.Drawing.Size(72, 24);
			this.radioButton75.TabIndex = 2;
			this.radioButton75.Text = "75%";
			this.radioButton75.Click += new System.EventHandler(this.radioButton_Click);
			// 
			// radioButton50
			// 
			this.radioButton50.Location = new System.Drawing.Point(8, 40);
			this.radioButton50.Name = "radioButton50";
			this.radioButton50.Size = new System.Drawing.Size(72, 24);
			this.radioButton50.TabIndex = 1;
			this.radioButton50.Text = "50%";
			this.radioButton50.Click += new System.EventHandler(this.radioButton_Click);
			// 
			// radioButton25
			// 
			this.radioButton25.Location = new System.Drawing.Point(8, 16);
			this.radioButton25.Name = "radioButton25";
			this.radioButton25.Size = new System.Drawing.Size(72, 24);
			this.radioButton25.TabIndex = 0;
			this.radioButton25.Text = "25%";
			this.radioButton25.Click += new System.EventHandler(this.radioButton_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(112, 240);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 32);
			this.buttonOK.TabIndex = 12;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(216, 240);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 32);
			this.buttonCancel.TabIndex = 13;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// SizeForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(312, 277);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonCancel,
																		  this.buttonOK,
																		  this.groupBox1,
																		  this.groupBox2,
																		  this.checkBoxKeepRatio});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SizeForm";
			this.Text = "Resize/Crop";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
#endregion

		#region Button Events
		/// <summary>
		/// ProcessCmdKey also calls this with null arguments when Enter is pressed.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			if(reSizemode) {
				Global.ini.IniWriteValue("ImageViewer", "SizeW", this.textBoxWidth.Text);
				Global.ini.IniWriteValue("ImageViewer", "SizeH", this.textBoxHeight.Text);
				Global.ini.IniWriteValue("ImageViewer", "SizeWP", this.textBoxWidth2.Text);
				Global.ini.IniWriteValue("ImageViewer", "SizeHP", this.textBoxHeight2.Text);
			} else {
				Global.ini.IniWriteValue("ImageViewer", "CropX", this.textBoxWidth.Text);
				Global.ini.IniWriteValue("ImageViewer", "CropY", this.textBoxHeight.Text);
			}

			// Settings are written before clamping, so the stored text is what the user typed, not
			// the clamped value.
			checkBounds();

			// The results are re-read from the clamped boxes. An empty or unparsable box leaves
			// the value at 0.
			width = 0;
			height = 0;

			try {
				if(this.textBoxWidth.Text.Length > 0) {
					// checkBounds has already run, so in resize mode a box that failed to parse
					// there now reads "1" and gives 1. In crop mode the bad text is left as it
					// was, int.Parse throws again, and the value stays 0.
					width = int.Parse(this.textBoxWidth.Text);
				}
			} catch {
				
			}

			try {
				if(this.textBoxHeight.Text.Length > 0) {
					height = int.Parse(this.textBoxHeight.Text);
				}
			} catch {
				
			}

			// The caller reads cancel, width and height after the form is disposed.
			cancel = false;
			this.Dispose();
		}
		/// <summary>
		/// Escape reaches this through ProcessCmdKey with null arguments.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			cancel = true;
			this.Dispose();
		}
		private void radioButton_Click(object sender, System.EventArgs e)
		{
			try {
				// Percent presets pass the same value for both sides, so they keep the aspect
				// ratio whatever the checkbox says. Pixel presets pass calRatio false, so their
				// fixed height is used even when Keep Ratio is on.
				if(sender == radioButton25)
					setPercentage(25, 25, "", "");
				else if(sender == radioButton50)
					setPercentage(50, 50, "", "");
				else if(sender == radioButton75)
					setPercentage(75, 75, "", "");
				else if(sender == radioButton200)
					setPercentage(200, 200, "", "");
				else if(sender == radioButton300)
					setPercentage(300, 300, "", "");
				else if(sender == radioButton400)
					setPercentage(400, 400, "", "");
				else if(sender == radioButton640)
					setPixel(640, 480, false);
				else if(sender == radioButton720)
					setPixel(720, 576, false);
				else if(sender == radioButton800)
					setPixel(800, 600, false);
				else if(sender == radioButton1024)
					setPixel(1024, 768, false);
				else if(sender == radioButton1280)
					setPixel(1280, 1024, false);
				else if(sender == radioButton1600)
					setPixel(1600, 1200, false);
			} catch(Exception err) {
				if(Global.Debug > 0) MessageBox.Show("radioButton_Click: " + err.ToString());
			}
		}
		private void checkBoxKeepRatio_CheckedChanged(object sender, System.EventArgs e)
		{
			try {
				// While Keep Ratio is on, only the width percent can be edited, and it is applied
				// to both sides.
				this.textBoxHeight2.Enabled = !this.checkBoxKeepRatio.Checked;
				if(this.checkBoxKeepRatio.Checked && this.textBoxWidth2.Text.Length > 0) {
					// Both strings are the width percent, so a 50/80 pair becomes 50/50 and both
					// pixel boxes are recomputed from it.
					setPercentage(0, 0, this.textBoxWidth2.Text, this.textBoxWidth2.Text);
				}
			} catch(Exception err) {
				if(Global.Debug > 0) MessageBox.Show("checkBoxKeepRatio_CheckedChanged: " + err.ToString());
			}
		}
		#endregion
		#region TextBox Events
		private void textBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try {
				// Only digits and control keys such as Backspace reach the box. Enter is swallowed
				// as well.
				if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar)) {
					e.Handled = true;
				} else if (e.KeyChar == '\r') {
					// '\r' counts as a control character and would pass the first test, so this
					// branch is what blocks Enter.
					e.Handled = true;
				}
			} catch(Exception err) {
				if(Global.Debug > 0) MessageBox.Show("textBox_KeyPress: " + err.ToString());
			}
		}
		/// <summary>
		/// Calls the Leave handlers with a null sender on every key release. The null sender stops
		/// an empty box from being refilled with a default while the user is still typing.
		/// </summary>
		private void textBox_KeyUp(object sender, KeyEventArgs e)
		{
			// KeyUp fires after the KeyPress filter, so the box already holds the edited text when
			// the handler reads it.
			if(sender == textBoxWidth)
				textBoxWidth_Leave(null, null);
			else if(sender == textBoxHeight)
				textBoxHeight_Leave(null, null);
			else if(sender == textBoxWidth2)
				textBoxWidth2_Leave(null, null);
			else if(sender == textBoxHeight2)
				textBoxHeight2_Leave(null, null);
		}
		
		private void textBoxWidth_Leave(object sender, System.EventArgs e)
		{
			try {
				// In crop mode an empty pixel box clears its percent partner and returns, leaving
				// the other side untouched.
				if (this.textBoxWidth.Text.Length < 1) {
					// Resize mode refills an empty box with the original width on a real leave.
					// Crop mode clears the matching percent box and stops.
					if(reSizemode) {
						if(sender == null)
							return;
						this.textBoxWidth.Text = originalSize.Width.ToString();
					} else {
						this.textBoxWidth2.Text = "";
						return;
					}
				}

				// In resize mode an empty height takes the width text first. Keep Ratio or
				// setPixel may then replace it.
				if (this.textBoxHeight.Text.Length < 1 && reSizemode) {
					this.textBoxHeight.Text = this.textBoxWidth.Text;
				}
	
				if (checkBoxKeepRatio.Checked) {
					// For example, an original of 1600x1200 with width 800 gives ratio 0.5 and
					// height 600.
					double ratio = (float) int.Parse(this.textBoxWidth.Text) / (float) originalSize.Width;
					int newHeight = (int)(originalSize.Height * ratio);
					setPixel(int.Parse(this.textBoxWidth.Text), newHeight, false);
				} else if (this.textBoxHeight.Text.Length > 0) {
					// Without Keep Ratio both typed values are kept, and only the percent boxes
					// are refreshed and the pixel boxes clamped.
					setPixel(int.Parse(this.textBoxWidth.Text), int.Parse(this.textBoxHeight.Text), true);
				}
			} catch(Exception err) {
				if(Global.Debug > 0) MessageBox.Show("textBoxWidth_Leave: " + err.ToString());
			}
		}
		
		private void textBoxHeight_Leave(object sender, System.EventArgs e)
		{
			try {
				if (this.textBoxHeight.Text.Length < 1) {
					if(reSizemode) {
						if(sender == null)
							return;
						this.textBoxHeight.Text = originalSize.Height.ToString();
					} else {
						this.textBoxHeight2.Text = "";
						return;
					}
				}
	
				if (this.textBoxWidth.Text.Length < 1 && reSizemode) {
					this.textBoxWidth.Text = this.textBoxHeight.Text;
				}
	
				if (checkBoxKeepRatio.Checked) {
					// For example, a 1600x1200 original with height 300 gives ratio 0.25 and width
					// 400.
					double ratio = (float) int.Parse(this.textBoxHeight.Text) / (float) originalSize.Height;
					int newWidth = (int)(originalSize.Width * ratio);
					setPixel(newWidth, int.Parse(textBoxHeight.Text), false);
				} else if (this.textBoxWidth.Text.Length > 0) {
					setPixel(int.Parse(this.textBoxWidth.Text), int.Parse(this.textBoxHeight.Text), true);
				}
			} catch(Exception err) {
				if(Global.Debug > 0) MessageBox.Show("textBoxHeight_Leave: " + err.ToString());
			}
		}

		private void textBoxWidth2_Leave(object sender, System.EventArgs e)
		{
			if (this.textBoxWidth2.Text.Length < 1) {
				if(reSizemode) {
					// A null sender comes from KeyUp, so the box stays empty while the user types.
					// A real leave restores 100%.
					if(sender == null)
						return;
					this.textBoxWidth2.Text = "100";
				} else {
					this.textBoxWidth.Text = "";
					return;
				}
			}
			
			// Keep Ratio forces the height percent to follow the width percent.
			if (this.checkBoxKeepRatio.Checked || (this.textBoxHeight2.Text.Length < 1 && reSizemode)) {
				this.textBoxHeight2.Text = this.textBoxWidth2.Text;
			}

			// The percent drives the pixel boxes through setPercentage, which converts back with
			// integer division. So 33% of 1000 gives 330, even if a pixel value was typed before.
			setPercentage(0, 0, this.textBoxWidth2.Text, this.textBoxHeight2.Text);
		}
		
		private void textBoxHeight2_Leave(object sender, System.EventArgs e)
		{
			if (this.textBoxHeight2.Text.Length < 1) {
				if(reSizemode) {
					if(sender == null)
						return;
					this.textBoxHeight2.Text = "100";
				} else {
					this.textBoxHeight.Text = "";
					return;
				}
			}
	
			// In resize mode an empty width percent copies the height percent before both are
			// applied.
			if (this.textBoxWidth2.Text.Length < 1 && reSizemode) {
				this.textBoxWidth2.Text = this.textBoxHeight2.Text;
			}
			setPercentage(0, 0, textBoxWidth2.Text, this.textBoxHeight2.Text);
		}
		#endregion

		/// <summary>
		/// Writes a pixel size and derives both percentages from originalSize. calRatio asks for h
		/// to be replaced by the height that keeps the original aspect ratio, but only while Keep
		/// Ratio is checked.
		/// </summary>
		private void setPixel(int w, int h, bool calRatio)
		{
			try {
				if (calRatio && checkBoxKeepRatio.Checked) {
					double ratio = (float) w / (float) originalSize.Width;
					h = (int)(originalSize.Height * ratio);
				}
				
				this.textBoxWidth.Text = w.ToString();
				this.textBoxHeight.Text = h.ToString();
				// Percentages are truncated, so 799 of 1600 shows as 49.
				this.textBoxWidth2.Text = ((int)((float) w  / (float) originalSize.Width * 100)).ToString();
				// With Keep Ratio on, the height percent always mirrors the width percent.
				if (this.checkBoxKeepRatio.Checked) {
					textBoxHeight2.Text = textBoxWidth2.Text;
				} else {
					// For example, an 800x300 size of a 1600x1200 original gives 50 and 25.
					textBoxHeight2.Text = ((int)((float) h  / (float) originalSize.Height * 100)).ToString();
				}
				
				// Clamping happens after the percentages are written, so the boxes can disagree.
				// In resize mode, 5000 pixels of a 1000-pixel original shows 500% beside a width
				// of 4096.
				checkBounds();
			} catch(Exception err) {
				if(Global.Debug > 0) MessageBox.Show("setPixel: " + err.ToString());
			}
		}
		
		/// <summary>
		/// A w or h of 0 means the percent is taken from ww or hh. An empty string leaves it at 0,
		/// the computed size is 0, and that pixel box keeps its old text.
		/// </summary>
		private void setPercentage(int w, int h, string ww, string hh)
		{
			try {
				// Preset percents are positive and are written as they are. A 0 selects the string
				// arguments instead.
				if (w > 0) {
					this.textBoxWidth2.Text = w.ToString();
				} else {
					this.textBoxWidth2.Text = ww;
					if(ww.Length > 0)
						w = int.Parse(ww);
				}
				if (h > 0) {
					this.textBoxHeight2.Text = h.ToString();
				} else {
					this.textBoxHeight2.Text = hh;
					if(hh.Length > 0)
						h = int.Parse(hh);
				}
				
				// For example, a 1600x1200 original at 25% gives 400x300, using integer division.
				width = originalSize.Width * w / 100;
				height = originalSize.Height * h / 100;
				
				// Only positive results are written. For example, 1% of a 50-pixel side gives 0,
				// and the old pixel text stays.
				if (width > 0)
					this.textBoxWidth.Text = width.ToString();
				if (height > 0)
					this.textBoxHeight.Text = height.ToString();
				checkBounds();
			} catch(Exception err) {
				if(Global.Debug > 0) MessageBox.Show("setPercentage: " + err.ToString());
			}
		}
		
		private void checkBounds()
		{
			try {
				// A failed parse leaves 0, which resize mode raises to "1" and crop mode leaves
				// unchanged.
				int w = 0;
				int h = 0;
				// Both parses share one try, so if the width text fails to parse, h also stays 0.
				try {
					w = int.Parse(this.textBoxWidth.Text);
					h = int.Parse(this.textBoxHeight.Text);
				} catch {
				}
	
				// Crop mode caps each side at the original image size. Resize mode caps at
				// 4096x3072 and raises values below 1 to 1. Each check only rewrites the text box.
				if (!reSizemode && w > originalSize.Width)
					this.textBoxWidth.Text = originalSize.Width.ToString();
				else if (w > 4096)
					this.textBoxWidth.Text = "4096";
				else if (reSizemode && w < 1)
					this.textBoxWidth.Text = "1";
				
				// The else-if order means that in crop mode the 4096 and 3072 caps still apply to
				// values within an original larger than those limits.
				if (!reSizemode && h > originalSize.Height)
					this.textBoxHeight.Text = originalSize.Height.ToString();
				else if (h > 3072)
					this.textBoxHeight.Text = "3072";
				else if (reSizemode && h < 1)
					this.textBoxHeight.Text = "1";
			} catch(Exception err) {
				if(Global.Debug > 0) MessageBox.Show("checkBounds: " + err.ToString());
			}
		}

		/// <summary>
		/// Intercepts WM_KEYDOWN (0x100) and WM_SYSKEYDOWN (0x104) so Enter acts as OK and Escape
		/// as Cancel from any control, before the focused text box sees the key.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// keyData includes modifier keys, so Ctrl+Enter or Shift+Escape match neither case and
			// go to the base handler.
			if (msg.Msg == Global.WM_KEYDOWN || msg.Msg == Global.WM_SYSKEYDOWN) {
				switch (keyData) {
					case Keys.Enter:
						buttonOK_Click(null, null);
						return true;
					case Keys.Escape:
						buttonCancel_Click(null, null);
						return true;
				}
			}

			// All other keys take the normal route, so digits still reach the focused text box and
			// its KeyPress filter.
			return base.ProcessCmdKey (ref msg, keyData);
		}
	}
}
