/*
 * Provides a reusable find-and-replace dialog over the HtmlRichTextBox held in the public rtb
 * field. The caller must set rtb before the form loads or is shown. Search flags, direction and a
 * start/stop window are kept in fields. resetOption rebuilds them when an option changes or the
 * form becomes visible. Find runs one RichTextBox.Find per click and selects the match, Replace
 * calls the Find handler with a flag set so the match is overwritten, and Replace All loops
 * forward from the start of the text. Closing only hides the form, so its history and settings
 * survive.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using LormeVik.IM.Library;
using LormeVik.Library;

namespace LormeVik.IM
{
	public class FindReplace : System.Windows.Forms.Form
	{

		private System.Windows.Forms.Label labelFind;
		private System.Windows.Forms.Label labelReplace;
		private System.Windows.Forms.CheckBox checkBoxCase;
		private System.Windows.Forms.CheckBox checkBoxWhole;
		private LormeVik.Library.AutoCompleteComboBox comboBoxFind;
		private LormeVik.Library.AutoCompleteComboBox comboBoxReplace;
		private System.Windows.Forms.Button btnFind;
		private System.Windows.Forms.Button btnReplace;
		private System.Windows.Forms.Button btnReplaceAll;
		private System.Windows.Forms.Button btnClose;

		private System.Windows.Forms.GroupBox groupOption;
		private System.Windows.Forms.GroupBox groupDirection;
		private System.Windows.Forms.RadioButton radioUp;
		private System.Windows.Forms.RadioButton radioDown;
		/// <summary>
		/// Target of every search; Load, VisibleChanged and resetOption dereference it, so it must
		/// be assigned before the form is shown.
		/// </summary>
		public HtmlRichTextBox		rtb;
		private System.ComponentModel.Container components = null;

		// others

		private string lastSearchString = "";
		/// <summary>
		/// True only while btnReplace_Click is running btnFind_Click, which makes that handler
		/// overwrite the match it selects.
		/// </summary>
		private bool replaceMode = false;
		/// <summary>
		/// Index where the next forward search begins.
		/// </summary>
		private int	searchStart				= 0;
		/// <summary>
		/// Exclusive end of the range scanned by the next upward (reverse) search.
		/// </summary>
		private int	searchStop					= 0;
		/// <summary>
		/// Start of the last match still pending a replace, or -1 when there is none.
		/// </summary>
		private int foundPosition			= -1;
		/// <summary>
		/// Combination of MatchCase, WholeWord and Reverse, rebuilt from the controls by
		/// resetOption.
		/// </summary>
		private RichTextBoxFinds searchOptions	= 0;

		/// <summary>
		/// When true, resetOption disables the replace controls and titles the form as a plain Find
		/// dialog.
		/// </summary>
		public bool findOnly = true;

		public FindReplace()
		{
			//
			// Required for Windows Form Designer support
			//
			
			InitializeComponent();
			this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelFind = new System.Windows.Forms.Label();
			this.labelReplace = new System.Windows.Forms.Label();
			this.checkBoxCase = new System.Windows.Forms.CheckBox();
			this.checkBoxWhole = new System.Windows.Forms.CheckBox();
			this.comboBoxFind = new LormeVik.Library.AutoCompleteComboBox();
			this.comboBoxReplace = new LormeVik.Library.AutoCompleteComboBox();
			this.btnFind = new System.Windows.Forms.Button();
			this.btnReplace = new System.Windows.Forms.Button();
			this.btnReplaceAll = new System.Windows.Forms.Button();
			this.groupOption = new System.Windows.Forms.GroupBox();
			this.groupDirection = new System.Windows.Forms.GroupBox();
			this.radioDown = new System.Windows.Forms.RadioButton();
			this.radioUp = new System.Windows.Forms.RadioButton();
			this.btnClose = new System.Windows.Forms.Button();
			this.groupOption.SuspendLayout();
			this.groupDirection.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelFind
			// 
			this.labelFind.Location = new System.Drawing.Point(16, 12);
			this.labelFind.Name = "labelFind";
			this.labelFind.Size = new System.Drawing.Size(80, 23);
			this.labelFind.TabIndex = 0;
			this.labelFind.Text = Global.Text_FindContent;
			// 
			// labelReplace
			// 
			this.labelReplace.Location = new System.Drawing.Point(16, 52);
			this.labelReplace.Name = "labelReplace";
			this.labelReplace.Size = new System.Drawing.Size(80, 23);
			this.labelReplace.TabIndex = 1;
			this.labelReplace.Text = Global.Text_ReplaceWith;
			// 
			// checkBoxCase
			// 
			this.checkBoxCase.Location = new System.Drawing.Point(16, 16);
			this.checkBoxCase.Name = "checkBoxCase";
			this.checkBoxCase.Size = new System.Drawing.Size(112, 24);
			this.checkBoxCase.TabIndex = 11;
			this.checkBoxCase.Text = Global.Text_CaseSensitive;
			this.checkBoxCase.CheckedChanged += new System.EventHandler(this.checkBoxCase_CheckedChanged);
			// 
			// checkBoxWhole
			// 
			this.checkBoxWhole.Location = new System.Drawing.Point(16, 40);
			this.checkBoxWhole.Name = "checkBoxWhole";
			this.checkBoxWhole.Size = new System.Drawing.Size(112, 24);
			this.checkBoxWhole.TabIndex = 13;
			this.checkBoxWhole.Text = Global.Text_MatchWholeWord;
			this.checkBoxWhole.CheckedChanged += new System.EventHandler(this.checkBoxWhole_CheckedChanged);
			// 
			// comboBoxFind
			// 
			this.comboBoxFind.Location = new System.Drawing.Point(96, 8);
			this.comboBoxFind.Name = "comboBoxFind";
			this.comboBoxFind.Size = new System.Drawing.Size(232, 21);
			this.comboBoxFind.TabIndex = 1;
			// 
			// comboBoxReplace
			// 
			this.comboBoxReplace.Location = new System.Drawing.Point(96, 48);
			this.comboBoxReplace.Name = "comboBoxReplace";
			this.comboBoxReplace.Size = new System.Drawing.Size(232, 21);
			this.comboBoxReplace.TabIndex = 5;
			// 
			// btnFind
			// 
			this.btnFind.Location = new System.Drawing.Point(352, 8);
			this.btnFind.Name = "btnFind";
			this.btnFind.Size = new System.Drawing.Size(75, 28);
			this.btnFind.TabIndex = 3;
			this.btnFind.Text = Global.Text_Find;
			this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
			// 
			// btnReplace
			// 
			this.btnReplace.Location = new System.Drawing.Point(352, 48);
			this.btnReplace.Name = "btnReplace";
			this.btnReplace.Size = new System.Drawing.Size(75, 28);
			this.btnReplace.TabIndex = 7;
			this.btnReplace.Text = Global.Text_ReplaceIt;
			this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
			// 
			// btnReplaceAll
			// 
			this.btnReplaceAll.Location = new System.Drawing.Point(352, 88);
			this.btnReplaceAll.Name = "btnReplaceAll";
			this.btnReplaceAll.Size = new System.Drawing.Size(75, 28);
			this.btnReplaceAll.TabIndex = 9;
			this.btnReplaceAll.Text = Global.Text_ReplaceAll;
			this.btnReplaceAll.Click += new System.EventHandler(this.btnReplaceAll_Click);
			// 
			// groupOption
			// 
			this.groupOption.Controls.Add(this.checkBoxCase);
			this.groupOption.Controls.Add(this.checkBoxWhole);
			this.groupOption.Location = new System.Drawing.Point(16, 85);
			this.groupOption.Name = "groupOption";
			this.groupOption.Size = new System.Drawing.Size(144, 72);
			this.groupOption.TabIndex = 20;
			this.groupOption.TabStop = false;
			this.groupOption.Text = Global.Text_Option;
			// 
			// groupDirection
			// 
			this.groupDirection.Controls.Add(this.radioDown);
			this.groupDirection.Controls.Add(this.radioUp);
			this.groupDirection.Location = new System.Drawing.Point(184, 85);
			this.groupDirection.Name = "groupDirection";
			this.groupDirection.Size = new System.Drawing.Size(144, 72);
			this.groupDirection.TabIndex = 21;
			this.groupDirection.TabStop = false;
			this.groupDirection.Text = Global.Text_FindDirection;
			// 
			// radioUp
			// 
			this.radioUp.Location = new System.Drawing.Point(16, 32);
			this.radioUp.Name = "radioUp";
			this.radioUp.Size = new System.Drawing.Size(50, 28);
			this.radioUp.TabIndex = 15;
			this.radioUp.Text = Global.Text_Up;
			this.radioUp.CheckedChanged += new System.EventHandler(this.radioUp_CheckedChanged);
			// 
			// radioDown
			// 
			this.radioDown.Checked = true;
			this.radioDown.Location = new System.Drawing.Point(86, 32);
			this.radioDown.Name = "radioDown";
			this.radioDown.Size = new System.Drawing.Size(50, 28);
			this.radioDown.TabIndex = 17;
			this.radioDown.TabStop = true;
			this.radioDown.Text = Global.Text_Down;
			this.radioDown.CheckedChanged += new System.EventHandler(this.radioDown_CheckedChanged);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(352, 128);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 28);
			this.btnClose.TabIndex = 19;
			this.btnClose.Text = Global.Text_Close;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// FindReplace
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(442, 167);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.groupOption);
			this.Controls.Add(this.btnReplaceAll);
			this.Controls.Add(this.btnReplace);
			this.Controls.Add(this.btnFind);
			this.Controls.Add(this.comboBoxReplace);
			this.Controls.Add(this.comboBoxFind);
			this.Controls.Add(this.labelReplace);
			this.Controls.Add(this.labelFind);
			this.Controls.Add(this.groupDirection);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindReplace";
			this.Text = "Find and Replace";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FindReplace_Closing);
			this.Load += new System.EventHandler(this.FindReplace_Load);
			this.VisibleChanged += new System.EventHandler(this.FindReplace_VisibleChanged);
			this.groupOption.ResumeLayout(false);
			this.groupDirection.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FindReplace_Load(object sender, System.EventArgs e)
		{
			// Reverse searches scan from 0 up to this index, so initially they cover the whole
			// text.
			searchStop = rtb.TextLength;
			btnFind.Text = Global.Text_Find;
			btnReplace.Text = Global.Text_ReplaceIt;
			btnReplaceAll.Text = Global.Text_ReplaceAll;

			this.radioUp.Text = Global.Text_Up;
			this.radioDown.Text = Global.Text_Down;
			this.groupDirection.Text = Global.Text_FindDirection;
			this.groupOption.Text = Global.Text_Option;
			this.btnClose.Text = Global.Text_Close;
		}

		private void FindReplace_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling the close and hiding instead keeps this instance alive so it can be shown
			// again; e is null when called from the Close button or Escape.
			Visible = false;
			if (e != null)
			{
				e.Cancel = true;
			}
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			FindReplace_Closing(null, null);
		}

		private void FindReplace_VisibleChanged(object sender, System.EventArgs e)
		{
			if (Visible)
			{
				//	fetch word in current RichTextBox
				if (rtb.SelectedText.Length > 0)
				{
					// Prefills the search box with the editor's current selection.
					comboBoxFind.Text = rtb.SelectedText;
				}	
				resetOption();
			}
		}

		private void checkBoxCase_CheckedChanged(object sender, System.EventArgs e)
		{
			resetOption();
		}

		private void checkBoxWhole_CheckedChanged(object sender, System.EventArgs e)
		{
			resetOption();
		}

		private void radioUp_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioUp.Checked)
			{
				resetOption();
				radioDown.Checked = false;
			}
		}

		private void radioDown_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioDown.Checked)
			{
				resetOption();
				radioUp.Checked = false;
			}
		}

		private void btnFind_Click(object sender, System.EventArgs e)
		{
			try
			{
				//	add to combobox items
				addToComboFind(comboBoxFind.Text);

				// In replace mode with a pending match, the window is narrowed onto that match so
				// the search below finds it again. For example, a match "ab" at 10 gives start 10
				// and stop 12.
				if (replaceMode)
				{
                    if (foundPosition > -1)
                    {
                        searchStart = foundPosition;
                        searchStop = foundPosition + comboBoxFind.Text.Length;
                    }
				}

				foundPosition = -1;
				// The text may have shrunk since the window was set, and Find rejects indexes past
				// the end.
				searchStart = Math.Min(searchStart, rtb.TextLength);
				searchStop = Math.Min(searchStop, rtb.TextLength);
				if (radioUp.Checked)
				{
					// With the Reverse flag this returns the last occurrence that ends before
					// searchStop.
					foundPosition = rtb.Find(comboBoxFind.Text, 0,
						searchStop, searchOptions);
				}
				else
				{
					foundPosition = rtb.Find(comboBoxFind.Text, searchStart,
						rtb.TextLength, searchOptions);
				}

				if (foundPosition > -1)
				{
					// Moving past the match prevents finding it again. For a match at 10, the next
					// forward search starts at 11 and the next upward search stops at 10.
					searchStart = foundPosition + 1;
					searchStop = foundPosition;

					// Keeps the highlight visible while this dialog, not the editor, has focus.
					rtb.HideSelection = false;
					rtb.Select(foundPosition, comboBoxFind.Text.Length);

					if (replaceMode)
					{
                        if (foundPosition > -1)
                        {
                            rtb.SelectedText = comboBoxReplace.Text;
                            rtb.Select(foundPosition, comboBoxReplace.Text.Length);
                            // Continue after the inserted text and target a new match next time.
                            searchStart = foundPosition + comboBoxReplace.Text.Length;
                            // Clearing the pending match stops the next Replace from narrowing the
                            // window back onto this spot.
                            foundPosition = -1;
                        }
					}
				}
				else
				{
                    // With no match left, the window is reset to the whole text, so the next click
                    // starts over.
                    resetOption();
					MessageBox.Show(Global.Text_SearchComplete2, Global.Text_CoOL, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Information);
				}
			}
			catch (Exception ex)
			{
                // Errors are swallowed and only reported when debugging is enabled.
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnFind_Click: " + ex.ToString());
                }
			}
		}

		private void btnReplace_Click(object sender, System.EventArgs e)
		{
			try
			{
				//	add to combobox items
                addToComboFind(comboBoxFind.Text);
                addToComboReplace(comboBoxReplace.Text);

                // btnFind_Click catches its own exceptions, so the flag is always cleared again.
                replaceMode = true;
                btnFind_Click(null, null);
                replaceMode = false;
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
		/// replace all occurrences from the start of the text
		/// </summary>
		private void btnReplaceAll_Click(object sender, System.EventArgs e)
		{
			try
			{
				int i = 0;

				//	add to combobox items
				addToComboFind(comboBoxFind.Text);
				addToComboReplace(comboBoxReplace.Text);

				//	set search direction to search from start
				if (radioUp.Checked)
				{
					// Unchecking first makes resetOption build flags without Reverse. Rechecking
					// fires radioUp_CheckedChanged, which adds Reverse again, so the search below
					// masks it out.
					radioUp.Checked = false;
					resetOption();
					radioUp.Checked = true;
				}
				else
				{
					resetOption();
				}

				foundPosition = -1;
				searchStart = 0;

				do
				{
						// Replace All always runs forward regardless of the chosen direction.
						foundPosition = rtb.Find(comboBoxFind.Text, searchStart,
							rtb.TextLength, searchOptions & ~RichTextBoxFinds.Reverse);

					if (foundPosition > -1)
					{
						rtb.Select(foundPosition, comboBoxFind.Text.Length);
						rtb.SelectedText = comboBoxReplace.Text;
						// Skipping the inserted text keeps a replacement that contains the search
						// string from being matched again. For example, replacing "a" with "aa" at
						// 0 resumes at 2.
						searchStart = foundPosition + comboBoxReplace.Text.Length;
						i++;
					}
				}
				while (foundPosition > -1);

				// i counts the replacements made in this pass.
				MessageBox.Show(i + " replaced.", Global.Text_CoOL, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnReplaceAll_Click: " + ex.ToString());
                }
			}
		}

		/// <summary>
		/// add search string to combobox items
		/// </summary>
		/// <param name="str">The search string.</param>
		private void addToComboFind(string str)
		{
			try
			{
				// A changed search string restarts forward searching at 0. Repeats are not added
				// to the history twice.
				if (lastSearchString != str)
				{
					lastSearchString = str;
					searchStart = 0;
					if (!comboBoxFind.Items.Contains(str))
					{
						comboBoxFind.Items.Add(str);
					}
				}
			}
			catch (Exception ex)
			{
                if (Global.Debug > 0)
                {
                    MessageBox.Show("addToComboFind: " + ex.ToString());
                }
			}
		}

		private void addToComboReplace(string str)
		{
			if (!comboBoxReplace.Items.Contains(str))
			{
				comboBoxReplace.Items.Add(str);
			}
		}

		private void resetOption()
		{
			//	first reset search start and search stop
			searchStart = 0;
			// Widens the window to the full text for both directions.
			searchStop = rtb.TextLength;

			//	if find only
			if (findOnly)
			{
				btnReplace.Enabled = false;
				btnReplaceAll.Enabled = false;
				comboBoxReplace.Enabled = false;
				labelReplace.Enabled = false;
				this.Text = Global.Text_Find;
			}	
			else
			{
				btnReplace.Enabled = true;
				btnReplaceAll.Enabled = true;
				comboBoxReplace.Enabled = true;
				labelReplace.Enabled = true;
				this.Text = Global.Text_ReplaceIt;
			}
			
			//	if case match?
			searchOptions = 0;
			if (checkBoxCase.Checked)
			{
				searchOptions = searchOptions | RichTextBoxFinds.MatchCase;
			}
			if (checkBoxWhole.Checked)
			{
				searchOptions = searchOptions | RichTextBoxFinds.WholeWord;
			}
			if (radioUp.Checked)
			{
				searchOptions = searchOptions | RichTextBoxFinds.Reverse;
			}
		}

		/// <summary>
		/// Override the protected ProcessCmdKey method and add simple processing 
		/// for the ESC key.
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="keyData"></param>
		/// <returns></returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) 
		{
			// Escape hides the dialog exactly like the Close button.
			if(msg.Msg == Global.WM_KEYDOWN || msg.Msg == Global.WM_SYSKEYDOWN) 
			{
				switch(keyData) 
				{
					case Keys.Escape:
						FindReplace_Closing(null, null);
						return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary> 
		/// Exits the process when the Windows session ends.
		/// </summary>
		protected override void WndProc(ref Message m) 
		{
			try
			{
				// Listen for operating system messages
				switch (m.Msg) 
				{
					// The WM_QUERYENDSESSION message is sent when the user request that 
					// Windows session should end
					case 0x0011:
						// Ends the whole process with exit code 0 instead of closing just this
						// form.
						System.Environment.Exit(0); 
						break;
				}
			}
			catch (Exception e)
			{
                if (Global.Debug > 0)
                {
                    MessageBox.Show("WndProc: " + e.ToString());
                }
			}
			finally
			{
				// Every message, including the ones handled above, still gets default processing.
				base.WndProc(ref m);
			}
		}
	}
}
