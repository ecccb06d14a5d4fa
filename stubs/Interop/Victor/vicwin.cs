// Stand-in for the Victor image processing library (VIC32.DLL and its C# wrapper vicwin/vicwinex), a native
// Windows library. Only the members the program calls, doing the work with System.Drawing. An image
// descriptor holds a bitmap handle as Image.FromHbitmap takes it; a call returns 0 on success and a
// negative error code otherwise.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

public unsafe class vicwin
{
	public const int NO_ERROR = 0;
	public const int BAD_OPN = -4;
	public const int BAD_MEM = -42;

	/// <summary>Image descriptor: the bitmap of the image.</summary>
	public struct imgdes
	{
		public long hBitmap;
	}

	/// <summary>The bitmap of a descriptor (a copy; null if it holds none).</summary>
	internal static Bitmap toBitmap(imgdes* img)
	{
		if (img == null || img->hBitmap == 0)
			return null;
		Bitmap src = Image.FromHbitmap(new IntPtr(img->hBitmap));
		Bitmap bmp = new Bitmap(src.Width, src.Height, PixelFormat.Format24bppRgb);
		using (Graphics g = Graphics.FromImage(bmp))
			g.DrawImage(src, 0, 0, src.Width, src.Height);
		src.Dispose();
		return bmp;
	}

	/// <summary>Puts a 32-bit copy of the bitmap into the descriptor (Mono's PictureBox paints 24-bit images white).</summary>
	internal static void fromBitmap(Bitmap bmp, imgdes* img)
	{
		using (Bitmap copy = new Bitmap(bmp))
			img->hBitmap = copy.GetHbitmap().ToInt64();
	}

	delegate void PixelWork(byte[] src, byte[] dst, int width, int height, int stride);

	static int process(imgdes* src, imgdes* dst, PixelWork work)
	{
		Bitmap bmp = toBitmap(src);
		if (bmp == null)
			return BAD_MEM;
		Rectangle r = new Rectangle(0, 0, bmp.Width, bmp.Height);
		BitmapData data = bmp.LockBits(r, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
		byte[] pixels = new byte[data.Stride * data.Height];
		System.Runtime.InteropServices.Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
		byte[] result = (byte[])pixels.Clone();
		work(pixels, result, bmp.Width, bmp.Height, data.Stride);
		System.Runtime.InteropServices.Marshal.Copy(result, 0, data.Scan0, result.Length);
		bmp.UnlockBits(data);
		fromBitmap(bmp, dst);
		bmp.Dispose();
		return NO_ERROR;
	}

	static int lookup(imgdes* src, imgdes* dst, byte[] table)
	{
		return process(src, dst, delegate(byte[] s, byte[] d, int w, int h, int stride)
		{
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w * 3; x++)
					d[y * stride + x] = table[s[y * stride + x]];
		});
	}

	static int convolve(imgdes* src, imgdes* dst, int[] kernel, int divisor)
	{
		return process(src, dst, delegate(byte[] s, byte[] d, int w, int h, int stride)
		{
			for (int y = 1; y < h - 1; y++)
				for (int x = 1; x < w - 1; x++)
					for (int c = 0; c < 3; c++)
					{
						int sum = 0;
						for (int k = 0; k < 9; k++)
							sum += kernel[k] * s[(y + k / 3 - 1) * stride + (x + k % 3 - 1) * 3 + c];
						d[y * stride + x * 3 + c] = (byte)Math.Max(0, Math.Min(255, sum / divisor));
					}
		});
	}

	static int flip(imgdes* src, imgdes* dst, RotateFlipType type)
	{
		Bitmap bmp = toBitmap(src);
		if (bmp == null)
			return BAD_MEM;
		bmp.RotateFlip(type);
		fromBitmap(bmp, dst);
		bmp.Dispose();
		return NO_ERROR;
	}

	/// <summary>Rotates the image by angle degrees (clockwise) onto a new image of the rotated bounds, white behind.</summary>
	public static int rotate(double angle, imgdes* src, imgdes* dst)
	{
		Bitmap bmp = toBitmap(src);
		if (bmp == null)
			return BAD_MEM;
		double rad = angle * Math.PI / 180;
		double cos = Math.Abs(Math.Cos(rad)), sin = Math.Abs(Math.Sin(rad));
		int w = (int)Math.Round(bmp.Width * cos + bmp.Height * sin);
		int h = (int)Math.Round(bmp.Width * sin + bmp.Height * cos);
		Bitmap result = new Bitmap(Math.Max(w, 1), Math.Max(h, 1), PixelFormat.Format24bppRgb);
		using (Graphics g = Graphics.FromImage(result))
		{
			g.Clear(Color.White);
			g.TranslateTransform(result.Width / 2f, result.Height / 2f);
			g.RotateTransform((float)angle);
			g.DrawImage(bmp, -bmp.Width / 2f, -bmp.Height / 2f, bmp.Width, bmp.Height);
		}
		fromBitmap(result, dst);
		bmp.Dispose();
		result.Dispose();
		return NO_ERROR;
	}

	public static int negative(imgdes* src, imgdes* dst)
	{
		byte[] table = new byte[256];
		for (int i = 0; i < 256; i++)
			table[i] = (byte)(255 - i);
		return lookup(src, dst, table);
	}

	public static int flipimage(imgdes* src, imgdes* dst)
	{
		return flip(src, dst, RotateFlipType.RotateNoneFlipY);
	}

	public static int mirrorimage(imgdes* src, imgdes* dst)
	{
		return flip(src, dst, RotateFlipType.RotateNoneFlipX);
	}

	public static int blur(imgdes* src, imgdes* dst)
	{
		return convolve(src, dst, new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 }, 9);
	}

	public static int sharpen(imgdes* src, imgdes* dst)
	{
		return convolve(src, dst, new int[] { -1, -1, -1, -1, 9, -1, -1, -1, -1 }, 1);
	}

	public static int sharpengentle(imgdes* src, imgdes* dst)
	{
		return convolve(src, dst, new int[] { -1, -1, -1, -1, 16, -1, -1, -1, -1 }, 8);
	}

	/// <summary>Median of each 3x3 neighbourhood.</summary>
	public static int removenoise(imgdes* src, imgdes* dst)
	{
		return process(src, dst, delegate(byte[] s, byte[] d, int w, int h, int stride)
		{
			byte[] n = new byte[9];
			for (int y = 1; y < h - 1; y++)
				for (int x = 1; x < w - 1; x++)
					for (int c = 0; c < 3; c++)
					{
						for (int k = 0; k < 9; k++)
							n[k] = s[(y + k / 3 - 1) * stride + (x + k % 3 - 1) * 3 + c];
						Array.Sort(n);
						d[y * stride + x * 3 + c] = n[4];
					}
		});
	}

	public static int histoequalize(imgdes* src, imgdes* dst)
	{
		Bitmap bmp = toBitmap(src);
		if (bmp == null)
			return BAD_MEM;
		int[] count = new int[256];
		for (int y = 0; y < bmp.Height; y++)
			for (int x = 0; x < bmp.Width; x++)
				count[(int)(bmp.GetPixel(x, y).GetBrightness() * 255)]++;
		bmp.Dispose();
		byte[] table = new byte[256];
		int total = 0, pixels = 0;
		foreach (int c in count)
			pixels += c;
		for (int i = 0; i < 256; i++)
		{
			total += count[i];
			table[i] = (byte)(total * 255 / pixels);
		}
		return lookup(src, dst, table);
	}

	public static int expandcontrast(int min, int max, imgdes* src, imgdes* dst)
	{
		if (min < 0 || max > 255 || min >= max)
			return -1;
		byte[] table = new byte[256];
		for (int i = 0; i < 256; i++)
			table[i] = (byte)(i <= min ? 0 : (i >= max ? 255 : (i - min) * 255 / (max - min)));
		return lookup(src, dst, table);
	}

	public static int gammabrighten(double gamma, imgdes* src, imgdes* dst)
	{
		if (gamma <= 0)
			return -1;
		byte[] table = new byte[256];
		for (int i = 0; i < 256; i++)
			table[i] = (byte)(255 * Math.Pow(i / 255.0, gamma) + 0.5);
		return lookup(src, dst, table);
	}

	/// <summary>Maps the red, green and blue levels through the three tables.</summary>
	public static int usetable(byte* red, byte* green, byte* blue, imgdes* src, imgdes* dst)
	{
		byte[][] tables = new byte[3][];
		byte*[] given = new byte*[] { blue, green, red };
		for (int c = 0; c < 3; c++)
		{
			tables[c] = new byte[256];
			for (int i = 0; i < 256; i++)
				tables[c][i] = given[c][i];
		}
		return process(src, dst, delegate(byte[] s, byte[] d, int w, int h, int stride)
		{
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w * 3; x++)
					d[y * stride + x] = tables[x % 3][s[y * stride + x]];
		});
	}

	/// <summary>Levels from min to max become newval.</summary>
	public static int exchangelevel(int min, int max, int newval, imgdes* src, imgdes* dst)
	{
		if (min < 0 || max > 255 || min > max || newval < 0 || newval > 255)
			return -1;
		byte[] table = new byte[256];
		for (int i = 0; i < 256; i++)
			table[i] = (byte)(i >= min && i <= max ? newval : i);
		return lookup(src, dst, table);
	}

	/// <summary>
	/// Only clears the handle here; freeimage in the Victor library releases the memory of the
	/// image buffer.
	/// </summary>
	public static void freeimage(imgdes* img)
	{
		img->hBitmap = 0;
	}

	public static int copyimgdes(imgdes* src, imgdes* dst)
	{
		*dst = *src;
		return NO_ERROR;
	}
}

public unsafe class vicwinex
{
	/// <summary>Saves the image in the format of the file's extension.</summary>
	public static int saveimagefile(string fileName, vicwin.imgdes* img)
	{
		Bitmap bmp = vicwin.toBitmap(img);
		if (bmp == null)
			return vicwin.BAD_MEM;
		try
		{
			string ext = Path.GetExtension(fileName).ToLower();
			ImageFormat format = ImageFormat.Bmp;
			if (ext == ".jpg" || ext == ".jpeg" || ext == ".jpe")
				format = ImageFormat.Jpeg;
			else if (ext == ".gif")
				format = ImageFormat.Gif;
			else if (ext == ".png")
				format = ImageFormat.Png;
			else if (ext == ".tif" || ext == ".tiff")
				format = ImageFormat.Tiff;
			bmp.Save(fileName, format);
			return vicwin.NO_ERROR;
		}
		catch (Exception)
		{
			return vicwin.BAD_OPN;
		}
		finally
		{
			bmp.Dispose();
		}
	}

	/// <summary>Draws grid lines every gridsize pixels.</summary>
	public static void addgrid(int gridsize, vicwin.imgdes* img)
	{
		Bitmap bmp = vicwin.toBitmap(img);
		if (bmp == null || gridsize <= 0)
			return;
		using (Graphics g = Graphics.FromImage(bmp))
		{
			for (int x = 0; x < bmp.Width; x += gridsize)
				g.DrawLine(Pens.Black, x, 0, x, bmp.Height);
			for (int y = 0; y < bmp.Height; y += gridsize)
				g.DrawLine(Pens.Black, 0, y, bmp.Width, y);
		}
		vicwin.fromBitmap(bmp, img);
		bmp.Dispose();
	}
}
