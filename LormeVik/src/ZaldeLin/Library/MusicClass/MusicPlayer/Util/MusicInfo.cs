namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util {
   using System;
   /// <summary>
   /// One track of a play list: its path, its tags and its format. Strings start as "", and
   /// track and genre start as 255, which means "none".
   /// </summary>
   public class MusicInfo {
      public string MusicPath = "";
      public string MusicFileName = "";
      public string MusicArtist = "";
      public string MusicTitle = "";
      public string MusicYear = "";
      public string MusicAlbum = "";
      public string MusicTime = "";
      public string MusicType = "";
      public string MusicBitRate = "";
      public string MusicChannelMode = "";
      public string MusicCodeType = "";
      public string MusicFileSize = "";
      public string MusicFrequency = "";
      public byte MusicTrack = 255;
      public int MusicGenre = 255;
      public bool HasTag;
      public bool HasId3V1Tag;
      public bool HasMpegTag;

      public MusicInfo() {}
   }
}
