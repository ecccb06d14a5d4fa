namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util {
   using System;
   using System.IO;
   using System.Text;
   using System.Windows.Forms;
   /// <summary>
   /// Reads and writes the 128-byte ID3v1 trailer ("TAG", title 30, artist 30, album 30, year 4,
   /// comment 30, genre 1). In ID3v1.1 the last two comment bytes are a zero and the track number.
   /// Text is encoded with Encoding.Default, as the ID3v2 reader does.
   /// </summary>
   public class ID3v1 {
      private string filename;

      public ID3v1(string file) {
         filename = file;
      }

      /// <summary>
      /// Returns the last 128 bytes when they start with "TAG", else null.
      /// </summary>
      private byte[] ReadTagBytes() {
         using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
            if (fs.Length < 128) { return null; }
            fs.Seek(-128, SeekOrigin.End);
            byte[] tag = new byte[128];
            if (fs.Read(tag, 0, 128) != 128) { return null; }
            if (tag[0] != 'T' || tag[1] != 'A' || tag[2] != 'G') { return null; }
            return tag;
         }
      }

      private string GetText(byte[] tag, int offset, int count) {
         int len = 0;
         while (len < count && tag[offset + len] != 0) { len++; }
         return Encoding.Default.GetString(tag, offset, len).TrimEnd(' ');
      }

      private void PutText(byte[] tag, int offset, int count, string text) {
         for (int i = 0; i < count; i++) { tag[offset + i] = 0; }
         if (text == null) { return; }
         byte[] b = Encoding.Default.GetBytes(text.Trim());
         Array.Copy(b, 0, tag, offset, Math.Min(b.Length, count));
      }

      /// <summary>
      /// Fills Id3V1 from the file. Without a tag, hasTag is false, the strings are "" and
      /// Track and GenreID are 255.
      /// </summary>
      public void Read(ref sID3V1 Id3V1) {
         Id3V1.Title = "";
         Id3V1.Artist = "";
         Id3V1.Album = "";
         Id3V1.Year = "";
         Id3V1.Track = 255;
         Id3V1.GenreID = 255;
         Id3V1.hasTag = false;
         try {
            byte[] tag = ReadTagBytes();
            if (tag == null) { return; }
            Id3V1.Title = GetText(tag, 3, 30);
            Id3V1.Artist = GetText(tag, 33, 30);
            Id3V1.Album = GetText(tag, 63, 30);
            Id3V1.Year = GetText(tag, 93, 4);
            if (tag[125] == 0 && tag[126] != 0) {
               Id3V1.Track = tag[126];
            }
            Id3V1.GenreID = tag[127];
            Id3V1.hasTag = true;
         }
         catch (Exception exp) {
            if (Global.Debug > 0) MessageBox.Show("ID3v1.Read: " + exp.ToString());
         }
      }

      /// <summary>
      /// Writes Id3V1 over the file's tag, or appends a tag when there is none. The comment is
      /// kept. Track 255 leaves no track number; a genre outside 0..254 is written as 255.
      /// </summary>
      public void updateMP3Tag(sID3V1 Id3V1) {
         try {
            byte[] old = ReadTagBytes();
            byte[] tag = new byte[128];
            if (old != null) {
               Array.Copy(old, tag, 128);
            }
            tag[0] = (byte)'T';
            tag[1] = (byte)'A';
            tag[2] = (byte)'G';
            PutText(tag, 3, 30, Id3V1.Title);
            PutText(tag, 33, 30, Id3V1.Artist);
            PutText(tag, 63, 30, Id3V1.Album);
            PutText(tag, 93, 4, Id3V1.Year);
            if (Id3V1.Track != 255) {
               tag[125] = 0;
               tag[126] = Id3V1.Track;
            }
            else if (tag[125] == 0) {
               tag[126] = 0;
            }
            if (Id3V1.GenreID >= 0 && Id3V1.GenreID < 255) {
               tag[127] = (byte)Id3V1.GenreID;
            }
            else {
               tag[127] = 255;
            }
            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Write, FileShare.Read)) {
               if (old != null) {
                  fs.Seek(-128, SeekOrigin.End);
               }
               else {
                  fs.Seek(0, SeekOrigin.End);
               }
               fs.Write(tag, 0, 128);
            }
         }
         catch (Exception exp) {
            if (Global.Debug > 0) MessageBox.Show("updateMP3Tag: " + exp.ToString());
         }
      }
   }
}
