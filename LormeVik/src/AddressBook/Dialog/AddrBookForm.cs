/*
 * Browses and changes the shared address book held in AddrBookGlobal. It shows the book as a tree
 * of group nodes, each tagged with the bare group name, whose children are contacts tagged with
 * their mobile number. The constructor loads the book and calls AddrBookGlobal.sync, and
 * AddrBookForm_Load reads settings, sets the mode and builds the tree. Each editing button clears
 * AddrBookGlobal.boolHasModified, runs a dialog, notes whether it saved, and rebuilds the tree
 * with refreshContactTree. Saves made during the session set boolBookChanged, and
 * AddrBookForm_Closing uploads at most once for the whole session.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LormeVik.AddressBook.Data;
using LormeVik.Dialogs.RenameGroupName;

namespace LormeVik.AddressBook.Dialog
{
	/// <summary>
	/// The address-book window: the contacts by group, with add, edit, remove, move to group,
	/// rename group, import and export. In SELECTPEOPLE state the contacts have check boxes and OK
	/// hands the checked numbers to getPeopleList.
	/// </summary>
	public class AddrBookForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The file formats ImportFileFormatForm offers.
		/// </summary>
		public enum ImportFileFormat
		{
			MSOutlook,
			EXCEL,
			CSV,
			TXT
		}

		/// <summary>
		/// Set by ImportFileFormatForm; Excel is that form's default choice.
		/// </summary>
		public static ImportFileFormat iFileFormat = ImportFileFormat.EXCEL;

		/// <summary>
		/// Fixed by the constructor. It decides the check boxes and the OK button, and whether a
		/// double-click opens the editor, which happens only in NORMAL state.
		/// </summary>
		private Global.AddrBookState addrBookState;
		private AddrBookDataManager objDataManager;
		/// <summary>
		/// Group names in tree order, refilled by refreshContactTree. The same list object is
		/// passed to the add, edit and rename dialogs.
		/// </summary>
		private ArrayList objGroupList = new ArrayList();
		/// <summary>
		/// Stays empty unless OK is pressed in SELECTPEOPLE state.
		/// </summary>
		private string strPeopleList = String.Empty;
		/// <summary>
		/// Set by any save made while the window is open; AddrBookForm_Closing uploads and clears
		/// it.
		/// </summary>
		private bool boolBookChanged = false;
		/// <summary>
		/// Set while treeViewContact_AfterCheck changes child checks, so the AfterCheck events
		/// those changes raise return at once.
		/// </summary>
		private bool boolChecking = false;
		/// <summary>
		/// Remembered so the tooltip is reset only when the pointer reaches a different node.
		/// </summary>
		private TreeNode lastToolTipNode;

		private System.Windows.Forms.TreeView treeViewContact;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.ComboBox comboBoxMoveGroup;
		private System.Windows.Forms.Button btnMoveGroup;
		private System.Windows.Forms.Button btnRenameGroup;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Loads the book (downloading it when there is no local copy), so autoSaveRecipientNo
		/// works without showing the window.
		/// </summary>
		public AddrBookForm(Global.AddrBookState state)
		{
			this.addrBookState = state;
			InitializeComponent();
			this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
			try
			{
				// A failure here is caught. objDataManager may then stay null, and
				// autoSaveRecipientNo returns early in that case.
				objDataManager = new AddrBookDataManager();
				objDataManager.loadAddressBookFile();
				AddrBookGlobal.sync();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("AddrBookForm: " + exp.ToString());
			}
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
			this.components = new System.ComponentModel.Container();
			this.treeViewContact = new System.Windows.Forms.TreeView();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.comboBoxMoveGroup = new System.Windows.Forms.ComboBox();
			this.btnMoveGroup = new System.Windows.Forms.Button();
			this.btnRenameGroup = new System.Windows.Forms.Button();
			this.btnImport = new System.Windows.Forms.Button();
			this.btnExport = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// treeViewContact
			// 
			this.treeViewContact.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.treeViewContact.HideSelection = false;
			this.treeViewContact.Location = new System.Drawing.Point(10, 10);
			this.treeViewContact.Name = "treeViewContact";
			this.treeViewContact.Size = new System.Drawing.Size(482, 397);
			this.treeViewContact.TabIndex = 0;
			this.treeViewContact.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewContact_AfterCheck);
			this.treeViewContact.DoubleClick += new System.EventHandler(this.treeViewContact_DoubleClick);
			this.treeViewContact.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeViewContact_MouseMove);
			// 
			// btnAdd
			// 
			this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAdd.Location = new System.Drawing.Point(502, 10);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(150, 28);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = Global.Text_Add;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnEdit.Location = new System.Drawing.Point(502, 44);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(150, 28);
			this.btnEdit.TabIndex = 2;
			this.btnEdit.Text = Global.Text_Edit;
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRemove.Location = new System.Drawing.Point(502, 78);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(150, 28);
			this.btnRemove.TabIndex = 3;
			this.btnRemove.Text = Global.Text_Delete;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// comboBoxMoveGroup
			// 
			this.comboBoxMoveGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxMoveGroup.Location = new System.Drawing.Point(502, 124);
			this.comboBoxMoveGroup.MaxLength = 20;
			this.comboBoxMoveGroup.Name = "comboBoxMoveGroup";
			this.comboBoxMoveGroup.Size = new System.Drawing.Size(150, 20);
			this.comboBoxMoveGroup.TabIndex = 4;
			// 
			// btnMoveGroup
			// 
			this.btnMoveGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMoveGroup.Location = new System.Drawing.Point(502, 150);
			this.btnMoveGroup.Name = "btnMoveGroup";
			this.btnMoveGroup.Size = new System.Drawing.Size(150, 28);
			this.btnMoveGroup.TabIndex = 5;
			this.btnMoveGroup.Text = Global.Text_MoveToGroup;
			this.btnMoveGroup.Click += new System.EventHandler(this.btnMoveGroup_Click);
			// 
			// btnRenameGroup
			// 
			this.btnRenameGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRenameGroup.Location = new System.Drawing.Point(502, 184);
			this.btnRenameGroup.Name = "btnRenameGroup";
			this.btnRenameGroup.Size = new System.Drawing.Size(150, 28);
			this.btnRenameGroup.TabIndex = 6;
			this.btnRenameGroup.Text = Global.Text_Rename;
			this.btnRenameGroup.Click += new System.EventHandler(this.btnRenameGroup_Click);
			// 
			// btnImport
			// 
			this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnImport.Location = new System.Drawing.Point(502, 230);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(150, 28);
			this.btnImport.TabIndex = 7;
			this.btnImport.Text = Global.Text_Import;
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// btnExport
			// 
			this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExport.Location = new System.Drawing.Point(502, 264);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(150, 28);
			this.btnExport.TabIndex = 8;
			this.btnExport.Text = Global.Text_Export;
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(502, 345);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(150, 28);
			this.btnOK.TabIndex = 9;
			this.btnOK.Text = Global.Text_OK;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(502, 379);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(150, 28);
			this.btnClose.TabIndex = 10;
			this.btnClose.Text = Global.Text_Close;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// AddrBookForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(662, 417);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnExport);
			this.Controls.Add(this.btnImport);
			this.Controls.Add(this.btnRenameGroup);
			this.Controls.Add(this.btnMoveGroup);
			this.Controls.Add(this.comboBoxMoveGroup);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.treeViewContact);
			this.MinimumSize = new System.Drawing.Size(AddrBookGlobal.FormMinWidth, AddrBookGlobal.FormMinHeight);
			this.Name = "AddrBookForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Global.Text_PhoneBook;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.AddrBookForm_Closing);
			this.Load += new System.EventHandler(this.AddrBookForm_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Check boxes and OK only in SELECTPEOPLE state; reads the import and export folders.
		/// </summary>
		private void AddrBookForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				AddrBookGlobal.readSettingINIFile();

				if (addrBookState == Global.AddrBookState.SELECTPEOPLE)
				{
					this.treeViewContact.CheckBoxes = true;
					this.btnOK.Visible = true;
					this.btnClose.Text = Global.Text_Cancel;
					this.AcceptButton = this.btnOK;
				}
				else
				{
					this.btnOK.Visible = false;
				}

				refreshContactTree();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("AddrBookForm_Load: " + exp.ToString());
			}
		}

		/// <summary>
		/// Rebuilds the tree: one node per group ("Group (count)"), a node per contact
		/// ("Nickname (number)"), keeping the checked numbers and the expanded groups.
		/// </summary>
		private void refreshContactTree()
		{
			try
			{
				// Runs first, so the tree reflects saves just made by a dialog.
				AddrBookGlobal.sync();

				// Checked numbers and collapsed group names are recorded by tag before Clear,
				// because every node is rebuilt. A group that is new, or was expanded, comes back
				// expanded.
				Hashtable checkedNo = new Hashtable();
				Hashtable collapsedGroup = new Hashtable();
				foreach (TreeNode groupNode in this.treeViewContact.Nodes)
				{
					if (!groupNode.IsExpanded)
						collapsedGroup[groupNode.Tag] = true;
					foreach (TreeNode contactNode in groupNode.Nodes)
					{
						if (contactNode.Checked)
							checkedNo[contactNode.Tag] = true;
					}
				}

				this.treeViewContact.BeginUpdate();
				this.treeViewContact.Nodes.Clear();
				objGroupList.Clear();

				// Group order is the order in which each group first appears in the SortedList
				// values from sortByGroup.
				SortedList sortedSL = objDataManager.sortByGroup(AddrBookGlobal.addrBookDataList);
				Hashtable groupNodes = new Hashtable();

				if (sortedSL != null)
				{
					foreach (AddrBookData objData in sortedSL.GetValueList())
					{
						// Maps each group name to its node, so contacts of one group share a node
						// even when they are not next to each other.
						TreeNode currentGroupNode = (TreeNode)groupNodes[objData.Group];
						if (currentGroupNode == null)
						{
							currentGroupNode = new TreeNode(objData.Group);
							currentGroupNode.Tag = objData.Group;
							this.treeViewContact.Nodes.Add(currentGroupNode);
							groupNodes[objData.Group] = currentGroupNode;
							objGroupList.Add(objData.Group);
						}

						TreeNode contactNode = new TreeNode(objData.Nickname + " (" + objData.MobileNo + ")");
						contactNode.Tag = objData.MobileNo;
						// A number checked before the refresh stays checked; a number no longer in
						// the book simply disappears.
						contactNode.Checked = checkedNo.Contains(objData.MobileNo);
						currentGroupNode.Nodes.Add(contactNode);
					}
				}

				foreach (TreeNode groupNode in this.treeViewContact.Nodes)
				{
					// The count is added after all contacts are attached; for example, "Work" with
					// 3 contacts shows "Work (3)". The Tag keeps the bare name used by
					// getSelectedGroup and the collapsed set.
					groupNode.Text = groupNode.Tag + " (" + groupNode.Nodes.Count + ")";
					if (!collapsedGroup.Contains(groupNode.Tag))
						groupNode.Expand();
				}
				this.treeViewContact.EndUpdate();

				// The typed text is kept across Items.Clear, so a new group name being entered
				// survives the refresh.
				string moveGroupText = this.comboBoxMoveGroup.Text;
				this.comboBoxMoveGroup.Items.Clear();
				this.comboBoxMoveGroup.Items.AddRange(objGroupList.ToArray());
				this.comboBoxMoveGroup.Text = moveGroupText;
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("refreshContactTree: " + exp.ToString());
			}
		}

		/// <summary>
		/// The number of the selected contact, or null when a group or nothing is selected.
		/// </summary>
		private string getSelectedMobileNo()
		{
			TreeNode n = this.treeViewContact.SelectedNode;
			// Group nodes have no Parent, and their Tag is a group name rather than a number.
			if (n == null || n.Parent == null)
				return null;
			return (string)n.Tag;
		}

		/// <summary>
		/// The group of the selected node (a contact gives its own group), or null.
		/// </summary>
		private string getSelectedGroup()
		{
			TreeNode n = this.treeViewContact.SelectedNode;
			if (n == null)
				return null;
			if (n.Parent != null)
				n = n.Parent;
			return (string)n.Tag;
		}

		/// <summary>
		/// The numbers of the checked contacts, in tree order.
		/// </summary>
		private ArrayList getCheckedMobileNo()
		{
			ArrayList checkedList = new ArrayList();
			foreach (TreeNode groupNode in this.treeViewContact.Nodes)
			{
				foreach (TreeNode contactNode in groupNode.Nodes)
				{
					if (contactNode.Checked)
						checkedList.Add(contactNode.Tag);
				}
			}
			return checkedList;
		}

		/// <summary>
		/// Remembers a save made by a dialog, for the upload when the window closes.
		/// </summary>
		private void noteChange()
		{
			// boolHasModified is cleared before each dialog, so a true value here means that
			// dialog saved. This method only sets boolBookChanged and never clears it.
			if (AddrBookGlobal.boolHasModified)
				boolBookChanged = true;
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Cleared so noteChange sees only this dialog's save.
				AddrBookGlobal.boolHasModified = false;
				AddForm f = new AddForm(null, objDataManager, objGroupList);
				f.ShowDialog(this);
				noteChange();
				refreshContactTree();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("btnAdd_Click: " + exp.ToString());
			}
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Nothing happens when a group or nothing is selected.
				string mobileNo = getSelectedMobileNo();
				if (mobileNo == null)
					return;

				AddrBookGlobal.boolHasModified = false;
				EditForm f = new EditForm(objDataManager, mobileNo, objGroupList);
				f.ShowDialog(this);
				noteChange();
				refreshContactTree();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("btnEdit_Click: " + exp.ToString());
			}
		}

		/// <summary>
		/// Removes the checked contacts; without any, the selected contact, or every contact of the
		/// selected group.
		/// </summary>
		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Checked contacts take priority: if any contact is checked, the selection is
				// ignored. A selected group node stands for all of its contacts.
				ArrayList removeList = getCheckedMobileNo();
				if (removeList.Count == 0)
				{
					TreeNode n = this.treeViewContact.SelectedNode;
					if (n == null)
						return;
					if (n.Parent != null)
						removeList.Add(n.Tag);
					else
					{
						foreach (TreeNode contactNode in n.Nodes)
							removeList.Add(contactNode.Tag);
					}
				}
				// An empty group gives an empty list, and the method returns.
				if (removeList.Count == 0)
					return;

				AddrBookGlobal.boolHasModified = false;
				RemoveForm f = new RemoveForm(objDataManager, removeList);
				f.ShowDialog(this);
				noteChange();
				refreshContactTree();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("btnRemove_Click: " + exp.ToString());
			}
		}

		/// <summary>
		/// Moves the selected contact to the group typed or chosen in the box above the button.
		/// </summary>
		private void btnMoveGroup_Click(object sender, System.EventArgs e)
		{
			try
			{
				string mobileNo = getSelectedMobileNo();
				string newGroup = this.comboBoxMoveGroup.Text.Trim();
				if (mobileNo == null || newGroup == String.Empty)
					return;

				// Only '(' is refused here, while AddForm also refuses ','.
				if (newGroup.IndexOf("(") != -1)
				{
					MessageBox.Show(Global.Text_InvaildCharacterInput, Global.Text_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				AddrBookData objData = (AddrBookData)AddrBookGlobal.addrBookDataList[mobileNo];
				string oldGroup = objData.Group;

				// The EditForm is never shown; it is used only for MoveGroup and then disposed.
				EditForm f = new EditForm(objDataManager, mobileNo, objGroupList);
				f.MoveGroup(mobileNo, newGroup);
				f.Dispose();

				// objData is compared after the move, so boolBookChanged is set only when this
				// record's Group now differs from before.
				if (objData.Group != oldGroup)
					boolBookChanged = true;
				refreshContactTree();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("btnMoveGroup_Click: " + exp.ToString());
			}
		}

		private void btnRenameGroup_Click(object sender, System.EventArgs e)
		{
			try
			{
				string groupName = getSelectedGroup();
				if (groupName == null)
					return;

				RenameGroupNameDialog d = new RenameGroupNameDialog(groupName, objDataManager, objGroupList);
				d.ShowDialog(this);
				// The book is saved here only when the dialog reports boolHasRenamed.
				if (d.boolHasRenamed)
				{
					objDataManager.saveAddressBookFile(false);
					boolBookChanged = true;
					refreshContactTree();
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("btnRenameGroup_Click: " + exp.ToString());
			}
		}

		/// <summary>
		/// Asks for the format, then the file (Outlook reads the Contacts folder instead), imports
		/// it and saves the book when contacts were added.
		/// </summary>
		private void btnImport_Click(object sender, System.EventArgs e)
		{
			try
			{
				ImportFileFormatForm formatForm = new ImportFileFormatForm();
				// The dialog result is not checked. The choice arrives through the static
				// iFileFormat, which keeps the last format chosen in any window.
				formatForm.ShowDialog(this);

				// Changes are detected by count. For example, 40 contacts before and 43 after
				// leads to a save; an import that only changes existing contacts does not.
				int countBefore = AddrBookGlobal.addrBookDataList.Count;

				if (iFileFormat == ImportFileFormat.MSOutlook)
				{
					objDataManager.importMicrosoftOutlookAddressBookFile();
				}
				else
				{
					OpenFileDialog openFileDialog1 = new OpenFileDialog();
					if (iFileFormat == ImportFileFormat.EXCEL)
						openFileDialog1.Filter = Global.Text_ImportEXCEL + "|*.xls;*.xlsx";
					else if (iFileFormat == ImportFileFormat.CSV)
						openFileDialog1.Filter = Global.Text_ImportCSV + "|*.csv";
					else
						openFileDialog1.Filter = Global.Text_ImportTXT + "|*.txt";
					openFileDialog1.InitialDirectory = AddrBookGlobal.addrBookImportLastOpenDir;

					// Cancelling the file dialog returns with no import, save or refresh.
					if (openFileDialog1.ShowDialog(this) != DialogResult.OK)
						return;

					string inputFile = openFileDialog1.FileName;
					// The folder is remembered and written to the settings file before the import
					// runs, even if the import then fails.
					AddrBookGlobal.addrBookImportLastOpenDir = Path.GetDirectoryName(inputFile);
					AddrBookGlobal.writeSettingINIFile();

					if (iFileFormat == ImportFileFormat.EXCEL)
						objDataManager.importExcelAddressBookFile(inputFile);
					else if (iFileFormat == ImportFileFormat.CSV)
						objDataManager.importCSVAddressBookFile(inputFile);
					else
						objDataManager.importTXTAddressBookFile(inputFile);
				}

				if (AddrBookGlobal.addrBookDataList.Count != countBefore)
				{
					objDataManager.saveAddressBookFile(false);
					boolBookChanged = true;
				}
				refreshContactTree();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("btnImport_Click: " + exp.ToString());
			}
		}

		/// <summary>
		/// Writes the book as CSV, TXT or Excel, as the chosen file type says.
		/// </summary>
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			try
			{
				SaveFileDialog saveFileDialog1 = new SaveFileDialog();
				saveFileDialog1.Filter = Global.Text_ImportCSV + "|*.csv|" + Global.Text_ImportTXT + "|*.txt|" + Global.Text_ImportEXCEL + "|*.xls";
				saveFileDialog1.InitialDirectory = AddrBookGlobal.addrBookExportLastOpenDir;

				if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
					return;

				string outputFile = saveFileDialog1.FileName;
				AddrBookGlobal.addrBookExportLastOpenDir = Path.GetDirectoryName(outputFile);
				AddrBookGlobal.writeSettingINIFile();

				// The extension decides first, and otherwise FilterIndex decides: 1 is CSV, 2 is
				// TXT, 3 is Excel. For example, "book.xls" is exported as Excel even with the TXT
				// filter chosen, "book" with filter 2 is exported as TXT, and anything else is
				// exported as CSV.
				string ext = Path.GetExtension(outputFile).ToLower();
				if (ext == ".txt" || (ext != ".csv" && ext != ".xls" && saveFileDialog1.FilterIndex == 2))
					objDataManager.exportAddressBookToTXTFile(outputFile);
				else if (ext == ".xls" || (ext != ".csv" && saveFileDialog1.FilterIndex == 3))
					objDataManager.exportAddressBookToExcelFile(outputFile);
				else
					objDataManager.exportAddressBookToCSVFile(outputFile);

				// Success is judged only by whether the file exists after the export.
				if (File.Exists(outputFile))
					MessageBox.Show(Global.Text_Success, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
				else
					MessageBox.Show(Global.Text_Fail, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("btnExport_Click: " + exp.ToString());
			}
		}

		/// <summary>
		/// SELECTPEOPLE: keeps the checked numbers for getPeopleList and closes.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// For example, checked numbers A and B give "A,B", and no checks give an empty
				// string; the numbers follow tree order.
				strPeopleList = String.Join(",", (string[])getCheckedMobileNo().ToArray(typeof(string)));
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("btnOK_Click: " + exp.ToString());
			}
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Uploads the book once if anything was saved while the window was open.
		/// </summary>
		private void AddrBookForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if (boolBookChanged)
				{
					// Cleared first, so a repeated Closing does not upload a second time.
					// boolHasModified is set to true just before the upload call.
					boolBookChanged = false;
					AddrBookGlobal.boolHasModified = true;
					objDataManager.updateAddressBookFile();
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("AddrBookForm_Closing: " + exp.ToString());
			}
		}

		/// <summary>
		/// Checking a group checks or clears all its contacts.
		/// </summary>
		private void treeViewContact_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Only group nodes spread their check to their contacts; checking a contact does not
			// change its group's check.
			if (boolChecking || e.Node.Parent != null)
				return;
			boolChecking = true;
			foreach (TreeNode contactNode in e.Node.Nodes)
				contactNode.Checked = e.Node.Checked;
			boolChecking = false;
		}

		private void treeViewContact_DoubleClick(object sender, System.EventArgs e)
		{
			// In SELECTPEOPLE state, or on a group node, a double-click does nothing.
			if (addrBookState == Global.AddrBookState.NORMAL && getSelectedMobileNo() != null)
				btnEdit_Click(sender, e);
		}

		/// <summary>
		/// Shows nickname, e-mail and office of the contact under the pointer.
		/// </summary>
		private void treeViewContact_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				TreeNode n = this.treeViewContact.GetNodeAt(e.X, e.Y);
				// MouseMove fires often, so the tooltip changes only when the node under the
				// pointer changes, including moving onto empty space, where the node is null.
				if (n == lastToolTipNode)
					return;
				lastToolTipNode = n;
				if (n != null && n.Parent != null)
					this.toolTip1.SetToolTip(this.treeViewContact, AddrBookGlobal.displayToolTips((string)n.Tag));
				else
					this.toolTip1.SetToolTip(this.treeViewContact, String.Empty);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("treeViewContact_MouseMove: " + exp.ToString());
			}
		}

		/// <summary>
		/// The numbers chosen with OK in SELECTPEOPLE state, comma separated; empty otherwise.
		/// </summary>
		public string getPeopleList()
		{
			return strPeopleList;
		}

		/// <summary>
		/// Adds each number of a sent-to list (separated by ',' or ';') that is not yet in the
		/// book, to the not-grouped group with the number as nickname, and saves the book.
		/// </summary>
		public void autoSaveRecipientNo(string recipientList)
		{
			try
			{
				// objDataManager is null when the constructor failed.
				if (recipientList == null || objDataManager == null)
					return;

				bool boolAdded = false;
				// For example, "A;B,A" gives three entries. The second A is skipped because the
				// first A is already in the list by then.
				string[] recipients = recipientList.Split(new char[] {',', ';'});
				foreach (string temp in recipients)
				{
					string mobileNo = Global.removeAreaCode(temp.Trim());
					// Invalid or known numbers are skipped. Once the book is full, the loop stops
					// and the remaining numbers are dropped.
					if (!Global.verifyMobileNoInput(mobileNo) || AddrBookGlobal.addrBookDataList.Contains(mobileNo))
						continue;
					if (AddrBookGlobal.addrBookDataList.Count >= Global.MAX_PHONE_BOOK_ENTRY)
						break;

					AddrBookData objData = objDataManager.inputCheckAddressBook(Global.Text_NotGrouped, mobileNo, mobileNo,
						"-1", "-1", "-", "0", "0", "0", null, mobileNo, String.Empty, String.Empty);
					if (objData != null)
					{
						AddrBookGlobal.addrBookDataList.Add(mobileNo, objData);
						AddrBookGlobal.mobileNoList.Add(mobileNo);
						boolAdded = true;
					}
				}

				// This is a local save only. boolBookChanged is not set, so no upload follows from
				// this method.
				if (boolAdded)
					objDataManager.saveAddressBookFile(false);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("autoSaveRecipientNo: " + exp.ToString());
			}
		}
	}
}
