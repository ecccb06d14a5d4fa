/*
 * Image-editing helpers for the wallpaper editor. DrawTools loads the tool cursors once, in its
 * constructor, and exposes them through properties. Its static methods each work on a bitmap they
 * are given. FloodFill goes through GDI memory device contexts and a 24-bit DIB section, and it
 * replaces the caller's bitmap reference with the filled result. Brighten and Contrast lock a
 * 24bpp copy of the source and rewrite its bytes in place through unsafe pointers, then return
 * that copy. ConvMatrix is a small 3x3 weight grid with a divisor and offset, in the shape a
 * convolution filter would read.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace LormeVik.WallPaperForm {

	// this class contains the helper functions to draw sth on the wallpaper
	// this code will help you build something like image edit tool
	public class DrawTools {
		#region  constant
		/// <summary>
		/// Raster operation for BitBlt that copies the source straight to the destination.
		/// </summary>
		private const int SRCCOPY      = 0x00CC0020;
		private const uint FLOODFILLBORDER		= 0x00000000;
		/// <summary>
		/// Fill-type flag for ExtFloodFill: fill outward over every connected pixel that matches
		/// the given colour, rather than up to a border colour.
		/// </summary>
		private const uint FLOODFILLSURFACE	=	0x00000001;
		private const int ANSI_FIXED_FONT	=	11;
		private const int ANSI_VAR_FONT		=	12;
		private const int BLACK_BRUSH		    = 4;
		private const int BLACK_PEN		     = 7;
		private const int DEFAULT_GUI_FONT	 = 17;
		private const int DEFAULT_PALETTE	  = 15;
		private const int DEVICE_DEFAULT_FONT	=	14;
		private const int DKGRAY_BRUSH		  = 3;
		private const int GRAY_BRUSH		    = 2;
		private const int HOLLOW_BRUSH		  = 5;
		private const int LTGRAY_BRUSH		  = 1;
		private const int NULL_BRUSH		    = 5;
		private const int NULL_PEN		      = 8;
		private const int OEM_FIXED_FONT	  = 10;
		private const int SYSTEM_FIXED_FONT	=	16;
		private const int SYSTEM_FONT		   = 13;
		private const int WHITE_BRUSH		   = 0;
		private const int WHITE_PEN		     = 6;
		#endregion

		#region member variable
		/// <summary>
		/// Set by the constructor from embedded .cur resources; any of them can stay null if
		/// loading fails.
		/// </summary>
		private System.Windows.Forms.Cursor cursorForBucket;
		private System.Windows.Forms.Cursor cursorForDropper;
		private System.Windows.Forms.Cursor cursorForZoom;
		private System.Windows.Forms.Cursor cursorForZoomOut;
		#endregion

		#region Dll
		// ---------- GDI functions --------------------------
		[DllImport("user32.dll", EntryPoint="GetDC")]
		public static extern IntPtr GetDC(IntPtr ptr);
		[DllImport("gdi32.dll", EntryPoint="DeleteObject")]
		static extern bool DeleteObject(IntPtr hObject);
		[DllImport("gdi32.dll", EntryPoint="SelectObject")]
		static extern IntPtr SelectObject(IntPtr hdc, IntPtr hObject);
		[DllImport("gdi32.dll", EntryPoint="CreateCompatibleDC")]
		static extern IntPtr CreateCompatibleDC(IntPtr hdc);
		[DllImport("gdi32.dll", EntryPoint="CreateSolidBrush")]
		static extern IntPtr CreateSolidBrush(int crColor);
		[DllImport("gdi32.dll", EntryPoint="GetPixel")]
		static extern int GetPixel(IntPtr hdc, int X, int Y);
		[DllImport("gdi32.dll", EntryPoint="GdiFlush")]
		static extern int GdiFlush();
		[DllImport("gdi32.dll", EntryPoint="CreateDIBSection")]
		public static extern IntPtr  CreateDIBSection(int hDC, ref BITMAPINFOHEADER pBitmapInfo, int un,int lplpVoid, int handle, int dw);
		[DllImport("gdi32.dll", EntryPoint="BitBlt")]
		public static extern bool  BitBlt(IntPtr hdcDest,int xDest,int yDest,int wDest,int hDest, IntPtr hdcSource, int xSrc,int ySrc,int RasterOp);
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
		public struct  BITMAPINFOHEADER{
			public int biSize;
			public int biWidth;
			public int biHeight;
			public short biPlanes;
			public short biBitCount;
			public int biCompression;
			public int biSizeImage;
			public int biXPelsPerMeter;
			public int biYPelsPerMeter;
			public int biClrUsed;
			public int biClrImportant;
		}
		[DllImport("gdi32.dll", EntryPoint="DeleteDC")]
		static extern IntPtr DeleteDC(IntPtr hdc);
		[DllImport("gdi32.dll", EntryPoint="StretchBlt")]
		static extern IntPtr StretchBlt(IntPtr hdc, long X, long Y, long nWidth, long nHeight, IntPtr hSrcDC, long xSrc, long  ySrc, long nSrcWidth, long nSrcHeight, long dwRop);
		[DllImport("gdi32.dll", EntryPoint="ExtFloodFill")]
		public static extern int ExtFloodFill(int hDC,int x, int y, int crColor, int wFillType);
		[DllImport("gdi32.dll", EntryPoint="GetStockObject")]
		public static extern int GetStockObject(int nIndex);
		#endregion

		#region constructor
		/// <summary>
		/// Loads the cursors in the order zoom, zoom-out, colour picker, bucket. The empty catch
		/// ends loading at the first failure, so that cursor and every cursor after it stay null.
		/// </summary>
		public DrawTools() {
			try{
				System.IO.Stream cursorStream = this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.WallPaperPanel.ZoomInToolCursor.cur");
				this.CursorForZoom = new Cursor(cursorStream);
           
				cursorStream = this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.WallPaperPanel.ZoomOutToolCursor.cur");
				this.CursorForZoomOut = new Cursor(cursorStream);
           
				cursorStream = this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.WallPaperPanel.ColorPickerToolCursor.cur");
				this.CursorForDropper = new Cursor(cursorStream);

				cursorStream = this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.WallPaperPanel.PaintBucketToolCursor.cur");
				this.cursorForBucket = new Cursor(cursorStream);
			} catch{}
		}
		#endregion

		public System.Windows.Forms.Cursor CursorForBucket{
			get {
				return this.cursorForBucket;
			}
			set	{
				this.cursorForBucket=value;
			}
		}

		public System.Windows.Forms.Cursor CursorForDropper{
			get {
				return this.cursorForDropper;
			}
			set	{
				this.cursorForDropper=value;
			}
		}

		public System.Windows.Forms.Cursor CursorForZoom{
			get {
				return this.cursorForZoom;
			}
			set	{
				this.cursorForZoom=value;
			}
		}

		public System.Windows.Forms.Cursor CursorForZoomOut{
			get {
				return this.cursorForZoomOut;
			}
			set	{
				this.cursorForZoomOut=value;
			}
		}

		/// <summary>
		/// Replaces mbmp with a new bitmap in which the region around Pt has been painted with col.
		/// The region is every connected pixel whose colour exactly matches the pixel at Pt. A null
		/// bitmap is left as it is.
		/// </summary>
		public static void FloodFill(ref System.Drawing.Bitmap mbmp, System.Drawing.Color col, System.Drawing.Point Pt)
		{
			if (mbmp==null)
				return;
     
			// Both DCs are created compatible with the screen: one holds a GDI copy of the source
			// bitmap, the other holds the DIB section that is actually filled.
			System.IntPtr hMemDC=DrawTools.CreateCompatibleDC(System.IntPtr.Zero);
			System.IntPtr hResultDC=DrawTools.CreateCompatibleDC(System.IntPtr.Zero); 

			BITMAPINFOHEADER bmpInfo= new BITMAPINFOHEADER(); 
			// The DIB section is requested as 24 bits per pixel, with the same width and height as
			// the source.
			bmpInfo.biBitCount =24; 
			bmpInfo.biHeight =mbmp.Height; 
			bmpInfo.biSize =Marshal.SizeOf(bmpInfo); 
			bmpInfo.biWidth =mbmp.Width; 
			bmpInfo.biPlanes = 1;
			IntPtr hbitmap = IntPtr.Zero;
			System.IntPtr hBmp = mbmp.GetHbitmap(); 
			System.IntPtr hOldMemBmp = DrawTools.SelectObject(hMemDC, hBmp); 
			System.IntPtr memBmp =DrawTools.CreateDIBSection(hResultDC.ToInt32(),ref bmpInfo,0,hbitmap.ToInt32(),0,0);
			System.IntPtr hOldResultBmp = DrawTools.SelectObject(hResultDC, memBmp);
			// Copies the source pixels into the DIB. GdiFlush then makes sure the batched GDI
			// drawing has finished before the DIB is read or filled.
			DrawTools.BitBlt(hResultDC, 0, 0, mbmp.Width, mbmp.Height, hMemDC, 0, 0, DrawTools.SRCCOPY);
			DrawTools.GdiFlush();

			// ToOle turns the colour into the 0x00BBGGRR COLORREF that CreateSolidBrush expects;
			// the brush selected into the DC is what ExtFloodFill paints with.
			System.IntPtr tmpBrush = DrawTools.CreateSolidBrush(System.Drawing.ColorTranslator.ToOle(col));
			System.IntPtr hOldTmpBmp = DrawTools.SelectObject(hResultDC,tmpBrush); 

			// The seed colour is read from the DIB at Pt, so the fill covers the connected area of
			// that exact colour, whatever it is.
			DrawTools.ExtFloodFill(hResultDC.ToInt32(),Pt.X,Pt.Y,DrawTools.GetPixel(hResultDC,Pt.X,Pt.Y),(int)DrawTools.FLOODFILLSURFACE);
			// The result bitmap is taken from the DIB before it is deselected and deleted below.
			mbmp = System.Drawing.Image.FromHbitmap(memBmp);
			DrawTools.SelectObject(hResultDC,hOldTmpBmp);
			DrawTools.DeleteObject(tmpBrush);

			DrawTools.SelectObject(hResultDC,hOldResultBmp);
			DrawTools.SelectObject(hMemDC,hOldMemBmp);

			DrawTools.DeleteObject(hbitmap);
			DrawTools.DeleteObject(hBmp);
			DrawTools.DeleteObject(memBmp);
			DrawTools.DeleteDC(hResultDC);
			DrawTools.DeleteDC(hMemDC); 		
		}
		
		/// <summary>
		/// Returns a brightened copy of srcBitmap; the source itself is left unchanged. nBrightness
		/// is added to each colour byte and the sum is clamped to 0..255: for example 200+80 gives
		/// 255, and 30-50 gives 0.
		/// </summary>
		public static unsafe System.Drawing.Bitmap Brighten(Bitmap srcBitmap, int nBrightness)
	  {
      Bitmap OutBitmap = new Bitmap(srcBitmap);
		  BitmapData bmData = OutBitmap.LockBits(new Rectangle(0, 0, OutBitmap.Width, OutBitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
		  int stride = bmData.Stride;
		  System.IntPtr Scan0 = bmData.Scan0;

      int nOffset, nWidth;

		  int nPixel;

		  unsafe
		  {
			  byte * p = (byte *)(void *)Scan0;
			  
			  // Rows are padded to the stride, so nOffset bytes are skipped after each row. For
			  // example, at width 5 a row holds 15 data bytes; with a stride of 16 the offset is
			  // 1.
			  nOffset = stride - OutBitmap.Width*3;
			  nWidth = OutBitmap.Width *3;
			  
			  for(int y=0; y<OutBitmap.Height; y++)
			  {
				  // The inner loop walks bytes, not pixels, so blue, green and red all receive the
				  // same shift.
				  for(int x=0; x<nWidth; x++ )
				  {
					  nPixel = *p + nBrightness;
					  
					  if(nPixel < 0) {nPixel = 0;}
					  if(nPixel > 255) {nPixel = 255;}
					  
					  *p = (byte)nPixel;

					  ++p;
				  }
				  p += nOffset;
			  }
		  }
		  
		  OutBitmap.UnlockBits(bmData);
		  
		  return OutBitmap;
	
	  }	
		/// <summary>
		/// Returns a contrast-adjusted copy of srcBitmap. nContrast is meaningful only from -100 to
		/// 100; any value outside that range returns the unmodified copy.
		/// </summary>
		public static unsafe System.Drawing.Bitmap Contrast(System.Drawing.Bitmap srcBitmap, sbyte nContrast)
	  {
      Bitmap OutBitmap = new Bitmap(srcBitmap);
      if (nContrast<-100) return OutBitmap;
      if (nContrast>100) return OutBitmap;

		  double pixel = 0;

		  // The factor is squared. At nContrast 50 it is 1.5 squared, 2.25; at 0 it is 1, which
		  // leaves pixels unchanged; at -100 it is 0, which turns every channel into 127.
		  double contrast = (100.0+nContrast)/100.0;
		  contrast *= contrast;
		  int red, green, blue;

		  BitmapData bmData = OutBitmap.LockBits(new Rectangle(0, 0, OutBitmap.Width, OutBitmap.Height), 
			  ImageLockMode.ReadWrite, 
			  PixelFormat.Format24bppRgb);
		  int stride = bmData.Stride;
		  System.IntPtr Scan0 = bmData.Scan0;
		  
		  unsafe
		  {
			  byte * p = (byte *)(void *)Scan0;
			  
			  int nOffset = stride - OutBitmap.Width*3;
			  
			  for(int y=0; y<OutBitmap.Height; y++)
			  {
				  for(int x=0; x<OutBitmap.Width; ++x )
				  {
					  // With the 24bpp lock, the bytes of each pixel are stored in the order blue,
					  // green, red.
					  blue = p[0]; green = p[1]; red = p[2];
					  
					  // Each channel is moved around mid-grey and scaled. For example, red 200 at
					  // factor 2.25 gives ((0.784-0.5)*2.25+0.5)*255, about 290.6, which is
					  // clamped to 255.
					  pixel = (((((red/255.0)-0.5)*
						  contrast)+0.5)*255.0);
					  if(pixel < 0) pixel = 0;
					  if(pixel > 255) pixel = 255;
					  p[2] = (byte)pixel;
					  
					  pixel = (((((green/255.0)-0.5)*
						  contrast)+0.5)*255.0);
					  if(pixel < 0) pixel = 0;
					  if(pixel > 255) pixel = 255;
					  p[1] = (byte)pixel;
					  
					  pixel = (((((blue/255.0)-0.5)*
						  contrast)+0.5)*255.0);
					  if(pixel < 0) pixel = 0;
					  if(pixel > 255) pixel = 255;
					  p[0] = (byte)pixel;
					  
					  p += 3;
				  }
				  p += nOffset;
			  }
		  }
		  OutBitmap.UnlockBits(bmData);
      return OutBitmap;
	  }
	}

	// image matrix
	public class ConvMatrix
	{
		/// <summary>
		/// The nine weights default to an identity kernel, with only the centre Pixel set to 1,
		/// Factor 1 and Offset 0.
		/// </summary>
		public int TopLeft = 0, TopMid = 0, TopRight = 0;
		public int MidLeft = 0, Pixel = 1, MidRight = 0;
		public int BottomLeft = 0, BottomMid = 0, BottomRight = 0;
		public int Factor = 1;
		public int Offset = 0;
		/// <summary>
		/// Sets all nine weights to nVal; Factor and Offset are left as they are.
		/// </summary>
		public void SetAll(int nVal) 
		{ 
			TopLeft = TopMid = TopRight = MidLeft = Pixel = MidRight = BottomLeft = BottomMid = BottomRight = nVal;
		}
	}
}
