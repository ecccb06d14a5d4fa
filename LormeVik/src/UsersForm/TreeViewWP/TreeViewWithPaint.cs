using System;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.UsersForm.TreeViewWP
{
	/// <summary>
	/// A TreeView that raises Paint after it has drawn itself, so the owner can draw over the
	/// nodes (the tree control paints natively and raises no Paint of its own).
	/// </summary>
	public class TreeViewWithPaint : System.Windows.Forms.TreeView
	{
		private const int WM_PAINT = 0x000F;
		private bool paintRaised = false;

		public TreeViewWithPaint()
		{
			// A node without its own image shows the list's first image, as the native control does.
			this.ImageIndex = 0;
			this.SelectedImageIndex = 0;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			paintRaised = true;
			base.OnPaint(e);
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg != WM_PAINT)
			{
				base.WndProc(ref m);
				return;
			}
			paintRaised = false;
			base.WndProc(ref m);
			// Where the base control already raised Paint while drawing, it is not raised again.
			if (!paintRaised)
			{
				try
				{
					using (Graphics g = this.CreateGraphics())
					{
						OnPaint(new PaintEventArgs(g, this.ClientRectangle));
					}
				}
				catch (Exception exp)
				{
					if (Global.Debug > 0) MessageBox.Show("TreeViewWithPaint.WndProc: " + exp.ToString());
				}
			}
		}
	}
}
