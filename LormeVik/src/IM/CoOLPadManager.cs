/*
 * Keeps one chat pad per contact in a sorted list keyed by the owner string. The first request
 * creates a pad, and later requests refresh its contact text. Status images go only to pads
 * already in the list. close only drops list entries, while closeAll hides every pad before
 * emptying the list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.IM
{
	/// <summary>
	/// CoOLPadManager.
	/// </summary>
	public class CoOLPadManager
	{
		#region Data Member

		/// <summary>
		/// Key is the owner string (client@server) and the value is its CoOLPad; keys are unique,
		/// so there is at most one pad per contact.
		/// </summary>
		public SortedList CoOLPads ;

		#endregion

		/// <summary>
		/// Constructor 
		/// </summary>
		public CoOLPadManager()
		{
			CoOLPads = new SortedList();
		}

		/// <summary>
		/// get CoOLPad
		/// </summary>
		public CoOLPad getCoOLPadObject(String owner, String name) {
			try {
				if (!CoOLPads.Contains(owner)) {
					CoOLPad cp = new CoOLPad(owner, name);
					CoOLPads.Add(owner, cp);
				}
				else {
					// A pad already open shows the contact's new text at once, even the active one,
					// which is neither flashed nor activated again.
					((CoOLPad) CoOLPads[owner]).loadFriendText();
				}
				// Both branches leave the owner's pad in the list, so this lookup finds it; any
				// exception returns null instead.
				return (CoOLPad) CoOLPads[owner];
			}
			catch (Exception e) {
				if (Global.Debug>0) MessageBox.Show("getCoOLPadObject: " + e.ToString());
				return null;
			}
		}

		/// <summary>
		/// change status
		/// </summary>
		public void changeStatus(String mobileNo, Image img) {
			try {
				// A number with no open pad is ignored.
				if (CoOLPads.Contains(mobileNo)) {
					CoOLPad cp = (CoOLPad)CoOLPads[mobileNo];
					cp.picBoxIcon.Image = img;
				}
			}
			catch(Exception e) {
				if (Global.Debug>0) MessageBox.Show("changeStatus: " + e.ToString());
			}
		}


		/// <summary>
		/// only close from hashtable, not actually windows closing
		/// </summary>
		/// <param name="owner"> client@server </param>
		public void close(String owner)
		{
			if (owner==null) return;
			if (CoOLPads.Contains(owner)) {
				CoOLPads.Remove(owner);
			}
		}

		/// <summary>
		/// only close from hashtable, not actually windows closing
		/// </summary>
		public void closeAll()
		{
			try	{
				// Every pad is hidden before the list is cleared, so no listed pad stays visible
				// after its entry is gone.
				for (int i=0; i<CoOLPads.Count ; i++) {
					((CoOLPad)CoOLPads.GetByIndex(i)).Visible = false;
				}
				CoOLPads.Clear();
			}
			catch (Exception e) {
				if (Global.Debug>0) MessageBox.Show("closeAll: " + e.ToString());
			}
		}


	}
}
