namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util {
   using System;
   /// <summary>
   /// Format of an audio stream: Duration "m:ss" or "h:mm:ss", BitRate in kbps as a bare number,
   /// Frequency such as "44100Hz", ChannelMode "Stereo" or "Mono", FileSize "N Bytes".
   /// hasTag is true once the format has been read.
   /// </summary>
   public struct Mpeg {
      public string Duration;
      public string BitRate;
      public string Frequency;
      public string ChannelMode;
      public string CodeType;
      public string FileSize;
      public bool hasTag;
   }
}
