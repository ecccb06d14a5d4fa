// Stands in for the XlPlatform enumeration of the Excel COM interop (the origin of a text file).
namespace Excel
{
	public enum XlPlatform
	{
		xlMacintosh = 1,
		xlWindows = 2,
		xlMSDOS = 3
	}
}
