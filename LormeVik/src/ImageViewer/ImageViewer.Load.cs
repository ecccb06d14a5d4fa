/*
 * Sets up the image viewer when its form loads: builds the crop and paint tools and the darkening
 * overlay, fills the right-click menu, restores size, position and zoom mode from settings unless
 * a screen capture is shown, and opens a preset file if one was given. Any exception is swallowed
 * and only shown when Global.Debug is above zero.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using LormeVik.WallPaperForm;

namespace LormeVik.ImageViewer
{
	public partial class ImageViewer
	{
		private void ImageViewer_Load(object sender, System.EventArgs e)
		{
			try
			{
				cropSelector = new DrawSelectionRect(0, 0, 0, 0);
				drawPaintBrush = new DrawPaintBrush();
				// A small black tile laid over the whole picture at half opacity darkens it
				// outside the crop selection.
				blackBmp = new Bitmap(16, 16);
				Graphics g = Graphics.FromImage(blackBmp);
				g.Clear(Color.Black);
				g.Dispose();
				imageAttributes = new ImageAttributes();
				imageAttributes.SetColorMatrix(new ColorMatrix(colorMatrixElements), ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
				// Tile wrap lets the 16x16 tile repeat over a drawn area of any size instead of
				// being stretched once.
				imageAttributes.SetWrapMode(WrapMode.Tile);

				rightClickDisplay.MenuItems.AddRange(new MenuItem[] {
					rightClickDisplayNormal, rightClickDisplayFull, rightClickDisplayFullWhenLarge, rightClickDisplayFullWhenSmall});
				rightClickZoom.MenuItems.AddRange(new MenuItem[] {
					rightClickZoomIn, rightClickZoomOut, rightClickZoomNormal, rightClickZoom40, rightClickZoom64, rightClickZoom156, rightClickZoom244});
				rightClickMore.MenuItems.AddRange(new MenuItem[] {
					rightClickCoOLDrive, rightClickSendMMS, rightClickSendFile});
				rightClickMenu.MenuItems.AddRange(new MenuItem[] {
					rightClickDisplay, rightClickZoom, rightClickMore, rightClickCropNow});

				loadImages();
				loadEventHandlers();
				addToolTips();

				this.MaximumSize = SystemInformation.VirtualScreen.Size;
				// A capture has already placed and sized the window over the screen.
				picBoxScreenCaptureIcon.Visible = captureMode;
				picBoxImageViewer.Visible = !captureMode;
				if (!captureMode)
				{
					// The starting size becomes the floor, so a restored smaller size cannot
					// shrink the window below it.
					this.MinimumSize = this.Size;
					restoreFormSize("ImageViewerWidth" + Global.mobileNo, "ImageViewerHeight" + Global.mobileNo);
					restoreLocation(this, "ImageViewerX" + Global.mobileNo, "ImageViewerY" + Global.mobileNo);
				}

				String mode = Global.ini.IniReadValue("ImageViewer", "ZoomMode");
				if (mode.Length > 0)
				{
					// A non-numeric saved value throws here, which skips setMenu and the rest of
					// loading.
					zoomMode = int.Parse(mode);
				}
				setMenu();
				// Send is only enabled when a target was given.
				btnSend.EnableBtn = target.Length > 0;
				btnUndo.EnableBtn = false;
				btnRedo.EnableBtn = false;

				if (file.Length > 0)
				{
					btnOpenFile_Click(null, null);
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("ImageViewer_Load: " + exp.ToString());
			}
		}
	}
}
