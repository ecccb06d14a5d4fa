/*
 * Builds an 8-bit palette image from any image by octree colour reduction. Quantize copies the
 * source to 32-bit ARGB, reads its pixels, inserts each into the tree and calls Reduce whenever
 * the leaf count passes maxColors; the levels lists and leafCount are the shared state that
 * NewNode, Add and Reduce keep in step. BuildPalette then numbers the leaves in tree order, and
 * Find walks each pixel down to its leaf's palette index. Alpha is ignored.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace LormeVik.Library
{
	/// <summary>
	/// Reduces an image to at most maxColors colours (an 8-bit palette image, ready to save as GIF).
	/// Colours are sorted into a tree by the top maxBits bits of red, green and blue, one level a bit;
	/// while there are too many leaves, the deepest nodes are merged into their parent, whose colour
	/// becomes the average of what was merged.
	/// </summary>
	public class OctreeQuantizer
	{
		private int maxColors;
		private int maxBits;

		private class Node
		{
			public Node[] Children;
			public int Level;
			public bool Leaf;
			public long Red, Green, Blue, Count;
			public int PaletteIndex;
		}

		/// <summary>
		/// Inner nodes per level, so Reduce can pick one from the deepest level; leaves are never
		/// listed.
		/// </summary>
		private ArrayList[] levels;
		private int leafCount;

		public OctreeQuantizer(int maxColors, int maxBits)
		{
			// Clamped to 1..255 so the palette fits the 256 entries of an 8-bit image.
			if (maxColors > 255)
				maxColors = 255;
			if (maxColors < 1)
				maxColors = 1;
			if (maxBits < 1 || maxBits > 8)
				maxBits = 8;
			this.maxColors = maxColors;
			this.maxBits = maxBits;
		}

		public Bitmap Quantize(Image source)
		{
			int width = source.Width;
			int height = source.Height;
			Bitmap copy = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(copy))
				g.DrawImage(source, new Rectangle(0, 0, width, height), 0, 0, width, height, GraphicsUnit.Pixel);

			Rectangle all = new Rectangle(0, 0, width, height);
			BitmapData sourceData = copy.LockBits(all, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			int[] pixels = new int[width * height];
			for (int y = 0; y < height; y++)
				Marshal.Copy(new IntPtr(sourceData.Scan0.ToInt64() + (long)y * sourceData.Stride), pixels, y * width, width);
			copy.UnlockBits(sourceData);
			copy.Dispose();

			// Fresh lists on each call let the same quantizer be reused.
			levels = new ArrayList[maxBits + 1];
			for (int i = 0; i <= maxBits; i++)
				levels[i] = new ArrayList();
			leafCount = 0;
			Node root = NewNode(0);
			foreach (int argb in pixels)
			{
				Add(root, argb);
				// Reducing after every pixel keeps the tree small; one merge can drop several
				// leaves at once, so the count may end below maxColors.
				while (leafCount > maxColors)
					Reduce();
			}

			ArrayList palette = new ArrayList();
			BuildPalette(root, palette);

			Bitmap result = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
			ColorPalette colors = result.Palette;
			for (int i = 0; i < colors.Entries.Length; i++)
				colors.Entries[i] = i < palette.Count ? (Color)palette[i] : Color.Black;
			result.Palette = colors;

			BitmapData data = result.LockBits(all, ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
			// Stride may exceed width because rows are padded; the padding bytes keep whatever row
			// already held.
			byte[] row = new byte[data.Stride];
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
					row[x] = (byte)Find(root, pixels[y * width + x]);
				Marshal.Copy(row, 0, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), data.Stride);
			}
			result.UnlockBits(data);
			return result;
		}

		private Node NewNode(int level)
		{
			Node node = new Node();
			node.Level = level;
			node.Leaf = level == maxBits;
			if (node.Leaf)
				leafCount++;
			else
			{
				node.Children = new Node[8];
				levels[level].Add(node);
			}
			return node;
		}

		private int Branch(int argb, int level)
		{
			// Level 0 takes bit 7 of each channel. Example: red 0x80, green 0x00, blue 0xFF at
			// level 0 give r=1, g=0, b=1, branch 5.
			int shift = 7 - level;
			int r = (argb >> (16 + shift)) & 1;
			int g = (argb >> (8 + shift)) & 1;
			int b = (argb >> shift) & 1;
			return (r << 2) | (g << 1) | b;
		}

		private void Add(Node root, int argb)
		{
			Node node = root;
			while (!node.Leaf)
			{
				int branch = Branch(argb, node.Level);
				if (node.Children[branch] == null)
					node.Children[branch] = NewNode(node.Level + 1);
				node = node.Children[branch];
			}
			node.Red += (argb >> 16) & 0xFF;
			node.Green += (argb >> 8) & 0xFF;
			node.Blue += argb & 0xFF;
			node.Count++;
		}

		/// <summary>
		/// Merges the children of one node of the deepest level that still has inner nodes.
		/// </summary>
		private void Reduce()
		{
			int level = maxBits - 1;
			// Stops at level 0 so the root is the last resort; the most recently added node of
			// that level is merged.
			while (level > 0 && levels[level].Count == 0)
				level--;
			Node node = (Node)levels[level][levels[level].Count - 1];
			levels[level].RemoveAt(levels[level].Count - 1);
			int merged = 0;
			for (int i = 0; i < 8; i++)
			{
				Node child = node.Children[i];
				if (child == null)
					continue;
				node.Red += child.Red;
				node.Green += child.Green;
				node.Blue += child.Blue;
				node.Count += child.Count;
				merged++;
			}
			node.Children = null;
			node.Leaf = true;
			// Example: merging three leaf children turns a leafCount of 10 into 8.
			leafCount = leafCount - merged + 1;
		}

		private void BuildPalette(Node node, ArrayList palette)
		{
			if (node.Leaf)
			{
				node.PaletteIndex = palette.Count;
				// Max keeps the division defined even for a zero count.
				long n = Math.Max(1, node.Count);
				palette.Add(Color.FromArgb((int)(node.Red / n), (int)(node.Green / n), (int)(node.Blue / n)));
				return;
			}
			for (int i = 0; i < 8; i++)
			{
				if (node.Children[i] != null)
					BuildPalette(node.Children[i], palette);
			}
		}

		private int Find(Node root, int argb)
		{
			Node node = root;
			while (!node.Leaf)
			{
				Node next = node.Children[Branch(argb, node.Level)];
				// If a branch is missing, the walk stops at an inner node and the pixel gets
				// palette index 0.
				if (next == null)
					break;
				node = next;
			}
			return node.Leaf ? node.PaletteIndex : 0;
		}
	}
}
