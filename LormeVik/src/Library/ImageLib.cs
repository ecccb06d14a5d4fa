using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace LormeVik.Library
{
	/// <summary>
	/// Image helpers.
	/// </summary>
	public class ImageLib
	{
		/// <summary>
		/// The image scaled to fit width x height, its ratio kept, centred on the background colour.
		/// </summary>
		public static Image FixedSize(Image image, int width, int height, Color background)
		{
			float scale = Math.Min((float)width / image.Width, (float)height / image.Height);
			int w = (int)(image.Width * scale);
			int h = (int)(image.Height * scale);
			Bitmap result = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(result))
			{
				g.Clear(background);
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.DrawImage(image, (width - w) / 2, (height - h) / 2, w, h);
			}
			return result;
		}
	}
}
