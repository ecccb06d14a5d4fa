// Stands in for the Aumplib audio conversion library (Arbingersys.Audio.Aumplib, over the native libsndfile, LAME
// and libmad DLLs); hands on to NLayer (MP3 decoding), NAudio (WAV reading/writing) and the Debian lame program
// (MP3 encoding). MS ADPCM input is refused: no served managed decoder exists (NAudio decodes it through ACM only).
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using NLayer;

namespace Arbingersys.Audio.Aumplib
{
	/// <summary>
	/// Sound file converter: WAV to MP3 (lame), any PCM/float WAV to 16-bit PCM WAV, MP3 to WAV.
	/// </summary>
	public class Aumpel
	{
		/// <summary>
		/// Formats as libsndfile lays them out: a major format in the high word (WAV, MP3), or'ed with a
		/// subtype in the low word (PCM_16, MS_ADPCM).
		/// </summary>
		public enum soundFormat
		{
			WAV = 0x010000,
			MP3 = 0x230000,
			PCM_16 = 0x0002,
			MS_ADPCM = 0x0012
		}

		/// <summary>
		/// Progress of Convert(string, int, string, int, Reporter): bytes of the input's sound data, and how many
		/// of them are done.
		/// </summary>
		public delegate void Reporter(int totalBytes, int processedBytes, Aumpel aumpelObj);

		private const int TYPEMASK = 0x0FFF0000;
		private const int SUBMASK = 0x0000FFFF;
		private const int BLOCK = 16384;

		/// <summary>
		/// Bit rate used when the program sets none (Global.MP3kbps is read before each encode).
		/// </summary>
		private const int DEFAULT_KBPS = 128;

		public Aumpel()
		{
		}

		/// <summary>
		/// Converts the WAV file inFile. outFormat MP3 encodes it (constant bit rate Global.MP3kbps of the
		/// calling program, 128 if it has none); outFormat WAV (or WAV|PCM_16) writes 16-bit PCM WAV.
		/// inFormat only names what the caller expects; the file's own header decides how it is read.
		/// </summary>
		public void Convert(string inFile, int inFormat, string outFile, int outFormat, Reporter r)
		{
			int outMajor = outFormat & TYPEMASK;
			int outSub = outFormat & SUBMASK;
			if ((inFormat & TYPEMASK) == (int)soundFormat.MP3)
			{
				throw new NotSupportedException("Aumpel.Convert: MP3 input is decoded by Convert(string, string, soundFormat, Callback)");
			}
			if (outMajor == (int)soundFormat.MP3)
			{
				encodeMP3(inFile, outFile, r);
			}
			else if (outMajor == (int)soundFormat.WAV && (outSub == 0 || outSub == (int)soundFormat.PCM_16))
			{
				writeWav16(inFile, outFile, r);
			}
			else
			{
				throw new NotSupportedException(string.Format("Aumpel.Convert: output format 0x{0:X} is not supported", outFormat));
			}
		}

		/// <summary>
		/// Decodes the MP3 file inFile into the 16-bit PCM WAV file outFile (its own rate and channels).
		/// cb is called after every decoded frame with the frames and input bytes done so far; false stops
		/// the decoding (outFile then holds what was decoded).
		/// </summary>
		public void Convert(string inFile, string outFile, soundFormat outFormat, MadlldlibWrapper.Callback cb)
		{
			if (outFormat != soundFormat.WAV && (int)outFormat != ((int)soundFormat.WAV | (int)soundFormat.PCM_16))
			{
				throw new NotSupportedException("Aumpel.Convert: MP3 decodes to WAV only");
			}
			FileStream input = new FileStream(inFile, FileMode.Open, FileAccess.Read, FileShare.Read);
			MpegFile mp3 = null;
			WaveFileWriter writer = null;
			try
			{
				mp3 = new MpegFile(input);
				int channels = mp3.Channels;
				// Layer III frames hold 1152 samples in MPEG-1 (32 kHz and up), 576 in MPEG-2/2.5.
				int samplesPerFrame = mp3.SampleRate >= 32000 ? 1152 : 576;
				writer = new WaveFileWriter(outFile, new WaveFormat(mp3.SampleRate, 16, channels));
				float[] samples = new float[samplesPerFrame * channels];
				byte[] pcm = new byte[samples.Length * 2];
				MadlldlibWrapper.mad_header header = new MadlldlibWrapper.mad_header();
				uint frameCount = 0;
				int read;
				while ((read = mp3.ReadSamples(samples, 0, samples.Length)) > 0)
				{
					for (int i = 0; i < read; i++)
					{
						float f = samples[i] * 32767f;
						short s = f >= 32767f ? (short)32767 : (f <= -32768f ? (short)-32768 : (short)f);
						pcm[2 * i] = (byte)s;
						pcm[2 * i + 1] = (byte)(s >> 8);
					}
					writer.Write(pcm, 0, read * 2);
					frameCount++;
					if (cb != null && !cb(frameCount, (uint)input.Position, ref header))
					{
						break;
					}
				}
			}
			finally
			{
				if (writer != null)
				{
					writer.Dispose();
				}
				if (mp3 != null)
				{
					mp3.Dispose();
				}
				input.Close();
			}
		}

		/// <summary>
		/// Opens a WAV file as 16-bit PCM; MS ADPCM (and other compressed data) is refused.
		/// </summary>
		private static IWaveProvider openPcm16(WaveFileReader reader)
		{
			WaveFormatEncoding enc = reader.WaveFormat.Encoding;
			if (enc == WaveFormatEncoding.Adpcm)
			{
				throw new NotSupportedException("Aumpel: MS ADPCM WAV files cannot be decoded here (no managed MS ADPCM decoder)");
			}
			if (reader.WaveFormat.BitsPerSample == 16 && (enc == WaveFormatEncoding.Pcm || enc == WaveFormatEncoding.Extensible))
			{
				return reader;
			}
			if (enc != WaveFormatEncoding.Pcm && enc != WaveFormatEncoding.IeeeFloat && enc != WaveFormatEncoding.Extensible)
			{
				throw new NotSupportedException("Aumpel: WAV encoding " + enc.ToString() + " is not supported");
			}
			return new SampleToWaveProvider16(WaveExtensionMethods.ToSampleProvider(reader));
		}

		private void writeWav16(string inFile, string outFile, Reporter r)
		{
			WaveFileReader reader = new WaveFileReader(inFile);
			WaveFileWriter writer = null;
			try
			{
				IWaveProvider source = openPcm16(reader);
				writer = new WaveFileWriter(outFile, new WaveFormat(reader.WaveFormat.SampleRate, 16, reader.WaveFormat.Channels));
				byte[] buffer = new byte[BLOCK];
				int read;
				while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
				{
					writer.Write(buffer, 0, read);
					if (r != null)
					{
						r((int)reader.Length, (int)reader.Position, this);
					}
				}
			}
			finally
			{
				if (writer != null)
				{
					writer.Dispose();
				}
				reader.Dispose();
			}
		}

		/// <summary>
		/// Feeds the sound as a 16-bit PCM WAV stream to "lame" on its standard input; lame writes outFile
		/// (with its Info tag). A failed encode leaves no outFile.
		/// </summary>
		private void encodeMP3(string inFile, string outFile, Reporter r)
		{
			WaveFileReader reader = new WaveFileReader(inFile);
			Process lame = null;
			bool done = false;
			try
			{
				IWaveProvider source = openPcm16(reader);
				WaveFormat format = reader.WaveFormat;
				int dataBytes = (int)(reader.Length / format.BlockAlign) * format.Channels * 2;

				// The sample rate is kept (lame would lower it for low bit rates), so every frame lasts as
				// long as the source's frames. lame is handed the path itself: "\" becomes "/".
				ProcessStartInfo psi = new ProcessStartInfo("lame", string.Format(CultureInfo.InvariantCulture,
					"--quiet -b {0} --resample {1} - \"{2}\"", callerKbps(), format.SampleRate / 1000.0, outFile.Replace('\\', '/')));
				psi.UseShellExecute = false;
				psi.RedirectStandardInput = true;
				lame = Process.Start(psi);

				BinaryWriter stdin = new BinaryWriter(lame.StandardInput.BaseStream);
				stdin.Write(new char[] { 'R', 'I', 'F', 'F' });
				stdin.Write(36 + dataBytes);
				stdin.Write(new char[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
				stdin.Write(16);
				stdin.Write((short)1);
				stdin.Write((short)format.Channels);
				stdin.Write(format.SampleRate);
				stdin.Write(format.SampleRate * format.Channels * 2);
				stdin.Write((short)(format.Channels * 2));
				stdin.Write((short)16);
				stdin.Write(new char[] { 'd', 'a', 't', 'a' });
				stdin.Write(dataBytes);

				byte[] buffer = new byte[BLOCK];
				int read;
				while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
				{
					stdin.Write(buffer, 0, read);
					if (r != null)
					{
						r((int)reader.Length, (int)reader.Position, this);
					}
				}
				stdin.Close();
				lame.WaitForExit();
				if (lame.ExitCode != 0)
				{
					throw new IOException("Aumpel: lame exited with code " + lame.ExitCode);
				}
				done = true;
			}
			finally
			{
				reader.Dispose();
				if (lame != null)
				{
					if (!lame.HasExited)
					{
						lame.Kill();
						lame.WaitForExit();
					}
					lame.Close();
				}
				if (!done && File.Exists(outFile))
				{
					File.Delete(outFile);
				}
			}
		}

		/// <summary>
		/// The bit rate the calling program set before converting: static LormeVik.Global.MP3kbps.
		/// </summary>
		private static int callerKbps()
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type global = assembly.GetType("LormeVik.Global", false);
				if (global == null)
				{
					continue;
				}
				object value = null;
				FieldInfo field = global.GetField("MP3kbps", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
				if (field != null)
				{
					value = field.GetValue(null);
				}
				else
				{
					PropertyInfo property = global.GetProperty("MP3kbps", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
					if (property != null)
					{
						value = property.GetValue(null, null);
					}
				}
				if (value != null && System.Convert.ToInt32(value) > 0)
				{
					return System.Convert.ToInt32(value);
				}
			}
			return DEFAULT_KBPS;
		}
	}

	/// <summary>
	/// The MP3 decoder's side of Aumplib (libmad): the per-frame callback of Aumpel's MP3 decoding.
	/// </summary>
	public class MadlldlibWrapper
	{
		/// <summary>
		/// Header of the frame just decoded.
		/// </summary>
		public struct mad_header
		{
		}

		/// <summary>
		/// Called after each decoded frame; return false to stop.
		/// </summary>
		public delegate bool Callback(uint frameCount, uint byteCount, ref mad_header mh);
	}
}
