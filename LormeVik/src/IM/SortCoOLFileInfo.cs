/*
 * Compares two CoOLFileInfo entries for sorting by date string (key 2), file size (key 3) or, for
 * any other key, case-insensitive file name, breaking ties by sender.
 */
using System;
using System.Collections;

namespace LormeVik.IM
{
	/// <summary>
	/// Orders CoOLFileInfo by name (1), date (2) or size (3), ascending or descending.
	/// </summary>
	public class SortCoOLFileInfo : IComparer
	{
		private int key;
		private bool asc;

		public SortCoOLFileInfo(int key, bool asc)
		{
			this.key = key;
			this.asc = asc;
		}

		public int Compare(object x, object y)
		{
			CoOLFileInfo a = (CoOLFileInfo) x;
			CoOLFileInfo b = (CoOLFileInfo) y;
			int result;
			if (key == 2)
				result = string.CompareOrdinal(a.dateTime, b.dateTime);
			else if (key == 3)
				result = a.fileSize.CompareTo(b.fileSize);
			else
				result = string.Compare(a.fileName, b.fileName, true);
			if (result == 0)
				result = string.Compare(a.sender, b.sender, true);
			// Descending order flips the sign, so the sender tie-break reverses too.
			return asc ? result : -result;
		}
	}
}
