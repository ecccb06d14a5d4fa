using System;
using System.Windows.Forms;

namespace LormeVik.WallPaperForm {

	/// <summary>
	/// The handles of a DrawSelectionRect, numbered clockwise from the top-left corner as
	/// GetHandle numbers them.
	/// </summary>
	public enum CropSelectHandle {
		LeftTop = 1,
		Top = 2,
		RightTop = 3,
		Right = 4,
		RightBottom = 5,
		Bottom = 6,
		LeftBottom = 7,
		Left = 8
	}

	public partial class DrawSelectionRect {

		public DrawSelectionRect() {
			this.cursorForMove = Cursors.SizeAll;
			this.cursorForMoveDown = Cursors.SizeAll;
			base.Initialize();
		}
	}
}
