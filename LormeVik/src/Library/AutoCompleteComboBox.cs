using System;
using System.Windows.Forms;

namespace LormeVik.Library
{
	/// <summary>
	/// The ComboBox of the find and replace texts; the entries used before are its items.
	/// </summary>
	public class AutoCompleteComboBox : System.Windows.Forms.ComboBox
	{
		public AutoCompleteComboBox() : base()
		{
		}
	}
}
