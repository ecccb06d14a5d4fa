/*
 * Collects one new contact, checks it, adds it to the shared AddrBookGlobal.addrBookDataList and
 * mobileNoList, and saves the book through the AddrBookDataManager it is given. The constructor
 * only stores the manager, the caller's group names and an optional number. AddForm_Load turns
 * these into the group, telco and brand choices, and picking a brand fills the model list from
 * Global.objMobileTypeList. btnConfirm_Click runs its checks in a fixed order and returns at the
 * first failure, so the dialog stays open. On success it sets boolHasAdded and disposes the form,
 * the same way Cancel closes it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LormeVik.AddressBook.Data;

namespace LormeVik.AddressBook.Dialog
{
	/// <summary>
	/// Adds one contact to the address book: group, nickname, mobile number, telco, brand, model,
	/// e-mail and company. A number already in the book shows RepeatMobileNoErrorForm.
	/// </summary>
	public class AddForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Supplies telcoList and mobileBrandList, builds the record and saves the book.
		/// btnConfirm_Click uses it without a null check, so the caller must pass a manager.
		/// </summary>
		private AddrBookDataManager objDataManager;
		/// <summary>
		/// This is the caller's own list object, offered as group choices; it is not copied.
		/// </summary>
		private ArrayList objGroupList;
		private string strMobileNo;

		/// <summary>
		/// True once a contact has been added and the book saved.
		/// </summary>
		public bool boolHasAdded = false;

		private System.Windows.Forms.Label labelGroup;
		private System.Windows.Forms.Label labelNickname;
		private System.Windows.Forms.Label labelMobileNo;
		private System.Windows.Forms.Label labelTelco;
		private System.Windows.Forms.Label labelBrand;
		private System.Windows.Forms.Label labelModel;
		private System.Windows.Forms.Label labelEmail;
		private System.Windows.Forms.Label labelCompany;
		private System.Windows.Forms.ComboBox comboBoxGroup;
		private System.Windows.Forms.TextBox txtBoxNickname;
		private System.Windows.Forms.TextBox txtBoxMobileNo;
		private System.Windows.Forms.ComboBox comboBoxTelco;
		private System.Windows.Forms.ComboBox comboBoxBrandName;
		private System.Windows.Forms.ComboBox comboBoxBrandNo;
		private System.Windows.Forms.TextBox txtBoxEmail;
		private System.Windows.Forms.TextBox txtBoxCompany;
		private System.Windows.Forms.Button btnConfirm;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// mobileNo, when not null, is filled in as the number to add.
		/// </summary>
		public AddForm(string mobileNo, AddrBookDataManager objDataManager, ArrayList groupList)
		{
			this.strMobileNo = mobileNo;
			this.objDataManager = objDataManager;
			// A null list becomes an empty one, so the foreach in AddForm_Load can run without a
			// check.
			if (groupList != null)
				this.objGroupList = groupList;
			else
				this.objGroupList = new ArrayList();
			InitializeComponent();
			this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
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
			this.labelGroup = new System.Windows.Forms.Label();
			this.labelNickname = new System.Windows.Forms.Label();
			this.labelMobileNo = new System.Windows.Forms.Label();
			this.labelTelco = new System.Windows.Forms.Label();
			this.labelBrand = new System.Windows.Forms.Label();
			this.labelModel = new System.Windows.Forms.Label();
			this.labelEmail = new System.Windows.Forms.Label();
			this.labelCompany = new System.Windows.Forms.Label();
			this.comboBoxGroup = new System.Windows.Forms.ComboBox();
			this.txtBoxNickname = new System.Windows.Forms.TextBox();
			this.txtBoxMobileNo = new System.Windows.Forms.TextBox();
			this.comboBoxTelco = new System.Windows.Forms.ComboBox();
			this.comboBoxBrandName = new System.Windows.Forms.ComboBox();
			this.comboBoxBrandNo = new System.Windows.Forms.ComboBox();
			this.txtBoxEmail = new System.Windows.Forms.TextBox();
			this.txtBoxCompany = new System.Windows.Forms.TextBox();
			this.btnConfirm = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelGroup
			// 
			this.labelGroup.Location = new System.Drawing.Point(12, 15);
			this.labelGroup.Name = "labelGroup";
			this.labelGroup.Size = new System.Drawing.Size(90, 20);
			this.labelGroup.Text = Global.Text_Group;
			// 
			// labelNickname
			// 
			this.labelNickname.Location = new System.Drawing.Point(12, 45);
			this.labelNickname.Name = "labelNickname";
			this.labelNickname.Size = new System.Drawing.Size(90, 20);
			this.labelNickname.Text = Global.Text_Nickname;
			// 
			// labelMobileNo
			// 
			this.labelMobileNo.Location = new System.Drawing.Point(12, 75);
			this.labelMobileNo.Name = "labelMobileNo";
			this.labelMobileNo.Size = new System.Drawing.Size(90, 20);
			this.labelMobileNo.Text = Global.Text_MobileNo;
			// 
			// labelTelco
			// 
			this.labelTelco.Location = new System.Drawing.Point(12, 105);
			this.labelTelco.Name = "labelTelco";
			this.labelTelco.Size = new System.Drawing.Size(90, 20);
			this.labelTelco.Text = Global.Text_Telco;
			// 
			// labelBrand
			// 
			this.labelBrand.Location = new System.Drawing.Point(12, 135);
			this.labelBrand.Name = "labelBrand";
			this.labelBrand.Size = new System.Drawing.Size(90, 20);
			this.labelBrand.Text = Global.Text_Brand;
			// 
			// labelModel
			// 
			this.labelModel.Location = new System.Drawing.Point(12, 165);
			this.labelModel.Name = "labelModel";
			this.labelModel.Size = new System.Drawing.Size(90, 20);
			this.labelModel.Text = Global.Text_Model;
			// 
			// labelEmail
			// 
			this.labelEmail.Location = new System.Drawing.Point(12, 195);
			this.labelEmail.Name = "labelEmail";
			this.labelEmail.Size = new System.Drawing.Size(90, 20);
			this.labelEmail.Text = Global.Text_Email;
			// 
			// labelCompany
			// 
			this.labelCompany.Location = new System.Drawing.Point(12, 225);
			this.labelCompany.Name = "labelCompany";
			this.labelCompany.Size = new System.Drawing.Size(90, 20);
			this.labelCompany.Text = Global.Text_Office;
			// 
			// comboBoxGroup
			// 
			this.comboBoxGroup.Location = new System.Drawing.Point(105, 12);
			this.comboBoxGroup.MaxLength = 20;
			this.comboBoxGroup.Name = "comboBoxGroup";
			this.comboBoxGroup.Size = new System.Drawing.Size(170, 20);
			this.comboBoxGroup.TabIndex = 0;
			// 
			// txtBoxNickname
			// 
			this.txtBoxNickname.Location = new System.Drawing.Point(105, 42);
			this.txtBoxNickname.MaxLength = 50;
			this.txtBoxNickname.Name = "txtBoxNickname";
			this.txtBoxNickname.Size = new System.Drawing.Size(170, 22);
			this.txtBoxNickname.TabIndex = 1;
			this.txtBoxNickname.Text = "";
			// 
			// txtBoxMobileNo
			// 
			this.txtBoxMobileNo.Location = new System.Drawing.Point(105, 72);
			this.txtBoxMobileNo.MaxLength = 13;
			this.txtBoxMobileNo.Name = "txtBoxMobileNo";
			this.txtBoxMobileNo.Size = new System.Drawing.Size(170, 22);
			this.txtBoxMobileNo.TabIndex = 2;
			this.txtBoxMobileNo.Text = "";
			// 
			// comboBoxTelco
			// 
			this.comboBoxTelco.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTelco.Location = new System.Drawing.Point(105, 102);
			this.comboBoxTelco.Name = "comboBoxTelco";
			this.comboBoxTelco.Size = new System.Drawing.Size(170, 20);
			this.comboBoxTelco.TabIndex = 3;
			// 
			// comboBoxBrandName
			// 
			this.comboBoxBrandName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBrandName.Location = new System.Drawing.Point(105, 132);
			this.comboBoxBrandName.Name = "comboBoxBrandName";
			this.comboBoxBrandName.Size = new System.Drawing.Size(170, 20);
			this.comboBoxBrandName.TabIndex = 4;
			this.comboBoxBrandName.SelectedIndexChanged += new System.EventHandler(this.comboBoxBrandName_SelectedIndexChanged);
			// 
			// comboBoxBrandNo
			// 
			this.comboBoxBrandNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBrandNo.Location = new System.Drawing.Point(105, 162);
			this.comboBoxBrandNo.Name = "comboBoxBrandNo";
			this.comboBoxBrandNo.Size = new System.Drawing.Size(170, 20);
			this.comboBoxBrandNo.TabIndex = 5;
			// 
			// txtBoxEmail
			// 
			this.txtBoxEmail.Location = new System.Drawing.Point(105, 192);
			this.txtBoxEmail.MaxLength = 50;
			this.txtBoxEmail.Name = "txtBoxEmail";
			this.txtBoxEmail.Size = new System.Drawing.Size(170, 22);
			this.txtBoxEmail.TabIndex = 6;
			this.txtBoxEmail.Text = "";
			// 
			// txtBoxCompany
			// 
			this.txtBoxCompany.Location = new System.Drawing.Point(105, 222);
			this.txtBoxCompany.MaxLength = 60;
			this.txtBoxCompany.Name = "txtBoxCompany";
			this.txtBoxCompany.Size = new System.Drawing.Size(170, 22);
			this.txtBoxCompany.TabIndex = 7;
			this.txtBoxCompany.Text = "";
			// 
			// btnConfirm
			// 
			this.btnConfirm.Location = new System.Drawing.Point(105, 262);
			this.btnConfirm.Name = "btnConfirm";
			this.btnConfirm.Size = new System.Drawing.Size(80, 26);
			this.btnConfirm.TabIndex = 8;
			this.btnConfirm.Text = Global.Text_OK;
			this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(195, 262);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 26);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = Global.Text_Cancel;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// AddForm
			// 
			this.AcceptButton = this.btnConfirm;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(290, 302);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnConfirm);
			this.Controls.Add(this.txtBoxCompany);
			this.Controls.Add(this.txtBoxEmail);
			this.Controls.Add(this.comboBoxBrandNo);
			this.Controls.Add(this.comboBoxBrandName);
			this.Controls.Add(this.comboBoxTelco);
			this.Controls.Add(this.txtBoxMobileNo);
			this.Controls.Add(this.txtBoxNickname);
			this.Controls.Add(this.comboBoxGroup);
			this.Controls.Add(this.labelCompany);
			this.Controls.Add(this.labelEmail);
			this.Controls.Add(this.labelModel);
			this.Controls.Add(this.labelBrand);
			this.Controls.Add(this.labelTelco);
			this.Controls.Add(this.labelMobileNo);
			this.Controls.Add(this.labelNickname);
			this.Controls.Add(this.labelGroup);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Global.Text_PhoneBook;
			this.Load += new System.EventHandler(this.AddForm_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Fills the group, telco and brand lists and the number given to the constructor.
		/// </summary>
		private void AddForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Each element is cast to string. Any other type throws, and the catch then skips
				// the rest of the load, including filling in the number.
				foreach (string tempName in objGroupList)
				{
					this.comboBoxGroup.Items.Add(tempName);
				}

				// Telco names are the keys of telcoList, so they appear in that table's
				// enumeration order.
				if (objDataManager != null && objDataManager.telcoList != null)
				{
					foreach (string telcoName in objDataManager.telcoList.Keys)
					{
						this.comboBoxTelco.Items.Add(telcoName);
					}
				}

				// The shared brand list is loaded only when it is missing or empty, so later forms
				// reuse it.
				if (Global.objMobileBrandNameList == null || Global.objMobileBrandNameList.Count <= 0)
				{
					Global.loadGlobalMobileBrandNameList();
				}
				this.comboBoxBrandName.Items.AddRange(Global.objMobileBrandNameList.ToArray());

				// The number is filled in last; a failure in an earlier step leaves the box empty.
				if (strMobileNo != null)
					this.txtBoxMobileNo.Text = strMobileNo;
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("AddForm_Load: " + exp.ToString());
			}
		}

		/// <summary>
		/// Shows only the models of the chosen brand (list entries are "brand,model,code").
		/// </summary>
		private void comboBoxBrandName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The list is cleared first so models of the previous brand do not remain; any
				// model already chosen is dropped.
				this.comboBoxBrandNo.Items.Clear();
				string selectedBrandName = comboBoxBrandName.Text;

				if (Global.objMobileTypeList != null)
				{
					for (int i=0 ; i<Global.objMobileTypeList.Count ; i++)
					{
						// For example, "Alpha,X1,12" splits into three parts. With Alpha chosen,
						// X1 is added. An entry with no comma has one part and is skipped by the
						// length test.
						string[] TempArray = Global.objMobileTypeList[i].ToString().Split(new Char[] {','});
						if (TempArray[0] == selectedBrandName && TempArray.Length>1)
						{
							this.comboBoxBrandNo.Items.Add(TempArray[1]);
						}
					}
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("comboBoxBrandName_SelectedIndexChanged: " + exp.ToString());
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Closes without touching the book, so boolHasAdded stays false.
			this.Dispose();
		}

		/// <summary>
		/// Checks the entry, adds it to addrBookDataList and saves the book. The dialog stays open
		/// on a wrong number, a number already in the book or a name with ',' or '('.
		/// </summary>
		private void btnConfirm_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The checks and the list key use the trimmed number as Global.removeAreaCode
				// returns it, not the raw text.
				string newMobileNo = Global.removeAreaCode(this.txtBoxMobileNo.Text.Trim());
				string newGroup = this.comboBoxGroup.Text.Trim();
				string newNickname = this.txtBoxNickname.Text.Trim();

				if (!Global.verifyMobileNoInput(newMobileNo))
				{
					MessageBox.Show(Global.Text_MobileNumberInCorrect, Global.Text_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// The duplicate test comes before the capacity test, so a repeated number shows
				// RepeatMobileNoErrorForm even when the book is full.
				if (AddrBookGlobal.addrBookDataList.Contains(newMobileNo))
				{
					RepeatMobileNoErrorForm repeatForm = new RepeatMobileNoErrorForm();
					repeatForm.ShowDialog(this);
					return;
				}

				// The book is full once Count reaches the maximum. For example, with a maximum of
				// 500 and 500 entries, the add is refused.
				if (AddrBookGlobal.addrBookDataList.Count >= Global.MAX_PHONE_BOOK_ENTRY)
				{
					MessageBox.Show(Global.Text_PhoneBookFull + Global.MAX_PHONE_BOOK_ENTRY, Global.Text_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// Group and nickname may not contain ',' or '('. The company text is tested
				// untrimmed and only for ','. The e-mail is not tested.
				if (newGroup.IndexOf(",") != -1 || newGroup.IndexOf("(") != -1 ||
					newNickname.IndexOf(",") != -1 || newNickname.IndexOf("(") != -1 ||
					this.txtBoxCompany.Text.IndexOf(",") != -1)
				{
					MessageBox.Show(Global.Text_InvaildCharacterInput, Global.Text_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// Defaults are applied after the character test. An empty group becomes the
				// not-grouped name, and an empty nickname becomes the number.
				if (newGroup == String.Empty)
					newGroup = Global.Text_NotGrouped;
				if (newNickname == String.Empty)
					newNickname = newMobileNo;

				// The record takes codes for telco and brand, as a line of the saved book does.
				string telcoCode = AddrBookGlobal.getTelcoCode(objDataManager.telcoList, this.comboBoxTelco.Text);
				// The codes "-1" and "-" are kept unless both a brand and a model are chosen.
				string brandCode = "-1";
				string mobileType = "-";
				if (this.comboBoxBrandName.Text != String.Empty && this.comboBoxBrandNo.Text != String.Empty)
				{
					brandCode = AddrBookGlobal.getMobileBrandCode(objDataManager.mobileBrandList, this.comboBoxBrandName.Text);
					mobileType = this.comboBoxBrandNo.Text;
				}

				string viewOnline = "0";
				if (newMobileNo == Global.mobileNo)
					viewOnline = "3";

				// The coolid is null, and the nickname is passed twice, as the current nickname
				// and as the original nickname.
				AddrBookData objData = objDataManager.inputCheckAddressBook(newGroup, newNickname, newMobileNo,
					telcoCode, brandCode, mobileType, viewOnline, "0", "0", null, newNickname,
					this.txtBoxEmail.Text.Trim(), this.txtBoxCompany.Text.Trim());

				// A null result is reported with the same wrong-number message as the earlier
				// check.
				if (objData == null)
				{
					MessageBox.Show(Global.Text_MobileNumberInCorrect, Global.Text_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// The record goes into both shared lists under the same number and is then written
				// by saveAddressBookFile. If the save throws, the entry stays in the lists,
				// boolHasAdded stays false and the dialog stays open.
				AddrBookGlobal.addrBookDataList.Add(newMobileNo, objData);
				AddrBookGlobal.mobileNoList.Add(newMobileNo);
				objDataManager.saveAddressBookFile(false);
				boolHasAdded = true;
				this.Dispose();
			}
			catch (Exception exp)
			{
				// Exceptions are shown only when Global.Debug is above 0; otherwise they are
				// ignored and the dialog stays open.
				if (Global.Debug > 0)
					MessageBox.Show("btnConfirm_Click: " + exp.ToString());
			}
		}
	}
}
