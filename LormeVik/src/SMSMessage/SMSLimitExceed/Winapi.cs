namespace LormeVik.SMSMessage.SMSLimitExceed
{
	/// <summary>
	/// Window message numbers the forms of this area check.
	/// </summary>
	public class Winapi
	{
		public const int WM_QUERYENDSESSION = 0x0011;
	}
}
