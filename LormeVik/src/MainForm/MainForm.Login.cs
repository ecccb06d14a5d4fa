/*
 * Runs the main window's login and registration panels, its tray-icon status, idle handling, F1
 * help and the first two main-menu buttons. The login button checks the mobile number and password
 * and then arms loginRetryTimer with the start interval; it does not contact the server itself.
 * Typing in either login field cancels that timer, and Enter re-runs the button handler.
 * Registration checks its fields, looks up a model in Global.File_MobileType, turns the telco name
 * into a code, picks Global.server from the number's prefix and calls CooLProtocol1.registration.
 * The VisibleChanged handlers hide the other panels, and the idle and activation handlers share
 * Global.imState and Global.imStatePrevious to switch status to idle and back.
 */
using System;
using System.IO;
using System.Web;
using System.Drawing;
using System.Drawing.Text;
using System.Diagnostics;
using Microsoft.Win32;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using RalnoTra;
using LormeVik;
using LormeVik.Library;
using LormeVik.Scheduler;
using LormeVik.Scheduler.Dialog;
using LormeVik.Dialogs.ErrorMessages.UserExist;
using LormeVik.Dialogs.ErrorMessages.MobileNumberInCorrect;
using LormeVik.Dialogs.ErrorMessages.MobileNumberTooShort;
using LormeVik.Dialogs.ErrorMessages.CannotConnectToServer;
using LormeVik.Dialogs.ErrorMessages.PasswordTooShort;
using LormeVik.Dialogs.ErrorMessages.WrongAuthenticationCode;
using LormeVik.Dialogs.RegistrationSuccess;
using LormeVik.Dialogs.RegistrationFail;
using LormeVik.HomePanel;
using LormeVik.HomePanel.HomePanelPicture;
using LormeVik.SetPortNumberForm;

namespace LormeVik.MainForm {
	public partial class MainForm : System.Windows.Forms.Form {
        /* Register and Login Panel */
        #region Login Panel

        private void loginCoolButton_Click(object sender, System.EventArgs e) {
            try {
                // Returning early when the timer is already armed or the user is logged in stops
                // repeated clicks or Enter presses from restarting a pending attempt or resetting
                // loginTriedOnce.
                if(loginRetryTimer.Enabled == true || Global.isLogin == true){
                    return;
                }
                if(Global.verifyMobileNoInput(mobileTextBox.Text, 0) == false){
                    MobileNumberInCorrectDialogDialog NumberIncorrectDialogDialog 
                        = new MobileNumberInCorrectDialogDialog();
                    NumberIncorrectDialogDialog.ShowDialog(this);
                    return;
                }
                // A password shorter than five characters stops the login. The dialog appears only
                // when something was typed, so an empty password returns without any message.
                if(passwordTextBox.Text.Length < 5 && Global.isLogin == false){
                    if(passwordTextBox.Text.Length > 0){
                        PasswordTooShortDialog PasswordTooShortDialog1 = new PasswordTooShortDialog();
                        PasswordTooShortDialog1.ShowDialog(this);
                    }
                    return;
                }
                if(Global.isLogin == false){
                    // Clearing loginTriedOnce and setting the start interval before enabling the
                    // timer makes every attempt begin from the same starting state.
                    Global.loginTriedOnce = false;
                    loginRetryTimer.Interval = Global.loginRetryStartTimerInterval;
                    loginRetryTimer.Enabled = true;
                }
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("loginCoolButton_Click: " + Excep.ToString());
                }
            }
        }
        private void animationTimer_Tick(object sender, System.EventArgs e) {
            try{
                // Refresh forces an immediate repaint, so each tick redraws the connecting picture
                // and advances its animation.
                connectingPictureBox.Refresh();
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("animationTimer_Tick: " + Excep.ToString());
                }
            }
        }
        private void mobileTextBox_Enter(object sender, System.EventArgs e) {
            try{
                // Selecting the whole text on entry means the first keystroke replaces the stored
                // number instead of adding to it.
                mobileTextBox.SelectionStart = 0;
                mobileTextBox.SelectionLength = mobileTextBox.Text.Length;
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("mobileTextBox_Enter: " + Excep.ToString());
                }
            }	
        }
		void mobileTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
            try{
                // Any key in the number field hides both connection pictures and cancels a pending
                // attempt, because the credentials are being changed.
                connectPictureBox.Visible = false;
                connectingPictureBox.Visible = false;
                // When the key is Enter, the timer is stopped here and then re-armed at once by
                // loginCoolButton_Click, so Enter restarts the attempt from the start interval.
                stopLoginRetryTimer();
                /* remove enter key sound */
                if(e.KeyChar == Convert.ToChar(13)){
                    loginCoolButton_Click(null, null);
                    e.Handled = true;
                } else {
                    // Digits, control characters such as Backspace, and lowercase letters pass
                    // through; anything else is discarded. For example, '7' and 'a' are accepted
                    // and 'A' or '-' are dropped.
                    if(!(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar) || Char.IsLower(e.KeyChar))){
                        e.Handled = true;
                    }
                }
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("mobileTextBox_KeyPress: " + Excep.ToString());
                }
            }
		}
        /// <summary>
        /// Builds a new string from the digits of the input only, so "12-34 56" becomes "123456". A
        /// null input throws on Length and ends in the catch, which returns an empty string.
        /// </summary>
        public string filterMobileNo(string mobileNoInput){
            try{
                string mobileNo = string.Empty;
                for(int i = 0; i < mobileNoInput.Length; i++){
                    if(Char.IsDigit(mobileNoInput[i])){
                        mobileNo += mobileNoInput[i];
                    }
                }
                return mobileNo;
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("filterMobileNo: " + Excep.ToString());
                }
                return string.Empty;
            }	
        }
        private void mobileTextBox_Leave(object sender, System.EventArgs e) {
            try{
                // The login field is normalised through Global.filterRecipientList, while the
                // registration field uses filterMobileNo. Putting the caret at the end leaves it
                // after the rewritten text.
                mobileTextBox.Text = Global.filterRecipientList(mobileTextBox.Text);
                mobileTextBox.SelectionStart = mobileTextBox.Text.Length;
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("mobileTextBox_Leave: " + Excep.ToString());
                }
            }
		}
        private void passwordTextBox_Enter(object sender, System.EventArgs e) {
            try{
                // Selects the whole password on entry so typing replaces it.
                passwordTextBox.SelectionStart = 0;
                passwordTextBox.SelectionLength = passwordTextBox.Text.Length;
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("passwordTextBox_Enter: " + Excep.ToString());
                }
            }	
        }
        void stopLoginRetryTimer(){
            // Disables the retry timer and hides both connection pictures; both key handlers call
            // this on every keystroke. It has no try block of its own.
            loginRetryTimer.Enabled = false;
            connectPictureBox.Visible = false;
            connectingPictureBox.Visible = false;
        }
		void passwordTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
            try{
                connectPictureBox.Visible = false;
                connectingPictureBox.Visible = false;
                stopLoginRetryTimer();
                /* remove enter key sound */
                if(e.KeyChar == Convert.ToChar(13)){
                    // Unlike the number field, every other key reaches the password box
                    // unfiltered.
                    e.Handled = true;
                    loginCoolButton_Click(null, null);
                }
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("passwordTextBox_KeyPress: " + Excep.ToString());
                }
            }
		}
		private void regisCoolButton_Click(object sender, System.EventArgs e) {
            try{
                // The registration panel is loaded before its text boxes are cleared, so stale
                // values from an earlier visit never show.
                loadRegistrationPanel();
                /* registration */
                mobileNoTextBox.Text = "";
                regPasswordTextBox1.Text = "";
                regPasswordTextBox2.Text = "";                
                // Making the panel visible fires registrationPanel_VisibleChanged, which hides the
                // login, home, users and music panels.
                registrationPanel.Visible = true;
                registrationPanel.BringToFront();
                autoLoginPictureBox.Visible = false;
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("regisCoolButton_Click: " + Excep.ToString());
                }
            }	
        }
        private void mobileNoTextBox_Enter(object sender, System.EventArgs e) {
            try{
                mobileNoTextBox.SelectionStart = 0;
                mobileNoTextBox.SelectionLength = mobileNoTextBox.Text.Length;
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("mobileNoTextBox_Enter: " + Excep.ToString());
                }
            }	
        }
        private void mobileNoTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
            try{
                /* remove enter key sound */
                if(e.KeyChar == Convert.ToChar(13)){
                    // In the registration number field Enter is swallowed and does not submit.
                    // Only digits and control characters are kept, so lowercase letters are
                    // rejected here, unlike in the login field.
                    e.Handled = true;
                } else {
                    if(!(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar))){
                        e.Handled = true;
                    }
                }
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("mobileNoTextBox_KeyPress: " + Excep.ToString());
                }
            }
		}
        private void mobileNoTextBox_Leave(object sender, System.EventArgs e) {
            try{
                // Strips everything except digits when the field loses focus. The caret then moves
                // to the end.
                mobileNoTextBox.Text = filterMobileNo(mobileNoTextBox.Text);
                mobileNoTextBox.SelectionStart = mobileNoTextBox.Text.Length;
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("mobileNoTextBox_Leave: " + Excep.ToString());
                }
            }	
        }
        private void regPasswordTextBox1_Enter(object sender, System.EventArgs e) {
            // Selects the whole first password on entry so retyping replaces it.
            regPasswordTextBox1.SelectionStart = 0;		
            regPasswordTextBox1.SelectionLength = regPasswordTextBox1.Text.Length;
        }
        private void regPasswordTextBox2_Enter(object sender, System.EventArgs e) {
            // Selects the whole confirmation password on entry.
            regPasswordTextBox2.SelectionStart = 0;		
            regPasswordTextBox2.SelectionLength = regPasswordTextBox2.Text.Length;
        }
        private void registerCoolButton_Click(object sender, System.EventArgs e) {
            // Checks run in order: at least eight characters, verifyRegisterMobileNoInput,
            // matching passwords, then a password of at least five characters. Each failure shows
            // its dialog and returns before any server call.
            if(mobileNoTextBox.Text.Length < 8){
                MobileNumberTooShortDialogDialog mobileNoTooShort = new MobileNumberTooShortDialogDialog();
                mobileNoTooShort.ShowDialog(this);
                return;
            }
            if(Global.verifyRegisterMobileNoInput(mobileNoTextBox.Text) == false){
                MobileNumberInCorrectDialogDialog 
                    NumberIncorrectDialogDialog = new MobileNumberInCorrectDialogDialog();
                NumberIncorrectDialogDialog.ShowDialog(this);
                return;
            }
            if(regPasswordTextBox1.Text != regPasswordTextBox2.Text){
                // Only the confirmation box is cleared, so the user retypes just that entry.
                regPasswordTextBox2.Text = "";
                WrongAuthenticationCodeDialog WrongAuthenticationCodeDialog1 = new WrongAuthenticationCodeDialog();
                WrongAuthenticationCodeDialog1.ShowDialog(this);
                return;
            }
            if(regPasswordTextBox1.Text == regPasswordTextBox2.Text){
                if(mobileNoTextBox.Text.Length < 8){
                    MobileNumberTooShortDialogDialog mobileNoTooShort = new MobileNumberTooShortDialogDialog();
                    mobileNoTooShort.ShowDialog(this);
                    return;
                }
                if(regPasswordTextBox1.Text.Length < 5 && Global.isLogin == false){
                    /* show message */
                    PasswordTooShortDialog PasswordTooShortDialog1 = new PasswordTooShortDialog();
                    PasswordTooShortDialog1.ShowDialog(this);
                    return;
                }
                // model stays empty when no brand is selected or no line matches, and an empty
                // model also leaves bandNo empty further down.
                string model = "";
                if(this.comboBoxBandName.SelectedItem != null){
                    using(StreamReader objMobileList = new StreamReader(Global.File_MobileType)){
                        try{
                            // The first line of the file is skipped as a header. Each later line
                            // is split on commas; field 0 is compared with the selected brand and
                            // field 2 becomes the model, and the first match wins. For example,
                            // "Brand,X1,M1" with "Brand" selected gives model "M1".
                            objMobileList.ReadLine();
                            while(objMobileList.Peek() >= 0){
                                string strMobileName = objMobileList.ReadLine();
                                string[] strMobileNameArray = strMobileName.Split(new char[] { ',' });
                                if(this.comboBoxBandName.SelectedItem.ToString() == strMobileNameArray[0]){
                                    model = strMobileNameArray[2];
                                    break;
                                }
                            }
                        } catch(Exception Excep) {
                            if(Global.Debug > 0){
                                MessageBox.Show("registerCoolButton_Click: " + Excep.ToString());
                            }
                        }
                    }
                }
                string telco;
                // The telco code comes from comparing the combo text with the Global.Telco_*
                // names. Text matching none of them is sent as an empty string.
                telco = "";
                if(telcoComboBox.Text == Global.Telco_CQChinaMobileUserOnly){
                    telco = "1";
                }
                if(telcoComboBox.Text == Global.Telco_CSL){
                    telco = "101";
                }
                if(telcoComboBox.Text == Global.Telco_Smartone){
                    telco = "102";
                }
                if(telcoComboBox.Text == Global.Telco_3){
                    telco = "103";
                }
                if(telcoComboBox.Text == Global.Telco_Sunday){
                    telco = "104";
                }
                if(telcoComboBox.Text == Global.Telco_NWT){
                    telco = "105";
                }
                if(telcoComboBox.Text == Global.Telco_Peoples){
                    telco = "106";
                }
                // This assignment changes the shared Global.server for every later call. Numbers
                // beginning "13" or "15" go to server2 and all others go to server1, so
                // "13800000000" uses server2 and "91234567" uses server1.
                if(mobileNoTextBox.Text.StartsWith("13") || mobileNoTextBox.Text.StartsWith("15")){
                    Global.server = Global.server2;
                } else {
                    Global.server = Global.server1;
                }
                string bandNo = string.Empty;
                if(model != string.Empty){
                    // The model number is read only when a model was found, which ties bandNo to a
                    // successful lookup in the mobile-type file.
                    bandNo = this.comboBoxBandNo.SelectedItem.ToString();
                }

                int result = (new CooLProtocol1()).registration(mobileNoTextBox.Text, 
                    regPasswordTextBox1.Text, telco, model, bandNo);
                // Result codes are handled as follows: 0 returns to the login panel; 1 stays on
                // the registration panel; -2 shows the failure dialog; any other value is reported
                // as a connection failure.
                if(result == 0){
                    /* "registration successful" */
                    RegistrationSuccessDialog regSuccessDialog = new RegistrationSuccessDialog();
                    regSuccessDialog.ShowDialog(this);
                    /* back to panel */
                    registrationPanel.Visible = false;
                    // Showing the login panel fires loginPanel_VisibleChanged. That handler can
                    // start the retry timer on its own if the login fields already hold
                    // credentials.
                    loginPanel.Visible = true;
                    autoLoginPictureBox.Visible = true;
                } else if(result == 1){
                    /* "user id exist, please login" */
                    UserExistDialog UserExistDialog1 = new UserExistDialog();
                    UserExistDialog1.ShowDialog(this);
                    /* back to panel */
                    return;
                } else if(result == -2){
                    RegistrationFailDialog RegistrationFailDialog1 = new RegistrationFailDialog();
                    RegistrationFailDialog1.ShowDialog(this);
                } else {
                    CannotConnectToServerDialog noConnDialog = new CannotConnectToServerDialog();
                    noConnDialog.ShowDialog(this);
                }
                return;
            } else { 
                regPasswordTextBox2.Text = "";
                WrongAuthenticationCodeDialog WrongAuthenticationCodeDialog1 = new WrongAuthenticationCodeDialog();
                WrongAuthenticationCodeDialog1.ShowDialog(this);
            }
        }
        private void backCoolButton_Click(object sender, System.EventArgs e) {
            try{
                // registrationPanel is null-checked here and in the VisibleChanged handlers. Focus
                // goes back to the number field so Enter submits a login.
                if(registrationPanel != null){
                    registrationPanel.Visible = false;
                }
                loginPanel.Visible = true;
                autoLoginPictureBox.Visible = true;
                mobileTextBox.Focus();
                Refresh();
            } catch(Exception Excep) {
                // If anything fails, the form is made visible again so the window does not stay
                // hidden.
                this.Visible = true;
                if(Global.Debug > 0){
                    MessageBox.Show("backCoolButton_Click: " + Excep.ToString());
                }
            }
        }
        private void comboBoxBandName_SelectedIndexChanged(object sender, System.EventArgs e) {
            // Rebuilds the model-number list from the entries in Global.objMobileTypeList whose
            // first comma field equals the chosen brand; each adds its second field. Entries with
            // only one field are skipped, and the first number is selected afterwards.
            string bandName = comboBoxBandName.Items[comboBoxBandName.SelectedIndex].ToString();
            comboBoxBandNo.Text = string.Empty;
            comboBoxBandNo.Items.Clear();
            for(int i = 0; i < Global.objMobileTypeList.Count; i++){
                string strMobileType = Global.objMobileTypeList[i].ToString();
                string[] strMobileTypeArray = strMobileType.Split(new char[] { ',' });
                if(strMobileTypeArray[0] == bandName && strMobileTypeArray.Length > 1){
                    comboBoxBandNo.Items.Add(strMobileTypeArray[1]);
                }
            }
            comboBoxBandNo.SelectedIndex = 0;
        }
        #endregion

        private void coolButton1_Click(object sender, System.EventArgs e) {
            try{
                // Clears the stored mobile number and login flag before leaving the login panel
                // for the MP3 panel, so the rest of the window runs as logged out.
                Global.mobileNo = null;
                Global.isLogin = false;
                loginPanel.Visible = false;
                showMP3Panel();
            } catch(Exception Excep) {
                this.Visible = true;
                if(Global.Debug > 0){
                    MessageBox.Show("coolButton1_Click: " + Excep.ToString());
                }
            }
        }
        private void bannerPictureBox_Click(object sender, System.EventArgs e) {
            // The banner link is opened through Process.Start only when it is neither null nor
            // empty.
            if(Global.bannerLink != null && Global.bannerLink != ""){
                try{
                    Process.Start(Global.bannerLink);
                } catch(Exception Excep) {
                    if(Global.Debug > 0){
                        MessageBox.Show("bannerPictureBox_Click: " + Excep.ToString());
                    }
                }
            }
        }
        private void MainForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
            // Each mouse-up writes the form's current X and Y to the "Position" section of the ini
            // file.
            Global.ini.IniWriteValue("Position", "MainFormX", this.Location.X.ToString());
            Global.ini.IniWriteValue("Position", "MainFormY", this.Location.Y.ToString());
        }
        private void loginPanel_VisibleChanged(object sender, System.EventArgs e) {
            try{
                // Showing the login panel hides the registration, home and music panels and the
                // top menu bar.
                if(loginPanel.Visible == true){
                    if(registrationPanel != null){
                        registrationPanel.Visible = false;
                    }
                    if(homePanel1 != null){
                        homePanel1.Visible = false;
                        this.setTopMenuBarVisible(false);
                    }
                    if(melrerelMusicPlayerPanel1 != null){
                        melrerelMusicPlayerPanel1.Visible = false;
                    }
                    Refresh();
                    // Login starts on its own when the user is logged out, the number has more
                    // than six characters, the password has more than four, and the timer is idle.
                    // An 8-digit number with a 5-character password qualifies. The interval is not
                    // reset here, so the timer keeps its last value.
                    if(Global.isLogin == false 
                        && mobileTextBox.Text.Length > 6 
                        && passwordTextBox.Text.Length > 4 
                        && loginRetryTimer.Enabled == false){
                            if(Global.Debug > 1){
                                MessageBox.Show("loginPanel_VisibleChanged starting loginRetryTimer");
                            }
                            loginRetryTimer.Enabled = true;
                    }
                }
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("loginPanel_VisibleChanged: " + Excep.ToString());
                }
            }
        }
        private void registrationPanel_VisibleChanged(object sender, System.EventArgs e) {
            try{
                // Showing registration hides login, home (with the top menu bar), users and music
                // panels. Reacting only to becoming visible keeps the hide calls from bouncing
                // back and forth.
                if(registrationPanel.Visible == true){
                    loginPanel.Visible = false;
                    if(homePanel1 != null){
                        homePanel1.Visible = false;
                        this.setTopMenuBarVisible(false);
                    }
                    if(usersPanel != null){
                        usersPanel.Visible = false;
                    }
                    if(melrerelMusicPlayerPanel1 != null){
                        melrerelMusicPlayerPanel1.Visible = false;
                    }
                    Refresh();
                }
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("registrationPanel_VisibleChanged: " + Excep.ToString());
                }
            }
        }
        private void usersPanel_VisibleChanged(object sender, System.EventArgs e) {
            /* restore size */
            if(usersPanel.Visible == true && usersPanel.runBackground == false){
                usersPanel.Location = new System.Drawing.Point(60, 98);
                usersPanel.Size = new System.Drawing.Size(286, 450);
                loginPanel.Visible = false;
                if(homePanel1 != null){
                    homePanel1.Visible = false;
                    this.setTopMenuBarVisible(false);
                }
                if(registrationPanel != null){
                    registrationPanel.Visible = false;
                }
                if(melrerelMusicPlayerPanel1 != null){
                    melrerelMusicPlayerPanel1.Visible = false;
                }
                Refresh();
            }
        }
        private void melrerelMusicPlayerPanel1_VisibleChanged(object sender, System.EventArgs e) {
            try{
                // When the music panel appears, the users panel is sent to the back instead of
                // hidden, unlike the other panel switches.
                if(melrerelMusicPlayerPanel1.Visible == true){
                    if(registrationPanel != null){
                        registrationPanel.Visible = false;
                    }
                    if(homePanel1 != null){
                        homePanel1.Visible = false;
                        this.setTopMenuBarVisible(false);
                    }
                    loginPanel.Visible = false;
                    if(usersPanel != null){
                        usersPanel.SendToBack();
                    }
                    Refresh();
                }
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("melrerelMusicPlayerPanel1_VisibleChanged: " + Excep.ToString());
                }
            }
        }
        public void changeNotifyIconState(Global.NotifyIconsState iconState){
            try{
                // The state is Global.imState, which the idle switch saves and restores;
                // myOnlineStatus follows it. Both follow every state, even one with no icon below,
                // in which case the tray icon keeps its previous image.
                Global.imState = iconState;
                myOnlineStatus = (int)iconState;
                // Icon slots: offline 0, online 1, away and idle share 2, busy 3, hidden 4,
                // meeting 5, meal 6.
                if(iconState == Global.NotifyIconsState.online){
                    this.notifyIcon1.Icon = this.iconArray[1];
                } else if(iconState == Global.NotifyIconsState.offline){
                    this.notifyIcon1.Icon = this.iconArray[0];		    
                } else if(iconState == Global.NotifyIconsState.away || iconState == Global.NotifyIconsState.idle){
                    this.notifyIcon1.Icon = this.iconArray[2];
                } else if(iconState == Global.NotifyIconsState.busy){
                    this.notifyIcon1.Icon = this.iconArray[3];
                } else if(iconState == Global.NotifyIconsState.hidden){
                    this.notifyIcon1.Icon = this.iconArray[4];
                } else if(iconState == Global.NotifyIconsState.meeting){
                    this.notifyIcon1.Icon = this.iconArray[5];
                } else if(iconState == Global.NotifyIconsState.meal){
                    this.notifyIcon1.Icon = this.iconArray[6];
                }
                // The user's own entry in the users tree, keyed by Global.mobileNo, is restyled.
                // Hidden uses the default colour, every other state uses the online colour, and
                // the style index is the state's integer value plus three.
                if(usersPanel != null){
                    System.Drawing.Color usersPanelIconColor = Global.UsersPanel.tree.onlineColor;
                    if(iconState == Global.NotifyIconsState.hidden){
                        usersPanelIconColor = Global.UsersPanel.tree.defaultColor;
                    }
                    Global.UsersPanel.tree.setStyle(Global.mobileNo, usersPanelIconColor, (int)iconState + 3, false);
                }
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("changeNotifyIconState: " + Excep.ToString());
                }
            }
        }
        public void notifyIcon1_Click(object sender, System.EventArgs e) {
            try{
                // Restores the window from the tray: it resets the fixed client size, returns to
                // normal state, puts back the close and minimise images with their hover handlers,
                // and activates the form.
                this.ClientSize = new System.Drawing.Size(368, 584);
                this.Visible = true;
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                this.closeButton.Image = this.closeButtonImage;
                this.closeButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Buttons_MouseMove);
                this.closeButton.MouseLeave += new System.EventHandler(this.Buttons_MouseLeave);
                this.closeCoolButton.Refresh();
                this.minButton.MouseLeave += new System.EventHandler(this.Buttons_MouseLeave);
                this.minButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Buttons_MouseMove);
                this.minButton.Image = this.minButtonImage;
                this.minButton.Refresh();
                this.Activate();
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("notifyIcon1_Click: " + Excep.ToString());
                }
            }
        }
        private void ralnoTraControl1_Idle(object sender, RalnoTra.IdleEventArgs e) {
            try{
                // Idle events are ignored while logged out.
                if(Global.isLogin == false){
                    return;
                }
                // idleSecond is the event's IdleTime divided by 1000. An IdleTime of 125400
                // therefore gives 125.
                idleSecond = (uint)Math.Ceiling((double)(e.IdleTime / 1000));
                // A Global.idleSecond of zero turns the idle switch off. With a threshold of 300,
                // an idleSecond of 301 triggers it, unless the state is already hidden or idle.
                if(Global.idleSecond > 0 && idleSecond > Global.idleSecond){
                    /* set idle */
                    if(Global.imState != Global.NotifyIconsState.hidden 
                        && Global.imState != Global.NotifyIconsState.idle){
                            string resultIdleChange = coolProtocol.sendIMStatus((int)(Global.NotifyIconsState.idle), "");
                            if(resultIdleChange.Length > 4 && resultIdleChange.Substring(0, 5) == "M0001"){
                                // The state before idling is saved only after the server's reply
                                // begins with "M0001", so Application_Active can restore it. On
                                // any other reply the state is unchanged and the handler sleeps
                                // five seconds.
                                Global.imStatePrevious = Global.imState;
                                Global.imState = Global.NotifyIconsState.idle;
                                changeNotifyIconState(Global.imState);
                            } else {
                                Thread.Sleep(5000);
                            }
                    }
                }
                // The logout check is separate from the idle switch, and zero turns it off.
                // Global.File_AutoLogin is deleted before offline(2, true) runs.
                if(Global.logoutSecond > 0){
                    if(idleSecond > Global.logoutSecond){
                        if(File.Exists(Global.File_AutoLogin)){
                            File.Delete(Global.File_AutoLogin);
                        }
                        offline(2, true);
                    }
                }
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("ralnoTraControl1_Idle: " + Excep.ToString());
                }
            }
        }
        private void ralnoTraControl1_IdleStart(object sender) {
            // A new idle period restarts the counter at zero.
            idleSecond = 0;
        }
        public void Application_Active(){
            // The parameterless overload forwards null as the sender.
            Application_Active(null);
        }
        public void Application_Active(object sender){
            // Any activity resets the idle counter, even while logged out.
            idleSecond = 0;
            if(Global.isLogin == false){
                return;
            }
            // The previous status is restored only when the current state is idle and the previous
            // state was not hidden. After a hidden-to-idle change the status stays idle.
            if(Global.imState == Global.NotifyIconsState.idle 
                && Global.imStatePrevious != Global.NotifyIconsState.hidden){
                    /* change to default */
                    string resultIdleChange = coolProtocol.sendIMStatus((int)Global.imStatePrevious, "");
                    if(resultIdleChange.Length > 4 && resultIdleChange.Substring(0, 5) == "M0001"){
                        /* 0016058: MSG client - online/away status change - if previous status = hidden, 
                        do not restore to hide, although the system stays on hide status */
                        Global.imState = Global.imStatePrevious;
                        changeNotifyIconState(Global.imState);
                    } else {
                        // On a reply not starting with "M0001" the state stays idle, so the next
                        // activation tries again.
                        Thread.Sleep(10000);
                    }
            }
        }
        /// <summary>
        /// Follows the owner chain from the control's handle until GetWindow returns zero, then
        /// returns the last non-zero handle. A control with no owner gets its own handle back.
        /// </summary>
        IntPtr GetTopLevelOwner(Control c) {
	        IntPtr top = c.Handle;
	        IntPtr hwnd = c.Handle;
	        while (hwnd != IntPtr.Zero) {
		        hwnd = GetWindow(hwnd, 4);
                /* this is 'GW_OWNER' but is not described as such in the MSDN page */
		        if (hwnd != IntPtr.Zero) {
			        top = hwnd;
                }
	        }
	        return top;
        }
        public void reduceMemory(){
            // After a short pause the form is minimised, resized to its fixed client size, shown,
            // restored to normal and activated.
            Thread.Sleep(100);
            this.WindowState = FormWindowState.Minimized;
            this.ClientSize = new System.Drawing.Size(368, 584);
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
            this.Visible = true;
            this.Activate();
        }
        private void loadMP3Timer_Tick(object sender, System.EventArgs e) {
            // Stopping the timer first makes it one-shot. loadMP3Player then runs on a named
            // background thread at below-normal priority instead of on the UI thread.
            this.loadMP3Timer.Stop();
            Thread loadMP3PlayerThread = new Thread(new ThreadStart(this.loadMP3Player));
            loadMP3PlayerThread.Name = "loadMP3Player";
            loadMP3PlayerThread.Priority = ThreadPriority.BelowNormal;
            loadMP3PlayerThread.Start();
        }
        private void forgetPasswordCoolButton_Click(object sender, System.EventArgs e) {
            try{
                // Opens Global.URL_passwordHK through the shell.
                Process.Start(Global.URL_passwordHK);
            }
            catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("forgetPasswordCoolButton_Click :" + Excep.ToString());
                }
            }
        }
        private void coolButtonSetPortNo_Click(object sender, System.EventArgs e) {
            try{
                // The port dialog is modal and owned by this form.
                SetPortNumberDialog setPortNumberDialog = new SetPortNumberDialog();
                setPortNumberDialog.ShowDialog(this);
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("coolButtonSetPortNo_Click :" + Excep.ToString());
                }
            }
        }
        protected override bool ProcessCmdKey(ref Message msg,Keys keyData)
		{	
			try{
                // F1 on a key-down or system-key-down message opens context help and returns true
                // so the key goes no further. Every other key, and any exception, falls through to
                // the base handler.
                if(msg.Msg==((int)WindowMessage.WM_KEYDOWN) || msg.Msg==((int)WindowMessage.WM_SYSKEYDOWN)){ 
                    switch(keyData){
                        case Keys.F1:
                            this.popHelpLink();
                            return true;
                    }
                }
			} catch {}
            return base.ProcessCmdKey(ref msg,keyData);
		}
        private void popHelpLink(){
            try{
                // The first visible panel decides the link, checked in order: login, registration,
                // then home. Home gives the basic link when logged in and the demo link otherwise.
                // With none of them visible, nothing opens.
                if(loginPanel != null && loginPanel.Visible == true){
                    Process.Start(Global.URL_HelpmenuLogin);
                } else if(registrationPanel != null 
                    && registrationPanel.Visible == true){
                        Process.Start(Global.URL_HelpmenuReg);
                } else if(homePanel1 != null 
                    && homePanel1.Visible == true){
                        if(Global.isLogin == true){
                            Process.Start(Global.URL_HelpmenuBasic);
                        } else {
                            Process.Start(Global.URL_HelpmenuDemo);
                        }
                }
            } catch {}
        }
        private void scheduleCoolButton_Click(object sender, System.EventArgs e) {
            try{
                // The schedule form is shown modally, so the main window waits until it closes.
                ScheduleForm scheduleForm = new ScheduleForm();
                scheduleForm.ShowDialog(this);
            } catch(Exception Excep) {
                if(Global.Debug > 0){
                    MessageBox.Show("scheduleCoolButton_Click: " + Excep.ToString());
                }
            }
        }
        private void resetMainMenuImage(){
            // mainMenuClicked 1 to 4 selects Basic, Service, Setting or Help, and that button gets
            // its original image back. Zero resets nothing.
            if(mainMenuClicked == 1){
                btnBasic.mainPictureBox.Image = btnBasic.OriginalImage;
            } else if(mainMenuClicked == 2) {
                btnService.mainPictureBox.Image = btnService.OriginalImage;
            } else if(mainMenuClicked == 3) {
                btnSetting.mainPictureBox.Image = btnSetting.OriginalImage;
            } else if(mainMenuClicked == 4) {
                btnHelp.mainPictureBox.Image = btnHelp.OriginalImage;
            }
        }
        private void popContextMenu(){
            // Switches menus only when the cursor is over a different button than the open one.
            // Calling that button's click with a null sender skips the close toggle. With Basic
            // open and Service hovered, Basic's image is reset and btnService_Click(null, null)
            // opens the Service menu.
            if(mainMenuClicked == mainMenuHover || mainMenuHover == 0){
                return;
            }
            resetMainMenuImage();
            if(mainMenuHover == 1){
                this.btnBasic_Click(null, null);
            } else if(mainMenuHover == 2) {
                this.btnService_Click(null, null);
            } else if(mainMenuHover == 3) {
                this.btnSetting_Click(null, null);
            } else if(mainMenuHover == 4){
                this.btnHelp_Click(null, null);
            }
        }
        private void btnBasic_Click(object sender, EventArgs e) {
            /* close */
            if(sender != null && mainMenuClicked == 1){
                mainMenuClicked = 0;
                SendKeys.Send("{ESC}"); // close contextMenu
                actHook.Stop();
                return;
            }
            // The index is recorded before popContextMenu runs, so that call returns at once
            // unless the hover index points to another button.
            mainMenuClicked = 1;
            btnBasic.mainPictureBox.Image = btnBasic.MouseDownImage;
            this.actHook.Start(); // pop context menu when moving cursor to other buttons
            hideMenuTimer.Start();
            contextMenuBasic.Show(this, new Point(btnBasic.Location.X, btnBasic.Bottom));
            popContextMenu();
        }
        private void btnService_Click(object sender, EventArgs e) {
            /* close */
            if(sender != null && mainMenuClicked == 2){
                mainMenuClicked = 0;
                SendKeys.Send("{ESC}"); // close contextMenu
                actHook.Stop();
                return;
            }
            // Marks Service as open, shows its pressed image, starts the hook and hide timer, and
            // opens the menu under the button before checking whether the cursor has moved to
            // another button.
            mainMenuClicked = 2;
            btnService.mainPictureBox.Image = btnService.MouseDownImage;
            this.actHook.Start(); // pop context menu when moving cursor to other buttons      
            hideMenuTimer.Start();      
            contextMenuService.Show(this, new Point(btnService.Location.X, btnService.Bottom));
            popContextMenu();
        }
    }
}
