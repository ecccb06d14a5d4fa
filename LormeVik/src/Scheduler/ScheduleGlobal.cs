/*
 * Keeps a shared sorted list of schedule entries loaded from the server, plus static helpers that
 * turn raw schedule fields into grid cell text or brushes. loadScheduleFromServer fills
 * scheduleDataList, creating the shared Global.ccp2 protocol object first if it does not exist
 * yet. Each display helper takes one raw field (a day bitmask, type flags, a repeat code or a
 * timestamp string) and returns a display value. Every helper catches exceptions and falls back to
 * an empty string or a fixed brush. displayRepeatCellString relies on
 * convertRepeatCellIndexIntoRepeatComboBoxIndex to pick its text from Global.calendarString.
 */
using System;
using System.Collections;

namespace LormeVik.Scheduler
{
	public class ScheduleGlobal
	{
		/// <summary>
		/// Each successful load replaces this list as a whole, and a failed load leaves the
		/// previous list in place.
		/// </summary>
		public static SortedList scheduleDataList = new SortedList();

		public ScheduleGlobal()
		{
		}

		public static void loadScheduleFromServer()
		{
			try
			{				
				// The protocol object is created on first use and then reused by later loads.
				if (Global.ccp2 == null) 
				{ 
					Global.ccp2 = new CooLProtocol1(); 
				}
				scheduleDataList = Global.ccp2.getScheduleList();
			}
			catch (Exception e)
			{
				// Errors are shown only when Global.Debug is above zero; otherwise they are
				// ignored and scheduleDataList is left unchanged.
				if (Global.Debug > 0)
				{
                    System.Windows.Forms.MessageBox.Show("loadScheduleFromServer: " + e.ToString());
				}
			}
		}

		/// <summary>
		/// intDow is a bitmask in which bit value 1 is Monday and 64 is Sunday, and higher bits are
		/// ignored. Each set day's text loses its first two characters, and the names are joined
		/// with commas from Monday to Sunday. An input of 0 returns an empty string.
		/// </summary>
		public static string displayDOWCellString(int intDow)
		{
			string cellString = string.Empty;
			string display = string.Empty;
			try
			{
				int counter = 0;
				if ((intDow & 1) == 1)
				{
					cellString = Global.Text_Monday.Substring(2);
					counter++;
				}
				if ((intDow & 2) == 2)
				{
					if (counter > 0)
					{
						cellString += ",";
						cellString += Global.Text_Tuesday.Substring(2);
					}
					else
					{
						cellString = Global.Text_Tuesday.Substring(2);
					}
					counter++;
				}
				if ((intDow & 4) == 4)
				{
					if (counter > 0)
					{
						cellString += ",";
						cellString += Global.Text_Wednesday.Substring(2);
					}
					else
					{
						cellString = Global.Text_Wednesday.Substring(2);
					}
					counter++;
				}
				if ((intDow & 8) == 8)
				{
					if (counter > 0)
					{
						cellString += ",";
						cellString += Global.Text_Thursday.Substring(2);
					}
					else
					{
						cellString = Global.Text_Thursday.Substring(2);
					}
					counter++;
				}
				if ((intDow & 16) == 16)
				{
					if (counter > 0)
					{
						cellString += ",";
						cellString += Global.Text_Friday.Substring(2);
					}
					else
					{
						cellString = Global.Text_Friday.Substring(2);
					}
					counter++;
				}
				if ((intDow & 32) == 32)
				{
					if (counter > 0)
					{
						cellString += ",";
						cellString += Global.Text_Saturday.Substring(2);
					}
					else
					{
						cellString = Global.Text_Saturday.Substring(2);
					}
					counter++;
				}
				if ((intDow & 64) == 64)
				{
					if (counter > 0)
					{
						cellString += ",";
						cellString += Global.Text_Sunday.Substring(2);
					}
					else
					{
						cellString = Global.Text_Sunday.Substring(2);
					}
					counter++;
				}
				
				// When more than four days are set, a newline goes after the fourth name so the
				// cell wraps. For example, 31 (Monday to Friday) gives the first four names joined
				// by commas, then ",\n", then the fifth. This relies on the day texts containing
				// no commas of their own.
				if (counter > 4)
				{
					string [] str = cellString.Split(',');
					display += str[0];
					for (int i = 1; i < str.Length; i++)
					{
						display += ",";
						if (i == 4)
						{
							display += "\n";
						}
						display += str[i];
					}
				}
				else
					display = cellString;
			}
			catch
			{
				// For example, a day text shorter than two characters makes Substring throw, and
				// the whole cell becomes empty.
				display = string.Empty;
			}
			return display;
		}

		public static System.Drawing.Brush displayTypeCellColor(int type)
		{
			System.Drawing.Brush color = System.Drawing.Brushes.DarkOrange;
			try
			{
				// The flags are checked in priority order, so bit 1 (green) beats bit 2 (gray),
				// which beats bit 4 (red). For example, a type of 6 gives gray, and a type with
				// none of these bits keeps dark orange.
				if ((type & 1) == 1)
				{
					color = System.Drawing.Brushes.Green;
				}
				else if ((type & 2) == 2)
				{
					color = System.Drawing.Brushes.Gray;
				}
				else if ((type & 4) == 4)
				{
					color = System.Drawing.Brushes.Red;
				}
			}
			catch
			{
				color = System.Drawing.Brushes.Black;
			}
			return color;
		}

		public static string displayTypeCellString(int type)
		{
			string cellString = string.Empty;
			try
			{
				// Only bit 32 matters here, and any other combination gives an empty string.
				if ((type & 32) == 32)
				{
					cellString = Global.Text_SMS;
				}
			}
			catch
			{
				cellString = string.Empty;
			}
			return cellString;
		}

		/// <summary>
		/// Maps repeat codes 0 to 30 onto combo-box positions, and the mapping is not the identity.
		/// Codes 7, 14 and 30 move to positions 2, 3 and 4, and the other codes shift to leave
		/// those slots free, so 8 gives 11. Positions 10 and 17 are never produced. Any code
		/// outside 0 to 30 returns -1.
		/// </summary>
		public static int convertRepeatCellIndexIntoRepeatComboBoxIndex(int seRepeat)
		{
			int repeatIndex = -1;
			try
			{
				if (seRepeat == 0)
				{
					repeatIndex = 0;
				}
				else if (seRepeat == 1)
				{
					repeatIndex = 1;
				}
				else if (seRepeat == 2)
				{
					repeatIndex = 5;
				}
				else if (seRepeat == 3)
				{
					repeatIndex = 6;
				}
				else if (seRepeat == 4)
				{
					repeatIndex = 7;
				}
				else if (seRepeat == 5)
				{
					repeatIndex = 8;
				}
				else if (seRepeat == 6)
				{
					repeatIndex = 9;
				}
				else if (seRepeat == 7)
				{
					repeatIndex = 2;
				}
				else if (seRepeat == 8)
				{
					repeatIndex = 11;
				}
				else if (seRepeat == 9)
				{
					repeatIndex = 12;
				}
				else if (seRepeat == 10)
				{
					repeatIndex = 13;
				}
				else if (seRepeat == 11)
				{
					repeatIndex = 14;
				}
				else if (seRepeat == 12)
				{
					repeatIndex = 15;
				}
				else if (seRepeat == 13)
				{
					repeatIndex = 16;
				}
				else if (seRepeat == 14)
				{
					repeatIndex = 3;
				}
				else if (seRepeat == 15)
				{
					repeatIndex = 18;
				}
				else if (seRepeat == 16)
				{
					repeatIndex = 19;
				}
				else if (seRepeat == 17)
				{
					repeatIndex = 20;
				}
				else if (seRepeat == 18)
				{
					repeatIndex = 21;
				}
				else if (seRepeat == 19)
				{
					repeatIndex = 22;
				}
				else if (seRepeat == 20)
				{
					repeatIndex = 23;
				}
				else if (seRepeat == 21)
				{
					repeatIndex = 24;
				}
				else if (seRepeat == 22)
				{
					repeatIndex = 25;
				}
				else if (seRepeat == 23)
				{
					repeatIndex = 26;
				}
				else if (seRepeat == 24)
				{
					repeatIndex = 27;
				}
				else if (seRepeat == 25)
				{
					repeatIndex = 28;
				}
				else if (seRepeat == 26)
				{
					repeatIndex = 29;
				}
				else if (seRepeat == 27)
				{
					repeatIndex = 30;
				}
				else if (seRepeat == 28)
				{
					repeatIndex = 31;
				}
				else if (seRepeat == 29)
				{
					repeatIndex = 32;
				}
				else if (seRepeat == 30)
				{
					repeatIndex = 4;
				}
			}
			catch
			{
			}
			return repeatIndex;
		}

		public static string displayRepeatCellString(int intRepeat)
		{
			string repeat = string.Empty;
			try
			{
				// A result of -1, or an index past the end of calendarString, makes the array
				// lookup throw, and the catch turns that into an empty string.
				int repeatIndex = convertRepeatCellIndexIntoRepeatComboBoxIndex(intRepeat);
				string [] repeatStrings = Global.calendarString;
				repeat = repeatStrings[repeatIndex];
			}
			catch
			{
				repeat = string.Empty;
			}
			return repeat;					
		}

		public static string displayStartTimeString(string startTime)
		{
			string sTime = String.Empty;
			try
			{
				// Drops the last three characters, then turns spaces into newlines so the parts
				// stack in the cell. A null input or one shorter than three characters throws and
				// gives an empty string.
				string temp = startTime.Substring(0, startTime.Length - 3);
				sTime = temp.Replace(" ", "\n");
			}
			catch
			{
				sTime = String.Empty;
			}
			return sTime;
		}

		public static string displayExpiryString(string endTime)
		{
			string sExpiry = String.Empty;
			try
			{
				// Keeps only the first 11 characters, so any input shorter than 11 characters ends
				// up as an empty string.
				string temp = endTime.Substring(0, 11);
				sExpiry = temp.Replace(" ", "\n");
			}
			catch
			{
				sExpiry = String.Empty;
			}
			return sExpiry;
		}

		public static string displayLastSentCellString(string lastSent)
		{
			string sLastSent = String.Empty;
			try
			{
				// Uses the same trimming rule as displayStartTimeString.
				string temp = lastSent.Substring(0, lastSent.Length - 3);
				sLastSent = temp.Replace(" ", "\n");
			}
			catch
			{
				sLastSent = String.Empty;
			}
			return sLastSent;
		}

		public static string displayNextSentCellString(string nextSent)
		{
			string sNextSent = String.Empty;
			try
			{
				// Uses the same trimming rule as displayStartTimeString.
				string temp = nextSent.Substring(0, nextSent.Length - 3);
				sNextSent = temp.Replace(" ", "\n");
			}
			catch
			{
				sNextSent = String.Empty;
			}
			return sNextSent;
		}

	}
}
