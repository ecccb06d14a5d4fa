/*
 * Reads and changes the character formatting of the current selection in a rich text box. Font
 * face and size are set by filling a CHARFORMAT structure and sending it to the control's window.
 * The bold, italic, underline and strikeout toggles go through the inherited ApplyStyle.
 * GetFontDetails copies a multi-character selection into a hidden RichTextBox and scans it one
 * character at a time.
 */
namespace LormeVik.ColorSMS
{
    using System.Drawing;
    using System.Drawing.Text;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class AdvRichTextBox : LormeVik.IM.Library.HtmlRichTextBox
    {
        [DllImport("user32", CharSet=CharSet.Auto)]
        private static extern int SendMessage(HandleRef hWnd, int msg, int wParam, ref LormeVik.IM.Library.HtmlRichTextBox.CHARFORMAT lp);
        /// <summary>
        /// Scratch control used only by GetFontDetails; each call replaces its contents.
        /// </summary>
        private RichTextBox rtbTemp = new RichTextBox();
        private const int WM_USER = 0x400;

        public AdvRichTextBox() : base()
        {
        }
        private const int EM_GETCHARFORMAT = 0x43a;
        private const int EM_SETCHARFORMAT = 0x444;
        private const int SCF_SELECTION = 1;

        private void SetCharFormatMessage(ref LormeVik.IM.Library.HtmlRichTextBox.CHARFORMAT fmt)
        {
            // Sends EM_SETCHARFORMAT with wParam SCF_SELECTION (1), so only the selected text
            // changes, and only in the fields flagged in dwMask.
            SendMessage(new HandleRef(this, base.Handle), 0x444, 1, ref fmt);
        }

        public void SetSelectionBoldOn()
        {
            // The flags 1, 2, 4 and 8 match the CHARFORMAT effect bits for bold, italic, underline
            // and strikeout.
            this.ApplyStyle(1, true);
        }

        public void SetSelectionBoldOff()
        {
            this.ApplyStyle(1, false);
        }

        public void SetSelectionItalicOn()
        {
            this.ApplyStyle(2, true);
        }

        public void SetSelectionItalicOff()
        {
            this.ApplyStyle(2, false);
        }

        public void SetSelectionUnderlineOn()
        {
            this.ApplyStyle(4, true);
        }

        public void SetSelectionUnderlineOff()
        {
            this.ApplyStyle(4, false);
        }

        public void SetSelectionStrikeOutOn()
        {
            this.ApplyStyle(8, true);
        }

        public void SetSelectionStrikeOutOff()
        {
            this.ApplyStyle(8, false);
        }

        public void SetSelectionFont(string font)
        {
            LormeVik.IM.Library.HtmlRichTextBox.CHARFORMAT fmt = new LormeVik.IM.Library.HtmlRichTextBox.CHARFORMAT();
            fmt.cbSize = Marshal.SizeOf(fmt);
            fmt.dwMask = CFM_FACE;
            // The face-name buffer holds 32 characters, so font must be no longer than that; slots
            // left unused stay zero.
            char[] chArray = new char[0x20];
            for (int i = 0; i < font.Length; i++)
            {
                chArray[i] = font[i];
            }
            fmt.szFaceName = chArray;
            this.SetCharFormatMessage(ref fmt);
        }

        public void SetSelectionFontSize(int fontSize)
        {
            LormeVik.IM.Library.HtmlRichTextBox.CHARFORMAT fmt = new LormeVik.IM.Library.HtmlRichTextBox.CHARFORMAT();
            fmt.cbSize = Marshal.SizeOf(fmt);
            // This is the CFM_SIZE mask bit, so only yHeight is applied.
            fmt.dwMask = 0x80000000;
            // yHeight is in twips, 20 per point, so 12 becomes 240.
            fmt.yHeight = fontSize * 20;
            this.SetCharFormatMessage(ref fmt);
        }

        public Font GetFontDetails()
        {
            int selectionStart = base.SelectionStart;
            int selectionLength = this.SelectionLength;
            int num3 = 0;
            // An empty or one-character selection skips the scan and uses SelectionFont directly.
            if (selectionLength > 1)
            {
                this.rtbTemp.Rtf = base.SelectedRtf;
                // Every style starts set and is ANDed with each character's style, so only styles
                // shared by all characters remain; bold+italic followed by bold gives bold.
                FontStyle style = FontStyle.Bold | FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout;
                this.rtbTemp.Select(num3, 1);
                string fontFamilyName = this.rtbTemp.SelectionFont.Name;
                float size = this.rtbTemp.SelectionFont.Size;
                style &= this.rtbTemp.SelectionFont.Style;
                for (int i = 1; i < selectionLength; i++)
                {
                    this.rtbTemp.Select(num3 + i, 1);
                    style &= this.rtbTemp.SelectionFont.Style;
                    if (fontFamilyName != this.rtbTemp.SelectionFont.FontFamily.Name)
                    {
                        // An empty name marks mixed families and triggers the fallback to the
                        // scratch control's font.
                        fontFamilyName = "";
                    }
                    if (size != this.rtbTemp.SelectionFont.Size)
                    {
                        // Zero marks mixed sizes and triggers the same fallback.
                        size = 0f;
                    }
                }
                if (fontFamilyName == "")
                {
                    fontFamilyName = this.rtbTemp.Font.FontFamily.Name;
                }
                if (size == 0.0)
                {
                    size = this.rtbTemp.Font.Size;
                }
                return new Font(fontFamilyName, size, style);
            }
            // SelectionFont can be null, in which case the control's own Font is returned.
            if (base.SelectionFont != null)
            {
                return base.SelectionFont;
            }
            return this.Font;
        }
    }
}
