using System;

namespace LormeVik
{
	/// <summary>
	/// Space in pixels between a DataGrid cell's edges and what its column style draws.
	/// </summary>
	public class DataGridColumnStylePadding
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;

		public DataGridColumnStylePadding(int all)
		{
			Left = all;
			Top = all;
			Right = all;
			Bottom = all;
		}
	}
}
