using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;
using LormeVik.UsersForm.TreeView;

namespace LormeVik.UsersForm
{
	/// <summary>
	/// The IM panel of the main window: the contact tree, filled from the address book by group.
	/// </summary>
	public class UsersPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// True while the panel is loaded but not opened by the user; the main window then leaves
		/// its place and size alone when it turns visible.
		/// </summary>
		public bool runBackground = false;
		public Tree tree;
		private System.ComponentModel.Container components = null;

		public UsersPanel()
		{
			InitializeComponent();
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

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.tree = new LormeVik.UsersForm.TreeView.Tree();
			this.SuspendLayout();
			// 
			// tree
			// 
			this.tree.Location = new System.Drawing.Point(0, 0);
			this.tree.Name = "tree";
			this.tree.Size = Global.Size_TreeViewSize;
			this.tree.TabIndex = 0;
			// 
			// UsersPanel
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tree);
			this.Name = "UsersPanel";
			this.Size = new System.Drawing.Size(286, 450);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Rebuilds the tree from AddrBookGlobal.addrBookDataList: one group node per address-book
		/// group (sorted), its contacts sorted by nickname, each contact with the presence last
		/// known for it (Global.friendImageIndex), then the group counts, the view chosen in the
		/// tree (by group or by online state) and the groups that were left open.
		/// replaceMode: contacts join the existing node of their group (the tree's replaceMode).
		/// reloadAddressBook: the address book is read from its file first (after it was synchronised).
		/// initState: the tree's state menu marks the current presence (Global.imState).
		/// </summary>
		public void initIMTreeView(bool replaceMode, bool reloadAddressBook, bool initState)
		{
			try
			{
				if(reloadAddressBook)
					tree.objDataManager.loadAddressBookFile();
				tree.replaceMode = replaceMode;
				tree.getAddressBookGroupList();
				string expandedGroups = Global.readLastSelectedGroup("IM");

				// Each group's contacts, keyed "nickname|number" so they sort by nickname.
				Hashtable groupMembers = new Hashtable();
				foreach(string group in tree.groupList)
					groupMembers.Add(group, new SortedList());
				IList contacts = AddrBookGlobal.addrBookDataList.GetValueList();
				foreach(AddrBookData d in contacts)
				{
					string nickname = d.Nickname;
					if(nickname == null || nickname.Length < 1)
						nickname = d.MobileNo;
					((SortedList)groupMembers[d.Group])[nickname + "|" + d.MobileNo] = d;
				}

				// The table holds a row per group and room for every contact in one group, so the
				// by-online view (3 groups) and moving contacts between groups fit in it too.
				tree.destory();
				tree.mobileNo = new string[Math.Max(tree.groupList.Count, 3), Math.Max(contacts.Count, 1)];

				foreach(string group in tree.groupList)
				{
					tree.addGroup(group);
					SortedList members = (SortedList)groupMembers[group];
					for(int i=0; i<members.Count; i++)
					{
						AddrBookData d = (AddrBookData)members.GetByIndex(i);
						string key = (string)members.GetKey(i);
						tree.addMember(group, key.Substring(0, key.LastIndexOf("|")), d.MobileNo);
					}
				}

				foreach(AddrBookData d in contacts)
				{
					if(!Global.friendImageIndex.Contains(d.MobileNo))
						continue;
					int imageIndex = (int)Global.friendImageIndex[d.MobileNo];
					Color c = tree.defaultColor;
					if(imageIndex == 2)
						c = tree.nonMember;
					else if(imageIndex > 3 && imageIndex != 7)
						c = tree.onlineColor;
					tree.setStyle(d.MobileNo, c, imageIndex, false);
				}

				tree.refreshGroupList();
				// The by-online view opens its saved groups itself when refreshGroupList builds it.
				if(tree.viewMode != 2 && expandedGroups.Length > 0)
				{
					foreach(string group in expandedGroups.Split(','))
						tree.ExpandNode(group);
				}
				tree.refreshIMScrollBar();

				if(initState)
					tree.disableMenu(Global.imState);
				if(Global.Debug > 1)
					tree.show();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("initIMTreeView: " + exp.ToString());
			}
		}
	}
}
