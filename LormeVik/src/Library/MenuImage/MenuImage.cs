/*
 * Owner-draws menu items with an icon from an ImageList followed by the item text. SetMenuImage
 * records an item's image index in a table and hooks its measure and draw events once. The measure
 * handler sizes the item from the image size and text width, and the draw handler paints the
 * background, the icon (greyed when disabled) and the text in matching system colours. A missing
 * ImageList, unknown item or out-of-range index draws no icon but keeps the icon column, so texts
 * stay aligned.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace LormeVik.Library.MenuImage
{
	/// <summary>
	/// Draws owner-draw menu items with an icon from ImageList before the text. SetMenuImage
	/// gives an item the image at the index written as a string ("1" is ImageList.Images[1]).
	/// </summary>
	public class MenuImage : System.ComponentModel.Component
	{
		private const int ImageMargin = 4;
		private const int TextMargin = 8;

		private System.Windows.Forms.ImageList imageList;
		/// <summary>
		/// Maps each MenuItem to its image index string; an entry also marks that the handlers are
		/// attached.
		/// </summary>
		private Hashtable menuImages = new Hashtable();
		private System.ComponentModel.Container components = null;

		public MenuImage()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		public System.Windows.Forms.ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; }
		}

		/// <summary>
		/// The item (which must be OwnerDraw) is measured and drawn here from now on.
		/// </summary>
		public void SetMenuImage(MenuItem menuItem, string imageIndex)
		{
			try
			{
				// Checking first keeps a second call from attaching the handlers twice; a repeat
				// call only replaces the index.
				if(!menuImages.Contains(menuItem))
				{
					menuItem.MeasureItem += new MeasureItemEventHandler(this.menuItem_MeasureItem);
					menuItem.DrawItem += new DrawItemEventHandler(this.menuItem_DrawItem);
				}
				menuImages[menuItem] = imageIndex;
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("SetMenuImage: " + exp.ToString());
			}
		}

		private Image getImage(MenuItem menuItem)
		{
			string index = (string) menuImages[menuItem];
			// Returns null when the index is not a valid integer, so callers skip the icon.
			if(imageList == null || index == null || !Global.IsIntegerNumber(index))
				return null;
			int i = int.Parse(index);
			if(i < 0 || i >= imageList.Images.Count)
				return null;
			return imageList.Images[i];
		}

		private Size imageSize()
		{
			if(imageList == null)
				return new Size(16, 16);
			return imageList.ImageSize;
		}

		private void menuItem_MeasureItem(object sender, MeasureItemEventArgs e)
		{
			try
			{
				MenuItem menuItem = (MenuItem) sender;
				Size textSize = Size.Ceiling(e.Graphics.MeasureString(menuItem.Text, SystemInformation.MenuFont));
				Size size = imageSize();
				// Width example: 16-pixel images and 50-pixel text give 4 + 16 + 8 + 50 + 8 = 86.
				e.ItemWidth = ImageMargin + size.Width + TextMargin + textSize.Width + TextMargin;
				// Height adds 4 pixels of padding to the taller of the image and the text.
				e.ItemHeight = Math.Max(size.Height + 4, textSize.Height + 4);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("menuItem_MeasureItem: " + exp.ToString());
			}
		}

		private void menuItem_DrawItem(object sender, DrawItemEventArgs e)
		{
			try
			{
				MenuItem menuItem = (MenuItem) sender;
				bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
				Graphics g = e.Graphics;
				Rectangle bounds = e.Bounds;
				g.FillRectangle(selected && menuItem.Enabled ? SystemBrushes.Highlight : SystemBrushes.Menu, bounds);

				Size size = imageSize();
				Image image = getImage(menuItem);
				if(image != null)
				{
					Rectangle imageBounds = new Rectangle(bounds.X + ImageMargin, bounds.Y + (bounds.Height - size.Height) / 2,
						size.Width, size.Height);
					if(menuItem.Enabled)
						g.DrawImage(image, imageBounds);
					else
						ControlPaint.DrawImageDisabled(g, image, imageBounds.X, imageBounds.Y, SystemColors.Menu);
				}

				Brush textBrush;
				if(!menuItem.Enabled)
					textBrush = SystemBrushes.GrayText;
				else if(selected)
					textBrush = SystemBrushes.HighlightText;
				else
					textBrush = SystemBrushes.MenuText;
				StringFormat format = new StringFormat();
				// Show renders an ampersand mnemonic as an underline rather than a literal
				// ampersand.
				format.HotkeyPrefix = HotkeyPrefix.Show;
				format.LineAlignment = StringAlignment.Center;
				RectangleF textBounds = new RectangleF(bounds.X + ImageMargin + size.Width + TextMargin, bounds.Y,
					bounds.Width - ImageMargin - size.Width - TextMargin, bounds.Height);
				g.DrawString(menuItem.Text, SystemInformation.MenuFont, textBrush, textBounds, format);
				format.Dispose();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("menuItem_DrawItem: " + exp.ToString());
			}
		}
	}
}
