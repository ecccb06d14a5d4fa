/*
 * Shows the files of a folder as a paged grid of twelve picture buttons in three rows of four,
 * with first, previous, next, last and home controls below the grid. Each time the panel is shown
 * or hidden, it lists the folder into filename, goes back to page 1 and calls refreshData.
 * refreshData loads the current page's images into the buttons and records each button's file in
 * realFilename. The paging handlers change pageNumber and call refreshData again, and a click on a
 * picture passes that button's recorded path to diyDialog. StarPanel_Load must fill buttonArray
 * before refreshData runs, because refreshData picks buttons from it by position.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

using LormeVik.Library.CoolButton;
using LormeVik.DIYDialog;

namespace LormeVik.ContentPanels.Wallpaper {
    /// <summary>
    /// Defines the StarPanel class which displays StarPanel.
    /// </summary>
    public class StarPanel : System.Windows.Forms.UserControl {
        /// <summary>
        /// The twelve picture buttons sit at x 0, 136, 272 and 408 and at y 0, 192 and 384. They
        /// are numbered left to right, then top to bottom, so coolButton5 is in row 2, column 2.
        /// </summary>
        private LormeVik.Library.CoolButton.CoolButton coolButton6;
        private LormeVik.Library.CoolButton.CoolButton coolButton5;
        private LormeVik.Library.CoolButton.CoolButton coolButton4;
        private LormeVik.Library.CoolButton.CoolButton coolButton3;
        private LormeVik.Library.CoolButton.CoolButton coolButton2;
        private LormeVik.Library.CoolButton.CoolButton coolButton1;
        private LormeVik.Library.CoolButton.CoolButton coolButton0;
        private LormeVik.Library.CoolButton.CoolButton coolButton7;
        /// <summary>
        /// The paging handlers write pageNumber into this box after each move.
        /// </summary>
        private System.Windows.Forms.TextBox pageTextBox;
        /// <summary>
        /// Has only an OriginalImage and no click handler, and pageTextBox lies within its bounds
        /// in controlPanel, so it draws the backdrop behind the page number.
        /// </summary>
        private LormeVik.Library.CoolButton.CoolButton pageNoBGCoolButton;
        private LormeVik.Library.CoolButton.CoolButton lastCoolButton;
        private LormeVik.Library.CoolButton.CoolButton nextCoolButton;
        private LormeVik.Library.CoolButton.CoolButton previousCoolButton;
        /// <summary>
        /// Holds full paths from Directory.GetFiles of dir. It stays null until the panel's
        /// visibility first changes, and the next and last handlers read its Length.
        /// </summary>
        private string[] filename;
        private System.Windows.Forms.Panel controlPanel;
        private LormeVik.Library.CoolButton.CoolButton coolButton8;
        private LormeVik.Library.CoolButton.CoolButton coolButton9;
        private LormeVik.Library.CoolButton.CoolButton coolButton10;
        private LormeVik.Library.CoolButton.CoolButton coolButton11;
        private LormeVik.Library.CoolButton.CoolButton firstCoolButton;
        private LormeVik.Library.CoolButton.CoolButton homeCoolButton;

        //keep track of the page number
        private int pageNumber = 1;

        //button array
        private ArrayList buttonArray = new ArrayList();
        
        //record the real file name
        ArrayList realFilename = new ArrayList();

        /// <summary>
        /// The owner must assign this before any thumbnail is clicked, since the click handlers
        /// call it directly.
        /// </summary>
        public DIYFormDialog diyDialog = null;

        /// <summary>
        /// Scanned with Directory.GetFiles on every visibility change. Every file found is loaded
        /// as a thumbnail image.
        /// </summary>
        public string dir = "";
        #region Clean up
        /// <summary>
        /// Constructor.
        /// </summary>
        public StarPanel() {
            //initialize the component panel
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Components are disposed only on a call through Dispose(), not from the finalizer;
            // the base call below runs in both cases.
            if (disposing) {
                if (components != null) { 
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Places every control at fixed coordinates and loads each button's images by name from
        /// StarPanel's resources. The panel is 552 by 592, and the control strip fills its last 32
        /// pixels from y 560.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StarPanel));
            this.coolButton6 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton5 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton4 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton3 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton2 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton1 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton0 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton7 = new LormeVik.Library.CoolButton.CoolButton();
            this.controlPanel = new System.Windows.Forms.Panel();
            this.homeCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.pageTextBox = new System.Windows.Forms.TextBox();
            this.pageNoBGCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.firstCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.lastCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.nextCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.previousCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton8 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton9 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton10 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton11 = new LormeVik.Library.CoolButton.CoolButton();
            this.controlPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // coolButton6
            // 
            this.coolButton6.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton6.BorderImage")));
            this.coolButton6.DisableImage = null;
            this.coolButton6.EnableBtn = true;
            this.coolButton6.Location = new System.Drawing.Point(272, 192);
            this.coolButton6.MouseDownImage = null;
            this.coolButton6.MouseOverImage = null;
            this.coolButton6.Name = "coolButton6";
            this.coolButton6.OriginalImage = null;
            this.coolButton6.Size = new System.Drawing.Size(133, 161);
            this.coolButton6.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton6.TabIndex = 15;
            this.coolButton6.Click += new System.EventHandler(this.coolButton6_Click);
            // 
            // coolButton5
            // 
            this.coolButton5.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton5.BorderImage")));
            this.coolButton5.DisableImage = null;
            this.coolButton5.EnableBtn = true;
            this.coolButton5.Location = new System.Drawing.Point(136, 192);
            this.coolButton5.MouseDownImage = null;
            this.coolButton5.MouseOverImage = null;
            this.coolButton5.Name = "coolButton5";
            this.coolButton5.OriginalImage = null;
            this.coolButton5.Size = new System.Drawing.Size(133, 161);
            this.coolButton5.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton5.TabIndex = 14;
            this.coolButton5.Click += new System.EventHandler(this.coolButton5_Click);
            // 
            // coolButton4
            // 
            this.coolButton4.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton4.BorderImage")));
            this.coolButton4.DisableImage = null;
            this.coolButton4.EnableBtn = true;
            this.coolButton4.Location = new System.Drawing.Point(0, 192);
            this.coolButton4.MouseDownImage = null;
            this.coolButton4.MouseOverImage = null;
            this.coolButton4.Name = "coolButton4";
            this.coolButton4.OriginalImage = null;
            this.coolButton4.Size = new System.Drawing.Size(133, 161);
            this.coolButton4.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton4.TabIndex = 13;
            this.coolButton4.Click += new System.EventHandler(this.coolButton4_Click);
            // 
            // coolButton3
            // 
            this.coolButton3.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton3.BorderImage")));
            this.coolButton3.DisableImage = null;
            this.coolButton3.EnableBtn = true;
            this.coolButton3.Location = new System.Drawing.Point(408, 0);
            this.coolButton3.MouseDownImage = null;
            this.coolButton3.MouseOverImage = null;
            this.coolButton3.Name = "coolButton3";
            this.coolButton3.OriginalImage = null;
            this.coolButton3.Size = new System.Drawing.Size(133, 161);
            this.coolButton3.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton3.TabIndex = 12;
            this.coolButton3.Click += new System.EventHandler(this.coolButton3_Click);
            // 
            // coolButton2
            // 
            this.coolButton2.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton2.BorderImage")));
            this.coolButton2.DisableImage = null;
            this.coolButton2.EnableBtn = true;
            this.coolButton2.Location = new System.Drawing.Point(272, 0);
            this.coolButton2.MouseDownImage = null;
            this.coolButton2.MouseOverImage = null;
            this.coolButton2.Name = "coolButton2";
            this.coolButton2.OriginalImage = null;
            this.coolButton2.Size = new System.Drawing.Size(133, 161);
            this.coolButton2.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton2.TabIndex = 11;
            this.coolButton2.Click += new System.EventHandler(this.coolButton2_Click);
            // 
            // coolButton1
            // 
            this.coolButton1.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton1.BorderImage")));
            this.coolButton1.DisableImage = null;
            this.coolButton1.EnableBtn = true;
            this.coolButton1.Location = new System.Drawing.Point(136, 0);
            this.coolButton1.MouseDownImage = null;
            this.coolButton1.MouseOverImage = null;
            this.coolButton1.Name = "coolButton1";
            this.coolButton1.OriginalImage = null;
            this.coolButton1.Size = new System.Drawing.Size(133, 161);
            this.coolButton1.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton1.TabIndex = 10;
            this.coolButton1.Click += new System.EventHandler(this.coolButton1_Click);
            // 
            // coolButton0
            // 
            this.coolButton0.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton0.BorderImage")));
            this.coolButton0.DisableImage = null;
            this.coolButton0.EnableBtn = true;
            this.coolButton0.Location = new System.Drawing.Point(0, 0);
            this.coolButton0.MouseDownImage = null;
            this.coolButton0.MouseOverImage = null;
            this.coolButton0.Name = "coolButton0";
            this.coolButton0.OriginalImage = null;
            this.coolButton0.Size = new System.Drawing.Size(133, 161);
            this.coolButton0.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton0.TabIndex = 16;
            this.coolButton0.Click += new System.EventHandler(this.coolButton0_Click);
            // 
            // coolButton7
            // 
            this.coolButton7.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton7.BorderImage")));
            this.coolButton7.DisableImage = null;
            this.coolButton7.EnableBtn = true;
            this.coolButton7.Location = new System.Drawing.Point(408, 192);
            this.coolButton7.MouseDownImage = null;
            this.coolButton7.MouseOverImage = null;
            this.coolButton7.Name = "coolButton7";
            this.coolButton7.OriginalImage = null;
            this.coolButton7.Size = new System.Drawing.Size(133, 161);
            this.coolButton7.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton7.TabIndex = 0;
            this.coolButton7.Click += new System.EventHandler(this.coolButton7_Click);
            // 
            // controlPanel
            // 
            this.controlPanel.BackColor = System.Drawing.Color.FromArgb(250, 217, 164);
            this.controlPanel.Controls.Add(this.homeCoolButton);
            this.controlPanel.Controls.Add(this.pageTextBox);
            this.controlPanel.Controls.Add(this.pageNoBGCoolButton);
            this.controlPanel.Controls.Add(this.firstCoolButton);
            this.controlPanel.Controls.Add(this.lastCoolButton);
            this.controlPanel.Controls.Add(this.nextCoolButton);
            this.controlPanel.Controls.Add(this.previousCoolButton);
            this.controlPanel.Location = new System.Drawing.Point(0, 560);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new System.Drawing.Size(552, 32);
            this.controlPanel.TabIndex = 39;
            // 
            // homeCoolButton
            // 
            this.homeCoolButton.BorderImage = null;
            this.homeCoolButton.DisableImage = null;
            this.homeCoolButton.EnableBtn = true;
            this.homeCoolButton.Location = new System.Drawing.Point(8, 2);
            this.homeCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.MouseDownImage")));
            this.homeCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.MouseOverImage")));
            this.homeCoolButton.Name = "homeCoolButton";
            this.homeCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.OriginalImage")));
            this.homeCoolButton.Size = new System.Drawing.Size(70, 29);
            this.homeCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.homeCoolButton.TabIndex = 45;
            this.homeCoolButton.Click += new System.EventHandler(this.homeCoolButton_Click);
            // 
            // pageTextBox
            // 
            this.pageTextBox.Location = new System.Drawing.Point(440, 7);
            this.pageTextBox.Name = "pageTextBox";
            this.pageTextBox.Size = new System.Drawing.Size(24, 22);
            this.pageTextBox.TabIndex = 43;
            this.pageTextBox.Text = "";
            // 
            // pageNoBGCoolButton
            // 
            this.pageNoBGCoolButton.BorderImage = null;
            this.pageNoBGCoolButton.DisableImage = null;
            this.pageNoBGCoolButton.EnableBtn = true;
            this.pageNoBGCoolButton.Location = new System.Drawing.Point(408, 2);
            this.pageNoBGCoolButton.MouseDownImage = null;
            this.pageNoBGCoolButton.MouseOverImage = null;
            this.pageNoBGCoolButton.Name = "pageNoBGCoolButton";
            this.pageNoBGCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("pageNoBGCoolButton.OriginalImage")));
            this.pageNoBGCoolButton.Size = new System.Drawing.Size(80, 30);
            this.pageNoBGCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.pageNoBGCoolButton.TabIndex = 44;
            // 
            // firstCoolButton
            // 
            this.firstCoolButton.BorderImage = null;
            this.firstCoolButton.DisableImage = null;
            this.firstCoolButton.EnableBtn = true;
            this.firstCoolButton.Location = new System.Drawing.Point(80, 2);
            this.firstCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("firstCoolButton.MouseDownImage")));
            this.firstCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("firstCoolButton.MouseOverImage")));
            this.firstCoolButton.Name = "firstCoolButton";
            this.firstCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("firstCoolButton.OriginalImage")));
            this.firstCoolButton.Size = new System.Drawing.Size(70, 29);
            this.firstCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.firstCoolButton.TabIndex = 42;
            this.firstCoolButton.Click += new System.EventHandler(this.FirstCoolButton_Click);
            // 
            // lastCoolButton
            // 
            this.lastCoolButton.BorderImage = null;
            this.lastCoolButton.DisableImage = null;
            this.lastCoolButton.EnableBtn = true;
            this.lastCoolButton.Location = new System.Drawing.Point(336, 2);
            this.lastCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.MouseDownImage")));
            this.lastCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.MouseOverImage")));
            this.lastCoolButton.Name = "lastCoolButton";
            this.lastCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.OriginalImage")));
            this.lastCoolButton.Size = new System.Drawing.Size(69, 29);
            this.lastCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.lastCoolButton.TabIndex = 41;
            this.lastCoolButton.Click += new System.EventHandler(this.lastCoolButton_Click);
            // 
            // nextCoolButton
            // 
            this.nextCoolButton.BorderImage = null;
            this.nextCoolButton.DisableImage = null;
            this.nextCoolButton.EnableBtn = true;
            this.nextCoolButton.Location = new System.Drawing.Point(248, 2);
            this.nextCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.MouseDownImage")));
            this.nextCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.MouseOverImage")));
            this.nextCoolButton.Name = "nextCoolButton";
            this.nextCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.OriginalImage")));
            this.nextCoolButton.Size = new System.Drawing.Size(82, 29);
            this.nextCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.nextCoolButton.TabIndex = 40;
            this.nextCoolButton.Click += new System.EventHandler(this.nextCoolButton_Click);
            // 
            // previousCoolButton
            // 
            this.previousCoolButton.BorderImage = null;
            this.previousCoolButton.DisableImage = null;
            this.previousCoolButton.EnableBtn = true;
            this.previousCoolButton.Location = new System.Drawing.Point(160, 2);
            this.previousCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.MouseDownImage")));
            this.previousCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.MouseOverImage")));
            this.previousCoolButton.Name = "previousCoolButton";
            this.previousCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.OriginalImage")));
            this.previousCoolButton.Size = new System.Drawing.Size(82, 29);
            this.previousCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.previousCoolButton.TabIndex = 39;
            this.previousCoolButton.Click += new System.EventHandler(this.previousCoolButton_Click);
            // 
            // coolButton8
            // 
            this.coolButton8.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton8.BorderImage")));
            this.coolButton8.DisableImage = null;
            this.coolButton8.EnableBtn = true;
            this.coolButton8.Location = new System.Drawing.Point(0, 384);
            this.coolButton8.MouseDownImage = null;
            this.coolButton8.MouseOverImage = null;
            this.coolButton8.Name = "coolButton8";
            this.coolButton8.OriginalImage = null;
            this.coolButton8.Size = new System.Drawing.Size(133, 161);
            this.coolButton8.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton8.TabIndex = 40;
            this.coolButton8.Click += new System.EventHandler(this.coolButton8_Click);
            // 
            // coolButton9
            // 
            this.coolButton9.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton9.BorderImage")));
            this.coolButton9.DisableImage = null;
            this.coolButton9.EnableBtn = true;
            this.coolButton9.Location = new System.Drawing.Point(136, 384);
            this.coolButton9.MouseDownImage = null;
            this.coolButton9.MouseOverImage = null;
            this.coolButton9.Name = "coolButton9";
            this.coolButton9.OriginalImage = null;
            this.coolButton9.Size = new System.Drawing.Size(133, 161);
            this.coolButton9.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton9.TabIndex = 43;
            this.coolButton9.Click += new System.EventHandler(this.coolButton9_Click);
            // 
            // coolButton10
            // 
            this.coolButton10.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton10.BorderImage")));
            this.coolButton10.DisableImage = null;
            this.coolButton10.EnableBtn = true;
            this.coolButton10.Location = new System.Drawing.Point(272, 384);
            this.coolButton10.MouseDownImage = null;
            this.coolButton10.MouseOverImage = null;
            this.coolButton10.Name = "coolButton10";
            this.coolButton10.OriginalImage = null;
            this.coolButton10.Size = new System.Drawing.Size(133, 161);
            this.coolButton10.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton10.TabIndex = 42;
            this.coolButton10.Click += new System.EventHandler(this.coolButton10_Click);
            // 
            // coolButton11
            // 
            this.coolButton11.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton11.BorderImage")));
            this.coolButton11.DisableImage = null;
            this.coolButton11.EnableBtn = true;
            this.coolButton11.Location = new System.Drawing.Point(408, 384);
            this.coolButton11.MouseDownImage = null;
            this.coolButton11.MouseOverImage = null;
            this.coolButton11.Name = "coolButton11";
            this.coolButton11.OriginalImage = null;
            this.coolButton11.Size = new System.Drawing.Size(133, 161);
            this.coolButton11.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton11.TabIndex = 41;
            this.coolButton11.Click += new System.EventHandler(this.coolButton11_Click);
            // 
            // StarPanel
            // 
            this.BackColor = System.Drawing.Color.FromArgb(250, 220, 190);
            this.Controls.Add(this.coolButton8);
            this.Controls.Add(this.coolButton9);
            this.Controls.Add(this.coolButton10);
            this.Controls.Add(this.coolButton11);
            this.Controls.Add(this.controlPanel);
            this.Controls.Add(this.coolButton7);
            this.Controls.Add(this.coolButton6);
            this.Controls.Add(this.coolButton5);
            this.Controls.Add(this.coolButton4);
            this.Controls.Add(this.coolButton3);
            this.Controls.Add(this.coolButton2);
            this.Controls.Add(this.coolButton1);
            this.Controls.Add(this.coolButton0);
            this.Name = "StarPanel";
            this.Size = new System.Drawing.Size(552, 592);
            this.VisibleChanged += new System.EventHandler(this.StarPanel_VisibleChanged);
            this.Load += new System.EventHandler(this.StarPanel_Load);
            this.controlPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// This order must match the grid layout and the index each coolButtonN_Click reads from
        /// realFilename, because refreshData fills buttons by position.
        /// </summary>
        private void StarPanel_Load(object sender, System.EventArgs e) {
            //build the button array
            this.buttonArray.Add(this.coolButton0);
            this.buttonArray.Add(this.coolButton1);
            this.buttonArray.Add(this.coolButton2);
            this.buttonArray.Add(this.coolButton3);
            this.buttonArray.Add(this.coolButton4);
            this.buttonArray.Add(this.coolButton5);
            this.buttonArray.Add(this.coolButton6);
            this.buttonArray.Add(this.coolButton7);
            this.buttonArray.Add(this.coolButton8);
            this.buttonArray.Add(this.coolButton9);
            this.buttonArray.Add(this.coolButton10);
            this.buttonArray.Add(this.coolButton11);
            
            //set the button background color
            this.coolButton0.BackColor = Color.FromArgb(233, 195, 130);
            this.coolButton1.BackColor = Color.FromArgb(233, 195, 130);
            this.coolButton2.BackColor = Color.FromArgb(233, 195, 130);
            this.coolButton3.BackColor = Color.FromArgb(233, 195, 130);
            this.coolButton4.BackColor = Color.FromArgb(233, 195, 130);
            this.coolButton5.BackColor = Color.FromArgb(233, 195, 130);
            this.coolButton6.BackColor = Color.FromArgb(233, 195, 130);
            this.coolButton7.BackColor = Color.FromArgb(233, 195, 130);
            this.coolButton8.BackColor = Color.FromArgb(233, 195, 130);
            this.coolButton9.BackColor = Color.FromArgb(233, 195, 130);
            this.coolButton10.BackColor = Color.FromArgb(233, 195, 130);
            this.coolButton11.BackColor = Color.FromArgb(233, 195, 130);
        }
        /// <summary>
        /// Returns to page 1 without rescanning dir, so files added since the panel was last shown
        /// stay out until it is hidden and shown again.
        /// </summary>
        private void FirstCoolButton_Click(object sender, System.EventArgs e) {
            this.pageNumber = 1;
            this.pageTextBox.Text = this.pageNumber.ToString();
            this.refreshData();
        }

        private void previousCoolButton_Click(object sender, System.EventArgs e) {
            // Page 1 is the lower bound, so pressing previous there does nothing.
            if (this.pageNumber > 1) {
                this.pageNumber--;
                this.pageTextBox.Text = this.pageNumber.ToString();
                this.refreshData();
            }
        }

        private void nextCoolButton_Click(object sender, System.EventArgs e) {
            // This is true while files remain past the current page. For example, 24 files on page
            // 2 gives 24 < 24, so there is no page 3.
            if (this.pageNumber * 12 < this.filename.Length) {
                this.pageNumber++;
                this.pageTextBox.Text = this.pageNumber.ToString();
                this.refreshData();
            }
        }
        private void lastCoolButton_Click(object sender, System.EventArgs e) {
            // Rounds the page count up: 24 files give page 2, and 25 files give page 3.
            if (this.filename.Length%12 == 0) {
                // With no files, 0 % 12 is 0 and 0 / 12 is 0, so Math.Max keeps the page at 1
                // instead of 0.
                this.pageNumber = Math.Max(1, this.filename.Length/12);
            } else {
                this.pageNumber = this.filename.Length/12 + 1;
            }

            this.pageTextBox.Text = this.pageNumber.ToString();

            this.refreshData();
        }
        /// <summary>
        /// Fills the twelve buttons from this page's slice of filename, indices (pageNumber-1)*12
        /// up to pageNumber*12. For example, 30 files on page 3 covers indices 24 to 35: files 24
        /// to 29 go to buttons 0 to 5, and buttons 6 to 11 are hidden.
        /// </summary>
        private void refreshData() {
            // realFilename is rebuilt in step with the buttons, so entry i is always the file
            // of button i. Buttons past the last file get no entry.
            this.realFilename.Clear();

            // This is the first file index of the current page; for example, page 2 starts at 12.
            int counter = (this.pageNumber-1)*12;
            int counterJ = 0;
            // The loop runs exactly twelve times, so counterJ goes from 0 to 11 and stays within
            // buttonArray's twelve buttons.
            while (counter < (this.pageNumber * 12)) {
                if (counter < this.filename.Length) {
                    CoolButton test = (CoolButton) this.buttonArray[counterJ];
                    // Image.FromFile keeps the file open until the returned Image is disposed.
                    Image oldImage = test.OriginalImage;
                    // A file that is no picture hides its button, and the files after it still
                    // load.
                    try {
                        // Image.FromFile throws both on a file that is not a supported image and
                        // on one it cannot open, and the catch turns either case into a null
                        // image.
                        test.OriginalImage = Image.FromFile(this.filename[counter]);
                    } catch {
                        test.OriginalImage = null;
                    }
                    // The old image is disposed only after the new one is assigned, so the button
                    // never holds a disposed image, and the old file is released.
                    if (oldImage != null) {
                        oldImage.Dispose();
                    }
                    test.Visible = test.OriginalImage != null;
                    // The path is added even when loading failed, which keeps realFilename aligned
                    // with the buttons; the button is hidden, so its entry cannot be reached by a
                    // click.
                    this.realFilename.Add(this.filename[counter]);
                } else {
                    CoolButton test = (CoolButton) this.buttonArray[counterJ];

                    // The button keeps whatever image it had before and is only hidden; the next
                    // successful load into it disposes that image.
                    test.Visible = false;
                }
                counter++;
                counterJ++;
            }
        }
        /// <summary>
        /// This fires on both show and hide, so each time the panel appears it rescans dir and
        /// returns to page 1. A missing dir, or none set, gives an empty list.
        /// </summary>
        private void StarPanel_VisibleChanged(object sender, System.EventArgs e) {
            try {
                this.pageNumber = 1;
                // GetFiles lists only the files directly in dir, not those in subfolders, in an
                // order the file system decides. An empty or missing path throws, and control
                // moves to the catch.
                this.filename = Directory.GetFiles(this.dir);
                this.refreshData();
            } catch {
                // An empty array makes refreshData hide all twelve buttons, and next and last then
                // stay on page 1.
                this.filename = new string[0];
                this.refreshData();
            }
        }

        /// <summary>
        /// Index 0 exists whenever this button is visible, because refreshData hides any button
        /// without a file.
        /// </summary>
        private void coolButton0_Click(object sender, System.EventArgs e) {
            (this.diyDialog).showDIYWallpaperPanel(this.realFilename[0].ToString());
        }

        /// <summary>
        /// Reads realFilename[1], the file refreshData loaded into coolButton1, the second entry of
        /// buttonArray; diyDialog must already be set.
        /// </summary>
        private void coolButton1_Click(object sender, System.EventArgs e) {
            (this.diyDialog).showDIYWallpaperPanel(this.realFilename[1].ToString());
        }

        private void coolButton2_Click(object sender, System.EventArgs e) {
            (this.diyDialog).showDIYWallpaperPanel(this.realFilename[2].ToString());
        }

        private void coolButton3_Click(object sender, System.EventArgs e) {
            (this.diyDialog).showDIYWallpaperPanel(this.realFilename[3].ToString());
        }

        private void coolButton4_Click(object sender, System.EventArgs e) {
            (this.diyDialog).showDIYWallpaperPanel(this.realFilename[4].ToString());
        }

        private void coolButton5_Click(object sender, System.EventArgs e) {
            (this.diyDialog).showDIYWallpaperPanel(this.realFilename[5].ToString());
        }

        /// <summary>
        /// coolButton6 is the seventh entry of buttonArray, so index 6 holds its file on the
        /// current page, for example file 18 on page 2.
        /// </summary>
        private void coolButton6_Click(object sender, System.EventArgs e) {
            (this.diyDialog).showDIYWallpaperPanel(this.realFilename[6].ToString());
        }

        private void coolButton7_Click(object sender, System.EventArgs e) {
            (this.diyDialog).showDIYWallpaperPanel(this.realFilename[7].ToString());
        }

        private void coolButton8_Click(object sender, System.EventArgs e) {
            (this.diyDialog).showDIYWallpaperPanel(this.realFilename[8].ToString());
        }

        private void coolButton9_Click(object sender, System.EventArgs e) {
            (this.diyDialog).showDIYWallpaperPanel(this.realFilename[9].ToString());
        }

        private void coolButton10_Click(object sender, System.EventArgs e) {
            (this.diyDialog).showDIYWallpaperPanel(this.realFilename[10].ToString());
        }

        /// <summary>
        /// coolButton11 is the last of the twelve buttons in buttonArray, so this handler reads the
        /// last slot of realFilename, which is filled only on a full page.
        /// </summary>
        private void coolButton11_Click(object sender, System.EventArgs e) {
            (this.diyDialog).showDIYWallpaperPanel(this.realFilename[11].ToString());
        }

        private void homeCoolButton_Click(object sender, System.EventArgs e) {
            // Hiding raises VisibleChanged, which rescans dir and resets to page 1.
            this.Visible = false;
        }
    }
}
