/*
 * Dialog for editing the listening port and the HTTP-proxy flag, both kept in the "CoOL!" section
 * of Global.ini and mirrored in the shared Global fields. On Load, the saved values are read into
 * Global and shown in the controls. Toggling the checkbox saves its flag at once, while the port
 * is validated and saved only on OK or Enter. OK and Cancel close the form by disposing it. Caught
 * exceptions are shown only when Global.Debug is above zero.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace LormeVik.SetPortNumberForm
{
	public class SetPortNumberDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBoxPortNo;
		private System.Windows.Forms.Label labelPortNo;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnResetPortNo;
		private System.Windows.Forms.CheckBox checkBox1;
		/// <summary>
		/// 設計工具所必須的變數。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SetPortNumberDialog()
		{
			InitializeComponent();
			// Replaces the icon that InitializeComponent set with one taken from the embedded
			// assembly resource.
			this.Icon = new System.Drawing.Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
		}

		/// <summary>
		/// 清除任何使用中的資源。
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

		#region Windows Form 設計工具產生的程式碼
		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SetPortNumberDialog));
			this.btnResetPortNo = new System.Windows.Forms.Button();
			this.textBoxPortNo = new System.Windows.Forms.TextBox();
			this.labelPortNo = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// btnResetPortNo
			// 
			this.btnResetPortNo.Location = new System.Drawing.Point(112, 80);
			this.btnResetPortNo.Name = "btnResetPortNo";
			this.btnResetPortNo.Size = new System.Drawing.Size(38, 21);
			this.btnResetPortNo.TabIndex = 3;
			this.btnResetPortNo.Click += new System.EventHandler(this.btnResetPortNo_Click);
			// 
			// textBoxPortNo
			// 
			this.textBoxPortNo.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.textBoxPortNo.Location = new System.Drawing.Point(111, 21);
			this.textBoxPortNo.MaxLength = 5;
			this.textBoxPortNo.Name = "textBoxPortNo";
			this.textBoxPortNo.Size = new System.Drawing.Size(39, 23);
			this.textBoxPortNo.TabIndex = 0;
			this.textBoxPortNo.Text = "80";
			this.textBoxPortNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.textBoxPortNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPortNo_KeyPress);
			// 
			// labelPortNo
			// 
			this.labelPortNo.BackColor = System.Drawing.SystemColors.Control;
			this.labelPortNo.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.labelPortNo.Location = new System.Drawing.Point(15, 25);
			this.labelPortNo.Name = "labelPortNo";
			this.labelPortNo.Size = new System.Drawing.Size(80, 14);
			this.labelPortNo.TabIndex = 4;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(16, 80);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(38, 21);
			this.btnOK.TabIndex = 1;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(64, 80);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(38, 21);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point(32, 50);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(112, 24);
			this.checkBox1.TabIndex = 5;
			this.checkBox1.Text = "Use HTTP Proxy";
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// SetPortNumberDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(170, 119);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.checkBox1,
																		  this.btnCancel,
																		  this.btnOK,
																		  this.labelPortNo,
																		  this.textBoxPortNo,
																		  this.btnResetPortNo});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetPortNumberDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CoOL!";
			this.Load += new System.EventHandler(this.SetPortNumberDialog_Load);
			this.ResumeLayout(false);

		}
		#endregion
		
		private void SetPortNumberDialog_Load(object sender, System.EventArgs e)
		{
			try
			{
				labelPortNo.Text = Global.Text_Portout;
				string strPortNo;
				strPortNo = Global.ini.IniReadValue("CoOL!","port");

				// Empty and one-character values are skipped. Otherwise only 80..65535 is taken;
				// for example "8080" becomes the port, while "50" leaves the previous Global.port.
				// Non-numeric text makes int.Parse throw, which skips the remaining setup below.
				if(strPortNo.Length>1)
				{
					int intPortNo = int.Parse(strPortNo);				
					if (intPortNo > 79 && intPortNo < 65536)
					{
						Global.port = intPortNo;
					}
				}

				textBoxPortNo.Text = Global.port.ToString();
				btnOK.Text = Global.Text_OK;
				btnCancel.Text = Global.Text_Cancel;
				btnResetPortNo.Text = Global.Text_Reset;
				checkBox1.Text = Global.Text_useHTTP;

				strPortNo = Global.ini.IniReadValue("CoOL!","useHTTP");

				// Only "1" enables the proxy; a missing or other value disables it.
				if(strPortNo == "1" )
				{
					Global.useHTTP = true;
				}
				else
				{
					Global.useHTTP = false;
				}
				// If this changes the checked state, CheckedChanged fires and writes the same flag
				// back to the ini file.
				checkBox1.Checked = Global.useHTTP;
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0 )
				{
					System.Windows.Forms.MessageBox.Show("SetPortNumberDialog_Load : " + ex.ToString());
				}
			}
		}

		private void btnResetPortNo_Click(object sender, System.EventArgs e)
		{
			try
			{
				textBoxPortNo.Text = "80";
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0 )
				{
					System.Windows.Forms.MessageBox.Show("btnResetPortNo_Click : " + ex.ToString());
				}
			}
		}

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox1.Checked)
			{
				Global.ini.IniWriteValue("CoOL!","useHTTP", "1");
			}
			else
			{
				Global.ini.IniWriteValue("CoOL!","useHTTP", "0");
			}
			Global.useHTTP = checkBox1.Checked;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// With empty text nothing happens and the dialog stays open.
			if(textBoxPortNo.Text!=null && textBoxPortNo.Text != string.Empty)
			{
				try
				{
					// Non-integer text saves nothing, but the finally block still closes the
					// dialog.
					if(Global.IsIntegerNumber(textBoxPortNo.Text))
					{
						int intPortNo = int.Parse(textBoxPortNo.Text);
						// Out-of-range input falls back to 80. MaxLength 5 allows "99999", which
						// is reset to 80 and saved as 80.
						if (intPortNo >= 80 && intPortNo <= 65535)
						{
							Global.port = intPortNo;
						}
						else
						{
							textBoxPortNo.Text = "80";
							Global.port = 80;
						}
						Global.ini.IniWriteValue("CoOL!","port",Global.port.ToString());
					}
				}
				catch(Exception ex)
				{
					if (Global.Debug > 0 )
					{
						System.Windows.Forms.MessageBox.Show("btnOK_Click : " + ex.ToString());
					}
				}
				finally
				{
					// Runs on every path through the try, including after an exception.
					this.Dispose();
				}
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Dispose();
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0 )
				{
					System.Windows.Forms.MessageBox.Show("btnCancel_Click : " + ex.ToString());
				}
			}
		}

		private void textBoxPortNo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				// 13 is the Enter key; marking it handled stops the default key processing, and OK
				// is run instead.
				if(e.KeyChar == 13)
				{
					e.Handled = true;
					btnOK_Click(null, null);
				}
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0 )
				{
					System.Windows.Forms.MessageBox.Show("textBoxPortNo_KeyPress : " + ex.ToString());
				}
			}
		}

		protected override void WndProc(ref Message m)
		{
			try
			{
				switch(m.Msg)
				{
					// 17 is WM_QUERYENDSESSION, sent when Windows ends the session. The process
					// exits at once instead of passing the message on.
					case 17:
						System.Environment.Exit(0);
						break;
					default:
						break;
				}
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0 )
				{
					System.Windows.Forms.MessageBox.Show("WndProc: " + ex.ToString());
				}
			}
			finally
			{
				//將訊息轉交預設的視窗函式(DefWndProc)
				base.WndProc (ref m);
			}
		}
	}
}
