/*
 * A pop-up dialog for contact requests over the IM protocol. The integer mode picks the prompt: 1
 * means someone asks to add the user, 2 is an approval and any higher value is a decline. In mode
 * 1 the user can accept, reject, block or open the requester's web profile, while higher modes
 * show only OK. Each button handler hides the form, updates the global address book list and its
 * modified flag, writes the file through objDataManager and then disposes the form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using LormeVik.AddressBook.Data;

namespace LormeVik.IM
{
	/// <summary>
	/// Summary description for IMRequest.
	/// </summary>
	public class IMRequest : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label message;
		private System.Windows.Forms.LinkLabel aboutHim;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnNo;
		private System.Windows.Forms.Button btnBlock;

		public LormeVik.AddressBook.Data.AddrBookDataManager objDataManager;

		private string requester = null;
		private string detail = null;
		/// <summary>
		/// The mode chooses both the prompt text and what btnOK_Click does: 1 is an incoming add
		/// request, 2 an approval and above 2 a decline.
		/// </summary>
		private int mode = 0;
		public ArrayList groupList = new ArrayList();
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public IMRequest(string requester,string detail, int mode)
		{
			//
			// Required for Windows Form Designer support
			//
			this.requester = requester;
			this.detail=detail;
			this.mode = mode;
			// requester, detail and mode are assigned before this call because InitializeComponent
			// reads mode and requester to pick the message text and hide the mode-1 controls.
			InitializeComponent();
			this.Icon=new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
			
			objDataManager = new LormeVik.AddressBook.Data.AddrBookDataManager();
			// The address book is shared through a global list, and the file is loaded only when
			// that list is empty, so a list already in memory is not reloaded.
			if(LormeVik.AddressBook.AddrBookGlobal.addrBookDataList.Count < 1)
				objDataManager.loadAddressBookFile();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IMRequest));
			this.message = new System.Windows.Forms.Label();
			this.aboutHim = new System.Windows.Forms.LinkLabel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnNo = new System.Windows.Forms.Button();
			this.btnBlock = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// message
			// 
			this.message.Location = new System.Drawing.Point(16,16);
			this.message.Name = "message";
			this.message.Size = new System.Drawing.Size(300, 60);
			this.message.TabIndex = 3;
			this.message.Text = "";
			// 
			// link
			// 
			this.aboutHim.Location = new System.Drawing.Point(95,120);
			this.aboutHim.Name = "message";
			this.aboutHim.Size = new System.Drawing.Size(300, 30);
			this.aboutHim.TabIndex = 4;
			this.aboutHim.Text = Global.Text_AboutHim;
			this.aboutHim.Click +=new EventHandler(aboutHim_Click);

			this.btnOK.Location = new System.Drawing.Point(10,80);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";

			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);

			this.btnNo.Location = new System.Drawing.Point(110,80);
			this.btnNo.Size=new Size(60,23);
			this.btnNo.Name = "btnNo";
			this.btnNo.TabIndex = 1;
			this.btnNo.Text = Global.Text_Reject;
			this.btnNo.Click += new System.EventHandler(this.btnNo_Click);

			this.btnBlock.Location = new System.Drawing.Point(195,80);
			this.btnBlock.Size=new Size(130,23);
			this.btnBlock.Name = "btnBlock";
			this.btnBlock.TabIndex = 2;
			this.btnBlock.Text = Global.Text_Block;
			this.btnBlock.Click += new System.EventHandler(this.btnBlock_Click);
			
			// pop-up respond box
			if(this.mode==1){
				this.message.Text = this.requester+ Global.Text_WantAddYou;
			}else if(this.mode>1){
				if(this.mode==2){
					this.message.Text = this.requester+ Global.Text_ApproveYou;
				}else{
					this.message.Text = this.requester+ Global.Text_DeclineYou;
				}
				this.btnBlock.Enabled=false;
				this.btnBlock.Visible=false;
				this.btnNo.Enabled=false;
				this.btnNo.Visible=false;
				this.aboutHim.Visible=false;
				this.aboutHim.Enabled=false;
				this.btnOK.Location=new Point(135,80);
			}
			
			// 
			// IMRequest
			// 
			this.AutoScale = false;
			this.ClientSize = new System.Drawing.Size(340, 150);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Name =Global.Text_CoOL;
			this.Text = Global.Text_CoOL;
			this.Controls.Add(this.btnBlock);
			this.Controls.Add(this.btnNo);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.message);
			this.Controls.Add(this.aboutHim);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Returns the comma-separated fields after the last invite marker, or null for null input,
		/// input under 7 characters or any exception. A tail of "a,b,c,d" gives four elements, and
		/// callers read indices 0 to 3, so the tail needs at least four fields.
		/// </summary>
		public string[] extractMemberDetail(string dataString){
			string[] strTemp=null;
			try{
				if(dataString == null || dataString.Length < 7){
					return null;
				}
				int startPos=0;
				string data="";

				if(dataString.IndexOf(Global.InviteStringISO, StringComparison.Ordinal) >= 0){
					startPos = dataString.LastIndexOf(Global.InviteStringISO)+Global.InviteStringISO.Length;
					data = dataString.Substring(startPos);
					// After the ISO marker, the tail's characters are turned back into raw bytes
					// through ISO-8859-1, and those bytes are decoded as UTF-16 little-endian, so
					// every two input characters become one.
					data = System.Text.Encoding.Unicode.GetString(System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(data));
				}else{
					startPos = dataString.LastIndexOf(Global.InviteString)+Global.InviteString.Length;
					data = dataString.Substring(startPos);
				}
				strTemp=data.Split(new Char[] {','});
			}catch(Exception e){
				if(Global.Debug>0){
					MessageBox.Show("extractMemberDetail: "+e.ToString());
				}
				strTemp=null;
			}
			return strTemp;
		}
		private void btnOK_Click(object sender, System.EventArgs e){
			try{
				this.Hide();
				// In mode 1 the server is told the request is accepted, and only the reply code
				// "M0001" counts as success.
				if(this.mode==1){
                    CooLProtocol1 protApprove = new CooLProtocol1();

					string res=protApprove.acceptAdd(this.requester,false);
					if(res=="M0001"){
						string[] tmpDetail=this.extractMemberDetail(this.detail);
						string trimmedMobileNo=Global.removeAreaCode(this.requester);
						// Adds the requester to the ungrouped group with visibility code 3, keyed
						// by the number without its area code. If that key already exists, the
						// existing entry is used instead.
						AddrBookData detailData = objDataManager.inputCheckAddressBook(Global.Text_NotGrouped, tmpDetail[0], trimmedMobileNo, tmpDetail[1], tmpDetail[2], tmpDetail[3], "3","0","0","","","","");
						if(!LormeVik.AddressBook.AddrBookGlobal.addrBookDataList.Contains(trimmedMobileNo))
							LormeVik.AddressBook.AddrBookGlobal.addrBookDataList.Add(trimmedMobileNo , detailData);
						else
							detailData = (LormeVik.AddressBook.Data.AddrBookData)LormeVik.AddressBook.AddrBookGlobal.addrBookDataList[trimmedMobileNo];
						// Distinct group names from the group-sorted entries become the edit
						// dialog's group choices, and the file is written only after the modal
						// dialog closes.
						ArrayList groupList = new ArrayList();
						SortedList groupSorted = objDataManager.sortByGroup(LormeVik.AddressBook.AddrBookGlobal.addrBookDataList);
						IList keys = groupSorted.GetValueList();
						
						foreach(AddrBookData detail in keys){
							if(!groupList.Contains(detail.Group))
								groupList.Add(detail.Group);
						}
						detailData.CanViewOnline = 3;
						LormeVik.AddressBook.AddrBookGlobal.boolHasModified=true;
						LormeVik.AddressBook.Dialog.EditForm ef=new LormeVik.AddressBook.Dialog.EditForm(this.objDataManager, trimmedMobileNo, groupList);
						ef.ShowDialog();
						objDataManager.updateAddressBookFile();
					}else{
						MessageBox.Show(Global.Text_FailedToAcceptRequest, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Error);
						// On failure the entry is looked up by the untrimmed requester and, if it
						// is present, its visibility is set to 1.
						AddrBookData detail = (AddrBookData)LormeVik.AddressBook.AddrBookGlobal.addrBookDataList[this.requester];
						if(detail!=null){
							detail.CanViewOnline = 1;
							LormeVik.AddressBook.AddrBookGlobal.boolHasModified=true;
							objDataManager.updateAddressBookFile();
						}
					}
				}else if(this.mode==2){
					// In mode 2 the entry gets visibility 3, the same value that an accepted
					// request sets.
					AddrBookData detail = (AddrBookData)LormeVik.AddressBook.AddrBookGlobal.addrBookDataList[this.requester];
					if(detail!=null){
						detail.CanViewOnline = 3;
						LormeVik.AddressBook.AddrBookGlobal.boolHasModified=true;
						objDataManager.updateAddressBookFile();
					}
				}else if(this.mode==3){
					// In mode 3 visibility drops to 0, and modes above 3 change nothing here.
					AddrBookData detail = (AddrBookData)LormeVik.AddressBook.AddrBookGlobal.addrBookDataList[this.requester];
					if(detail!=null){
						detail.CanViewOnline = 0;
						LormeVik.AddressBook.AddrBookGlobal.boolHasModified=true;
						objDataManager.updateAddressBookFile();
					}
				}
				this.Dispose();
			}catch(Exception ex){
				if(Global.Debug>0){
					MessageBox.Show("btnOK_Click: "+ex.ToString());
				}
			}
		}

		private void btnNo_Click(object sender, System.EventArgs e){
			try{
				this.Hide();
				if(this.mode==1){
					CooLProtocol1 protApprove = new CooLProtocol1();
					// Only an incoming request (mode 1) is answered, and the true flag sends a
					// rejection where btnOK_Click sends false.
					protApprove.acceptAdd(this.requester, true);
				}
				this.Dispose();
			}catch(Exception ex){
				if(Global.Debug>0){
					MessageBox.Show("btnNo_Click: "+ex.ToString());
				}
			}
		}

		private void btnBlock_Click(object sender, System.EventArgs e){
			try{
				// Unlike the other handlers, the form stays visible until the book is updated. A
				// new contact goes straight into the black-list group with code 4.
				string[] tmpDetail=this.extractMemberDetail(this.detail);
				string trimmedMobileNo=Global.removeAreaCode(this.requester);
				if(!LormeVik.AddressBook.AddrBookGlobal.addrBookDataList.Contains(trimmedMobileNo)){
					AddrBookData detailData = objDataManager.inputCheckAddressBook(Global.Text_BlackList, tmpDetail[0], trimmedMobileNo, tmpDetail[1], tmpDetail[2], tmpDetail[3],"4","0","0","","","","");
					LormeVik.AddressBook.AddrBookGlobal.addrBookDataList.Add(trimmedMobileNo , detailData);
					LormeVik.AddressBook.AddrBookGlobal.boolHasModified=true;
					objDataManager.updateAddressBookFile();
					ArrayList groupList = new ArrayList();
					SortedList groupSorted = objDataManager.sortByGroup(LormeVik.AddressBook.AddrBookGlobal.addrBookDataList);
					IList keys = groupSorted.GetValueList();
                    
					foreach(AddrBookData detail in keys){
						if(!groupList.Contains(detail.Group))
							groupList.Add(detail.Group);
					}
					LormeVik.AddressBook.Dialog.EditForm ef=new LormeVik.AddressBook.Dialog.EditForm(this.objDataManager, trimmedMobileNo, groupList);
					ef.ShowDialog();
				}else{
					AddrBookData detailData = (AddrBookData)LormeVik.AddressBook.AddrBookGlobal.addrBookDataList[trimmedMobileNo];
					detailData.Group = Global.Text_BlackList;
					// An existing contact keeps its other visibility bits because 4 is ORed in, so
					// 3 becomes 7.
					detailData.CanViewOnline = detailData.CanViewOnline|4;
					LormeVik.AddressBook.AddrBookGlobal.boolHasModified=true;
				}
				// This runs on both paths, so a newly blocked contact is written once before the
				// edit dialog and once after it.
				objDataManager.updateAddressBookFile();

				this.Hide();
				this.Dispose();
			}catch(Exception ex){
				if(Global.Debug>0){
					MessageBox.Show("btnBlock_Click: "+ex.ToString());
				}
			}
		}
		// show the profile of the requester on the web server
		private void aboutHim_Click(object sender, System.EventArgs e)
		{
			string url=Global.URL_ViewProfile+"?m="+this.requester+"&u="+Global.mobileNo;
			Process.Start(url);			
		}
		protected override void WndProc(ref Message m)
		{
			try
			{
				const int WM_QUERYENDSESSION = 0x0011;
				// WM_QUERYENDSESSION arrives when Windows is logging off or shutting down. The
				// process exits at once, so base.WndProc is reached only for other messages.
				if (m.Msg == WM_QUERYENDSESSION){
					Environment.Exit(0);
				}
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
					MessageBox.Show("WndProc: "+ex.ToString());
			}
			finally
			{
				base.WndProc(ref m);
			}
		}
	}
}
