/*
 * Shows the contact list as a two-level tree of groups and their members, inside a custom control
 * that also holds skin images, its own scroll bar, two context menus and a hidden media player for
 * alert sounds. Member nodes carry only a display name. The parallel mobileNo grid maps each
 * [group index, member index] position to that member's unique ID, so every method that adds,
 * moves or clears nodes must keep the grid in step. Status changes arrive through setStyle, which
 * restyles the node, may start a blinking thread and pushes the new state into global caches and
 * the address book. Menu and drag handlers take the selected node, look up its ID in mobileNo and
 * its AddrBookData record, then open dialogs, send protocol messages or save the address book.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Resources;

using LormeVik.Library.MenuImage;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;
using LormeVik.AddressBook.Dialog;
using LormeVik.IM;
using LormeVik.Dialogs;
using LormeVik.Dialogs.RenameGroupName;
using LormeVik.DIYDialog;
using LormeVik.UsersForm.TreeViewWP;
using LormeVik.ImageViewer;
using LormeVik.UsersForm.TreeView.ScrollBar;
using AxWMPLib;

namespace LormeVik.UsersForm.TreeView
{
	/// <summary>
	/// Summary description for Tree.
	/// </summary>
	public class Tree : System.Windows.Forms.Control
	{

		/// <summary>
		/// Tree-view message and flag values from the Win32 common-controls API. Message codes are
		/// offsets from TV_FIRST; for example TVM_SETITEM is 0x1100 + 13 = 0x110D.
		/// </summary>
		public const uint TV_FIRST = 0x1100;
		public const uint TVSIL_NORMAL = 0;
		public const uint TVSIL_STATE = 2;
		public const uint TVM_SETIMAGELIST = (TV_FIRST + 9);
		public const uint TVM_GETNEXTITEM = (TV_FIRST + 10);
		public const uint TVIF_HANDLE = 0x0010;
		public const uint TVIF_STATE = 0x0008;
		public const uint TVIS_STATEIMAGEMASK = 0xF000;
		public const uint TVM_SETITEM = (TV_FIRST + 13);
		public const uint TVGN_ROOT = 0x0;
		/// <summary>
		/// Sequential layout with automatic charset, field for field in the order of the native
		/// TVITEM structure, so an instance can be passed by reference to the tree-view window
		/// through SendMessage.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct TVITEM {
			public uint mask;
			public System.IntPtr hItem;
			public uint state;
			public uint stateMask;
			public System.IntPtr pszText;
			public int cchTextMax;
			public int iImage;
			public int iSelectedImage;
			public int cChildren;
			public System.IntPtr lParam;
		}

		/// <summary>
		/// Two SendMessage overloads: one takes plain uint parameters, the other passes a TVITEM by
		/// reference so the native control can read or fill it.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern uint SendMessage(IntPtr hWnd, UInt32 Msg, uint wParam, uint lParam);
		[DllImport( "User32", CharSet = CharSet.Auto )]
		public static extern IntPtr SendMessage( IntPtr hWnd, uint msg, uint wParam, ref TVITEM lParam );

		/// <summary>
		/// The visible tree. Root nodes are groups and their children are members; no deeper levels
		/// are created by this class.
		/// </summary>
		public TreeViewWithPaint treeView1;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Unique IDs indexed as [group node index, member node index]. Node indexes shift when
		/// nodes are removed or moved, so code that changes nodes must shift or rewrite these cells
		/// as well, or IDs end up attached to the wrong names.
		/// </summary>
		public string[,] mobileNo;

		public System.Windows.Forms.ImageList imageList1;
		public Color defaultColor = Global.Color_IM_Logoff;
		public Color onlineColor = Global.Color_IM_Login;
		public Color nonMember = Global.Color_IM_nonMember;
		/// <summary>
		/// Nodes whose blinking thread is running. It is synchronized because worker threads add
		/// and remove entries while setStyle checks it from the caller's thread.
		/// </summary>
		private ArrayList currentBlinking = ArrayList.Synchronized(new ArrayList());
		private TreeNode blinkingNode = null;
		/// <summary>
		/// Status and group pictures, loaded into imageList1 in the same order, so a node's
		/// ImageIndex also indexes this array. The resource names give the meaning: 0 closed group,
		/// 1 open group, 2 non-member, 3 offline, 4 online, 5 away, 6 busy, 8 meeting, 9 meal, and
		/// 7, 11 and 12 show the offline picture.
		/// </summary>
		public Image[] imageIcon = new Image[13];
		public Image[] imageCollapse = new System.Drawing.Image[3];
		/// <summary>
		/// Normal, hover and pressed pictures of the menu button; the Picture_box_expand mouse
		/// handlers switch between them.
		/// </summary>
		public Image[] imageExpand = new System.Drawing.Image[3];
		public Image[] imageGroup = new System.Drawing.Image[3];
		public Image[] imageSingle = new System.Drawing.Image[3];

		private TreeNode RootNode = new TreeNode();
		private System.Drawing.Image im_top;
		private System.Drawing.Image im_left;		
		private System.Drawing.Image im_bottom;

		private System.Windows.Forms.PictureBox Picture_box_im_top;
		private System.Windows.Forms.PictureBox Picture_box_im_left;		
		private System.Windows.Forms.PictureBox Picture_box_im_bottom;
		
		public System.Windows.Forms.PictureBox Picture_box_expand;

		// for copy and move
		private TreeNode OldNode = null;
		/// <summary>
		/// Member node where an internal drag began; DragDrop reads it to tell a move from a file
		/// drop.
		/// </summary>
		private TreeNode StartNode = null;

		/// <summary>
		/// True while every group is expanded. It decides whether MenuExpand collapses or expands
		/// and which label it shows.
		/// </summary>
		public bool isExpandedAll = false;
		/// <summary>
		/// Comma-separated plain names of the expanded groups, as written to the settings by
		/// updateINI.
		/// </summary>
		public string ExpandedGroup = "";
		private DragDropEffects CurrentEffect = DragDropEffects.Move;

		// to avoid recursive calling event
		private TreeNode leaf = null;
		private ContextMenu mainMenu;
		private System.Windows.Forms.MenuItem MenuExpand;
		private System.Windows.Forms.MenuItem MenuGroup;
		private System.Windows.Forms.MenuItem MenuCoOLFileTreeView;
		private System.Windows.Forms.MenuItem MenuState;
		private System.Windows.Forms.MenuItem MenuView;
		private System.Windows.Forms.MenuItem MenuViewByGroup;
		private System.Windows.Forms.MenuItem MenuViewByOnline;
		private System.Windows.Forms.MenuItem MenuNewFriend;
		private System.Windows.Forms.MenuItem MenuStateNormal;
		private System.Windows.Forms.MenuItem MenuStateHide;
		private System.Windows.Forms.MenuItem MenuStateAway;
		private System.Windows.Forms.MenuItem MenuStateBusy;
		private System.Windows.Forms.MenuItem MenuStateMeeting;
		private System.Windows.Forms.MenuItem MenuStateMeal;
		private System.Windows.Forms.MenuItem MenuHome;
		private System.Windows.Forms.ImageList menuIcons;
		private MenuImage menuImages;
		private ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem MenuSendMesg;
		private System.Windows.Forms.MenuItem MenuSendSMS;
		private System.Windows.Forms.MenuItem MenuSendMMS;
		private System.Windows.Forms.MenuItem MenuSendFile;
		private System.Windows.Forms.MenuItem MenuCoOLHDD;
		private System.Windows.Forms.MenuItem MenuCoOLPad;
		private System.Windows.Forms.MenuItem MenuMore;
		private System.Windows.Forms.MenuItem MenuMoveToGroup;
		private System.Windows.Forms.MenuItem MenuProfile;
		private System.Windows.Forms.MenuItem MenuEdit;
		private System.Windows.Forms.MenuItem MenuEditGroup;
		private System.Windows.Forms.MenuItem MenuInvite;
		private System.Windows.Forms.MenuItem MenuBlock;
		private System.Windows.Forms.MenuItem MenuDelete;
		private System.Windows.Forms.MenuItem MenuDeleteGroup;
		private System.Windows.Forms.MenuItem MenuHistory;
		private System.Windows.Forms.MenuItem MenuImageViewer;
		private System.Windows.Forms.MenuItem MenuCapture;
		public AddrBookDataManager objDataManager;
		private AxWMPLib.AxWindowsMediaPlayer awmp;
		/// <summary>
		/// Pool of "move to group" menu items. It grows on demand and is reused, so each item keeps
		/// the one Click handler it was given.
		/// </summary>
		private ArrayList MenuGroups = new ArrayList();
		public ArrayList groupList = new ArrayList();
		/// <summary>
		/// When true, addGroup and addMember reuse an existing group node with matching text
		/// instead of appending a duplicate root.
		/// </summary>
		public bool replaceMode = true;
		/// <summary>
		/// 1 shows contacts by group, 2 rebuilds the tree into online, offline and non-member
		/// groups; persisted under IM/viewMode.
		/// </summary>
		public int viewMode = 1;
		/// <summary>
		/// Scroll value handled last; scrolling skips its middle case when the value has not
		/// changed.
		/// </summary>
		private int OldValue = -1;

		#region move-copy function members
		/// <summary>
		/// Expands the first root whose text equals name either with or without its " (online /
		/// total)" suffix; later matches are ignored.
		/// </summary>
		public void ExpandNode(String name)
		{
			try
			{
				foreach (TreeNode n in treeView1.Nodes)
				{
					if(n.Text == name || Tree.getGroupName(n.Text) == name)
					{
						n.Expand();
						break;
					}
				}
			} 
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					System.Windows.Forms.MessageBox.Show("ExpandNode: " + ex);
			}
		}
		public LormeVik.UsersForm.TreeView.ScrollBar.IMScrollBar imScrollBar1;
		private System.Windows.Forms.OpenFileDialog objOpenFileDialog;
		/// <summary>
		/// Walks NewValue steps along the visible rows starting at the first group, so NewValue 3
		/// returns the fourth visible row. Running past the end yields null, and with no groups at
		/// all the Nodes[0] access throws and the catch also yields null.
		/// </summary>
		private TreeNode getVisibleNode(int NewValue)
		{
			TreeNode LookUpNode = null;
			try 
			{	
				LookUpNode = treeView1.Nodes[0];
				for(int i=0; LookUpNode != null && i<NewValue; i++)
				{
					LookUpNode = LookUpNode.NextVisibleNode;
					if(LookUpNode == null)
						break;
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					System.Windows.Forms.MessageBox.Show("getVisibleNode: " + ex);
			}
			return LookUpNode;
		}
		/// <summary>
		/// Maps a value of the custom scroll bar to tree scrolling by making one chosen row
		/// visible, since the tree's own scroll bar is not the one the user moves.
		/// </summary>
		public void scrolling(int NewValue)
		{
			try
			{	
				// At the bottom end the last row is made visible: the last member of the final
				// group when that group is expanded and has members, otherwise the group itself.
				if(NewValue == imScrollBar1.Maximum)
				{
					int nIndex = treeView1.Nodes.Count -1;
					if(treeView1.Nodes[nIndex].IsExpanded)
					{
						if(treeView1.Nodes[nIndex].LastNode != null)
							treeView1.Nodes[nIndex].LastNode.EnsureVisible();
						else
							treeView1.Nodes[nIndex].EnsureVisible();
					}
					else
						treeView1.Nodes[nIndex].EnsureVisible();
				}
				else if(NewValue == imScrollBar1.Minimum)
				{
					treeView1.Nodes[0].EnsureVisible();
				}
				else 
				{
					// Middle values are only acted on when they differ from the last one handled.
					if(OldValue != NewValue)
					{
						TreeNode visibleNode = getVisibleNode(NewValue);
						// A row at this offset that is off screen is simply brought into view.
						if(visibleNode != null && visibleNode.IsVisible == false)
							visibleNode.EnsureVisible();
						else
						{
							// The row is already on screen, so walk forward through up to
							// VisibleCount + 1 following rows and bring the first off-screen one
							// into view, which scrolls down by that row. With NewValue 5 and 10
							// visible rows, rows 6 to 16 are checked.
							for(int i=NewValue; visibleNode != null && i<=NewValue + treeView1.VisibleCount; i++)
							{
								visibleNode = visibleNode.NextVisibleNode;
								if(visibleNode == null)
									break;
								if(visibleNode.IsVisible == false)
								{
									visibleNode.EnsureVisible();
									break;
								}
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					System.Windows.Forms.MessageBox.Show("scrolling: " + ex);
			}
			finally
			{
				// Recorded in finally, so even a value whose handling threw is not processed
				// again.
				OldValue = NewValue;
			}
		}

		#region refresh groups
		/// <summary>
		/// Rebuilds the "move to group" submenu and rewrites every group's label with its member
		/// counts. A member counts as online when its ImageIndex is above 3 and not 7.
		/// </summary>
		public void refreshGroupList()
		{
			try
			{
				this.SuspendLayout();

				int j = 0;
				MenuMoveToGroup.MenuItems.Clear();
				foreach(TreeNode n in treeView1.Nodes)
				{
					int nodeCount = 0;
					foreach(TreeNode n1 in n.Nodes)
					{
						if(n1.ImageIndex > 3 && n1.ImageIndex!= 7)
							nodeCount++;
					}
					// Create a pooled item only when this position has none yet; existing items
					// get their text replaced.
					if(MenuGroups.Count <= j)
					{
						MenuItem m = new MenuItem();
						m.Click += new EventHandler(MenuGroups_Click);
						MenuGroups.Add(m);
					}
					MenuItem mi = (MenuItem)MenuGroups[j];
					mi.Text = getGroupName(n.Text);
					MenuMoveToGroup.MenuItems.Add(mi);
					j++;
					// The label is built from the stripped name, so repeated calls replace the
					// suffix instead of stacking it: "Work (1 / 3)" with two members now online
					// becomes "Work (2 / 3)".
					n.Text = getGroupName(n.Text) + " (" + nodeCount + " / " + n.Nodes.Count + ")";
				}
				// In by-online view the whole tree is rebuilt by MenuViewByOnline_Click; otherwise
				// only the by-group check mark is set.
				if(viewMode == 2)
					MenuViewByOnline_Click(null, null);
				else
					MenuViewByGroup.Checked = true;

				this.ResumeLayout();
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					System.Windows.Forms.MessageBox.Show("refreshGroupList: " + ex);
			}
		}

		/// <summary>
		/// Fills groupList with the distinct group names of all address-book records, sorted. It
		/// stays empty when the address-book list is null.
		/// </summary>
		public void getAddressBookGroupList()
		{
			try
			{
				IList x = new ArrayList();
				groupList.Clear();

				if(LormeVik.AddressBook.AddrBookGlobal.addrBookDataList != null)
					x = LormeVik.AddressBook.AddrBookGlobal.addrBookDataList.GetValueList();
				foreach(AddrBookData d in x)
				{
					if(!groupList.Contains(d.Group))
						groupList.Add(d.Group);
				}				
				groupList.Sort();
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					System.Windows.Forms.MessageBox.Show("getAddressBookGroupList: " + ex);
			}
		}
		#endregion


		/// <summary>
		/// In replace mode a root whose FullPath equals group (for a root, its whole text including
		/// any count suffix) makes the method return before adding or refreshing the scroll bar.
		/// </summary>
		public void addGroup(string group)
		{
			if(replaceMode)
			{
				TreeNodeCollection root = treeView1.Nodes;
				foreach(TreeNode n in root)
				{
					if(n.FullPath == group)
						return;
				}
			}
			treeView1.Nodes.Add(new TreeNode(group));
			refreshIMScrollBar();
		}
		/// <summary>
		/// Empties the tree and blanks every mobileNo cell; the grid keeps its dimensions.
		/// </summary>
		public void destory()
		{
			// to remove all users in same house.
			treeView1.Nodes.Clear();
			for(int i=0 ; i<mobileNo.GetLength(0) ; i++)
					for(int j=0; j<mobileNo.GetLength(1) ; j++)
						mobileNo[i,j] = "";
			treeView1.Refresh();
		}
		public void minimize()
		{
			treeView1.CheckBoxes = false;
			treeView1.CollapseAll();
		}
		/// <summary>
		/// Sizes the scroll range to the rows that do not fit. Each group is one row and an
		/// expanded group adds all its members. With 3 groups, one of them expanded with 10
		/// members, and 8 visible rows: 13 - 8 gives Maximum 5.
		/// </summary>
		public void refreshIMScrollBar()
		{			
			try
			{
				int count = 0;
				for(int i=0;i<treeView1.Nodes.Count;i++)
				{
					count ++;
					if(treeView1.Nodes[i].IsExpanded)
						count += treeView1.Nodes[i].GetNodeCount(true);
				}
				// When everything fits, Maximum becomes 0, so Minimum and Maximum coincide and
				// scrolling only ever hits the top case.
				int mSize = count - treeView1.VisibleCount;
				if(mSize > 0)
				{
					imScrollBar1.Maximum = mSize;
				}
				else
				{
					imScrollBar1.Maximum = 0;
				}
				imScrollBar1.Minimum = 0;
				imScrollBar1.SmallChange = 1;
				imScrollBar1.LargeChange = 1;
			}
			catch (Exception ex)
			{
				if(Global.Debug > 0) 
					System.Windows.Forms.MessageBox.Show("refreshIMScrollBar: " + ex);
			}
		}

		/// <summary>
		/// Forwards the wheel to the custom scroll bar so that wheel scrolling goes through the
		/// same path as dragging the bar.
		/// </summary>
		private void treeView1_MouseWheel(object sender, MouseEventArgs e)
		{
			imScrollBar1.mouseWheel(e);
		}

		/// <summary>
		/// Matches on the exact node text, so a group label that carries a count suffix only
		/// matches when group includes it too.
		/// </summary>
		public void removeGroup(string group)
		{
			//remove all items in a group
			// press Remove button
			TreeNodeCollection root = treeView1.Nodes;
			foreach(TreeNode n in root)
			{
				if(n.Text == group)
				{
					try
					{
						n.Remove();
					}
					catch(Exception e)
					{
						MessageBox.Show(e.ToString());
					}
				}
			}
		}
		/// <summary>
		/// Cuts the text at the last " (" when that occurs after the first character: "Friends (2 /
		/// 5)" gives "Friends". Text without it, or with it at position 0, is returned unchanged.
		/// </summary>
		public static string getGroupName(string g)
		{
			int x = g.LastIndexOf(" (");
			if(x > 0 )
				return g.Substring(0,x);
			return g;
		}
		/// <summary>
		/// Moves member from into the group of to (to itself when it is a group, else its parent),
		/// keeps mobileNo aligned with the new node positions and then records the new group in the
		/// address book.
		/// </summary>
		public void moveNode(TreeNode from, TreeNode to)
		{
			try
			{
				TreeNode toNode = to;
				if(to.Parent != null)
					toNode = to.Parent;
			
				// Dropping into the member's own group does nothing, and a group node cannot be
				// moved.
				if(from.Parent == toNode) 
					return; 
				if(from.Parent == null)
					return;

				// The ID goes to the slot at the target's current member count, which is the index
				// Nodes.Add gives the node below. Moving [0,1] into group 2 with three members
				// writes [2,3]. A grid without that column throws into the outer catch before any
				// node is moved.
				mobileNo[toNode.Index, toNode.Nodes.Count] = mobileNo[from.Parent.Index, from.Index];
				string tp = mobileNo[toNode.Index, toNode.Nodes.Count];
				// Close the gap in the source row by shifting later IDs one column left. This has
				// to happen before from.Remove(), while from.Parent and from.Index still describe
				// the old position; after removal Parent is null.
				for(int i=from.Index; i<(mobileNo.GetLength(1)-1); i++)
				{
					mobileNo[from.Parent.Index, i] = mobileNo[from.Parent.Index, i+1] ;
				}
				from.Remove();
				toNode.Nodes.Add(from);

				try
				{
						// Persist the move: reload the address book, then pass the moved ID and
						// the target's plain group name to EditForm.MoveGroup. A failure here is
						// reported separately and leaves the tree already changed.
						objDataManager.loadAddressBookFile();

						EditForm f = new EditForm(objDataManager, tp, groupList);
						f.MoveGroup(tp , getGroupName(toNode.Text));
				}
				catch(Exception ex)
				{
					MessageBox.Show("moveNode2 : " + ex);
				}

			}
			catch(Exception ex)
			{
				MessageBox.Show("moveNode1 : " + ex);
			}
		}
		/// <summary>
		/// MenuGroup_Click
		/// this function is for move a selected member to other group calls by MenuGroups_Click
		/// </summary>
		private void MenuGroups_Click(object sender, EventArgs e)
		{
			try
			{
				TreeNode n = treeView1.SelectedNode;
				if(n.Parent == null)
					return;
				MenuItem m1 = (MenuItem) sender;
				string textName = getGroupName(n.Parent.Text);
				// Choosing the member's current group is ignored; otherwise the first root whose
				// plain name equals the item text becomes the target.
				if(textName ==  m1.Text)
					return;
				foreach(TreeNode n2 in treeView1.Nodes)
				{
					string x = getGroupName(n2.Text);
					if(x == m1.Text)
					{
						moveNode(n, n2);
						break;
					}
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuGroups_Click: " + ex);
			}
		}

		/// <summary>
		/// Returns 1 both after adding and when any argument is empty (in which case nothing is
		/// added), and 0 only when an exception is caught. A new member starts with offline image 3
		/// and the default colour; callers apply the real status afterwards with setStyle.
		/// </summary>
		public int addMember(string group, string member, string uniqueID)
		{
			try
			{
				if(group.Length < 1 || member.Length < 1 || uniqueID.Length < 1)
					return 1;

				TreeNode t = new TreeNode(member);
				t.ForeColor = this.defaultColor;
				t.ImageIndex = 3;
				t.SelectedImageIndex = 3;
				TreeNode t2 = new TreeNode(uniqueID);
				t2.ForeColor = this.defaultColor;
				TreeNode[] nodes = {t};
				TreeNode[] tr = { new TreeNode(group, nodes) };
				int countRoot = 0;
					
				int index=0;
				bool boolFound = false;
				if(replaceMode)
				{
					TreeNodeCollection root = treeView1.Nodes;
					foreach(TreeNode n in root)
					{
						// Exact text comparison, so once refreshGroupList has suffixed a group, a
						// plain name no longer matches and a second group with that name is
						// appended.
						if(n.Text == group)
						{
							index = n.Nodes.Count;
							n.Nodes.Add(t);
							boolFound = true;
							break;
						}
						countRoot++;
					}
				}
				if(!boolFound)
				{
					countRoot = treeView1.Nodes.Count;
					treeView1.Nodes.AddRange(tr);
				}
				// In replace mode countRoot is the matching group's index, and index is the new
				// member's position in it. Otherwise countRoot is the old root count, which is the
				// index the appended group receives, and index 0 is its only member.
				mobileNo[countRoot, index] = uniqueID;
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("addMember: " + ex);
				return 0;
			}

            return 1;
		}

		/// <summary>
		/// Writes the node's path and then those of all its descendants, depth first, to the
		/// console.
		/// </summary>
		private void PrintRecursive(TreeNode treeNode) 
		{
			System.Console.WriteLine(treeNode.FullPath);
			foreach (TreeNode tn in treeNode.Nodes) {
				PrintRecursive(tn);
			}
		}
		/// <summary>
		/// Finds the visible node under a point given in screen coordinates, as drag events supply.
		/// y is first reduced by the top image height because treeView1 sits that far below this
		/// control's top; each visible row's bounds are then tested in order, and null means no row
		/// is hit.
		/// </summary>
		protected TreeNode FindTreeNode(int x, int y )
		{
			TreeNode lookUp = treeView1.Nodes[0];
			y = y - im_top.Size.Height;
			Point p = new Point(x,y);
			p = this.PointToClient(p);
			while(lookUp != null)
			{
				if(lookUp.Bounds.Contains(p))
					return lookUp;
				lookUp = lookUp.NextVisibleNode;
			}
			return null;
		}
		/// <summary>
		/// Debug dump: every node path, then every mobileNo cell as "x,y: value", to the console.
		/// </summary>
		public void show()
		{
			TreeNodeCollection root = treeView1.Nodes;
			foreach(TreeNode n1 in root)
			{
				PrintRecursive(n1);
			} 
			for( int x = 0 ; x < mobileNo.GetLength(0) ; x ++)
			{
				for(int y = 0 ; y < mobileNo.GetLength(1) ; y ++)
				{
					System.Console.WriteLine(x + "," + y + ": " + mobileNo[x,y]);
				}
			}
		}

		/// <summary>
		/// Mode 1 plays the instant-message sound from the skin folder; any other mode plays the
		/// SMS sound.
		/// </summary>
		public void playAlert(int mode)
		{
			try
			{
				if(mode == 1)
					awmp.URL = System.Windows.Forms.Application.StartupPath + @"\skin\im.mp3";
				else
					awmp.URL = System.Windows.Forms.Application.StartupPath + @"\skin\sms.mp3";
				awmp.Ctlcontrols.play();
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					System.Windows.Forms.MessageBox.Show("playAlert: " + ex);
			}
		}

		#region blinkingBlink
		/// <summary>
		/// Runs on its own thread with the node as argument. The colour changes are marshalled to
		/// treeView1's thread through onOwnThread, while the sleeps block only this worker.
		/// </summary>
		public void blinking(object node)
		{
			TreeNode n = (TreeNode) node;
			currentBlinking.Add(n);
			// Four cycles of 500 ms white and 1000 ms login colour: 6 seconds in all, which is the
			// wait setStyle uses.
			for(int i=0;i<4;i++)
			{
				LormeVik.Library.Common.onOwnThread(treeView1, delegate { n.ForeColor = Color.White; }, false);
				System.Threading.Thread.Sleep(500);
				LormeVik.Library.Common.onOwnThread(treeView1, delegate { n.ForeColor = Global.Color_IM_Login; }, false);
				System.Threading.Thread.Sleep(1000);
			}
			currentBlinking.Remove(n);
		}
		/// <summary>
		/// Applies a status to the member with ID uid: colour and image on the node, optional
		/// blinking, global status caches, open chat and pad windows, and the address-book record.
		/// </summary>
		public void setStyle(string uid, Color c, int imageIndex, bool blinkMode)
		{
			try
			{
				bool boolFoundIt = false;
				int i=0,j=0;
				// Row-by-row search of the whole grid; the first cell equal to uid wins, and i and
				// j are then its group and member index. An absent uid leaves the tree and all
				// caches untouched.
				for(i=0 ; i<mobileNo.GetLength(0) ; i ++)
				{
					for(j=0 ; j<mobileNo.GetLength(1) ; j ++)
					{
						if(mobileNo[i,j] == uid)
						{
							boolFoundIt = true;
							break;
						}
					} 
					if(boolFoundIt) 
						break;
				}
				if(boolFoundIt)
				{
					TreeNode n = treeView1.Nodes[i].Nodes[j];
					n.ForeColor = c;
					n.ImageIndex = imageIndex;
					n.SelectedImageIndex = n.ImageIndex;
					// Image 4 is the online picture. The blink thread is only started when
					// blinkMode is set.
					if(imageIndex == 4)
					{
						System.Threading.Thread thread1 = new 
							System.Threading.Thread(new System.Threading.ParameterizedThreadStart(blinking));
						thread1.Name = "BlinkingThread";
						// The thread is handed the node at Start, so a later call that sets
						// blinkingNode again does not change the node it blinks. It is created and
						// named even when blinkMode is false.
						this.blinkingNode = treeView1.Nodes[i].Nodes[j];
						if(blinkMode) thread1.Start(this.blinkingNode);
					}
					else if(imageIndex == 3 || imageIndex == 7|| imageIndex == 12)
					{
						// Images 3, 7 and 12 show the offline picture. If a blink of this node is
						// still running, the calling thread waits the full 6000 ms of one run and
						// then reapplies colour and image so that they end up on top of what the
						// blink last wrote.
						treeView1.Refresh();
						if(blinkMode)
						{
							if(currentBlinking.Contains(treeView1.Nodes[i].Nodes[j]))
							{
								System.Threading.Thread.Sleep(6000);
							}
						}
						n.ForeColor = c;
						n.ImageIndex = imageIndex;
						n.SelectedImageIndex = n.ImageIndex;
					}

					// Both global caches are keyed by uid and overwritten on each change.
					// imageIndex must lie in 0 to 12, or the imageIcon lookup throws and all later
					// steps are skipped.
					if(Global.friendImageIndex.Contains(uid))
						Global.friendImageIndex[uid] = imageIndex;
					else
						Global.friendImageIndex.Add(uid, imageIndex);
					if(Global.friendImageIcon.Contains(uid))
						Global.friendImageIcon[uid] = imageIcon[imageIndex];
					else
						Global.friendImageIcon.Add(uid, imageIcon[imageIndex]);
					// Each consumer is notified only if it exists.
					if(Global.imAdmin != null)
						Global.imAdmin.changeStatus(uid, imageIndex, imageIcon[imageIndex]);
					if(Global.coOLPadManager != null)
						Global.coOLPadManager.changeStatus(uid, imageIcon[imageIndex]);

					// Last step: the address-book record stores the index as its online status.
					AddrBookData d = (AddrBookData) LormeVik.AddressBook.AddrBookGlobal.addrBookDataList[uid];
					d.intOnlineStatus = imageIndex;
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					System.Windows.Forms.MessageBox.Show("setStyle: " + ex);
			}
		}
		#endregion


		/// <summary>
		/// Matches members by FullPath, group text plus the tree's path separator (backslash by
		/// default) plus member text, so group must include any count suffix. Each group is
		/// scanned, and the first match within a group is restyled.
		/// </summary>
		public void setStyle(string group, string member, Color c, int imageIndex)
		{
			try
			{
				string s = group + "\\" + member;
				TreeNodeCollection root = treeView1.Nodes;
				foreach(TreeNode tmp in root)
				{
					TreeNodeCollection children = tmp.Nodes;
					foreach(TreeNode n in children)
					{
						if(n.FullPath == s)
						{
							n.ForeColor = c;
							n.ImageIndex = imageIndex;
							n.SelectedImageIndex = n.ImageIndex;

							string uID = mobileNo[n.Parent.Index, n.Index];
							AddrBookData d = (AddrBookData) LormeVik.AddressBook.AddrBookGlobal.addrBookDataList[uID];
							d.intOnlineStatus = imageIndex;
							break;
						}
					}
				}
			} // try
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					System.Windows.Forms.MessageBox.Show("setStyle2: " + ex);
			}
		}
		/// <summary>
		/// Collects the plain names of expanded groups and stores them under IM through
		/// Global.writeLastSelectedGroup. MenuGroup_Click reads the list back to restore expansion.
		/// </summary>
		public void updateINI()
		{
			try
			{
				ExpandedGroup = "";
				TreeNodeCollection root = treeView1.Nodes;
				foreach(TreeNode n in root)
				{	
					if(n.IsExpanded)
						ExpandedGroup += getGroupName(n.Text) + ",";
				}
				// Drops the trailing comma: "Work,Family," becomes "Work,Family"; with nothing
				// expanded the empty string is stored.
				if(ExpandedGroup.Length > 0 )
					ExpandedGroup = ExpandedGroup.Substring(0, ExpandedGroup.Length-1);
				Global.writeLastSelectedGroup("IM", ExpandedGroup);
			}
			catch(Exception ex)
			{
				MessageBox.Show("updateINI: " + ex);
			}
		}
		private int expandedGroupCount()
		{
			int returnInt = 0;
			try
			{
				TreeNodeCollection root = treeView1.Nodes;
				foreach(TreeNode n in root)
				{	
					if(n.IsExpanded)
						returnInt ++;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show("expandedGroupCount: " + ex); 
			}
			return returnInt;
		}

		/// <summary>
		/// Every checked member in every group adds a comma and its ID, so the result is empty or
		/// starts with a comma, such as ",u2,u5". Callers prepend one ID or drop the first
		/// character.
		/// </summary>
		public string allSelectedMembers(int excludeG, int excludeM)
		{
			string returnString = "" ;
			try
			{
				TreeNodeCollection root = treeView1.Nodes;
				foreach(TreeNode n in root)
				{	
					TreeNodeCollection root2 = n.Nodes;
					foreach(TreeNode g in root2)
					{
						if(g.Checked)
						{
							int p1 = n.Index;
							int p2 = g.Index;
							// Only the single cell (excludeG, excludeM) is skipped, so passing -1
							// as excludeM excludes nothing.
							if(p1 != excludeG || p2 != excludeM)
								returnString += "," + mobileNo[p1, p2];
						}
					}
				}
			} // try
			catch(Exception ex)
			{
				MessageBox.Show("allSelectedMembers: " + ex); 
			}
			return returnString;
		}
		#endregion


		#region events

		#region Dispose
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
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Builds skin and child controls. The top, left and bottom images frame treeView1, placed
		/// at (left image width, top image height). The custom scroll bar covers the tree's
		/// right-most 16 pixels. Both context menus are filled, and imageList1 is loaded from
		/// imageIcon in index order so ImageIndex and imageIcon agree. The media player used by
		/// playAlert is added hidden at 1×1. All images come from embedded resources, so a missing
		/// resource makes Image.FromStream throw and construction fail.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Tree));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.mainMenu = new ContextMenu();
			this.contextMenu1 = new ContextMenu();
			this.imScrollBar1 = new LormeVik.UsersForm.TreeView.ScrollBar.IMScrollBar();
			this.treeView1 = new TreeViewWithPaint();
			this.awmp = new AxWMPLib.AxWindowsMediaPlayer();
			this.SuspendLayout();

			im_top = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.im_top.jpg"));
			im_left = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.im_left.jpg"));
			im_bottom = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.im_bottom.jpg"));
			imageExpand[0] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.menuBtn.gif"));
			imageExpand[1] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.menuMouseOverBtn.gif"));
			imageExpand[2] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.menuMouseDownBtn.gif"));

			// 
			// Picture_box_im_top
			// 
			this.Picture_box_im_top = new System.Windows.Forms.PictureBox();
			this.Picture_box_im_top.Location = new System.Drawing.Point(0, 0);
			this.Picture_box_im_top.Size = new System.Drawing.Size(im_top.Width, im_top.Height);
			this.Picture_box_im_top.Name = "Picture_box_im_top";
			this.Picture_box_im_top.Image = im_top;
			this.Picture_box_im_top.TabIndex = 0;
			this.Picture_box_im_top.TabStop = false;
			this.Picture_box_im_top.Visible = true;
			// 
			// Picture_box_im_left
			// 
			this.Picture_box_im_left = new System.Windows.Forms.PictureBox();
			this.Picture_box_im_left.Location = new System.Drawing.Point(0, im_top.Height);
			this.Picture_box_im_left.Size = new System.Drawing.Size(im_left.Width, im_left.Height);
			this.Picture_box_im_left.Name = "Picture_box_im_left";
			this.Picture_box_im_left.Image = im_left;
			this.Picture_box_im_left.TabIndex = 0;
			this.Picture_box_im_left.TabStop = false;
			this.Picture_box_im_left.Visible = true;
			// 
			// Picture_box_im_bottom
			// 
			this.Picture_box_im_bottom = new System.Windows.Forms.PictureBox();
			this.Picture_box_im_bottom.Location = new System.Drawing.Point(0, 411);
			this.Picture_box_im_bottom.Size = new System.Drawing.Size(im_bottom.Width, im_bottom.Height);
			this.Picture_box_im_bottom.Name = "Picture_box_im_bottom";
			this.Picture_box_im_bottom.Image = im_bottom;
			this.Picture_box_im_bottom.TabIndex = 0;
			this.Picture_box_im_bottom.TabStop = false;
			this.Picture_box_im_bottom.Visible = true;
			// 
			// treeView1
			// 
			this.treeView1.AllowDrop = true;
			this.treeView1.BackColor = System.Drawing.Color.White;
			this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.treeView1.CheckBoxes = false;
			this.treeView1.ContextMenu = this.contextMenu1;
			this.treeView1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.treeView1.ForeColor = System.Drawing.Color.Black;
			this.treeView1.ImageList = this.imageList1;
			this.treeView1.Indent = 14;
			this.treeView1.Location = new System.Drawing.Point(im_left.Width, im_top.Height);
			this.treeView1.Name = "treeView1";
			this.treeView1.ShowLines = false;
			this.treeView1.ShowPlusMinus = false;
			this.treeView1.Size = new System.Drawing.Size(Global.Size_TreeViewSize.Width - im_left.Width, 
				Global.Size_TreeViewSize.Height - im_top.Size.Height - 39);
			this.treeView1.TabIndex = 0;
			this.treeView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseDown);
			this.treeView1.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterExpand);
			this.treeView1.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCollapse);
			this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
			this.treeView1.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView1_DragOver);
			this.treeView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView1_DragDrop);
			this.treeView1.Paint += new System.Windows.Forms.PaintEventHandler(this.treeView1_Paint);
			this.treeView1.DoubleClick += new System.EventHandler(this.treeView1_DoubleClick);
			this.treeView1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView1_ItemDrag);
			// 
			// Picture_box_expand
			// 
			this.Picture_box_expand = new System.Windows.Forms.PictureBox();
			this.Picture_box_expand.Location = Global.Location_UsersPanel_Picture_Expand;
			this.Picture_box_expand.Size = new System.Drawing.Size(imageExpand[0].Width, imageExpand[0].Height);
			this.Picture_box_expand.Name = "Picture_box_expand";
			this.Picture_box_expand.Image = imageExpand[0];
			this.Picture_box_expand.BackgroundImage = imageExpand[0];
			this.Picture_box_expand.TabIndex = 1;
			this.Picture_box_expand.TabStop = false;
			this.Picture_box_expand.Visible = true;
			this.Picture_box_expand.ContextMenu = this.mainMenu;
			this.Picture_box_expand.MouseLeave += new System.EventHandler(this.Picture_box_expand_MouseLeave);
			this.Picture_box_expand.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Picture_box_expand_MouseMove);
			this.Picture_box_expand.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Picture_box_expand_MouseDown);
			this.Picture_box_expand.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Picture_box_expand_MouseUp);
			this.Picture_box_expand.BringToFront();
			// 
			// imScrollBar1
			// 
			this.imScrollBar1.LargeChange = 10;
			this.imScrollBar1.Location = new System.Drawing.Point(im_left.Width + this.treeView1.Size.Width - 16, 
				this.treeView1.Location.Y);
			this.imScrollBar1.Maximum = 100;
			this.imScrollBar1.Minimum = 0;
			this.imScrollBar1.Name = "imScrollBar1";
			this.imScrollBar1.Orientation = LormeVik.UsersForm.TreeView.ScrollBar.IMScrollBar.OrientationMode.VERTICAL;
			this.imScrollBar1.Size = new System.Drawing.Size(16, this.treeView1.Size.Height);
			this.imScrollBar1.SmallChange = 1;
			this.imScrollBar1.TabIndex = 3;
			this.imScrollBar1.Value = 0;
			this.imScrollBar1.Visible = true;
			this.imScrollBar1.BringToFront();
			// 
			// contextMenu1
			// 
			this.MenuSendMesg = new System.Windows.Forms.MenuItem();
			this.MenuSendSMS = new System.Windows.Forms.MenuItem();
			this.MenuSendMMS = new System.Windows.Forms.MenuItem();
			this.MenuSendFile = new System.Windows.Forms.MenuItem();
			this.MenuCoOLHDD = new System.Windows.Forms.MenuItem();
			this.MenuCoOLPad = new System.Windows.Forms.MenuItem();
			this.MenuMore = new System.Windows.Forms.MenuItem();
			this.MenuMoveToGroup = new System.Windows.Forms.MenuItem();
			this.MenuProfile = new System.Windows.Forms.MenuItem();
			this.MenuEdit = new System.Windows.Forms.MenuItem();
			this.MenuEditGroup = new System.Windows.Forms.MenuItem();
			this.MenuInvite = new System.Windows.Forms.MenuItem();
			this.MenuBlock = new System.Windows.Forms.MenuItem();
			this.MenuDelete = new System.Windows.Forms.MenuItem();
			this.MenuDeleteGroup = new System.Windows.Forms.MenuItem();
			this.MenuHistory = new System.Windows.Forms.MenuItem();
			this.MenuImageViewer = new System.Windows.Forms.MenuItem();
			this.MenuCapture = new System.Windows.Forms.MenuItem();
			System.Windows.Forms.MenuItem[] contextItems = new System.Windows.Forms.MenuItem[] {
				this.MenuSendMesg,
				this.MenuSendSMS,
				this.MenuSendMMS,
				this.MenuSendFile,
				this.MenuCoOLHDD,
				this.MenuCoOLPad,
				this.MenuEditGroup,
				this.MenuDeleteGroup,
				this.MenuMore};
			System.Windows.Forms.MenuItem[] moreItems = new System.Windows.Forms.MenuItem[] {
				this.MenuImageViewer,
				this.MenuCapture,
				this.MenuProfile,
				this.MenuEdit,
				this.MenuMoveToGroup,
				this.MenuInvite,
				this.MenuBlock,
				this.MenuDelete,
				this.MenuHistory};
			this.MenuMore.MenuItems.AddRange(moreItems);
			this.contextMenu1.MenuItems.AddRange(contextItems);

			this.MenuSendMesg.Enabled = false;
			this.MenuSendMesg.Index = 0;
			this.MenuSendMesg.Text = Global.Text_MenuSendMesg[0];
			this.MenuSendMesg.Click += new System.EventHandler(this.MenuSendMesg_Click);

			this.MenuSendSMS.Index = 1;
			this.MenuSendSMS.Enabled = false;
			this.MenuSendSMS.Text = Global.Text_SMS;
			this.MenuSendSMS.Click += new System.EventHandler(this.MenuSendSMS_Click);

			this.MenuSendMMS.Index = 2;
			this.MenuSendMMS.Enabled = false;
			this.MenuSendMMS.Text = Global.Text_MMS;
			this.MenuSendMMS.Click += new System.EventHandler(this.MenuSendMMS_Click);

			this.MenuSendFile.Index = 3;
			this.MenuSendFile.Enabled = false;
			this.MenuSendFile.Text = Global.Text_MenuSendFile;
			this.MenuSendFile.Click += new System.EventHandler(this.MenuSendFile_Click);

			this.MenuCoOLHDD.Index = 4;
			this.MenuCoOLHDD.Enabled = false;
			this.MenuCoOLHDD.Text = Global.Text_CoOLFileTreeView;
			this.MenuCoOLHDD.Click += new System.EventHandler(this.MenuCoOLHDD_Click);

			this.MenuCoOLPad.Index = 5;
			this.MenuCoOLPad.Enabled = false;
			this.MenuCoOLPad.Text = Global.ToolTips_coolPad;
			this.MenuCoOLPad.Click += new System.EventHandler(this.MenuCoOLPad_Click);

			this.MenuEditGroup.Index = 6;
			this.MenuEditGroup.Enabled = false;
			this.MenuEditGroup.Text = Global.Text_Edit;
			this.MenuEditGroup.Click += new System.EventHandler(this.MenuEdit_Click);

			this.MenuDeleteGroup.Index = 7;
			this.MenuDeleteGroup.Enabled = false;
			this.MenuDeleteGroup.Text = Global.Text_Delete;
			this.MenuDeleteGroup.Click += new System.EventHandler(this.MenuDelete_Click);

			this.MenuMore.Index = 8;
			this.MenuMore.Enabled = true;
			this.MenuMore.Text = Global.Text_More;

			this.MenuImageViewer.Enabled = false;
			this.MenuImageViewer.Text = Global.Text_ImageEditandTransfer;
			this.MenuImageViewer.Click += new System.EventHandler(this.MenuImageViewer_Click);

			this.MenuCapture.Enabled = false;
			this.MenuCapture.Text = Global.Text_CaptureScreen;
			this.MenuCapture.Click += new System.EventHandler(this.MenuCapture_Click);

			this.MenuProfile.Enabled = false;
			this.MenuProfile.Text = Global.Text_ViewProfile;
			this.MenuProfile.Click += new System.EventHandler(this.MenuProfile_Click);

			this.MenuEdit.Enabled = false;
			this.MenuEdit.Text = Global.Text_Edit;
			this.MenuEdit.Click += new System.EventHandler(this.MenuEdit_Click);

			this.MenuMoveToGroup.Enabled = true;
			this.MenuMoveToGroup.Text = Global.Text_MoveToGroup;

			this.MenuInvite.Enabled = false;
			this.MenuInvite.Text = Global.Text_AddToFriend;
			this.MenuInvite.Click += new System.EventHandler(this.MenuInvite_Click);

			this.MenuBlock.Enabled = false;
			this.MenuBlock.Text = Global.Text_AddToBlackList;
			this.MenuBlock.Click += new System.EventHandler(this.MenuBlock_Click);

			this.MenuDelete.Enabled = false;
			this.MenuDelete.Text = Global.Text_Delete;
			this.MenuDelete.Click += new System.EventHandler(this.MenuDelete_Click);

			this.MenuHistory.Enabled = false;
			this.MenuHistory.Text = Global.ToolTips_history;
			this.MenuHistory.Click += new System.EventHandler(this.MenuHistory_Click);
			// 
			// mainMenu
			// 
			this.MenuExpand = new System.Windows.Forms.MenuItem();
			this.MenuGroup = new System.Windows.Forms.MenuItem();
			this.MenuCoOLFileTreeView = new System.Windows.Forms.MenuItem();
			this.MenuView = new System.Windows.Forms.MenuItem();
			this.MenuViewByGroup = new System.Windows.Forms.MenuItem();
			this.MenuViewByOnline = new System.Windows.Forms.MenuItem();
			this.MenuState = new System.Windows.Forms.MenuItem();
			this.MenuNewFriend = new System.Windows.Forms.MenuItem();
			this.MenuHome = new System.Windows.Forms.MenuItem();
			this.MenuStateNormal = new System.Windows.Forms.MenuItem();
			this.MenuStateHide = new System.Windows.Forms.MenuItem();
			this.MenuStateAway = new System.Windows.Forms.MenuItem();
			this.MenuStateBusy = new System.Windows.Forms.MenuItem();
			this.MenuStateMeeting = new System.Windows.Forms.MenuItem();
			this.MenuStateMeal = new System.Windows.Forms.MenuItem();

			this.menuIcons = new System.Windows.Forms.ImageList();
			this.menuIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.menuIcons.ImageSize = new System.Drawing.Size(16, 16);
			for(int i=0; i<Global.mainform.iconArray.Length; i++)
			{
				this.menuIcons.Images.Add(Global.mainform.iconArray[i]);
			}
			this.menuIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.menuImages = new MenuImage();
			this.menuImages.ImageList = this.menuIcons;

			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.MenuNewFriend,
				this.MenuExpand,
				this.MenuGroup,
				this.MenuCoOLFileTreeView,
				this.MenuState,
				this.MenuView,
				this.MenuHome});

			this.MenuNewFriend.Enabled = true;
			this.MenuNewFriend.Text = Global.Text_NewFriend;
			this.MenuNewFriend.Click += new System.EventHandler(this.MenuNewFriend_Click);

			this.MenuExpand.Enabled = true;
			this.MenuExpand.Text = Global.Text_ExpandAll;
			this.MenuExpand.Click += new System.EventHandler(this.MenuExpand_Click);

			this.MenuGroup.Enabled = true;
			this.MenuGroup.Text = Global.Text_Group;
			this.MenuGroup.Click += new System.EventHandler(this.MenuGroup_Click);

			this.MenuCoOLFileTreeView.Enabled = true;
			this.MenuCoOLFileTreeView.Text = Global.Text_CoOLFileTreeView;
			this.MenuCoOLFileTreeView.Click += new System.EventHandler(this.MenuCoOLFileTreeView_Click);

			this.MenuHome.Enabled = true;
			this.MenuHome.Text = Global.ToolTips_homeCoolButton;
			this.MenuHome.Click += new System.EventHandler(this.MenuHome_Click);

			this.MenuState.Enabled = true;
			this.MenuState.Text = Global.Text_State;

			this.MenuView.Enabled = true;
			this.MenuView.Text = Global.Text_View;

			this.MenuStateNormal.Enabled = true;
			this.MenuStateNormal.Text = Global.Text_StateNormal;
			this.MenuStateNormal.Click += new System.EventHandler(this.MenuState_Click);
			this.MenuStateNormal.OwnerDraw = true;
			this.menuImages.SetMenuImage(this.MenuStateNormal, "1");

			this.MenuStateAway.Enabled = true;
			this.MenuStateAway.Text = Global.Text_StateAway;
			this.MenuStateAway.Click += new System.EventHandler(this.MenuState_Click);
			this.MenuStateAway.OwnerDraw = true;
			this.menuImages.SetMenuImage(this.MenuStateAway, "2");

			this.MenuStateBusy.Enabled = true;
			this.MenuStateBusy.Text = Global.Text_StateBusy;
			this.MenuStateBusy.Click += new System.EventHandler(this.MenuState_Click);
			this.MenuStateBusy.OwnerDraw = true;
			this.menuImages.SetMenuImage(this.MenuStateBusy, "3");

			this.MenuStateHide.Enabled = true;
			this.MenuStateHide.Text = Global.Text_StateHide;
			this.MenuStateHide.Click += new System.EventHandler(this.MenuState_Click);
			this.MenuStateHide.OwnerDraw = true;
			this.menuImages.SetMenuImage(this.MenuStateHide, "4");

			this.MenuStateMeeting.Enabled = true;
			this.MenuStateMeeting.Text = Global.Text_StateMeeting;
			this.MenuStateMeeting.Click += new System.EventHandler(this.MenuState_Click);
			this.MenuStateMeeting.OwnerDraw = true;
			this.menuImages.SetMenuImage(this.MenuStateMeeting, "5");

			this.MenuStateMeal.Enabled = true;
			this.MenuStateMeal.Text = Global.Text_StateMeal;
			this.MenuStateMeal.Click += new System.EventHandler(this.MenuState_Click);
			this.MenuStateMeal.OwnerDraw = true;
			this.menuImages.SetMenuImage(this.MenuStateMeal, "6");

			this.MenuState.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.MenuStateNormal,
				this.MenuStateAway,
				this.MenuStateBusy,
				this.MenuStateHide,
				this.MenuStateMeeting,
				this.MenuStateMeal});

			this.MenuViewByGroup.Enabled = true;
			this.MenuViewByGroup.Text = Global.Text_ViewByGroup;
			this.MenuViewByGroup.Click += new System.EventHandler(this.MenuViewByGroup_Click);

			this.MenuViewByOnline.Enabled = true;
			this.MenuViewByOnline.Text = Global.Text_ViewByOnline;
			this.MenuViewByOnline.Click += new System.EventHandler(this.MenuViewByOnline_Click);

			this.MenuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.MenuViewByGroup,
				this.MenuViewByOnline});
			// 
			// imageList1
			// 
			imageIcon[0] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.groupclose.gif"));
			imageIcon[1] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.groupopen.gif"));
			imageIcon[2] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.nonmember.gif"));
			imageIcon[3] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.offline.gif"));
			imageIcon[4] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.online.gif"));
			imageIcon[5] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.away.gif"));
			imageIcon[6] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.busy.gif"));
			imageIcon[7] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.offline.gif"));
			imageIcon[8] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.meeting.gif"));
			imageIcon[9] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.meal.gif"));
			imageIcon[10] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.away.gif"));
			imageIcon[11] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.offline.gif"));
			imageIcon[12] = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM.offline.gif"));
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			for(int i=0; i<imageIcon.GetLength(0); i++)
			{
				this.imageList1.Images.Add(imageIcon[i]);
			}
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;

			this.objDataManager = new AddrBookDataManager();
			// 
			// awmp
			// 
			((System.ComponentModel.ISupportInitialize)(this.awmp)).BeginInit();
			this.awmp.Enabled = true;
			this.awmp.Name = "awmp";
			this.awmp.Location = new System.Drawing.Point(1, 4);
			this.awmp.Visible = false;
			this.awmp.Size = new System.Drawing.Size(1, 1);
			// 
			// Tree
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.awmp);
			this.Controls.Add(this.imScrollBar1);
			this.Controls.Add(this.treeView1);
			this.Controls.Add(this.Picture_box_expand);
			this.Controls.Add(this.Picture_box_im_top);
			this.Controls.Add(this.Picture_box_im_left);
			this.Controls.Add(this.Picture_box_im_bottom);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Text = "CoOL! IM";
			((System.ComponentModel.ISupportInitialize)(this.awmp)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion


		#region TreeView Event
			
		#region Tree
		public Tree()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The grid starts at 1×1, so any write beyond [0,0] in addMember or moveNode throws
			// until a larger array is assigned to this public field.
			mobileNo = new string[1, 1];
			// The scroll bar receives a reference to this control through its form1 field.
			imScrollBar1.form1 = this;
			
			refreshIMScrollBar();
			this.treeView1.MouseWheel += new MouseEventHandler(this.treeView1_MouseWheel);
			// Only the stored value "2" selects the by-online view; any other value keeps 1.
			string x = Global.ini.IniReadValue("IM","viewMode");
			if(x == "2") viewMode = 2;
		}
		#endregion

		#region sendSMS
		/// <summary>
		/// popSMSDialog 
		/// pop out a dialog for user to send messages to offline member.
		/// </summary>
		private void popSMSDialog(TreeNode s, bool inviteMode)
		{
			try
			{
				// The dialog takes its recipient from the global IMSENDER, so it is set before the
				// dialog is built.
				Global.IMSENDER = mobileNo[s.Parent.Index, s.Index];
				// In invite mode the dialog is preloaded with the invite text through Text_Buffer,
				// which is emptied again after the modal dialog closes.
				if(inviteMode)
				{
					Global.Text_Buffer = Global.Text_InviteMesg;
				}
				DIYFormDialog x = new DIYFormDialog(Global.DIYDialogState.DIYSMS);
				x.ShowDialog(this);
				if(inviteMode)
					Global.Text_Buffer = "";
			}// try
			catch (Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("popSMSDialog: " + ex);
			}
		}
		#endregion

		#region CheckGroup and UncheckGroup Function
		/// <summary>
		/// Checks the group when all its members are checked; a group without members counts as
		/// fully checked.
		/// </summary>
		private void checkGroup(TreeNode n)
		{
			try
			{
				foreach(TreeNode o in n.Nodes)
				{
					if (false == o.Checked)
					{
						return;
					}
				}//for

				// Clearing the selection first makes the AfterCheck raised by the next line read a
				// null selected node; it then equals leaf, so the event is ignored and does not
				// spread back to the members.
				treeView1.SelectedNode = null;
				n.Checked = true;
			}// try
			catch (Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("checkGroup: " + ex);
			}
		}
		/// <summary>
		/// Unchecks the group as soon as one member is unchecked, with the selection cleared for
		/// the same reason as in checkGroup.
		/// </summary>
		private void uncheckGroup(TreeNode n)
		{
			try
			{
				foreach(TreeNode o in n.Nodes)
				{
					if (false == o.Checked)
					{
						treeView1.SelectedNode = null;
						n.Checked = false;
						return;
					}
				}
			} // try
			catch (Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("uncheckGroup: " + ex);
			}
		}
		#endregion

		#region popMenu
		/// <summary>
		/// Sets which context-menu items are visible and enabled for the right-clicked node. The
		/// mobileNo parameter hides the field of the same name, so here it is the clicked member's
		/// ID. CanViewOnline is a set of bits: bit 2 enables chat, files, pad and profile, and bit
		/// 4 marks a blacklisted contact.
		/// </summary>
		public void setMenu(bool isGroup, string mobileNo, int CanViewOnline, int imageIndex)
		{
			try
			{
				MenuEditGroup.Visible = true;
				MenuDeleteGroup.Visible = true;
				// Editing and deleting groups is offered only in by-group view, where groups match
				// the address book.
				if(viewMode == 1)
				{
					MenuEditGroup.Enabled = true;
					MenuDeleteGroup.Enabled = true;
				}
				else
				{
					MenuEditGroup.Enabled = false;
					MenuDeleteGroup.Enabled = false;
				}
				
				if(isGroup) // menu -- isGroup
				{
					MenuEdit.Text = Global.Text_Rename;

					MenuBlock.Visible = false;
					MenuInvite.Visible = false;
					MenuProfile.Visible = false;
					MenuSendFile.Visible = false;
					MenuCoOLPad.Visible = false;
					MenuHistory.Visible = false;
					MenuImageViewer.Visible = false;
					MenuCapture.Visible = false;
					MenuCoOLHDD.Visible = false;
					MenuMore.Visible = false;
					// In check-box mode a group can be sent an SMS or MMS that goes to all checked
					// members.
					if(treeView1.CheckBoxes)
					{
						MenuSendSMS.Visible = true;
						MenuSendSMS.Enabled = true;
						MenuSendMMS.Visible = true;
						MenuSendMMS.Enabled = true;
					}
					else
					{
						MenuSendSMS.Visible = false;
						MenuSendMMS.Visible = false;
						MenuSendMesg.Visible = false;
					}
				}
				else	// menu -- not isGroup
				{
					MenuInvite.Text = Global.Text_AddToFriend;
					MenuEdit.Text = Global.Text_Edit;
					MenuEdit.Visible = true;
					MenuDelete.Visible = true;
					MenuBlock.Visible = true;
					MenuSendSMS.Visible = true;
					MenuSendMMS.Visible = true;
					MenuSendMesg.Visible = true;
					MenuProfile.Visible = true;
					MenuSendFile.Visible = true;

					MenuCoOLPad.Visible = true;
					MenuCoOLHDD.Visible = true;
					MenuHistory.Visible = true;
					MenuMore.Visible = true;
					
					MenuEditGroup.Visible = false;
					MenuDeleteGroup.Visible = false;
					MenuImageViewer.Visible = true;
					MenuCapture.Visible = true;

					MenuDelete.Visible = true;
					
					MenuImageViewer.Enabled = true;
					MenuCapture.Enabled = true;
					MenuEdit.Enabled = true;
					MenuDelete.Enabled = true;
					MenuBlock.Enabled = true;
					MenuSendSMS.Enabled = true;
					MenuSendMMS.Enabled = true;
					MenuProfile.Enabled = true;
					MenuSendFile.Enabled = true;

					MenuCoOLPad.Enabled = true;
					MenuCoOLHDD.Enabled = true;
					MenuHistory.Enabled = true;
					
					// Without bit 2 the contact can only be texted or invited.
					if((CanViewOnline & 2) > 0  )
					{
						MenuSendMesg.Enabled = true;
						MenuSendFile.Enabled = true;

						MenuCoOLHDD.Enabled = true;
						MenuCoOLPad.Enabled = true;
						
						MenuProfile.Enabled = true;
						MenuInvite.Visible = false;
					}
					else
					{
						MenuImageViewer.Enabled = false;
						MenuCapture.Enabled = false;
						MenuSendMesg.Enabled = false;
						MenuSendFile.Enabled = false;

						MenuCoOLHDD.Enabled = false;
						MenuCoOLPad.Enabled = false;
						
						MenuProfile.Enabled = false;
						MenuInvite.Enabled = true;
						MenuInvite.Visible = true;
					}

					// Blacklisted contacts and the user's own entry get no Block item; a
					// blacklisted contact is offered Invite again.
					if((CanViewOnline & 4) > 0 || mobileNo == Global.mobileNo)
					{
						MenuBlock.Visible = false;
						if(mobileNo != Global.mobileNo)
						{
							MenuInvite.Enabled = true;
							MenuInvite.Visible = true;
						}
					}
					else
						MenuBlock.Visible = true;

					// For a non-member (image 2), Send Message switches to its non-member text and
					// stays enabled. A blacklisted non-member gets Invite relabelled as releasing
					// from the blacklist; other non-members get no Invite.
					if(imageIndex == 2) // not CoOL member
					{
						MenuSendMesg.Text = Global.Text_MenuSendMesg[2];
						MenuSendMesg.Enabled = true;
						
						if((CanViewOnline & 4) > 0)
						{
							MenuInvite.Text = Global.Text_ReleaseBlackList;
							MenuBlock.Visible = false;
						}
						else
						{
							MenuInvite.Visible = false;
						}
					}
					else if(imageIndex == 3) // off-line member
						MenuSendMesg.Text = Global.Text_MenuSendMesg[1];
					else
						MenuSendMesg.Text = Global.Text_MenuSendMesg[0];
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("setMenu: " + ex);
			}

		}
		#endregion

			#region NodeEvent

			#region treeView1_AfterExpand
			/// <summary>
			/// Shows the open-group picture, marks all expanded once every group is open (which
			/// relabels MenuExpand), saves the expanded list and resizes the scroll range, since
			/// expanding adds rows.
			/// </summary>
			private void treeView1_AfterExpand(object sender, TreeViewEventArgs e)
			{
				try
				{
					e.Node.ImageIndex = 1;
					e.Node.SelectedImageIndex = 1;

					int expandedCount = expandedGroupCount();
					if(expandedCount > 0)
						if(expandedCount >= treeView1.Nodes.Count)
						{
							isExpandedAll = true;
							MenuExpand.Text = Global.Text_CollapseAll;
						}
					updateINI();
					refreshIMScrollBar();
				}
				catch(Exception ex)
				{
					if(Global.Debug > 0) 
						MessageBox.Show("treeView1_AfterExpand: " + ex);
				}
			}
			#endregion
			#region treeView1_AfterCollapse
			/// <summary>
			/// Mirror of AfterExpand: closed picture, and once no group is open the expand-all
			/// state is reset before saving and resizing.
			/// </summary>
			private void treeView1_AfterCollapse(object sender, TreeViewEventArgs e)
			{
				try
				{
					e.Node.ImageIndex = 0;
					e.Node.SelectedImageIndex = 0;
			
					int expandedCount = expandedGroupCount();
					if(expandedCount < 1)
					{
						isExpandedAll = false;
						MenuExpand.Text = Global.Text_ExpandAll;
					}
					updateINI();
					refreshIMScrollBar();
				}
				catch(Exception ex)
				{
					if(Global.Debug > 0) 
						MessageBox.Show("treeView1_AfterCollapse: " + ex);
				}
			}
			#endregion

			#region treeView1_MouseDown
			private void treeView1_MouseDown(object sender, MouseEventArgs mea)
			{
				try
				{
					TreeNode selectedNode = treeView1.GetNodeAt(mea.X, mea.Y);
					if(selectedNode == null) return;
					// The node under the cursor becomes selected before the context menu appears,
					// so the menu handlers act on it.
					treeView1.SelectedNode = selectedNode;

					TreeNode n = treeView1.SelectedNode;

					// popup menu
					if (mea.Button == System.Windows.Forms.MouseButtons.Right)
					{
						// A right-click also ticks the node, which raises AfterCheck.
						n.Checked = true;
						// it's not a group
						if(n.ImageIndex > 1)	
						{
							string mobileNoString = mobileNo[n.Parent.Index, n.Index];
							AddrBookData d = (AddrBookData) LormeVik.AddressBook.AddrBookGlobal.addrBookDataList[mobileNoString];
							// The user's own entry is configured as an online friend (bits 1 and
							// 2, image 4), then chat is disabled and Profile is relabelled as
							// editing one's own profile.
							if(mobileNo[n.Parent.Index,n.Index] == Global.mobileNo)
							{
								this.setMenu(false, mobileNo[n.Parent.Index, n.Index] ,3, 4);
								this.MenuSendMesg.Enabled = false;
								MenuProfile.Text = Global.Text_EditMyProfile;
							}
							else
							{
								this.setMenu(false, mobileNo[n.Parent.Index, n.Index] ,d.CanViewOnline, n.ImageIndex);
								MenuProfile.Text = Global.Text_ViewProfile;
							}
						}
						else
						{
							setMenu(true, n.Text, 0, 0);
						}
					}
				}
				catch(Exception ex)
				{
					if(Global.Debug > 0) 
						MessageBox.Show("treeView1_MouseDown: " + ex);
				}


			}
			#endregion

			#region treeView1_DoubleClick
			/// <summary>
			/// Opens a chat with the double-clicked member, or falls back to the SMS dialog
			/// depending on relationship and status. Group nodes are ignored.
			/// </summary>
			private void treeView1_DoubleClick(object sender, System.EventArgs e)
			{
				TreeNode n = treeView1.SelectedNode;

				try
				{
					if(n.ImageIndex > 1)		// it's not a group
					{
						n.Checked = true;
						string tmpStr = mobileNo[n.Parent.Index, n.Index];
						// In check-box mode all other checked members are appended, so more than
						// one recipient shows up as a comma in the string.
						if(treeView1.CheckBoxes)
								tmpStr += this.allSelectedMembers(n.Parent.Index, n.Index);
						if(tmpStr.IndexOf(",") < 1)
						{

							AddrBookData d = (AddrBookData) LormeVik.AddressBook.AddrBookGlobal.addrBookDataList[tmpStr];
							// With bit 2 clear (not an accepted friend) and not a non-member, the
							// user is told and offered the SMS dialog instead of a chat.
							if((d.CanViewOnline & 2) < 2 && n.ImageIndex != 2)
							{
								MessageBox.Show(Global.Text_heIsNotAFriend, Global.Text_CoOL + " - " + n.Text, 
									MessageBoxButtons.OK, MessageBoxIcon.Information);
								this.popSMSDialog(n, false);
								return;
							}

							if(n.ImageIndex == 2)
							{
								MessageBox.Show(Global.Text_heIsNotACoOLMember, Global.Text_CoOL + " - " + n.Text, 
									MessageBoxButtons.OK, MessageBoxIcon.Information);
								this.popSMSDialog(n, false);
								return;
							}
							else if(n.ImageIndex == 3)
							{
								// For an offline member, Yes opens the SMS dialog, No falls
								// through to the chat window and Cancel does nothing.
								DialogResult r = MessageBox.Show(Global.Text_heIsOffline, Global.Text_CoOL + " - " + n.Text
									, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
								if(r == DialogResult.Cancel)
									return;
								else if(r == DialogResult.Yes)
								{
									this.popSMSDialog(n, false);
									return;
								}
							}
							Global.imAdmin.popIMWindow(tmpStr,null,null,true);
							Global.imAdmin.changeStatus(tmpStr, n.ImageIndex, imageIcon[n.ImageIndex]);
						}// if(indexOf = -1)
						else
						{
							MessageBox.Show(Global.Text_TreeViewDoubleClickMessage, Global.Text_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}// if(n.ImageIndex)

				}
				catch(Exception ex)
				{
					MessageBox.Show("treeView1_DoubleClick: " + ex);
				}
			}
			#endregion

			#region treeView1_AfterCheck
			/// <summary>
			/// Keeps group and member check boxes consistent: a group passes its state to all
			/// members, and a member change checks or unchecks its group. It reads
			/// treeView1.SelectedNode instead of e.Node, and the leaf field marks changes made
			/// here: when the selected node equals leaf, leaf is reset and the event is ignored.
			/// </summary>
			private void treeView1_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
			{
				try
				{
					TreeNode n = treeView1.SelectedNode;
					if(n == leaf)
					{
						leaf = null;
						return;
					}

					string x = treeView1.SelectedNode.FullPath;
					
					// is a group
					if(x.IndexOf("\\") < 0)
					{
						bool check = n.Checked;
						foreach(TreeNode n2 in n.Nodes)
						{
							// leaf has to be set again before each member change, because the
							// nested AfterCheck, which still sees the group as selected, clears
							// it.
							leaf = n;
							n2.Checked = check;
						}//foreach
					}
					else	// is a leaf
					{
						if(n.Checked)
						{
							// checkGroup clears the selection, so it is saved here and restored
							// afterwards.
							TreeNode temp = treeView1.SelectedNode;
							checkGroup(n.Parent);
							treeView1.SelectedNode = temp;
						}
						else
						{
							uncheckGroup(n.Parent);
						}
					}// if(x.IndexOf)
				}//try
				catch(Exception ex)
				{
					MessageBox.Show("treeView1_AfterCheck: " + ex);
				}
			}
			#endregion
			#region treeView1_Paint
			/// <summary>
			/// Draws over the selected row after the normal paint: a bordered box sized to the
			/// measured text, filled, with the text redrawn on top. For members the text is
			/// extended with the ID and the relationship.
			/// </summary>
			private void treeView1_Paint(object sender, PaintEventArgs e)
			{
				try
				{
					System.Drawing.Graphics g = e.Graphics;
					TreeNode Node = treeView1.SelectedNode;
					if(Node != null && Node.IsVisible)
					{
						string bufferString = Node.Text;
						if(Node.FullPath.IndexOf("\\")>0)
						{
							int p1 = Node.Parent.Index;
							int p2 = Node.Index;
							// The ID is added only when it differs from the name: "X" with ID "u1"
							// becomes "X (u1) " before the relationship label.
							if(Node.Text != mobileNo[p1, p2])
								bufferString += " (" + mobileNo[p1, p2] + ")";
							bufferString += " ";

							string mobileNoString = mobileNo[p1, p2];
							// Members whose ID has no address-book record get no highlight at all.
							if(!LormeVik.AddressBook.AddrBookGlobal.addrBookDataList.Contains(mobileNoString))
								return;
							AddrBookData d = (AddrBookData) LormeVik.AddressBook.AddrBookGlobal.addrBookDataList[mobileNoString];
							if(d!= null && mobileNoString != Global.mobileNo)
							{
								// Bit 4 gives the blacklist label, followed by the friend label if
								// bit 2 is also set. Otherwise 0, 1 and 3 give stranger, awaiting
								// approval and friend; other values, such as 2, add no label.
								if((d.CanViewOnline & 4) > 0)	// valid blacklist
								{
									bufferString += Global.Text_BlackList;
									if((d.CanViewOnline & 2) > 0 )
										bufferString += " " + Global.Text_Friend;
								}
								else if(d.CanViewOnline == 0)	// stranger
									bufferString += Global.Text_Stranger;
								else if(d.CanViewOnline == 1) // wait for approve
									bufferString += Global.Text_WaitForApproval;
								else if(d.CanViewOnline == 3)	// friend
									bufferString += Global.Text_Friend;
							}
						}

						SizeF sizeF1 = g.MeasureString(bufferString, treeView1.Font );

						Pen whitePen = new Pen(Color.FromArgb(0,174,252));
						Brush whiteBrush = new SolidBrush(Color.FromArgb(242,245,251));
					
						g.DrawRectangle(whitePen, Node.Bounds.X , Node.Bounds.Y, 
							sizeF1.Width , Node.Bounds.Height - 1);
						g.FillRectangle(whiteBrush, Node.Bounds.X + 1, Node.Bounds.Y + 1, 
							sizeF1.Width - 2, Node.Bounds.Height - 2);
						if(Node.ForeColor.IsEmpty)
							Node.ForeColor = Color.Black;
						Brush treeBrush = new SolidBrush(Node.ForeColor);
						g.DrawString(bufferString, treeView1.Font, treeBrush, Node.Bounds.X, Node.Bounds.Y + 1);
					}
				}
				catch(Exception ex)
				{
					if(Global.Debug > 0) 
						MessageBox.Show("treeView1_Paint: " + ex);
				}
			}
			#endregion
			#region treeView1_ItemDrag
			private void treeView1_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
			{
				try
				{
					TreeNode n = (TreeNode)e.Item;
					// Only members (ImageIndex above 1) can be dragged. The drag data is just the
					// image index; the node itself is remembered in StartNode.
					if(n.ImageIndex > 1)
					{
						this.StartNode = n;
						// beging to drag and drop
						this.DoDragDrop(n.ImageIndex, CurrentEffect);
					}
				} // try
				catch(Exception ex)
				{
					if(Global.Debug > 0) 
						MessageBox.Show("treeView1_ItemDrag: " + ex);
				}
			}
			#endregion
			#region treeView1_DragOver
			private void treeView1_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
			{
				try
				{
					e.Effect = this.CurrentEffect;
					// Tints the row under the cursor and restores the previously tinted one, so at
					// most one row stays highlighted during a drag.
					TreeNode Node = FindTreeNode(e.X, e.Y);
					if(Node != null)
					{
						Node.BackColor = Color.PaleGreen;
						if(OldNode != null && OldNode != Node)
						{
							OldNode.BackColor = this.treeView1.BackColor;
						}
						OldNode = Node;
					}
				}// try
				catch(Exception ex)
				{
					if(Global.Debug > 0) 
						MessageBox.Show("treeView1_DragOver: " + ex);
				}
			}	// treeView1_DragOver
			#endregion
			#region treeView1_DragDrop
			private void treeView1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
			{
				try
				{
					TreeNode n = FindTreeNode(e.X, e.Y);
					if(n == null) 
						return;
					n.BackColor = this.treeView1.BackColor;
					treeView1.SelectedNode = n;
					// A drag that started in this tree moves the member, unless it is dropped on a
					// node with the same text. Otherwise, dropped files are offered for upload to
					// the member under the cursor.
					if(StartNode != null && this.StartNode.Text != n.Text)
					{
						this.moveNode(this.StartNode, n);
					}
					else	// not move, maybe upload/send files
					{
						if(e.Data.GetDataPresent(DataFormats.FileDrop))
						{
							string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
							uploadDroppedFile(n, files);
						}
					} // if/else(startDragNode)
					// Cleared after each drop so a later file drop from outside is not treated as
					// a move.
					StartNode = null;
				} // try
				catch(Exception ex)
				{
					if(Global.Debug > 0) 
						MessageBox.Show("treeView1_DragDrop: " + ex);
				}
			}	// treeView1_DragDrop
			#endregion

			private enum States 
			{
				Idle,
					Move,
					Copy
			};
			#endregion

		#endregion

		#region uploadDroppedFile
		private void uploadDroppedFile(TreeNode s, string[] files)
		{
			try
			{
				string message = Global.Text_YesNo + Global.Text_Upload + "\n" +
					string.Join(",\n",files) + Global.Text_To + s.Text + "?";
				// Asks once for all files, listing them comma-separated, with the box shown on the
				// default desktop.
				DialogResult result = MessageBox.Show(message,
					Global.Text_CoOL, MessageBoxButtons.YesNo,
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
				if(result == DialogResult.Yes)
				{
					// The shared FileTransfer is created on first use, and upload is called once
					// per file with the member's ID.
					if(Global.fileTransfer == null)
						Global.fileTransfer  = new FileTransfer();					
					foreach(string file in files)
					{
						Global.fileTransfer.upload(mobileNo[s.Parent.Index, s.Index], file);
					}
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("treeView1_DragDrop: " + ex);
			}
		}
		#endregion

		#region popMenu function
		/// <summary>
		/// Opens a chat with the selected member, or an SMS invite for a non-member. Several
		/// checked recipients only produce a warning.
		/// </summary>
		private void MenuSendMesg_Click(object sender, System.EventArgs e)
		{			
			if(treeView1.SelectedNode == null)
				return;
			TreeNode n = treeView1.SelectedNode;
			
			try
			{
				// it's not a group
				if(n.ImageIndex > 1)	
				{
					n.Checked = true;
					string tmpStr = mobileNo[n.Parent.Index, n.Index];
					if(treeView1.CheckBoxes)
						tmpStr += this.allSelectedMembers(n.Parent.Index, n.Index);
					if(tmpStr.IndexOf(",") < 1)
					{
						if(n.ImageIndex == 2) // non-coolMembers
						{
							this.popSMSDialog(n, true);
						}
						else
						{
							Global.imAdmin.popIMWindow(tmpStr,null,null,true);
							Global.imAdmin.changeStatus(tmpStr, n.ImageIndex, imageIcon[n.ImageIndex]);
						}
					}// if(indexOf = -1)
					else
					{
						MessageBox.Show(Global.Text_TreeViewDoubleClickMessage, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}// if(n.ImageIndex)
			}
			catch(Exception ex)
			{
				MessageBox.Show("MenuSendMesg_Click: " + ex);
			}
		}
		private void MenuSendSMS_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(treeView1.SelectedNode == null) 
					return;
				if(Global.Debug > 1) MessageBox.Show(treeView1.SelectedNode.ToString());
				TreeNode n = treeView1.SelectedNode;
				// A member sends to itself plus, in check-box mode, every other checked member.
				if(n.ImageIndex >1)	
				{
					Global.IMSENDER = mobileNo[n.Parent.Index, n.Index];
					if(treeView1.CheckBoxes)
						Global.IMSENDER += this.allSelectedMembers(n.Parent.Index, n.Index);
				}
				else
				{
					// For a group, all checked members in the tree are used, with the leading
					// comma removed.
					Global.IMSENDER = this.allSelectedMembers(n.Index, -1).Substring(1);
				}
				
				// The main window is minimized while the modal dialog is open, then restored and
				// shown again through the tray-icon click handler.
				Global.mainform.WindowState = System.Windows.Forms.FormWindowState.Minimized;
				DIYFormDialog smsDIYDialog1 = 
					new DIYFormDialog(Global.DIYDialogState.DIYSMS);
				smsDIYDialog1.ShowDialog(this);
				Global.mainform.WindowState = System.Windows.Forms.FormWindowState.Normal;
				Global.mainform.Visible = true;
				Global.mainform.notifyIcon1_Click(null,null);
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuSendSMS_Click: " + ex);
			}
		}
		private void MenuSendMMS_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(treeView1.SelectedNode == null) 
					return;
				if(Global.Debug > 1) MessageBox.Show(treeView1.SelectedNode.ToString());
				TreeNode n = treeView1.SelectedNode;
				// Same recipient rule as SMS, but members are recognised by having a parent, and
				// the dialog opens in its picture state.
				if(n.Parent != null)	
				{
					Global.IMSENDER = mobileNo[n.Parent.Index, n.Index];
					if(treeView1.CheckBoxes)
						Global.IMSENDER += this.allSelectedMembers(n.Parent.Index, n.Index);
				}
				else
				{
					Global.IMSENDER = this.allSelectedMembers(n.Index, -1).Substring(1);
				}
				
				Global.mainform.WindowState = System.Windows.Forms.FormWindowState.Minimized;
				DIYFormDialog pictureDIYDialog1 = new 
					DIYFormDialog(Global.DIYDialogState.DIYWallpaper);
				pictureDIYDialog1.ShowDialog(this);
				Global.mainform.WindowState = System.Windows.Forms.FormWindowState.Normal;
				Global.mainform.Visible = true;
				Global.mainform.notifyIcon1_Click(null,null);
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuSendMMS_Click: " + ex);
			}			
		}
		/// <summary>
		/// Lets the user pick one or more files and uploads each to the selected member. Groups are
		/// ignored.
		/// </summary>
		private void MenuSendFile_Click(object sender, System.EventArgs e)
		{
			try
			{	
				if(treeView1.SelectedNode == null)
					return;

				TreeNode n = treeView1.SelectedNode;
				if(n.Parent == null)
					return;
				// open a new file dialog to choose a file to send									
				if(objOpenFileDialog == null)
					objOpenFileDialog = new OpenFileDialog();
				objOpenFileDialog.AddExtension = true;
				objOpenFileDialog.CheckFileExists = true;
				objOpenFileDialog.CheckPathExists = true;
				objOpenFileDialog.RestoreDirectory = true;
				objOpenFileDialog.Multiselect = true;

				// The folder used last is stored under IM/LastOpenedFolder and is only applied
				// when its text is longer than one character.
				string lastOpenedFolder = Global.ini.IniReadValue("IM","LastOpenedFolder");
				if(lastOpenedFolder.Length > 1)
					objOpenFileDialog.InitialDirectory = lastOpenedFolder;
				objOpenFileDialog.Filter = Global.Text_Filter_All;
				objOpenFileDialog.DefaultExt = "*.txt";

				if(objOpenFileDialog.ShowDialog() == DialogResult.OK)
				{
					// The folder of the first selected file is saved for next time.
					string dir = Path.GetDirectoryName(this.objOpenFileDialog.FileName);
					Global.ini.IniWriteValue("IM", "LastOpenedFolder", dir);
					if(Global.fileTransfer == null)
						Global.fileTransfer  = new FileTransfer();
					foreach(string file in this.objOpenFileDialog.FileNames)
					{
						Global.fileTransfer.upload(mobileNo[n.Parent.Index, n.Index], file);
					}
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuSendFile_Click: " + ex);
			}
		}
		private void MenuCoOLHDD_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(treeView1.SelectedNode == null)
					return;
				// The file tree window is a single global instance created on first use; it is
				// opened at the member's entry only when a member is selected.
				if(Global.fileTreeView == null)
					Global.fileTreeView = new IMFileTreeView();
				Global.fileTreeView.Show();
				Global.fileTreeView.Activate();
				TreeNode n = treeView1.SelectedNode;
				if(n.Parent != null)
					Global.fileTreeView.Expand(mobileNo[n.Parent.Index, n.Index], null);
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuCoOLHDD_Click: " + ex);
			}			
		}
		private void MenuCoOLPad_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(treeView1.SelectedNode == null)
					return;
				TreeNode n = treeView1.SelectedNode;
				if(n.ImageIndex > 1)
				{
					// The local name hides the field, hence this.mobileNo. The pad for the ID is
					// fetched from the shared manager and shows the member's current status
					// picture.
					string mobileNo = this.mobileNo[n.Parent.Index, n.Index];
					LormeVik.IM.CoOLPad cp = Global.coOLPadManager.getCoOLPadObject(mobileNo, n.Text);
					cp.picBoxIcon.Image = this.imageIcon[n.ImageIndex];
					cp.Show();
					cp.Activate();
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuCoOLPad_Click: " + ex);
			}
		}
		private void MenuCapture_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(treeView1.SelectedNode == null)
					return;
				TreeNode n = treeView1.SelectedNode;
				if(n.Parent == null)
					return;
				string m = mobileNo[n.Parent.Index, n.Index];
				LormeVik.ImageViewer.CaptureForm capForm = null;

				if(capForm == null)
					capForm = new CaptureForm();
				LormeVik.ImageViewer.ImageViewer viewerForm = null;
				// The viewer is built before the capture dialog runs and is only shown when the
				// dialog sets capture. It is made topmost just while the capture starts and opens.
				viewerForm = new LormeVik.ImageViewer.ImageViewer(m, "", true);

				capForm.ShowDialog(this);
				if(capForm.capture)
				{
					viewerForm.TopMost = true;
					viewerForm.btnCapture_Click(null, null);
					viewerForm.Show();
					viewerForm.TopMost = false;
				}
				capForm = null;

			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuCapture_Click: " + ex);
			}
		}
		private void MenuProfile_Click(object sender, System.EventArgs e)
		{
			if(treeView1.SelectedNode == null)
				return;
			TreeNode n = treeView1.SelectedNode;
			if(n.Parent == null) 
				return;
			string m = mobileNo[n.Parent.Index, n.Index];
			// The user's own entry opens the photo-edit page. Others open the profile page with
			// the member's ID as m and the user's own number as u in the query.
			if(m == Global.mobileNo)
				LormeVik.Library.Common.ProgramRun(Global.URL_EditIMPhoto);
			else
				LormeVik.Library.Common.ProgramRun(Global.URL_ViewProfile + "?m=" + m + "&u=" + Global.mobileNo);
		}
		private void MenuEdit_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(treeView1.SelectedNode == null) 
					return;
				if(Global.Debug > 1) MessageBox.Show(treeView1.SelectedNode.ToString());
				TreeNode n = treeView1.SelectedNode;
				this.objDataManager.loadAddressBookFile();
				getAddressBookGroupList();


				// A group is renamed through its own dialog; the address book is saved and the
				// labels rebuilt only if a rename happened. A member is edited in EditForm.
				if(n.Parent == null)
				{
					RenameGroupNameDialog renameGroupNameDialog = 
						new RenameGroupNameDialog(getGroupName(n.Text), objDataManager, groupList);
					renameGroupNameDialog.ShowDialog(this);
					if(!renameGroupNameDialog.boolHasRenamed)
						return;
					LormeVik.AddressBook.AddrBookGlobal.boolHasModified = true;
					this.objDataManager.updateAddressBookFile();
					treeView1.SelectedNode = n;
					this.refreshGroupList();
					return;
				}
				EditForm f = new EditForm(objDataManager, mobileNo[n.Parent.Index, n.Index], groupList);
				f.ShowDialog(this);
				this.objDataManager.updateAddressBookFile();
				// Group labels are rebuilt only when the address book reports a change.
				if(LormeVik.AddressBook.AddrBookGlobal.boolHasModified == true)
					this.refreshGroupList();
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuEdit_Click: " + ex);
			}
		}
		private void Picture_box_expand_MouseLeave(object sender, System.EventArgs e)
		{
			Picture_box_expand.Image = imageExpand[0];
		}
		private void Picture_box_expand_MouseMove(object sender, MouseEventArgs e)
		{
			Picture_box_expand.Image = imageExpand[1];
		}
		private void Picture_box_expand_MouseDown(object sender, MouseEventArgs e)
		{
			Picture_box_expand.Image = imageExpand[2];
		}

		/// <summary>
		/// Asks a contact for friendship again, or releases it from the blacklist, then saves and
		/// tells the server.
		/// </summary>
		private void MenuInvite_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(treeView1.SelectedNode == null)
					return;
				TreeNode n = treeView1.SelectedNode;
				if(n.ImageIndex < 2)
					return;

				string m = mobileNo[n.Parent.Index, n.Index];
				AddrBookData d = (AddrBookData) LormeVik.AddressBook.AddrBookGlobal.addrBookDataList[m];
				// A non-member becomes a plain stranger (0) and nothing is sent.
				if(n.ImageIndex == 2) // menu -- non-coolMembers
					d.CanViewOnline = 0;	// stranger
				else
				{
					// Add the request bit and clear the blacklist bit. A blacklisted friend with 6
					// becomes 7, then 3, a friend again, so only its status is sent. A stranger
					// with 0 becomes 1 and an invite message is sent.
					d.CanViewOnline = d.CanViewOnline | 1;	// WaitForApproval
					d.CanViewOnline = d.CanViewOnline & ~4;
				}
				if(d.Group == Global.Text_BlackList)	// remove from blacklist group
					d.Group = Global.Text_NotGrouped;
				LormeVik.AddressBook.AddrBookGlobal.boolHasModified = true;
				this.objDataManager.updateAddressBookFile();
				ExpandNode(Global.Text_NotGrouped);

				if(n.ImageIndex != 2)
				{
					CooLProtocol1 pObject = new CooLProtocol1();
					if(d.CanViewOnline == 3)	// set to friend
						pObject.sendIMStatus(Convert.ToInt32(Global.imState), m);					
					else
					{
						string loginMessage = Global.InviteString + Global.nickname + "," + Global.telco + 
							"," + Global.mobileBrand + "," + Global.mobileType;
						string returnCode = pObject.sendIM(m, loginMessage);
						// A reply containing "M0001" counts as accepted; otherwise the raw reply
						// is shown after the failure text.
						if(returnCode.IndexOf("M0001") >= 0)
							MessageBox.Show(Global.Text_WaitApproval, Global.Text_CoOL, 
								MessageBoxButtons.OK, MessageBoxIcon.Information);
						else
							MessageBox.Show(Global.Text_FailSendRequest + "{" + returnCode,Global.Text_CoOL, 
								MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuInvite_Click: " + ex);
			}
		}

		/// <summary>
		/// Blacklists the selected member after confirmation: sets bit 4, moves it to the blacklist
		/// group, saves, expands that group and sends status 0 to the member. The user's own entry
		/// is ignored.
		/// </summary>
		private void MenuBlock_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(treeView1.SelectedNode == null)	// if no any selected then return
					return;
				TreeNode n = treeView1.SelectedNode;
				if(n.ImageIndex < 2)				// if not user then return
					return;

				string m = mobileNo[n.Parent.Index, n.Index];
				if(m == Global.mobileNo)			// if myself then return
					return;

				DialogResult result = MessageBox.Show(Global.Text_AskForAddingToBlackList,
					Global.Text_CoOL, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(result == DialogResult.Yes)
				{
					AddrBookData d = (AddrBookData) LormeVik.AddressBook.AddrBookGlobal.addrBookDataList[m];
					d.CanViewOnline = d.CanViewOnline | 4;	// Reject
					d.Group = Global.Text_BlackList;		// set to black list group
					LormeVik.AddressBook.AddrBookGlobal.boolHasModified = true;
					this.objDataManager.updateAddressBookFile();
					ExpandNode(Global.Text_BlackList);	// let user know blacklist group
					CooLProtocol1 pObject = new CooLProtocol1();
					pObject.sendIMStatus(0, m);
				}

			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuBlock_Click: " + ex);
			}
		}

		private void MenuDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(treeView1.SelectedNode == null)
					return;
				TreeNode n = treeView1.SelectedNode;
				ArrayList removeList = new ArrayList();

				DialogResult result;
				// Image below 2 means a group. After confirmation every member's ID in it is
				// collected; otherwise just the selected member's ID.
				if(n.ImageIndex < 2)
				{
					result = MessageBox.Show(Global.Text_ConfirmDeleteGroup, 
						Global.Text_CoOL, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if(result != DialogResult.Yes) return;
					foreach(TreeNode x in n.Nodes)
					{
						removeList.Add(mobileNo[n.Index, x.Index]);						
					}
				}
				else
				{
					result = MessageBox.Show(Global.Text_ConfirmDelete, 
						Global.Text_CoOL, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if(result != DialogResult.Yes) return;
					removeList.Add(mobileNo[n.Parent.Index, n.Index]);
				}

				foreach(string removeS in removeList)
				{
					LormeVik.AddressBook.AddrBookGlobal.addrBookDataList.Remove(removeS);
					LormeVik.AddressBook.AddrBookGlobal.boolHasModified = true;
				}

				// Only the address book is changed and saved here; the tree nodes and mobileNo are
				// left as they are.
				this.objDataManager.updateAddressBookFile();
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuBlock_Click: " + ex);
			}
		}
		private void MenuHistory_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(treeView1.SelectedNode == null)
					return;
				TreeNode n = treeView1.SelectedNode;
				if(n.Parent == null) return;
				string m = mobileNo[n.Parent.Index, n.Index];
				// One history window per ID: an open one is brought forward, a new one is
				// registered under the ID.
				if(Global.imAdmin.openedIMHistoryDialog.Contains(m))
				{
					IMHistory f = (IMHistory) Global.imAdmin.openedIMHistoryDialog[m];
					f.Activate();
				}
				else
				{
					IMHistory f1 = new IMHistory(m, n.Text);
					f1.Show();
					f1.Activate();
					Global.imAdmin.openedIMHistoryDialog.Add(m, f1);
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuHistory_Click: " + ex);
			}
		}
		#endregion

		/// <summary>
		/// Toggles between collapsing and expanding every group, relabels the item and resizes the
		/// scroll range.
		/// </summary>
		private void MenuExpand_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(this.isExpandedAll)
				{
					treeView1.CollapseAll();
					this.isExpandedAll = false;
					MenuExpand.Text = Global.Text_ExpandAll;
					refreshIMScrollBar();
				}
				else
				{
					treeView1.ExpandAll();
					this.isExpandedAll = true;
					MenuExpand.Text = Global.Text_CollapseAll;
					refreshIMScrollBar();
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuExpand_Click: " + ex);
			}
		}

		private void Picture_box_expand_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				if(this.isExpandedAll)
					MenuExpand.Text = Global.Text_CollapseAll;
				else
					MenuExpand.Text = Global.Text_ExpandAll;

				// The mouse position is offset by the main form's and users panel's locations plus
				// (15, 10), treated as a screen point and converted to this control's coordinates
				// for the menu.
				Point p = new Point(e.X + Global.mainform.Location.X + Global.mainform.usersPanel.Location.X + 15, 
					e.Y + Global.mainform.Location.Y + Global.mainform.usersPanel.Location.Y + 10);
				p = this.PointToClient(p);
				mainMenu.Show(this, p);
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("Picture_box_expand_MouseUp: " + ex);
			}
		}

		private void MenuCoOLFileTreeView_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(Global.fileTreeView == null)
					Global.fileTreeView = new IMFileTreeView();
				Global.fileTreeView.Show();
				Global.fileTreeView.Activate();
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuCoOLFileTreeView_Click: " + ex);
			}
		}

		private void MenuImageViewer_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(treeView1.SelectedNode == null)
					return;
				TreeNode n = treeView1.SelectedNode;
				if(n.Parent == null)
					return;
				string m = mobileNo[n.Parent.Index, n.Index];
				LormeVik.ImageViewer.ImageViewer viewerForm = new 
					LormeVik.ImageViewer.ImageViewer(m, "", false);
				viewerForm.Show();
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuImageViewer_Click: " + ex);
			}
		}

		private void MenuHome_Click(object sender, System.EventArgs e)
		{
			try
			{
				Global.mainform.homeCoolButton_Click(null, null);
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuHome_Click: " + ex);
			}
		}
		#endregion

		#region for turing extended group function on/off
		/// <summary>
		/// Switches group-select mode with check boxes on or off.
		/// </summary>
		private void MenuGroup_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A real menu click turns check boxes on. A call with null sender, as from
				// MenuViewByOnline_Click, always takes the other branch and turns them off.
				if(!treeView1.CheckBoxes && sender != null)
				{
					treeView1.CheckBoxes = true;
					MenuGroup.Text = Global.Text_Personal;
				}
				else
				{
					// Restores the expansion saved by updateINI: listed groups are expanded, and
					// closed groups get the closed picture again.
					string allBufferedSelectedGroups = Global.readLastSelectedGroup("IM");
					ArrayList w = new ArrayList();
					if(allBufferedSelectedGroups.Length > 0)
						w.AddRange(allBufferedSelectedGroups.Split(','));
					treeView1.CheckBoxes = false;
					this.isExpandedAll = false;
					MenuGroup.Text = Global.Text_Group;
					MenuExpand.Text = Global.Text_ExpandAll;

					foreach(TreeNode n in treeView1.Nodes)
					{
						
						string s = getGroupName(n.Text);
						if(w.Contains(s))
						{
							n.Expand();
						}
						else if(!n.IsExpanded)
						{
							n.ImageIndex = 0;
							n.SelectedImageIndex = 0;
						}

					}
					// Setting the width to 0 and back forces the tree to lay out and repaint.
					int xx = this.treeView1.Width;
					this.treeView1.Width = 0;
					this.treeView1.Width = xx;
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show(": " + ex);
			}
		}
		#endregion

		private void MenuViewByGroup_Click(object sender, System.EventArgs e)
		{
			// Choosing the active view does nothing. Otherwise the view mode is saved and the tree
			// is rebuilt through the users panel.
			if(MenuViewByGroup.Checked) return;
			this.MenuMoveToGroup.Enabled = true;
			MenuViewByGroup.Checked = true;
			MenuViewByOnline.Checked = false;
			viewMode = 1;
			Global.ini.IniWriteValue("IM","viewMode",viewMode.ToString());

			Global.UsersPanel.initIMTreeView(true, false, false);
		}
		/// <summary>
		/// Rebuilds the tree into three groups: online, offline and non-members. Members are sorted
		/// by name within each group, and statuses are reapplied.
		/// </summary>
		public void MenuViewByOnline_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.MenuMoveToGroup.Enabled = false;
				MenuViewByOnline.Checked = true;
				MenuViewByGroup.Checked = false;
				viewMode = 2;
				Global.ini.IniWriteValue("IM","viewMode",viewMode.ToString());
				// Keys are "name|ID", so each list is ordered by display name and then ID.
				// SortedList.Add throws on a duplicate key, which ends the rebuild in the catch.
				SortedList slOnline = new SortedList();
				SortedList slOffline = new SortedList();
				SortedList slNonMember = new SortedList();
				
				// sort online and get offline member
				foreach(TreeNode n in treeView1.Nodes)
				{
					foreach(TreeNode n1 in n.Nodes)
					{
						string s = n1.Text +"|"+ mobileNo[n.Index,n1.Index];
						// Same online rule as refreshGroupList: image above 3 and not 7.
						if(n1.ImageIndex > 3 && n1.ImageIndex!= 7)
							slOnline.Add(s, n1.ImageIndex);
						else if(n1.ImageIndex == 2)
						{
							slNonMember.Add(s, n1.ImageIndex);
						}
						else
							slOffline.Add(s, n1.ImageIndex);
					}
				}
				// The tree is emptied only after all names and IDs have been collected, because
				// clearing also blanks mobileNo.
				destory();
				for(int i=0 ; i<slOnline.Count ; i++)
				{
					string x = (string) slOnline.GetKey(i);
					int y = (int) slOnline[x];
					string[] s = x.Split('|');
					addMember(Global.Text_Online, s[0], s[1]);
					// Online members keep their own image. With blinking on, image 4 starts a
					// blink thread for each of them.
					setStyle(s[1], onlineColor, y, true);
				}

				for(int i=0 ; i<slOffline.Count ; i++)
				{
					string x = (string) slOffline.GetKey(i);
					string[] s = x.Split('|');
					addMember(Global.Text_Offline, s[0], s[1]);
					// Offline members are all set to image 3 and non-members to image 2, whatever
					// offline picture they had before.
					setStyle(s[1], defaultColor, 3, false);
				}

				for(int i=0 ; i<slNonMember.Count ; i++)
				{
					string x = (string) slNonMember.GetKey(i);
					string[] s = x.Split('|');
					addMember(Global.Text_NonCoOLMember, s[0], s[1]);
					setStyle(s[1], nonMember, 2, false);
				}
				// Leaves check-box mode, restores the saved expansion, then opens the online
				// group.
				MenuGroup_Click(null, null);
				this.ExpandNode(Global.Text_Online);
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuViewByOnline_Click: " + ex);
			}
		}
		#region state initialize

		/// <summary>
		/// Disable the last menu and set notifyIcon
		/// </summary>
		public void disableMenu(Global.NotifyIconsState s)
		{
			// States with no matching branch, such as offline, leave the menu unchanged.
			try
			{
				if(s == Global.NotifyIconsState.away)
					this.selectIt(MenuStateAway);
				else if(s == Global.NotifyIconsState.online)
					this.selectIt(MenuStateNormal);
				else if(s == Global.NotifyIconsState.hidden)
					this.selectIt(MenuStateHide);
				else if(s == Global.NotifyIconsState.busy)
					this.selectIt(MenuStateBusy);
				else if(s == Global.NotifyIconsState.meal)
					this.selectIt(MenuStateMeal);
				else if(s == Global.NotifyIconsState.meeting)
					this.selectIt(MenuStateMeeting);
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("disableMenu: " + ex);
			}
		}
		/// <summary>
		/// Enable all menu choices and disable one
		/// </summary>
		private void selectIt(MenuItem selectMenuItem)
		{
			try
			{
				MenuStateAway.Enabled = true;
				MenuStateNormal.Enabled = true;
				MenuStateBusy.Enabled = true;
				MenuStateHide.Enabled = true;				
				MenuStateMeal.Enabled = true;
				MenuStateMeeting.Enabled = true;
				// The current state stays disabled so it cannot be chosen again.
				selectMenuItem.Enabled = false;
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("selectIt: " + ex);
			}
		}
		#endregion

		#region set state

		/// <summary>
		/// set state AND change the notifyIcon icon
		/// </summary>
		private void MenuState_Click(object sender, System.EventArgs e)
		{

			try
			{
				MenuItem m = (MenuItem) sender;
				CooLProtocol1 pObject = new CooLProtocol1();
				Global.NotifyIconsState s = Global.NotifyIconsState.offline;
				// The state comes from the clicked item's text; an unknown text returns without
				// sending anything.
				if(m.Text == Global.Text_StateAway)
					s = Global.NotifyIconsState.away;
				else if(m.Text == Global.Text_StateNormal)
					s = Global.NotifyIconsState.online;
				else if(m.Text == Global.Text_StateBusy)
					s = Global.NotifyIconsState.busy;
				else if(m.Text == Global.Text_StateMeal)
					s = Global.NotifyIconsState.meal;
				else if(m.Text == Global.Text_StateMeeting)
					s = Global.NotifyIconsState.meeting;
				else if(m.Text == Global.Text_StateHide)
					s = Global.NotifyIconsState.hidden;
				else						// else do nothing and return
					return;
				// The own status goes to the server with an empty target.
				string rcode = pObject.sendIMStatus((int)s, "");
				// Only a reply starting with "M0001" updates the tray icon and menu and stores the
				// state under "Status" plus the user's own number. The length check keeps
				// Substring(0,5) from throwing on short replies.
				if(rcode.Length > 4 && rcode.Substring(0,5) == "M0001")	// else do nothing and return
				{
					Global.mainform.changeNotifyIconState(s);
					this.selectIt(m);
					int i = (int)s;
					Global.ini.IniWriteValue("IM","Status" + Global.mobileNo, 
						i.ToString());
				}
				else
				{
					MessageBox.Show(Global.Text_Fail, 
						Global.Text_CoOL,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuState_Click: " + ex);
			}
		}
		#endregion
		private void MenuNewFriend_Click(object sender, System.EventArgs e)
		{
			try
			{
				objDataManager.loadAddressBookFile();
				getAddressBookGroupList();

				// The modified flag is reset before the add dialog, so the save afterwards writes
				// only if the dialog changed something.
				AddrBookGlobal.boolHasModified = false;
				LormeVik.AddressBook.Dialog.AddForm f = new 
					LormeVik.AddressBook.Dialog.AddForm(null, objDataManager, groupList);
				f.ShowDialog(this);
				objDataManager.updateAddressBookFile();
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) 
					MessageBox.Show("MenuNewFriend_Click: " + ex);
			}
		}
	}
}
