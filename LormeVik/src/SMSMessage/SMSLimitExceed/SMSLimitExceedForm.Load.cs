using System;
using System.Windows.Forms;

namespace LormeVik.SMSMessage.SMSLimitExceed
{
	public partial class SMSLimitExceedForm
	{
		/// <summary>
		/// Loads the pictures, wires the handlers and shows the number of words and of SMS.
		/// </summary>
		private void SMSLimitExceedForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				loadImages();
				loadEventHandlers();
				picBoxConfirmBtn.Image = imgConfirmBtn;
				labelNoOfWords.Text = intNumOfWords.ToString();
				labelNumOfSMSMessage.Text = intNumOfSMSMessage.ToString();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("SMSLimitExceedForm_Load: " + exp.ToString());
			}
		}
	}
}
