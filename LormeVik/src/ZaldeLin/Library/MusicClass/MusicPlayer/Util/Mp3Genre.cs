namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util
{
	/// <summary>
	/// Summary description for Mp3Genre.
	/// </summary>

	public class Mp3Genre
	{
		
		/// <summary>
		/// Holds the same array object as Global.MP3Genre, so element changes are shared.
		/// </summary>
		public string[] MP3Genre = Global.MP3Genre;
		
		public Mp3Genre() {}
	}
}
