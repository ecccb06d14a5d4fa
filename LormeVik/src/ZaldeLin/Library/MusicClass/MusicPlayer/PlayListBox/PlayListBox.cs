using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.ScrollBar;

namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.PlayListBox
{
	/// <summary>
	/// Track list of the music player. Every known list is a row; the open list is followed by
	/// its tracks. A double-click plays a track or opens a list, the right button opens the menu
	/// for the selected track, and the ListScrollBar on the right moves the rows.
	/// </summary>
	public class PlayListBox : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The player whose lists and tracks are shown; set by SetMediaPlayer.
		/// </summary>
		public MelrerelMusicPlayerPanel objMelrerelMusicPlayer;

		/// <summary>
		/// The rows: a PlayListInfo for a list, the int row of P_PlayList for a track.
		/// </summary>
		private ArrayList P_ArrayListInfo;
		/// <summary>
		/// Tracks whose tags were edited and are not yet written to their files.
		/// </summary>
		private ArrayList P_ChangedList;
		/// <summary>
		/// The track selected last, kept so that the selection survives a sort.
		/// </summary>
		private MusicInfo P_SelectMusicInfo;
		private int P_TopRow;
		private int P_SelectRow;
		private int P_RowHeight;

		private ListScrollBar listScrollBar1;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuPlay;
		private System.Windows.Forms.MenuItem menuEditInfo;
		private System.Windows.Forms.MenuItem menuEditName;
		private System.Windows.Forms.MenuItem menuDelete;
		private System.Windows.Forms.MenuItem menuLine;
		private System.Windows.Forms.MenuItem menuLists;
		private System.ComponentModel.Container components = null;

		public PlayListBox()
		{
			try
			{
				P_ArrayListInfo = new ArrayList();
				P_ChangedList = new ArrayList();
				P_TopRow = 0;
				P_SelectRow = -1;
				P_RowHeight = 17;

				InitializeComponent();

				this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			}
			catch(Exception exp)
			{
				if(Global.Debug > 0)
					MessageBox.Show("PlayListBox: " + exp.ToString());
			}
		}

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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listScrollBar1 = new LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.ScrollBar.ListScrollBar();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuPlay = new System.Windows.Forms.MenuItem();
			this.menuEditInfo = new System.Windows.Forms.MenuItem();
			this.menuEditName = new System.Windows.Forms.MenuItem();
			this.menuDelete = new System.Windows.Forms.MenuItem();
			this.menuLine = new System.Windows.Forms.MenuItem();
			this.menuLists = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// listScrollBar1
			// 
			this.listScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
			this.listScrollBar1.Enabled = false;
			this.listScrollBar1.Location = new System.Drawing.Point(274, 0);
			this.listScrollBar1.Name = "listScrollBar1";
			this.listScrollBar1.Size = new System.Drawing.Size(12, 340);
			this.listScrollBar1.TabIndex = 0;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuPlay,
				this.menuEditInfo,
				this.menuEditName,
				this.menuDelete,
				this.menuLine,
				this.menuLists});
			// 
			// menuPlay
			// 
			this.menuPlay.Index = 0;
			this.menuPlay.Text = Global.Text_Play;
			this.menuPlay.Click += new System.EventHandler(this.menuPlay_Click);
			// 
			// menuEditInfo
			// 
			this.menuEditInfo.Index = 1;
			this.menuEditInfo.Text = Global.Text_EditMusicInfo;
			this.menuEditInfo.Click += new System.EventHandler(this.menuEditInfo_Click);
			// 
			// menuEditName
			// 
			this.menuEditName.Index = 2;
			this.menuEditName.Text = Global.Text_EditMusicFname;
			this.menuEditName.Click += new System.EventHandler(this.menuEditName_Click);
			// 
			// menuDelete
			// 
			this.menuDelete.Index = 3;
			this.menuDelete.Text = Global.Text_DeletePEntry;
			this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
			// 
			// menuLine
			// 
			this.menuLine.Index = 4;
			this.menuLine.Text = "-";
			// 
			// menuLists
			// 
			this.menuLists.Index = 5;
			this.menuLists.Text = Global.Text_OpenPList;
			// 
			// PlayListBox
			// 
			this.BackColor = System.Drawing.SystemColors.ControlText;
			this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.Controls.Add(this.listScrollBar1);
			this.Name = "PlayListBox";
			this.Size = new System.Drawing.Size(286, 340);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PlayListBox_MouseDown);
			this.DoubleClick += new System.EventHandler(this.PlayListBox_DoubleClick);
			this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.PlayListBox_MouseWheel);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The rows shown. Setting a new list empties the box until the next refresh.
		/// </summary>
		public ArrayList PArrayListInfo
		{
			get
			{
				return P_ArrayListInfo;
			}
			set
			{
				P_ArrayListInfo = value;
				if ( P_ArrayListInfo == null ) {
					P_ArrayListInfo = new ArrayList();
				}
				P_TopRow = 0;
				P_SelectRow = -1;
				this.Invalidate();
			}
		}

		/// <summary>
		/// True when there are more rows than fit in the box.
		/// </summary>
		public bool IsScrollBarEnabled
		{
			get
			{
				return P_ArrayListInfo.Count > VisibleRows;
			}
		}

		private int VisibleRows
		{
			get
			{
				int rows = this.Height / P_RowHeight;
				return rows > 0 ? rows : 1;
			}
		}

		/// <summary>
		/// Shows the lists and tracks of the player from the top, with nothing selected.
		/// </summary>
		public void SetMediaPlayer(MelrerelMusicPlayerPanel player)
		{
			try {
				objMelrerelMusicPlayer = player;
				P_SelectRow = -1;
				P_TopRow = 0;
				BuildRows();
				SetScrollBar();
				listScrollBar1.SetPlayListBox(this);
				ShowRow(GetRowOfTrack(objMelrerelMusicPlayer.CurrentPlayNum));
				SetListMenu();
			}catch(Exception exp){
				if ( Global.Debug > 0 ) MessageBox.Show("SetMediaPlayer: "+exp.ToString());
			}
		}

		/// <summary>
		/// Rebuilds the rows from the player, keeping the selection, and scrolls to the current
		/// track.
		/// </summary>
		public void RefreshList()
		{
			try {
				if ( objMelrerelMusicPlayer == null ) {
					return;
				}
				RefreshList(objMelrerelMusicPlayer.CurrentPlayNum);
			}catch(Exception exp){
				if ( Global.Debug > 0 ) MessageBox.Show("RefreshList: "+exp.ToString());
			}
		}

		/// <summary>
		/// Rebuilds the rows from the player, keeping the selection, and scrolls to track
		/// selectNum.
		/// </summary>
		public void RefreshList(int selectNum)
		{
			try {
				if ( objMelrerelMusicPlayer == null ) {
					return;
				}
				BuildRows();
				if ( P_SelectRow >= P_ArrayListInfo.Count ) {
					P_SelectRow = -1;
				}
				SetScrollBar();
				ShowRow(GetRowOfTrack(selectNum));
				this.Invalidate();
			}catch(Exception exp){
				if ( Global.Debug > 0 ) MessageBox.Show("RefreshList: "+exp.ToString());
			}
		}

		/// <summary>
		/// Row of P_PlayList of the selected track, -1 when no track is selected.
		/// </summary>
		public int GetSelectIndex()
		{
			try {
				if ( P_SelectRow >= 0 && P_SelectRow < P_ArrayListInfo.Count && P_ArrayListInfo[P_SelectRow] is int ) {
					return (int)P_ArrayListInfo[P_SelectRow];
				}
			}catch{}
			return -1;
		}

		/// <summary>
		/// Index in the player's list of lists of the selected list row, -1 when no list is
		/// selected.
		/// </summary>
		public int GetSelectListIndex()
		{
			try {
				if ( P_SelectRow >= 0 && P_SelectRow < P_ArrayListInfo.Count && P_ArrayListInfo[P_SelectRow] is PlayListInfo ) {
					return objMelrerelMusicPlayer.GetAutoListInfo().IndexOf(P_ArrayListInfo[P_SelectRow]);
				}
			}catch{}
			return -1;
		}

		/// <summary>
		/// Rebuilds the "open playlist" submenu from the player's lists, the open one checked, and
		/// the rows with it.
		/// </summary>
		public void SetListMenu()
		{
			try {
				menuLists.MenuItems.Clear();
				if ( objMelrerelMusicPlayer == null ) {
					return;
				}
				ArrayList lists = objMelrerelMusicPlayer.GetAutoListInfo();
				for ( int i=0; i<lists.Count; i++ ) {
					PlayListInfo pli = (PlayListInfo)lists[i];
					MenuItem item = new MenuItem(pli.PlayListName, new EventHandler(this.menuListItem_Click));
					item.Checked = ( i == objMelrerelMusicPlayer.CurrentPlayListIndex );
					menuLists.MenuItems.Add(item);
				}
				BuildRows();
				if ( P_SelectRow >= P_ArrayListInfo.Count ) {
					P_SelectRow = -1;
				}
				SetScrollBar();
				this.Invalidate();
			}catch(Exception exp){
				if ( Global.Debug > 0 ) MessageBox.Show("SetListMenu: "+exp.ToString());
			}
		}

		/// <summary>
		/// The player has sorted its tracks; the rows follow and the selected track stays
		/// selected.
		/// </summary>
		public void SortListByArtist()
		{
			ShowSortedList();
		}

		public void SortListByFilename()
		{
			ShowSortedList();
		}

		public void SortListByTitle()
		{
			ShowSortedList();
		}

		public void SortListByTime()
		{
			ShowSortedList();
		}

		/// <summary>
		/// Writes the edited tags of the tracks to their files. A file the player has loaded now is
		/// kept for a later call.
		/// </summary>
		public void UpdateFile()
		{
			try {
				ArrayList kept = new ArrayList();
				foreach ( MusicInfo mi in P_ChangedList ) {
					if ( objMelrerelMusicPlayer != null && objMelrerelMusicPlayer.CurrentMusicInfo != null
						&& objMelrerelMusicPlayer.CurrentMusicInfo.MusicPath == mi.MusicPath
						&& ( objMelrerelMusicPlayer.IsPlaying() || objMelrerelMusicPlayer.IsPaused() ) ) {
						kept.Add(mi);
						continue;
					}
					if ( Path.GetExtension(mi.MusicPath).ToLower() == ".mp3" ) {
						sID3V1 tag = new sID3V1();
						tag.Title = mi.MusicTitle;
						tag.Artist = mi.MusicArtist;
						tag.Album = mi.MusicAlbum;
						tag.Year = mi.MusicYear;
						tag.Track = mi.MusicTrack;
						tag.GenreID = mi.MusicGenre < 0 ? 255 : mi.MusicGenre;
						tag.hasTag = true;
						FileInfoReadWrite fileinfo = new FileInfoReadWrite(mi.MusicPath);
						fileinfo.UpdateId3v1(tag);
						mi.HasTag = true;
						mi.HasId3V1Tag = true;
					}
				}
				P_ChangedList = kept;
			}catch(Exception exp){
				if ( Global.Debug > 0 ) MessageBox.Show("UpdateFile: "+exp.ToString());
			}
		}

		/// <summary>
		/// Called by the scroll bar: value is the first row shown.
		/// </summary>
		public void SetListFromScrollBar(int value)
		{
			try {
				int max = P_ArrayListInfo.Count - VisibleRows;
				if ( value > max ) {
					value = max;
				}
				if ( value < 0 ) {
					value = 0;
				}
				P_TopRow = value;
				this.Invalidate();
			}catch(Exception exp){
				if ( Global.Debug > 0 ) MessageBox.Show("SetListFromScrollBar: "+exp.ToString());
			}
		}

		/// <summary>
		/// Each list of the player, the open one followed by its tracks.
		/// </summary>
		private void BuildRows()
		{
			ArrayList rows = new ArrayList();
			ArrayList lists = objMelrerelMusicPlayer.GetAutoListInfo();
			int current = objMelrerelMusicPlayer.CurrentPlayListIndex;
			bool tracksShown = false;
			for ( int i=0; i<lists.Count; i++ ) {
				rows.Add(lists[i]);
				if ( i == current ) {
					for ( int j=0; j<objMelrerelMusicPlayer.P_PlayList.Count; j++ ) {
						rows.Add(j);
					}
					tracksShown = true;
				}
			}
			if ( !tracksShown ) {
				for ( int j=0; j<objMelrerelMusicPlayer.P_PlayList.Count; j++ ) {
					rows.Add(j);
				}
			}
			P_ArrayListInfo = rows;
		}

		/// <summary>
		/// Sizes the scroll bar to the rows; it is enabled only when they do not fit.
		/// </summary>
		private void SetScrollBar()
		{
			int max = P_ArrayListInfo.Count - VisibleRows;
			if ( max < 1 ) {
				P_TopRow = 0;
				listScrollBar1.Value = 0;
				listScrollBar1.Maximum = 1;
				listScrollBar1.Enabled = false;
				return;
			}
			if ( P_TopRow > max ) {
				P_TopRow = max;
			}
			listScrollBar1.Value = P_TopRow;
			listScrollBar1.Maximum = max;
			listScrollBar1.Enabled = true;
		}

		/// <summary>
		/// Scrolls the least needed to bring row into view and moves the scroll bar with it.
		/// </summary>
		private void ShowRow(int row)
		{
			if ( row < 0 ) {
				return;
			}
			int old = P_TopRow;
			if ( row < P_TopRow ) {
				P_TopRow = row;
			}else if ( row >= P_TopRow + VisibleRows ) {
				P_TopRow = row - VisibleRows + 1;
			}
			SetTopRow(old);
		}

		private void SetTopRow(int old)
		{
			int max = P_ArrayListInfo.Count - VisibleRows;
			if ( P_TopRow > max ) {
				P_TopRow = max;
			}
			if ( P_TopRow < 0 ) {
				P_TopRow = 0;
			}
			if ( P_TopRow < old ) {
				listScrollBar1.scrollUp(P_TopRow);
			}else if ( P_TopRow > old ) {
				listScrollBar1.scrollDown(P_TopRow);
			}
			this.Invalidate();
		}

		private int GetRowOfTrack(int trackNum)
		{
			for ( int i=0; i<P_ArrayListInfo.Count; i++ ) {
				if ( P_ArrayListInfo[i] is int && (int)P_ArrayListInfo[i] == trackNum ) {
					return i;
				}
			}
			return -1;
		}

		private MusicInfo GetSelectMusicInfo()
		{
			int index = GetSelectIndex();
			if ( index >= 0 && index < objMelrerelMusicPlayer.P_PlayList.Count ) {
				return (MusicInfo)objMelrerelMusicPlayer.P_PlayList[index];
			}
			return null;
		}

		private void ShowSortedList()
		{
			try {
				MusicInfo selected = null;
				if ( P_SelectRow >= 0 && P_SelectRow < P_ArrayListInfo.Count && P_ArrayListInfo[P_SelectRow] is int ) {
					selected = P_SelectMusicInfo;
				}
				BuildRows();
				P_SelectRow = -1;
				if ( selected != null ) {
					P_SelectRow = GetRowOfTrack(objMelrerelMusicPlayer.P_PlayList.IndexOf(selected));
				}
				SetScrollBar();
				ShowRow(P_SelectRow);
				this.Invalidate();
			}catch(Exception exp){
				if ( Global.Debug > 0 ) MessageBox.Show("ShowSortedList: "+exp.ToString());
			}
		}

		private string GetRowText(object row)
		{
			if ( row is PlayListInfo ) {
				PlayListInfo pli = (PlayListInfo)row;
				if ( objMelrerelMusicPlayer.GetAutoListInfo().IndexOf(pli) == objMelrerelMusicPlayer.CurrentPlayListIndex ) {
					return string.Format("[-] {0} ({1})", pli.PlayListName, objMelrerelMusicPlayer.P_PlayList.Count);
				}
				return string.Format("[+] {0}", pli.PlayListName);
			}
			int index = (int)row;
			MusicInfo mi = (MusicInfo)objMelrerelMusicPlayer.P_PlayList[index];
			string name;
			if ( mi.MusicTitle.Length > 0 && mi.MusicArtist.Length > 0 ) {
				name = mi.MusicArtist + " - " + mi.MusicTitle;
			}else if ( mi.MusicTitle.Length > 0 ) {
				name = mi.MusicTitle;
			}else if ( mi.MusicFileName.Length > 0 ) {
				name = mi.MusicFileName;
			}else{
				name = Path.GetFileNameWithoutExtension(mi.MusicPath);
			}
			return string.Format("    {0}. {1}", index+1, name);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			try {
				Graphics g = e.Graphics;
				g.Clear(this.BackColor);
				if ( objMelrerelMusicPlayer == null ) {
					return;
				}
				int textWidth = listScrollBar1.Left - 2;
				StringFormat sfLeft = new StringFormat(StringFormatFlags.NoWrap);
				sfLeft.Trimming = StringTrimming.EllipsisCharacter;
				StringFormat sfRight = new StringFormat(StringFormatFlags.NoWrap);
				sfRight.Alignment = StringAlignment.Far;
				for ( int r = P_TopRow; r < P_ArrayListInfo.Count && r < P_TopRow + VisibleRows + 1; r++ ) {
					int y = (r - P_TopRow) * P_RowHeight;
					object row = P_ArrayListInfo[r];
					if ( r == P_SelectRow ) {
						using ( SolidBrush sb = new SolidBrush(Color.FromArgb(49, 106, 197)) ) {
							g.FillRectangle(sb, 0, y, textWidth, P_RowHeight);
						}
					}
					Color color = this.ForeColor;
					string time = "";
					if ( row is PlayListInfo ) {
						color = Color.FromArgb(120, 200, 255);
					}else{
						MusicInfo mi = (MusicInfo)objMelrerelMusicPlayer.P_PlayList[(int)row];
						time = mi.MusicTime;
						if ( (int)row == objMelrerelMusicPlayer.CurrentPlayNum ) {
							color = Color.FromArgb(255, 210, 60);
						}
					}
					using ( SolidBrush brush = new SolidBrush(color) ) {
						int timeWidth = 0;
						if ( time.Length > 0 ) {
							timeWidth = (int)g.MeasureString(time, this.Font).Width + 2;
							g.DrawString(time, this.Font, brush, new RectangleF(0, y + 1, textWidth, P_RowHeight), sfRight);
						}
						g.DrawString(GetRowText(row), this.Font, brush, new RectangleF(2, y + 1, textWidth - timeWidth - 2, P_RowHeight), sfLeft);
					}
				}
			}catch(Exception exp){
				if ( Global.Debug > 0 ) MessageBox.Show("OnPaint: "+exp.ToString());
			}
		}

		private void PlayListBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try {
				this.Focus();
				int row = P_TopRow + e.Y / P_RowHeight;
				if ( row >= 0 && row < P_ArrayListInfo.Count ) {
					P_SelectRow = row;
				}else{
					P_SelectRow = -1;
				}
				P_SelectMusicInfo = null;
				if ( objMelrerelMusicPlayer != null ) {
					P_SelectMusicInfo = GetSelectMusicInfo();
				}
				this.Invalidate();
				if ( e.Button == MouseButtons.Right && objMelrerelMusicPlayer != null ) {
					bool isTrack = GetSelectIndex() >= 0;
					menuPlay.Enabled = isTrack;
					menuEditInfo.Enabled = isTrack;
					menuEditName.Enabled = isTrack;
					menuDelete.Enabled = isTrack;
					SetListMenu();
					contextMenu1.Show(this, new Point(e.X, e.Y));
				}
			}catch(Exception exp){
				if ( Global.Debug > 0 ) MessageBox.Show("PlayListBox_MouseDown: "+exp.ToString());
			}
		}

		/// <summary>
		/// A track row plays that track; a list row opens that list.
		/// </summary>
		private void PlayListBox_DoubleClick(object sender, System.EventArgs e)
		{
			try {
				if ( objMelrerelMusicPlayer == null ) {
					return;
				}
				int index = GetSelectIndex();
				int listIndex = GetSelectListIndex();
				if ( index >= 0 ) {
					objMelrerelMusicPlayer.PlaySelectMusic(index);
				}else if ( listIndex >= 0 ) {
					objMelrerelMusicPlayer.OpenSelectPlayList(listIndex);
					P_SelectRow = listIndex;
					this.Invalidate();
				}
			}catch(Exception exp){
				if ( Global.Debug > 0 ) MessageBox.Show("PlayListBox_DoubleClick: "+exp.ToString());
			}
		}

		/// <summary>
		/// Three rows per notch, as the scroll bar's own wheel.
		/// </summary>
		private void PlayListBox_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try {
				if ( !IsScrollBarEnabled ) {
					return;
				}
				int old = P_TopRow;
				if ( e.Delta > 0 ) {
					P_TopRow -= 3;
				}else{
					P_TopRow += 3;
				}
				SetTopRow(old);
			}catch(Exception exp){
				if ( Global.Debug > 0 ) MessageBox.Show("PlayListBox_MouseWheel: "+exp.ToString());
			}
		}

		private void menuPlay_Click(object sender, System.EventArgs e)
		{
			try {
				int index = GetSelectIndex();
				if ( index >= 0 ) {
					objMelrerelMusicPlayer.PlaySelectMusic(index);
				}
			}catch(Exception exp){
				if ( Global.Debug > 0 ) MessageBox.Show("menuPlay_Click: "+exp.ToString());
			}
		}

		/// <summary>
		/// Edits the tags of the selected track; saved edits are written to the file by UpdateFile.
		/// </summary>
		private void menuEditInfo_Click(object sender, System.EventArgs e)
		{
			try {
				MusicInfo mi = GetSelectMusicInfo();
				if ( mi == null ) {
					return;
				}
				ModifyFileInfo mfi = new ModifyFileInfo(mi);
				mfi.ShowDialog(this);
				if ( mfi.HasChanged ) {
					if ( !P_ChangedList.Contains(mi) ) {
						P_ChangedList.Add(mi);
					}
					UpdateFile();
					this.Invalidate();
				}
				mfi.Dispose();
			}catch(Exception exp){
				if ( Global.Debug > 0 ) MessageBox.Show("menuEditInfo_Click: "+exp.ToString());
			}
		}

		/// <summary>
		/// Renames the selected track's file in its folder and saves the open list with the new
		/// path.
		/// </summary>
		private void menuEditName_Click(object sender, System.EventArgs e)
		{
			try {
				MusicInfo mi = GetSelectMusicInfo();
				if ( mi == null ) {
					return;
				}
				string oldPath = mi.MusicPath;
				string folder = Path.GetDirectoryName(oldPath);
				string ext = Path.GetExtension(oldPath);
				ModifyFileName mfn = new ModifyFileName(Path.GetFileNameWithoutExtension(oldPath), folder, ext);
				mfn.ShowDialog(this);
				string newName = mfn.newTextFileName;
				bool changed = mfn.HasChanged;
				mfn.Dispose();
				if ( !changed || newName.Length == 0 ) {
					return;
				}
				if ( !newName.ToLower().EndsWith(ext.ToLower()) ) {
					newName += ext;
				}
				string newPath = Path.Combine(folder, newName);
				if ( newPath == oldPath ) {
					return;
				}
				if ( File.Exists(newPath) ) {
					MessageBox.Show(Global.Text_FilenameDuplicated, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				File.Move(oldPath, newPath);
				mi.MusicPath = newPath;
				mi.MusicFileName = Path.GetFileNameWithoutExtension(newPath);
				if ( objMelrerelMusicPlayer.MusicInfoSL.Contains(oldPath) ) {
					objMelrerelMusicPlayer.MusicInfoSL.Remove(oldPath);
				}
				objMelrerelMusicPlayer.MusicInfoSL[newPath] = mi;
				objMelrerelMusicPlayer.UpdatePlayList();
				this.Invalidate();
			}catch(Exception exp){
				if ( Global.Debug > 0 ) MessageBox.Show("menuEditName_Click: "+exp.ToString());
			}
		}

		/// <summary>
		/// Removes the selected track from the open list (the file stays) and saves the list.
		/// </summary>
		private void menuDelete_Click(object sender, System.EventArgs e)
		{
			try {
				MusicInfo mi = GetSelectMusicInfo();
				if ( mi == null ) {
					return;
				}
				int index = GetSelectIndex();
				DeleteFile df = new DeleteFile(mi.MusicFileName);
				DialogResult ret = df.ShowDialog(this);
				df.Dispose();
				if ( ret != DialogResult.Yes ) {
					return;
				}
				objMelrerelMusicPlayer.DelFile(index);
				objMelrerelMusicPlayer.UpdatePlayList();
				P_SelectRow = -1;
				P_SelectMusicInfo = null;
				RefreshList();
			}catch(Exception exp){
				if ( Global.Debug > 0 ) MessageBox.Show("menuDelete_Click: "+exp.ToString());
			}
		}

		/// <summary>
		/// An item of the "open playlist" submenu opens that list.
		/// </summary>
		private void menuListItem_Click(object sender, System.EventArgs e)
		{
			try {
				int listIndex = ((MenuItem)sender).Index;
				objMelrerelMusicPlayer.OpenSelectPlayList(listIndex);
			}catch(Exception exp){
				if ( Global.Debug > 0 ) MessageBox.Show("menuListItem_Click: "+exp.ToString());
			}
		}
	}
}
