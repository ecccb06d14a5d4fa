using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LormeVik.IM.Data
{
	/// <summary>
	/// The records of one contact in the history file, in file order, as IMHistory.MESSAGE:
	/// firstline is the header line, content the body as stored (one char per byte).
	/// </summary>
	public class IMDataManager
	{
		private string sender = "";
		private ArrayList imDataList = new ArrayList();

		public string getSender()
		{
			return this.sender;
		}

		public IList getIMDataList()
		{
			return this.imDataList;
		}

		/// <summary>
		/// Adds the records of sender found in the plain history bytes. Every record whose first
		/// field is the sender counts, as IMDeleteBtnCell counts them when it deletes a row.
		/// </summary>
		public void loadIMFile(string sender, byte[] data)
		{
			try
			{
				this.sender = sender;
				if (data == null || sender.Length < 1)
				{
					return;
				}
				string[] records = Regex.Split(Encoding.GetEncoding("iso-8859-1").GetString(data), Global.DELIMITERSTRING);
				foreach (string record in records)
				{
					if (Global.removeAreaCode(record.Split(',')[0]) != sender)
					{
						continue;
					}
					IMHistory.MESSAGE m = new IMHistory.MESSAGE();
					int newlinepos = record.IndexOf("\n");
					m.firstline = newlinepos < 0 ? record : record.Substring(0, newlinepos);
					m.content = newlinepos < 0 ? "" : record.Substring(newlinepos + 1);
					string[] header = m.firstline.Split(',');
					m.mobileNo = header.Length > 1 ? header[1] : "";
					m.receiveTime = header.Length > 2 ? header[2] : "";
					this.imDataList.Add(m);
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("loadIMFile: " + exp.ToString());
			}
		}
	}
}
