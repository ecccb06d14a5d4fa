// Stands in for the Items collection of the Outlook COM interop: always empty.
using System;
using System.Runtime.InteropServices;

namespace Outlook
{
	public class Items
	{
		public int Count
		{
			get { return 0; }
		}

		/// <summary>
		/// The item by its number (from 1); as in Outlook, a number past Count throws.
		/// </summary>
		public object Item(object Index)
		{
			throw new COMException("Array index out of bounds.", unchecked((int)0x8002000B));
		}
	}
}
