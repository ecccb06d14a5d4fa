namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util {
   using System;
   /// <summary>
   /// One known m3u list: its name (the file name without ".m3u"), its path, and for a folder
   /// list the folder it was made from (lowercased, the "#" line of the file). Strings start as "".
   /// </summary>
   public class PlayListInfo {
      public string PlayListName = "";
      public string PlayListPath = "";
      public string PlayListFolder = "";
      /// <summary>
      /// True for a list tied to a folder; only its entries that still exist are read.
      /// </summary>
      public bool IsFolderList;
      /// <summary>
      /// True for a list kept only until the program closes; Save as moves it to the new path.
      /// </summary>
      public bool IsTempList;

      public PlayListInfo() {}
   }
}
