// Stand-in for RtfToImageDll, the third-party library that renders a RichTextBox's rich text into a bitmap.
// It lays the text out itself with System.Drawing: each run in its font and colour, word-wrapped line by line,
// paragraphs aligned as the box has them, inline objects (U+FFFC) drawn from the box's PictureBox children.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace RtfToImageDll
{
	/// <summary>
	/// Renders the content of a RichTextBox into a bitmap.
	/// </summary>
	public class RtfToBitmap
	{
		public const char ObjectMarker = '\uFFFC';
		private const int Margin = 1;

		private class Piece
		{
			public string Text;
			public Font Font;
			public Color Color;
			public Image Image;
			public float Width;
			public float Height;
			public float Ascent;
		}

		private class Paragraph
		{
			public HorizontalAlignment Alignment = HorizontalAlignment.Left;
			public ArrayList Pieces = new ArrayList();
			public Font Font;
		}

		/// <summary>
		/// Draws the box's content into bitmap, on the box's background colour. When the content is taller or
		/// shorter than the bitmap, the bitmap is replaced by one of the same width and the content's height
		/// (rounded up to an even number).
		/// </summary>
		public void RTFtoBitmap<T>(ref T richTextBox, ref Bitmap bitmap) where T : RichTextBox
		{
			RichTextBox source = richTextBox;
			Bitmap[] result = new Bitmap[] { bitmap };
			if (source.InvokeRequired)
				source.Invoke(new MethodInvoker(delegate { result[0] = Render(source, result[0]); }));
			else
				result[0] = Render(source, result[0]);
			bitmap = result[0];
		}

		/// <summary>
		/// The height in pixels the box's content takes when laid out at the given width.
		/// </summary>
		public int ContentHeight(RichTextBox source, int width)
		{
			using (Bitmap b = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(b))
			{
				ArrayList lines = Layout(g, ReadParagraphs(source), width);
				float height = 2 * Margin;
				foreach (object[] line in lines)
					height += (float)line[1];
				return (int)Math.Ceiling(height);
			}
		}

		private Bitmap Render(RichTextBox source, Bitmap bitmap)
		{
			int width = bitmap.Width;
			Bitmap target = bitmap;
			using (Bitmap b = new Bitmap(1, 1))
			using (Graphics measure = Graphics.FromImage(b))
			{
				ArrayList lines = Layout(measure, ReadParagraphs(source), width);
				float height = 2 * Margin;
				foreach (object[] line in lines)
					height += (float)line[1];
				int needed = (int)Math.Ceiling(height);
				if (needed % 2 != 0)
					needed++;
				if (needed != bitmap.Height)
					target = new Bitmap(width, needed);

				using (Graphics g = Graphics.FromImage(target))
				{
					g.TextRenderingHint = TextRenderingHint.AntiAlias;
					g.Clear(source.BackColor);
					float y = Margin;
					foreach (object[] line in lines)
					{
						ArrayList pieces = (ArrayList)line[0];
						float lineHeight = (float)line[1];
						float ascent = (float)line[2];
						HorizontalAlignment alignment = (HorizontalAlignment)line[3];
						float lineWidth = 0;
						foreach (Piece p in pieces)
							lineWidth += p.Width;
						float x = Margin;
						if (alignment == HorizontalAlignment.Center)
							x = (width - lineWidth) / 2;
						else if (alignment == HorizontalAlignment.Right)
							x = width - Margin - lineWidth;
						foreach (Piece p in pieces)
						{
							if (p.Image != null)
								g.DrawImage(p.Image, x, y + ascent - p.Ascent, p.Width, p.Height);
							else
							{
								using (SolidBrush brush = new SolidBrush(p.Color))
									g.DrawString(p.Text, p.Font, brush, x, y + ascent - p.Ascent, StringFormat.GenericTypographic);
							}
							x += p.Width;
						}
						y += lineHeight;
					}
				}
			}
			return target;
		}

		/// <summary>
		/// Reads the content as paragraphs of runs (same font and colour), character by character through the
		/// box's selection, which is put back afterwards. (Mono's RTF text mangles characters outside ANSI, so a
		/// copy through Rtf cannot be used.)
		/// </summary>
		private ArrayList ReadParagraphs(RichTextBox source)
		{
			ArrayList paragraphs = new ArrayList();
			ArrayList images = new ArrayList();
			SortedList ordered = new SortedList();
			foreach (Control c in source.Controls)
			{
				PictureBox box = c as PictureBox;
				if (box != null && box.Image != null)
					ordered[box.Tag is int ? (int)box.Tag : ordered.Count] = box.Image;
			}
			images.AddRange(ordered.Values);

			int selectionStart = source.SelectionStart;
			int selectionLength = source.SelectionLength;
			string text = source.Text;
			int imageIndex = 0;
			Paragraph paragraph = new Paragraph();
			paragraphs.Add(paragraph);
			Piece run = null;
			for (int i = 0; i < text.Length; i++)
			{
				source.Select(i, 1);
				Font font = source.SelectionFont != null ? source.SelectionFont : source.Font;
				if (paragraph.Font == null)
				{
					paragraph.Font = font;
					paragraph.Alignment = source.SelectionAlignment;
				}
				char c = text[i];
				if (c == '\n')
				{
					paragraph = new Paragraph();
					paragraphs.Add(paragraph);
					run = null;
					continue;
				}
				if (c == ObjectMarker)
				{
					Piece picture = new Piece();
					picture.Text = c.ToString();
					picture.Font = font;
					if (imageIndex < images.Count)
						picture.Image = (Image)images[imageIndex];
					imageIndex++;
					paragraph.Pieces.Add(picture);
					run = null;
					continue;
				}
				Color color = source.SelectionColor;
				if (color.IsEmpty)
					color = source.ForeColor;
				if (run == null || !run.Font.Equals(font) || run.Color.ToArgb() != color.ToArgb())
				{
					run = new Piece();
					run.Text = "";
					run.Font = font;
					run.Color = color;
					paragraph.Pieces.Add(run);
				}
				run.Text += c;
			}
			source.Select(selectionStart, selectionLength);
			foreach (Paragraph p in paragraphs)
			{
				if (p.Font == null)
					p.Font = source.Font;
			}
			return paragraphs;
		}

		/// <summary>
		/// Splits the runs into words and fills lines up to the width. Each line is
		/// { pieces, height, ascent, alignment }.
		/// </summary>
		private ArrayList Layout(Graphics g, ArrayList paragraphs, int width)
		{
			ArrayList lines = new ArrayList();
			StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
			format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
			float room = width - 2 * Margin;
			foreach (Paragraph paragraph in paragraphs)
			{
				ArrayList words = new ArrayList();
				foreach (Piece run in paragraph.Pieces)
				{
					if (run.Image != null || run.Text == ObjectMarker.ToString())
					{
						Piece picture = new Piece();
						picture.Image = run.Image;
						picture.Font = run.Font;
						picture.Text = "";
						if (run.Image != null)
						{
							picture.Width = Math.Min(run.Image.Width, room);
							picture.Height = run.Image.Height * picture.Width / Math.Max(1, run.Image.Width);
						}
						picture.Ascent = picture.Height;
						words.Add(picture);
						continue;
					}
					int start = 0;
					while (start < run.Text.Length)
					{
						int end = start;
						while (end < run.Text.Length && run.Text[end] != ' ')
							end++;
						while (end < run.Text.Length && run.Text[end] == ' ')
							end++;
						Piece word = new Piece();
						word.Text = run.Text.Substring(start, end - start);
						word.Font = run.Font;
						word.Color = run.Color;
						Measure(g, word, format);
						words.Add(word);
						start = end;
					}
				}

				ArrayList line = new ArrayList();
				float used = 0;
				foreach (Piece word in words)
				{
					if (line.Count > 0 && used + word.Width > room && word.Text.Trim().Length > 0)
					{
						lines.Add(Line(g, line, paragraph));
						line = new ArrayList();
						used = 0;
					}
					line.Add(word);
					used += word.Width;
				}
				lines.Add(Line(g, line, paragraph));
			}
			return lines;
		}

		private void Measure(Graphics g, Piece word, StringFormat format)
		{
			SizeF size = g.MeasureString(word.Text, word.Font, new PointF(0, 0), format);
			word.Width = size.Width;
			word.Height = word.Font.GetHeight(g);
			word.Ascent = Ascent(g, word.Font);
		}

		private float Ascent(Graphics g, Font font)
		{
			FontFamily family = font.FontFamily;
			return font.GetHeight(g) * family.GetCellAscent(font.Style) / family.GetLineSpacing(font.Style);
		}

		private object[] Line(Graphics g, ArrayList pieces, Paragraph paragraph)
		{
			float ascent = Ascent(g, paragraph.Font);
			float descent = paragraph.Font.GetHeight(g) - ascent;
			if (pieces.Count > 0)
			{
				ascent = 0;
				descent = 0;
				foreach (Piece p in pieces)
				{
					ascent = Math.Max(ascent, p.Ascent);
					descent = Math.Max(descent, p.Height - p.Ascent);
				}
			}
			return new object[] { pieces, ascent + descent, ascent, paragraph.Alignment };
		}
	}
}
