using System;
using System.Text.RegularExpressions;

namespace LormeVik.WallPaperForm
{
	/// <summary>
	/// Checks on the values typed into the wallpaper editor's dialogs.
	/// </summary>
	public class Validation
	{
		/// <summary>
		/// True for a whole or decimal number with an optional sign, such as "15", "-7" or "12.5".
		/// </summary>
		public static bool IsNumber(string strNumber)
		{
			if (strNumber == null)
				return false;
			return Regex.IsMatch(strNumber, @"^[-+]?[0-9]+(\.[0-9]+)?$");
		}
	}
}
