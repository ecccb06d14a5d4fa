/*
 * Shows a clickable picture that swaps among three embedded images as the mouse moves over it,
 * presses and leaves, and opens an address from Global when a mouse button is released. The
 * constructor uses Global.clientLocation to choose both the image set and the address. Its
 * argument chooses one of three screen positions. In chargeNotesImg, entry 0 is the resting
 * picture, 1 is shown while the pointer moves over the control and 2 while it is pressed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
namespace LormeVik.Library.ChargeNotes
{
    /// <summary>
    /// Summary description for ChargeNotes.
    /// </summary>
    public class ChargeNotes : PictureBox
    {
        /*********Charge begin*******/
        private System.Drawing.Image[] chargeNotesImg = new System.Drawing.Image[3];
        /// <summary>
        /// i picks the position: 1 uses Location_ChargeNotes1, 2 uses Location_ChargeNotes2, and
        /// any other value, such as 0 or 5, falls through to Location_ChargeNotes3.
        /// </summary>
        public ChargeNotes(int i)
        {

            // Only a value of exactly 1 loads the first set; every other value loads the
            // CN-suffixed resources. If a named resource is absent, GetManifestResourceStream
            // returns null, FromStream throws and construction fails.
            if (Global.clientLocation == 1)
            {
                chargeNotesImg[0] = System.Drawing.Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.chargenotes.gif"));
                chargeNotesImg[1] = System.Drawing.Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.chargenotesOver.gif"));
                chargeNotesImg[2] = System.Drawing.Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.chargenotesDown.gif"));
            }
            else
            {
                chargeNotesImg[0] = System.Drawing.Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.chargenotesCN.gif"));
                chargeNotesImg[1] = System.Drawing.Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.chargenotesCNOver.gif"));
                chargeNotesImg[2] = System.Drawing.Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.chargenotesCNDown.gif"));
            }
            // The box takes the resting image's width and height once; later image swaps do not
            // resize it.
            this.Size = new System.Drawing.Size(chargeNotesImg[0].Width, chargeNotesImg[0].Height);
            this.Name = "chargeNotes";
            this.Image = chargeNotesImg[0];
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Visible = true;
            if (i == 1)
            {
                this.Location = Global.Location_ChargeNotes1;
            }
            else if (i == 2)
            {
                this.Location = Global.Location_ChargeNotes2;
            }
            else
            {
                this.Location = Global.Location_ChargeNotes3;
            }

            this.MouseLeave += new System.EventHandler(this.chargeNotes_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chargeNotes_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chargeNotes_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chargeNotes_MouseUp);

        }

        private void chargeNotes_MouseLeave(object sender, EventArgs e)
        {
            this.Image = chargeNotesImg[0];
        }

        private void chargeNotes_MouseMove(object sender, MouseEventArgs e)
        {
            this.Image = chargeNotesImg[1];
        }

        private void chargeNotes_MouseDown(object sender, MouseEventArgs e)
        {
            this.Image = chargeNotesImg[2];
        }

        /// <summary>
        /// Fires on release of any mouse button and uses the same clientLocation test as the
        /// constructor. The picture stays on the pressed entry until the next move or leave event.
        /// </summary>
        private void chargeNotes_MouseUp(object sender, MouseEventArgs e)
        {
       
            if (Global.clientLocation == 1)
            {
                Process.Start(Global.URL_BuycreditHK);
            }
            else
            {
                Process.Start(Global.URL_BuycreditCQ);
            }
        }

        /*********Charge end*********/

    }
}
