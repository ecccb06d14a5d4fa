/*
 * Builds a silent MP3 and checks what FileInfoReadWrite reads from its frame headers. It then
 * writes an ID3v1 tag, reads it back, and rewrites it in place. The same instance is used
 * throughout, so hasID3v1 reflects the latest ReadID3v1.
 */
using System;
using System.IO;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util;
using Xunit;

namespace LormeVik.Tests
{
	public class MusicTagTests
	{
		/// <summary>
		/// Writes an MP3 of silent MPEG-1 Layer III frames: 128 kbps, 48000 Hz, stereo, 384 bytes and
		/// 24 ms a frame, so 500 frames last 12 seconds.
		/// </summary>
		internal static void silentMp3(string file, int frames)
		{
			// FileMode.Create truncates a file that already exists.
			using (FileStream fs = new FileStream(file, FileMode.Create))
			{
				for (int i = 0; i < frames; i++)
				{
					// Only the four header bytes are set; the rest of each frame stays zero.
					byte[] frame = new byte[384];
					frame[0] = 0xFF;
					frame[1] = 0xFB;
					frame[2] = 0x94;
					frame[3] = 0x00;
					fs.Write(frame, 0, frame.Length);
				}
			}
		}

		[Fact]
		public void Mp3FormatAndLengthAreReadAndAnId3v1TagIsWrittenAndReadBack()
		{
			string file = Path.Combine(Path.GetTempPath(), "lormevik-tags-" + Guid.NewGuid().ToString("N") + ".mp3");
			try
			{
				// 500 frames of 384 bytes make the 192000 bytes the header reader reports.
				silentMp3(file, 500);
				FileInfoReadWrite info = new FileInfoReadWrite(file);

				Mpeg mpeg = new Mpeg();
				info.ReadMp3Header(ref mpeg);
				Assert.True(mpeg.hasTag);
				Assert.Equal("0:12", mpeg.Duration);
				Assert.Equal("128", mpeg.BitRate);
				Assert.Equal("48000Hz", mpeg.Frequency);
				Assert.Equal("Stereo", mpeg.ChannelMode);
				Assert.Equal("192000 Bytes", mpeg.FileSize);

				sID3V1 tag = new sID3V1();
				info.ReadID3v1(ref tag);
				// A new file has no ID3v1 tag yet.
				Assert.False(info.hasID3v1);

				tag.Title = "Harbour Lights";
				tag.Artist = "Mira Holt";
				tag.Album = "Nights";
				tag.Year = "2004";
				tag.Track = 3;
				tag.GenreID = 13;
				info.UpdateId3v1(tag);

				sID3V1 read = new sID3V1();
				info.ReadID3v1(ref read);
				Assert.True(info.hasID3v1);
				Assert.Equal("Harbour Lights", read.Title);
				Assert.Equal("Mira Holt", read.Artist);
				Assert.Equal("Nights", read.Album);
				Assert.Equal("2004", read.Year);
				Assert.Equal(3, read.Track);
				Assert.Equal(13, read.GenreID);
				Assert.Equal("Pop", Global.MP3Genre[read.GenreID]);
				// The ID3v1 block is 128 bytes at the end of the file: 192000 + 128 = 192128.
				Assert.Equal(192128, new FileInfo(file).Length);

				read.Title = "Harbour Lights II";
				read.Track = 255;
				info.UpdateId3v1(read);
				sID3V1 again = new sID3V1();
				info.ReadID3v1(ref again);
				Assert.Equal("Harbour Lights II", again.Title);
				Assert.Equal(255, again.Track);
				// Updating an existing tag overwrites it in place, so the length stays 192128.
				// Track 255 is the largest value one byte holds.
				Assert.Equal(192128, new FileInfo(file).Length);

				mpeg = new Mpeg();
				info.ReadMp3Header(ref mpeg);
				// The appended tag does not change the duration worked out from the frames.
				Assert.Equal("0:12", mpeg.Duration);
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
