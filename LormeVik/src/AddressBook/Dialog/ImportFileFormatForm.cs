/*
 * Presents a fixed-size dialog where the user picks the source format for an address-book import
 * from four radio buttons. The choice goes back to the caller through the static
 * AddrBookForm.iFileFormat, not through a DialogResult. The Load handler fills every caption from
 * Global text strings and preselects Excel. OK and Cancel both close the form by disposing it, but
 * only OK writes the field, so after Cancel the caller sees whatever value the field held before.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace LormeVik.AddressBook.Dialog
{
	public class ImportFileFormatForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButtonMSOutlook;
		private System.Windows.Forms.RadioButton radioButtonExcel;
		private System.Windows.Forms.RadioButton radioButtonTXT;
		private System.Windows.Forms.RadioButton radioButtonCSV;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnHelp;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ImportFileFormatForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs after InitializeComponent, so this embedded icon replaces the one the designer
			// loaded from the form's resources.
			this.Icon = new System.Drawing.Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImportFileFormatForm));
			this.radioButtonMSOutlook = new System.Windows.Forms.RadioButton();
			this.radioButtonExcel = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButtonCSV = new System.Windows.Forms.RadioButton();
			this.radioButtonTXT = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// radioButtonMSOutlook
			// 
			this.radioButtonMSOutlook.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Millimeter, ((System.Byte)(0)));
			this.radioButtonMSOutlook.Location = new System.Drawing.Point(24, 160);
			this.radioButtonMSOutlook.Name = "radioButtonMSOutlook";
			this.radioButtonMSOutlook.Size = new System.Drawing.Size(192, 24);
			this.radioButtonMSOutlook.TabIndex = 0;
			// 
			// radioButtonExcel
			// 
			this.radioButtonExcel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Millimeter, ((System.Byte)(0)));
			this.radioButtonExcel.Location = new System.Drawing.Point(24, 40);
			this.radioButtonExcel.Name = "radioButtonExcel";
			this.radioButtonExcel.Size = new System.Drawing.Size(192, 24);
			this.radioButtonExcel.TabIndex = 1;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButtonCSV);
			this.groupBox1.Controls.Add(this.radioButtonTXT);
			this.groupBox1.Controls.Add(this.radioButtonMSOutlook);
			this.groupBox1.Controls.Add(this.radioButtonExcel);
			this.groupBox1.Location = new System.Drawing.Point(48, 24);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(240, 200);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			// 
			// radioButtonCSV
			// 
			this.radioButtonCSV.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Millimeter, ((System.Byte)(0)));
			this.radioButtonCSV.Location = new System.Drawing.Point(24, 119);
			this.radioButtonCSV.Name = "radioButtonCSV";
			this.radioButtonCSV.Size = new System.Drawing.Size(192, 24);
			this.radioButtonCSV.TabIndex = 3;
			// 
			// radioButtonTXT
			// 
			this.radioButtonTXT.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Millimeter, ((System.Byte)(0)));
			this.radioButtonTXT.Location = new System.Drawing.Point(24, 79);
			this.radioButtonTXT.Name = "radioButtonTXT";
			this.radioButtonTXT.Size = new System.Drawing.Size(192, 24);
			this.radioButtonTXT.TabIndex = 2;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(48, 240);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(56, 32);
			this.btnOK.TabIndex = 3;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(232, 240);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(56, 32);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnHelp
			// 
			this.btnHelp.Location = new System.Drawing.Point(140, 240);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(56, 32);
			this.btnHelp.TabIndex = 5;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// ImportFileFormatForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(330, 296);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImportFileFormatForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CoOL!";
			this.Load += new System.EventHandler(this.ImportFileFormatForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void ImportFileFormatForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.groupBox1.Text = Global.Text_SelectImportFileFormat;
				this.radioButtonMSOutlook.Text = Global.Text_ImportMSOutlook;
				this.radioButtonExcel.Text = Global.Text_ImportEXCEL;
				this.radioButtonCSV.Text = Global.Text_ImportCSV;
				this.radioButtonTXT.Text = Global.Text_ImportTXT;
				this.btnOK.Text = Global.Text_OK;
				this.btnHelp.Text = Global.Text_Help;
				this.btnCancel.Text = Global.Text_Cancel;
				// Preselecting Excel means one branch of the OK handler's chain always matches;
				// without it, an untouched dialog would leave iFileFormat unchanged.
				this.radioButtonExcel.Checked =true;
			}
			catch(Exception exp)
			{
				// When Global.Debug is 0 the exception is swallowed, and the form shows with
				// whatever captions were set before the failure.
				if (Global.Debug > 0)
					MessageBox.Show("ImportFileFormatForm_Load : " + exp.ToString());
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Dispose();
			}
			catch(Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("btnCancel_Click : " + exp.ToString());
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The radio buttons share one group box, so at most one is checked; if none is,
				// nothing is written and the field keeps its earlier value.
				if (radioButtonMSOutlook.Checked)
					AddrBookForm.iFileFormat = AddrBookForm.ImportFileFormat.MSOutlook;
				else if (radioButtonExcel.Checked)
					AddrBookForm.iFileFormat = AddrBookForm.ImportFileFormat.EXCEL;
				else if (radioButtonCSV.Checked)
					AddrBookForm.iFileFormat = AddrBookForm.ImportFileFormat.CSV;
				else if (radioButtonTXT.Checked)
					AddrBookForm.iFileFormat = AddrBookForm.ImportFileFormat.TXT;

				this.Dispose();
			}
			catch(Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("btnOK_Click : " + exp.ToString());
			}
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start(Global.URL_HelpPhonebook);
			}
			catch(Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("btnHelp_Click : " + exp.ToString());
			}
		}

		protected override void WndProc(ref Message m)
		{
			try
			{
 				// On message 0x0011 the whole process exits with code 0. Environment.Exit skips
 				// the finally block, so base.WndProc never sees that message, while every other
 				// message reaches the base handler.
 				if (m.Msg == 0x0011)
				{
					Environment.Exit(0);
				}
			}
			catch (Exception se)
			{
				if (Global.Debug > 0)
					MessageBox.Show(": " + se.ToString());
			}
			finally 
			{
				base.WndProc(ref m);
			}	
		}
	}
}
