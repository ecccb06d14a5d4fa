using System;
using System.Drawing;
using System.Windows.Forms;
using LormeVik.Library;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;
using LormeVik.IM.Data;

namespace LormeVik.IM
{
	public partial class IMHistory
	{
		private IMDataManager imDataManager;

		/// <summary>
		/// The history window of one contact.
		/// </summary>
		/// <param name="mobileNo">the contact's number</param>
		/// <param name="nickname">the name shown at the top</param>
		public IMHistory(string mobileNo, string nickname)
		{
			InitializeComponent();
			this.sender = mobileNo;
			this.labelInfo.Text = nickname;
		}

		private void IMHistory_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.addrBookData = (AddrBookData)AddrBookGlobal.addrBookDataList[this.sender];
				if (this.addrBookData != null)
				{
					this.checkBoxSaveHistory.Checked = this.addrBookData.SaveHistory == 1;
				}
				this.MinimumSize = this.Size;
				this.MaximumSize = SystemInformation.VirtualScreen.Size;

				loadImages();
				loadEventHandlers();
				addToolTips();
				restoreFormSize("IMHistoryWidth" + Global.mobileNo, "IMHistoryHeight" + Global.mobileNo);
				restoreLocation(this, "IMHistoryX" + Global.mobileNo, "IMHistoryY" + Global.mobileNo);

				byte[] bytes = Common.DecryptFileBytes(Global.imAdmin.mesgFile, Global.encryptionPassword);
				Global.imAdmin.byteToMesgArray(bytes, true, this.sender);
				IMChatAppend();

				// one row per record of this contact, each with its delete cell
				this.imDataManager = new IMDataManager();
				this.imDataManager.loadIMFile(this.sender, bytes);
				new IMDataGridManager(this.dataGridHistory, this.imDataManager).addRowList();
				this.dataGridHistory.DataSourceChanged += new EventHandler(this.dataGridHistory_DataSourceChanged);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("IMHistory_Load: " + exp.ToString());
			}
		}

		/// <summary>
		/// After the delete cell has rewritten the history file and refilled the grid, the text
		/// shows the records that are left.
		/// </summary>
		private void dataGridHistory_DataSourceChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (this.dataGridHistory.DataSource == null)
				{
					return;
				}
				string block = "";
				foreach (MESSAGE m in this.imDataManager.getIMDataList())
				{
					block += (block.Length > 0 ? Global.DELIMITERSTRING : "") + m.firstline + "\n" + m.content;
				}
				Global.imAdmin.mesgSL[this.sender] = block;
				this.richTextBox1.Clear();
				IMChatAppend();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("dataGridHistory_DataSourceChanged: " + exp.ToString());
			}
		}
	}
}
