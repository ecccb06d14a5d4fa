/*
 * Shows a borderless, centred dialog that takes a numeric authentication code and checks it
 * against the number in Global.mobileNo through CooLProtocol1.auth. A good code sets the public
 * authSuccess flag and hides the form. A bad code clears the field and shows an error dialog over
 * this one. Cancel hides the form without touching the flag, so the caller reads the result once
 * the form is no longer visible. The mouse handlers share mouseDown and two position baselines to
 * drag the form. F1 and the resend button open fixed addresses, and a session-end message ends the
 * whole process.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

/* Import Package */
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util;

using LormeVik.Library.CoolButton;

using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer;

using LormeVik.Dialogs.ErrorMessages;
using LormeVik.Dialogs.ErrorMessages.WrongAuthenticationCode;
using LormeVik.INI;



namespace LormeVik.Dialogs.AuthenticationDialog
{
	/// <summary>
	/// Summary description for AuthenticationDialog.
	/// </summary>
	public partial class AuthenticationDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Screen position of the mouse at the last drag step. Together with formPos it forms the
		/// baseline that the next MouseMove measures its offset from.
		/// </summary>
		private System.Drawing.Point MouseCurrrnetPos;
        private System.Drawing.Point MouseNewPos;
        private System.Drawing.Point formPos;
        private System.Drawing.Point formNewPos;
        /// <summary>
        /// Drawn at the form's top-left corner by OnPaint.
        /// </summary>
        private System.Drawing.Bitmap Logo;

        /// <summary>
        /// Windows sends this message when the user session is ending. WndProc watches for it.
        /// </summary>
        private const int WM_QUERYENDSESSION = 0x0011;
        /// <summary>
        /// ProcessCmdKey acts only on these two key-down messages, so key-up messages and Alt
        /// combinations sent as other messages fall through to the base class.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;

        /// <summary>
        /// True only between a left-button press and its release. MouseMove moves the form only
        /// while it is set.
        /// </summary>
        private bool mouseDown = false;
        /// <summary>
        /// Starts false. A successful check sets it true and a failed check sets it false. Cancel
        /// leaves it alone, so a failed try followed by cancel reads false.
        /// </summary>
        public bool authSuccess = false;
		/// <summary>
		/// Accepts at most 10 characters. authCodeTextBox_KeyPress_1 lets only digits and control
		/// keys through.
		/// </summary>
		private System.Windows.Forms.TextBox authCodeTextBox;
        private string username;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox picBoxBgImage;
        private System.Windows.Forms.PictureBox picBoxNotice;
        private CoolButton BtnConfrm;
        private CoolButton BtnCancel;
        private CoolButton BtnResend;
        
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AuthenticationDialog(string username)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Must follow InitializeComponent, which sets its own icon.
            this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
            this.username = username;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not when called from
            // the finalizer.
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

		/// <summary>
		/// The background of the borderless form shows through wherever the painted colour equals
		/// TransparencyKey, SystemColors.Control.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AuthenticationDialog));
            this.authCodeTextBox = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.picBoxBgImage = new System.Windows.Forms.PictureBox();
            this.picBoxNotice = new System.Windows.Forms.PictureBox();
            this.BtnConfrm = new LormeVik.Library.CoolButton.CoolButton();
            this.BtnCancel = new LormeVik.Library.CoolButton.CoolButton();
            this.BtnResend = new LormeVik.Library.CoolButton.CoolButton();
            this.SuspendLayout();
            // 
            // authCodeTextBox
            // 
            this.authCodeTextBox.BackColor = System.Drawing.SystemColors.Desktop;
            this.authCodeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.authCodeTextBox.ForeColor = System.Drawing.Color.White;
            this.authCodeTextBox.Location = new System.Drawing.Point(113, 78);
            this.authCodeTextBox.MaxLength = 10;
            this.authCodeTextBox.Name = "authCodeTextBox";
            this.authCodeTextBox.Size = new System.Drawing.Size(125, 15);
            this.authCodeTextBox.TabIndex = 6;
            this.authCodeTextBox.Text = "";
            this.authCodeTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.authCodeTextBox_KeyPress_1);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(96, 48);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(157, 55);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // picBoxBgImage
            // 
            this.picBoxBgImage.Image = ((System.Drawing.Image)(resources.GetObject("picBoxBgImage.Image")));
            this.picBoxBgImage.Location = new System.Drawing.Point(0, 0);
            this.picBoxBgImage.Name = "picBoxBgImage";
            this.picBoxBgImage.Size = new System.Drawing.Size(350, 225);
            this.picBoxBgImage.TabIndex = 8;
            this.picBoxBgImage.TabStop = false;
            this.picBoxBgImage.Visible = false;
            // 
            // picBoxNotice
            // 
            this.picBoxNotice.Image = ((System.Drawing.Image)(resources.GetObject("picBoxNotice.Image")));
            this.picBoxNotice.Location = new System.Drawing.Point(32, 110);
            this.picBoxNotice.Name = "picBoxNotice";
            this.picBoxNotice.Size = new System.Drawing.Size(285, 35);
            this.picBoxNotice.TabIndex = 11;
            this.picBoxNotice.TabStop = false;
            // 
            // BtnConfrm
            // 
            this.BtnConfrm.BackgroundColor = System.Drawing.Color.Empty;
            this.BtnConfrm.BorderImage = null;
            this.BtnConfrm.DisableImage = null;
            this.BtnConfrm.EnableBtn = true;
            this.BtnConfrm.Location = new System.Drawing.Point(41, 150);
            this.BtnConfrm.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("BtnConfrm.MouseDownImage")));
            this.BtnConfrm.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("BtnConfrm.MouseOverImage")));
            this.BtnConfrm.Name = "BtnConfrm";
            this.BtnConfrm.OriginalImage = ((System.Drawing.Image)(resources.GetObject("BtnConfrm.OriginalImage")));
            this.BtnConfrm.Size = new System.Drawing.Size(90, 55);
            this.BtnConfrm.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.BtnConfrm.TabIndex = 12;
            this.BtnConfrm.ToolTips = "";
            this.BtnConfrm.Click += new System.EventHandler(this.BtnConfrm_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.BackgroundColor = System.Drawing.Color.Empty;
            this.BtnCancel.BorderImage = null;
            this.BtnCancel.DisableImage = null;
            this.BtnCancel.EnableBtn = true;
            this.BtnCancel.Location = new System.Drawing.Point(131, 150);
            this.BtnCancel.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("BtnCancel.MouseDownImage")));
            this.BtnCancel.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("BtnCancel.MouseOverImage")));
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.OriginalImage = ((System.Drawing.Image)(resources.GetObject("BtnCancel.OriginalImage")));
            this.BtnCancel.Size = new System.Drawing.Size(90, 55);
            this.BtnCancel.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.BtnCancel.TabIndex = 13;
            this.BtnCancel.ToolTips = "";
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnResend
            // 
            this.BtnResend.BackgroundColor = System.Drawing.Color.Empty;
            this.BtnResend.BorderImage = null;
            this.BtnResend.DisableImage = null;
            this.BtnResend.EnableBtn = true;
            this.BtnResend.Location = new System.Drawing.Point(221, 150);
            this.BtnResend.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("BtnResend.MouseDownImage")));
            this.BtnResend.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("BtnResend.MouseOverImage")));
            this.BtnResend.Name = "BtnResend";
            this.BtnResend.OriginalImage = ((System.Drawing.Image)(resources.GetObject("BtnResend.OriginalImage")));
            this.BtnResend.Size = new System.Drawing.Size(90, 55);
            this.BtnResend.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.BtnResend.TabIndex = 14;
            this.BtnResend.ToolTips = "";
            this.BtnResend.Click += new System.EventHandler(this.BtnResend_Click);
            // 
            // AuthenticationDialog
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(350, 225);
            this.Controls.Add(this.BtnResend);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnConfrm);
            this.Controls.Add(this.picBoxNotice);
            this.Controls.Add(this.authCodeTextBox);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.picBoxBgImage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AuthenticationDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CoOL!";
            this.TransparencyKey = System.Drawing.SystemColors.Control;
            this.Load += new System.EventHandler(this.AuthenticationFailDialog_Load);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Starts a drag on the left button only, recording the screen position of the mouse and
        /// the form's location as baselines.
        /// </summary>
        private void AuthenticationFailDialog_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mouseDown = true;
                MouseCurrrnetPos = Control.MousePosition;
                formPos = this.Location;
            }
        }

        /// <summary>
        /// Only a left-button release ends the drag.
        /// </summary>
        private void AuthenticationFailDialog_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mouseDown = false;
            }
        }

        private void AuthenticationFailDialog_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (mouseDown == true)
            {
                MouseNewPos = Control.MousePosition;
                // The form moves by the mouse delta since the last event. Example: mouse (100,100)
                // to (110,95) with the form at (200,300) gives (210,295). Both baselines are then
                // reset.
                formNewPos.X = MouseNewPos.X - MouseCurrrnetPos.X + formPos.X;
                formNewPos.Y = MouseNewPos.Y - MouseCurrrnetPos.Y + formPos.Y;
                this.Location = formNewPos;
                formPos = formNewPos;
                MouseCurrrnetPos = MouseNewPos;
            }
        }

        /// <summary>
        /// Logo must be set before the first paint; DrawImage throws on a null image.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) { e.Graphics.DrawImage(Logo, 0, 0); }
        
        /// <summary>
        /// On WM_QUERYENDSESSION the process ends at once with code 0. Any exception from the check
        /// is swallowed, and the finally block passes every other message to the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                if (m.Msg == WM_QUERYENDSESSION)
                {
                    System.Environment.Exit(0);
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

        private void authCodeTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter submits the same way as the confirm button. Handled stops the key reaching the
            // text box.
            if (e.KeyChar == '\r')
            {
                // The null arguments are harmless because BtnConfrm_Click reads neither of them.
                BtnConfrm_Click(null,null);
                e.Handled = true;
            }
        }       

        private void authCodeTextBox_KeyPress_1(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Control characters such as Backspace pass through, so editing still works. A letter
            // such as "a" is marked handled and never appears.
            if (!(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar)))
            {
                e.Handled = true;
            }
        }

        private void BtnConfrm_Click(object sender, EventArgs e)
        {
            // The code is checked against Global.mobileNo. The caller reads authSuccess after the
            // dialog hides.
            if (new CooLProtocol1().auth(Global.mobileNo, authCodeTextBox.Text))
            {
                authSuccess = true;
                // Hides rather than closes, so the form is not disposed and the caller can still
                // read authSuccess.
                Visible = false;
            }
            else
            {
                // The field is cleared first, so the user starts over after the error dialog
                // closes.
                authCodeTextBox.Text = "";
                // Shown modally and owned by this form, so the code field cannot be used until the
                // error dialog closes.
                new WrongAuthenticationCodeDialog(1).ShowDialog(this);  // Show wrong authentication dialog 
                authSuccess = false;
            }
        }

        /// <summary>
        /// Hides the dialog without touching authSuccess.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Visible = false;
        }

        /// <summary>
        /// Nothing is sent from here; the handler only opens the address in Global.URL_Authcode
        /// with its default handler.
        /// </summary>
        private void BtnResend_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the URL with its default handler. Any failure is ignored.
                Process.Start(Global.URL_Authcode);
            }
            catch { }           
        }

        /// <summary>
        /// Handle Keystroke Messages. ProcessCmdKey is called during message preprocessing to handle command keys.
        /// </summary>
        /// <param name="msg">Windows Messag (Keydown or Keyup).</param>
        /// <param name="keyData">Real Keystroke.</param>
        /// <returns>Process the keystroke events</returns>
        protected override bool ProcessCmdKey(ref Message msg, System.Windows.Forms.Keys keyData)
        {
            // Any exception during the check is swallowed, and the key then goes to the base
            // handler.
            try
            {
                // Intercept Key Down Msg.
                if (msg.Msg == WM_KEYDOWN ||
                    msg.Msg == WM_SYSKEYDOWN)
                {
                    // F1 opens the help page, and returning true keeps the key from any further
                    // handling.
                    switch (keyData)
                    {
                        case Keys.F1:
                            popHelpLink();
                            return true;      // Discard this keystroke directly.

                        default:
                            break;
                    }
                }
            }
            catch { }

            // Every other key, and key-up messages, keep their normal handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Opens the help address in Global.URL_HelpmenuConfirmcode. As with resend, a failure to
        /// start the handler is ignored.
        /// </summary>
        private void popHelpLink()
        {
            try
            {
                Process.Start(Global.URL_HelpmenuConfirmcode);
            }
            catch { }
        }
	}
}
