/*
 * Profiles come from the .jpg files in content/coolpeople/female under the startup folder, each
 * paired with a text file of the same base name. The Load handler first builds six parallel slot
 * lists and then reads the folder into filepath and calls loadData. The four paging handlers
 * change pageNumber, copy it into pageTextBox and call loadData again. Search reads the folder
 * again, keeps the profiles that pass the filter boxes and replaces filepath with them, so later
 * paging walks only those matches. Double-clicking any photo opens a message draft through the
 * dialog passed to setDIYDialog.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using LormeVik.Library.CoolButton;
using LormeVik.DIYDialog;

namespace LormeVik.ContentPanels.CoolPeople{
    /// <summary>
    /// Shows up to 18 profiles per page in a fixed grid of photo buttons and labels, read from
    /// photo and text file pairs under the startup folder.
    /// </summary>
    public class CoolPeopleContentPanel : System.Windows.Forms.UserControl{
        /// <summary>
        /// Holds every other control. The background image is 828 high and the paging buttons sit
        /// near y 755, both below the panel's 560 height, so AutoScroll is what makes the lower
        /// rows and the paging bar reachable.
        /// </summary>
        private Panel mainPanel;
        private PictureBox bgPictureBox;
        /// <summary>
        /// The 18 photo slots. Load adds them to cbArr by their number, and that number, not their
        /// place on screen, decides which file a button shows. The buttons stand in three columns
        /// at x 200, 384 and 560, holding slots 1 to 6, 7 to 12 and 13 to 18.
        /// </summary>
        private CoolButton coolButton1;
        private CoolButton coolButton2;
        private CoolButton coolButton3;
        private CoolButton coolButton4;
        private CoolButton coolButton5;
        private CoolButton coolButton6;
        private CoolButton coolButton7;
        private CoolButton coolButton8;
        private CoolButton coolButton9;
        private CoolButton coolButton10;
        private CoolButton coolButton11;
        private CoolButton coolButton12;
        private CoolButton coolButton13;
        private CoolButton coolButton14;
        private CoolButton coolButton15;
        private CoolButton coolButton16;
        private CoolButton coolButton17;
        private CoolButton coolButton18;
        /// <summary>
        /// The five per-slot text labels are declared here in scattered order. Load adds them by
        /// number, and that is what pairs label N with coolButtonN. Their columns sit at x 296, 480
        /// and 656, beside the matching photo column.
        /// </summary>
        private Label nameLabel1;
        private Label nameLabel12;
        private Label nameLabel11;
        private Label nameLabel10;
        private Label nameLabel9;
        private Label nameLabel8;
        private Label nameLabel7;
        private Label nameLabel6;
        private Label nameLabel5;
        private Label nameLabel4;
        private Label nameLabel3;
        private Label nameLabel2;
        private Label nameLabel18;
        private Label nameLabel17;
        private Label nameLabel16;
        private Label nameLabel15;
        private Label nameLabel14;
        private Label nameLabel13;
        private Label sexLabel6;
        private Label sexLabel5;
        private Label sexLabel3;
        private Label sexLabel2;
        private Label sexLabel1;
        private Label sexLabel9;
        private Label sexLabel8;
        private Label sexLabel7;
        private Label sexLabel18;
        private Label sexLabel12;
        private Label sexLabel17;
        private Label sexLabel11;
        private Label sexLabel16;
        private Label sexLabel10;
        private Label sexLabel15;
        private Label sexLabel14;
        private Label sexLabel13;
        private Label countryLabel6;
        private Label countryLabel5;
        private Label countryLabel4;
        private Label countryLabel3;
        private Label countryLabel1;
        private Label countryLabel12;
        private Label countryLabel11;
        private Label countryLabel10;
        private Label countryLabel9;
        private Label countryLabel8;
        private Label countryLabel7;
        private Label countryLabel18;
        private Label countryLabel17;
        private Label countryLabel16;
        private Label countryLabel15;
        private Label countryLabel14;
        private Label countryLabel13;
        private Label weightLabel18;
        private Label weightLabel12;
        private Label weightLabel6;
        private Label weightLabel17;
        private Label weightLabel11;
        private Label weightLabel5;
        private Label weightLabel16;
        private Label weightLabel10;
        private Label weightLabel4;
        private Label weightLabel15;
        private Label weightLabel9;
        private Label weightLabel3;
        private Label weightLabel14;
        private Label weightLabel8;
        private Label weightLabel2;
        private Label countryLabel2;
        private Label weightLabel13;
        private Label weightLabel7;
        private Label weightLabel1;
        private Label heightLabel6;
        private Label heightLabel5;
        private Label heightLabel4;
        private Label heightLabel3;
        private Label heightLabel2;
        private Label heightLabel1;
        private Label heightLabel18;
        private Label heightLabel12;
        private Label heightLabel17;
        private Label heightLabel11;
        private Label heightLabel16;
        private Label heightLabel10;
        private Label heightLabel15;
        private Label heightLabel9;
        private Label heightLabel14;
        private Label heightLabel8;
        private Label heightLabel13;
        private Label heightLabel7;
        /// <summary>
        /// Search and paging buttons. InitializeComponent wires their Click handlers.
        /// </summary>
        private CoolButton searchCoolButton;
        private CoolButton lastCoolButton;
        private CoolButton nextCoolButton;
        private CoolButton previousPageCoolButton;
        private CoolButton firstPageCoolButton;
        /// <summary>
        /// Carries only an image and no handler. It sits behind the borderless pageTextBox at
        /// nearly the same spot.
        /// </summary>
        private CoolButton pageNoCoolButton;
        private Label sexLabel4;
        /// <summary>
        /// The paging handlers and search write pageNumber into it after each change. Navigation
        /// reads pageNumber itself, never this box's text.
        /// </summary>
        private TextBox pageTextBox;
        /// <summary>
        /// Photo paths for the current listing: every photo after Load, or only the matches after a
        /// search. Paging indexes into this array. Empty when Load can't list the folder.
        /// </summary>
        private string[] filepath = new string[0];
        /// <summary>
        /// The page number is 1-based.
        /// </summary>
        private int pageNumber = 1;
        /// <summary>
        /// These six lists run in parallel. Entry i in each belongs to slot i + 1 in the grid.
        /// </summary>
        private ArrayList cbArr = new ArrayList();
        private ArrayList nameArr = new ArrayList();
        private ArrayList sexLabelArr = new ArrayList();
        private ArrayList countryArr = new ArrayList();
        private ArrayList weightArr = new ArrayList();
        private ArrayList heightArr = new ArrayList();

        /// <summary>
        /// Null until setDIYDialog runs. Every photo double-click handler dereferences it.
        /// </summary>
        private DIYFormDialog diyDialog;
        /// <summary>
        /// Filter inputs on the left side. Search reads the name box and the height and weight From
        /// and To pairs, and empty text turns that condition off.
        /// </summary>
        private TextBox ageToTextBox;
        private TextBox ageFromTextBox;
        private TextBox weightToTextBox;
        private TextBox weightFromTextBox;
        private TextBox heightToTextBox;
        private TextBox heightFromTextBox;
        private TextBox nameTextBox;
        private CheckBox havePhotoCheckBox;

        /// <summary>
        /// The designer's container. Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Builds the controls only. The slot lists and the file list are filled later by the Load
        /// event, so loadData has nothing to index before the control has loaded.
        /// </summary>
        public CoolPeopleContentPanel(){
            InitializeComponent();            
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing ){
            // Owned components are released only on an explicit Dispose, not when a finalizer
            // calls with false.
            if( disposing ){
                if(components != null){
                    components.Dispose();
                }
            }
            // The base class runs in both the disposing and the finalizer path.
            base.Dispose( disposing );
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CoolPeopleContentPanel));
            this.mainPanel = new System.Windows.Forms.Panel();
            this.ageToTextBox = new System.Windows.Forms.TextBox();
            this.ageFromTextBox = new System.Windows.Forms.TextBox();
            this.weightToTextBox = new System.Windows.Forms.TextBox();
            this.weightFromTextBox = new System.Windows.Forms.TextBox();
            this.heightToTextBox = new System.Windows.Forms.TextBox();
            this.heightFromTextBox = new System.Windows.Forms.TextBox();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.havePhotoCheckBox = new System.Windows.Forms.CheckBox();
            this.pageTextBox = new System.Windows.Forms.TextBox();
            this.pageNoCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.lastCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.nextCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.previousPageCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.firstPageCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.searchCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.countryLabel13 = new System.Windows.Forms.Label();
            this.heightLabel18 = new System.Windows.Forms.Label();
            this.heightLabel12 = new System.Windows.Forms.Label();
            this.heightLabel6 = new System.Windows.Forms.Label();
            this.weightLabel18 = new System.Windows.Forms.Label();
            this.weightLabel12 = new System.Windows.Forms.Label();
            this.weightLabel6 = new System.Windows.Forms.Label();
            this.countryLabel18 = new System.Windows.Forms.Label();
            this.countryLabel12 = new System.Windows.Forms.Label();
            this.countryLabel6 = new System.Windows.Forms.Label();
            this.sexLabel18 = new System.Windows.Forms.Label();
            this.sexLabel12 = new System.Windows.Forms.Label();
            this.sexLabel6 = new System.Windows.Forms.Label();
            this.heightLabel17 = new System.Windows.Forms.Label();
            this.heightLabel11 = new System.Windows.Forms.Label();
            this.heightLabel5 = new System.Windows.Forms.Label();
            this.weightLabel17 = new System.Windows.Forms.Label();
            this.weightLabel11 = new System.Windows.Forms.Label();
            this.weightLabel5 = new System.Windows.Forms.Label();
            this.countryLabel17 = new System.Windows.Forms.Label();
            this.countryLabel11 = new System.Windows.Forms.Label();
            this.countryLabel5 = new System.Windows.Forms.Label();
            this.sexLabel17 = new System.Windows.Forms.Label();
            this.sexLabel11 = new System.Windows.Forms.Label();
            this.sexLabel5 = new System.Windows.Forms.Label();
            this.heightLabel16 = new System.Windows.Forms.Label();
            this.heightLabel10 = new System.Windows.Forms.Label();
            this.heightLabel4 = new System.Windows.Forms.Label();
            this.weightLabel16 = new System.Windows.Forms.Label();
            this.weightLabel10 = new System.Windows.Forms.Label();
            this.weightLabel4 = new System.Windows.Forms.Label();
            this.countryLabel16 = new System.Windows.Forms.Label();
            this.countryLabel10 = new System.Windows.Forms.Label();
            this.countryLabel4 = new System.Windows.Forms.Label();
            this.sexLabel16 = new System.Windows.Forms.Label();
            this.sexLabel10 = new System.Windows.Forms.Label();
            this.sexLabel4 = new System.Windows.Forms.Label();
            this.heightLabel15 = new System.Windows.Forms.Label();
            this.heightLabel9 = new System.Windows.Forms.Label();
            this.heightLabel3 = new System.Windows.Forms.Label();
            this.weightLabel15 = new System.Windows.Forms.Label();
            this.weightLabel9 = new System.Windows.Forms.Label();
            this.weightLabel3 = new System.Windows.Forms.Label();
            this.countryLabel15 = new System.Windows.Forms.Label();
            this.countryLabel9 = new System.Windows.Forms.Label();
            this.sexLabel15 = new System.Windows.Forms.Label();
            this.sexLabel9 = new System.Windows.Forms.Label();
            this.sexLabel3 = new System.Windows.Forms.Label();
            this.heightLabel14 = new System.Windows.Forms.Label();
            this.heightLabel8 = new System.Windows.Forms.Label();
            this.heightLabel2 = new System.Windows.Forms.Label();
            this.weightLabel14 = new System.Windows.Forms.Label();
            this.weightLabel8 = new System.Windows.Forms.Label();
            this.weightLabel2 = new System.Windows.Forms.Label();
            this.countryLabel14 = new System.Windows.Forms.Label();
            this.countryLabel8 = new System.Windows.Forms.Label();
            this.countryLabel2 = new System.Windows.Forms.Label();
            this.countryLabel3 = new System.Windows.Forms.Label();
            this.sexLabel14 = new System.Windows.Forms.Label();
            this.sexLabel8 = new System.Windows.Forms.Label();
            this.sexLabel2 = new System.Windows.Forms.Label();
            this.heightLabel13 = new System.Windows.Forms.Label();
            this.heightLabel7 = new System.Windows.Forms.Label();
            this.heightLabel1 = new System.Windows.Forms.Label();
            this.weightLabel13 = new System.Windows.Forms.Label();
            this.weightLabel7 = new System.Windows.Forms.Label();
            this.weightLabel1 = new System.Windows.Forms.Label();
            this.countryLabel7 = new System.Windows.Forms.Label();
            this.countryLabel1 = new System.Windows.Forms.Label();
            this.sexLabel13 = new System.Windows.Forms.Label();
            this.sexLabel7 = new System.Windows.Forms.Label();
            this.sexLabel1 = new System.Windows.Forms.Label();
            this.nameLabel18 = new System.Windows.Forms.Label();
            this.nameLabel17 = new System.Windows.Forms.Label();
            this.nameLabel16 = new System.Windows.Forms.Label();
            this.nameLabel15 = new System.Windows.Forms.Label();
            this.nameLabel14 = new System.Windows.Forms.Label();
            this.nameLabel13 = new System.Windows.Forms.Label();
            this.nameLabel12 = new System.Windows.Forms.Label();
            this.nameLabel11 = new System.Windows.Forms.Label();
            this.nameLabel10 = new System.Windows.Forms.Label();
            this.nameLabel9 = new System.Windows.Forms.Label();
            this.nameLabel8 = new System.Windows.Forms.Label();
            this.nameLabel7 = new System.Windows.Forms.Label();
            this.nameLabel6 = new System.Windows.Forms.Label();
            this.nameLabel5 = new System.Windows.Forms.Label();
            this.nameLabel4 = new System.Windows.Forms.Label();
            this.nameLabel3 = new System.Windows.Forms.Label();
            this.nameLabel2 = new System.Windows.Forms.Label();
            this.nameLabel1 = new System.Windows.Forms.Label();
            this.coolButton14 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton15 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton16 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton17 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton18 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton8 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton9 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton10 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton11 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton12 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton13 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton5 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton6 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton7 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton4 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton3 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton2 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton1 = new LormeVik.Library.CoolButton.CoolButton();
            this.bgPictureBox = new System.Windows.Forms.PictureBox();
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.mainPanel.AutoScroll = true;
            this.mainPanel.BackColor = System.Drawing.Color.White;
            this.mainPanel.Controls.Add(this.ageToTextBox);
            this.mainPanel.Controls.Add(this.ageFromTextBox);
            this.mainPanel.Controls.Add(this.weightToTextBox);
            this.mainPanel.Controls.Add(this.weightFromTextBox);
            this.mainPanel.Controls.Add(this.heightToTextBox);
            this.mainPanel.Controls.Add(this.heightFromTextBox);
            this.mainPanel.Controls.Add(this.nameTextBox);
            this.mainPanel.Controls.Add(this.havePhotoCheckBox);
            this.mainPanel.Controls.Add(this.pageTextBox);
            this.mainPanel.Controls.Add(this.pageNoCoolButton);
            this.mainPanel.Controls.Add(this.lastCoolButton);
            this.mainPanel.Controls.Add(this.nextCoolButton);
            this.mainPanel.Controls.Add(this.previousPageCoolButton);
            this.mainPanel.Controls.Add(this.firstPageCoolButton);
            this.mainPanel.Controls.Add(this.searchCoolButton);
            this.mainPanel.Controls.Add(this.countryLabel13);
            this.mainPanel.Controls.Add(this.heightLabel18);
            this.mainPanel.Controls.Add(this.heightLabel12);
            this.mainPanel.Controls.Add(this.heightLabel6);
            this.mainPanel.Controls.Add(this.weightLabel18);
            this.mainPanel.Controls.Add(this.weightLabel12);
            this.mainPanel.Controls.Add(this.weightLabel6);
            this.mainPanel.Controls.Add(this.countryLabel18);
            this.mainPanel.Controls.Add(this.countryLabel12);
            this.mainPanel.Controls.Add(this.countryLabel6);
            this.mainPanel.Controls.Add(this.sexLabel18);
            this.mainPanel.Controls.Add(this.sexLabel12);
            this.mainPanel.Controls.Add(this.sexLabel6);
            this.mainPanel.Controls.Add(this.heightLabel17);
            this.mainPanel.Controls.Add(this.heightLabel11);
            this.mainPanel.Controls.Add(this.heightLabel5);
            this.mainPanel.Controls.Add(this.weightLabel17);
            this.mainPanel.Controls.Add(this.weightLabel11);
            this.mainPanel.Controls.Add(this.weightLabel5);
            this.mainPanel.Controls.Add(this.countryLabel17);
            this.mainPanel.Controls.Add(this.countryLabel11);
            this.mainPanel.Controls.Add(this.countryLabel5);
            this.mainPanel.Controls.Add(this.sexLabel17);
            this.mainPanel.Controls.Add(this.sexLabel11);
            this.mainPanel.Controls.Add(this.sexLabel5);
            this.mainPanel.Controls.Add(this.heightLabel16);
            this.mainPanel.Controls.Add(this.heightLabel10);
            this.mainPanel.Controls.Add(this.heightLabel4);
            this.mainPanel.Controls.Add(this.weightLabel16);
            this.mainPanel.Controls.Add(this.weightLabel10);
            this.mainPanel.Controls.Add(this.weightLabel4);
            this.mainPanel.Controls.Add(this.countryLabel16);
            this.mainPanel.Controls.Add(this.countryLabel10);
            this.mainPanel.Controls.Add(this.countryLabel4);
            this.mainPanel.Controls.Add(this.sexLabel16);
            this.mainPanel.Controls.Add(this.sexLabel10);
            this.mainPanel.Controls.Add(this.sexLabel4);
            this.mainPanel.Controls.Add(this.heightLabel15);
            this.mainPanel.Controls.Add(this.heightLabel9);
            this.mainPanel.Controls.Add(this.heightLabel3);
            this.mainPanel.Controls.Add(this.weightLabel15);
            this.mainPanel.Controls.Add(this.weightLabel9);
            this.mainPanel.Controls.Add(this.weightLabel3);
            this.mainPanel.Controls.Add(this.countryLabel15);
            this.mainPanel.Controls.Add(this.countryLabel9);
            this.mainPanel.Controls.Add(this.sexLabel15);
            this.mainPanel.Controls.Add(this.sexLabel9);
            this.mainPanel.Controls.Add(this.sexLabel3);
            this.mainPanel.Controls.Add(this.heightLabel14);
            this.mainPanel.Controls.Add(this.heightLabel8);
            this.mainPanel.Controls.Add(this.heightLabel2);
            this.mainPanel.Controls.Add(this.weightLabel14);
            this.mainPanel.Controls.Add(this.weightLabel8);
            this.mainPanel.Controls.Add(this.weightLabel2);
            this.mainPanel.Controls.Add(this.countryLabel14);
            this.mainPanel.Controls.Add(this.countryLabel8);
            this.mainPanel.Controls.Add(this.countryLabel2);
            this.mainPanel.Controls.Add(this.countryLabel3);
            this.mainPanel.Controls.Add(this.sexLabel14);
            this.mainPanel.Controls.Add(this.sexLabel8);
            this.mainPanel.Controls.Add(this.sexLabel2);
            this.mainPanel.Controls.Add(this.heightLabel13);
            this.mainPanel.Controls.Add(this.heightLabel7);
            this.mainPanel.Controls.Add(this.heightLabel1);
            this.mainPanel.Controls.Add(this.weightLabel13);
            this.mainPanel.Controls.Add(this.weightLabel7);
            this.mainPanel.Controls.Add(this.weightLabel1);
            this.mainPanel.Controls.Add(this.countryLabel7);
            this.mainPanel.Controls.Add(this.countryLabel1);
            this.mainPanel.Controls.Add(this.sexLabel13);
            this.mainPanel.Controls.Add(this.sexLabel7);
            this.mainPanel.Controls.Add(this.sexLabel1);
            this.mainPanel.Controls.Add(this.nameLabel18);
            this.mainPanel.Controls.Add(this.nameLabel17);
            this.mainPanel.Controls.Add(this.nameLabel16);
            this.mainPanel.Controls.Add(this.nameLabel15);
            this.mainPanel.Controls.Add(this.nameLabel14);
            this.mainPanel.Controls.Add(this.nameLabel13);
            this.mainPanel.Controls.Add(this.nameLabel12);
            this.mainPanel.Controls.Add(this.nameLabel11);
            this.mainPanel.Controls.Add(this.nameLabel10);
            this.mainPanel.Controls.Add(this.nameLabel9);
            this.mainPanel.Controls.Add(this.nameLabel8);
            this.mainPanel.Controls.Add(this.nameLabel7);
            this.mainPanel.Controls.Add(this.nameLabel6);
            this.mainPanel.Controls.Add(this.nameLabel5);
            this.mainPanel.Controls.Add(this.nameLabel4);
            this.mainPanel.Controls.Add(this.nameLabel3);
            this.mainPanel.Controls.Add(this.nameLabel2);
            this.mainPanel.Controls.Add(this.nameLabel1);
            this.mainPanel.Controls.Add(this.coolButton14);
            this.mainPanel.Controls.Add(this.coolButton15);
            this.mainPanel.Controls.Add(this.coolButton16);
            this.mainPanel.Controls.Add(this.coolButton17);
            this.mainPanel.Controls.Add(this.coolButton18);
            this.mainPanel.Controls.Add(this.coolButton8);
            this.mainPanel.Controls.Add(this.coolButton9);
            this.mainPanel.Controls.Add(this.coolButton10);
            this.mainPanel.Controls.Add(this.coolButton11);
            this.mainPanel.Controls.Add(this.coolButton12);
            this.mainPanel.Controls.Add(this.coolButton13);
            this.mainPanel.Controls.Add(this.coolButton5);
            this.mainPanel.Controls.Add(this.coolButton6);
            this.mainPanel.Controls.Add(this.coolButton7);
            this.mainPanel.Controls.Add(this.coolButton4);
            this.mainPanel.Controls.Add(this.coolButton3);
            this.mainPanel.Controls.Add(this.coolButton2);
            this.mainPanel.Controls.Add(this.coolButton1);
            this.mainPanel.Controls.Add(this.bgPictureBox);
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(752, 560);
            this.mainPanel.TabIndex = 2;
            // 
            // ageToTextBox
            // 
            this.ageToTextBox.Location = new System.Drawing.Point(106, 200);
            this.ageToTextBox.Name = "ageToTextBox";
            this.ageToTextBox.Size = new System.Drawing.Size(24, 22);
            this.ageToTextBox.TabIndex = 125;
            this.ageToTextBox.Text = "";
            // 
            // ageFromTextBox
            // 
            this.ageFromTextBox.Location = new System.Drawing.Point(65, 200);
            this.ageFromTextBox.Name = "ageFromTextBox";
            this.ageFromTextBox.Size = new System.Drawing.Size(24, 22);
            this.ageFromTextBox.TabIndex = 124;
            this.ageFromTextBox.Text = "";
            // 
            // weightToTextBox
            // 
            this.weightToTextBox.Location = new System.Drawing.Point(106, 230);
            this.weightToTextBox.Name = "weightToTextBox";
            this.weightToTextBox.Size = new System.Drawing.Size(24, 22);
            this.weightToTextBox.TabIndex = 123;
            this.weightToTextBox.Text = "";
            // 
            // weightFromTextBox
            // 
            this.weightFromTextBox.Location = new System.Drawing.Point(65, 230);
            this.weightFromTextBox.Name = "weightFromTextBox";
            this.weightFromTextBox.Size = new System.Drawing.Size(24, 22);
            this.weightFromTextBox.TabIndex = 122;
            this.weightFromTextBox.Text = "";
            // 
            // heightToTextBox
            // 
            this.heightToTextBox.Location = new System.Drawing.Point(106, 259);
            this.heightToTextBox.Name = "heightToTextBox";
            this.heightToTextBox.Size = new System.Drawing.Size(24, 22);
            this.heightToTextBox.TabIndex = 121;
            this.heightToTextBox.Text = "";
            // 
            // heightFromTextBox
            // 
            this.heightFromTextBox.Location = new System.Drawing.Point(65, 259);
            this.heightFromTextBox.Name = "heightFromTextBox";
            this.heightFromTextBox.Size = new System.Drawing.Size(24, 22);
            this.heightFromTextBox.TabIndex = 120;
            this.heightFromTextBox.Text = "";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(49, 292);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.TabIndex = 119;
            this.nameTextBox.Text = "";
            // 
            // havePhotoCheckBox
            // 
            this.havePhotoCheckBox.Location = new System.Drawing.Point(25, 325);
            this.havePhotoCheckBox.Name = "havePhotoCheckBox";
            this.havePhotoCheckBox.Size = new System.Drawing.Size(16, 24);
            this.havePhotoCheckBox.TabIndex = 118;
            // 
            // pageTextBox
            // 
            this.pageTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pageTextBox.Location = new System.Drawing.Point(664, 762);
            this.pageTextBox.Name = "pageTextBox";
            this.pageTextBox.Size = new System.Drawing.Size(32, 15);
            this.pageTextBox.TabIndex = 117;
            this.pageTextBox.Text = "1";
            // 
            // pageNoCoolButton
            // 
            this.pageNoCoolButton.BorderImage = null;
            this.pageNoCoolButton.DisableImage = null;
            this.pageNoCoolButton.EnableBtn = true;
            this.pageNoCoolButton.Location = new System.Drawing.Point(640, 756);
            this.pageNoCoolButton.MouseDownImage = null;
            this.pageNoCoolButton.MouseOverImage = null;
            this.pageNoCoolButton.Name = "pageNoCoolButton";
            this.pageNoCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("pageNoCoolButton.OriginalImage")));
            this.pageNoCoolButton.Size = new System.Drawing.Size(78, 28);
            this.pageNoCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.pageNoCoolButton.TabIndex = 116;
            // 
            // lastCoolButton
            // 
            this.lastCoolButton.BorderImage = null;
            this.lastCoolButton.DisableImage = null;
            this.lastCoolButton.EnableBtn = true;
            this.lastCoolButton.Location = new System.Drawing.Point(576, 755);
            this.lastCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.MouseDownImage")));
            this.lastCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.MouseOverImage")));
            this.lastCoolButton.Name = "lastCoolButton";
            this.lastCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.OriginalImage")));
            this.lastCoolButton.Size = new System.Drawing.Size(69, 29);
            this.lastCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.lastCoolButton.TabIndex = 115;
            this.lastCoolButton.Click += new System.EventHandler(this.lastCoolButton_Click);
            // 
            // nextCoolButton
            // 
            this.nextCoolButton.BorderImage = null;
            this.nextCoolButton.DisableImage = null;
            this.nextCoolButton.EnableBtn = true;
            this.nextCoolButton.Location = new System.Drawing.Point(490, 755);
            this.nextCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.MouseDownImage")));
            this.nextCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.MouseOverImage")));
            this.nextCoolButton.Name = "nextCoolButton";
            this.nextCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.OriginalImage")));
            this.nextCoolButton.Size = new System.Drawing.Size(81, 29);
            this.nextCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.nextCoolButton.TabIndex = 114;
            this.nextCoolButton.Click += new System.EventHandler(this.nextCoolButton_Click);
            // 
            // previousPageCoolButton
            // 
            this.previousPageCoolButton.BorderImage = null;
            this.previousPageCoolButton.DisableImage = null;
            this.previousPageCoolButton.EnableBtn = true;
            this.previousPageCoolButton.Location = new System.Drawing.Point(405, 755);
            this.previousPageCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("previousPageCoolButton.MouseDownImage")));
            this.previousPageCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("previousPageCoolButton.MouseOverImage")));
            this.previousPageCoolButton.Name = "previousPageCoolButton";
            this.previousPageCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("previousPageCoolButton.OriginalImage")));
            this.previousPageCoolButton.Size = new System.Drawing.Size(81, 29);
            this.previousPageCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.previousPageCoolButton.TabIndex = 113;
            this.previousPageCoolButton.Click += new System.EventHandler(this.previousPageCoolButton_Click);
            // 
            // firstPageCoolButton
            // 
            this.firstPageCoolButton.BorderImage = null;
            this.firstPageCoolButton.DisableImage = null;
            this.firstPageCoolButton.EnableBtn = true;
            this.firstPageCoolButton.Location = new System.Drawing.Point(336, 755);
            this.firstPageCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("firstPageCoolButton.MouseDownImage")));
            this.firstPageCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("firstPageCoolButton.MouseOverImage")));
            this.firstPageCoolButton.Name = "firstPageCoolButton";
            this.firstPageCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("firstPageCoolButton.OriginalImage")));
            this.firstPageCoolButton.Size = new System.Drawing.Size(65, 29);
            this.firstPageCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.firstPageCoolButton.TabIndex = 112;
            this.firstPageCoolButton.Click += new System.EventHandler(this.firstPageCoolButton_Click);
            // 
            // searchCoolButton
            // 
            this.searchCoolButton.BorderImage = null;
            this.searchCoolButton.DisableImage = null;
            this.searchCoolButton.EnableBtn = true;
            this.searchCoolButton.Location = new System.Drawing.Point(64, 402);
            this.searchCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("searchCoolButton.MouseDownImage")));
            this.searchCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("searchCoolButton.MouseOverImage")));
            this.searchCoolButton.Name = "searchCoolButton";
            this.searchCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("searchCoolButton.OriginalImage")));
            this.searchCoolButton.Size = new System.Drawing.Size(47, 28);
            this.searchCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.searchCoolButton.TabIndex = 111;
            this.searchCoolButton.Click += new System.EventHandler(this.searchCoolButton_Click);
            // 
            // countryLabel13
            // 
            this.countryLabel13.BackColor = System.Drawing.Color.White;
            this.countryLabel13.Location = new System.Drawing.Point(656, 184);
            this.countryLabel13.Name = "countryLabel13";
            this.countryLabel13.Size = new System.Drawing.Size(64, 16);
            this.countryLabel13.TabIndex = 110;
            // 
            // heightLabel18
            // 
            this.heightLabel18.BackColor = System.Drawing.Color.White;
            this.heightLabel18.Location = new System.Drawing.Point(656, 720);
            this.heightLabel18.Name = "heightLabel18";
            this.heightLabel18.Size = new System.Drawing.Size(64, 16);
            this.heightLabel18.TabIndex = 109;
            // 
            // heightLabel12
            // 
            this.heightLabel12.BackColor = System.Drawing.Color.White;
            this.heightLabel12.Location = new System.Drawing.Point(480, 720);
            this.heightLabel12.Name = "heightLabel12";
            this.heightLabel12.Size = new System.Drawing.Size(64, 16);
            this.heightLabel12.TabIndex = 108;
            // 
            // heightLabel6
            // 
            this.heightLabel6.BackColor = System.Drawing.Color.White;
            this.heightLabel6.Location = new System.Drawing.Point(296, 720);
            this.heightLabel6.Name = "heightLabel6";
            this.heightLabel6.Size = new System.Drawing.Size(64, 16);
            this.heightLabel6.TabIndex = 107;
            // 
            // weightLabel18
            // 
            this.weightLabel18.BackColor = System.Drawing.Color.White;
            this.weightLabel18.Location = new System.Drawing.Point(656, 704);
            this.weightLabel18.Name = "weightLabel18";
            this.weightLabel18.Size = new System.Drawing.Size(64, 16);
            this.weightLabel18.TabIndex = 106;
            // 
            // weightLabel12
            // 
            this.weightLabel12.BackColor = System.Drawing.Color.White;
            this.weightLabel12.Location = new System.Drawing.Point(480, 704);
            this.weightLabel12.Name = "weightLabel12";
            this.weightLabel12.Size = new System.Drawing.Size(64, 16);
            this.weightLabel12.TabIndex = 105;
            // 
            // weightLabel6
            // 
            this.weightLabel6.BackColor = System.Drawing.Color.White;
            this.weightLabel6.Location = new System.Drawing.Point(296, 704);
            this.weightLabel6.Name = "weightLabel6";
            this.weightLabel6.Size = new System.Drawing.Size(64, 16);
            this.weightLabel6.TabIndex = 104;
            // 
            // countryLabel18
            // 
            this.countryLabel18.BackColor = System.Drawing.Color.White;
            this.countryLabel18.Location = new System.Drawing.Point(656, 680);
            this.countryLabel18.Name = "countryLabel18";
            this.countryLabel18.Size = new System.Drawing.Size(64, 16);
            this.countryLabel18.TabIndex = 103;
            // 
            // countryLabel12
            // 
            this.countryLabel12.BackColor = System.Drawing.Color.White;
            this.countryLabel12.Location = new System.Drawing.Point(480, 680);
            this.countryLabel12.Name = "countryLabel12";
            this.countryLabel12.Size = new System.Drawing.Size(64, 16);
            this.countryLabel12.TabIndex = 102;
            // 
            // countryLabel6
            // 
            this.countryLabel6.BackColor = System.Drawing.Color.White;
            this.countryLabel6.Location = new System.Drawing.Point(296, 680);
            this.countryLabel6.Name = "countryLabel6";
            this.countryLabel6.Size = new System.Drawing.Size(64, 16);
            this.countryLabel6.TabIndex = 101;
            // 
            // sexLabel18
            // 
            this.sexLabel18.BackColor = System.Drawing.Color.White;
            this.sexLabel18.Location = new System.Drawing.Point(656, 664);
            this.sexLabel18.Name = "sexLabel18";
            this.sexLabel18.Size = new System.Drawing.Size(64, 16);
            this.sexLabel18.TabIndex = 100;
            // 
            // sexLabel12
            // 
            this.sexLabel12.BackColor = System.Drawing.Color.White;
            this.sexLabel12.Location = new System.Drawing.Point(480, 664);
            this.sexLabel12.Name = "sexLabel12";
            this.sexLabel12.Size = new System.Drawing.Size(64, 16);
            this.sexLabel12.TabIndex = 99;
            // 
            // sexLabel6
            // 
            this.sexLabel6.BackColor = System.Drawing.Color.White;
            this.sexLabel6.Location = new System.Drawing.Point(296, 664);
            this.sexLabel6.Name = "sexLabel6";
            this.sexLabel6.Size = new System.Drawing.Size(64, 16);
            this.sexLabel6.TabIndex = 98;
            // 
            // heightLabel17
            // 
            this.heightLabel17.BackColor = System.Drawing.Color.White;
            this.heightLabel17.Location = new System.Drawing.Point(656, 624);
            this.heightLabel17.Name = "heightLabel17";
            this.heightLabel17.Size = new System.Drawing.Size(64, 16);
            this.heightLabel17.TabIndex = 97;
            // 
            // heightLabel11
            // 
            this.heightLabel11.BackColor = System.Drawing.Color.White;
            this.heightLabel11.Location = new System.Drawing.Point(480, 624);
            this.heightLabel11.Name = "heightLabel11";
            this.heightLabel11.Size = new System.Drawing.Size(64, 16);
            this.heightLabel11.TabIndex = 96;
            // 
            // heightLabel5
            // 
            this.heightLabel5.BackColor = System.Drawing.Color.White;
            this.heightLabel5.Location = new System.Drawing.Point(296, 624);
            this.heightLabel5.Name = "heightLabel5";
            this.heightLabel5.Size = new System.Drawing.Size(64, 16);
            this.heightLabel5.TabIndex = 95;
            // 
            // weightLabel17
            // 
            this.weightLabel17.BackColor = System.Drawing.Color.White;
            this.weightLabel17.Location = new System.Drawing.Point(656, 608);
            this.weightLabel17.Name = "weightLabel17";
            this.weightLabel17.Size = new System.Drawing.Size(64, 16);
            this.weightLabel17.TabIndex = 94;
            // 
            // weightLabel11
            // 
            this.weightLabel11.BackColor = System.Drawing.Color.White;
            this.weightLabel11.Location = new System.Drawing.Point(480, 608);
            this.weightLabel11.Name = "weightLabel11";
            this.weightLabel11.Size = new System.Drawing.Size(64, 16);
            this.weightLabel11.TabIndex = 93;
            // 
            // weightLabel5
            // 
            this.weightLabel5.BackColor = System.Drawing.Color.White;
            this.weightLabel5.Location = new System.Drawing.Point(296, 608);
            this.weightLabel5.Name = "weightLabel5";
            this.weightLabel5.Size = new System.Drawing.Size(64, 16);
            this.weightLabel5.TabIndex = 92;
            // 
            // countryLabel17
            // 
            this.countryLabel17.BackColor = System.Drawing.Color.White;
            this.countryLabel17.Location = new System.Drawing.Point(656, 584);
            this.countryLabel17.Name = "countryLabel17";
            this.countryLabel17.Size = new System.Drawing.Size(64, 16);
            this.countryLabel17.TabIndex = 91;
            // 
            // countryLabel11
            // 
            this.countryLabel11.BackColor = System.Drawing.Color.White;
            this.countryLabel11.Location = new System.Drawing.Point(480, 584);
            this.countryLabel11.Name = "countryLabel11";
            this.countryLabel11.Size = new System.Drawing.Size(64, 16);
            this.countryLabel11.TabIndex = 90;
            // 
            // countryLabel5
            // 
            this.countryLabel5.BackColor = System.Drawing.Color.White;
            this.countryLabel5.Location = new System.Drawing.Point(296, 584);
            this.countryLabel5.Name = "countryLabel5";
            this.countryLabel5.Size = new System.Drawing.Size(64, 16);
            this.countryLabel5.TabIndex = 89;
            // 
            // sexLabel17
            // 
            this.sexLabel17.BackColor = System.Drawing.Color.White;
            this.sexLabel17.Location = new System.Drawing.Point(656, 568);
            this.sexLabel17.Name = "sexLabel17";
            this.sexLabel17.Size = new System.Drawing.Size(64, 16);
            this.sexLabel17.TabIndex = 88;
            // 
            // sexLabel11
            // 
            this.sexLabel11.BackColor = System.Drawing.Color.White;
            this.sexLabel11.Location = new System.Drawing.Point(480, 568);
            this.sexLabel11.Name = "sexLabel11";
            this.sexLabel11.Size = new System.Drawing.Size(64, 16);
            this.sexLabel11.TabIndex = 87;
            // 
            // sexLabel5
            // 
            this.sexLabel5.BackColor = System.Drawing.Color.White;
            this.sexLabel5.Location = new System.Drawing.Point(296, 568);
            this.sexLabel5.Name = "sexLabel5";
            this.sexLabel5.Size = new System.Drawing.Size(64, 16);
            this.sexLabel5.TabIndex = 86;
            // 
            // heightLabel16
            // 
            this.heightLabel16.BackColor = System.Drawing.Color.White;
            this.heightLabel16.Location = new System.Drawing.Point(656, 520);
            this.heightLabel16.Name = "heightLabel16";
            this.heightLabel16.Size = new System.Drawing.Size(64, 16);
            this.heightLabel16.TabIndex = 85;
            // 
            // heightLabel10
            // 
            this.heightLabel10.BackColor = System.Drawing.Color.White;
            this.heightLabel10.Location = new System.Drawing.Point(480, 520);
            this.heightLabel10.Name = "heightLabel10";
            this.heightLabel10.Size = new System.Drawing.Size(64, 16);
            this.heightLabel10.TabIndex = 84;
            // 
            // heightLabel4
            // 
            this.heightLabel4.BackColor = System.Drawing.Color.White;
            this.heightLabel4.Location = new System.Drawing.Point(296, 520);
            this.heightLabel4.Name = "heightLabel4";
            this.heightLabel4.Size = new System.Drawing.Size(64, 16);
            this.heightLabel4.TabIndex = 83;
            // 
            // weightLabel16
            // 
            this.weightLabel16.BackColor = System.Drawing.Color.White;
            this.weightLabel16.Location = new System.Drawing.Point(656, 504);
            this.weightLabel16.Name = "weightLabel16";
            this.weightLabel16.Size = new System.Drawing.Size(64, 16);
            this.weightLabel16.TabIndex = 82;
            // 
            // weightLabel10
            // 
            this.weightLabel10.BackColor = System.Drawing.Color.White;
            this.weightLabel10.Location = new System.Drawing.Point(480, 504);
            this.weightLabel10.Name = "weightLabel10";
            this.weightLabel10.Size = new System.Drawing.Size(64, 16);
            this.weightLabel10.TabIndex = 81;
            // 
            // weightLabel4
            // 
            this.weightLabel4.BackColor = System.Drawing.Color.White;
            this.weightLabel4.Location = new System.Drawing.Point(296, 504);
            this.weightLabel4.Name = "weightLabel4";
            this.weightLabel4.Size = new System.Drawing.Size(64, 16);
            this.weightLabel4.TabIndex = 80;
            // 
            // countryLabel16
            // 
            this.countryLabel16.BackColor = System.Drawing.Color.White;
            this.countryLabel16.Location = new System.Drawing.Point(656, 480);
            this.countryLabel16.Name = "countryLabel16";
            this.countryLabel16.Size = new System.Drawing.Size(64, 16);
            this.countryLabel16.TabIndex = 79;
            // 
            // countryLabel10
            // 
            this.countryLabel10.BackColor = System.Drawing.Color.White;
            this.countryLabel10.Location = new System.Drawing.Point(480, 480);
            this.countryLabel10.Name = "countryLabel10";
            this.countryLabel10.Size = new System.Drawing.Size(64, 16);
            this.countryLabel10.TabIndex = 78;
            // 
            // countryLabel4
            // 
            this.countryLabel4.BackColor = System.Drawing.Color.White;
            this.countryLabel4.Location = new System.Drawing.Point(296, 480);
            this.countryLabel4.Name = "countryLabel4";
            this.countryLabel4.Size = new System.Drawing.Size(64, 16);
            this.countryLabel4.TabIndex = 77;
            // 
            // sexLabel16
            // 
            this.sexLabel16.BackColor = System.Drawing.Color.White;
            this.sexLabel16.Location = new System.Drawing.Point(656, 464);
            this.sexLabel16.Name = "sexLabel16";
            this.sexLabel16.Size = new System.Drawing.Size(64, 16);
            this.sexLabel16.TabIndex = 76;
            // 
            // sexLabel10
            // 
            this.sexLabel10.BackColor = System.Drawing.Color.White;
            this.sexLabel10.Location = new System.Drawing.Point(480, 464);
            this.sexLabel10.Name = "sexLabel10";
            this.sexLabel10.Size = new System.Drawing.Size(64, 16);
            this.sexLabel10.TabIndex = 75;
            // 
            // sexLabel4
            // 
            this.sexLabel4.BackColor = System.Drawing.Color.White;
            this.sexLabel4.Location = new System.Drawing.Point(296, 464);
            this.sexLabel4.Name = "sexLabel4";
            this.sexLabel4.Size = new System.Drawing.Size(64, 16);
            this.sexLabel4.TabIndex = 74;
            // 
            // heightLabel15
            // 
            this.heightLabel15.BackColor = System.Drawing.Color.White;
            this.heightLabel15.Location = new System.Drawing.Point(656, 424);
            this.heightLabel15.Name = "heightLabel15";
            this.heightLabel15.Size = new System.Drawing.Size(64, 16);
            this.heightLabel15.TabIndex = 73;
            // 
            // heightLabel9
            // 
            this.heightLabel9.BackColor = System.Drawing.Color.White;
            this.heightLabel9.Location = new System.Drawing.Point(480, 424);
            this.heightLabel9.Name = "heightLabel9";
            this.heightLabel9.Size = new System.Drawing.Size(64, 16);
            this.heightLabel9.TabIndex = 72;
            // 
            // heightLabel3
            // 
            this.heightLabel3.BackColor = System.Drawing.Color.White;
            this.heightLabel3.Location = new System.Drawing.Point(296, 424);
            this.heightLabel3.Name = "heightLabel3";
            this.heightLabel3.Size = new System.Drawing.Size(64, 16);
            this.heightLabel3.TabIndex = 71;
            // 
            // weightLabel15
            // 
            this.weightLabel15.BackColor = System.Drawing.Color.White;
            this.weightLabel15.Location = new System.Drawing.Point(656, 408);
            this.weightLabel15.Name = "weightLabel15";
            this.weightLabel15.Size = new System.Drawing.Size(64, 16);
            this.weightLabel15.TabIndex = 70;
            // 
            // weightLabel9
            // 
            this.weightLabel9.BackColor = System.Drawing.Color.White;
            this.weightLabel9.Location = new System.Drawing.Point(480, 408);
            this.weightLabel9.Name = "weightLabel9";
            this.weightLabel9.Size = new System.Drawing.Size(64, 16);
            this.weightLabel9.TabIndex = 69;
            // 
            // weightLabel3
            // 
            this.weightLabel3.BackColor = System.Drawing.Color.White;
            this.weightLabel3.Location = new System.Drawing.Point(296, 408);
            this.weightLabel3.Name = "weightLabel3";
            this.weightLabel3.Size = new System.Drawing.Size(64, 16);
            this.weightLabel3.TabIndex = 68;
            // 
            // countryLabel15
            // 
            this.countryLabel15.BackColor = System.Drawing.Color.White;
            this.countryLabel15.Location = new System.Drawing.Point(656, 384);
            this.countryLabel15.Name = "countryLabel15";
            this.countryLabel15.Size = new System.Drawing.Size(64, 16);
            this.countryLabel15.TabIndex = 67;
            // 
            // countryLabel9
            // 
            this.countryLabel9.BackColor = System.Drawing.Color.White;
            this.countryLabel9.Location = new System.Drawing.Point(480, 384);
            this.countryLabel9.Name = "countryLabel9";
            this.countryLabel9.Size = new System.Drawing.Size(64, 16);
            this.countryLabel9.TabIndex = 66;
            // 
            // sexLabel15
            // 
            this.sexLabel15.BackColor = System.Drawing.Color.White;
            this.sexLabel15.Location = new System.Drawing.Point(656, 368);
            this.sexLabel15.Name = "sexLabel15";
            this.sexLabel15.Size = new System.Drawing.Size(64, 16);
            this.sexLabel15.TabIndex = 64;
            // 
            // sexLabel9
            // 
            this.sexLabel9.BackColor = System.Drawing.Color.White;
            this.sexLabel9.Location = new System.Drawing.Point(480, 368);
            this.sexLabel9.Name = "sexLabel9";
            this.sexLabel9.Size = new System.Drawing.Size(64, 16);
            this.sexLabel9.TabIndex = 63;
            // 
            // sexLabel3
            // 
            this.sexLabel3.BackColor = System.Drawing.Color.White;
            this.sexLabel3.Location = new System.Drawing.Point(296, 368);
            this.sexLabel3.Name = "sexLabel3";
            this.sexLabel3.Size = new System.Drawing.Size(64, 16);
            this.sexLabel3.TabIndex = 62;
            // 
            // heightLabel14
            // 
            this.heightLabel14.BackColor = System.Drawing.Color.White;
            this.heightLabel14.Location = new System.Drawing.Point(656, 328);
            this.heightLabel14.Name = "heightLabel14";
            this.heightLabel14.Size = new System.Drawing.Size(64, 16);
            this.heightLabel14.TabIndex = 61;
            // 
            // heightLabel8
            // 
            this.heightLabel8.BackColor = System.Drawing.Color.White;
            this.heightLabel8.Location = new System.Drawing.Point(480, 328);
            this.heightLabel8.Name = "heightLabel8";
            this.heightLabel8.Size = new System.Drawing.Size(64, 16);
            this.heightLabel8.TabIndex = 60;
            // 
            // heightLabel2
            // 
            this.heightLabel2.BackColor = System.Drawing.Color.White;
            this.heightLabel2.Location = new System.Drawing.Point(296, 328);
            this.heightLabel2.Name = "heightLabel2";
            this.heightLabel2.Size = new System.Drawing.Size(64, 16);
            this.heightLabel2.TabIndex = 59;
            // 
            // weightLabel14
            // 
            this.weightLabel14.BackColor = System.Drawing.Color.White;
            this.weightLabel14.Location = new System.Drawing.Point(656, 312);
            this.weightLabel14.Name = "weightLabel14";
            this.weightLabel14.Size = new System.Drawing.Size(64, 16);
            this.weightLabel14.TabIndex = 58;
            // 
            // weightLabel8
            // 
            this.weightLabel8.BackColor = System.Drawing.Color.White;
            this.weightLabel8.Location = new System.Drawing.Point(480, 312);
            this.weightLabel8.Name = "weightLabel8";
            this.weightLabel8.Size = new System.Drawing.Size(64, 16);
            this.weightLabel8.TabIndex = 57;
            // 
            // weightLabel2
            // 
            this.weightLabel2.BackColor = System.Drawing.Color.White;
            this.weightLabel2.Location = new System.Drawing.Point(296, 312);
            this.weightLabel2.Name = "weightLabel2";
            this.weightLabel2.Size = new System.Drawing.Size(64, 16);
            this.weightLabel2.TabIndex = 56;
            // 
            // countryLabel14
            // 
            this.countryLabel14.BackColor = System.Drawing.Color.White;
            this.countryLabel14.Location = new System.Drawing.Point(656, 288);
            this.countryLabel14.Name = "countryLabel14";
            this.countryLabel14.Size = new System.Drawing.Size(64, 16);
            this.countryLabel14.TabIndex = 55;
            // 
            // countryLabel8
            // 
            this.countryLabel8.BackColor = System.Drawing.Color.White;
            this.countryLabel8.Location = new System.Drawing.Point(480, 288);
            this.countryLabel8.Name = "countryLabel8";
            this.countryLabel8.Size = new System.Drawing.Size(64, 16);
            this.countryLabel8.TabIndex = 54;
            // 
            // countryLabel2
            // 
            this.countryLabel2.BackColor = System.Drawing.Color.White;
            this.countryLabel2.Location = new System.Drawing.Point(296, 288);
            this.countryLabel2.Name = "countryLabel2";
            this.countryLabel2.Size = new System.Drawing.Size(64, 16);
            this.countryLabel2.TabIndex = 53;
            // 
            // countryLabel3
            // 
            this.countryLabel3.BackColor = System.Drawing.Color.White;
            this.countryLabel3.Location = new System.Drawing.Point(296, 384);
            this.countryLabel3.Name = "countryLabel3";
            this.countryLabel3.Size = new System.Drawing.Size(64, 16);
            this.countryLabel3.TabIndex = 65;
            // 
            // sexLabel14
            // 
            this.sexLabel14.BackColor = System.Drawing.Color.White;
            this.sexLabel14.Location = new System.Drawing.Point(656, 272);
            this.sexLabel14.Name = "sexLabel14";
            this.sexLabel14.Size = new System.Drawing.Size(64, 16);
            this.sexLabel14.TabIndex = 52;
            // 
            // sexLabel8
            // 
            this.sexLabel8.BackColor = System.Drawing.Color.White;
            this.sexLabel8.Location = new System.Drawing.Point(480, 272);
            this.sexLabel8.Name = "sexLabel8";
            this.sexLabel8.Size = new System.Drawing.Size(64, 16);
            this.sexLabel8.TabIndex = 51;
            // 
            // sexLabel2
            // 
            this.sexLabel2.BackColor = System.Drawing.Color.White;
            this.sexLabel2.Location = new System.Drawing.Point(296, 272);
            this.sexLabel2.Name = "sexLabel2";
            this.sexLabel2.Size = new System.Drawing.Size(64, 16);
            this.sexLabel2.TabIndex = 50;
            // 
            // heightLabel13
            // 
            this.heightLabel13.BackColor = System.Drawing.Color.White;
            this.heightLabel13.Location = new System.Drawing.Point(656, 224);
            this.heightLabel13.Name = "heightLabel13";
            this.heightLabel13.Size = new System.Drawing.Size(64, 16);
            this.heightLabel13.TabIndex = 49;
            // 
            // heightLabel7
            // 
            this.heightLabel7.BackColor = System.Drawing.Color.White;
            this.heightLabel7.Location = new System.Drawing.Point(480, 224);
            this.heightLabel7.Name = "heightLabel7";
            this.heightLabel7.Size = new System.Drawing.Size(64, 16);
            this.heightLabel7.TabIndex = 48;
            // 
            // heightLabel1
            // 
            this.heightLabel1.BackColor = System.Drawing.Color.White;
            this.heightLabel1.Location = new System.Drawing.Point(296, 224);
            this.heightLabel1.Name = "heightLabel1";
            this.heightLabel1.Size = new System.Drawing.Size(64, 16);
            this.heightLabel1.TabIndex = 47;
            // 
            // weightLabel13
            // 
            this.weightLabel13.BackColor = System.Drawing.Color.White;
            this.weightLabel13.Location = new System.Drawing.Point(656, 208);
            this.weightLabel13.Name = "weightLabel13";
            this.weightLabel13.Size = new System.Drawing.Size(64, 16);
            this.weightLabel13.TabIndex = 46;
            // 
            // weightLabel7
            // 
            this.weightLabel7.BackColor = System.Drawing.Color.White;
            this.weightLabel7.Location = new System.Drawing.Point(480, 208);
            this.weightLabel7.Name = "weightLabel7";
            this.weightLabel7.Size = new System.Drawing.Size(64, 16);
            this.weightLabel7.TabIndex = 45;
            // 
            // weightLabel1
            // 
            this.weightLabel1.BackColor = System.Drawing.Color.White;
            this.weightLabel1.Location = new System.Drawing.Point(296, 208);
            this.weightLabel1.Name = "weightLabel1";
            this.weightLabel1.Size = new System.Drawing.Size(64, 16);
            this.weightLabel1.TabIndex = 44;
            // 
            // countryLabel7
            // 
            this.countryLabel7.BackColor = System.Drawing.Color.White;
            this.countryLabel7.Location = new System.Drawing.Point(480, 184);
            this.countryLabel7.Name = "countryLabel7";
            this.countryLabel7.Size = new System.Drawing.Size(64, 16);
            this.countryLabel7.TabIndex = 42;
            // 
            // countryLabel1
            // 
            this.countryLabel1.BackColor = System.Drawing.Color.White;
            this.countryLabel1.Location = new System.Drawing.Point(296, 184);
            this.countryLabel1.Name = "countryLabel1";
            this.countryLabel1.Size = new System.Drawing.Size(64, 16);
            this.countryLabel1.TabIndex = 41;
            // 
            // sexLabel13
            // 
            this.sexLabel13.BackColor = System.Drawing.Color.White;
            this.sexLabel13.Location = new System.Drawing.Point(656, 168);
            this.sexLabel13.Name = "sexLabel13";
            this.sexLabel13.Size = new System.Drawing.Size(64, 16);
            this.sexLabel13.TabIndex = 40;
            // 
            // sexLabel7
            // 
            this.sexLabel7.BackColor = System.Drawing.Color.White;
            this.sexLabel7.Location = new System.Drawing.Point(480, 168);
            this.sexLabel7.Name = "sexLabel7";
            this.sexLabel7.Size = new System.Drawing.Size(64, 16);
            this.sexLabel7.TabIndex = 39;
            // 
            // sexLabel1
            // 
            this.sexLabel1.BackColor = System.Drawing.Color.White;
            this.sexLabel1.Location = new System.Drawing.Point(296, 168);
            this.sexLabel1.Name = "sexLabel1";
            this.sexLabel1.Size = new System.Drawing.Size(64, 16);
            this.sexLabel1.TabIndex = 38;
            // 
            // nameLabel18
            // 
            this.nameLabel18.BackColor = System.Drawing.Color.White;
            this.nameLabel18.Location = new System.Drawing.Point(656, 648);
            this.nameLabel18.Name = "nameLabel18";
            this.nameLabel18.Size = new System.Drawing.Size(64, 16);
            this.nameLabel18.TabIndex = 37;
            // 
            // nameLabel17
            // 
            this.nameLabel17.BackColor = System.Drawing.Color.White;
            this.nameLabel17.Location = new System.Drawing.Point(656, 552);
            this.nameLabel17.Name = "nameLabel17";
            this.nameLabel17.Size = new System.Drawing.Size(64, 16);
            this.nameLabel17.TabIndex = 36;
            // 
            // nameLabel16
            // 
            this.nameLabel16.BackColor = System.Drawing.Color.White;
            this.nameLabel16.Location = new System.Drawing.Point(656, 448);
            this.nameLabel16.Name = "nameLabel16";
            this.nameLabel16.Size = new System.Drawing.Size(64, 16);
            this.nameLabel16.TabIndex = 35;
            // 
            // nameLabel15
            // 
            this.nameLabel15.BackColor = System.Drawing.Color.White;
            this.nameLabel15.Location = new System.Drawing.Point(656, 352);
            this.nameLabel15.Name = "nameLabel15";
            this.nameLabel15.Size = new System.Drawing.Size(64, 16);
            this.nameLabel15.TabIndex = 34;
            // 
            // nameLabel14
            // 
            this.nameLabel14.BackColor = System.Drawing.Color.White;
            this.nameLabel14.Location = new System.Drawing.Point(656, 256);
            this.nameLabel14.Name = "nameLabel14";
            this.nameLabel14.Size = new System.Drawing.Size(64, 16);
            this.nameLabel14.TabIndex = 33;
            // 
            // nameLabel13
            // 
            this.nameLabel13.BackColor = System.Drawing.Color.White;
            this.nameLabel13.Location = new System.Drawing.Point(656, 152);
            this.nameLabel13.Name = "nameLabel13";
            this.nameLabel13.Size = new System.Drawing.Size(64, 16);
            this.nameLabel13.TabIndex = 32;
            // 
            // nameLabel12
            // 
            this.nameLabel12.BackColor = System.Drawing.Color.White;
            this.nameLabel12.Location = new System.Drawing.Point(480, 648);
            this.nameLabel12.Name = "nameLabel12";
            this.nameLabel12.Size = new System.Drawing.Size(64, 16);
            this.nameLabel12.TabIndex = 31;
            // 
            // nameLabel11
            // 
            this.nameLabel11.BackColor = System.Drawing.Color.White;
            this.nameLabel11.Location = new System.Drawing.Point(480, 552);
            this.nameLabel11.Name = "nameLabel11";
            this.nameLabel11.Size = new System.Drawing.Size(64, 16);
            this.nameLabel11.TabIndex = 30;
            // 
            // nameLabel10
            // 
            this.nameLabel10.BackColor = System.Drawing.Color.White;
            this.nameLabel10.Location = new System.Drawing.Point(480, 448);
            this.nameLabel10.Name = "nameLabel10";
            this.nameLabel10.Size = new System.Drawing.Size(64, 16);
            this.nameLabel10.TabIndex = 29;
            // 
            // nameLabel9
            // 
            this.nameLabel9.BackColor = System.Drawing.Color.White;
            this.nameLabel9.Location = new System.Drawing.Point(480, 352);
            this.nameLabel9.Name = "nameLabel9";
            this.nameLabel9.Size = new System.Drawing.Size(64, 16);
            this.nameLabel9.TabIndex = 28;
            // 
            // nameLabel8
            // 
            this.nameLabel8.BackColor = System.Drawing.Color.White;
            this.nameLabel8.Location = new System.Drawing.Point(480, 256);
            this.nameLabel8.Name = "nameLabel8";
            this.nameLabel8.Size = new System.Drawing.Size(64, 16);
            this.nameLabel8.TabIndex = 27;
            // 
            // nameLabel7
            // 
            this.nameLabel7.BackColor = System.Drawing.Color.White;
            this.nameLabel7.Location = new System.Drawing.Point(480, 152);
            this.nameLabel7.Name = "nameLabel7";
            this.nameLabel7.Size = new System.Drawing.Size(64, 16);
            this.nameLabel7.TabIndex = 26;
            // 
            // nameLabel6
            // 
            this.nameLabel6.BackColor = System.Drawing.Color.White;
            this.nameLabel6.Location = new System.Drawing.Point(296, 648);
            this.nameLabel6.Name = "nameLabel6";
            this.nameLabel6.Size = new System.Drawing.Size(64, 16);
            this.nameLabel6.TabIndex = 25;
            // 
            // nameLabel5
            // 
            this.nameLabel5.BackColor = System.Drawing.Color.White;
            this.nameLabel5.Location = new System.Drawing.Point(296, 552);
            this.nameLabel5.Name = "nameLabel5";
            this.nameLabel5.Size = new System.Drawing.Size(64, 16);
            this.nameLabel5.TabIndex = 24;
            // 
            // nameLabel4
            // 
            this.nameLabel4.BackColor = System.Drawing.Color.White;
            this.nameLabel4.Location = new System.Drawing.Point(296, 448);
            this.nameLabel4.Name = "nameLabel4";
            this.nameLabel4.Size = new System.Drawing.Size(64, 16);
            this.nameLabel4.TabIndex = 23;
            // 
            // nameLabel3
            // 
            this.nameLabel3.BackColor = System.Drawing.Color.White;
            this.nameLabel3.Location = new System.Drawing.Point(296, 352);
            this.nameLabel3.Name = "nameLabel3";
            this.nameLabel3.Size = new System.Drawing.Size(64, 16);
            this.nameLabel3.TabIndex = 22;
            // 
            // nameLabel2
            // 
            this.nameLabel2.BackColor = System.Drawing.Color.White;
            this.nameLabel2.Location = new System.Drawing.Point(296, 256);
            this.nameLabel2.Name = "nameLabel2";
            this.nameLabel2.Size = new System.Drawing.Size(64, 16);
            this.nameLabel2.TabIndex = 21;
            // 
            // nameLabel1
            // 
            this.nameLabel1.BackColor = System.Drawing.Color.White;
            this.nameLabel1.Location = new System.Drawing.Point(296, 152);
            this.nameLabel1.Name = "nameLabel1";
            this.nameLabel1.Size = new System.Drawing.Size(64, 16);
            this.nameLabel1.TabIndex = 20;
            // 
            // coolButton14
            // 
            this.coolButton14.BorderImage = null;
            this.coolButton14.DisableImage = null;
            this.coolButton14.EnableBtn = true;
            this.coolButton14.Location = new System.Drawing.Point(560, 256);
            this.coolButton14.MouseDownImage = null;
            this.coolButton14.MouseOverImage = null;
            this.coolButton14.Name = "coolButton14";
            this.coolButton14.OriginalImage = null;
            this.coolButton14.Size = new System.Drawing.Size(88, 88);
            this.coolButton14.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coolButton14.TabIndex = 19;
            this.coolButton14.DoubleClick += new System.EventHandler(this.coolButton14_DoubleClick);
            // 
            // coolButton15
            // 
            this.coolButton15.BorderImage = null;
            this.coolButton15.DisableImage = null;
            this.coolButton15.EnableBtn = true;
            this.coolButton15.Location = new System.Drawing.Point(560, 352);
            this.coolButton15.MouseDownImage = null;
            this.coolButton15.MouseOverImage = null;
            this.coolButton15.Name = "coolButton15";
            this.coolButton15.OriginalImage = null;
            this.coolButton15.Size = new System.Drawing.Size(88, 88);
            this.coolButton15.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coolButton15.TabIndex = 18;
            this.coolButton15.DoubleClick += new System.EventHandler(this.coolButton15_DoubleClick);
            // 
            // coolButton16
            // 
            this.coolButton16.BorderImage = null;
            this.coolButton16.DisableImage = null;
            this.coolButton16.EnableBtn = true;
            this.coolButton16.Location = new System.Drawing.Point(560, 448);
            this.coolButton16.MouseDownImage = null;
            this.coolButton16.MouseOverImage = null;
            this.coolButton16.Name = "coolButton16";
            this.coolButton16.OriginalImage = null;
            this.coolButton16.Size = new System.Drawing.Size(88, 88);
            this.coolButton16.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coolButton16.TabIndex = 17;
            this.coolButton16.DoubleClick += new System.EventHandler(this.coolButton16_DoubleClick);
            // 
            // coolButton17
            // 
            this.coolButton17.BorderImage = null;
            this.coolButton17.DisableImage = null;
            this.coolButton17.EnableBtn = true;
            this.coolButton17.Location = new System.Drawing.Point(560, 552);
            this.coolButton17.MouseDownImage = null;
            this.coolButton17.MouseOverImage = null;
            this.coolButton17.Name = "coolButton17";
            this.coolButton17.OriginalImage = null;
            this.coolButton17.Size = new System.Drawing.Size(88, 88);
            this.coolButton17.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coolButton17.TabIndex = 16;
            this.coolButton17.DoubleClick += new System.EventHandler(this.coolButton17_DoubleClick);
            // 
            // coolButton18
            // 
            this.coolButton18.BorderImage = null;
            this.coolButton18.DisableImage = null;
            this.coolButton18.EnableBtn = true;
            this.coolButton18.Location = new System.Drawing.Point(560, 648);
            this.coolButton18.MouseDownImage = null;
            this.coolButton18.MouseOverImage = null;
            this.coolButton18.Name = "coolButton18";
            this.coolButton18.OriginalImage = null;
            this.coolButton18.Size = new System.Drawing.Size(88, 88);
            this.coolButton18.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coolButton18.TabIndex = 15;
            this.coolButton18.DoubleClick += new System.EventHandler(this.coolButton18_DoubleClick);
            // 
            // coolButton8
            // 
            this.coolButton8.BorderImage = null;
            this.coolButton8.DisableImage = null;
            this.coolButton8.EnableBtn = true;
            this.coolButton8.Location = new System.Drawing.Point(384, 256);
            this.coolButton8.MouseDownImage = null;
            this.coolButton8.MouseOverImage = null;
            this.coolButton8.Name = "coolButton8";
            this.coolButton8.OriginalImage = null;
            this.coolButton8.Size = new System.Drawing.Size(88, 88);
            this.coolButton8.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coolButton8.TabIndex = 13;
            this.coolButton8.DoubleClick += new System.EventHandler(this.coolButton8_DoubleClick);
            // 
            // coolButton9
            // 
            this.coolButton9.BorderImage = null;
            this.coolButton9.DisableImage = null;
            this.coolButton9.EnableBtn = true;
            this.coolButton9.Location = new System.Drawing.Point(384, 352);
            this.coolButton9.MouseDownImage = null;
            this.coolButton9.MouseOverImage = null;
            this.coolButton9.Name = "coolButton9";
            this.coolButton9.OriginalImage = null;
            this.coolButton9.Size = new System.Drawing.Size(88, 88);
            this.coolButton9.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coolButton9.TabIndex = 12;
            this.coolButton9.DoubleClick += new System.EventHandler(this.coolButton9_DoubleClick);
            // 
            // coolButton10
            // 
            this.coolButton10.BorderImage = null;
            this.coolButton10.DisableImage = null;
            this.coolButton10.EnableBtn = true;
            this.coolButton10.Location = new System.Drawing.Point(384, 448);
            this.coolButton10.MouseDownImage = null;
            this.coolButton10.MouseOverImage = null;
            this.coolButton10.Name = "coolButton10";
            this.coolButton10.OriginalImage = null;
            this.coolButton10.Size = new System.Drawing.Size(88, 88);
            this.coolButton10.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coolButton10.TabIndex = 11;
            this.coolButton10.DoubleClick += new System.EventHandler(this.coolButton10_DoubleClick);
            // 
            // coolButton11
            // 
            this.coolButton11.BorderImage = null;
            this.coolButton11.DisableImage = null;
            this.coolButton11.EnableBtn = true;
            this.coolButton11.Location = new System.Drawing.Point(384, 552);
            this.coolButton11.MouseDownImage = null;
            this.coolButton11.MouseOverImage = null;
            this.coolButton11.Name = "coolButton11";
            this.coolButton11.OriginalImage = null;
            this.coolButton11.Size = new System.Drawing.Size(88, 88);
            this.coolButton11.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coolButton11.TabIndex = 10;
            this.coolButton11.DoubleClick += new System.EventHandler(this.coolButton11_DoubleClick);
            // 
            // coolButton12
            // 
            this.coolButton12.BorderImage = null;
            this.coolButton12.DisableImage = null;
            this.coolButton12.EnableBtn = true;
            this.coolButton12.Location = new System.Drawing.Point(384, 648);
            this.coolButton12.MouseDownImage = null;
            this.coolButton12.MouseOverImage = null;
            this.coolButton12.Name = "coolButton12";
            this.coolButton12.OriginalImage = null;
            this.coolButton12.Size = new System.Drawing.Size(88, 88);
            this.coolButton12.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coolButton12.TabIndex = 9;
            this.coolButton12.DoubleClick += new System.EventHandler(this.coolButton12_DoubleClick);
            // 
            // coolButton13
            // 
            this.coolButton13.BorderImage = null;
            this.coolButton13.DisableImage = null;
            this.coolButton13.EnableBtn = true;
            this.coolButton13.Location = new System.Drawing.Point(560, 152);
            this.coolButton13.MouseDownImage = null;
            this.coolButton13.MouseOverImage = null;
            this.coolButton13.Name = "coolButton13";
            this.coolButton13.OriginalImage = null;
            this.coolButton13.Size = new System.Drawing.Size(88, 88);
            this.coolButton13.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coolButton13.TabIndex = 8;
            this.coolButton13.DoubleClick += new System.EventHandler(this.coolButton13_DoubleClick);
            // 
            // coolButton5
            // 
            this.coolButton5.BorderImage = null;
            this.coolButton5.DisableImage = null;
            this.coolButton5.EnableBtn = true;
            this.coolButton5.Location = new System.Drawing.Point(200, 648);
            this.coolButton5.MouseDownImage = null;
            this.coolButton5.MouseOverImage = null;
            this.coolButton5.Name = "coolButton5";
            this.coolButton5.OriginalImage = null;
            this.coolButton5.Size = new System.Drawing.Size(88, 88);
            this.coolButton5.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coolButton5.TabIndex = 7;
            this.coolButton5.DoubleClick += new System.EventHandler(this.coolButton5_DoubleClick);
            // 
            // coolButton6
            // 
            this.coolButton6.BorderImage = null;
            this.coolButton6.DisableImage = null;
            this.coolButton6.EnableBtn = true;
            this.coolButton6.Location = new System.Drawing.Point(200, 552);
            this.coolButton6.MouseDownImage = null;
            this.coolButton6.MouseOverImage = null;
            this.coolButton6.Name = "coolButton6";
            this.coolButton6.OriginalImage = null;
            this.coolButton6.Size = new System.Drawing.Size(88, 88);
            this.coolButton6.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coolButton6.TabIndex = 6;
            this.coolButton6.DoubleClick += new System.EventHandler(this.coolButton6_DoubleClick);
            // 
            // coolButton7
            // 
            this.coolButton7.BorderImage = null;
            this.coolButton7.DisableImage = null;
            this.coolButton7.EnableBtn = true;
            this.coolButton7.Location = new System.Drawing.Point(384, 152);
            this.coolButton7.MouseDownImage = null;
            this.coolButton7.MouseOverImage = null;
            this.coolButton7.Name = "coolButton7";
            this.coolButton7.OriginalImage = null;
            this.coolButton7.Size = new System.Drawing.Size(88, 88);
            this.coolButton7.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coolButton7.TabIndex = 5;
            this.coolButton7.DoubleClick += new System.EventHandler(this.coolButton7_DoubleClick);
            // 
            // coolButton4
            // 
            this.coolButton4.BorderImage = null;
            this.coolButton4.DisableImage = null;
            this.coolButton4.EnableBtn = true;
            this.coolButton4.Location = new System.Drawing.Point(200, 448);
            this.coolButton4.MouseDownImage = null;
            this.coolButton4.MouseOverImage = null;
            this.coolButton4.Name = "coolButton4";
            this.coolButton4.OriginalImage = null;
            this.coolButton4.Size = new System.Drawing.Size(88, 88);
            this.coolButton4.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton4.TabIndex = 4;
            this.coolButton4.DoubleClick += new System.EventHandler(this.coolButton4_DoubleClick);
            // 
            // coolButton3
            // 
            this.coolButton3.BorderImage = null;
            this.coolButton3.DisableImage = null;
            this.coolButton3.EnableBtn = true;
            this.coolButton3.Location = new System.Drawing.Point(200, 352);
            this.coolButton3.MouseDownImage = null;
            this.coolButton3.MouseOverImage = null;
            this.coolButton3.Name = "coolButton3";
            this.coolButton3.OriginalImage = null;
            this.coolButton3.Size = new System.Drawing.Size(88, 88);
            this.coolButton3.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coolButton3.TabIndex = 3;
            this.coolButton3.DoubleClick += new System.EventHandler(this.coolButton3_DoubleClick);
            // 
            // coolButton2
            // 
            this.coolButton2.BorderImage = null;
            this.coolButton2.DisableImage = null;
            this.coolButton2.EnableBtn = true;
            this.coolButton2.Location = new System.Drawing.Point(200, 256);
            this.coolButton2.MouseDownImage = null;
            this.coolButton2.MouseOverImage = null;
            this.coolButton2.Name = "coolButton2";
            this.coolButton2.OriginalImage = null;
            this.coolButton2.Size = new System.Drawing.Size(88, 88);
            this.coolButton2.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coolButton2.TabIndex = 2;
            this.coolButton2.DoubleClick += new System.EventHandler(this.coolButton2_DoubleClick);
            // 
            // coolButton1
            // 
            this.coolButton1.BorderImage = null;
            this.coolButton1.DisableImage = null;
            this.coolButton1.EnableBtn = true;
            this.coolButton1.Location = new System.Drawing.Point(200, 152);
            this.coolButton1.MouseDownImage = null;
            this.coolButton1.MouseOverImage = null;
            this.coolButton1.Name = "coolButton1";
            this.coolButton1.OriginalImage = null;
            this.coolButton1.Size = new System.Drawing.Size(88, 88);
            this.coolButton1.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coolButton1.TabIndex = 1;
            this.coolButton1.DoubleClick += new System.EventHandler(this.coolButton1_DoubleClick);
            // 
            // bgPictureBox
            // 
            this.bgPictureBox.BackColor = System.Drawing.Color.White;
            this.bgPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("bgPictureBox.Image")));
            this.bgPictureBox.Location = new System.Drawing.Point(0, 0);
            this.bgPictureBox.Name = "bgPictureBox";
            this.bgPictureBox.Size = new System.Drawing.Size(740, 828);
            this.bgPictureBox.TabIndex = 0;
            this.bgPictureBox.TabStop = false;
            // 
            // CoolPeopleContentPanel
            // 
            this.BackColor = System.Drawing.Color.Violet;
            this.Controls.Add(this.mainPanel);
            this.Name = "CoolPeopleContentPanel";
            this.Size = new System.Drawing.Size(752, 560);
            this.Load += new System.EventHandler(this.CoolPeopleContentPanel_Load);
            this.mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Fills the six lists in slot order 1 to 18, so index i in each list refers to the same
        /// on-screen profile. This must happen before loadData, which only indexes the lists.
        /// </summary>
        private void CoolPeopleContentPanel_Load(object sender, EventArgs e){
            cbArr.Add(coolButton1);
            cbArr.Add(coolButton2);
            cbArr.Add(coolButton3);
            cbArr.Add(coolButton4);
            cbArr.Add(coolButton5);
            cbArr.Add(coolButton6);
            cbArr.Add(coolButton7);
            cbArr.Add(coolButton8);
            cbArr.Add(coolButton9);
            cbArr.Add(coolButton10);
            cbArr.Add(coolButton11);
            cbArr.Add(coolButton12);
            cbArr.Add(coolButton13);
            cbArr.Add(coolButton14);
            cbArr.Add(coolButton15);
            cbArr.Add(coolButton16);
            cbArr.Add(coolButton17);
            cbArr.Add(coolButton18);
            
            nameArr.Add(nameLabel1);
            nameArr.Add(nameLabel2);
            nameArr.Add(nameLabel3);
            nameArr.Add(nameLabel4);
            nameArr.Add(nameLabel5);
            nameArr.Add(nameLabel6);
            nameArr.Add(nameLabel7);
            nameArr.Add(nameLabel8);
            nameArr.Add(nameLabel9);
            nameArr.Add(nameLabel10);
            nameArr.Add(nameLabel11);
            nameArr.Add(nameLabel12);
            nameArr.Add(nameLabel13);
            nameArr.Add(nameLabel14);
            nameArr.Add(nameLabel15);
            nameArr.Add(nameLabel16);
            nameArr.Add(nameLabel17);
            nameArr.Add(nameLabel18);

            sexLabelArr.Add(sexLabel1);
            sexLabelArr.Add(sexLabel2);
            sexLabelArr.Add(sexLabel3);
            sexLabelArr.Add(sexLabel4);
            sexLabelArr.Add(sexLabel5);
            sexLabelArr.Add(sexLabel6);
            sexLabelArr.Add(sexLabel7);
            sexLabelArr.Add(sexLabel8);
            sexLabelArr.Add(sexLabel9);
            sexLabelArr.Add(sexLabel10);
            sexLabelArr.Add(sexLabel11);
            sexLabelArr.Add(sexLabel12);
            sexLabelArr.Add(sexLabel13);
            sexLabelArr.Add(sexLabel14);
            sexLabelArr.Add(sexLabel15);
            sexLabelArr.Add(sexLabel16);
            sexLabelArr.Add(sexLabel17);
            sexLabelArr.Add(sexLabel18);

            countryArr.Add(countryLabel1);
            countryArr.Add(countryLabel2);
            countryArr.Add(countryLabel3);
            countryArr.Add(countryLabel4);
            countryArr.Add(countryLabel5);
            countryArr.Add(countryLabel6);
            countryArr.Add(countryLabel7);
            countryArr.Add(countryLabel8);
            countryArr.Add(countryLabel9);
            countryArr.Add(countryLabel10);
            countryArr.Add(countryLabel11);
            countryArr.Add(countryLabel12);
            countryArr.Add(countryLabel13);
            countryArr.Add(countryLabel14);
            countryArr.Add(countryLabel15);
            countryArr.Add(countryLabel16);
            countryArr.Add(countryLabel17);
            countryArr.Add(countryLabel18);

            weightArr.Add(weightLabel1);
            weightArr.Add(weightLabel2);
            weightArr.Add(weightLabel3);
            weightArr.Add(weightLabel4);
            weightArr.Add(weightLabel5);
            weightArr.Add(weightLabel6);
            weightArr.Add(weightLabel7);
            weightArr.Add(weightLabel8);
            weightArr.Add(weightLabel9);
            weightArr.Add(weightLabel10);
            weightArr.Add(weightLabel11);
            weightArr.Add(weightLabel12);
            weightArr.Add(weightLabel13);
            weightArr.Add(weightLabel14);
            weightArr.Add(weightLabel15);
            weightArr.Add(weightLabel16);
            weightArr.Add(weightLabel17);
            weightArr.Add(weightLabel18);

            heightArr.Add(heightLabel1);
            heightArr.Add(heightLabel2);
            heightArr.Add(heightLabel3);
            heightArr.Add(heightLabel4);
            heightArr.Add(heightLabel5);
            heightArr.Add(heightLabel6);
            heightArr.Add(heightLabel7);
            heightArr.Add(heightLabel8);
            heightArr.Add(heightLabel9);
            heightArr.Add(heightLabel10);
            heightArr.Add(heightLabel11);
            heightArr.Add(heightLabel12);
            heightArr.Add(heightLabel13);
            heightArr.Add(heightLabel14);
            heightArr.Add(heightLabel15);
            heightArr.Add(heightLabel16);
            heightArr.Add(heightLabel17);
            heightArr.Add(heightLabel18);            
           
            // Any failure to list the folder or load the first page is swallowed, and the panel
            // just shows empty slots.
            try{
                // Only the .jpg pattern is listed. Directory.GetFiles does not promise a sort
                // order, so which profiles land on which page follows the order the file system
                // returns. If this throws, filepath keeps its empty initial array.
                filepath = Directory.GetFiles(Application.StartupPath  + "/content/coolpeople/female/", "*.jpg");            
                // Runs with pageNumber still at its initial 1, so the first 18 files show.
                loadData();
            }
            catch{}
        }

        /// <summary>
        /// Stores the dialog that every photo double-click uses to open a message draft.
        /// </summary>
        public void setDIYDialog(DIYFormDialog objDIYDialog) {
            // A later call replaces the earlier dialog for all 18 slots at once.
            diyDialog = objDIYDialog;
        }

        /// <summary>
        /// Fills the 18 slots from filepath for the current pageNumber. Callers set pageNumber and
        /// pageTextBox first.
        /// </summary>
        private void loadData(){
            // The fixed 18 must match the length of the six slot lists and the 18 used by the
            // paging arithmetic. Changing the grid size means changing all of them together.
            for (int i = 0; i < 18; i++){
                // Slot i on a page shows file index i + (pageNumber - 1) * 18, so page 3 covers
                // indices 36 to 53. Slots past the end of filepath are blanked in the else branch,
                // which is how a short last page or an empty result list clears the grid.
                if ((i + (pageNumber - 1) * 18) < filepath.Length){
                    // The profile text sits beside the photo with the same base name. Cutting the
                    // last 4 characters removes a three-letter extension and its dot, so "x.jpg"
                    // looks for "x.txt". A slot whose text file is missing is skipped.
                    if (File.Exists(filepath[i + (pageNumber - 1) * 18].Substring(0, filepath[i + (pageNumber - 1) * 18].Length - 4) + ".txt")){
                        // An exception from the image load or the text read ends this slot's
                        // update silently. Fields written before the throw stay written.
                        try{
                            ((CoolButton)cbArr[i]).OriginalImage = Image.FromFile(filepath[i + (pageNumber - 1) * 18]);
                            // Profile files are read as Big5 text, one field per line, in this
                            // order: name, sex, country, weight, height. A field is written only
                            // while lines remain, so a short file sets just its leading fields.
                            using (StreamReader sr = new StreamReader(filepath[i + (pageNumber - 1) * 18].Substring(0, filepath[i + (pageNumber - 1) * 18].Length - 4) + ".txt", System.Text.Encoding.GetEncoding("big5"))){
                                // Peek returns -1 at end of stream, so an empty text file writes
                                // no label at all.
                                if(sr.Peek() >= 0){
                                    ((Label)nameArr[i]).Text = sr.ReadLine();
                                }
                                if (sr.Peek() >= 0){
                                    ((Label)sexLabelArr[i]).Text = sr.ReadLine();
                                }
                                if (sr.Peek() >= 0){
                                    ((Label)countryArr[i]).Text = sr.ReadLine();
                                }
                                if (sr.Peek() >= 0){
                                    ((Label)weightArr[i]).Text = sr.ReadLine(); 
                                }
                                if (sr.Peek() >= 0){
                                    ((Label)heightArr[i]).Text = sr.ReadLine();
                                }                       
                            }
                        }
                        catch{}
                    }
                }
                else{
                    ((CoolButton)cbArr[i]).OriginalImage = null;
                    ((Label)nameArr[i]).Text = "";
                    ((Label)sexLabelArr[i]).Text = "";
                    ((Label)countryArr[i]).Text = "";
                    ((Label)weightArr[i]).Text = "";
                    ((Label)heightArr[i]).Text = "";
                }
            }
        }

        /// <summary>
        /// This always reloads, even when already on page 1.
        /// </summary>
        private void firstPageCoolButton_Click(object sender, EventArgs e){
            // Safe with no files. loadData then blanks every slot, because index 0 is already past
            // the end.
            pageNumber = 1;
            pageTextBox.Text = pageNumber.ToString();
            loadData();
        }

        private void previousPageCoolButton_Click(object sender, EventArgs e){
            // Page 1 is the floor, so Previous on the first page does nothing and does not reload.
            if (pageNumber > 1){
                // pageNumber changes before the box and the reload, because loadData reads only
                // the field.
                pageNumber--;
                pageTextBox.Text = pageNumber.ToString();
                loadData();
            }
        }

        private void nextCoolButton_Click(object sender, EventArgs e){
            // Page count is the ceiling of filepath.Length / 18. For example, (37 + 17) / 18 = 3
            // pages. With no files the count is 0, so Next never moves.
            if (pageNumber < ((filepath.Length + 17) / 18)){
                // Example with 40 files: the page count is (40 + 17) / 18 = 3. From page 2 this
                // moves to page 3, which shows indices 36 to 39, and its last 14 slots are
                // blanked.
                pageNumber++;
                pageTextBox.Text = pageNumber.ToString();
                loadData();
            }
        }

        private void lastCoolButton_Click(object sender, EventArgs e){
            // This is the same ceiling as the Next check, done with a remainder test. 36 files
            // give page 2, and 37 files give page 3.
            if ((filepath.Length % 18) == 0){
                // Exact multiples land on their quotient. For example, 54 files give page 3,
                // covering indices 36 to 53.
                pageNumber = filepath.Length / 18;
            }
            else{
                // A remainder needs one more page. For example, 55 files give 3 + 1 = 4, and page
                // 4 holds only index 54.
                pageNumber = filepath.Length / 18 + 1;
            }
            // No files would give page 0. Clamping to 1 keeps the offset in loadData from going
            // negative.
            if (pageNumber < 1){
                pageNumber = 1;
            }
            // Unlike Previous and Next, this reloads even when the page did not change.
            pageTextBox.Text = pageNumber.ToString();
            loadData();
        }

        private void coolButton1_DoubleClick(object sender, EventArgs e){
            // The dialog's SMS handler runs first, and then the recipient and message are set on
            // the panel it returns. The recipient is the same fixed string for every slot, not the
            // profile shown in it. setDIYDialog must have been called before any double-click, or
            // diyDialog is null here.
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setTxtBoxPeople("********");
            diyDialog.getSMSMessageBoxPanel().setMessageText("Hi, May i be your friend !!!");
        }

        /// <summary>
        /// Same body as the slot 1 handler. The slot number changes neither the recipient nor the
        /// text, and sender is passed straight on to the dialog's handler.
        /// </summary>
        private void coolButton2_DoubleClick(object sender, EventArgs e){
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setTxtBoxPeople("********");
            diyDialog.getSMSMessageBoxPanel().setMessageText("Hi, May i be your friend !!!");
        }

        private void coolButton3_DoubleClick(object sender, EventArgs e){
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setTxtBoxPeople("********");
            diyDialog.getSMSMessageBoxPanel().setMessageText("Hi, May i be your friend !!!");
        }

        private void coolButton4_DoubleClick(object sender, EventArgs e){
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setTxtBoxPeople("********");
            diyDialog.getSMSMessageBoxPanel().setMessageText("Hi, May i be your friend !!!");
        }

        /// <summary>
        /// The slot 6 handler is declared before slot 5's. Each handler is tied to its button only
        /// by the wiring in InitializeComponent, so declaration order has no effect.
        /// </summary>
        private void coolButton6_DoubleClick(object sender, EventArgs e){
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setTxtBoxPeople("********");
            diyDialog.getSMSMessageBoxPanel().setMessageText("Hi, May i be your friend !!!");
        }

        private void coolButton5_DoubleClick(object sender, EventArgs e){
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setTxtBoxPeople("********");
            diyDialog.getSMSMessageBoxPanel().setMessageText("Hi, May i be your friend !!!");
        }

        /// <summary>
        /// Slots 7 to 18 repeat the same three calls. A change to the draft text has to be made in
        /// all 18 handlers.
        /// </summary>
        private void coolButton12_DoubleClick(object sender, EventArgs e){
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setTxtBoxPeople("********");
            diyDialog.getSMSMessageBoxPanel().setMessageText("Hi, May i be your friend !!!");
        }

        private void coolButton11_DoubleClick(object sender, EventArgs e){
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setTxtBoxPeople("********");
            diyDialog.getSMSMessageBoxPanel().setMessageText("Hi, May i be your friend !!!");
        }

        private void coolButton10_DoubleClick(object sender, EventArgs e){
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setTxtBoxPeople("********");
            diyDialog.getSMSMessageBoxPanel().setMessageText("Hi, May i be your friend !!!");
        }

        private void coolButton9_DoubleClick(object sender, EventArgs e){
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setTxtBoxPeople("********");
            diyDialog.getSMSMessageBoxPanel().setMessageText("Hi, May i be your friend !!!");
        }

        private void coolButton8_DoubleClick(object sender, EventArgs e){
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setTxtBoxPeople("********");
            diyDialog.getSMSMessageBoxPanel().setMessageText("Hi, May i be your friend !!!");
        }

        private void coolButton7_DoubleClick(object sender, EventArgs e){
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setTxtBoxPeople("********");
            diyDialog.getSMSMessageBoxPanel().setMessageText("Hi, May i be your friend !!!");
        }

        /// <summary>
        /// coolButton13 heads the third column, at x 560 and y 152.
        /// </summary>
        private void coolButton13_DoubleClick(object sender, EventArgs e){
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setTxtBoxPeople("********");
            diyDialog.getSMSMessageBoxPanel().setMessageText("Hi, May i be your friend !!!");
        }

        private void coolButton14_DoubleClick(object sender, EventArgs e){
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setTxtBoxPeople("********");
            diyDialog.getSMSMessageBoxPanel().setMessageText("Hi, May i be your friend !!!");
        }

        private void coolButton15_DoubleClick(object sender, EventArgs e){
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setTxtBoxPeople("********");
            diyDialog.getSMSMessageBoxPanel().setMessageText("Hi, May i be your friend !!!");
        }

        private void coolButton16_DoubleClick(object sender, EventArgs e){
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setTxtBoxPeople("********");
            diyDialog.getSMSMessageBoxPanel().setMessageText("Hi, May i be your friend !!!");
        }

        private void coolButton17_DoubleClick(object sender, EventArgs e){
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setTxtBoxPeople("********");
            diyDialog.getSMSMessageBoxPanel().setMessageText("Hi, May i be your friend !!!");
        }

        private void coolButton18_DoubleClick(object sender, EventArgs e){
            diyDialog.picBoxDIYSMS_Click(sender, e);
            // The message text is set after the recipient. Both go to the panel returned by
            // getSMSMessageBoxPanel after picBoxDIYSMS_Click has run.
            diyDialog.getSMSMessageBoxPanel().setTxtBoxPeople("********");
            diyDialog.getSMSMessageBoxPanel().setMessageText("Hi, May i be your friend !!!");
        }

        /// <summary>
        /// If listing the folder throws, the outer catch leaves filepath unchanged, and with it the
        /// page and the grid, because the assignment never completes.
        /// </summary>
        private void searchCoolButton_Click(object sender, EventArgs e) {
            try{
                // Reads the full folder every time, so a search filters all profiles, not the
                // results of the previous search.
                filepath = Directory.GetFiles(Application.StartupPath + "/content/coolpeople/female", "*.jpg");
                ArrayList tmpArr = new ArrayList();
                // The page resets before filtering because the old page number may lie past the
                // end of the shorter result list.
                pageNumber = 1;
                pageTextBox.Text = pageNumber.ToString();
                // Each file is judged on its own, and the inner catch drops only the file whose
                // read or parse failed.
                for (int i = 0; i < filepath.Length; i++) {
                    try {
                        // The defaults are empty strings. A profile with fewer than five lines
                        // keeps height or weight empty, so an active bound on that field fails
                        // Int32.Parse and the profile is dropped.
                        string name = "";
                        string weight = "";
                        string height = "";
                        // A missing or unreadable text file throws here, and the inner catch
                        // leaves that photo out of the results.
                        using (StreamReader sr = new StreamReader(filepath[i].Substring(0, filepath[i].Length - 4) + ".txt", System.Text.Encoding.GetEncoding("big5"))) {
                            // Uses the same Big5 encoding and line order as loadData, so the name
                            // compared here is the same string the grid shows.
                            if (sr.Peek() >= 0) {
                                name = sr.ReadLine();
                            }
                            // The sex and country lines are read and thrown away only to move the
                            // reader on to weight and height.
                            if (sr.Peek() >= 0) {
                                sr.ReadLine();
                            }
                            if (sr.Peek() >= 0) {
                                sr.ReadLine();
                            }
                            if (sr.Peek() >= 0) {
                                weight = sr.ReadLine();
                            }
                            if (sr.Peek() >= 0) {
                                height = sr.ReadLine();
                            }
                        }
                        // The name must match the first line of the profile exactly and with the
                        // same case. An empty box matches every name.
                        if(nameTextBox.Text != "" && nameTextBox.Text != name){
                            continue;
                        }
                        // Both range bounds are inclusive: a profile equal to the From or To value
                        // is kept. An empty box turns that bound off. A non-numeric box value, or
                        // a non-numeric field in the file, makes Int32.Parse throw. The inner
                        // catch then drops that file, so a bad bound empties the results.
                        if(heightFromTextBox.Text != "" && Int32.Parse(height) < Int32.Parse(heightFromTextBox.Text)){
                            continue;
                        }
                        if(heightToTextBox.Text != "" && Int32.Parse(height) > Int32.Parse(heightToTextBox.Text)) {
                            continue;
                        }
                        // Weight is checked only after both height bounds have passed, and it
                        // follows the same inclusive rule.
                        if (weightFromTextBox.Text != "" && Int32.Parse(weight) < Int32.Parse(weightFromTextBox.Text)) {
                            continue;
                        }
                        if (weightToTextBox.Text != "" && Int32.Parse(weight) > Int32.Parse(weightToTextBox.Text)) {
                            continue;
                        }
                        // Matches are kept in folder order, so the filtered pages follow the
                        // listing order.
                        tmpArr.Add(filepath[i]);
                    }
                    catch { }
                }
                // Search replaces filepath with the matches, so all paging after it walks only the
                // filtered list. It only stops when Load runs again.
                filepath = (string[])(tmpArr.ToArray(typeof(string)));
                // Shows page 1 of the matches. With no matches, every slot is blanked, and both
                // Next and Last then stay on page 1.
                loadData();
            }
            catch { }
        }
    }
}
