/*
 * Edits one address-book contact in a borderless, image-skinned dialog. The constructor only
 * stores the data manager, the record's mobile-number key and the group names. The load helpers
 * then fill the images, hover handlers, group and brand lists, and copy the record into the
 * controls. loadImages must come before loadTextFields and setTransparentWindows, which read the
 * image fields. The confirm handler validates and normalizes the inputs, writes any changed fields
 * back into objData and saves through the data manager, while Cancel clears
 * AddrBookGlobal.boolHasModified. MoveGroup is a separate public path that regroups a record by
 * number without touching the controls.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LormeVik.AddressBook.Data;
using LormeVik.Library.CoolButton;

namespace LormeVik.AddressBook.Dialog
{
	public partial class EditForm : Form
	{
        #region instance variables
        /// <summary>
        /// Key into AddrBookGlobal.addrBookDataList that loadTextFields uses to find the record
        /// being edited.
        /// </summary>
        private string				selectedMobileNo;
		/// <summary>
		/// Each element is added to the group combo by a foreach over string, so any element of
		/// another type throws and stops the loading there.
		/// </summary>
		private ArrayList			objGroupList;
		/// <summary>
		/// Used by the confirm handler to save, and MoveGroup creates one if it is null.
		/// </summary>
		private AddrBookDataManager objDataManager;
		/// <summary>
		/// The record shown in the form. It is set by loadTextFields, and confirm and MoveGroup
		/// read it. Confirm writes the edited values into its fields.
		/// </summary>
		private AddrBookData		objData;

		/// <summary>
		/// Screen position of the mouse at the last drag step, compared with the current position
		/// to get the next offset.
		/// </summary>
		Point ptMouseCurrentPos,ptMouseNewPos;
		/// <summary>
		/// Form location at the last drag step, and the location computed for the next one.
		/// </summary>
		Point ptFormPos,ptFormNewPos;
		/// <summary>
		/// True only between a left press and a left release on the form itself, and only while it
		/// is true does MouseMove move the window.
		/// </summary>
		private bool boolMouseDown = false;

		/// <summary>
		/// Mirrors the checkbox image. loadTextFields sets it, a click toggles it, and confirm
		/// turns it into 0 or 1.
		/// </summary>
		private bool boolSaveHistory;

        /// <summary>
        /// Unscaled background art that setTransparentWindows draws into bm.
        /// </summary>
        private Bitmap	bitmapBgPicture;
		/// <summary>
		/// Composite of black fill plus background. It is the source of the window region and then
		/// the form's BackgroundImage.
		/// </summary>
		private Bitmap	bm;

		/// <summary>
		/// Normal, hover and pressed images for the confirm and cancel picture boxes, swapped in by
		/// the mouse handlers.
		/// </summary>
		private Image imgConfirmBtn;
		private Image imgConfirmMouseOverBtn;
		private Image imgConfirmMouseDownBtn;
		private Image imgCancelBtn;
		private Image imgCancelMouseOverBtn;
		private Image imgCancelMouseDownBtn;

		/// <summary>
		/// Checked and unchecked images for the save-history box.
		/// </summary>
		private Image imgTrue;
		private Image imgFalse;

		/// <summary>
		/// Indexes 0 to 3 match the online status values chosen in loadTextFields.
		/// </summary>
		private Image[] imgOnlineStatus = new Image[4];

		private System.Windows.Forms.TextBox txtBoxMobileNo;
		private System.Windows.Forms.TextBox txtBoxNickname;
		private System.Windows.Forms.PictureBox picBoxConfirmBtn;
		private System.Windows.Forms.PictureBox picBoxCancelBtn;
		private System.Windows.Forms.PictureBox picBoxSaveHistory;
		private System.Windows.Forms.PictureBox picBoxOnline;
		private System.Windows.Forms.PictureBox picBoxEditBg;
		private System.Windows.Forms.ComboBox comboBoxBrandName;
		private System.Windows.Forms.ComboBox comboBoxBrandNo;
		private System.Windows.Forms.ComboBox comboBoxGroup;
		private System.Windows.Forms.TextBox txtBoxEmail;
		private System.Windows.Forms.TextBox txtBoxCompany;
		private LormeVik.Library.CoolButton.CoolButton btnEmail;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        #endregion

        /// <summary>
        /// The record is not looked up here. The lookup by selectedMobileNo happens later, in
        /// loadTextFields.
        /// </summary>
        public EditForm(AddrBookDataManager objDataManager,string selectedMobileNo,ArrayList groupList)
		{
			this.objDataManager  = objDataManager;
			this.selectedMobileNo = selectedMobileNo;
			this.objGroupList = groupList;
			InitializeComponent();
			// This is set after InitializeComponent, so it replaces the icon assigned by the
			// designer.
			this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here. Managed cleanup runs only when
			// disposing is true.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditForm));
            this.txtBoxMobileNo = new System.Windows.Forms.TextBox();
            this.txtBoxNickname = new System.Windows.Forms.TextBox();
            this.picBoxConfirmBtn = new System.Windows.Forms.PictureBox();
            this.picBoxCancelBtn = new System.Windows.Forms.PictureBox();
            this.picBoxEditBg = new System.Windows.Forms.PictureBox();
            this.picBoxSaveHistory = new System.Windows.Forms.PictureBox();
            this.picBoxOnline = new System.Windows.Forms.PictureBox();
            this.comboBoxBrandName = new System.Windows.Forms.ComboBox();
            this.comboBoxBrandNo = new System.Windows.Forms.ComboBox();
            this.comboBoxGroup = new System.Windows.Forms.ComboBox();
            this.txtBoxEmail = new System.Windows.Forms.TextBox();
            this.txtBoxCompany = new System.Windows.Forms.TextBox();
            this.btnEmail = new LormeVik.Library.CoolButton.CoolButton();
            this.SuspendLayout();
            // 
            // txtBoxMobileNo
            // 
            this.txtBoxMobileNo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.txtBoxMobileNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBoxMobileNo.ForeColor = System.Drawing.Color.White;
            this.txtBoxMobileNo.Location = new System.Drawing.Point(49, 103);
            this.txtBoxMobileNo.MaxLength = 13;
            this.txtBoxMobileNo.Name = "txtBoxMobileNo";
            this.txtBoxMobileNo.ReadOnly = true;
            this.txtBoxMobileNo.Size = new System.Drawing.Size(162, 22);
            this.txtBoxMobileNo.TabIndex = 1;
            this.txtBoxMobileNo.Text = "";
            this.txtBoxMobileNo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtBoxMobileNo_KeyUp);
            // 
            // txtBoxNickname
            // 
            this.txtBoxNickname.BackColor = System.Drawing.Color.DimGray;
            this.txtBoxNickname.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBoxNickname.ForeColor = System.Drawing.Color.White;
            this.txtBoxNickname.Location = new System.Drawing.Point(49, 154);
            this.txtBoxNickname.MaxLength = 50;
            this.txtBoxNickname.Name = "txtBoxNickname";
            this.txtBoxNickname.Size = new System.Drawing.Size(162, 22);
            this.txtBoxNickname.TabIndex = 2;
            this.txtBoxNickname.Text = "";
            this.txtBoxNickname.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtBoxNickname_KeyUp);
            // 
            // picBoxConfirmBtn
            // 
            this.picBoxConfirmBtn.Image = ((System.Drawing.Image)(resources.GetObject("picBoxConfirmBtn.Image")));
            this.picBoxConfirmBtn.Location = new System.Drawing.Point(51, 432);
            this.picBoxConfirmBtn.Name = "picBoxConfirmBtn";
            this.picBoxConfirmBtn.Size = new System.Drawing.Size(77, 47);
            this.picBoxConfirmBtn.TabIndex = 2;
            this.picBoxConfirmBtn.TabStop = false;
            this.picBoxConfirmBtn.Click += new System.EventHandler(this.picBoxConfirmBtn_Click);
            // 
            // picBoxCancelBtn
            // 
            this.picBoxCancelBtn.Image = ((System.Drawing.Image)(resources.GetObject("picBoxCancelBtn.Image")));
            this.picBoxCancelBtn.Location = new System.Drawing.Point(129, 432);
            this.picBoxCancelBtn.Name = "picBoxCancelBtn";
            this.picBoxCancelBtn.Size = new System.Drawing.Size(77, 47);
            this.picBoxCancelBtn.TabIndex = 3;
            this.picBoxCancelBtn.TabStop = false;
            this.picBoxCancelBtn.Click += new System.EventHandler(this.picBoxCancelBtn_Click);
            // 
            // picBoxEditBg
            // 
            this.picBoxEditBg.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picBoxEditBg.BackgroundImage")));
            this.picBoxEditBg.Location = new System.Drawing.Point(0, 0);
            this.picBoxEditBg.Name = "picBoxEditBg";
            this.picBoxEditBg.Size = new System.Drawing.Size(259, 490);
            this.picBoxEditBg.TabIndex = 4;
            this.picBoxEditBg.TabStop = false;
            this.picBoxEditBg.Visible = false;
            // 
            // picBoxSaveHistory
            // 
            this.picBoxSaveHistory.Image = ((System.Drawing.Image)(resources.GetObject("picBoxSaveHistory.Image")));
            this.picBoxSaveHistory.Location = new System.Drawing.Point(205, 402);
            this.picBoxSaveHistory.Name = "picBoxSaveHistory";
            this.picBoxSaveHistory.Size = new System.Drawing.Size(13, 13);
            this.picBoxSaveHistory.TabIndex = 12;
            this.picBoxSaveHistory.TabStop = false;
            this.picBoxSaveHistory.Click += new System.EventHandler(this.picBoxSaveHistory_Click);
            // 
            // picBoxOnline
            // 
            this.picBoxOnline.Image = ((System.Drawing.Image)(resources.GetObject("picBoxOnline.Image")));
            this.picBoxOnline.Location = new System.Drawing.Point(78, 403);
            this.picBoxOnline.Name = "picBoxOnline";
            this.picBoxOnline.Size = new System.Drawing.Size(13, 13);
            this.picBoxOnline.TabIndex = 13;
            this.picBoxOnline.TabStop = false;
            this.picBoxOnline.Click += new System.EventHandler(this.picBoxOnline_Click);
            // 
            // comboBoxBrandName
            // 
            this.comboBoxBrandName.BackColor = System.Drawing.Color.DimGray;
            this.comboBoxBrandName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBrandName.ForeColor = System.Drawing.Color.White;
            this.comboBoxBrandName.Location = new System.Drawing.Point(49, 206);
            this.comboBoxBrandName.Name = "comboBoxBrandName";
            this.comboBoxBrandName.Size = new System.Drawing.Size(162, 20);
            this.comboBoxBrandName.TabIndex = 3;
            this.comboBoxBrandName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboBoxBrandName_KeyUp);
            this.comboBoxBrandName.SelectedIndexChanged += new System.EventHandler(this.comboBoxBrandName_SelectedIndexChanged);
            // 
            // comboBoxBrandNo
            // 
            this.comboBoxBrandNo.BackColor = System.Drawing.Color.DimGray;
            this.comboBoxBrandNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBrandNo.ForeColor = System.Drawing.Color.White;
            this.comboBoxBrandNo.Location = new System.Drawing.Point(49, 259);
            this.comboBoxBrandNo.Name = "comboBoxBrandNo";
            this.comboBoxBrandNo.Size = new System.Drawing.Size(162, 20);
            this.comboBoxBrandNo.TabIndex = 4;
            this.comboBoxBrandNo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboBoxBrandNo_KeyUp);
            // 
            // comboBoxGroup
            // 
            this.comboBoxGroup.BackColor = System.Drawing.Color.DimGray;
            this.comboBoxGroup.ForeColor = System.Drawing.Color.White;
            this.comboBoxGroup.Location = new System.Drawing.Point(50, 56);
            this.comboBoxGroup.MaxLength = 20;
            this.comboBoxGroup.Name = "comboBoxGroup";
            this.comboBoxGroup.Size = new System.Drawing.Size(162, 20);
            this.comboBoxGroup.TabIndex = 0;
            this.comboBoxGroup.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboBoxGroup_KeyUp);
            // 
            // txtBoxEmail
            // 
            this.txtBoxEmail.BackColor = System.Drawing.Color.DimGray;
            this.txtBoxEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBoxEmail.ForeColor = System.Drawing.Color.White;
            this.txtBoxEmail.Location = new System.Drawing.Point(49, 312);
            this.txtBoxEmail.MaxLength = 50;
            this.txtBoxEmail.Name = "txtBoxEmail";
            this.txtBoxEmail.Size = new System.Drawing.Size(116, 22);
            this.txtBoxEmail.TabIndex = 18;
            this.txtBoxEmail.Text = "";
            // 
            // txtBoxCompany
            // 
            this.txtBoxCompany.BackColor = System.Drawing.Color.DimGray;
            this.txtBoxCompany.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBoxCompany.ForeColor = System.Drawing.Color.White;
            this.txtBoxCompany.Location = new System.Drawing.Point(49, 364);
            this.txtBoxCompany.MaxLength = 60;
            this.txtBoxCompany.Name = "txtBoxCompany";
            this.txtBoxCompany.Size = new System.Drawing.Size(162, 22);
            this.txtBoxCompany.TabIndex = 19;
            this.txtBoxCompany.Text = "";
            // 
            // btnEmail
            // 
            this.btnEmail.BackgroundColor = System.Drawing.Color.Empty;
            this.btnEmail.BorderImage = null;
            this.btnEmail.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnEmail.DisableImage = null;
            this.btnEmail.EnableBtn = true;
            this.btnEmail.Engaged = false;
            this.btnEmail.EngagedImage = null;
            this.btnEmail.Location = new System.Drawing.Point(165, 311);
            this.btnEmail.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnEmail.MouseDownImage")));
            this.btnEmail.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnEmail.MouseOverImage")));
            this.btnEmail.Name = "btnEmail";
            this.btnEmail.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnEmail.OriginalImage")));
            this.btnEmail.Size = new System.Drawing.Size(47, 22);
		this.btnEmail.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnEmail.TabIndex = 20;
            this.btnEmail.ToolTips = "";
            this.btnEmail.Click += new System.EventHandler(this.btnEmail_Click);
            // 
            // EditForm
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(259, 490);
            this.Controls.Add(this.btnEmail);
            this.Controls.Add(this.txtBoxCompany);
            this.Controls.Add(this.txtBoxEmail);
            this.Controls.Add(this.txtBoxNickname);
            this.Controls.Add(this.txtBoxMobileNo);
            this.Controls.Add(this.comboBoxGroup);
            this.Controls.Add(this.comboBoxBrandNo);
            this.Controls.Add(this.comboBoxBrandName);
            this.Controls.Add(this.picBoxOnline);
            this.Controls.Add(this.picBoxSaveHistory);
            this.Controls.Add(this.picBoxCancelBtn);
            this.Controls.Add(this.picBoxConfirmBtn);
            this.Controls.Add(this.picBoxEditBg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CoOL!";
            this.TransparencyKey = System.Drawing.Color.LightGray;
            this.Load += new System.EventHandler(this.EditForm_Load);
            this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Reads every image from a manifest resource stream by name. Any failure is caught, and
		/// with Global.Debug above zero it is reported in a message box.
		/// </summary>
		private void loadImages()
		{
			// All images load inside one try. If one fails, every image after it stays null.
			try
			{
				// A copy is made as a Bitmap so setTransparentWindows can draw it onto the
				// composite.
				bitmapBgPicture    = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream
					("LormeVik.CommonImages.ShareImages.addBg.png")));

				imgConfirmMouseOverBtn = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream
					("LormeVik.CommonImages.ShareImages.confirmMouseOverBtn.png"));

				imgConfirmBtn          = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream
					("LormeVik.CommonImages.ShareImages.confirmBtn.png"));

				imgConfirmMouseDownBtn = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream
					("LormeVik.CommonImages.ShareImages.confirmMouseDownBtn.png"));

				imgCancelMouseOverBtn  = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream
					("LormeVik.CommonImages.ShareImages.cancelMouseOverBtn.png"));

				imgCancelBtn           = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream
					("LormeVik.CommonImages.ShareImages.cancelBtn.png"));
				
				imgCancelMouseDownBtn  = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream
					("LormeVik.CommonImages.ShareImages.cancelMouseDownBtn.png"));

				imgTrue  = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream
					("LormeVik.CommonImages.ShareImages.true.bmp"));

				imgFalse = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream
					("LormeVik.CommonImages.ShareImages.false.bmp"));

				imgOnlineStatus[0] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream
					("LormeVik.CommonImages.AddressBook.AddrBookFormImages.onlineStatus0.png"));
				imgOnlineStatus[1] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream
					("LormeVik.CommonImages.AddressBook.AddrBookFormImages.onlineStatus1.png"));
				imgOnlineStatus[2] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream
					("LormeVik.CommonImages.AddressBook.AddrBookFormImages.onlineStatus2.png"));
				imgOnlineStatus[3] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream
					("LormeVik.CommonImages.AddressBook.AddrBookFormImages.onlineStatus3.png"));
			}
			catch (Exception  exc)
			{if(Global.Debug>0)
				MessageBox.Show(": " + exc.ToString());}
		}

		/// <summary>
		/// Hover and press images are wired here in code, while the Click handlers come from the
		/// designer. Each call attaches the handlers again, so calling it twice runs each handler
		/// twice per event.
		/// </summary>
		private void loadEventHandlers()
		{
			try
			{
				picBoxConfirmBtn.MouseMove += new MouseEventHandler(this.picBoxConfirmBtn_MouseMove);
				picBoxConfirmBtn.MouseLeave += new EventHandler(this.picBoxConfirmBtn_MouseLeave);
				picBoxConfirmBtn.MouseDown += new MouseEventHandler(this.picBoxConfirmBtn_MouseDown);

				picBoxCancelBtn.MouseMove += new MouseEventHandler(this.picBoxCancelBtn_MouseMove);
				picBoxCancelBtn.MouseLeave += new EventHandler(this.picBoxCancelBtn_MouseLeave);
				picBoxCancelBtn.MouseDown += new MouseEventHandler(this.picBoxCancelBtn_MouseDown);	

				// The designer sets FormBorderStyle.None, so these three handlers are what let the
				// user drag the window by its background. Presses on child controls go to those
				// controls and do not start a drag.
				this.MouseDown += new MouseEventHandler(this.EditForm_MouseDown);
				this.MouseUp += new MouseEventHandler(this.EditForm_MouseUp);
				this.MouseMove += new MouseEventHandler(this.EditForm_MouseMove);
			}
			catch (Exception  exc)
			{if(Global.Debug>0)
				MessageBox.Show(": " + exc.ToString());}
		}

		/// <summary>
		/// A null list throws at the foreach and is caught, which leaves the combo empty. The user
		/// can still type a group, since the combo is not a drop-down list.
		/// </summary>
		private void loadGroup()
		{
			try
			{
				foreach (string tempName in objGroupList)
				{
					this.comboBoxGroup.Items.Add(tempName);
				}
			}
			catch (Exception  exc)
			{if(Global.Debug>0)
				MessageBox.Show(": " + exc.ToString());}
		}

		/// <summary>
		/// Items are added without clearing first, so each call appends the whole brand list again.
		/// </summary>
		private void loadMobileType()
		{
			try
			{
				// The brand list is loaded once, the first time it is null or empty.
				if (Global.objMobileBrandNameList == null || Global.objMobileBrandNameList.Count <= 0)
				{
					Global.loadGlobalMobileBrandNameList();
				}
				this.comboBoxBrandName.Items.AddRange (Global.objMobileBrandNameList.ToArray());
			}
			catch (Exception  exc)
			{if(Global.Debug>0)
				MessageBox.Show(": " + exc.ToString());}
		}

		private void loadTextFields()
		{
			try
			{
				// objData is only assigned if this lookup succeeds. If it throws into the catch,
				// objData keeps its previous value and the controls stay as they were.
				int index = AddrBookGlobal.addrBookDataList.IndexOfKey(selectedMobileNo);
				this.objData = (AddrBookData)AddrBookGlobal.addrBookDataList.GetByIndex(index);

				this.comboBoxGroup.Text = objData.Group;
				this.txtBoxMobileNo.Text = objData.MobileNo;
				// The mobile number is the key of the record, so it is shown but never edited.
				this.txtBoxMobileNo.ReadOnly = true;
				this.txtBoxMobileNo.Enabled = true;

				this.txtBoxNickname.Text = objData.Nickname;

				// "-" is the placeholder that confirm stores when brand or type is missing.
				if (objData.MobileBrand != "-" && objData.MobileType != "-")
				{
					// The brand is set first so that its SelectedIndexChanged handler can fill the
					// type list before the type text is set. In the other order, the handler would
					// clear the type right after it was set.
					this.comboBoxBrandName.Text = objData.MobileBrand;
					this.comboBoxBrandNo.Text = objData.MobileType;
				}
				else
				{
					this.comboBoxBrandName.Text = String.Empty;
					this.comboBoxBrandNo.Text = String.Empty;
				}


				// Only the value 1 counts as saving history, and any other value shows the
				// unchecked image.
				if (objData.SaveHistory == 1)
				{
					this.boolSaveHistory = true;
					this.picBoxSaveHistory.Image = imgTrue;
				}
				else
				{
					this.boolSaveHistory = false;
					this.picBoxSaveHistory.Image = imgFalse;
				}

				// The order of these tests decides the icon. Bit 4 wins first, then an exact value
				// of 3, then bit 1. For example, 5 shows status 2, 3 shows status 3, 1 shows
				// status 1, and 2 shows status 0, because 2 & 1 is zero.
				if((objData.CanViewOnline & 4) > 0)
				{
					this.picBoxOnline.Image = imgOnlineStatus[2];
				}
				else if(objData.CanViewOnline == 3)
				{
					this.picBoxOnline.Image = imgOnlineStatus[3];
				}
				else if((objData.CanViewOnline & 1) > 0)
				{
					this.picBoxOnline.Image = imgOnlineStatus[1];
				}
				else
				{
					this.picBoxOnline.Image = imgOnlineStatus[0];
				}

				// Email and company are copied as they are, with no placeholder handling.
				this.txtBoxEmail.Text = objData.Email;
                this.txtBoxCompany.Text = objData.Company;
			}
			catch (Exception  exc)
			{if(Global.Debug>0)
				MessageBox.Show(": " + exc.ToString());}
		}

		/// <summary>
		/// Rebuilds the type list from Global.objMobileTypeList whenever the brand selection
		/// changes, including when loadTextFields sets the brand.
		/// </summary>
		private void comboBoxBrandName_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
			try
			{
				// The type list is cleared on each brand change, so it only ever holds types for
				// the current brand.
				this.comboBoxBrandNo.Text = String.Empty;
				this.comboBoxBrandNo.Items.Clear();

				int selectedIndex = comboBoxBrandName.SelectedIndex;
				string selectedBrandName = comboBoxBrandName.Items[selectedIndex].ToString();

				// With no global type list, the type combo stays empty after the clear above.
				if (Global.objMobileTypeList != null)
				{
					for (int i=0 ; i<Global.objMobileTypeList.Count ; i++)
					{
						// Entries are "brand,type" strings. An entry without a comma gives a
						// one-element array and is skipped, and Split always returns at least one
						// element, so index 0 always exists.
						string fullText = Global.objMobileTypeList[i].ToString();
						string[] TempArray = fullText.Split(new Char[] {','});
						
						// The match is exact and case-sensitive. "Nokia,3310" adds "3310" for
						// brand "Nokia", "Nokia, 3310" adds " 3310" with its space, and
						// "Nokia,3310,x" adds only "3310".
						if (TempArray[0] == selectedBrandName && TempArray.Length>1)
						{
							this.comboBoxBrandNo.Items.Add(TempArray[1]);
						}
					}
				}
			}
			catch (Exception  exc)
			{if(Global.Debug>0)
				MessageBox.Show(": " + exc.ToString());}
		}

		/// <summary>
		/// Shapes the window to its background art and installs that art as the form background. It
		/// needs bitmapBgPicture from loadImages, and without it DrawImage throws into the catch.
		/// </summary>
		private void setTransparentWindows()
		{
			try
			{
				// The designer's LightGray transparency key is cleared because the region takes
				// over shaping the window.
				this.TransparencyKey = Color.Empty;
				// The form has no border, so Width and Height equal the designer's 259 by 490
				// client size.
				bm = new Bitmap(this.Width,this.Height);
				Graphics g = Graphics.FromImage(bm);
				Rectangle r= new Rectangle(0,0,bm.Width,bm.Height);
				Brush b=new SolidBrush(Color.Black);

				g.FillRectangle(b,r);
				g.DrawImage(bitmapBgPicture,0,0);
				// The Graphics is released before bm is handed on to the region converter and the
				// form.
				g.Dispose();

				Color TransparentColor=Color.Red;
				// The background is drawn over black, and red pixels are used as the color key
				// when building the window region.
				this.Region=Library.BitmapToRegion.Convert(bm, TransparentColor, Library.TransparencyMode.ColorKeyTransparent);

				// Using the same composite as the background keeps the painted art lined up with
				// the region cut from it.
				this.BackgroundImage=bm;
			}
			catch (Exception  exc)
			{if(Global.Debug>0)
				MessageBox.Show(": " + exc.ToString());}
		}

		/// <summary>
		/// Control.MousePosition is in screen coordinates, which stay fixed while the form moves,
		/// so the drag offset does not drift.
		/// </summary>
		private void EditForm_MouseDown(object sender, MouseEventArgs e)
		{
			if(e.Button==MouseButtons.Left)
			{
				boolMouseDown = true;
				ptMouseCurrentPos = System.Windows.Forms.Control.MousePosition;
				ptFormPos = this.Location;
			}	
		}

		private void EditForm_MouseUp(object sender, MouseEventArgs e)
		{
			if(e.Button==MouseButtons.Left)
			{
				boolMouseDown = false;
			}		
		}

		private void EditForm_MouseMove(object sender, MouseEventArgs e)
		{
			if(boolMouseDown == true )
			{
				ptMouseNewPos = System.Windows.Forms.Control.MousePosition;

				// The new location is the drag-start location plus the mouse movement. With the
				// mouse moving from (100,100) to (110,95) and the form at (300,200), the form goes
				// to (310,195).
				ptFormNewPos.X = ptMouseNewPos.X - ptMouseCurrentPos.X + ptFormPos.X;
				ptFormNewPos.Y = ptMouseNewPos.Y - ptMouseCurrentPos.Y + ptFormPos.Y;

				this.Location = ptFormNewPos;
				// The start points are moved up to the current ones so that each move adds only
				// the latest step.
				ptFormPos = ptFormNewPos;
				ptMouseCurrentPos = ptMouseNewPos;
			
			}		
			
		}

		/// <summary>
		/// Only the flag and the image change here. Nothing is saved until confirm reads
		/// boolSaveHistory.
		/// </summary>
		private void picBoxSaveHistory_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (boolSaveHistory == false)
				{
					boolSaveHistory = true;
					this.picBoxSaveHistory.Image = imgTrue;
				}
				else 
				{
					boolSaveHistory = false;
					this.picBoxSaveHistory.Image = imgFalse;
				}
			}
			catch (Exception  exc)
			{if(Global.Debug>0)
				MessageBox.Show(": " + exc.ToString());}
		}
		
		private void picBoxOnline_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The three cancel handlers cycle the box through its hover, normal and pressed images.
		/// The mouse events are attached by loadEventHandlers.
		/// </summary>
		private void picBoxCancelBtn_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.picBoxCancelBtn.Image = this.imgCancelMouseOverBtn;
		}

		private void picBoxCancelBtn_MouseLeave(object sender, System.EventArgs e)
		{
			this.picBoxCancelBtn.Image = this.imgCancelBtn;
		}

		private void picBoxCancelBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.picBoxCancelBtn.Image = this.imgCancelMouseDownBtn;
		}

		private void picBoxCancelBtn_Click(object sender, System.EventArgs e)
		{
			// Cancel clears the modified flag before closing, so the caller sees no change.
			AddrBookGlobal.boolHasModified = false;
			// Dispose closes the dialog, and nothing typed into the controls reaches objData.
			this.Dispose();
		}

		/// <summary>
		/// The same three-state image cycle as for cancel, applied to the confirm box.
		/// </summary>
		private void picBoxConfirmBtn_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.picBoxConfirmBtn.Image = this.imgConfirmMouseOverBtn;
		}

		private void picBoxConfirmBtn_MouseLeave(object sender, System.EventArgs e)
		{
			this.picBoxConfirmBtn.Image = this.imgConfirmBtn;
		}

		private void picBoxConfirmBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.picBoxConfirmBtn.Image = this.imgConfirmMouseDownBtn;
		}

		/// <summary>
		/// Reads the controls, validates and normalizes them, and writes them to objData only when
		/// something changed. The form then closes unless characters were rejected.
		/// </summary>
		private void picBoxConfirmBtn_Click(object sender, System.EventArgs e)
		{
			bool closeForm = true;
			try
			{
				string newGroup = this.comboBoxGroup.Text;
				string newNickname = AddrBookGlobal.verifyString(txtBoxNickname.Text,50,",");
				string newBrand = this.comboBoxBrandName.Text;
				string newType  = this.comboBoxBrandNo.Text;
				// The online value is taken unchanged from the loaded record, so it never causes a
				// save on its own.
				int newOnline = objData.CanViewOnline;
				// It stays 0 unless the checkbox is set, so any stored value other than 1 becomes
				// 0 once another field changes.
				int newSave=0;

				// E-mail and company go through the AddrBookGlobal helpers before the character
				// check below.
				string newEmail = AddrBookGlobal.verifyEmailInput(txtBoxEmail.Text);
                string newCompany = AddrBookGlobal.verifyString(txtBoxCompany.Text,60,",");

				// Group and nickname must not contain a comma or "(", while e-mail and company are
				// only checked for commas. The test runs on the values after the verify helpers
				// have processed them.
				if (newGroup.IndexOf(",") == -1 && newGroup.IndexOf("(") == -1 && newNickname.IndexOf(",") == -1 && newNickname.IndexOf("(") == -1 &&
					newEmail.IndexOf(",") == -1 && newCompany.IndexOf(",") == -1)
				{
					// An empty or all-space group falls back to the not-grouped text. Longer names
					// keep their first 20 characters, so a 25-character name keeps characters 0 to
					// 19.
					if (newGroup == null || newGroup == String.Empty || checkEntryIsAllSpace(newGroup))
						newGroup = Global.Text_NotGrouped;
					else if (newGroup.Length > 20)
						newGroup = newGroup.Substring(0,20);

					// An empty or all-space nickname falls back to the contact's mobile number.
					if (newNickname == null || newNickname == String.Empty || checkEntryIsAllSpace(newNickname))
						newNickname = this.txtBoxMobileNo.Text;

					// Brand and type are stored as a pair. If either is empty, both become "-",
					// and loadTextFields shows them only when neither is "-".
					if (newBrand == null || newBrand == String.Empty || newType == null || newType == String.Empty)
					{
						newBrand = "-";
						newType  = "-";
					}

					if (boolSaveHistory == true)
						newSave = 1;

					// The record is written and boolHasModified is set only when at least one
					// field differs from the stored record. Otherwise nothing is saved.
					if (objData.Group != newGroup || objData.Nickname != newNickname || objData.MobileBrand != newBrand || objData.MobileType != newType ||
						objData.CanViewOnline != newOnline || objData.SaveHistory != newSave || objData.Email != newEmail || objData.Company != newCompany)
					{
						objData.Group  = newGroup;
						objData.Nickname  = newNickname;
						objData.MobileBrand = newBrand;
						objData.MobileType  = newType;
						objData.CanViewOnline = newOnline;
						objData.SaveHistory   = newSave;
						objData.Email	=	newEmail;
						objData.Company = newCompany;

						// The flag is set before the save so that it is already set by the time
						// the save runs.
						AddrBookGlobal.boolHasModified = true;
						this.objDataManager.saveAddressBookFile(false);
					}
					else if (Global.Debug > 0)
						MessageBox.Show(Global.Text_NoChangeInRecord,Global.Text_CoOL,MessageBoxButtons.OK,MessageBoxIcon.Information);	
				}
				else
				{
					MessageBox.Show(Global.Text_InvaildCharacterInput,Global.Text_Error,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					closeForm = false;
				}
			}
			catch (Exception  exc)
			{if(Global.Debug>0)
				MessageBox.Show(": " + exc.ToString());}
			finally
			{
				// This runs on every path. The dialog closes except after the invalid-character
				// warning, where it stays open so the user can correct the input.
				if (closeForm)
					this.Dispose();
			}
		}


		/// <summary>
		/// Hands the e-mail text to Library.Common.ProgramRun only if it matches the pattern.
		/// Non-matching text is silently ignored.
		/// </summary>
		private void btnEmail_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.Text.RegularExpressions.Regex checkEmailFormat = new System.Text.RegularExpressions.Regex
					(@"^[_a-z0-9-]+(\.[_a-z0-9-]+)*@[a-z0-9-]+(\.[a-z0-9-]+)*(\.[a-z]{2,3})$");

				if (checkEmailFormat.IsMatch(this.txtBoxEmail.Text))
				{
					Library.Common.ProgramRun(this.txtBoxEmail.Text);
				}
			}
			catch (Exception  exc)
			{if(Global.Debug>0)
				MessageBox.Show("btnEmail_Click: " + exc.ToString());}
		}


		/// <summary>
		/// Returns true for an empty or whitespace-only string. A null input throws inside the try
		/// and comes back as false, so callers test for null first.
		/// </summary>
		private bool checkEntryIsAllSpace(string input)
		{
			try
			{
				if (input.Trim().Length < 1)
					return true;
				else
					return false;
			}
			catch (Exception  exc)
			{if(Global.Debug>0)
				MessageBox.Show(": " + exc.ToString());
				return false;}
		}
		

		/// <summary>
		/// Releasing Enter in the group, mobile number, nickname, brand or type field confirms the
		/// dialog. E-mail and company have no such handler.
		/// </summary>
		private void comboBoxGroup_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				Keys k = e.KeyCode;

				if (e.KeyCode == Keys.Enter)
				{
					// Enter in this field confirms. The confirm handler does not use its sender or
					// event arguments, so null is passed for both.
					this.picBoxConfirmBtn_Click(null,null);
				}
			}
			catch (Exception  exc)
			{if(Global.Debug>0)
				MessageBox.Show(": " + exc.ToString());}
		}

		/// <summary>
		/// The field is read-only but still receives key events, so Enter here confirms as well.
		/// </summary>
		private void txtBoxMobileNo_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				Keys k = e.KeyCode;

				if (e.KeyCode == Keys.Enter)
				{
					this.picBoxConfirmBtn_Click(null,null);
				}
			}
			catch (Exception  exc)
			{if(Global.Debug>0)
				MessageBox.Show(": " + exc.ToString());}
		}

		/// <summary>
		/// Same Enter-to-confirm behaviour for the nickname field.
		/// </summary>
		private void txtBoxNickname_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				Keys k = e.KeyCode;

				if (e.KeyCode == Keys.Enter)
				{
					this.picBoxConfirmBtn_Click(null,null);
				}
			}
			catch (Exception  exc)
			{if(Global.Debug>0)
				MessageBox.Show(": " + exc.ToString());}
		}

		/// <summary>
		/// Same Enter-to-confirm behaviour for the brand list.
		/// </summary>
		private void comboBoxBrandName_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				Keys k = e.KeyCode;

				if (e.KeyCode == Keys.Enter)
				{
					this.picBoxConfirmBtn_Click(null,null);
				}
			}
			catch (Exception  exc)
			{if(Global.Debug>0)
				MessageBox.Show(": " + exc.ToString());}
		}

		/// <summary>
		/// Same Enter-to-confirm behaviour for the type list.
		/// </summary>
		private void comboBoxBrandNo_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				Keys k = e.KeyCode;

				if (e.KeyCode == Keys.Enter)
				{
					this.picBoxConfirmBtn_Click(null,null);
				}
			}
			catch (Exception  exc)
			{if(Global.Debug>0)
				MessageBox.Show(": " + exc.ToString());}
		}

		protected override void WndProc(ref Message m)
		{
			try
			{
				// When the session is asked to end, the whole process exits at once instead of
				// waiting for the dialog to close.
				if (m.Msg == 0x0011) // WM_QUERYENDSESSION
				{
					Environment.Exit(0);
				}
			}
			catch (Exception  exc)
			{if(Global.Debug>0)
				MessageBox.Show(": " + exc.ToString());}
			finally
			{
				// Placed in finally so every other message still gets default processing, even if
				// the check above throws.
				base.WndProc(ref m);
			}
		}

		/// <summary>
		/// Changes one record's group by mobile number without reading the form's controls. This
		/// makes it usable on a form that has not loaded a record.
		/// </summary>
		public void MoveGroup(string mobileNo,string newGroup)
		{
			try
			{
				// Each check only clears the flag, so several messages can appear for one call,
				// and nothing is changed unless all checks pass.
				bool canProceed = true;

				if (mobileNo == null || mobileNo == String.Empty || newGroup == null || newGroup == String.Empty)
				{
					MessageBox.Show("mobileNo cannot be null or newGroup cannot be null");
					canProceed = false;
				}

				// Unlike the confirm handler, this path rejects only commas and blank names. It
				// does not check "(" or cut long names to 20 characters.
				if (newGroup.IndexOf(",") != -1 || checkEntryIsAllSpace(newGroup))
				{
					MessageBox.Show("newGroup contains invaild characters");
					canProceed = false;
				}

				// The area code is stripped before the lookup, because stored keys are compared
				// against the stripped number.
				mobileNo = Global.removeAreaCode(mobileNo);

				if (!AddrBookGlobal.addrBookDataList.Contains(mobileNo))
				{
					MessageBox.Show("Address Book does not contain this mobileNo");
					canProceed = false;
				}

				if (canProceed)
				{
					// An already loaded record is reused when it belongs to this mobile number, and
					// the list is read otherwise.
					AddrBookData tempData = objData;
					// The != here compares object references, so a loaded objData for another
					// number is not reused.
					if (tempData == null || AddrBookGlobal.addrBookDataList[mobileNo] != tempData)
					{
						int tempIndex = AddrBookGlobal.addrBookDataList.IndexOfKey(mobileNo);
						tempData = (AddrBookData)AddrBookGlobal.addrBookDataList.GetByIndex(tempIndex);
					}

					// The file is saved only when the group actually changes.
					if (tempData.Group != newGroup)
					{
						tempData.Group = newGroup;

						// When this method is called without a data manager, one is created.
						if (objDataManager == null)
							objDataManager = new AddrBookDataManager();

						// Unlike confirm, this leaves AddrBookGlobal.boolHasModified untouched.
						objDataManager.saveAddressBookFile();
					}
				}
			}
			catch (Exception  exc)
			{if(Global.Debug>0)
				MessageBox.Show(": " + exc.ToString());}
		}
	}
}
