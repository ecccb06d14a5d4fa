/*
 * Shows a white, bordered grid of clickable emotion icons. Hovering over an icon records its
 * column and row so that the paint handler outlines it. Clicking an icon stores a 1-based index in
 * a shared global and hides the panel. Load resets that index to -1, so callers can read it once
 * the panel is hidden.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.IM
{
	public class IMEmotionPanel : UserControl
	{
		private System.Windows.Forms.ToolTip toolTip;

		private System.ComponentModel.Container components = null;
		// Disposes the object
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private PictureBox[]	icons = null;
		private int				iconPerRow = 7;
		private int				iconRow = 6;
		private int				borderPadding = 14;
		private int				iconSpacing = 12;
		private int				mouseOverCol = -1;
		private int				mouseOverRow = -1;

		public IMEmotionPanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Sizes the panel for iconPerRow by iconRow cells, then places icons starting at index 1,
		/// so icons[0] stays null. Each row wraps when the next icon would pass the right edge.
		/// </summary>
		private void InitializeComponent()
		{
			int		width = borderPadding + Global.IMEmotionIconWidth * iconPerRow + iconSpacing * (iconPerRow - 1) + borderPadding;
			int		height = borderPadding + Global.IMEmotionIconWidth * iconRow + iconSpacing * (iconRow - 1) + borderPadding;
			this.Size = new Size(width, height);

			toolTip = new System.Windows.Forms.ToolTip();
			icons = new PictureBox[Global.IMEmotionIconCount];

			int	x = borderPadding;
			int	y = borderPadding;
			for (int i = 1; i < Global.IMEmotionIconCount; i++)
			{
				icons[i] = new PictureBox();
				icons[i].Size = new Size(Global.IMEmotionIconWidth + 2, Global.IMEmotionIconHeight + 2);
				icons[i].Location = new Point(x, y);
				icons[i].Image = Global.IMEmotionIcon[i];
				icons[i].Cursor = Cursors.Hand;
				IMAdmin.SMILEYICON	si = (IMAdmin.SMILEYICON)Global.imAdmin.imIcons[i];
				toolTip.SetToolTip(icons[i], si.tooltips);
				icons[i].Click += new EventHandler(IMEmotionPanel_Click);
				icons[i].MouseEnter += new EventHandler(IMEmotionPanel_MouseEnter);
		
				this.Controls.Add(icons[i]);

				x += Global.IMEmotionIconWidth + iconSpacing;
				if (x + Global.IMEmotionIconWidth > this.Width)
				{
					x = borderPadding;
					y += Global.IMEmotionIconWidth + iconSpacing;
				}
			}
			
			this.BackColor = Color.White;
			this.Name = "IMEmotionPanel";
			this.Paint += new PaintEventHandler(IMEmotionPanel_Paint);
			this.Load += new EventHandler(IMEmotionPanel_Load);

			// Sets styles used to optimize drawing operations
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.Update();
		}

		private void IMEmotionPanel_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Pen		p = new Pen(Color.LightBlue);
			g.DrawRectangle(p, 0, 0, this.Width - 1, this.Height - 1);

			int	x = borderPadding;
			int	y = borderPadding;
			// Repeats the layout walk from InitializeComponent to frame each icon, so the two
			// loops must change together.
			for (int i = 1; i < Global.IMEmotionIconCount; i++)
			{
				g.DrawRectangle(p, x - 2, y - 2, Global.IMEmotionIconWidth + 4, Global.IMEmotionIconWidth + 4);
				x += Global.IMEmotionIconWidth + iconSpacing;
				if (x + Global.IMEmotionIconWidth > this.Width)
				{
					x = borderPadding;
					y += Global.IMEmotionIconWidth + iconSpacing;
				}
			}

			// Both values stay -1 until the mouse first enters an icon.
			if (mouseOverCol >= 0 && mouseOverRow >= 0)
			{
				x = borderPadding + mouseOverCol * (Global.IMEmotionIconWidth + iconSpacing);
				y = borderPadding + mouseOverRow * (Global.IMEmotionIconWidth + iconSpacing);
				p.Color = Color.FromArgb(133, 176, 190);
				p.Width = 2;
				g.DrawRectangle(p, x - 2, y - 2, Global.IMEmotionIconWidth + 6, Global.IMEmotionIconWidth + 6);
			}
		}

		private void IMEmotionPanel_Load(object sender, EventArgs e)
		{
			try
			{
				Global.IMEmotionIconClickedIndex = -1;
			}
			catch (Exception x)
			{
                if (Global.Debug > 0) MessageBox.Show("IMEmotionPanel_Load: " + x.ToString());
			}
		}

		private void IMEmotionPanel_MouseEnter(object sender, EventArgs e)
		{
			PictureBox	p = (PictureBox)sender;
			int		x = Global.IMEmotionIconWidth + iconSpacing;
			int		y = Global.IMEmotionIconHeight + iconSpacing;
			float	xx = p.Location.X + 1 - borderPadding;
			float	yy = p.Location.Y + 1 - borderPadding;
			// Dividing the offset by the cell pitch and rounding gives the grid cell; an icon at
			// borderPadding plus two pitches gives column 2.
			mouseOverCol = (int)Math.Round(xx / x);
			mouseOverRow = (int)Math.Round(yy / y);
			Invalidate();
		}

		private void IMEmotionPanel_Click(object sender, EventArgs e)
		{
			try
			{
				PictureBox	p = (PictureBox)sender;
				int		x = Global.IMEmotionIconWidth + iconSpacing;
				int		y = Global.IMEmotionIconHeight + iconSpacing;
				float	xx = p.Location.X + 1 - borderPadding;
				float	yy = p.Location.Y + 1 - borderPadding;
				int		col = (int)Math.Round(xx / x);
				int		row = (int)Math.Round(yy / y);
				// Uses a fixed 7 per row to match iconPerRow, plus 1 because icons start at index
				// 1; row 1, column 2 gives 10.
				Global.IMEmotionIconClickedIndex = row * 7 + col + 1;
				this.Visible = false;
			}
			catch(Exception x)
			{
                if (Global.Debug > 0) MessageBox.Show("IMEmotionPanel_Click: " + x.ToString());
			}
		}
	}
}
