namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util {
   using System;
   using System.IO;
   using System.Windows.Forms;
   /// <summary>
   /// Reads the MPEG audio frame header of an mp3 file: bit rate, sample rate, channel mode,
   /// version and layer, and the play length (from the Xing/VBRI header, else from the stream
   /// length and the bit rate). The parsing is done by TagLib.
   /// </summary>
   public class MP3Header {
      public MP3Header() {}

      /// <summary>
      /// Fills mpegInfo: Duration "m:ss" or "h:mm:ss", BitRate "128", Frequency "44100Hz",
      /// ChannelMode "Stereo" or "Mono", CodeType "MPEG-1 Layer 3", FileSize "N Bytes".
      /// hasTag is set only when an MPEG audio header was found.
      /// </summary>
      public void ReadMP3Information(string file, ref Mpeg mpegInfo) {
         try {
            FileInfo fi = new FileInfo(file);
            mpegInfo.FileSize = fi.Length.ToString() + " Bytes";
            using (TagLib.File tf = TagLib.File.Create(file, "taglib/mp3", TagLib.ReadStyle.Average)) {
               TagLib.Mpeg.AudioHeader header = TagLib.Mpeg.AudioHeader.Unknown;
               bool found = false;
               foreach (TagLib.ICodec codec in tf.Properties.Codecs) {
                  if (codec is TagLib.Mpeg.AudioHeader) {
                     header = (TagLib.Mpeg.AudioHeader)codec;
                     found = true;
                     break;
                  }
               }
               if (!found) { return; }
               mpegInfo.BitRate = tf.Properties.AudioBitrate.ToString();
               mpegInfo.Frequency = tf.Properties.AudioSampleRate.ToString() + "Hz";
               if (header.ChannelMode == TagLib.Mpeg.ChannelMode.SingleChannel) {
                  mpegInfo.ChannelMode = "Mono";
               }
               else {
                  mpegInfo.ChannelMode = "Stereo";
               }
               string version = "1";
               if (header.Version == TagLib.Mpeg.Version.Version2) { version = "2"; }
               if (header.Version == TagLib.Mpeg.Version.Version25) { version = "2.5"; }
               mpegInfo.CodeType = string.Format("MPEG-{0} Layer {1}", version, header.AudioLayer);
               mpegInfo.Duration = FormatTime((int)tf.Properties.Duration.TotalSeconds);
               mpegInfo.hasTag = true;
            }
         }
         catch (Exception exp) {
            if (Global.Debug > 0) MessageBox.Show("ReadMP3Information: " + exp.ToString());
         }
      }

      /// <summary>
      /// 125 gives "2:05", 3725 gives "1:02:05".
      /// </summary>
      private string FormatTime(int seconds) {
         int hour = seconds / 3600;
         int minute = (seconds / 60) % 60;
         int second = seconds % 60;
         if (hour > 0) {
            return string.Format("{0}:{1:00}:{2:00}", hour, minute, second);
         }
         return string.Format("{0}:{1:00}", minute, second);
      }
   }
}
