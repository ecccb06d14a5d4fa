using System;
using System.Collections;
using System.Windows.Forms;

namespace LormeVik.Library
{
	/// <summary>
	/// A TextBox that completes the entry being typed (the text after the last delimiter) from the
	/// dictionary: the rest of the first matching entry is added and selected, so typing on replaces it.
	/// </summary>
	public class AutoCompleteTextBox : System.Windows.Forms.TextBox
	{
		/// <summary>A file of further entries, one a line ("" = none).</summary>
		public string ChoiceFile = "";
		public ArrayList dictionary = new ArrayList();
		public string delimiter = ",";
		/// <summary>When false, Tab accepts the suggestion instead of leaving the box.</summary>
		public bool tabStop = true;
		public bool autoComplete = true;

		public AutoCompleteTextBox() : base()
		{
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			try
			{
				if (!autoComplete || e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete || e.KeyCode == Keys.Left
					|| e.KeyCode == Keys.Right || e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.Tab)
					return;
				if (this.SelectionStart + this.SelectionLength != this.Text.Length)
					return;
				string typed = this.Text.Substring(0, this.SelectionStart);
				int pos = delimiter.Length > 0 ? typed.LastIndexOf(delimiter) : -1;
				string word = pos < 0 ? typed : typed.Substring(pos + delimiter.Length);
				word = word.TrimStart();
				if (word.Length < 1)
					return;
				string match = Suggest(word);
				if (match == null || match.Length <= word.Length)
					return;
				int caret = typed.Length;
				this.Text = typed + match.Substring(word.Length);
				this.Select(caret, this.Text.Length - caret);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("AutoCompleteTextBox.OnKeyUp: " + exp.ToString());
			}
		}

		protected override bool IsInputKey(Keys keyData)
		{
			if (keyData == Keys.Tab && !tabStop && this.SelectionLength > 0)
				return true;
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Tab && !tabStop && this.SelectionLength > 0)
			{
				this.Select(this.Text.Length, 0);
				e.Handled = true;
				return;
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// The first entry of the dictionary (then of ChoiceFile) that starts with word, or null.
		/// </summary>
		public string Suggest(string word)
		{
			if (dictionary != null)
			{
				foreach (object entry in dictionary)
				{
					string s = entry == null ? "" : entry.ToString();
					if (s.StartsWith(word))
						return s;
				}
			}
			if (ChoiceFile != null && ChoiceFile.Length > 0 && System.IO.File.Exists(ChoiceFile))
			{
				foreach (string line in System.IO.File.ReadAllLines(ChoiceFile))
				{
					if (line.Trim().StartsWith(word))
						return line.Trim();
				}
			}
			return null;
		}
	}
}
