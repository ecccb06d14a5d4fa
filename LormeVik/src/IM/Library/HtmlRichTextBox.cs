using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LormeVik.IM.Library
{
	/// <summary>
	/// A RichTextBox with style toggles, sub/superscript and inline pictures, done through the managed
	/// selection API. A picture stands in the text as the object character U+FFFC; GetObjects keys each
	/// picture by the index of its character, and UpdateObjects shows them as PictureBox children.
	/// </summary>
	public class HtmlRichTextBox : System.Windows.Forms.RichTextBox
	{
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct CHARFORMAT
		{
			public int cbSize;
			public uint dwMask;
			public uint dwEffects;
			public int yHeight;
			public int yOffset;
			public int crTextColor;
			public byte bCharSet;
			public byte bPitchAndFamily;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public char[] szFaceName;
		}

		public const uint CFM_FACE = 0x20000000;
		public const char ObjectMarker = '\uFFFC';

		// Fonts made by SetSubScript/SetSuperScript, with -1 (sub) or 1 (super); the box keeps the Font
		// instance it is given, so a lookup of SelectionFont tells the script of a character.
		private static Hashtable scriptFonts = new Hashtable();
		private ArrayList pictures = new ArrayList();
		private bool resizing = false;

		public HtmlRichTextBox() : base()
		{
		}

		/// <summary>
		/// Sets (on) or clears (off) a style on the selection: 1 bold, 2 italic, 4 underline, 8 strikeout.
		/// </summary>
		public void ApplyStyle(int style, bool on)
		{
			try
			{
				FontStyle flag = (FontStyle)style;
				int start = this.SelectionStart;
				int length = this.SelectionLength;
				if (length < 2)
				{
					Font font = this.SelectionFont != null ? this.SelectionFont : this.Font;
					this.SelectionFont = Restyle(font, on ? font.Style | flag : font.Style & ~flag);
				}
				else
				{
					for (int i = start; i < start + length; i++)
					{
						this.Select(i, 1);
						Font font = this.SelectionFont != null ? this.SelectionFont : this.Font;
						this.SelectionFont = Restyle(font, on ? font.Style | flag : font.Style & ~flag);
					}
					this.Select(start, length);
				}
				RaiseContentsResized();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("ApplyStyle: " + exp.ToString());
			}
		}

		private static Font Restyle(Font font, FontStyle style)
		{
			Font result = new Font(font, style);
			if (scriptFonts.ContainsKey(font))
				scriptFonts[result] = scriptFonts[font];
			return result;
		}

		public bool IsSubScript()
		{
			return Script() < 0;
		}

		public bool IsSuperScript()
		{
			return Script() > 0;
		}

		private int Script()
		{
			Font font = this.SelectionFont;
			if (font == null || !scriptFonts.ContainsKey(font))
				return 0;
			return (int)scriptFonts[font];
		}

		public void SetSubScript(bool on)
		{
			SetScript(on ? -1 : 0);
		}

		public void SetSuperScript(bool on)
		{
			SetScript(on ? 1 : 0);
		}

		/// <summary>
		/// Sub/superscript text is drawn at two thirds of the size; clearing it gives the size back.
		/// </summary>
		private void SetScript(int script)
		{
			try
			{
				Font font = this.SelectionFont != null ? this.SelectionFont : this.Font;
				int current = scriptFonts.ContainsKey(font) ? (int)scriptFonts[font] : 0;
				if (current == script)
					return;
				float size = font.Size;
				if (current != 0)
					size = size * 3 / 2;
				if (script != 0)
					size = size * 2 / 3;
				Font result = new Font(font.FontFamily, size, font.Style);
				if (script != 0)
					scriptFonts[result] = script;
				this.SelectionFont = result;
				RaiseContentsResized();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("SetScript: " + exp.ToString());
			}
		}

		/// <summary>
		/// Puts the picture at the caret, replacing the selection.
		/// </summary>
		public void InsertImage(Image image)
		{
			try
			{
				int position = this.SelectionStart;
				int before = 0;
				string text = this.Text;
				for (int i = 0; i < position && i < text.Length; i++)
				{
					if (text[i] == ObjectMarker)
						before++;
				}
				this.SelectedText = ObjectMarker.ToString();
				pictures.Insert(Math.Min(before, pictures.Count), image);
				UpdateObjects(true, 20);
				RaiseContentsResized();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("InsertImage: " + exp.ToString());
			}
		}

		/// <summary>
		/// Puts the emotion icon of that index at the caret.
		/// </summary>
		public void InsertImage(int iconIndex, bool usePictureBox)
		{
			if (Global.IMEmotionIcon != null && iconIndex >= 0 && iconIndex < Global.IMEmotionIcon.Length && Global.IMEmotionIcon[iconIndex] != null)
				InsertImage(Global.IMEmotionIcon[iconIndex]);
		}

		/// <summary>
		/// The pictures keyed by the index of their character in the text.
		/// </summary>
		public SortedList GetObjects()
		{
			SortedList objects = new SortedList();
			string text = this.Text;
			int n = 0;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == ObjectMarker)
				{
					if (n < pictures.Count)
						objects.Add(i, pictures[n]);
					n++;
				}
			}
			return objects;
		}

		/// <summary>
		/// Drops the pictures whose character was deleted and shows the others as PictureBox children at
		/// their characters (usePictureBox), one per picture, Tag = its order in the text.
		/// </summary>
		public void UpdateObjects(bool usePictureBox, int lineHeight)
		{
			string text = this.Text;
			int markers = 0;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == ObjectMarker)
					markers++;
			}
			while (pictures.Count > markers)
				pictures.RemoveAt(pictures.Count - 1);

			for (int i = this.Controls.Count - 1; i >= 0; i--)
			{
				if (this.Controls[i] is PictureBox)
					this.Controls.RemoveAt(i);
			}
			if (!usePictureBox)
				return;
			SortedList objects = GetObjects();
			for (int k = 0; k < objects.Count; k++)
			{
				Image image = (Image)objects.GetByIndex(k);
				PictureBox box = new PictureBox();
				box.Image = image;
				box.Tag = k;
				box.SizeMode = PictureBoxSizeMode.AutoSize;
				Point at = this.GetPositionFromCharIndex((int)objects.GetKey(k));
				box.Location = new Point(at.X, at.Y + Math.Max(0, lineHeight - image.Height));
				this.Controls.Add(box);
			}
		}

		/// <summary>
		/// Appends markup at the end: &lt;p&gt; starts a paragraph, the text of &lt;a&gt; is underlined,
		/// &lt;img src="n"&gt; puts emotion icon n; &amp;lt; &amp;gt; &amp;amp; stand for their characters.
		/// </summary>
		public void AddHTML(string html, bool usePictureBox)
		{
			try
			{
				int at = 0;
				bool link = false;
				foreach (Match m in Regex.Matches(html, "<(/?)(\\w+)([^>]*)>"))
				{
					appendText(html.Substring(at, m.Index - at), link);
					at = m.Index + m.Length;
					string tag = m.Groups[2].Value.ToLower();
					if (tag == "p" && this.TextLength > 0 && !this.Text.EndsWith("\n"))
						appendText("\n", false);
					else if (tag == "a")
						link = m.Groups[1].Value.Length == 0;
					else if (tag == "img")
					{
						Match src = Regex.Match(m.Groups[3].Value, "\\d+");
						this.Select(this.TextLength, 0);
						if (src.Success)
							InsertImage(int.Parse(src.Value), usePictureBox);
					}
				}
				appendText(html.Substring(at), link);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("AddHTML: " + exp.ToString());
			}
		}

		private void appendText(string text, bool link)
		{
			if (text.Length == 0)
				return;
			this.Select(this.TextLength, 0);
			this.SelectionFont = new Font(this.Font, link ? FontStyle.Underline : FontStyle.Regular);
			this.SelectedText = text.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&");
		}

		/// <summary>
		/// The content as the markup AddHTML reads: each of the objects that is an emotion icon as its
		/// &lt;img&gt; (withIcons), the whole in one paragraph (asParagraph).
		/// </summary>
		public string GetHTML(SortedList objects, bool withIcons, bool asParagraph)
		{
			StringBuilder html = new StringBuilder(asParagraph ? "<p align=\"left\">" : "");
			string text = this.Text;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == ObjectMarker)
				{
					int icon = (objects.Contains(i) && Global.IMEmotionIcon != null) ? Array.IndexOf(Global.IMEmotionIcon, objects[i]) : -1;
					if (withIcons && icon >= 0)
						html.Append("<img src=\"" + icon + "\">");
				}
				else if (text[i] == '<')
					html.Append("&lt;");
				else if (text[i] == '>')
					html.Append("&gt;");
				else if (text[i] == '&')
					html.Append("&amp;");
				else
					html.Append(text[i]);
			}
			return html.ToString();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			RaiseContentsResized();
		}

		/// <summary>
		/// Measuring the content walks the selection; the user's selection did not change meanwhile.
		/// </summary>
		protected override void OnSelectionChanged(EventArgs e)
		{
			if (!resizing)
				base.OnSelectionChanged(e);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			RaiseContentsResized();
		}

		/// <summary>
		/// Reports the height of the laid-out content through ContentsResized.
		/// </summary>
		private void RaiseContentsResized()
		{
			if (resizing)
				return;
			resizing = true;
			try
			{
				int width = this.ClientSize.Width;
				int height = new RtfToImageDll.RtfToBitmap().ContentHeight(this, width);
				OnContentsResized(new ContentsResizedEventArgs(new Rectangle(0, 0, width, height)));
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("RaiseContentsResized: " + exp.ToString());
			}
			finally
			{
				resizing = false;
			}
		}
	}
}
