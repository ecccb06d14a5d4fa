/*
 * Shows the user's server-side files as a two-level tree, with one folder per sender and one child
 * node per file, and lets the user open, download, overwrite-download, delete, rename and sort
 * them. The constructor fetches the raw list through ccp and checks its header. The Load handler
 * parses it into fileList, fileTime and fileInfoAL and builds nodes through addMember; refresh and
 * sort clear that state and rebuild it the same way. The nodes the file actions work on are kept
 * in selectedNode and shown by icon, and checkNode, checkParent and uncheckParent keep folder and
 * file marks consistent. Window size and position are saved to and restored from the ini file,
 * keyed by Global.mobileNo.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Drawing.Imaging;
using System.IO;

using LormeVik.Library;

namespace LormeVik.IM {
	public class IMFileTreeView : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private CooLProtocol1 ccp;
		/// <summary>
		/// Maps each file key (sender, "#", file name) to its size as a string. Paint, open,
		/// download and the title total all read it with that same key format.
		/// </summary>
		public SortedList fileList;
		/// <summary>
		/// Holds one CoOLFileInfo per parsed list line. Sorting reorders this list and rebuilds the
		/// tree from it.
		/// </summary>
		public ArrayList fileInfoAL;
		/// <summary>
		/// Maps the same file keys as fileList to the time field of each list line, which Paint
		/// shows next to the size.
		/// </summary>
		private SortedList fileTime=null;
		private uint quota;
		private LormeVik.UsersForm.TreeViewWP.TreeViewWithPaint treeView;
		/// <summary>
		/// Holds the nodes marked for the file actions, both folders and files, as tracked by
		/// checkNode through their icons. This is separate from the TreeNode.Checked property.
		/// </summary>
		private ArrayList selectedNode =null;
		private string savedFolder; 
		/// <summary>
		/// Set only while MenuDownloadOverwrite_Click runs MenuDownload_Click; while set, the
		/// per-file save dialog is skipped.
		/// </summary>
		private bool overwriteMode=false;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem MenuOpen;
		private System.Windows.Forms.MenuItem MenuDownload;
		private System.Windows.Forms.MenuItem MenuForward;
		private System.Windows.Forms.MenuItem MenuDelete;
		private System.Windows.Forms.MenuItem MenuRename;
		private System.Windows.Forms.MenuItem MenuDownloadOverwrite;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.MenuItem menuView;
		private System.Windows.Forms.MenuItem menuHelp;
		private System.Windows.Forms.MenuItem submenuOpen;
		private System.Windows.Forms.MenuItem submenuDownload;
		private System.Windows.Forms.MenuItem submenuBatchDownload;
		private System.Windows.Forms.MenuItem submenuDelete;
		private System.Windows.Forms.MenuItem submenuRename;
		private System.Windows.Forms.MenuItem submenuExit;
		private System.Windows.Forms.MenuItem submenuRefresh;
		private System.Windows.Forms.MenuItem submenuSortName;
		private System.Windows.Forms.MenuItem submenuSortTime;
		private System.Windows.Forms.MenuItem submenuSortSize;
		private System.Windows.Forms.MenuItem submenuAbout;
		private System.Windows.Forms.MenuItem submenuCS;
		private System.Windows.Forms.MenuItem submenuMenu;
		private System.Windows.Forms.MenuItem submenuBugReport;
		/// <summary>
		/// Each flag flips on every click of its sort item, so the first click sorts with true and
		/// the next with false.
		/// </summary>
		private bool sortByNameAsc=false;
		private bool sortByDateAsc=false;
		private bool sortBySizeAsc=false;
		/// <summary>
		/// Filled by rememberSelectedNode and used by ExpandTree to reselect the same node after
		/// the tree is rebuilt.
		/// </summary>
		private string lastSelectedFolder="";
		private string lastSelectedFile="";
		/// <summary>
		/// The order matches the image list indexes: 0 to 2 are unmarked, and 3 to 5 are the same
		/// images marked. checkNode depends on that offset of 3.
		/// </summary>
		private Image[] imageIcon = new Image[6];
		/// <summary>
		/// Set by treeView_AfterCheck before it changes a child's Checked value, so that the nested
		/// AfterCheck event returns at once.
		/// </summary>
		private TreeNode leaf =null;

		/// <summary>
		/// The raw reply from getIMFileList. The Load handler cuts the header off it and parses the
		/// rest; an empty string means no usable list.
		/// </summary>
		private String fileListRet;
		public IMFileTreeView() {
			ccp = new CooLProtocol1();

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Icon = new System.Drawing.Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.CoOLIcons.coolHD.ico"));

			// ImageIndex: 0, 1, 2 - folder closed, folder open, file
			// 3, 4, 5 - checked folder closed, checked folder open, checked file
			imageIcon[0] =  Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.folderclose.gif"));
			imageIcon[1] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.folderopen.gif"));
			imageIcon[2] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.file.gif"));
			imageIcon[3] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.foldercloseCheck.gif"));
			imageIcon[4] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.folderopenCheck.gif"));
			imageIcon[5] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.fileCheck.gif"));
			this.imageList1.ColorDepth=ColorDepth.Depth24Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);

			int i;
			// Adding in array order makes each image's index in imageList1 equal its index in
			// imageIcon.
			for(i=0; i<this.imageIcon.GetLength(0); i++) {
				this.imageList1.Images.Add(this.imageIcon[i]);
			}

			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;

			this.menuFile.Text=Global.Text_File+"(&F)";
			this.menuHelp.Text=Global.Text_Help+"(&H)";
			this.menuView.Text=Global.Text_View+"(&V)";


			this.submenuOpen.Text=Global.Title_OpenDirect;
			this.submenuDownload.Text=Global.Text_Download;
			this.submenuBatchDownload.Text=Global.Text_DownloadOverwrite;
			this.submenuDelete.Text=Global.Text_Delete;
			this.submenuExit.Text=Global.ToolTips_closeCoolButton;
			this.submenuRename.Text=Global.Text_Rename;

			this.submenuRefresh.Text=Global.Text_Refresh;
			this.submenuSortName.Text=Global.Text_SortbyName2+" (&N)";
			this.submenuSortTime.Text=Global.Text_SortbyDate2+" (&D)";
			this.submenuSortSize.Text=Global.Text_SortbySize2+" (&S)";

			this.submenuAbout.Text=Global.ToolTips_aboutBoxCoolButton+" (&A)";
			this.submenuCS.Text=Global.Text_CustomerService+" (&C)";
			this.submenuMenu.Text=Global.Text_Menu;
			this.submenuBugReport.Text=Global.Text_Report+" (&R)";


			this.MenuDownload.Text=Global.Text_Download;
			this.MenuOpen.Text=Global.Title_OpenDirect;
			this.MenuForward.Text=Global.Text_Forward;
			this.MenuDelete.Text=Global.Text_Delete;
			this.MenuDownloadOverwrite.Text=Global.Text_DownloadOverwrite;
			this.MenuRename.Text=Global.Text_Rename;

            // MenuForward is left out of the context menu, so it never appears there.
            this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                    this.MenuDownload,
                                    this.MenuOpen,
                                    this.MenuDownloadOverwrite,
                                    this.MenuDelete,
                                    this.MenuRename});

			this.fileInfoAL =new ArrayList();
            this.fileList = new SortedList();
			fileTime = new SortedList();
			selectedNode =new ArrayList();

			// The reply is accepted only if it is at least 5 characters long, starts with "M0001"
			// and has a line break at index 4 or later. Anything else shows a message and leaves
			// an empty string, which makes the Load handler disable the tree.
			this.fileListRet = ccp.getIMFileList();
			if( this.fileListRet.Length<5 || this.fileListRet.IndexOf("\n",4)<0 || this.fileListRet.Substring(0,5)!="M0001") {
				MessageBox.Show(Global.Text_NoFileInServerORDownloadFailure);
				this.fileListRet="";
			}
		}

		/// <summary>
		/// Resets every folder to the closed image and every file to the plain file image. Any icon
		/// marks are dropped, but selectedNode is not changed here.
		/// </summary>
		public void setImageIndex() {
			try {
				foreach(TreeNode n in treeView.Nodes)
				{
					n.ImageIndex=0; n.SelectedImageIndex=0; // folder
					foreach(TreeNode nn in n.Nodes) {
						nn.ImageIndex=2; nn.SelectedImageIndex=2;
					}
				}
			} catch (Exception e) {
				if(Global.Debug > 0) {
					MessageBox.Show("setImageIndex: "+e.ToString());
				}
			}
		}

		/// <summary>
		/// Finds the first top-level folder whose number, as taken by getMobileNo, equals group,
		/// then expands and selects it. If a child's text equals member, that child is selected
		/// instead. Returns true only when the file is found; it stops after the first matching
		/// folder either way.
		/// </summary>
		private bool ExpandTree(string group, string member)
		{
			try {
				foreach (TreeNode n in this.treeView.Nodes) {
					if (this.getMobileNo(n.Text) == group) {
						n.Expand();
						this.treeView.SelectedNode = n;
						foreach (TreeNode nn in n.Nodes) {
							if (nn.Text == member) {
								this.treeView.SelectedNode = nn;
								return true;
							}
						}
						break;
					}
				}
				return false;
			} catch (Exception e) {
				if(Global.Debug > 0) {
					MessageBox.Show("ExpandFunction: "+e.ToString());
				}
				return false;
			}
		}

		/// <summary>
		/// Reloads the list from the server, then tries to show the given file. With a null member
		/// only the folder is opened and no not-found message is shown.
		/// </summary>
		public void Expand(string group, string member) {
			try {
				this.submenuRefresh_Click(null, null);
				// show wether it's found
				if(!ExpandTree(group, member) && member!=null) {
					MessageBox.Show(Global.Text_SENDFILE_FILE_NOT_FOUND+": "+group+"->"+member, Global.Text_CoOL, 
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			} catch (Exception e) {
				if(Global.Debug > 0) {
					MessageBox.Show("Expand: "+e.ToString());
				}
			}
		}
		
		/// <summary>
		/// Adds the file as a child of the sender's folder and creates the folder on first use. If
		/// the address book has a different, non-empty nickname for the sender, the folder text
		/// becomes "Nickname (sender)". For example, key 123 with nickname Ann gives "Ann (123)",
		/// and getMobileNo turns that back into 123. Returns 1 on success or on an empty argument,
		/// and 0 on an exception.
		/// </summary>
		public Int32 addMember(string group, string member) {
			TreeNode memberNode ;

			Int32 folderIndex=0;
			bool firstFolder=false;
			TreeNode[] tnm;
			TreeNode[] tnm1;
			
			AddressBook.Data.AddrBookData tmpData;

			try {
				if(group.Length < 1 || member.Length < 1 ){
					return 1;
				}

				memberNode = new TreeNode(member);
				tmpData	= (AddressBook.Data.AddrBookData)AddressBook.AddrBookGlobal.addrBookDataList[group];
				if( tmpData != null && tmpData.Nickname.Length>0 && tmpData.Nickname != group) {
					group = tmpData.Nickname +" ("+group+")";
				}


				tnm = new TreeNode[]{memberNode};
				tnm1 = new TreeNode[]{new TreeNode(group, tnm)};
				
				folderIndex=0;
				firstFolder=false;
				TreeNodeCollection nodes = this.treeView.Nodes;
				// Folders are matched by their full display text. New folders are appended, so
				// folder order follows the order in which senders first appear.
				foreach (TreeNode n in nodes) {
					if (n.Text == group) {
						n.Nodes.Add(memberNode);
						firstFolder=true;
						break;
					}
					folderIndex++;
				}
				
				if(!firstFolder) {
					treeView.Nodes.AddRange(tnm1);
				}
				
			} catch (Exception e) {
				if(Global.Debug > 0) {
					MessageBox.Show("addMember: "+e.ToString());
				}
				return 0;
			}
			return 1;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) 
			{
				// Clears the shared reference to this window so that other code no longer reaches
				// a disposed form.
				Global.fileTreeView =null;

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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IMFileTreeView));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.MenuOpen = new System.Windows.Forms.MenuItem();
			this.MenuDownload = new System.Windows.Forms.MenuItem();
			this.MenuDownloadOverwrite = new System.Windows.Forms.MenuItem();
			this.MenuForward = new System.Windows.Forms.MenuItem();
			this.MenuDelete = new System.Windows.Forms.MenuItem();
			this.MenuRename = new System.Windows.Forms.MenuItem();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.treeView = new LormeVik.UsersForm.TreeViewWP.TreeViewWithPaint();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuView = new System.Windows.Forms.MenuItem();
			this.menuHelp = new System.Windows.Forms.MenuItem();
			this.submenuOpen = new System.Windows.Forms.MenuItem();
			this.submenuDownload = new System.Windows.Forms.MenuItem();
			this.submenuBatchDownload = new System.Windows.Forms.MenuItem();
			this.submenuDelete = new System.Windows.Forms.MenuItem();
			this.submenuRename = new System.Windows.Forms.MenuItem();
			this.submenuExit = new System.Windows.Forms.MenuItem();
			this.submenuRefresh = new System.Windows.Forms.MenuItem();
			this.submenuSortName = new System.Windows.Forms.MenuItem();
			this.submenuSortTime = new System.Windows.Forms.MenuItem();
			this.submenuSortSize = new System.Windows.Forms.MenuItem();
			this.submenuAbout = new System.Windows.Forms.MenuItem();
			this.submenuCS = new System.Windows.Forms.MenuItem();
			this.submenuMenu = new System.Windows.Forms.MenuItem();
			this.submenuBugReport = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// MenuOpen
			// 
			this.MenuOpen.Index = -1;
			this.MenuOpen.Text = "直接打开 (Ctrl-O)";
			this.MenuOpen.Click += new System.EventHandler(this.MenuOpen_Click);
			// 
			// MenuDownload
			// 
			this.MenuDownload.Index = -1;
			this.MenuDownload.Text = "下载 (Ctrl-D)";
			this.MenuDownload.Click += new System.EventHandler(this.MenuDownload_Click);
			// 
			// MenuDownloadOverwrite
			// 
			this.MenuDownloadOverwrite.Index = -1;
			this.MenuDownloadOverwrite.Text = "快速下载 (取代现有文件)";
			this.MenuDownloadOverwrite.Click += new System.EventHandler(this.MenuDownloadOverwrite_Click);
			// 
			// MenuForward
			// 
			this.MenuForward.Index = -1;
			this.MenuForward.Text = "转发";
			// 
			// MenuDelete
			// 
			this.MenuDelete.Index = -1;
			this.MenuDelete.Text = "删除 (DEL)";
			this.MenuDelete.Click += new System.EventHandler(this.MenuDelete_Click);
			// 
			// MenuRename
			// 
			this.MenuRename.Index = -1;
			this.MenuRename.Text = "改名";
			this.MenuRename.Click += new System.EventHandler(this.MenuRename_Click);
			// 
			// treeView
			// 
			this.treeView.BackColor = System.Drawing.Color.White;
			this.treeView.ContextMenu = this.contextMenu;
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.ForeColor = System.Drawing.SystemColors.WindowText;
			this.treeView.ImageList = this.imageList1;
			this.treeView.Location = new System.Drawing.Point(0, 0);
			this.treeView.Name = "treeView";
			this.treeView.Size = new System.Drawing.Size(250, 250);
			this.treeView.TabIndex = 0;
			this.treeView.Text = "CoOL! File Manager";
			this.treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView_KeyDown);
			this.treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseDown);
			this.treeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterExpand);
			this.treeView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCollapse);
			this.treeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCheck);
			this.treeView.Paint += new System.Windows.Forms.PaintEventHandler(this.treeView_Paint);
			this.treeView.DoubleClick += new System.EventHandler(this.treeView_DoubleClick);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuFile,
																					  this.menuView,
																					  this.menuHelp});
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.submenuDownload,
																					 this.submenuOpen,
																					 this.submenuBatchDownload,
																					 this.submenuDelete,
																					 new System.Windows.Forms.MenuItem("-"),
																					 this.submenuRename,
																					 new System.Windows.Forms.MenuItem("-"),
																					 this.submenuExit});
			this.menuFile.Text = "File";
			// 
			// menuView
			// 
			this.menuView.Index = 1;
			this.menuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.submenuRefresh,
																					 new System.Windows.Forms.MenuItem("-"),
																					 this.submenuSortName,
																					 this.submenuSortTime,
																					 this.submenuSortSize});
			this.menuView.Text = "View";
			// 
			// menuHelp
			// 
			this.menuHelp.Index = 2;
			this.menuHelp.Text = "Help";
			this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.submenuMenu,
																					 new System.Windows.Forms.MenuItem("-"),
																					 this.submenuAbout,
																					 this.submenuCS,
																					 this.submenuBugReport});
			// 
			// submenuDownload
			// 
			this.submenuDownload.Index = 0;
			this.submenuDownload.Text = "Download";
			this.submenuDownload.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.submenuDownload.ShowShortcut = true;
			this.submenuDownload.Click += new System.EventHandler(this.submenuDownload_Click);
			// 
			// submenuOpen
			// 
			this.submenuOpen.Index = 1;
			this.submenuOpen.Text = "Open";
			this.submenuOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.submenuOpen.ShowShortcut = true;
			this.submenuOpen.Click += new System.EventHandler(this.submenuOpen_Click);
			// 
			// submenuBatchDownload
			// 
			this.submenuBatchDownload.Index = 2;
			this.submenuBatchDownload.Text = "Batch Dowload";
			this.submenuBatchDownload.Shortcut = System.Windows.Forms.Shortcut.CtrlB;
			this.submenuBatchDownload.ShowShortcut = true;
			this.submenuBatchDownload.Click += new System.EventHandler(this.submenuBatchDownload_Click);
			// 
			// submenuDelete
			// 
			this.submenuDelete.Index = 3;
			this.submenuDelete.Text = "Delete";
			this.submenuDelete.Shortcut = System.Windows.Forms.Shortcut.Del;
			this.submenuDelete.ShowShortcut = true;
			this.submenuDelete.Click += new System.EventHandler(this.submenuDelete_Click);
			// 
			// submenuRename
			// 
			this.submenuRename.Index = 5;
			this.submenuRename.Text = "Delete";
			this.submenuRename.Shortcut = System.Windows.Forms.Shortcut.F2;
			this.submenuRename.ShowShortcut = true;
			this.submenuRename.Click += new System.EventHandler(this.submenuRename_Click);
			// 
			// submenuExit
			// 
			this.submenuExit.Index = 7;
			this.submenuExit.Text = "Exit";
			this.submenuExit.Shortcut = System.Windows.Forms.Shortcut.AltF4;
			this.submenuExit.ShowShortcut = true;
			this.submenuExit.Click += new System.EventHandler(this.submenuExit_Click);
			// 
			// submenuRefresh
			// 
			this.submenuRefresh.Index = 0;
			this.submenuRefresh.Text = "Refresh";
			this.submenuRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.submenuRefresh.ShowShortcut = true;
			this.submenuRefresh.Click += new System.EventHandler(this.submenuRefresh_Click);
			// 
			// submenuSortName
			// 
			this.submenuSortName.Index = 2;
			this.submenuSortName.Text = "Sort by Name";
			this.submenuSortName.Click += new System.EventHandler(this.submenuSort_Click);
			// 
			// submenuSortTime
			// 
			this.submenuSortTime.Index = 3;
			this.submenuSortTime.Text = "Sort by Time";
			this.submenuSortTime.Click += new System.EventHandler(this.submenuSort_Click);
			// 
			// submenuSortSize
			// 
			this.submenuSortSize.Index = 4;
			this.submenuSortSize.Text = "Sort by Size";
			this.submenuSortSize.Click += new System.EventHandler(this.submenuSort_Click);
			// 
			// submenuMenu
			// 
			this.submenuMenu.Index = 0;
			this.submenuMenu.Text = "Menu";
			this.submenuMenu.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.submenuMenu.ShowShortcut = true;
			this.submenuMenu.Click += new System.EventHandler(this.submenuMenu_Click);
			// 
			// submenuAbout
			// 
			this.submenuAbout.Index = 2;
			this.submenuAbout.Text = "About";
			this.submenuAbout.Click += new System.EventHandler(this.submenuAbout_Click);
			// 
			// submenuCS
			// 
			this.submenuCS.Index = 3;
			this.submenuCS.Text = "Customer Services";
			this.submenuCS.Click += new System.EventHandler(this.submenuCS_Click);
			// 
			// submenuBugReport
			// 
			this.submenuBugReport.Index = 4;
			this.submenuBugReport.Text = "Bug Report";
			this.submenuBugReport.Click += new System.EventHandler(this.submenuBugReport_Click);
			// 
			// IMFileTreeView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(250, 250);
			this.Controls.Add(this.treeView);
			this.Menu = this.mainMenu1;
			this.Name = "IMFileTreeView";
			this.Text = "CoOL!盘";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.IMFileTreeView_Closing);
			this.Load += new System.EventHandler(this.IMFileTreeView_Load);
			this.ResumeLayout(false);

		}
		#endregion

		public void IMFileTreeView_Load(object sender, System.EventArgs e) {

			try {
				// Size and position are restored before the SizeChanged and LocationChanged
				// handlers are attached below. On the first load the restore itself is therefore
				// not written back to the ini file.
				restoreSize("IMFileTreeViewWidth"+Global.mobileNo, "IMFileTreeViewHeight"+Global.mobileNo);
				restoreLoc(this, "IMFileTreeViewX"+Global.mobileNo, "IMFileTreeViewY"+Global.mobileNo);

				uint fileSize = 0;
				int index;
				int posSecondLinebreak;
				String[] lines;
				String[] fields;
				CoOLFileInfo f;
				if(this.fileListRet.Length>0) {
					posSecondLinebreak = this.fileListRet.IndexOf("\n", 4);
					// The quota is read from the text between the 5-character prefix and the first
					// line break. For example, "M00011048576\n..." gives a quota of 1048576, and
					// the remaining lines are the file records.
					this.quota = (uint) int.Parse(this.fileListRet.Substring(5, posSecondLinebreak-5));
					this.fileListRet = this.fileListRet.Substring(posSecondLinebreak+1);
					lines = this.fileListRet.Split('\n');
					foreach(String line in lines) {
						fields = line.Split('\t');
						// Only lines with at least three tab-separated fields are used: the key,
						// the size and the time. Shorter lines, such as a trailing empty one, are
						// skipped.
						if(fields.Length>2) {
							f = new CoOLFileInfo(line);
							this.fileInfoAL.Add(f);
							// SortedList.Add throws on a duplicate key. The outer catch then stops
							// the load, so later lines, the title and the handler hookup are
							// skipped.
							this.fileList.Add(fields[0], fields[1]);
							fileSize+=(uint) int.Parse(fields[1]);
							fileTime.Add(fields[0], fields[2]);
							// The search for "#" starts at index 6. For example,
							// "1234567#report.doc" splits into the sender "1234567" and the file
							// name "report.doc".
							index = fields[0].IndexOf("#", 6);
							String fileSender = fields[0].Substring(0, index);
							String fileName = fields[0].Substring(index+1);
							addMember(fileSender, fileName);
						}
					}
					this.setImageIndex();

				} else {
					this.treeView.Enabled=false;
				}
				// The title shows the summed file sizes over the quota, both formatted by
				// byteFormat.
				this.Text = Global.Text_CoOLFileTreeView+" - "
					+LormeVik.Library.Common.byteFormat(fileSize)+" / "
					+LormeVik.Library.Common.byteFormat(quota);
				
				this.SizeChanged+=new EventHandler(this.IMFileTreeView_SizeChanged);
				this.LocationChanged+=new EventHandler(this.IMFileTreeView_LocationChanged);
			} catch (Exception error) {
				if(Global.Debug > 0) {
					MessageBox.Show("IMFileTreeView_Load: "+error.ToString());
				}
			}
		}

		/// <summary>
		/// Writes the new width and height to the "IM" ini section under names that include
		/// Global.mobileNo, so each account keeps its own window size.
		/// </summary>
		private void IMFileTreeView_SizeChanged(Object sender, EventArgs e) {
			try {
				String nameWidth = "IMFileTreeViewWidth"+Global.mobileNo;
				String nameHeight = "IMFileTreeViewHeight"+Global.mobileNo;
				Global.ini.IniWriteValue("IM", nameWidth, this.Size.Width.ToString());
				Global.ini.IniWriteValue("IM", nameHeight, this.Size.Height.ToString());
			} catch (Exception error) {
				if(Global.Debug > 0) {
					MessageBox.Show("IMFileTreeView_SizeChanged: "+error.ToString());
				}
			}
		}

		private void IMFileTreeView_LocationChanged(Object sender, EventArgs e) {
			try {
				String nameX = "IMFileTreeViewX"+Global.mobileNo;
				String nameY = "IMFileTreeViewY"+Global.mobileNo;
				Global.ini.IniWriteValue("IM", nameX, Location.X.ToString());
				Global.ini.IniWriteValue("IM", nameY, Location.Y.ToString());
			} catch (Exception error) {
				if(Global.Debug > 0) {
					MessageBox.Show("IMFileTreeView_LocationChanged: "+error.ToString());
				}
			}
		}

		/// <summary>
		/// Double-clicking a file, not a folder, opens the context menu just to the right of the
		/// node's label.
		/// </summary>
		private void treeView_DoubleClick(object Sender, EventArgs e) {
			if(this.treeView.SelectedNode!=null && this.treeView.SelectedNode.Parent!=null) {
				int posX = this.treeView.SelectedNode.Bounds.X + this.treeView.SelectedNode.Bounds.Width;
				Point p =new Point(posX, this.treeView.SelectedNode.Bounds.Y);
				contextMenu.Show(this, p);
			}
		}

		/// <summary>
		/// A left or right click first selects the node under the pointer. A click whose X falls
		/// strictly between 17 and 35 on a folder, or between 38 and 52 on a file, toggles that
		/// node's mark. The file band lies further right than the folder band.
		/// </summary>
		private void treeView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs mea) {
			try{
				TreeNode node = treeView.GetNodeAt(mea.X, mea.Y);
				//change selected nodes
				if(node!=null) {
					treeView.SelectedNode=node;
					if(node.Parent==null) {
						// if node->folder
						if(mea.X>17&&mea.X<35) {
							this.checkNode(node, 0, true);
						}
					} else {
						// if node->filer
						if(mea.X>38&&mea.X<52) {
							this.checkNode(node, 0, true);
						}
					}
				}
				// ignore checkbox and selected new node then change it
				TreeNode activeNode = treeView.SelectedNode;
				// A right click force-marks the selected node. The context menu actions, which
				// arrive with a non-null sender and do not mark anything themselves, then include
				// it.
				if(mea.Button==System.Windows.Forms.MouseButtons.Right) {
					this.checkNode(activeNode, 1, true);
				}
			} catch (Exception e) {
				if(Global.Debug > 0) {
					MessageBox.Show("treeView_MouseDown: "+e.ToString());
				}
			}
		}

		/// <summary>
		/// Draws the selected node's label again over its bounds as a bordered, filled box. For a
		/// file, the size from fileList and the time from fileTime are added, looked up with the
		/// same sender#name key used when loading.
		/// </summary>
		private void treeView_Paint(object sender, PaintEventArgs e) {
			try {
				Graphics g =e.Graphics;
				TreeNode activeNode = this.treeView.SelectedNode;
				if(activeNode!=null && activeNode.IsVisible) {
					String mn = activeNode.Text;
					// A node with a parent has a path separator after index 0, so only file nodes
					// get the size and time suffix.
					if(activeNode.FullPath.IndexOf("\\")>0) {
						String n =this.getMobileNo(activeNode.Parent.Text)+"#"+activeNode.Text;
						String size = (String) this.fileList[n];
						mn+="     ("+LormeVik.Library.Common.byteFormat(size)+")     "+this.fileTime[n];
					}
					
					// The box width comes from the measured width of the extended text, so it can
					// be wider than the node's own bounds.
					SizeF size1 =g.MeasureString(mn, this.treeView.Font);
					Pen  pen = new Pen(Color.FromArgb(0, 174, 252));
					Brush brush = new SolidBrush(Color.FromArgb(242, 245, 251)); 
					g.DrawRectangle(pen, activeNode.Bounds.X, activeNode.Bounds.Y,size1.Width,	activeNode.Bounds.Height-1);
					g.FillRectangle(brush, activeNode.Bounds.X+1, activeNode.Bounds.Y+1, size1.Width-2, activeNode.Bounds.Height-2);

					// An empty ForeColor would give an invisible brush, so black is stored on the
					// node and used instead.
					if(activeNode.ForeColor.IsEmpty) {
						activeNode.ForeColor =Color.Black;
					}
					Brush brush1 = new SolidBrush (activeNode.ForeColor);

					g.DrawString(mn, this.treeView.Font, brush1, activeNode.Bounds.X, activeNode.Bounds.Y+1);
					
				}
			} catch (Exception ex) {
				if(Global.Debug > 0) {
					MessageBox.Show("treeView_Paint: "+ex.ToString());
				}
			}
		}



		private void MenuDownloadOverwrite_Click(object sender, System.EventArgs e) {
			try {
				// Main-menu calls pass a null sender. When nothing is marked, the focused node is
				// marked so that the action has a target.
				if(selectedNode.Count<1&&(sender==null)) {
					this.checkNode(this.treeView.SelectedNode, 1, true);
				}
				DialogResult result = MessageBox.Show(Global.Text_ConfirmDownloadOverwrite, Global.Text_CoOL,
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if(result!=DialogResult.Yes) {
					return;
				}
				savedFolder = Global.ini.IniReadValue("IM", "LastSavedFolder");
				if(savedFolder.Length<1) {
					savedFolder=System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				}
				FolderBrowserDialog fbd = new FolderBrowserDialog();
				fbd.SelectedPath =savedFolder;
				if(fbd.ShowDialog()!=DialogResult.OK) {
					return;
				}
				// The chosen folder is stored as LastSavedFolder because MenuDownload_Click reads
				// its target folder from that ini value, not from this dialog.
				Global.ini.IniWriteValue("IM", "LastSavedFolder", fbd.SelectedPath);

				// MenuDownload_Click catches its own exceptions, so the flag is always reset after
				// the call.
				this.overwriteMode=true;
				this.MenuDownload_Click(sender, e);
				this.overwriteMode=false;
			} catch (Exception er) {
				if(Global.Debug > 0) {
					MessageBox.Show("MenuDownloadOverwrite_Click: "+er.ToString());
				}
			}
		}

		private void MenuOpen_Click(object sender, System.EventArgs e) {
			try {
				if(selectedNode.Count<1&&(sender==null)) {
					this.checkNode(this.treeView.SelectedNode, 1, true);
				}

				ArrayList failDownload = new ArrayList();
				ArrayList successNode = new ArrayList();

				// The shared transfer object is created on first use and set not to open and close
				// by itself for these downloads.
				if(Global.fileTransfer==null) {
					Global.fileTransfer = new FileTransfer();
				}
				Global.fileTransfer.byPassAutoOpenClose=true;

				foreach(TreeNode n in selectedNode) {
					if(n.Parent!=null) {
						String fileKey = this.getMobileNo(n.Parent.Text)+"#"+n.Text;
						int size = int.Parse((string)this.fileList[fileKey]);
						// Opened files are saved under the program's temp folder using only the
						// file-name part of the node text. A name that getLocalFile rejects counts
						// as a failure.
						String savedFile = this.getLocalFile(Application.StartupPath+"\\temp", n.Text);
						if(savedFile==null) {
							failDownload.Add(n);
							continue;
						}
						
						if(!Global.fileTransfer.download(fileKey, savedFile, size, false)) {
							failDownload.Add(n);
							continue;
						}
						successNode.Add(n);
						n.ForeColor=Color.LightGray;
						// The downloaded file is started as soon as download returns true, with
						// the sender's number passed to ProgramRun.
						LormeVik.Library.Common.ProgramRun(savedFile, this.getMobileNo(n.Parent.Text));
					}
				}
				// If no transfer is still running, the transfer window is closed here because
				// automatic closing was bypassed above.
				if(Global.fileTransfer!=null && Global.fileTransfer.totalTransferring==0) {
					Global.fileTransfer.FileTransfer_Closing(null, null);
				}
				// Marks are removed after the loop. checkNode removes entries from selectedNode,
				// and changing the list while it is being enumerated would throw.
				foreach(TreeNode n in successNode) {
					this.checkNode(n, -1, false);
				}
			} catch (Exception er) {
				if(Global.Debug > 0) {
					MessageBox.Show("MenuOpen_Click: "+er.ToString());
				}
			}
		}

		private void MenuDownload_Click(object sender, System.EventArgs e) {
			try {
				if(selectedNode.Count<1&&(sender==null)) {
					this.checkNode(this.treeView.SelectedNode, 1, true);
				}

				// The target folder comes from the last one saved in the ini file, falling back to
				// the desktop. In overwrite mode this is the folder just chosen.
				savedFolder = Global.ini.IniReadValue("IM", "LastSavedFolder");
				if(savedFolder.Length<1) {
					savedFolder=System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				}

				if(selectedNode.Count<1) { 
					return;
				}

				SaveFileDialog saveFileDialogReq = new SaveFileDialog();
				saveFileDialogReq.RestoreDirectory =true;
				saveFileDialogReq.AddExtension =false;
				saveFileDialogReq.InitialDirectory=this.savedFolder;
				ArrayList failDownload = new ArrayList();
				ArrayList successNode = new ArrayList();
				foreach(TreeNode n in selectedNode) {
					if(n.Parent!=null) {
						saveFileDialogReq.FileName = n.Text;
						// In overwrite mode the file goes straight into savedFolder under its own
						// name, replacing any existing file. Otherwise a save dialog is shown for
						// each file, and cancelling it skips only that file.
						if(this.overwriteMode) {
							String localFile = this.getLocalFile(this.savedFolder, n.Text);
							if(localFile==null) {
								failDownload.Add(n);
								continue;
							}
							saveFileDialogReq.FileName=localFile;
						} else if(saveFileDialogReq.ShowDialog()!=DialogResult.OK) {
								failDownload.Add(n);
								continue;
						}

						// The folder of each saved file becomes the new LastSavedFolder, so the
						// next download or overwrite starts there.
						savedFolder = Path.GetDirectoryName(saveFileDialogReq.FileName);
						Global.ini.IniWriteValue("IM", "LastSavedFolder", savedFolder);
						String fileKey = this.getMobileNo(n.Parent.Text)+"#"+n.Text;
						int size = int.Parse((string)this.fileList[fileKey]);
						String savedFile = saveFileDialogReq.FileName;
						if(this.overwriteMode) {
							savedFile=saveFileDialogReq.FileName;
						}
						if(Global.fileTransfer==null) {
							Global.fileTransfer = new FileTransfer();
						}
						if(!Global.fileTransfer.download(fileKey, savedFile, size, true)) {
							failDownload.Add(n);
							continue;
						}
						successNode.Add(n);
						
						n.ForeColor=Color.LightGray;
					}
				}

				// As in MenuOpen_Click, unmarking is done after the loop because it changes
				// selectedNode.
				foreach(TreeNode n in successNode) {
					this.checkNode(n, -1, false);
				}
			} catch (Exception er) {
				if(Global.Debug > 0) {
					MessageBox.Show("MenuDownload_Click: "+er.ToString());
				}
			}
		}

		private void MenuDelete_Click(object sender, System.EventArgs e) {
			try {
				String files="";
				if(selectedNode.Count<1&&(sender==null)) {
					this.checkNode(this.treeView.SelectedNode, 1, true);
				}
				if(selectedNode.Count<1) { 
					return;
				}
				// Only files are listed and deleted. Marked folders go away only when their last
				// file is removed.
				foreach(TreeNode n in selectedNode) {
					if(n.Parent!=null) {
						files+=n.Text+"\n";
					}
				}

				files = files.Substring(0, files.Length-1);
				
				
				DialogResult result = MessageBox.Show(Global.Text_Delete+"\n"+files+"?", Global.Text_CoOL,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(result!=DialogResult.Yes) {
					return;
				}

				foreach(TreeNode n in selectedNode) {
					if(n.Parent!=null) {
						String s = this.getMobileNo(n.Parent.Text)+"#"+n.Text;
						String f =ccp.deleteIMFile(s);
						// A reply starting with "M0001" is treated as success. The length check
						// keeps Substring from throwing on short replies.
						if(f.Length>4 && f.Substring(0, 5)=="M0001") {
							// If this file is the folder's only child, the whole folder node is
							// removed; otherwise just the file node is.
							if(n.Parent.Nodes.Count<2) {
								n.Parent.Remove();
							} else {
								n.Remove();
							}
							this.fileList.Remove(s);
							this.fileTime.Remove(s);
							// Walks backward so that RemoveAt does not shift entries not yet
							// checked. Entries are matched by the first tab field of uid, which is
							// the file key.
							for(int i=this.fileInfoAL.Count-1; i>=0; i--) {
								CoOLFileInfo c = (CoOLFileInfo)this.fileInfoAL[i];
								if(c.uid.Split('\t')[0]==s) {
									this.fileInfoAL.RemoveAt(i);
								}
							}
							// Recomputes the title from the remaining fileList entries.
							this.calculateTotalFileSize();
						} else {
							MessageBox.Show(Global.Text_Delete+Global.Text_Fail+" "+n.Text, Global.Text_CoOL);
						}
					}
				}
				// Every marked node, including folders whose files could not be deleted, is
				// unmarked here.
				selectedNode.Clear();
			} catch (Exception er) {
				if(Global.Debug > 0) {
					MessageBox.Show("MenuDelete_Click: "+er.ToString());
				}
			}
		}

		/// <summary>
		/// Acts only on the focused file, not on marked nodes. It opens a modal rename dialog with
		/// the sender's number and the file name; this method does not update the tree afterwards.
		/// </summary>
		private void MenuRename_Click(object sender, System.EventArgs e) {
			try {
				if(this.treeView.SelectedNode==null || this.treeView.SelectedNode.Parent==null) {
					return;
				}
				TreeNode n = this.treeView.SelectedNode;
				String mn = this.getMobileNo(n.Parent.Text);
				IMFileTreeViewRenameForm imfilerf =new IMFileTreeViewRenameForm(mn, n.Text);
				imfilerf.ShowDialog();
			} catch(Exception er) {
				if(Global.Debug > 0) {
					MessageBox.Show("MenuRename_Click: "+er.ToString());
				}
			}
		}

		private void IMFileTreeView_Closing(object sender, System.ComponentModel.CancelEventArgs e)	{
			this.Dispose();
		}

		/// <summary>
		/// The marked or unmarked open-folder image is chosen from selectedNode. The icon then
		/// stays 3 above its unmarked twin, which checkNode's index arithmetic relies on.
		/// </summary>
		private void treeView_AfterExpand(Object sender, TreeViewEventArgs e) {
			try {
				if(selectedNode.Contains(e.Node)) {
					e.Node.ImageIndex=4; e.Node.SelectedImageIndex=4;
				} else {
					e.Node.ImageIndex=1; e.Node.SelectedImageIndex=1;
				}
			} catch (Exception er) {
				if(Global.Debug > 0) {
					MessageBox.Show("treeView_AfterExpand: "+er.ToString());
				}
			}
		}

		private void treeView_AfterCollapse(Object sender, TreeViewEventArgs e) {
			if(selectedNode.Contains(e.Node)) {
				e.Node.ImageIndex=3; e.Node.SelectedImageIndex=3;
			} else {
				e.Node.ImageIndex=0; e.Node.SelectedImageIndex=0;
			}
		}


		/// <summary>
		/// Handles the TreeNode.Checked state, which is separate from the icon marks. Changing a
		/// folder sets every child to the same state. Before each child change, leaf is set to the
		/// folder, which is still the selected node, so the nested event for that child meets
		/// node==leaf, clears leaf and returns.
		/// </summary>
		private void treeView_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e) {
			TreeNode node = treeView.SelectedNode;
			if(node==leaf) {
				leaf =null;
				return;
			}
			if(node.Parent==null) {
				bool act = node.Checked;
				foreach (TreeNode n in node.Nodes) {
					leaf = node;
					n.Checked =act; 
				}
			} else {
				// A newly checked file may complete its folder in selectedNode. The selected node
				// is saved and restored around that update.
				if(node.Checked==true) {
					TreeNode t =this.treeView.SelectedNode;
					this.checkParent(node.Parent);
					this.treeView.SelectedNode =t;
				} else {
					uncheckParent(node.Parent);
				}
			}
		}

		private void treeView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			try {
				// Every key press in the tree reports activity to the main form, and Ctrl+R
				// reloads the list.
				Global.mainform.Application_Active();
				if(e.Control && e.KeyCode==System.Windows.Forms.Keys.R) {
					this.submenuRefresh_Click(null, null);
					e.Handled=true;
				}
			} catch (Exception er) {
				if(Global.Debug > 0) {
					MessageBox.Show("treeView_KeyDown: "+er.ToString());
				}
			}
		}

		private void menuHelp_Click(object sender, EventArgs e) {
			LormeVik.Library.Common.ProgramRun(Global.URL_Helpmenu);
		}



		private void submenuExit_Click(object sender, EventArgs e) {
			this.IMFileTreeView_Closing(null, null);
		}

		private void submenuOpen_Click(object sender, EventArgs e) {
			this.MenuOpen_Click(null, null);
		}

		private void submenuDownload_Click(object sender, EventArgs e) {
			this.MenuDownload_Click(null, null);
		}

		private void submenuBatchDownload_Click(object sender, EventArgs e) {
			this.MenuDownloadOverwrite_Click(null, null);
		}

		private void submenuDelete_Click(object sender, EventArgs e) {
			this.MenuDelete_Click(null, null);
		}

		private void submenuRename_Click(object sender, EventArgs e) {
			this.MenuRename_Click(null, null);
		}

		/// <summary>
		/// Public so that Expand and other windows can reload. The sort marks are cleared because
		/// the server list arrives unsorted. If the reply fails the same header check as in the
		/// constructor, the current tree and data stay as they are.
		/// </summary>
		public void submenuRefresh_Click(object sender, EventArgs e) {
			try {
				this.submenuSortName.Checked=false;
				this.submenuSortTime.Checked=false;
				this.submenuSortSize.Checked=false;
				rememberSelectedNode();
				String fileListRet = ccp.getIMFileList();
				if( fileListRet.IndexOf("\n",4)>=0 && fileListRet.Substring(0,5)=="M0001") {
					this.fileListRet=fileListRet;
					fileInfoAL.Clear();
					fileList.Clear();
					fileTime.Clear();
					this.treeView.Nodes.Clear();
					// The checked nodes of the old tree are gone with it.
					selectedNode.Clear();
					// Load parses this.fileListRet again, so the fields above must be cleared
					// first or SortedList.Add would throw on the old keys.
					this.IMFileTreeView_Load(null, null);

					ExpandTree(this.lastSelectedFolder, this.lastSelectedFile);
				}
			} catch (Exception er) {
				if(Global.Debug > 0) {
					MessageBox.Show("submenuRefresh_Click: "+er.ToString());
				}
			}
		}

		/// <summary>
		/// The clicked item decides the key passed to SortCoOLFileInfo: 1 for name, 2 for time and
		/// 3 for size. The direction is that key's own toggled flag.
		/// </summary>
		private void submenuSort_Click(object sender, EventArgs e) {
			try {
				this.submenuSortName.Checked=false;
				this.submenuSortTime.Checked=false;
				this.submenuSortSize.Checked=false;
				if(sender==this.submenuSortName) {
					this.submenuSortName.Checked=true;
					this.sortByNameAsc=!this.sortByNameAsc;
					this.fileInfoAL.Sort(new SortCoOLFileInfo(1, this.sortByNameAsc));
				} else if (sender==this.submenuSortTime) {
					this.submenuSortTime.Checked=true;
					this.sortByDateAsc=!this.sortByDateAsc;
					this.fileInfoAL.Sort(new SortCoOLFileInfo(2, this.sortByDateAsc));
				} else if (sender==this.submenuSortSize) {
					this.submenuSortSize.Checked=true;
					this.sortBySizeAsc=!this.sortBySizeAsc;
					this.fileInfoAL.Sort(new SortCoOLFileInfo(3, this.sortBySizeAsc));
				} else {
					return;
				}


				rememberSelectedNode();
				treeView.Nodes.Clear();
				selectedNode.Clear();

				
				// The tree is rebuilt in sorted order. addMember appends folders in order of first
				// appearance, so folders follow their first file in the sorted list and files keep
				// the sorted order within each folder.
				foreach (CoOLFileInfo c in this.fileInfoAL)
				{
					addMember(c.sender, c.fileName);
				}
				this.setImageIndex();

				ExpandTree(this.lastSelectedFolder, this.lastSelectedFile);

			} catch (Exception er) {
				if(Global.Debug > 0) {
					MessageBox.Show("submenuSort_Click: "+er.ToString());
				}
			}
		}

		private void submenuAbout_Click(object sender, EventArgs e) {
			try {
				LormeVik.AboutBox.AboutBoxDialog dlg = new LormeVik.AboutBox.AboutBoxDialog();
				dlg.ShowDialog(this);
				dlg.Dispose();
			} catch (Exception er) {
				if(Global.Debug > 0) {
					MessageBox.Show("submenuAbout_Click: "+er.ToString());
				}
			}
		}

		private void submenuCS_Click(object sender, EventArgs e) {
			LormeVik.Library.Common.ProgramRun(Global.URL_accountFreezed);
		}

		private void submenuMenu_Click(object sender, EventArgs e) {
			LormeVik.Library.Common.ProgramRun(Global.URL_Helpmenu);
		}

		private void submenuBugReport_Click(object sender, EventArgs e) {
			LormeVik.Library.Common.ProgramRun(Global.URL_Bugreport);
		}
		
		/// <summary>
		/// Stores the selected folder's number, not its display text, because ExpandTree compares
		/// against getMobileNo of the folder text. For a file, its own text is stored too;
		/// otherwise both values are empty.
		/// </summary>
		private void rememberSelectedNode() {
			this.lastSelectedFile="";
			this.lastSelectedFolder="";
			TreeNode t = this.treeView.SelectedNode;
			if(t==null) {
				return;
			}
			if(t.Parent==null) {
				this.lastSelectedFolder = this.getMobileNo(t.Text);
			} else {
				this.lastSelectedFolder = this.getMobileNo(t.Parent.Text);
				this.lastSelectedFile = t.Text;
			}
		}

		// remove node that text= "t"
		// t must not contain () and text between them
		public bool RemoveNode(string t) {
			// Removes only the first file node, in any folder, whose text equals the trimmed name,
			// and returns right after so the enumeration does not continue. fileList, fileTime and
			// fileInfoAL are left unchanged, and an emptied folder stays.
			try {
				t=t.Trim();
				TreeNodeCollection n = treeView.Nodes;
				TreeNodeCollection nc;
				foreach(TreeNode n1 in n) {
					nc = n1.Nodes;
					foreach(TreeNode nc1 in nc) {
						if(nc1.Text == t) {
							nc1.Remove();
							return true;
						}
					}
				}
				return false;
			} catch (Exception e) {
				if(Global.Debug > 0) {
					MessageBox.Show("RemoveNode: "+e.ToString());
				}
				return false;
			}
		}

		// return list of string - all checked TreeNode
		public ArrayList allSelectedNode() {
			// Collects file names from the TreeNode.Checked property, not from selectedNode.
			// Errors are shown whatever Global.Debug is set to.
			ArrayList aln = new ArrayList();
			try {
				foreach(TreeNode n in this.treeView.Nodes) {
					foreach(TreeNode nc in n.Nodes) {
						if(nc.Checked) {
							aln.Add(nc.Text);
						}
					}
				}
			} catch (Exception e) {
				MessageBox.Show("allSelectedNode: "+e.ToString());
			}


			return aln;
		}

		// change check => change image => add/remove from selectedNode[]
		// check = 1 -> force done, 0 -> change, -1 -> force undone
		private void checkNode(TreeNode n, int check, bool checkFurther) {
			try {
				if(n==null) {
					return;
				}
				// For a folder, a mark is added if its image is 0 or 1 and check is not negative,
				// or removed if the image is above 2 and check is not positive. check then becomes
				// 1 or -1 so the children follow the folder. For example, with check 0 an unmarked
				// folder at image 0 goes to 3 and all its files are force-marked.
				if(n.Parent==null) {
					if(n.ImageIndex<2&&check>=0) {
						n.ImageIndex+=3; n.SelectedImageIndex+=3;
						selectedNode.Add(n);
						check = 1;
					} else if(n.ImageIndex>2&&check<=0) {
						n.ImageIndex-=3; n.SelectedImageIndex-=3;
						selectedNode.Remove(n);
						check=-1;
					}
					if(!checkFurther) {
						return;
					}
					foreach (TreeNode nn in n.Nodes) {
						this.checkNode(nn, check, false);
					}
					return;
				}
				// A file toggles between images 2 and 5. With checkFurther, its folder is then
				// marked if all its files are marked, or unmarked if any is not.
				if(n.ImageIndex==2&&check>=0) {
					n.ImageIndex=5; n.SelectedImageIndex=5;
					selectedNode.Add(n);
					if(checkFurther) {
						checkParent(n.Parent);
					}
				} else if(n.ImageIndex==5&&check<=0) {
					n.ImageIndex=2; n.SelectedImageIndex=2;
					selectedNode.Remove(n);
					if(checkFurther) {
						uncheckParent(n.Parent);
					}
				}
			} catch (Exception e) {
				if(Global.Debug > 0) {
					MessageBox.Show("checkNode: "+e.ToString());
				}
			}
		}

		/// <summary>
		/// Force-marks the folder only when every child is in selectedNode, without touching the
		/// children again. A folder with no children is marked as well.
		/// </summary>
		private void checkParent(TreeNode n) {
			foreach (TreeNode nn in n.Nodes) {
				if(!selectedNode.Contains(nn)) {
					return;
				}
			}
			checkNode(n, 1, false);
		}

		/// <summary>
		/// Force-unmarks the folder as soon as one child is missing from selectedNode. A folder
		/// with no children is left as it is.
		/// </summary>
		private void uncheckParent(TreeNode n) {
			foreach (TreeNode nn in n.Nodes) {
				if(!selectedNode.Contains(nn)) {
					this.checkNode(n, -1, false);
					return;
				}
			}
		}

		private void restoreSize(String nameWidth, String nameHeight) {
			try {
				Int32 x=0, y=0;
				String sx = Global.ini.IniReadValue("IM", nameWidth);
				String sy = Global.ini.IniReadValue("IM", nameHeight);
				// A parse failure keeps the values read so far. For example, width "150" with a
				// missing height gives x 150 and y 0, and both are then raised to the 200-pixel
				// minimum.
				try {
					x = int.Parse(sx);
					y = int.Parse(sy);
				} catch {
				}
				if(x<200) {
					x= 200;
				}
				if(y<200) {
					y= 200;
				}
				this.Size = new Size(x, y);
			} catch (Exception e) {
				if(Global.Debug > 0) {
					MessageBox.Show("restoreFormSize: "+e.ToString());
				}
			}
		}

		private void restoreLoc(System.Windows.Forms.Form obj, String nameX, String nameY) {
			try {
				String x1 = Global.ini.IniReadValue("IM", nameX);
				String y1 = Global.ini.IniReadValue("IM", nameY);
				// If either coordinate is missing, the default position is kept.
				if(x1.Length<1 || y1.Length<1) {
					return;
				}
				int x= int.Parse(x1);
				int y= int.Parse(y1);

				// The window is kept inside the virtual screen size. For example, on a
				// 1920-pixel-wide screen a 300-pixel-wide form saved at X 1800 moves to 1620, and
				// negative values become 0.
				if(x > System.Windows.Forms.SystemInformation.VirtualScreen.Width-obj.Size.Width) {
					x = System.Windows.Forms.SystemInformation.VirtualScreen.Width-obj.Size.Width;
				} else if (x<0) {
					x=0;
				}
				if(y > System.Windows.Forms.SystemInformation.VirtualScreen.Height-obj.Size.Height) {
					y = System.Windows.Forms.SystemInformation.VirtualScreen.Height-obj.Size.Height;
				} else if (y<0) {
					y=0;
				}
				obj.Location = new Point(x, y);
			} catch (Exception e) {
				if(Global.Debug > 0) {
					MessageBox.Show("restoreLoc: "+e.ToString());
				}
			}
		}
		
		/// <summary>
		/// Sums the size strings in fileList for the title after a deletion. Unlike the Load
		/// handler, this title does not include the quota.
		/// </summary>
		private void calculateTotalFileSize() {
			uint fileSize = 0;
			for(int i=0; i<this.fileList.Count; i++) {
				String s = (string)this.fileList.GetByIndex(i);
				fileSize+=(uint) int.Parse(s);
			}
			this.Text = Global.Text_CoOLFileTreeView+" - "
				+LormeVik.Library.Common.byteFormat(fileSize);
						
		}

		private String getLocalFile(String folder, String name) {
			// Only the file-name part of the name is kept, so the result stays inside the given
			// folder; for example, "..\\a.txt" becomes "a.txt". Names that are empty or made only
			// of dots and spaces return null.
			String file = Path.GetFileName(name);
			if(file==null || file.Trim().Trim('.').Length<1) {
				return null;
			}
			return folder+"\\"+file;
		}

		/// <summary>
		/// Returns the text between the last "(" and the final character when the "(" is not at
		/// index 0. For example, "Ann (123)" gives "123", while "123" or "(x)" comes back whole.
		/// </summary>
		private String getMobileNo(String str) {
			int index1 = str.LastIndexOf("(");
			if(index1>0) {
				String str1 = str.Substring(index1+1);
				return str1.Substring(0, str1.Length-1);
			}else {
				return str;
			}
		}
		
		
		
		
		protected override void WndProc(ref Message m)
		{
			try {
				switch(m.Msg) {
					// The process exits at once when Windows asks whether the session may end.
					case 0x0011:  //WM_QUERYENDSESSION
						System.Environment.Exit(0);
						break;
				}
			} catch (Exception e) {
				if(Global.Debug > 0) {
					MessageBox.Show("WndProc: "+e.ToString());
				}
			} finally {
				base.WndProc(ref m);
			}
		}
	}
}
