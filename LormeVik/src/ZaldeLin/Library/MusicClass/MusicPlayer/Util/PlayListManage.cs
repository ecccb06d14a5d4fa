namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util {
   using System;
   using System.Collections;
   using System.IO;
   using System.Text;
   using System.Windows.Forms;
   /// <summary>
   /// Reads and writes m3u files: "#EXTM3U", an optional "#folder" line, then one path per line,
   /// CRLF endings, in the system's default encoding.
   /// </summary>
   public class PlayListManage {
      public PlayListManage() {}

      /// <summary>
      /// Appends one MusicInfo, with only MusicPath set, for each path line of the file. Lines
      /// starting with "#" and blank lines are skipped; a missing file adds nothing.
      /// </summary>
      public void LoadPlayList(string m3uPath, ref ArrayList list) {
         try {
            if (list == null) {
               list = new ArrayList();
            }
            if (!File.Exists(m3uPath)) {
               return;
            }
            using (StreamReader sr = new StreamReader(m3uPath, Encoding.Default)) {
               string line;
               while ((line = sr.ReadLine()) != null) {
                  line = line.Trim();
                  if (line.Length == 0 || line[0] == '#') {
                     continue;
                  }
                  MusicInfo mi = new MusicInfo();
                  mi.MusicPath = line;
                  list.Add(mi);
               }
            }
         } catch (Exception exp) {
            if (Global.Debug > 0) MessageBox.Show("LoadPlayList: " + exp.ToString());
         }
      }

      /// <summary>
      /// Writes content as the whole file, creating its folder when needed. Returns false when
      /// the file cannot be written.
      /// </summary>
      public bool SavePlayList(string path, string content) {
         try {
            string folder = Path.GetDirectoryName(path);
            if (folder != null && folder.Length > 0 && !Directory.Exists(folder)) {
               Directory.CreateDirectory(folder);
            }
            // GetBytes writes no byte-order mark, so the first line stays "#EXTM3U".
            byte[] data = Encoding.Default.GetBytes(content);
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write)) {
               fs.Write(data, 0, data.Length);
            }
            return true;
         } catch (Exception exp) {
            if (Global.Debug > 0) MessageBox.Show("SavePlayList: " + exp.ToString());
            return false;
         }
      }
   }
}
