namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util {
   using System;
   /// <summary>
   /// Fields of an ID3v2 tag as read by ID3v2.
   /// </summary>
   public struct sID3V2 {
      public string Title;
      public string Artist;
      public string Album;
      public string Year;
      public string Comment;
      public string CopyRight;
      public string Genre;
      public string URL;
      public byte Track;
      public int GenreID;
      public bool hasTag;
   }
}
