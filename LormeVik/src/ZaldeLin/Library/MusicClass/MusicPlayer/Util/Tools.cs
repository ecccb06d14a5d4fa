namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util {
   using System;
   using System.Collections;
   using System.Windows.Forms;
   /// <summary>
   /// Helpers of the music player: the program folder, the player's settings in Global.ini, the
   /// play order and the width of text where a double-byte character counts as 2.
   /// </summary>
   public class Tools {
      private static Random random = new Random();

      public static string GetRunPath() {
         return Application.StartupPath;
      }

      public static string GetConfigInfo(string section, string key) {
         string value = Global.ini.IniReadValue(section, key);
         if (value == null) { return ""; }
         return value;
      }

      public static void SetConfigInfo(string section, string key, string value) {
         Global.ini.IniWriteValue(section, key, value);
      }

      /// <summary>
      /// Fills seq with the track numbers 0..count-1 in play order. Shuffled, the current track
      /// comes first and the others follow in random order.
      /// </summary>
      public static void GetPlaySeqList(int current, int count, ref ArrayList seq, bool shuffle) {
         try {
            seq.Clear();
            if (!shuffle) {
               for (int i = 0; i < count; i++) { seq.Add(i); }
               return;
            }
            ArrayList rest = new ArrayList();
            for (int i = 0; i < count; i++) {
               if (i != current) { rest.Add(i); }
            }
            if (current >= 0 && current < count) { seq.Add(current); }
            while (rest.Count > 0) {
               int n = random.Next(rest.Count);
               seq.Add(rest[n]);
               rest.RemoveAt(n);
            }
         }
         catch (Exception exp) {
            if (Global.Debug > 0) MessageBox.Show("GetPlaySeqList: " + exp.ToString());
         }
      }

      /// <summary>
      /// Width of str: characters above 0xFF count 2, the others 1.
      /// </summary>
      public static int GetStringLength(string str) {
         int len = 0;
         if (str == null) { return 0; }
         foreach (char ch in str) {
            len += (ch > 0xFF) ? 2 : 1;
         }
         return len;
      }

      /// <summary>
      /// The longest start of str whose width (see GetStringLength) is at most length.
      /// </summary>
      public static string GetSubstring(string str, int length) {
         int len = 0;
         if (str == null) { return ""; }
         for (int i = 0; i < str.Length; i++) {
            len += (str[i] > 0xFF) ? 2 : 1;
            if (len > length) { return str.Substring(0, i); }
         }
         return str;
      }
   }
}
