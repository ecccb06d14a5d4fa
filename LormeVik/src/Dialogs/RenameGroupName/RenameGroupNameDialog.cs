/*
 * Runs a borderless dialog for renaming an address-book group. loadGroup fills a combo box with
 * the group names passed in and sets its text to the current name. Confirming validates the text
 * and rewrites the Group of every matching entry in AddrBookGlobal.addrBookDataList, loading the
 * address book first if that shared list is empty. Validation rejects commas and opening
 * parentheses, maps an empty or all-space name to Global.Text_NotGrouped and cuts names to 20
 * characters. Callers read boolHasRenamed and NewGroupName afterwards; Escape, Cancel and a
 * successful confirm all dispose the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using LormeVik.Library.CoolButton;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;


namespace LormeVik.Dialogs.RenameGroupName
{
	/// <summary>
	/// RenameGroupNameDialog 的摘要描述。
	/// </summary>
	public partial class RenameGroupNameDialog : System.Windows.Forms.Form
	{
        private LormeVik.AddressBook.Data.AddrBookDataManager objDataManager;
        private ArrayList objGroupList;		//群組清單
        private Point MouseCurrrnetPos;		//目前滑鼠座標
		private Point MouseNewPos;		//移動後滑鼠座標
		private Point formPos;			//視窗位置
		private Point formNewPos;		//視窗移動後的位置
		private Bitmap Logo;			//背景圖
        private System.Windows.Forms.PictureBox pictureBox1;
        private LormeVik.Library.CoolButton.CoolButton btnConfirm;
        private LormeVik.Library.CoolButton.CoolButton btnCancel;
        private System.Windows.Forms.PictureBox picBoxInputBox;
        private System.Windows.Forms.ComboBox comboBoxGroup;
		/// <summary>
		/// Set true only when a confirmed name differs from originalGroupName.
		/// </summary>
		private bool boolHasRename = false; //是否完成修改群組名稱的動作
		/// <summary>
		/// Starts as the ungrouped label and is overwritten only by the confirm handler, so a
		/// caller that reads NewGroupName after a cancel gets this default.
		/// </summary>
		private string newGroupName = Global.Text_NotGrouped;	//改名後的新名稱
		private string originalGroupName = string.Empty;	//原始的群組名稱
        private bool mouseDown = false;		//判斷滑鼠鍵是否按住
		/// <summary>
		/// 必要的設計工具變數。
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// 建構式
        /// </summary>
        public RenameGroupNameDialog(string inputGroupName, LormeVik.AddressBook.Data.AddrBookDataManager objDataManager, ArrayList groupList)
        {
            //
            // 為 Windows Form 設計工具的支援
            //
            InitializeComponent();
            this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
            // A null list or name is replaced by an empty one, so loadGroup and the comparison in
            // the confirm handler never see null.
            if (groupList != null) {
                objGroupList = groupList;
            } else {
                objGroupList = new ArrayList();
            }

            if (inputGroupName != null) {
                originalGroupName = inputGroupName;
            } else {
                originalGroupName = string.Empty;
            }
        }

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form 設計工具產生的程式碼
        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RenameGroupNameDialog));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnConfirm = new LormeVik.Library.CoolButton.CoolButton();
            this.btnCancel = new LormeVik.Library.CoolButton.CoolButton();
            this.picBoxInputBox = new System.Windows.Forms.PictureBox();
            this.comboBoxGroup = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(260, 140);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // btnConfirm
            // 
            this.btnConfirm.BackgroundColor = System.Drawing.Color.Empty;
            this.btnConfirm.BorderImage = null;
            this.btnConfirm.DisableImage = null;
            this.btnConfirm.EnableBtn = true;
            this.btnConfirm.Engaged = false;
            this.btnConfirm.EngagedImage = null;
            this.btnConfirm.Location = new System.Drawing.Point(51, 79);
            this.btnConfirm.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnConfirm.MouseDownImage")));
            this.btnConfirm.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnConfirm.MouseOverImage")));
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnConfirm.OriginalImage")));
            this.btnConfirm.Size = new System.Drawing.Size(77, 47);
            this.btnConfirm.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.btnConfirm.TabIndex = 1;
            this.btnConfirm.ToolTips = "";
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackgroundColor = System.Drawing.Color.Empty;
            this.btnCancel.BorderImage = null;
            this.btnCancel.DisableImage = null;
            this.btnCancel.EnableBtn = true;
            this.btnCancel.Engaged = false;
            this.btnCancel.EngagedImage = null;
            this.btnCancel.Location = new System.Drawing.Point(131, 79);
            this.btnCancel.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.MouseDownImage")));
            this.btnCancel.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.MouseOverImage")));
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.OriginalImage")));
            this.btnCancel.Size = new System.Drawing.Size(77, 47);
            this.btnCancel.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.btnCancel.TabIndex = 2;
            this.btnCancel.ToolTips = "";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // picBoxInputBox
            // 
            this.picBoxInputBox.Image = ((System.Drawing.Image)(resources.GetObject("picBoxInputBox.Image")));
            this.picBoxInputBox.Location = new System.Drawing.Point(40, 31);
            this.picBoxInputBox.Name = "picBoxInputBox";
            this.picBoxInputBox.Size = new System.Drawing.Size(185, 54);
            this.picBoxInputBox.TabIndex = 4;
            this.picBoxInputBox.TabStop = false;
            // 
            // comboBoxGroup
            // 
            this.comboBoxGroup.BackColor = System.Drawing.Color.Gray;
            this.comboBoxGroup.ForeColor = System.Drawing.Color.White;
            this.comboBoxGroup.Location = new System.Drawing.Point(52, 61);
            this.comboBoxGroup.MaxLength = 20;
            this.comboBoxGroup.Name = "comboBoxGroup";
            this.comboBoxGroup.Size = new System.Drawing.Size(162, 20);
            this.comboBoxGroup.TabIndex = 0;
            this.comboBoxGroup.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboBoxGroup_KeyUp);
            // 
            // RenameGroupNameDialog
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(260, 140);
            this.Controls.Add(this.comboBoxGroup);
            this.Controls.Add(this.picBoxInputBox);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RenameGroupNameDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CoOL!";
            this.TransparencyKey = System.Drawing.Color.LightGray;
            this.Load += new System.EventHandler(this.RenameGroupNameDialog_Load);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// 滑鼠按下
		/// </summary>
		private void RenameGroupNameDialog_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				mouseDown = true;
				MouseCurrrnetPos = Control.MousePosition;
				formPos = this.Location;
			}
		}
		/// <summary>
		/// 滑鼠未按
		/// </summary>
		private void RenameGroupNameDialog_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				mouseDown = false;
			}
		}
		/// <summary>
		/// 滑鼠移動
		/// </summary>
		private void RenameGroupNameDialog_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (mouseDown)
			{
				MouseNewPos = Control.MousePosition;
				// Each move shifts the window by the cursor's screen displacement, then both bases
				// advance: with the form at (50,50), a cursor move from (200,200) to (190,210)
				// puts the form at (40,60).
				formNewPos.X = MouseNewPos.X-MouseCurrrnetPos.X
					+formPos.X;
				formNewPos.Y = MouseNewPos.Y-MouseCurrrnetPos.Y
					+formPos.Y;
				this.Location = formNewPos;
				formPos = formNewPos;
				MouseCurrrnetPos = MouseNewPos;
			}
		}
        /// <summary>
        /// Repaint背景圖
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                // The Logo bitmap is drawn at the origin; because BackColor equals TransparencyKey
                // (LightGray), uncovered or LightGray areas are see-through. A failed draw is
                // reported only in debug mode, and the frame is left unpainted.
                e.Graphics.DrawImage(Logo, 0, 0);
            }

            catch (Exception ex)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("OnPaint : " + ex.ToString());
                }
            }
        }
        /// <summary>
        /// 取得Windows消息
        /// </summary>
        /// <param name="m">Windows消息</param>
        protected override void WndProc(ref Message m)
        {
            try
            {
                // Message 0x11 ends the process with exit code 0; all other messages reach the
                // base handler in the finally block.
                if (m.Msg == 0x11)
                {
                    Environment.Exit(0);
                }
            }

            catch (Exception ex)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("WndProc : " + ex.ToString());
                }
            }

            finally
            {
                base.WndProc(ref m);
            }
        }
        /// <summary>
        /// 把群組一覽資料填入下拉式選單內
        /// </summary>
        private void loadGroup()
        {
            try
            {
                //先填入群組一覽
                foreach (string group in objGroupList)
                {
                    // Items are added as strings in list order. A non-string element makes the
                    // foreach cast throw, the catch skips the rest, and the combo text is then
                    // left unset.
                    comboBoxGroup.Items.Add(group);
                }
                //填入原始資料
                comboBoxGroup.Text = originalGroupName;
            }

            catch (Exception ex)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show(": " + ex.ToString());
                }
            }
        }
        /// <summary>
        /// 鍵盤按下
        /// </summary>
        private void comboBoxGroup_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Escape closes the dialog with nothing changed, and Enter runs the same confirm
                // as the button; both act on key release.
                if (e.KeyCode == Keys.Escape)
                {
                    this.Dispose();
                }
                else if (e.KeyCode == Keys.Enter)
                {
                    //進行確認
                    btnConfirm_Click(null, null);
                }
            }

            catch (Exception ex)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("comboBoxGroup_KeyUp : " + ex.ToString());
                }
            }
        }
        /// <summary>
        /// 取消按下
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Dispose();
            }

            catch (Exception ex)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnCancel_Click : " + ex.ToString());
                }
            }
        }
        /// <summary>
        /// 確認按下
        /// </summary>
        private void btnConfirm_Click(object sender, System.EventArgs e)
        {
            try
            {
                newGroupName = comboBoxGroup.Text;
                // A ',' or '(' anywhere rejects the name with a warning and returns without
                // disposing, so the user can edit it again.
                if (newGroupName.IndexOf(",") >= 0 || newGroupName.IndexOf("(") >= 0) {
                    System.Windows.Forms.MessageBox.Show(Global.Text_InvaildCharacterInput, Global.Text_Error ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                //檢查裡面有無輸入東西，如果沒有要給予預設值
                if (newGroupName == null || newGroupName == string.Empty || checkEntryIsAllSpace(newGroupName))
                {
                    // Empty or space-only text, for example '   ', becomes the ungrouped label;
                    // otherwise a name over 20 characters is cut to its first 20.
                    newGroupName = Global.Text_NotGrouped;
                }
                else if (newGroupName.Length > 20)
                {
                    newGroupName = newGroupName.Substring(0, 20);
                }

                //檢查是否有改過
                if (newGroupName != originalGroupName)
                {
                    // Only a real change marks the rename and touches the data; confirming the
                    // unchanged name, for example 'Friends' to 'Friends', just closes the dialog.
                    boolHasRename = true;
                    //檢查通訊資料list是否已經被讀取了
                    if (AddrBookGlobal.addrBookDataList.Count < 1)
                    {
                        // An empty shared list is treated as not yet read, so the address book is
                        // loaded through a data manager created on first need before entries are
                        // renamed.
                        if (objDataManager == null) {
                            objDataManager = new AddrBookDataManager();
                        }
                        objDataManager.loadAddressBookFile();
                    }
                    //把意些群組的資料也改過來
                    updateAddressBookListAfterRenameGroup(originalGroupName, newGroupName);
                }
                // The form is disposed after a confirm whether or not the name changed; an
                // exception before this line leaves the dialog open.
                this.Dispose();
            }

            catch (Exception ex)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnConfirm_Click : " + ex.ToString());
                }
            }
        }
        /// <summary>
        /// 修改群組 然後通知AddressBookData更新放置在記憶體中的資料
        /// </summary>
        public void updateAddressBookListAfterRenameGroup(string oldName, string newName)
        {
            try
            {
                // Entries are changed in place on the objects held in the shared list. Only exact,
                // case-sensitive matches of oldName change, for example 'Work' but not 'work'.
                System.Collections.IList addressBookList = AddrBookGlobal.addrBookDataList.GetValueList();

                foreach (AddrBookData data in addressBookList)
                {
                    if (data.Group == oldName)
                    {
                        data.Group = newName;
                    }
                }
            }

            catch (Exception ex)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("updateAddressBookListAfterRenameGroup : " + ex.ToString());
                }
            }
        }
        /// <summary>
        /// 檢查群組名稱是否都輸入空白
        /// </summary>
        public bool checkEntryIsAllSpace(string input)
        {
            bool boolResult = false;
            try
            {
                // Only the space character counts, so a tab or a full-width space makes the result
                // false. An empty string gives 0 == 0 and so true; a null input throws, is caught,
                // and returns false.
                char[] tempChar = input.ToCharArray();
                int inputCount = 0;
                //開始檢查
                for (int i = 0; i < input.Length; i++)
                {
                    if (tempChar[i] == ' ')
                    {
                        inputCount++;
                    }
                }
                if (inputCount == input.Length)
                {
                    boolResult = true;
                }
                else
                {
                    boolResult = false;
                }
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("checkEntryIsAllSpace : " + ex.ToString());
                }
            }
            return boolResult;
        }

        //=======================================Property===============================================

        /// <summary>
        /// 外界讀取是否有修改過屬性
        /// </summary>
        public bool boolHasRenamed
        {
            get
            {
                // Meant to be read by the caller after the dialog closes; it is a plain field, so
                // it stays readable after Dispose.
                return boolHasRename;
            }
        }

        /// <summary>
        /// 外界讀取改完後的名稱
        /// </summary>
        public string NewGroupName
        {
            get
            {
                // After a confirm this holds the validated name, either the ungrouped label or at
                // most 20 characters; when the name was left unchanged it equals the original.
                return newGroupName;
            }
        }

	}
}
