using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LormeVik.INI
{
	/// <summary>
	/// Reads and writes a settings file in the classic INI text format
	/// ([section] lines followed by key=value lines). Every call goes to the file itself.
	/// </summary>
	public class INIFile
	{
		private string path;
		private static object fileLock = new object();

		/// <summary>
		/// INIFile Constructor.
		/// </summary>
		public INIFile(string INIPath)
		{
			path = INIPath;
		}

		/// <summary>
		/// Write Data to the INI File; the file and the section are created when missing.
		/// </summary>
		public void IniWriteValue(string Section, string Key, string Value)
		{
			try
			{
				lock(fileLock)
				{
					ArrayList lines = new ArrayList();
					if(File.Exists(this.path))
					{
						lines.AddRange(File.ReadAllLines(this.path, Encoding.UTF8));
					}

					string newLine = Key + "=" + (Value == null ? "" : Value);
					int sectionLine = -1;
					int lastLineOfSection = -1;
					for(int i = 0; i < lines.Count; i++)
					{
						string line = ((string)lines[i]).Trim();
						if(line.StartsWith("[") && line.EndsWith("]"))
						{
							if(sectionLine >= 0)
							{
								break;
							}
							if(string.Compare(line.Substring(1, line.Length - 2).Trim(), Section, true) == 0)
							{
								sectionLine = i;
								lastLineOfSection = i;
							}
						}
						else if(sectionLine >= 0)
						{
							if(line.Length > 0)
							{
								lastLineOfSection = i;
							}
							int pos = line.IndexOf('=');
							if(pos > 0 && string.Compare(line.Substring(0, pos).Trim(), Key, true) == 0)
							{
								lines[i] = newLine;
								File.WriteAllLines(this.path, (string[])lines.ToArray(typeof(string)), new UTF8Encoding(false));
								return;
							}
						}
					}

					if(sectionLine < 0)
					{
						lines.Add("[" + Section + "]");
						lines.Add(newLine);
					}
					else
					{
						lines.Insert(lastLineOfSection + 1, newLine);
					}
					File.WriteAllLines(this.path, (string[])lines.ToArray(typeof(string)), new UTF8Encoding(false));
				}
			}
			catch(Exception exp)
			{
				if(Global.Debug > 0)
				{
					MessageBox.Show("IniWriteValue: " + exp.ToString());
				}
			}
		}

		/// <summary>
		/// Read Data Value From the INI File; "" when the file, section or key is missing.
		/// </summary>
		public string IniReadValue(string Section, string Key)
		{
			try
			{
				lock(fileLock)
				{
					if(!File.Exists(this.path))
					{
						return "";
					}

					bool inSection = false;
					string[] lines = File.ReadAllLines(this.path, Encoding.UTF8);
					for(int i = 0; i < lines.Length; i++)
					{
						string line = lines[i].Trim();
						if(line.StartsWith("[") && line.EndsWith("]"))
						{
							inSection = string.Compare(line.Substring(1, line.Length - 2).Trim(), Section, true) == 0;
						}
						else if(inSection)
						{
							int pos = line.IndexOf('=');
							if(pos > 0 && string.Compare(line.Substring(0, pos).Trim(), Key, true) == 0)
							{
								return line.Substring(pos + 1).Trim();
							}
						}
					}
				}
			}
			catch(Exception exp)
			{
				if(Global.Debug > 0)
				{
					MessageBox.Show("IniReadValue: " + exp.ToString());
				}
			}
			return "";
		}
	}
}
