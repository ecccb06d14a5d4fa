using System;
using System.IO;

namespace LormeVik.Library.MusicClass.MusicFile
{
	/// <summary>
	/// A RIFF WAVE file read into memory: the RIFF header, the format chunk, the data chunk as 16-bit
	/// samples (all channels interleaved) and the bytes stored after the data chunk.
	/// </summary>
	public class WaveFile : IDisposable
	{
		private string fileName;
		public WaveRiff Riff = new WaveRiff();
		public WaveFormat Format = new WaveFormat();
		public WaveData Data = new WaveData();
		public WaveRemainData RemainData = new WaveRemainData();

		public WaveFile(string fileName)
		{
			this.fileName = fileName;
		}

		/// <summary>
		/// Reads the file. Chunks between "fmt " and "data" (LIST, fact ...) are skipped.
		/// </summary>
		public void Read()
		{
			FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
			BinaryReader br = new BinaryReader(fs);
			try
			{
				Riff.RiffID = readID(br);
				Riff.RiffSize = br.ReadInt32();
				Riff.RiffFormat = readID(br);
				if (new string(Riff.RiffID) != "RIFF" || new string(Riff.RiffFormat) != "WAVE")
				{
					throw new InvalidDataException(fileName + " is not a RIFF WAVE file");
				}

				while (fs.Length - fs.Position >= 8)
				{
					char[] chunkID = readID(br);
					int chunkSize = br.ReadInt32();
					string id = new string(chunkID);
					if (id == "fmt ")
					{
						Format.FmtID = chunkID;
						Format.FmtSize = chunkSize;
						Format.FmtTag = br.ReadInt16();
						Format.Channels = br.ReadInt16();
						Format.SamplesPerSec = br.ReadInt32();
						Format.AverageBytesPerSec = br.ReadInt32();
						Format.BlockAlign = br.ReadInt16();
						Format.BitsPerSample = br.ReadInt16();
						fs.Seek(chunkSize - 16 + (chunkSize & 1), SeekOrigin.Current);
					}
					else if (id == "data")
					{
						// A size larger than the file (a stream written without its final size) stops at the end.
						long size = Math.Min((long)(uint)chunkSize, fs.Length - fs.Position);
						byte[] bytes = br.ReadBytes((int)size);
						Data.DataID = chunkID;
						Data.samples = new short[bytes.Length / 2];
						Buffer.BlockCopy(bytes, 0, Data.samples, 0, Data.samples.Length * 2);
						if ((size & 1) == 1 && fs.Position < fs.Length)
						{
							fs.Seek(1, SeekOrigin.Current);
						}
						RemainData.bytes = br.ReadBytes((int)(fs.Length - fs.Position));
						break;
					}
					else
					{
						fs.Seek(Math.Min((long)(uint)chunkSize + (chunkSize & 1), fs.Length - fs.Position), SeekOrigin.Current);
					}
				}
				if (Data.DataID == null)
				{
					throw new InvalidDataException(fileName + " has no data chunk");
				}
			}
			finally
			{
				br.Close();
			}
		}

		private static char[] readID(BinaryReader br)
		{
			byte[] bytes = br.ReadBytes(4);
			char[] id = new char[bytes.Length];
			for (int i = 0; i < bytes.Length; i++)
			{
				id[i] = (char)bytes[i];
			}
			return id;
		}

		public void Dispose()
		{
			Data.samples = new short[0];
			RemainData.bytes = new byte[0];
		}

		public class WaveRiff
		{
			public char[] RiffID;
			public int RiffSize;
			public char[] RiffFormat;
		}

		public class WaveFormat
		{
			public char[] FmtID;
			public int FmtSize;
			public short FmtTag;
			public short Channels;
			public int SamplesPerSec;
			public int AverageBytesPerSec;
			public short BlockAlign;
			public short BitsPerSample;
		}

		/// <summary>
		/// The data chunk as 16-bit samples; an index past the end gives 0.
		/// </summary>
		public class WaveData
		{
			public char[] DataID;
			internal short[] samples = new short[0];

			public int NumSamples
			{
				get { return samples.Length; }
			}

			public short this[int index]
			{
				get
				{
					if (index < 0 || index >= samples.Length)
					{
						return 0;
					}
					return samples[index];
				}
			}
		}

		/// <summary>
		/// The bytes after the data chunk (other chunks), kept as they are.
		/// </summary>
		public class WaveRemainData
		{
			internal byte[] bytes = new byte[0];

			public int Size
			{
				get { return bytes.Length; }
			}

			public byte this[int index]
			{
				get { return bytes[index]; }
			}
		}
	}
}
