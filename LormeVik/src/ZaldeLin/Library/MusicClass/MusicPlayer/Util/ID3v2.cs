namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util {
   using System;
   using System.IO;
   using System.Text;
   public class ID3v2 {
      private string filename;
      private byte major;
      private byte revison;
      private byte flags;
      private byte[] headSize;
      /// <summary>
      /// Total tag length in bytes, including the 10-byte header, and readSize counts the bytes
      /// consumed against it.
      /// </summary>
      private long headerSize;
      private long readSize;
      public bool hasTag;
      private BinaryReader br;
      private string Title;
      private string Artist;
      private string Album;
      private string Year;
      private string Comment;
      private string CommentPrefix;
      private string Genre;
      private int GenreID;
      private byte Track;
      private string Copyright;
      private string EncodeBy;
      private string URL;

      private void Initialize_Components() {
         filename = "";
         Title = "";
         Artist = "";
         Album = "";
         Year = "";
         Comment = "\0chi";
         Genre = "";
         Track = 0x0;
         Copyright = "";
         EncodeBy = "";
         URL = "";
      }

      public ID3v2() {
         try {
            Initialize_Components();
         }
         catch {}
      }
      public ID3v2(String fileName) {
         try {
            Initialize_Components();
            filename = fileName;
         }
         catch {}
      }
      private void CloseFile() {}
      private void ReadHeader() {
         try {
            // Without the ID3 marker at the start of the file, hasTag is false and Read skips
            // frame parsing entirely.
            String tag = new string(br.ReadChars(3)); //Read the header tag
            if (!tag.Equals("ID3")) {
               hasTag = false;
               return;
            }
            hasTag = true;
            major = br.ReadByte();
            revison = br.ReadByte();
            flags = br.ReadByte();
            headSize = new byte[4];
            headSize = br.ReadBytes(4);
            // The four size bytes are syncsafe and hold 7 bits each, and 10 is added for the
            // header itself. For size bytes 00 00 02 01 that gives 2*128 + 1 + 10 = 267.
            headerSize = ((headSize[0] & 0x7F) * 0x200000) + ((headSize[1] & 0x7F) * 0x4000) + ((headSize[2] & 0x7F) * 0x80) + (headSize[3] & 0x7F) + 10; //get the header size
            // The 10 header bytes have now been consumed, and ReadFrames continues counting from
            // here.
            readSize = 10;
         }
         catch {}
      }
      public void Read() {
         try {
            // The reader is stored in br so that ReadHeader and ReadFrames, called next, both
            // continue from the same stream position.
            FileStream fs = new FileStream(filename,FileMode.Open,FileAccess.Read);
            br = new BinaryReader(fs);
            ReadHeader();
            if (hasTag) {
               ReadFrames();
            }
            fs.Close();
            br.Close();
         }
         catch {}
      }
      /// <summary>
      /// Runs a full Read and then copies the fields out. When no tag is found, the copied values
      /// are the defaults set by Initialize_Components.
      /// </summary>
      public void Read(ref sID3V2 Id3V2) {
         try {
            Read();
            Id3V2.Album = Album;
            Id3V2.Artist = Artist;
            Id3V2.Comment =Comment;
            Id3V2.CopyRight = Copyright;
            Id3V2.Genre = Genre;
            Id3V2.GenreID = GenreID;
            Id3V2.hasTag = hasTag;
            Id3V2.Title = Title;
            Id3V2.Track = Track;
            Id3V2.URL = URL;
            Id3V2.Year = Year;
         }
         catch {}
      }
      //**********
      //**** get the string that I want.
      private string GetNumString(string str) {
         // Returns the leading run of digits and stops at the first other character, so 3/12 gives
         // 3 and a12 gives an empty string.
         string Str = "";
         char ch;
         try {
            foreach(char ch1 in str) {
               ch = ch1;
               switch (ch) {
                  case '0': Str = Str + ch;break;
                  case '1': Str = Str + ch;break;
                  case '2': Str = Str + ch;break;
                  case '3': Str = Str + ch;break;
                  case '4': Str = Str + ch;break;
                  case '5': Str = Str + ch;break;
                  case '6': Str = Str + ch;break;
                  case '7': Str = Str + ch;break;
                  case '8': Str = Str + ch;break;
                  case '9': Str = Str + ch;break;
                  default: return Str;
               }
            }
         }
         catch {}
         return Str;
      }
      private void ReadFrames() {
         try {
            do {
               // Each frame begins with a 10-byte header made of a 4-byte ID, 4 size bytes and 2
               // flag bytes. The flag bytes are read and ignored.
               byte[] tag = new byte[4];
               String tagh;
               Encoding encoding = Encoding.Default;
               byte[] FrameSize = new byte[4];
               byte[] wtf = new byte[2];
               tag = br.ReadBytes(4);
               FrameSize = br.ReadBytes(4);
               wtf = br.ReadBytes(2);
               // The size is built from the four size bytes with the weights shown here, so bytes
               // 00 00 01 00 give 256.
               long Size = FrameSize[0]*0x100000000L + FrameSize[1]*0x10000 + FrameSize[2]*0x100 + FrameSize[3];
               if (Size >= headerSize) { return; }
               // A zero size, such as zero-filled padding after the last frame, ends the walk. A
               // size not smaller than the whole tag ends it too.
               if (Size==0) { return; }
               tagh = encoding.GetString(tag);
               readSize += 10;
               // The frame header is counted before its body is read, and the walk stops if that
               // count already reaches the end of the tag.
               if (readSize >= headerSize) { return; }
               byte[] flag;
               // The trim set is the character decoded from byte 0 plus a space. It strips NUL
               // padding and spaces from both ends of each value, including a leading
               // text-encoding byte of 0.
               byte[] flag1 = {0};
               flag = flag1;
               String trim = encoding.GetString(flag);
               trim = trim + " ";
               byte[] content = new byte[Size];
               content = br.ReadBytes((int)Size);
               String conStr = "";
               // Every frame body is decoded with Encoding.Default, whatever its own encoding byte
               // says. Frames with unrecognised IDs are read past without being stored.
               conStr = encoding.GetString(content);
               switch (tagh) {
                  #region TIT2
                  case "TIT2":
                        conStr = encoding.GetString(content);
                        conStr =conStr.Trim(trim.ToCharArray());
                        Title = conStr.Trim();
                        break;
                  #endregion
                  #region TPE1
                  case "TPE1":
                        conStr = encoding.GetString(content);
                        conStr = conStr.Trim(trim.ToCharArray());
                        Artist = conStr.Trim();
                        break;
                  #endregion
                  #region TALB
                  case "TALB":
                        conStr = encoding.GetString(content);
                        conStr = conStr.Trim(trim.ToCharArray());
                        Album = conStr.Trim();
                        break;
                  #endregion
                  #region TRCK
                  case "TRCK":
                        conStr = encoding.GetString(content);
                        conStr = conStr.Trim(trim.ToCharArray());
                        conStr = conStr.Trim();
                        if (conStr.Length==0) {
                           Track = 0;
                        }
                        else {
                           // Only the leading digits count, so a TRCK of 3/12 stores track 3. A
                           // number above 255 makes Convert.ToByte throw, and that ends the frame
                           // walk.
                           String tmpTrack = GetNumString(conStr);
                           if (tmpTrack.Length>0) {
                              Track = Convert.ToByte(tmpTrack);
                           }
                           else {
                              Track=0;
                           }
                        }
                        break;
                  #endregion
                  #region TYER
                  case "TYER":
                        conStr = encoding.GetString(content);
                        conStr = conStr.Trim(trim.ToCharArray());
                        Year = conStr.Trim();
                        break;
                  #endregion
                  #region TCON
                  case "TCON":
                        conStr = encoding.GetString(content);
                        conStr = conStr.Trim(trim.ToCharArray());
                        char ch;
                        // Digits are appended to Genre as it already stands, so (13) gives Genre
                        // 13 and GenreID 13. A name without digits goes to the Mp3Genre lookup,
                        // where an exact match sets both to that name's index.
                        foreach(char ch1 in conStr) {
                           ch = ch1;
                           switch (ch) {
                              case '0': Genre = Genre + ch;break;
                              case '1': Genre = Genre + ch;break;
                              case '2': Genre = Genre + ch;break;
                              case '3': Genre = Genre + ch;break;
                              case '4': Genre = Genre + ch;break;
                              case '5': Genre = Genre + ch;break;
                              case '6': Genre = Genre + ch;break;
                              case '7': Genre = Genre + ch;break;
                              case '8': Genre = Genre + ch;break;
                              case '9': Genre = Genre + ch;break;
                           }
                        }
                        if (Genre.Length==0) {
                           LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util.Mp3Genre Mg = new LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util.Mp3Genre();
                           for (int i=0;i<Mg.MP3Genre.Length;i++) {
                              if (Mg.MP3Genre[i]==conStr) {
                                 Genre = i.ToString();
                                 GenreID = i;
                              }
                           }
                        }
                        else {
                           GenreID = Convert.ToInt16(Genre);
                        }
                        break;
                  #endregion
                  #region COMM
                  case "COMM":
                        // The first four body bytes are the encoding byte and the three-letter
                        // language code in ID3v2, and they go to CommentPrefix. A body shorter
                        // than four bytes throws here and ends the walk.
                        CommentPrefix = encoding.GetString(content, 0, 4);
                        conStr = encoding.GetString(content, 4, (int)Size - 4);
                        conStr = conStr.Trim(trim.ToCharArray());
                        Comment = conStr.Trim();
                        break;
                  #endregion
                  #region TENC
                  case "TENC":
                        conStr = encoding.GetString(content);
                        conStr = conStr.Trim(trim.ToCharArray());
                        EncodeBy = conStr.Trim();
                        break;
                  #endregion
                  #region TCOP
                  case "TCOP":
                        conStr = encoding.GetString(content);
                        conStr = conStr.Trim(trim.ToCharArray());
                        Copyright = conStr.Trim();
                        break;
                  #endregion
                  #region WXXX
                  case "WXXX":
                        // Skips the first body byte, which is the frame's text-encoding byte, and
                        // decodes the rest.
                        conStr = encoding.GetString(content, 1, (int)Size-1);
                        conStr = conStr.Trim(trim.ToCharArray());
                        URL = conStr.Trim();
                        break;
                  #endregion
               }//end of switch
               // After the body size is added, the loop goes on while readSize is still within
               // headerSize. A frame header read at the very end of the tag is then rejected by
               // the checks above.
               readSize += Size;
            } while(readSize <= headerSize);
         }
         catch {}
      }
   }
}
