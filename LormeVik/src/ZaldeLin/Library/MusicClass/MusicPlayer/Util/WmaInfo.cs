namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util {
   using System;
   /// <summary>
   /// Fields of a WMA tag. Genre holds the genre number as text.
   /// </summary>
   public struct WmaInfo {
      public string Title;
      public string Artist;
      public string Album;
      public string Year;
      public string Genre;
      public byte Track;
      public int GenreID;
      public bool hasTag;
   }
}
