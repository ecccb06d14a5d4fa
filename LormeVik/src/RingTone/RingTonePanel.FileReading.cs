/*
 * Handles the ring-tone panel's setup, resets and file intake. On load it fetches the MIDI
 * control, restores the volume and folders from the ini file, loads button images, hooks
 * drag-and-drop and text-box events, and sets up the volume bar. openFile checks the file type and
 * may ask whether to save the current ring tone. It rejects long files after a trial open in
 * objMusicPlayer, then hands loading to a background thread while a modal waiting form is shown.
 * The helpers check WAV, MP3 and MIDI headers, convert formats through audioConverter using the
 * shared inputFileFormat and outputFileFormat fields, and read MIDI events into midiTrack with
 * times scaled by unitTime.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.IO;
using PriData;
using LormeVik.Library;
using LormeVik.Library.MusicClass.MusicFile;
using LormeVik.Waiting;
using Arbingersys.Audio.Aumplib;

namespace LormeVik.RingTone
{
	public partial class RingTonePanel : System.Windows.Forms.UserControl
	{
		private void RingTonePanel_Load(object sender, System.EventArgs e)
		{
			try
			{
				objAxMidifile = midiPanel1.getAxMidifile();
				// Settings are read before the scroll bar is set up, so the stored volume is
				// already in objVolumeScrollBar.Value when initScrollBar passes that value to
				// scrollUp and scrollDown.
				readSettingINIFile();
				loadImages();
				loadEventHandlers();
				enableConfirmSendBtn();
				initScrollBar();
                // Runs the 64 kbps button handler with a null sender and null args, as though that
                // button had been clicked, as the last setup step.
                btn64kbps_Click(null, null);
			}
			catch (System.Exception ex1)
			{
				// Any exception skips the remaining setup steps, such as initScrollBar. The
				// handler still returns normally. The error always goes to the console and is
				// shown in a message box only when Global.Debug is above zero, as in every method
				// here.
				Console.WriteLine("0 =" + ex1.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("RingTonePanel_Load(object sender, System.EventArgs e) : " + ex1.ToString());
				}
			}
		}

		// This button is used to stop the music and reset the cut positions to the initial start position
		private void btnInitialStartPos_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Waits for the playback thread to finish before the player is stopped and the
				// buttons are reset to their idle state.
				terminatePlayMusicThread();
				objMusicPlayer.stopMusic();		
				btnPlayMusic.EnableBtn = true;
				btnPauseMusic.EnableBtn = false;
				btnStopMusic.EnableBtn = false;
				btnStartCutShiftUp.EnableBtn = true;
				btnStartCutShiftDown.EnableBtn = true;
				btnStopCutShiftUp.EnableBtn = true;
				btnStopCutShiftDown.EnableBtn = true;
				btnCutMusic.EnableBtn = true;
				btnDeleteMusic.EnableBtn = true;
				btnSaveMusic.EnableBtn = true;
				// Both cut markers go back to pixel 0, which drops any selected range.
				intStartX = intEndX = 0;
				// The highlight flag is on only for this one synchronous Refresh, with a null
				// highlight bitmap, and is then turned off again.
				boolHighLight = true;
				bitmapHightLight = null;
				picBoxWave.Refresh();
				boolHighLight = false;
				// The cut range becomes the whole wave picture, from pixel 0 to the picture's
				// width. Times are pixels multiplied by secondsPerPixel, so a width of 500 at 0.06
				// seconds per pixel gives a stop cut of 30 seconds.
				doubleInitPos = intStartX;
				doubleStopPos = picBoxWave.Width;
				doubleCurrentPos = doubleInitPos;
				musicCurrentLocation = doubleInitPos * secondsPerPixel;
				musicStopLocation = doubleStopPos * secondsPerPixel;
				txtBoxStartCut.Text = displayTime(musicCurrentLocation);
				txtBoxStopCut.Text = displayTime(musicStopLocation);
				txtBoxTime.Text = displayTime(objMusicPlayer.CurrentPosition);
				picBoxWave.Refresh();
				picBoxTimeLine.Refresh();
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("29 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("btnInitialStartPos_Click(object sender, System.EventArgs e) : " + ex.ToString());
				}
			}
		}

		// This function is used to load the button images
		private void loadImages()
		{
			try
			{
				// Both images come from embedded resources. If a resource name is missing, the
				// stream is null and Image.FromStream throws; the catch then reports it, and any
				// image after the failing one is not loaded.
				imgReplayBtn = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.Video.replayBtn.png")));
				imgNonReplayBtn = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.Video.replayMouseDownBtn.png")));				
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("1 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("loadImages() : " + ex.ToString());
				}
			}	
		}

		// This function is used to attach the event handlers
		private void loadEventHandlers()
		{
			try
			{
				// Each += adds another subscription. This runs once, from the Load handler; a
				// second call would make every handler run twice per event.
				this.DragDrop += new System.Windows.Forms.DragEventHandler(this.RingTonePanel_DragDrop);
				this.DragEnter += new System.Windows.Forms.DragEventHandler(this.RingTonePanel_DragEnter);
				this.DragLeave += new System.EventHandler(this.RingTonePanel_DragLeave);
				this.DragOver += new System.Windows.Forms.DragEventHandler(this.RingTonePanel_DragOver);

				this.txtBoxPeople.TextChanged += new System.EventHandler(this.txtBoxPeople_TextChanged);
				this.txtBoxPeople.Leave += new System.EventHandler(this.txtBoxPeople_Leave);
				this.txtBoxPeople.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBoxPeople_KeyPress);
				
				this.Disposed += new System.EventHandler(this.RingTonePanel_Disposed);
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("2 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("loadEventHandlers() : " + ex.ToString());
				}
			}	
		}

		// This function is used to set buttons enable/disable
		private void setButtonsDisable()
		{
			try
			{
				// Each text box is refreshed right after it is cleared, so the empty value is
				// painted at once rather than at the next idle repaint.
				this.txtBoxOriginalFile.Text = string.Empty;
				this.txtBoxOriginalFile.Refresh();
				this.txtBoxFile.Text = string.Empty;
				this.txtBoxFile.Refresh();
				this.txtBoxDuration.Text = string.Empty;
				this.txtBoxDuration.Refresh();
				this.txtBoxTime.Text = string.Empty;
				this.txtBoxTime.Refresh();
				this.txtBoxStopCut.Text = string.Empty;
				this.txtBoxStopCut.Refresh();
				this.txtBoxStartCut.Text = string.Empty;
				this.txtBoxStartCut.Refresh();
				// The cut, shift, delete and save controls stay disabled until a file is loaded
				// again.
				this.btnStartCut.EnableBtn = false;
				this.btnStopCut.EnableBtn = false;
				this.btnStartCutShiftUp.EnableBtn = false;
				this.btnStartCutShiftDown.EnableBtn = false;
				this.btnStopCut.EnableBtn = false;
				this.btnStopCutShiftUp.EnableBtn = false;
				this.btnStopCutShiftDown.EnableBtn = false;
				this.btnCutMusic.EnableBtn = false;
				this.btnDeleteMusic.EnableBtn = false;
				this.btnSaveMusic.EnableBtn = false;	
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("3 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("setButtonsDisable() : " + ex.ToString());
				}
			}
		}

		// This function is used to initialize the scroll bar
		private void initScrollBar()
		{
			try
			{
				// The volume range is 0 to 20 in steps of 1. readSettingINIFile sets Value before
				// this runs, and falls back to 0 if the stored value could not be parsed.
				objVolumeScrollBar.Maximum = 20;
				objVolumeScrollBar.Minimum = 0;
				objVolumeScrollBar.LargeChange = 1;
				objVolumeScrollBar.SmallChange = 1;
	
				objVolumeScrollBar.scrollUp(objVolumeScrollBar.Value);
				objVolumeScrollBar.scrollDown(objVolumeScrollBar.Value);
		
				// Hands the scroll bar the panel's objMusicPlayer, the same object that every stop
				// and open call in this file uses.
				objVolumeScrollBar.setMusicPlayerObj(objMusicPlayer);
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("4 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("initScrollBar() : " + ex.ToString());
				}
			}
		}

		// This function is used to read the setting.ini file
		private void readSettingINIFile()
		{
			try
			{
				// Reads the stored volume and the last folders used for opening and saving from
				// the shared Global.ini object.
				string scrollBarValue = Global.ini.IniReadValue("DIYRingTone", "scrollBarValue");
				string openLocation = Global.ini.IniReadValue("LastOpenDir", "DIYRingToneOpenLastOpenDir");
				string saveLocation = Global.ini.IniReadValue("LastOpenDir", "DIYRingToneSaveLastOpenDir");
								
				// int.Parse runs before the paths are assigned. A missing or non-numeric
				// scrollBarValue therefore throws here, and the catch sets the volume to 0 and
				// both paths to defaultSoundPath, even though the folder values were read.
				objVolumeScrollBar.Value = int.Parse(scrollBarValue);
				pathSoundFile = openLocation;
				saveFilePath = saveLocation;
			}
			catch (System.Exception ex)
			{
                objVolumeScrollBar.Value = 0;
                pathSoundFile = defaultSoundPath;
                saveFilePath = defaultSoundPath;
				Console.WriteLine("5 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("readSettingINIFile() : " + ex.ToString());
				}
			}
		}

		// This function is used to reset the wave curve picture
		private void resetWaveCurvePicture()
		{
			try
			{
				// Clearing the flag and dropping both cached bitmaps before Refresh leaves the
				// wave picture with nothing cached to draw.
				boolHighLight = false;
				bitmapWaveCurve = null;
				bitmapHightLight = null;
				picBoxWave.Refresh();
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("6 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("resetWaveCurvePicture() : " + ex.ToString());
				}
			}
		}

		// This function is used to reset the time line picture
		private void resetTimeLinePicture()
		{
			try
			{
				// Sets boolDrawTimeLine and drops the cached image before Refresh, so the
				// time-line paint runs with the flag set and no stored image.
				boolDrawTimeLine = true;
				timeLineImage = null;
				picBoxTimeLine.Refresh();
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("7 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("resetTimeLinePicture() : " + ex.ToString());
				}
			}
		}

		// This function is used to reset RingTonePanel form
		private void resetRingToneForm()
		{
			try
			{
				// Clears the text boxes and buttons, moves the play position back to 0 and drops
				// both cached pictures. openFile calls this before a new file is loaded.
				setButtonsDisable();
				doubleCurrentPos = 0;
				resetWaveCurvePicture();
				resetTimeLinePicture();
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("8 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("resetRingToneForm() : " + ex.ToString());
				}
			}
		}

		// This function is used to reset MusicPlayerPanel object
		private void resetMusicPlayerObj()
		{
			try
			{
				// Stopping first and then opening an empty path leaves the player with no file;
				// terminateAll uses the same pair of calls.
				objMusicPlayer.stopMusic();
				objMusicPlayer.openMusicFile(string.Empty);
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("9 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("resetMusicPlayerObj() : " + ex.ToString());
				}
			}
		}

		// This function is used to terminate playMusicThread
		private void terminatePlayMusicThread()
		{
			try
			{
				// A paused thread is resumed first. Joining a suspended thread would wait until
				// something resumed it, and nothing here would.
				if (boolIsPause && playMusicThread != null && playMusicThread.IsAlive)
				{
                    playMusicThread.Resume();
				}

				// The flags are cleared before Join. Join then blocks the calling thread until the
				// playback thread exits, so that thread has to end by itself once the flags are
				// false.
				boolIsPause = false;
				boolStartPlayMusicThread = false;
				if (playMusicThread != null && playMusicThread.IsAlive)
				{
					playMusicThread.Join();
				}
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("10 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("terminatePlayMusicThread() : " + ex.ToString());
				}
			}
		}

		// This function is used to terminate threadStartOpenFile
		private void terminateStartOpenFileThread()
		{
			// Only clears the flag. The open-file thread is not joined, so it may still be running
			// when this returns; the cut, delete and save terminators below work the same way.
			boolStartOpenFileThread = false;
		}

		// This function is used to terminate threadStartCutMusic
		private void terminateStartCutMusicThread()
		{
			boolStartCutMusicThread = false;
		}

		// This function is used to terminate threadStartDeleteMusic
		private void terminateStartDeleteMusicThread()
		{
			boolStartDeleteMusicThread = false;
		}

		// This function is used to terminate threadStartSaveMusic
		private void terminateStartSaveMusicThread()
		{
			boolStartSaveMusicThread = false;
		}

		// This function is used to disable timerCutMusic
		private void disableTimerCutMusic()
		{
			timerCutMusic.Enabled = false;
		}

		// This function is used to stop the music, terminate all threads and delete the temp files
		private void terminateAll()
		{
			try
			{
				objMusicPlayer.stopMusic();
				objMusicPlayer.openMusicFile("");
				terminatePlayMusicThread();
				terminateStartOpenFileThread();
				terminateStartCutMusicThread();
				terminateStartDeleteMusicThread();
				terminateStartSaveMusicThread();
				disableTimerCutMusic();
				// Temp files are deleted last, after the player has been given an empty path, the
				// playback thread has been joined and every other worker flag has been cleared.
				deleteTempFiles();
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("11 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("terminateAll() : " + ex.ToString());
				}
			}
		}

		// This function is used to read the wave music file
		private void ReadWaveFile(string strFileName)
		{
			try
			{
				// A missing file returns quietly and leaves objWaveFile as it was.
				if(!File.Exists(strFileName))
				{
					return;
				}
				// Each call builds a new WaveFile and reads it, replacing the previous object.
				objWaveFile = new WaveFile(strFileName); 
				objWaveFile.Read();
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("12 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("ReadWaveFile(string strFileName) : " + ex.ToString());
				}
			}	
		}

		// This function is used to check the MP3 music file
		private bool checkMP3File(string strFileName)
		{
			// retVal starts true, so an exception thrown while verifying makes the method return
			// true. Only a missing file or a failed header check returns false.
			bool retVal = true;

			try
			{
				if(!File.Exists(strFileName))
				{
					return false;
				}	

				// objMP3File is created on first use and shared with readMP3File.
				if (objMP3File == null)
				{
					objMP3File = new MP3File();
				}
				if (objMP3File.verifyMP3HeaderBytes(strFileName))
				{
					retVal = true;
				}
				else
				{
					retVal = false;
				}
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("13 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("checkMP3File(string strFileName) : " + ex.ToString());
				}
			}
			return retVal;
		}

		// This function is used to read the MP3 music file
		private void readMP3File(string strFileName)
		{
			try
			{
				if(!File.Exists(strFileName))
				{
					return;
				}	
				if (objMP3File == null)
				{
					objMP3File = new MP3File();
				}
				objMP3File.readMP3HeaderBytes(strFileName);
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("14 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("readMP3File(string strFileName) : " + ex.ToString());
				}
			}
		}

		// dummy status reporter
		private static void ReportStatus(int totalBytes, int processedBytes, Arbingersys.Audio.Aumplib.Aumpel aumpelObj)
		{
		}

		// dummy status reporter
		private static Boolean ReportStatusMad(uint frameCount, uint byteCount, ref Arbingersys.Audio.Aumplib.MadlldlibWrapper.mad_header mh)
		{
			// Returns true on every call; the frame count, byte count and header are not used.
			return true;
		}		

		// This function is used to convert music format
		private void convertMusicFormat(string inputFile, string outputFile, FileType inputFormat, FileType outputFormat)
		{
			try
			{
				if(!File.Exists(inputFile))
				{
					return;
				}

				// Only the WAV-to-MP3 and MP3-to-WAV pairs are handled. Any other pair, including
				// the same format on both sides, returns without converting.
				if (inputFormat == FileType.WAV && outputFormat == FileType.MP3)
				{
					// The formats go into the shared inputFileFormat and outputFileFormat fields,
					// which the other convert methods also overwrite. The second test below reads
					// them back.
					inputFileFormat = Arbingersys.Audio.Aumplib.Aumpel.soundFormat.WAV;
					outputFileFormat = Arbingersys.Audio.Aumplib.Aumpel.soundFormat.MP3;
				}
				else if (inputFormat == FileType.MP3 && outputFormat == FileType.WAV)
				{
					inputFileFormat = Arbingersys.Audio.Aumplib.Aumpel.soundFormat.MP3;
					outputFileFormat = Arbingersys.Audio.Aumplib.Aumpel.soundFormat.WAV;
				}
				else
				{
					return;
				}
				if (inputFileFormat == Arbingersys.Audio.Aumplib.Aumpel.soundFormat.WAV 
						&& outputFileFormat == Arbingersys.Audio.Aumplib.Aumpel.soundFormat.MP3)
				{
					try
					{
						// WAV to MP3 uses the Convert overload that takes integer format codes and
						// the empty ReportStatus reporter.
						Arbingersys.Audio.Aumplib.Aumpel.Reporter progressReporter = new Arbingersys.Audio.Aumplib.Aumpel.Reporter(ReportStatus);
						audioConverter.Convert(inputFile, (int)inputFileFormat, outputFile, (int)outputFileFormat, progressReporter);
					}
					catch (System.Exception ex)
					{
						// A failed conversion is only logged. The method returns normally, so the
						// caller cannot tell from it that no output was written.
						Console.WriteLine("15 =" + ex.ToString());
						if (Global.Debug > 0)
						{
							MessageBox.Show("convertMusicFormat(string inputFile, string outputFile, FileType inputFormat, FileType outputFormat) | 0 : " + ex.ToString());
						}
					}
				}
				else if (inputFileFormat == Arbingersys.Audio.Aumplib.Aumpel.soundFormat.MP3
					&& outputFileFormat == Arbingersys.Audio.Aumplib.Aumpel.soundFormat.WAV)
				{
					try
					{
						// MP3 to WAV uses the other Convert overload, which takes the output
						// format and a MadlldlibWrapper callback.
						Arbingersys.Audio.Aumplib.MadlldlibWrapper.Callback callback = new Arbingersys.Audio.Aumplib.MadlldlibWrapper.Callback(ReportStatusMad);
						audioConverter.Convert(inputFile, outputFile, outputFileFormat, callback);
					}
					catch (System.Exception ex)
					{
						Console.WriteLine("16 =" + ex.ToString());
						if (Global.Debug > 0)
						{
							MessageBox.Show("convertMusicFormat(string inputFile, string outputFile, FileType inputFormat, FileType outputFormat) | 1 : " + ex.ToString());
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("17 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("convertMusicFormat(string inputFile, string outputFile, FileType inputFormat, FileType outputFormat) | 2 : " + ex.ToString());
				}
			}
		}
        
		// This function is used to convert PCM or ADPCM to wav format
		private void convertPCMToWAV(string inputFile, string outputFile, string inFileFormat)
		{
			try
			{
				// These strings match what checkWAVFile returns. Any other value, such as "WAV" or
				// an empty string, leaves inputFileFormat holding whatever an earlier call stored.
				if (inFileFormat == "PCM")
				{
					inputFileFormat = Arbingersys.Audio.Aumplib.Aumpel.soundFormat.PCM_16;
				}
				else if (inFileFormat == "MS_ADPCM")
				{
					inputFileFormat = Arbingersys.Audio.Aumplib.Aumpel.soundFormat.MS_ADPCM;
				}
				outputFileFormat = Arbingersys.Audio.Aumplib.Aumpel.soundFormat.WAV;				
				try
				{
					Arbingersys.Audio.Aumplib.Aumpel.Reporter progressReporter = new Arbingersys.Audio.Aumplib.Aumpel.Reporter(ReportStatus);
					
					// Unlike the WAV-to-MP3 call, this one combines the output code bitwise with
					// 2. No existence check is made on the input first.
					audioConverter.Convert(inputFile, (int)inputFileFormat, outputFile, (int)outputFileFormat | 2, progressReporter);
				}
				catch (System.Exception ex)
				{
					Console.WriteLine("18 =" + ex.ToString());
					if (Global.Debug > 0)
					{
						MessageBox.Show("convertPCMToWAV(string inputFile, string outputFile, string inFileFormat) | 0 : " + ex.ToString());
					}
				}
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("19 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("convertPCMToWAV(string inputFile, string outputFile, string inFileFormat) | 1 : " + ex.ToString());
				}
			}
		}

		// This function is used to check WAV file format
		private string checkWAVFile(string inputFilePath)
		{
			// Returns "PCM" for format tag 1, "MS_ADPCM" for tag 2 and "WAV" for any other tag. It
			// returns an empty string when the header does not match or reading fails.
			string inFileFormat = string.Empty;

			try
			{
				FileInfo fi = new FileInfo(inputFilePath);
				// The finally block closes this stream whether or not the header parse succeeds.
				FileStream fsInputFile = fi.OpenRead();
				try
				{
					BinaryReader br;
					byte[] bytMChars = new byte[4];

					// Read can return fewer than four bytes for a short file. The unread slots
					// stay 0, so the comparison fails and the result stays empty.
					fsInputFile.Read(bytMChars , 0, 4);
					if (bytMChars[0] == 82 && bytMChars[1] == 73 && bytMChars[2] == 70 && bytMChars[3] == 70) 
					{
						// The BinaryReader wraps the same stream, so its reads and the direct
						// fsInputFile.Read calls move one shared position. The two ReadUInt32
						// calls skip the eight bytes after the first four.
						br = new BinaryReader(fsInputFile);
						br.ReadUInt32();
						br.ReadUInt32();
						byte[] bytFmtChars = new byte[4];
						fsInputFile.Read(bytFmtChars , 0, 4);
						// Only the first three bytes of the next chunk ID are compared; on a
						// mismatch the result stays empty.
						if (bytFmtChars[0] == 102 && bytFmtChars[1] == 109 && bytFmtChars[2] == 116) 
						{
							// Skips the 32-bit chunk size, then reads the 16-bit format tag that
							// the switch maps to a string.
							br.ReadUInt32();
							int fmt = (int)br.ReadUInt16();
							switch(fmt)
							{
								case 1:
									inFileFormat = "PCM";
									break;
								case 2:
									inFileFormat = "MS_ADPCM";
									break;
								default:
									inFileFormat = "WAV";
									break;
							}
						}
						br.Close();
					}
				}
				catch (System.Exception ex)
				{
					Console.WriteLine("20 =" + ex.ToString());
					if (Global.Debug > 0)
					{
						MessageBox.Show("checkWAVFile(string inputFilePath) | 0 : " + ex.ToString());
					}
				}
				finally
				{
					fsInputFile.Close();
				}
			}			
			catch (System.Exception ex)
			{
				Console.WriteLine("21 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("checkWAVFile(string inputFilePath) | 1 : " + ex.ToString());
				}
			}
			return inFileFormat;
		}

		// This function is used to convert mp3 to wav format
		private void convertMP3ToWAV(string inputFile, string outputFile)
		{
			try
			{
				if(!File.Exists(inputFile))
				{
					return;
				}
				// The pair is fixed to MP3 to WAV. Because the fields are shared, they still hold
				// this pair after the call returns.
				inputFileFormat = Arbingersys.Audio.Aumplib.Aumpel.soundFormat.MP3;
				outputFileFormat = Arbingersys.Audio.Aumplib.Aumpel.soundFormat.WAV;
					
				if (inputFileFormat == Arbingersys.Audio.Aumplib.Aumpel.soundFormat.MP3
					&& outputFileFormat == Arbingersys.Audio.Aumplib.Aumpel.soundFormat.WAV)
				{
					try
					{
						Arbingersys.Audio.Aumplib.MadlldlibWrapper.Callback callback = new Arbingersys.Audio.Aumplib.MadlldlibWrapper.Callback(ReportStatusMad);
						audioConverter.Convert(inputFile, outputFile, outputFileFormat, callback);
					}
					catch (System.Exception ex)
					{
						Console.WriteLine("22 =" + ex.ToString());
						if (Global.Debug > 0)
						{
							MessageBox.Show("convertMP3ToWAV(string inputFile, string outputFile) | 0 : " + ex.ToString());
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("23 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("convertMP3ToWAV(string inputFile, string outputFile) | 1 : " + ex.ToString());
				}
			}
		}

		// This function is used to convert wav to mp3 format
		private void convertWAVToMP3(string inputFile, string outputFile)
		{
			try
			{
				if(!File.Exists(inputFile))
				{
					return;
				}
				inputFileFormat = Arbingersys.Audio.Aumplib.Aumpel.soundFormat.WAV;
				outputFileFormat = Arbingersys.Audio.Aumplib.Aumpel.soundFormat.MP3;
					
				if (inputFileFormat == Arbingersys.Audio.Aumplib.Aumpel.soundFormat.WAV 
					&& outputFileFormat == Arbingersys.Audio.Aumplib.Aumpel.soundFormat.MP3)
				{
					try
					{
						Arbingersys.Audio.Aumplib.Aumpel.Reporter progressReporter = new Arbingersys.Audio.Aumplib.Aumpel.Reporter(ReportStatus);
						audioConverter.Convert(inputFile, (int)inputFileFormat, outputFile, (int)outputFileFormat, progressReporter);
					}
					catch (System.Exception ex)
					{
						Console.WriteLine("24 =" + ex.ToString());
						if (Global.Debug > 0)
						{
							MessageBox.Show("convertWAVToMP3(string inputFile, string outputFile) | 0 : " + ex.ToString());
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("25 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("convertWAVToMP3(string inputFile, string outputFile) | 1 : " + ex.ToString());
				}
			}
		}

		// This function is used to check the midi file
		private bool checkMidiFile(string srcFileName)
		{
			bool retVal = false;

			// The file is opened before the try, so a missing or locked file throws out of this
			// method to the caller instead of returning false.
			FileStream fs = new FileStream(srcFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			BinaryReader br = new BinaryReader(fs);

            try
            {
                MidiFileHeader objMidiFileHeader = new MidiFileHeader();
			    objMidiFileHeader.HeaderType = br.ReadChars(4);   

			    objMidiFileHeader.DataLength = br.ReadBytes(4);

			    // Valid only when the first four characters are "MThd" and the last of the four
			    // length bytes is 6; the other three length bytes are not checked. A non-"MThd"
			    // header returns false without indexing DataLength. A file cut off inside the
			    // length field makes the index throw, and the catch returns false.
			    if (new string(objMidiFileHeader.HeaderType) != "MThd" || objMidiFileHeader.DataLength[3] != 6)
			    {
				    retVal = false;				
			    }
			    else
			    {				
				    retVal = true;
			    }
            }
			catch (System.Exception ex1)
			{
				Console.WriteLine("26 =" + ex1.ToString());
                retVal = false;
				if (Global.Debug > 0)
				{
					MessageBox.Show("checkMidiFile(String srcFileName) : " + ex1.ToString());
				}
			}
			finally
			{
				// Closing the reader closes fs as well.
				br.Close();
			}			

			return retVal;			
		}

		// This function is used to read midi file
		private void readMidiFile(string strInputFile)
		{
			try
			{
				if (!File.Exists(strInputFile))
				{
					return;
				}
				// Action is set to 2 before the new Filename is assigned and to 1 after it.
				// readMidiInfo then reads tempo, tracks and messages from the control, so it must
				// run after this sequence.
				objAxMidifile.Action = 2;
				objAxMidifile.Filename = strInputFile;
				objAxMidifile.Action = 1;

				readMidiInfo();
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("27 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("readMidiFile(string strInputFile) : " + ex.ToString());
				}
			}
		}

		// This function is used to read midi information
		private void readMidiInfo()
		{
			try
			{
				double[] longInitTime;
				int tempo;
				short ticksPerQuarterNote;
				
				short frameRate;
				short ticksPerFrame;

				// With TimeFormat 0, unitTime is tempo divided by ticksPerQuarterNote and by
				// 1,000,000. Tempo 500000 with 480 ticks gives about 0.00104 per tick, so 960
				// accumulated ticks give an actualTime of 1.0.
				if (objAxMidifile.TimeFormat == 0)
				{				
					tempo = objAxMidifile.Tempo;
					ticksPerQuarterNote = objAxMidifile.TicksPerQuarterNote;
					unitTime = (tempo / 1000.0 / ticksPerQuarterNote) / 1000.0;
				}
				else
				{
					frameRate = objAxMidifile.FrameRate;
					ticksPerFrame = objAxMidifile.TicksPerFrame;

					// Each of the four frameRate codes picks a multiplier of 24, 25, 29 or 30,
					// giving ticksPerFrame times that multiplier divided by 1,000,000. Any other
					// code leaves unitTime at its previous value.
					if(frameRate == -232)
					{
						unitTime = (ticksPerFrame * 24.0 / 1000.0) / 1000.0;
					}
					else if(frameRate == -231)
					{
						unitTime = (ticksPerFrame * 25.0 / 1000.0) / 1000.0;
					}
					else if(frameRate == -227)
					{
						unitTime = (ticksPerFrame * 29.0 / 1000.0) / 1000.0;
					}
					else if(frameRate == -226)
					{
						unitTime = (ticksPerFrame * 30.0 / 1000.0) / 1000.0;
					}
				}

				short numberOfTracks = objAxMidifile.NumberOfTracks;			
				// Both arrays get one extra slot because tracks are addressed from 1 to
				// numberOfTracks here, so slot 0 is never filled.
				longInitTime = new double[numberOfTracks + 1];
				midiTrack = new MidiTrack[numberOfTracks + 1];

				for (int i = 1; i <= numberOfTracks; i++)
				{
					objAxMidifile.TrackNumber = (short)i;
					int messageCount = objAxMidifile.MessageCount;
					// Messages are likewise stored at 1 to messageCount. The loop sets TrackNumber
					// and then MessageNumber on the control before reading Time, Message, Data1
					// and Data2 for each entry.
					midiTrack[i].mMidiNote = new MidiNote[messageCount + 1];
					for (int j = 1; j <= messageCount; j++)
					{
						objAxMidifile.MessageNumber = j;

						// longNoteNo goes up by one per message, so after the loop it has grown by
						// messageCount.
						midiTrack[i].longNoteNo = midiTrack[i].longNoteNo + 1;
						int intDeltaTime = objAxMidifile.Time;

						// Only positive delta times are added to the track's running total. Zero
						// or negative values are still stored in deltaTime but do not move later
						// messages.
						if (intDeltaTime > 0)
						{
							longInitTime[i] += (double)intDeltaTime;	
						}
						midiTrack[i].mMidiNote[j].deltaTime = intDeltaTime;
						// Message and data values are cast to byte, which keeps only their low 8
						// bits.
						midiTrack[i].mMidiNote[j].byteMessage = (byte)objAxMidifile.Message;
						midiTrack[i].mMidiNote[j].byteData1 = (byte)objAxMidifile.Data1;
						midiTrack[i].mMidiNote[j].byteData2 = (byte)objAxMidifile.Data2;
						// actualTime is the track's accumulated ticks multiplied by unitTime, so
						// each track keeps its own clock starting from 0.
						midiTrack[i].mMidiNote[j].actualTime = longInitTime[i] * unitTime;
					}
				}
			}
            catch (System.Exception ex)
			{
				Console.WriteLine("28 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("readMidiInfo() : " + ex.ToString());
				}
			}
		}

		// This function is used to open file
		public void openFile(string filepath)
		{
			try
			{
				// The flag starts true and is cleared only for an unsupported format or an
				// over-long file. A missing file returns with the flag still true.
				Global.boolCanShowRingTonePanel = true;

				if (!File.Exists(filepath))
				{
					return;
				}

				FileType ft = checkMusicFileType(filepath);
				if (ft == FileType.NotSupport)
				{
					MessageBox.Show(Global.Text_FormatNotSupported, Global.Text_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Global.boolCanShowRingTonePanel = false;
					return;
				}

                // If the current ring tone cannot be discarded yet and IsSaveRingTone is set, the
                // user chooses Save, NotSave or Cancel. Save calls saveRingTone and allows the new
                // file only if IsSaveRingTone has become false. NotSave allows it. Cancel leaves
                // CanDisposeRingTone false, so nothing below runs.
                if (!this.CanDisposeRingTone)
                {
                    if (IsSaveRingTone)
                    {
                        LormeVik.SaveWarning.SaveWarningForm SaveWarningForm = new SaveWarning.SaveWarningForm();
                        SaveWarningForm.ShowDialog(this);
                        if (SaveWarningForm.WarningState == "Save")
                        {
                            saveRingTone();
                            CanDisposeRingTone = false;
                            if (!IsSaveRingTone)
                            {
                                CanDisposeRingTone = true;
                            }
                        }
                        else if (SaveWarningForm.WarningState == "NotSave")
                        {
                            CanDisposeRingTone = true;
                        }
                        else if (SaveWarningForm.WarningState == "Cancel")
                        {
                        }
                    }
                    else
                    {
                        CanDisposeRingTone = true;
                    }
                }

                if (CanDisposeRingTone)
                {
                    resetRingToneForm();
                    // The file is opened in the player only to read Duration, and both branches
                    // then replace it with an empty path. A Duration of 1800 or more gets the
                    // too-long warning and clears the show flag.
                    objMusicPlayer.openMusicFile(filepath);
                    if (objMusicPlayer.Duration < 1800.0)
				    {
					    objMusicPlayer.openMusicFile(string.Empty);
					    // The path is stored in pathSoundFile and a new WaitingForm is created
					    // before the worker thread starts.
					    pathSoundFile = filepath;					
					    objWaiting = new WaitingForm();
					    Thread openFileThread = new Thread(new ThreadStart(threadStartOpenFile));
					    openFileThread.Name = "OpenMusicFile_Thread";
					    openFileThread.Start();
					    // The waiting dialog is shown modally only if the thread is still running
					    // after Start, so it is skipped when the thread has already finished.
					    if (openFileThread.IsAlive)
					    {
						    objWaiting.ShowDialog(this);
					    }					
				    }
				    else
				    {
					    objMusicPlayer.openMusicFile(string.Empty);
					    MessageBox.Show(Global.Text_MusicTooLong, Global.Text_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Global.boolCanShowRingTonePanel = false;
                    }
                }
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("30 =" + ex.ToString());
				if (Global.Debug > 0)
				{
					MessageBox.Show("openFile(string filepath) : " + ex.ToString());
				}
			}	
		}
	}
}
