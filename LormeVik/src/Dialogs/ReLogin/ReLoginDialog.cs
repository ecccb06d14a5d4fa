/*
 * Runs a borderless, shaped login window that checks a mobile number and password, then calls
 * CooLProtocol1.login and branches on the code it returns. The mobile box accepts only digits as
 * they are typed and strips any non-digits when focus leaves it. Pressing Enter in either box runs
 * the same handler as the OK button. Validation runs in a fixed order (mobile length, mobile
 * format through Global, password length) before any network call. On success the credentials are
 * written to Global and to the main form's text boxes, and the main form's loginRetryTimer is
 * started; the loggingNow flag allows only one attempt at a time.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LormeVik.Library.CoolButton;
using LormeVik.Dialogs.ErrorMessages.MobileNumberInCorrect;
using LormeVik.Dialogs.ErrorMessages.MobileNumberTooShort;
using LormeVik.Dialogs.ErrorMessages.CannotConnectToServer;
using LormeVik.Dialogs.ErrorMessages.PasswordTooShort;
using LormeVik.Dialogs.ErrorMessages.AccountDisable;


namespace LormeVik.Dialogs.ReLogin
{
	/// <summary>
	/// 重新登入對話框
	/// </summary>
	public partial class ReLoginDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// All four points are in screen coordinates, read from Control.MousePosition and Location,
		/// so the drag arithmetic stays correct while the form moves under the cursor.
		/// </summary>
		private Point ptMouseCurrentPos;	//目前滑鼠位置
		private Point ptMouseNewPos;		//移動後滑鼠位置
		private Point ptFormPos;			//視窗位置
		private Point ptFormNewPos;			//視窗移動後的位置
		private Bitmap bitmapBgPicture;		//背景圖
		private bool boolMouseDown = false;	//滑鼠正在按下與否的註記
		/// <summary>
		/// Set at the start of a login attempt and cleared on every exit from okCoolButton_Click
		/// after that, including the catch, so a second Enter or click during an attempt returns at
		/// once instead of starting another login.
		/// </summary>
		private bool loggingNow = false;	//是否正在登入
        private TextBox passwordTextBox;
        private TextBox mobileTextBox;
        private CoolButton okCoolButton;
        private CoolButton cancelCoolButton;
		private System.ComponentModel.Container components = null;

        /// <summary>
		/// 建構子
		/// </summary>
		public ReLoginDialog()
		{
			InitializeComponent();
			// The window icon is read from the embedded resource "LormeVik.App.ico" and replaces
			// the icon set in InitializeComponent.
			this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
			
		}

		/// <summary>
		/// 釋放資源
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Initial Windows Form
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReLoginDialog));
            this.okCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.mobileTextBox = new System.Windows.Forms.TextBox();
            this.cancelCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.SuspendLayout();
            // 
            // okCoolButton
            // 
            this.okCoolButton.BorderImage = null;
            this.okCoolButton.DisableImage = null;
            this.okCoolButton.EnableBtn = true;
            this.okCoolButton.Location = new System.Drawing.Point(56, 216);
            this.okCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("okCoolButton.MouseDownImage")));
            this.okCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("okCoolButton.MouseOverImage")));
            this.okCoolButton.Name = "okCoolButton";
            this.okCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("okCoolButton.OriginalImage")));
            this.okCoolButton.Size = new System.Drawing.Size(77, 47);
            this.okCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.okCoolButton.TabIndex = 2;
            this.okCoolButton.ToolTips = "";
            this.okCoolButton.Click += new System.EventHandler(this.okCoolButton_Click);
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.BackColor = System.Drawing.Color.Black;
            this.passwordTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.passwordTextBox.Font = new System.Drawing.Font("PMingLiU", 10F);
            this.passwordTextBox.ForeColor = System.Drawing.Color.White;
            this.passwordTextBox.Location = new System.Drawing.Point(69, 167);
            this.passwordTextBox.MaxLength = 10;
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new System.Drawing.Size(127, 16);
            this.passwordTextBox.TabIndex = 1;
            this.passwordTextBox.Text = "";
            this.passwordTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.passwordTextBox_KeyPress);
            // 
            // mobileTextBox
            // 
            this.mobileTextBox.BackColor = System.Drawing.Color.Black;
            this.mobileTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mobileTextBox.Font = new System.Drawing.Font("PMingLiU", 10F);
            this.mobileTextBox.ForeColor = System.Drawing.Color.White;
            this.mobileTextBox.Location = new System.Drawing.Point(69, 107);
            this.mobileTextBox.MaxLength = 11;
            this.mobileTextBox.Name = "mobileTextBox";
            this.mobileTextBox.Size = new System.Drawing.Size(127, 16);
            this.mobileTextBox.TabIndex = 0;
            this.mobileTextBox.Text = "";
            this.mobileTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mobileTextBox_KeyPress);
            this.mobileTextBox.Leave += new System.EventHandler(this.mobileTextBox_Leave);
            // 
            // cancelCoolButton
            // 
            this.cancelCoolButton.BorderImage = null;
            this.cancelCoolButton.DisableImage = null;
            this.cancelCoolButton.EnableBtn = true;
            this.cancelCoolButton.Location = new System.Drawing.Point(133, 216);
            this.cancelCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("cancelCoolButton.MouseDownImage")));
            this.cancelCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("cancelCoolButton.MouseOverImage")));
            this.cancelCoolButton.Name = "cancelCoolButton";
            this.cancelCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("cancelCoolButton.OriginalImage")));
            this.cancelCoolButton.Size = new System.Drawing.Size(77, 47);
            this.cancelCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.cancelCoolButton.TabIndex = 3;
            this.cancelCoolButton.ToolTips = "";
            this.cancelCoolButton.Click += new System.EventHandler(this.cancelCoolButton_Click);
            // 
            // ReLoginDialog
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(266, 300);
            this.Controls.Add(this.cancelCoolButton);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.mobileTextBox);
            this.Controls.Add(this.okCoolButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ReLoginDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CoOL!";
            this.TransparencyKey = System.Drawing.Color.LightGray;
            this.Load += new System.EventHandler(this.ReLoginDialog_Load);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// 背景圖
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
		{
            // The background bitmap is drawn at the client origin without calling base.OnPaint.
            // BackColor and TransparencyKey are both LightGray, so any uncovered area and any
            // LightGray pixel of the bitmap is see-through; this gives the borderless window its
            // shape.
            e.Graphics.DrawImage(bitmapBgPicture, 0, 0);
 
		}
  
		/// <summary>
		/// 滑鼠按下
		/// </summary>
		private void ReLoginDialog_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only the left button starts a drag; the cursor and window positions captured here
			// are the base for the offsets computed in the MouseMove handler.
			if(e.Button == MouseButtons.Left)
			{
				boolMouseDown = true;
				ptMouseCurrentPos = Control.MousePosition;
				ptFormPos = this.Location;
			}
		}
        /// <summary>
        /// 滑鼠放開
        /// </summary>
		private void ReLoginDialog_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				boolMouseDown = false;
			}
		}
        /// <summary>
        /// 滑鼠滑過
        /// </summary>
		private void ReLoginDialog_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (boolMouseDown)
			{
				ptMouseNewPos = Control.MousePosition;
				// The window moves by the cursor's displacement since the last step: with the
				// cursor at (500,300) and the form at (100,100), a move to (510,305) places the
				// form at (110,105).
				ptFormNewPos.X = ptMouseNewPos.X - ptMouseCurrentPos.X
					+ ptFormPos.X;
				ptFormNewPos.Y = ptMouseNewPos.Y - ptMouseCurrentPos.Y
					+ ptFormPos.Y;
				this.Location = ptFormNewPos;
				// Both bases then advance, so each MouseMove applies only the increment since the
				// previous one rather than re-adding the whole drag.
				ptFormPos = ptFormNewPos;
				ptMouseCurrentPos = ptMouseNewPos;
			}
        }
        /// <summary>
        /// 登入按下
        /// </summary>
        private void okCoolButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                if(loggingNow==true)
                {
                    return;
                }
                loggingNow = true;

                // Each check that fails shows its own dialog, clears loggingNow and returns before
                // any protocol call; a mobile number shorter than 8 characters, for example 7,
                // stops here.
                if (this.mobileTextBox.Text.Length < 8)
                    {
                        MobileNumberTooShortDialogDialog mobileNumberTooShortDialogDialog = new MobileNumberTooShortDialogDialog();
                        mobileNumberTooShortDialogDialog.ShowDialog(this);
                        loggingNow = false;
                        return;
                    }

                    //驗證手機號碼，可一燈號碼也可二燈號碼
                    if (!Global.verifyRegisterMobileNoInput(this.mobileTextBox.Text))
                    {
                        MobileNumberInCorrectDialogDialog objIncorrectDialog = new MobileNumberInCorrectDialogDialog();
                        objIncorrectDialog.ShowDialog(this);
                        loggingNow = false;
                        return;
                    }

                    //判斷輸入的密碼長度是否客戶有輸入就代表不是做過操作輸入新密碼
                    if (this.passwordTextBox.Text.Length < 5 && !Global.isLogin)
                    {
                        // Reached only when the password is under 5 characters and Global.isLogin
                        // is false: an empty box returns silently, while 1 to 4 characters show
                        // the too-short dialog. With Global.isLogin true, a short or empty
                        // password goes on to the server.
                        if (this.passwordTextBox.Text.Length > 0)
                        {
                            PasswordTooShortDialog dialog = new PasswordTooShortDialog();
                            dialog.ShowDialog(this);
                        }
                        loggingNow = false;
                        return;
                    }

                    // The entered credentials are passed to MainForm.setEnvironment before the
                    // login call, so this happens even when the server then rejects them.
                    MainForm.MainForm.setEnvironment(this.mobileTextBox.Text, this.passwordTextBox.Text);

                    CooLProtocol1 objCoolProtocol = new CooLProtocol1();
                    // The returned code picks the branch below: -23 shows the Text_E0023 error
                    // box; -1, 0 and -3 show their dialogs; 1 and 2 store the credentials; any
                    // other value only ends the attempt.
                    int resultFcode = objCoolProtocol.login(this.mobileTextBox.Text, this.passwordTextBox.Text);

                    if (resultFcode != -23)
                    {
                        switch (resultFcode)
                        {
                            case -1:    //無法連線
                                CannotConnectToServerDialog dialogNOConnect = new CannotConnectToServerDialog(); ;
                                dialogNOConnect.ShowDialog(this);
                                break;

                            case 0://密碼錯誤
                                Global.isLogin = false;
                                ErrorMessages.WrongPassword.WrongPasswordDialog objWrongPasswordDialog = new ErrorMessages.WrongPassword.WrongPasswordDialog();
                                objWrongPasswordDialog.ShowDialog(this);
                                break;

                            // On success the dialog hides rather than closes, the credentials are
                            // copied into Global and into the main form's boxes, and the main
                            // form's loginRetryTimer starts with a 4000 ms interval.
                            case 1://登入成功

                                Global.isLogin = true;
                                Global.mobileNo = this.mobileTextBox.Text;
                                Global.password = this.passwordTextBox.Text;
                                this.Hide();
                                Global.mainform.mobileTextBox.Text = Global.mobileNo;
                                Global.mainform.passwordTextBox.Text = Global.password;

                                if (Global.Debug > 1)
                                {
                                    MessageBox.Show("okCoolButton_Click: Starting loginRetryTimer to login");
                                }

                                Global.mainform.loginRetryTimer.Interval = 4000;
                                Global.mainform.loginRetryTimer.Start();

                                break;

                            // Global.isLogin is set true before the modal authentication dialog
                            // opens and is reset to false if authSuccess is false. On success the
                            // local boxes are cleared, the main form gets the credentials from
                            // Global, and its timer starts at 3000 ms.
                            case 2://磐石認證機制
                                Global.isLogin = true;
                                Global.mobileNo = this.mobileTextBox.Text;
                                Global.password = this.passwordTextBox.Text;
                                this.Visible = false;
                                AuthenticationDialog.AuthenticationDialog objAuthenticationDialog = new LormeVik.Dialogs.AuthenticationDialog.AuthenticationDialog(Global.mobileNo);
                                objAuthenticationDialog.ShowDialog(this);//顯示認證機制

                                if (objAuthenticationDialog.authSuccess)
                                {
                                    this.mobileTextBox.Text = "";
                                    this.passwordTextBox.Text = "";

                                    objAuthenticationDialog.Visible = false;

                                    Global.mainform.mobileTextBox.Text = Global.mobileNo;
                                    Global.mainform.passwordTextBox.Text = Global.password;

                                    if (Global.Debug > 1)
                                    {
                                        MessageBox.Show("okCoolButton_Click: Starting loginRetryTimer to login");
                                    }

                                    Global.mainform.loginRetryTimer.Interval = 3000;
                                    Global.mainform.loginRetryTimer.Start();

                                }
                                else
                                {
                                    Global.isLogin = false;
                                }
                               
                                break;
                            case -3://帳號被停用
                                AccountDisableDialog objAccountDisableDialog = new AccountDisableDialog();
                                objAccountDisableDialog.ShowDialog(this);
                                break;

                            default:
                                break;
                        }
                    }
                    else
                    {
                        MessageBox.Show(Global.Text_E0023, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                // Cleared after every handled result code, failure dialogs included, so the next
                // attempt can proceed.
                loggingNow = false;
            }
			catch(Exception ex)
			{
				// An exception also ends the attempt and clears the flag; its text is shown only
				// when Global.Debug is above 0.
				loggingNow = false;
				if (Global.Debug > 0)
				{
                    MessageBox.Show("okCoolButton_Click: "+ex.ToString());
				}
			}
		}
        /// <summary>
        /// 取消按下
        /// </summary>
        private void cancelCoolButton_Click(object sender, System.EventArgs e)
        {
            // Cancelling disposes the form directly; nothing in Global or the main form is
            // changed.
            this.Dispose();
        }
        /// <summary>
        /// 密碼輸入欄Enter事件
        /// </summary>
        private void passwordTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                // Char 13 is the carriage return sent by Enter; it starts the same login as the OK
                // button, whose handler does not use its arguments, and Handled marks the key as
                // consumed.
                if (e.KeyChar == 13)
                {
                    okCoolButton_Click(null, null);
                    e.Handled = true;
                }
            }
			catch (Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("passwordTextBox_KeyPress: " + ex.ToString());
				}
			}
        }
        /// <summary>
        /// 號碼輸入欄Enter事件
        /// </summary>
        private void mobileTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                // Order matters: Enter with a non-empty password logs in. Otherwise letters and
                // symbols are dropped. A lone Enter is a control char, so it passes the second
                // test and is swallowed by the third. For example, 'a' is dropped, while Backspace
                // passes through.
                if (this.passwordTextBox.Text != System.String.Empty && e.KeyChar == 13)
                {
                    okCoolButton_Click(null, null);
                    e.Handled = true;
                }
                else if(!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar)) 
                {
                    e.Handled = true;
                }
                else if (e.KeyChar == 13)
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("mobileTextBox_KeyPress: " + ex.ToString());
                }
            }
        }

        /// <summary>
		/// 取得Windows消息
		/// </summary>
		/// <param name="m">Windows消息</param>
		protected override void WndProc(ref Message m)
		{
			try
			{
				// Message 0x11 ends the process at once with exit code 0; every other message
				// reaches the base handler through the finally block.
				if(m.Msg == 0x11)
				{
					Environment.Exit(0);
				}
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("ReLoginDialog WndProc: " + ex.ToString());
				}
			}
			finally
			{
				base.WndProc (ref m);
			}
        }

        private void mobileTextBox_Leave(object sender, System.EventArgs e)
        {
            try
            {
                // KeyPress filters only typed characters, so on leaving the box any non-digits are
                // stripped, for example '0912-345 678' becomes '0912345678', and the caret moves
                // to the end.
                this.mobileTextBox.Text = this.filterMobileNo(this.mobileTextBox.Text);
                //游標移去最後
                this.mobileTextBox.SelectionStart = this.mobileTextBox.Text.Length;
            }

            catch (Exception ex)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("mobileTextBox_Leave: " + ex.ToString());
                }
            }
        }
        /// <summary>
        /// 過濾出來號碼中的數字
        /// </summary>
        public string filterMobileNo(string mobileNoInput)
        {
            try
            {
                string strMobileNo = string.Empty;
                // Builds the result by appending each digit in order; char.IsDigit also accepts
                // other Unicode decimal digits such as full-width ones. A null input throws inside
                // the try and yields an empty string.
                for (int i = 0; i < mobileNoInput.Length; i++)
                {
                    if (char.IsDigit(mobileNoInput[i]))
                    {
                        strMobileNo += mobileNoInput[i];
                    }
                }
                return strMobileNo;
            }
            catch (Exception f)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("filterMobileNo: " + f.ToString());
                }
                return string.Empty;
            }
        }

    }
}
