namespace LormeVik.Waiting
{
    using System;
    using System.Windows.Forms;

    public partial class WaitingForm
    {
        private void WaitingForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.loadImages();
                this.loadEventHandlers();
                this.setTransparentWindows();
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("WaitingForm_Load: " + exp.ToString());
                }
            }
        }
    }
}
