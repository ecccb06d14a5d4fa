namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util {
   using System;
   /// <summary>
   /// Fields of an ID3v1 tag. Track 255 means no track number, GenreID 255 no genre.
   /// </summary>
   public struct sID3V1 {
      public string Title;
      public string Artist;
      public string Album;
      public string Year;
      public byte Track;
      public int GenreID;
      public bool hasTag;
   }
}
