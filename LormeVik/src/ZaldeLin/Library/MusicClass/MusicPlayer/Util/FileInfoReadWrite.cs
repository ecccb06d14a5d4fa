/*
 * Reads and writes song metadata for one audio file: WMA tags through a native library, ID3v1 and
 * ID3v2 tags through the ID3v1 and ID3v2 classes, and MPEG header data through MP3Header. Each
 * reader has one overload that takes a path and one that uses the stored filename. The path
 * constructor stores that filename only when the file exists, and the stored-name overloads do
 * nothing while it is empty. Results come back through ref structs, and the has* flags record
 * whether the last read found a tag. Every method swallows exceptions, so a failure shows only as
 * unchanged or default values.
 */
namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util {
   using System;
   using System.IO;
   using System.Management;
   using System.Runtime.InteropServices;
   using System.Windows.Forms;
   public class FileInfoReadWrite {
      public string filename;
      public long fileSize;
      public long length;
      public ID3v2 id3v2;
      public MP3Header mp3Header;
      public bool hasID3v1;
      public bool hasID3v2;
      public bool hasWma;

      /// <summary>
      /// The WMA entry points pass no handle between calls. ReadWmaInfo takes the path and the Get*
      /// calls take none, so the getters are called after it for the same file. Likewise the Set*
      /// calls stage values that WriteWmaInfo then writes along with the path and track.
      /// </summary>
      [DllImport("WmaDll.dll", EntryPoint="ReadWmaInfo")]
      protected static extern int ReadWmaInfo(string FilePath);
      [DllImport("WmaDll.dll", EntryPoint="GetWmaAlbum")]
      protected static extern string GetWmaAlbum();
      [DllImport("WmaDll.dll", EntryPoint="GetWmaArtist")]
      protected static extern string GetWmaArtist();
      [DllImport("WmaDll.dll", EntryPoint="GetWmaGenre")]
      protected static extern string GetWmaGenre();
      [DllImport("WmaDll.dll", EntryPoint="GetWmaTitle")]
      protected static extern string GetWmaTitle();
      [DllImport("WmaDll.dll", EntryPoint="GetWmaTrack")]
      protected static extern Byte GetWmaTrack();
      [DllImport("WmaDll.dll", EntryPoint="GetWmaYear")]
      protected static extern string GetWmaYear();
      [DllImport("WmaDll.dll", EntryPoint="WriteWmaInfo")]
      protected static extern void WriteWmaInfo(string FilePath, Byte Track);
      [DllImport("WmaDll.dll", EntryPoint="SetWmaAlbum")]
      protected static extern void SetWmaAlbum(string Album);
      [DllImport("WmaDll.dll", EntryPoint="SetWmaArtist")]
      protected static extern void SetWmaArtist(string Artist);
      [DllImport("WmaDll.dll", EntryPoint="SetWmaGenre")]
      protected static extern void SetWmaGenre(string Genre);
      [DllImport("WmaDll.dll", EntryPoint="SetWmaTitle")]
      protected static extern void SetWmaTitle(string Title);
      [DllImport("WmaDll.dll", EntryPoint="SetWmaYear")]
      protected static extern void SetWmaYear(string Year);

      /// <summary>
      /// Returns str up to, but not including, its first NUL character, so a fixed-width ID3v1
      /// field of Abc followed by NULs becomes Abc. With no NUL the whole string comes back, and a
      /// null str makes the loop throw, which yields an empty string.
      /// </summary>
      private string GetMiddle0(string str) {
         string Str = "";
         char ch;
         try {
            foreach(char chr in str) {
               ch = chr;
               if (ch==0) { return Str; }
               Str = Str + ch;
            }
         }
         catch{}
         return Str;
      }

      private void Initialize_Components() {
         filename = "";
      }

      public FileInfoReadWrite() {
         try {
            Initialize_Components();
         }
         catch {}
      }
      /// <summary>
      /// filename stays empty when the path does not exist or FileInfo rejects it, and that turns
      /// every stored-name method below into a no-op.
      /// </summary>
      public FileInfoReadWrite(String fileName) {
         try {
            Initialize_Components();
            FileInfo Fi = new FileInfo(fileName);
            if (Fi.Exists) { filename = fileName; }
         }
         catch {}
      }
      public void ReadWma(ref WmaInfo wmaInfo) {
         try {
            if (!filename.Equals("")) {
               ReadWma(filename, ref wmaInfo);
            }
         }
         catch {}
      }
      public void ReadWma(String file, ref WmaInfo wmaInfo) {
         try {
            //*************
            //**** code for reading WMA file.
            int n = ReadWmaInfo(file);
            // Any nonzero result from the library counts as a tag being present, but the fields
            // below are filled either way.
            if (n==0) {
               hasWma = false; }
            else {
               hasWma = true;}
            wmaInfo.hasTag = hasWma;
            wmaInfo.Album = GetWmaAlbum();
            wmaInfo.Artist = GetWmaArtist();
            String TmpStr = GetWmaGenre();
            wmaInfo.Genre = "";
            char ch;
            // Keeps only the digits and hyphens of the genre text, so (17) gives Genre 17 and
            // GenreID 17. A plain name such as Rock leaves it empty and falls through to the name
            // lookup.
            foreach(char ch1 in TmpStr) {
               ch = ch1;
               switch (ch) {
                  case '0': wmaInfo.Genre = wmaInfo.Genre + ch;break;
                  case '1': wmaInfo.Genre = wmaInfo.Genre + ch;break;
                  case '2': wmaInfo.Genre = wmaInfo.Genre + ch;break;
                  case '3': wmaInfo.Genre = wmaInfo.Genre + ch;break;
                  case '4': wmaInfo.Genre = wmaInfo.Genre + ch;break;
                  case '5': wmaInfo.Genre = wmaInfo.Genre + ch;break;
                  case '6': wmaInfo.Genre = wmaInfo.Genre + ch;break;
                  case '7': wmaInfo.Genre = wmaInfo.Genre + ch;break;
                  case '8': wmaInfo.Genre = wmaInfo.Genre + ch;break;
                  case '9': wmaInfo.Genre = wmaInfo.Genre + ch;break;
                  case '-': wmaInfo.Genre = wmaInfo.Genre + ch;break;
               }
            }
            if (wmaInfo.Genre.Length==0) {
               LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util.Mp3Genre Mg = new LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util.Mp3Genre();
               // Compares the raw genre text exactly against the Mp3Genre name table, and the
               // matching index becomes both Genre and GenreID. A later duplicate name overrides
               // an earlier one, and no match leaves Genre empty and GenreID unchanged.
               for (int i=0;i<Mg.MP3Genre.Length;i++) {
                  if (Mg.MP3Genre[i]==TmpStr) {
                     wmaInfo.Genre = i.ToString();
                     wmaInfo.GenreID = i;
                  }
               }
            }
            else {
               // If the kept characters do not parse as an Int16, such as a lone hyphen, this
               // throws, and the empty catch leaves Title, Track and Year unread.
               wmaInfo.GenreID = Convert.ToInt16(wmaInfo.Genre);
            }
            wmaInfo.Title = GetWmaTitle();
            wmaInfo.Track = GetWmaTrack();
            wmaInfo.Year = GetWmaYear();
         }
         catch {}
      }
      /// <summary>
      /// Writes the numeric GenreID rather than the Genre text. The setters run before
      /// WriteWmaInfo, which receives the track directly.
      /// </summary>
      public void UpdateWma(WmaInfo wmaInfo) {
         try {
            if (!filename.Equals("")) {
               SetWmaAlbum(wmaInfo.Album);
               SetWmaArtist(wmaInfo.Artist);
               SetWmaGenre(wmaInfo.GenreID.ToString());
               SetWmaTitle(wmaInfo.Title);
               SetWmaYear(wmaInfo.Year);
               WriteWmaInfo(filename, wmaInfo.Track);
            }
         }
         catch {}
      }
      public void ReadID3v1(ref sID3V1 Id3V1) {
         try {
            if (!filename.Equals("")) {
               ReadID3v1(filename, ref Id3V1);
            }
         }
         catch {}
      }
      public void ReadID3v1(String file, ref sID3V1 Id3V1) {
         try {
            ID3v1 Id31 = new ID3v1(file);
            // Cleared first, so an exception from Read leaves the flag false instead of holding
            // the previous file's result.
            hasID3v1 = false;
            Id31.Read(ref Id3V1);
            // Only the four text fields are cut at their first NUL, and the other fields stay as
            // Read produced them.
            if (Id3V1.hasTag) {
               Id3V1.Album = GetMiddle0(Id3V1.Album);
               Id3V1.Artist = GetMiddle0(Id3V1.Artist);
               Id3V1.Title = GetMiddle0(Id3V1.Title);
               Id3V1.Year = GetMiddle0(Id3V1.Year);
            }
            hasID3v1 = Id3V1.hasTag;
         }
         catch {}
      }
      public void UpdateId3v1(sID3V1 Id3V1) {
         try {
            if (!filename.Equals("")) {
               ID3v1 Id31 = new ID3v1(filename);
               Id31.updateMP3Tag(Id3V1);
            }
         }
         catch{}
      }
      public void ReadID3v2(ref sID3V2 Id3V2) {
         try {
            if (!filename.Equals("")) {
               ReadID3v2(filename, ref Id3V2);
            }
         }
         catch {}
      }
      public void ReadID3v2(String file, ref sID3V2 Id3V2) {
         try {
            // Each call replaces the parser kept in the id3v2 field, in the same way that
            // ReadMp3Header replaces mp3Header.
            id3v2 = new ID3v2(file);
            id3v2.Read(ref Id3V2);
            hasID3v2 = Id3V2.hasTag;
         }
         catch {}
      }
      public void ReadMp3Header(ref Mpeg mpegInfo) {
         try {
            if (!filename.Equals("")) {
               ReadMp3Header(filename, ref mpegInfo);
            }
         }
         catch {}
      }
      public void ReadMp3Header(String file, ref Mpeg mpegInfo) {
         try {
            mp3Header = new MP3Header();
            mp3Header.ReadMP3Information(file, ref mpegInfo);
         }
         catch {}
      }
   }
}
