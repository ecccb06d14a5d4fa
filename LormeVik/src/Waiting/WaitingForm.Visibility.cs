namespace LormeVik.Waiting
{
    using System;
    using System.Windows.Forms;

    public partial class WaitingForm
    {
        private System.Threading.Thread shownBy;

        /// <summary>
        /// The workers that end a wait hide the form from their own thread; the wait is ended
        /// on the thread that shows the form instead, once its window is there.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            if (value)
            {
                this.shownBy = System.Threading.Thread.CurrentThread;
            }
            else if (this.shownBy != null && this.shownBy != System.Threading.Thread.CurrentThread)
            {
                while (!base.IsHandleCreated)
                {
                    System.Threading.Thread.Sleep(10);
                }
                base.Invoke(new MethodInvoker(this.endWait));
                return;
            }
            base.SetVisibleCore(value);
        }

        /// <summary>
        /// Ends the modal wait (ShowDialog then hides the form), or hides a form shown without one.
        /// </summary>
        private void endWait()
        {
            if (base.Modal)
                base.DialogResult = DialogResult.Cancel;
            else
                base.Hide();
        }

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
