using System.Windows.Forms;

namespace LormeVik.AnimationForm
{
    partial class AnimationPanel
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受control管理的資源則為 true，否則為 false。</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AnimationPanel));
            this.colorLabel = new System.Windows.Forms.Label();
            this.txtBoxPeople = new System.Windows.Forms.TextBox();
            this.verticalFlipPictureBox = new System.Windows.Forms.PictureBox();
            this.circlePictureBox = new System.Windows.Forms.PictureBox();
            this.linePictureBox = new System.Windows.Forms.PictureBox();
            this.fillPictureBox = new System.Windows.Forms.PictureBox();
            this.eyeDropperPictureBox = new System.Windows.Forms.PictureBox();
            this.zoomPictureBox = new System.Windows.Forms.PictureBox();
            this.horizontalFlipPictureBox = new System.Windows.Forms.PictureBox();
            this.rectPictureBox = new System.Windows.Forms.PictureBox();
            this.textPictureBox = new System.Windows.Forms.PictureBox();
            this.brushPictureBox = new System.Windows.Forms.PictureBox();
            this.rubberPictureBox = new System.Windows.Forms.PictureBox();
            this.selectionPictureBox = new System.Windows.Forms.PictureBox();
            this.redoPictureBox = new System.Windows.Forms.PictureBox();
            this.undoPictureBox = new System.Windows.Forms.PictureBox();
            this.negativePictureBox = new System.Windows.Forms.PictureBox();
            this.sharpenPictureBox = new System.Windows.Forms.PictureBox();
            this.openPictureBox = new System.Windows.Forms.PictureBox();
            this.savePictureBox = new System.Windows.Forms.PictureBox();
            this.rotatePictureBox = new System.Windows.Forms.PictureBox();
            this.blurPictureBox = new System.Windows.Forms.PictureBox();
            this.flipPictureBox = new System.Windows.Forms.PictureBox();
            this.copyPictureBox = new System.Windows.Forms.PictureBox();
            this.pastePictureBox = new System.Windows.Forms.PictureBox();
            this.cutPictureBox = new System.Windows.Forms.PictureBox();
            this.newPictureBox = new System.Windows.Forms.PictureBox();
            this.timeLinePanel = new System.Windows.Forms.Panel();
            this.timeLinePictureBox = new System.Windows.Forms.PictureBox();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.mainPicturePanel = new System.Windows.Forms.Panel();
            this.mainPictureBox = new System.Windows.Forms.PictureBox();
            this.settingCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.btnRecipient = new LormeVik.Library.CoolButton.CoolButton();
            this.btnConfirmSend = new LormeVik.Library.CoolButton.CoolButton();
            this.timeLinePanel.SuspendLayout();
            this.mainPicturePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // colorLabel
            // 
            this.colorLabel.BackColor = System.Drawing.Color.White;
            this.colorLabel.Location = new System.Drawing.Point(16, 280);
            this.colorLabel.Name = "colorLabel";
            this.colorLabel.Size = new System.Drawing.Size(32, 26);
            this.colorLabel.TabIndex = 60;
            this.colorLabel.Click += new System.EventHandler(this.colorLabel_Click);
            // 
            // txtBoxPeople
            // 
            this.txtBoxPeople.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); 
            this.txtBoxPeople.BackColor = System.Drawing.Color.Gainsboro;
            this.txtBoxPeople.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBoxPeople.ForeColor = System.Drawing.Color.Black;
            this.txtBoxPeople.Location = new System.Drawing.Point(90, 6);
            this.txtBoxPeople.Name = "txtBoxPeople";
            this.txtBoxPeople.Size = new System.Drawing.Size(496, 22);
            this.txtBoxPeople.TabIndex = 57;
            this.txtBoxPeople.Text = "";
            this.txtBoxPeople.TextChanged += new System.EventHandler(this.txtBoxPeople_TextChanged);
            // 
            // verticalFlipPictureBox
            // 
            this.verticalFlipPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("verticalFlipPictureBox.Image")));
            this.verticalFlipPictureBox.Location = new System.Drawing.Point(32, 248);
            this.verticalFlipPictureBox.Name = "verticalFlipPictureBox";
            this.verticalFlipPictureBox.Size = new System.Drawing.Size(23, 22);
            this.verticalFlipPictureBox.TabIndex = 55;
            this.verticalFlipPictureBox.TabStop = false;
            // 
            // circlePictureBox
            // 
            this.circlePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("circlePictureBox.Image")));
            this.circlePictureBox.Location = new System.Drawing.Point(32, 224);
            this.circlePictureBox.Name = "circlePictureBox";
            this.circlePictureBox.Size = new System.Drawing.Size(23, 22);
            this.circlePictureBox.TabIndex = 54;
            this.circlePictureBox.TabStop = false;
            // 
            // linePictureBox
            // 
            this.linePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("linePictureBox.Image")));
            this.linePictureBox.Location = new System.Drawing.Point(32, 208);
            this.linePictureBox.Name = "linePictureBox";
            this.linePictureBox.Size = new System.Drawing.Size(23, 22);
            this.linePictureBox.TabIndex = 53;
            this.linePictureBox.TabStop = false;
            // 
            // fillPictureBox
            // 
            this.fillPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("fillPictureBox.Image")));
            this.fillPictureBox.Location = new System.Drawing.Point(32, 184);
            this.fillPictureBox.Name = "fillPictureBox";
            this.fillPictureBox.Size = new System.Drawing.Size(23, 22);
            this.fillPictureBox.TabIndex = 52;
            this.fillPictureBox.TabStop = false;
            // 
            // eyeDropperPictureBox
            // 
            this.eyeDropperPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("eyeDropperPictureBox.Image")));
            this.eyeDropperPictureBox.Location = new System.Drawing.Point(32, 160);
            this.eyeDropperPictureBox.Name = "eyeDropperPictureBox";
            this.eyeDropperPictureBox.Size = new System.Drawing.Size(23, 22);
            this.eyeDropperPictureBox.TabIndex = 51;
            this.eyeDropperPictureBox.TabStop = false;
            // 
            // zoomPictureBox
            // 
            this.zoomPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("zoomPictureBox.Image")));
            this.zoomPictureBox.Location = new System.Drawing.Point(32, 136);
            this.zoomPictureBox.Name = "zoomPictureBox";
            this.zoomPictureBox.Size = new System.Drawing.Size(23, 22);
            this.zoomPictureBox.TabIndex = 50;
            this.zoomPictureBox.TabStop = false;
            // 
            // horizontalFlipPictureBox
            // 
            this.horizontalFlipPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("horizontalFlipPictureBox.Image")));
            this.horizontalFlipPictureBox.Location = new System.Drawing.Point(8, 248);
            this.horizontalFlipPictureBox.Name = "horizontalFlipPictureBox";
            this.horizontalFlipPictureBox.Size = new System.Drawing.Size(23, 22);
            this.horizontalFlipPictureBox.TabIndex = 49;
            this.horizontalFlipPictureBox.TabStop = false;
            // 
            // rectPictureBox
            // 
            this.rectPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("rectPictureBox.Image")));
            this.rectPictureBox.Location = new System.Drawing.Point(8, 224);
            this.rectPictureBox.Name = "rectPictureBox";
            this.rectPictureBox.Size = new System.Drawing.Size(23, 22);
            this.rectPictureBox.TabIndex = 48;
            this.rectPictureBox.TabStop = false;
            // 
            // textPictureBox
            // 
            this.textPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("textPictureBox.Image")));
            this.textPictureBox.Location = new System.Drawing.Point(8, 208);
            this.textPictureBox.Name = "textPictureBox";
            this.textPictureBox.Size = new System.Drawing.Size(23, 22);
            this.textPictureBox.TabIndex = 47;
            this.textPictureBox.TabStop = false;
            // 
            // brushPictureBox
            // 
            this.brushPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("brushPictureBox.Image")));
            this.brushPictureBox.Location = new System.Drawing.Point(8, 184);
            this.brushPictureBox.Name = "brushPictureBox";
            this.brushPictureBox.Size = new System.Drawing.Size(23, 22);
            this.brushPictureBox.TabIndex = 46;
            this.brushPictureBox.TabStop = false;
            // 
            // rubberPictureBox
            // 
            this.rubberPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("rubberPictureBox.Image")));
            this.rubberPictureBox.Location = new System.Drawing.Point(8, 160);
            this.rubberPictureBox.Name = "rubberPictureBox";
            this.rubberPictureBox.Size = new System.Drawing.Size(23, 22);
            this.rubberPictureBox.TabIndex = 45;
            this.rubberPictureBox.TabStop = false;
            // 
            // selectionPictureBox
            // 
            this.selectionPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("selectionPictureBox.Image")));
            this.selectionPictureBox.Location = new System.Drawing.Point(8, 136);
            this.selectionPictureBox.Name = "selectionPictureBox";
            this.selectionPictureBox.Size = new System.Drawing.Size(23, 22);
            this.selectionPictureBox.TabIndex = 44;
            this.selectionPictureBox.TabStop = false;
            // 
            // redoPictureBox
            // 
            this.redoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("redoPictureBox.Image")));
            this.redoPictureBox.Location = new System.Drawing.Point(368, 104);
            this.redoPictureBox.Name = "redoPictureBox";
            this.redoPictureBox.Size = new System.Drawing.Size(36, 25);
            this.redoPictureBox.TabIndex = 43;
            this.redoPictureBox.TabStop = false;
            // 
            // undoPictureBox
            // 
            this.undoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("undoPictureBox.Image")));
            this.undoPictureBox.Location = new System.Drawing.Point(328, 104);
            this.undoPictureBox.Name = "undoPictureBox";
            this.undoPictureBox.Size = new System.Drawing.Size(39, 25);
            this.undoPictureBox.TabIndex = 42;
            this.undoPictureBox.TabStop = false;
            // 
            // negativePictureBox
            // 
            this.negativePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("negativePictureBox.Image")));
            this.negativePictureBox.Location = new System.Drawing.Point(288, 104);
            this.negativePictureBox.Name = "negativePictureBox";
            this.negativePictureBox.Size = new System.Drawing.Size(39, 25);
            this.negativePictureBox.TabIndex = 41;
            this.negativePictureBox.TabStop = false;
            this.negativePictureBox.Click += new System.EventHandler(this.negativePictureBox_Click);
            // 
            // sharpenPictureBox
            // 
            this.sharpenPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("sharpenPictureBox.Image")));
            this.sharpenPictureBox.Location = new System.Drawing.Point(248, 104);
            this.sharpenPictureBox.Name = "sharpenPictureBox";
            this.sharpenPictureBox.Size = new System.Drawing.Size(39, 25);
            this.sharpenPictureBox.TabIndex = 40;
            this.sharpenPictureBox.TabStop = false;
            this.sharpenPictureBox.Click += new System.EventHandler(this.sharpenPictureBox_Click);
            // 
            // openPictureBox
            // 
            this.openPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("openPictureBox.Image")));
            this.openPictureBox.Location = new System.Drawing.Point(48, 104);
            this.openPictureBox.Name = "openPictureBox";
            this.openPictureBox.Size = new System.Drawing.Size(39, 24);
            this.openPictureBox.TabIndex = 39;
            this.openPictureBox.TabStop = false;
            this.openPictureBox.Click += new System.EventHandler(this.openPictureBox_Click);
            // 
            // savePictureBox
            // 
            this.savePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("savePictureBox.Image")));
            this.savePictureBox.Location = new System.Drawing.Point(88, 104);
            this.savePictureBox.Name = "savePictureBox";
            this.savePictureBox.Size = new System.Drawing.Size(39, 24);
            this.savePictureBox.TabIndex = 38;
            this.savePictureBox.TabStop = false;
            this.savePictureBox.Click += new System.EventHandler(this.savePictureBox_Click);
            // 
            // rotatePictureBox
            // 
            this.rotatePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("rotatePictureBox.Image")));
            this.rotatePictureBox.Location = new System.Drawing.Point(168, 104);
            this.rotatePictureBox.Name = "rotatePictureBox";
            this.rotatePictureBox.Size = new System.Drawing.Size(39, 25);
            this.rotatePictureBox.TabIndex = 37;
            this.rotatePictureBox.TabStop = false;
            this.rotatePictureBox.Click += new System.EventHandler(this.rotatePictureBox_Click);
            // 
            // blurPictureBox
            // 
            this.blurPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("blurPictureBox.Image")));
            this.blurPictureBox.Location = new System.Drawing.Point(208, 104);
            this.blurPictureBox.Name = "blurPictureBox";
            this.blurPictureBox.Size = new System.Drawing.Size(39, 25);
            this.blurPictureBox.TabIndex = 36;
            this.blurPictureBox.TabStop = false;
            this.blurPictureBox.Click += new System.EventHandler(this.blurPictureBox_Click);
            // 
            // flipPictureBox
            // 
            this.flipPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("flipPictureBox.Image")));
            this.flipPictureBox.Location = new System.Drawing.Point(136, 104);
            this.flipPictureBox.Name = "flipPictureBox";
            this.flipPictureBox.Size = new System.Drawing.Size(39, 25);
            this.flipPictureBox.TabIndex = 35;
            this.flipPictureBox.TabStop = false;
            this.flipPictureBox.Click += new System.EventHandler(this.flipPictureBox_Click);
            // 
            // copyPictureBox
            // 
            this.copyPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("copyPictureBox.Image")));
            this.copyPictureBox.Location = new System.Drawing.Point(48, 448);
            this.copyPictureBox.Name = "copyPictureBox";
            this.copyPictureBox.Size = new System.Drawing.Size(39, 25);
            this.copyPictureBox.TabIndex = 34;
            this.copyPictureBox.TabStop = false;
            this.copyPictureBox.Visible = false;
            // 
            // pastePictureBox
            // 
            this.pastePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pastePictureBox.Image")));
            this.pastePictureBox.Location = new System.Drawing.Point(88, 448);
            this.pastePictureBox.Name = "pastePictureBox";
            this.pastePictureBox.Size = new System.Drawing.Size(39, 25);
            this.pastePictureBox.TabIndex = 33;
            this.pastePictureBox.TabStop = false;
            this.pastePictureBox.Visible = false;
            // 
            // cutPictureBox
            // 
            this.cutPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("cutPictureBox.Image")));
            this.cutPictureBox.Location = new System.Drawing.Point(8, 448);
            this.cutPictureBox.Name = "cutPictureBox";
            this.cutPictureBox.Size = new System.Drawing.Size(40, 25);
            this.cutPictureBox.TabIndex = 32;
            this.cutPictureBox.TabStop = false;
            this.cutPictureBox.Visible = false;
            // 
            // newPictureBox
            // 
            this.newPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("newPictureBox.Image")));
            this.newPictureBox.Location = new System.Drawing.Point(8, 104);
            this.newPictureBox.Name = "newPictureBox";
            this.newPictureBox.Size = new System.Drawing.Size(40, 24);
            this.newPictureBox.TabIndex = 31;
            this.newPictureBox.TabStop = false;
            this.newPictureBox.Click += new System.EventHandler(this.newPictureBox_Click);
            // 
            // timeLinePanel
            // 
            this.timeLinePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); 
            this.timeLinePanel.AutoScroll = true;
            this.timeLinePanel.Controls.Add(this.timeLinePictureBox);
            this.timeLinePanel.Location = new System.Drawing.Point(8, 35);
            this.timeLinePanel.Name = "timeLinePanel";
            this.timeLinePanel.Size = new System.Drawing.Size(584, 64);
            this.timeLinePanel.TabIndex = 63;
            // 
            // timeLinePictureBox
            // 
            this.timeLinePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("timeLinePictureBox.Image")));
            this.timeLinePictureBox.Location = new System.Drawing.Point(0, 0);
            this.timeLinePictureBox.Name = "timeLinePictureBox";
            this.timeLinePictureBox.Size = new System.Drawing.Size(1040, 45);
            this.timeLinePictureBox.TabIndex = 64;
            this.timeLinePictureBox.TabStop = false;
            this.timeLinePictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.timeLinePictureBox_Paint);
            this.timeLinePictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.timeLinePictureBox_MouseDown);
            // 
            // mainPicturePanel
            // 
            this.mainPicturePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right))); 
            this.mainPicturePanel.AutoScroll = true;
            this.mainPicturePanel.Controls.Add(this.mainPictureBox);
            this.mainPicturePanel.Location = new System.Drawing.Point(64, 136);
            this.mainPicturePanel.Name = "mainPicturePanel";
            this.mainPicturePanel.Size = new System.Drawing.Size(528, 304);
            this.mainPicturePanel.TabIndex = 66;
            // 
            // mainPictureBox
            // 
            this.mainPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right))); 
            this.mainPictureBox.BackColor = System.Drawing.Color.White;
            this.mainPictureBox.Location = new System.Drawing.Point(0, -4);
            this.mainPictureBox.Name = "mainPictureBox";
            this.mainPictureBox.Size = new System.Drawing.Size(584, 304);
            this.mainPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.mainPictureBox.TabIndex = 59;
            this.mainPictureBox.TabStop = false;
            // 
            // settingCoolButton
            // 
            this.settingCoolButton.BorderImage = null;
            this.settingCoolButton.DisableImage = null;
            this.settingCoolButton.EnableBtn = true;
            this.settingCoolButton.Location = new System.Drawing.Point(416, 104);
            this.settingCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("settingCoolButton.MouseDownImage")));
            this.settingCoolButton.MouseOverImage = null;
            this.settingCoolButton.Name = "settingCoolButton";
            this.settingCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("settingCoolButton.OriginalImage")));
            this.settingCoolButton.Size = new System.Drawing.Size(52, 21);
            this.settingCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.settingCoolButton.TabIndex = 67;
            this.settingCoolButton.ToolTips = "";
            // 
            // btnRecipient
            // 
            this.btnRecipient.BorderImage = null;
            this.btnRecipient.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.DisableImage")));
            this.btnRecipient.EnableBtn = true;
            this.btnRecipient.Location = new System.Drawing.Point(6, 6);
            this.btnRecipient.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.MouseDownImage")));
            this.btnRecipient.MouseOverImage = null;
            this.btnRecipient.Name = "btnRecipient";
            this.btnRecipient.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.OriginalImage")));
            this.btnRecipient.Size = new System.Drawing.Size(81, 21);
            this.btnRecipient.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.btnRecipient.TabIndex = 68;
            this.btnRecipient.ToolTips = "";
            this.btnRecipient.Click += new System.EventHandler(this.btnRecipient_Click);
            // 
            // btnConfirmSend
            // 
            this.btnConfirmSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
            this.btnConfirmSend.BorderImage = null;
            this.btnConfirmSend.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.DisableImage")));
            this.btnConfirmSend.EnableBtn = true;
            this.btnConfirmSend.Location = new System.Drawing.Point(517, 436);
            this.btnConfirmSend.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.MouseDownImage")));
            this.btnConfirmSend.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.MouseOverImage")));
            this.btnConfirmSend.Name = "btnConfirmSend";
            this.btnConfirmSend.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.OriginalImage")));
            this.btnConfirmSend.Size = new System.Drawing.Size(75, 41);
            this.btnConfirmSend.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.btnConfirmSend.TabIndex = 112;
            this.btnConfirmSend.ToolTips = "";
            this.btnConfirmSend.Click += new System.EventHandler(this.btnConfirmSend_Click);
            // 
            // AnimationPanel
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.btnConfirmSend);
            this.Controls.Add(this.btnRecipient);
            this.Controls.Add(this.settingCoolButton);
            this.Controls.Add(this.mainPicturePanel);
            this.Controls.Add(this.timeLinePanel);
            this.Controls.Add(this.colorLabel);
            this.Controls.Add(this.txtBoxPeople);
            this.Controls.Add(this.verticalFlipPictureBox);
            this.Controls.Add(this.circlePictureBox);
            this.Controls.Add(this.linePictureBox);
            this.Controls.Add(this.fillPictureBox);
            this.Controls.Add(this.eyeDropperPictureBox);
            this.Controls.Add(this.zoomPictureBox);
            this.Controls.Add(this.horizontalFlipPictureBox);
            this.Controls.Add(this.rectPictureBox);
            this.Controls.Add(this.textPictureBox);
            this.Controls.Add(this.brushPictureBox);
            this.Controls.Add(this.rubberPictureBox);
            this.Controls.Add(this.selectionPictureBox);
            this.Controls.Add(this.redoPictureBox);
            this.Controls.Add(this.undoPictureBox);
            this.Controls.Add(this.negativePictureBox);
            this.Controls.Add(this.sharpenPictureBox);
            this.Controls.Add(this.openPictureBox);
            this.Controls.Add(this.savePictureBox);
            this.Controls.Add(this.rotatePictureBox);
            this.Controls.Add(this.blurPictureBox);
            this.Controls.Add(this.flipPictureBox);
            this.Controls.Add(this.copyPictureBox);
            this.Controls.Add(this.pastePictureBox);
            this.Controls.Add(this.cutPictureBox);
            this.Controls.Add(this.newPictureBox);
            this.Name = "AnimationPanel";
            this.Size = new System.Drawing.Size(600, 480);
            this.Load += new System.EventHandler(this.AnimationPanel_Load);
            this.timeLinePanel.ResumeLayout(false);
            this.mainPicturePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        System.Windows.Forms.Label colorLabel;
        System.Windows.Forms.TextBox txtBoxPeople;
        System.Windows.Forms.PictureBox verticalFlipPictureBox;
        System.Windows.Forms.PictureBox circlePictureBox;
        System.Windows.Forms.PictureBox linePictureBox;
        System.Windows.Forms.PictureBox fillPictureBox;
        System.Windows.Forms.PictureBox eyeDropperPictureBox;
        System.Windows.Forms.PictureBox zoomPictureBox;
        System.Windows.Forms.PictureBox horizontalFlipPictureBox;
        System.Windows.Forms.PictureBox rectPictureBox;
        System.Windows.Forms.PictureBox textPictureBox;
        System.Windows.Forms.PictureBox brushPictureBox;
        System.Windows.Forms.PictureBox rubberPictureBox;
        System.Windows.Forms.PictureBox selectionPictureBox;
        System.Windows.Forms.PictureBox redoPictureBox;
        System.Windows.Forms.PictureBox undoPictureBox;
        System.Windows.Forms.PictureBox negativePictureBox;
        System.Windows.Forms.PictureBox sharpenPictureBox;
        System.Windows.Forms.PictureBox openPictureBox;
        System.Windows.Forms.PictureBox savePictureBox;
        System.Windows.Forms.PictureBox rotatePictureBox;
        System.Windows.Forms.PictureBox blurPictureBox;
        System.Windows.Forms.PictureBox flipPictureBox;
        System.Windows.Forms.PictureBox copyPictureBox;
        System.Windows.Forms.PictureBox pastePictureBox;
        System.Windows.Forms.PictureBox cutPictureBox;
        System.Windows.Forms.PictureBox newPictureBox;
        System.Windows.Forms.PictureBox timeLinePictureBox;
        System.Windows.Forms.ColorDialog colorDialog1;

        string mobileNo;
        Panel timeLinePanel;
        Panel mainPicturePanel;
        PictureBox mainPictureBox;
        Library.CoolButton.CoolButton settingCoolButton;
        string settingINIPath = Application.StartupPath + "\\user\\setting.ini";
        string lastDir = null;
        Library.CoolButton.CoolButton btnRecipient;
        Library.CoolButton.CoolButton btnConfirmSend;
        private bool boolSaveAnimation = false;
        private bool boolCanDisposeAnimation = true;
        private bool boolCanChangeFilePath = false;
        private string pathAnimationFile = string.Empty;

        //Global values
        static int gridsize = 10;
        static int levels = 5;
        static int min = 20;
        static int max = 240;
        static int magnification = 200;
        static int excmin = 0;
        static int excmax = 255;
        static int newval = 255;

        static double angle = 15.0;
        static double gamma = 0.8;

        static vicwin.imgdes vimage;
    }
}
