/*
 * Handles the ring-tone panel's cut-mark, delete-span and save actions for MP3, WAV and MIDI
 * tunes. The two mark buttons write the start and stop marks as text, and each edit method parses
 * those texts back into seconds, so the text boxes are the state shared between marking and
 * editing. A delete or save click checks its inputs on the UI thread, starts a worker thread and
 * shows a modal WaitingForm, which the worker hides in its finally block. The delete worker writes
 * an edited TTTT file into ringtoneStoreMusicDir, reloads it on the panel's thread as the current
 * tune and marks it edited. The save worker copies or converts the current file to the chosen path
 * and clears that mark. cutMidiFile keeps only the marked span of a MIDI tune, while the delete
 * methods drop it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Threading;

using Microsoft.Win32;

using AxMidifileLib;
using MidifileLib;

using LormeVik.Library.CoolButton;
using LormeVik.Library.MusicClass.MusicFile;
using LormeVik.Waiting;

namespace LormeVik.RingTone
{
	/// <summary>
	/// Summary description for RingTonePanel.
	/// </summary>
	public partial class RingTonePanel : UserControl
	{
		/// <summary>
		/// Keeps only the events between the start and stop marks in each MIDI track and saves the
		/// result to strOutputFile through objAxMidifile. It reads event times from midiTrack and
		/// addresses messages in objAxMidifile by the same indexes, so both must describe the same
		/// file. If saving fails, the unedited source named in txtBoxFile is copied to the output
		/// instead.
		/// </summary>
		private void cutMidiFile(string strOutputFile)
		{
			try
			{
				// An empty output name or an empty mark returns with nothing written.
				if(strOutputFile == string.Empty || txtBoxStartCut.Text == string.Empty || txtBoxStopCut.Text == string.Empty)
				{
					return;
				}

				//------------------------------------------------cut start pos-------------------------------------------------------//
				string tempString = txtBoxStartCut.Text.Trim();
				// Marks are read as minutes:seconds. The minutes part must be an integer for
				// int.Parse and is scaled by Global.MIN; the seconds may have a fraction. For
				// "2:03.5" the result is 2 * Global.MIN + 3.5. A text without a colon throws, and
				// the outer catch logs it.
				string[] stringTime = tempString.Split(':');
				double dblInitPos = int.Parse(stringTime[0]) * Global.MIN + double.Parse(stringTime[1]);
				//------------------------------------------------cut start pos-------------------------------------------------------//

				//------------------------------------------------cut stop pos-------------------------------------------------------//
				tempString = txtBoxStopCut.Text.Trim();
				stringTime = tempString.Split(':');
				double dblStopPos = int.Parse(stringTime[0]) * Global.MIN + double.Parse(stringTime[1]);
				//------------------------------------------------cut stop pos-------------------------------------------------------//

				int intTrackNo_Left;
				double doubleActualTime_Block;
				// Track 0 is skipped, and so is event 0 of each track, because both loops start at
				// 1.
				for(int intTrackNo = 1; intTrackNo < midiTrack.Length; intTrackNo ++)
				{
					// Counts the messages deleted so far in this track. Each SET_DELETE shifts
					// later messages down by one, so MessageNumber subtracts the count. After
					// originals 3 and 4 are deleted, original 5 is addressed as 5 - 2 = 3.
					intTrackNo_Left = 0;
					if(midiTrack[intTrackNo].longNoteNo > 0)
					{
						for(int intBytePosition = 1; intBytePosition < midiTrack[intTrackNo].mMidiNote.Length; intBytePosition ++)
						{
							// Time at which the gap before this event begins, i.e. the previous
							// event's time. With actualTime 3.0, deltaTime 50 and unitTime 0.02 it
							// is 2.0.
							doubleActualTime_Block = midiTrack[intTrackNo].mMidiNote[intBytePosition].actualTime - midiTrack[intTrackNo].mMidiNote[intBytePosition].deltaTime * this.unitTime;
							// The event lies inside the kept span [start, stop]. This branch
							// applies only when the stop mark is above zero.
							if(midiTrack[intTrackNo].mMidiNote[intBytePosition].actualTime >= dblInitPos && dblStopPos >= midiTrack[intTrackNo].mMidiNote[intBytePosition].actualTime && dblStopPos > 0)
							{
								objAxMidifile.TrackNumber = (short)intTrackNo;
								objAxMidifile.MessageNumber = intBytePosition - intTrackNo_Left;
								// True only when the gap began before the start mark, so the event
								// straddles the cut start. Its delta is then shortened to the part
								// of the gap after the start.
								if((midiTrack[intTrackNo].mMidiNote[intBytePosition].actualTime - doubleActualTime_Block) > (midiTrack[intTrackNo].mMidiNote[intBytePosition].actualTime - dblInitPos))
								{
									objAxMidifile.Message = (short)midiTrack[intTrackNo].mMidiNote[intBytePosition].byteMessage;
									objAxMidifile.Data1 = (short)midiTrack[intTrackNo].mMidiNote[intBytePosition].byteData1;
									objAxMidifile.Data2 = (short)midiTrack[intTrackNo].mMidiNote[intBytePosition].byteData2;
									if(doubleActualTime_Block == midiTrack[intTrackNo].mMidiNote[intBytePosition].actualTime)
									{
										objAxMidifile.Time = 0;
									}
									else
									{
										// Example: an event at 10.5 s with the start mark at 10.0
										// s and unitTime 0.01 gives Time 50, truncated by the int
										// cast.
										objAxMidifile.Time = (int)((midiTrack[intTrackNo].mMidiNote[intBytePosition].actualTime - dblInitPos) / this.unitTime);
									}
									objAxMidifile.Action = (short)MCI_SETA.SET_ADD;
								}									
							}
							else
							{
								objAxMidifile.TrackNumber = (short)intTrackNo;
								objAxMidifile.MessageNumber = intBytePosition - intTrackNo_Left;
								// Status bytes 128 to 159 are the MIDI note-off and note-on
								// ranges. Any other event before the start is re-added with zero
								// delta instead of being deleted, so its value still applies from
								// the new beginning.
								if(midiTrack[intTrackNo].mMidiNote[intBytePosition].byteMessage < 128 || midiTrack[intTrackNo].mMidiNote[intBytePosition].byteMessage > 159)
								{
									if(midiTrack[intTrackNo].mMidiNote[intBytePosition].actualTime < dblInitPos)
									{
										if(objAxMidifile.Time == 0)
										{
											continue;
										}
										objAxMidifile.Message = (short)midiTrack[intTrackNo].mMidiNote[intBytePosition].byteMessage;
										objAxMidifile.Data1 = (short)midiTrack[intTrackNo].mMidiNote[intBytePosition].byteData1;
										objAxMidifile.Data2 = (short)midiTrack[intTrackNo].mMidiNote[intBytePosition].byteData2;
										objAxMidifile.Time = 0;
										objAxMidifile.Action = (short)MCI_SETA.SET_ADD;
										continue;
									}
								}
								// && binds tighter than ||. Deleted are events before the start,
								// including note events, and events after the stop when the stop
								// mark is above zero.
								if(midiTrack[intTrackNo].mMidiNote[intBytePosition].actualTime < dblInitPos || midiTrack[intTrackNo].mMidiNote[intBytePosition].actualTime > dblStopPos && dblStopPos > 0)
								{
									objAxMidifile.Message = (short)0;
									objAxMidifile.Data1 = (short)0;
									objAxMidifile.Data2 = (short)0;
									objAxMidifile.Time = 0;
									objAxMidifile.Action = (short)MCI_SETA.SET_DELETE;
									intTrackNo_Left ++;
								}
							}
						}
					}
				}
				// Commits the edits, then saves under the output name; an existing output file is
				// removed first.
				objAxMidifile.Action = (short)MCI_SETA.SET_COMMIT;
				try
				{
					if(File.Exists(strOutputFile))
					{
						File.Delete(strOutputFile);
					}
					objAxMidifile.Filename = strOutputFile;
					objAxMidifile.Action = (short)MCI_SETA.SET_SAVE;
					objAxMidifile.Action = (short)MCI_SETA.SET_COMMIT;
				}
				catch(Exception err)
				{
					System.Console.WriteLine("46 =" + err.ToString());
					// The fallback output is an unedited copy of the source, so an output file
					// exists even when saving failed.
					File.Copy(txtBoxFile.Text, strOutputFile, true);
					if(Global.Debug > 0)
					{
						MessageBox.Show("cutMidiFile(string strOutputFile) | 0 : " + err.ToString());
					}
				}
			}
			catch(Exception err)
			{
				System.Console.WriteLine("47 =" + err.ToString());
				if(Global.Debug > 0)
				{
					MessageBox.Show("cutMidiFile(string strOutputFile) | 1 : " + err.ToString());
				}
			}
		}

		/// <summary>
		/// Validates the marks and the remaining time, then runs threadStartDeleteMusic on a worker
		/// thread while a modal WaitingForm blocks the panel.
		/// </summary>
		private void btnDeleteMusic_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(txtBoxStartCut.Text == string.Empty || txtBoxStopCut.Text == string.Empty || txtBoxDuration.Text == string.Empty)
				{
					return;
				}

				//------------------------------------------------music duration-------------------------------------------------------//
				string tempString = txtBoxDuration.Text.Trim();
				string[] stringTime = tempString.Split(':');
				// The duration text is parsed the same minutes:seconds way as the marks.
				double dblDuration = int.Parse(stringTime[0]) * Global.MIN + double.Parse(stringTime[1]);
				double dblMusicTimeLeft = musicTimeLeft();

				// The value from musicTimeLeft must be at least 1, and also at least 1 below the
				// duration. Either failure shows a warning and returns before any thread starts.
				if(dblMusicTimeLeft < 1)
				{
					MessageBox.Show(Global.Text_MP3MinDel,Global.Text_Warning,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}

				if(dblDuration - dblMusicTimeLeft < 1)
				{
					MessageBox.Show(Global.Text_MP3MinDelLeft,Global.Text_Warning,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				//------------------------------------------------music duration-------------------------------------------------------//

				this.objWaiting = new WaitingForm();
				// Create a new calculation thread
				Thread aWaitingThread = new Thread(new ThreadStart(threadStartDeleteMusic));
				aWaitingThread.Name = "DeleteMusic_Thread";
				aWaitingThread.Start();

				// ShowDialog returns once the worker hides the form in its finally block. If the
				// worker has already ended at this point, no dialog is shown.
				if(aWaitingThread.IsAlive)
				{
					this.objWaiting.ShowDialog(this);
				}
			}
			catch(Exception err)
			{
				System.Console.WriteLine("48 =" + err.ToString());
				if(Global.Debug > 0)
				{
					MessageBox.Show("btnDeleteMusic_Click(object sender, System.EventArgs e) : " + err.ToString());
				}
			}
		}
		
		/// <summary>
		/// Worker body of the delete, run only while boolStartDeleteMusicThread is set. It builds
		/// the edited tune as TTTT.&lt;ext&gt; in ringtoneStoreMusicDir with the method for its
		/// type, then loads it back on the panel's thread as the current tune.
		/// </summary>
		private void threadStartDeleteMusic()
		{
			if(boolStartDeleteMusicThread)
			{
				try
				{
					try
					{
						// Playback is stopped and the player reset before any file is copied,
						// deleted or rewritten.
						terminatePlayMusicThread();
						resetMusicPlayerObj();

						FileType musicFileType = checkMusicFileType(txtBoxFile.Text);
						if(musicFileType == FileType.Default) // music file not exist
						{
							return;
						}

						// ringtoneStoreMusicDir is joined by plain string concatenation, so it
						// must end with a path separator.
						string deleteMusicFilePath_After = string.Empty;
						switch(musicFileType)
						{
							case FileType.MP3:
								deleteMusicFilePath_After = "TTTT.mp3";
								try
								{
									// Two copies of the source are made. TTTT_Bak.mp3 is passed to
									// readMP3File, and TTTT_Bak0.mp3 is the input deleteMP3File
									// reads bytes from. Both copies are removed afterwards.
									File.Copy(txtBoxFile.Text, this.ringtoneStoreMusicDir + "TTTT_Bak.mp3", true);
									File.Copy(this.ringtoneStoreMusicDir + "TTTT_Bak.mp3", this.ringtoneStoreMusicDir + "TTTT_Bak0.mp3", true);

									try
									{
										// A previous result is cleared together with TTTT.wav. A
										// failure here is only logged, and the edit goes on.
										if(File.Exists(this.ringtoneStoreMusicDir + "TTTT.mp3"))
										{
											TouchFile(this.ringtoneStoreMusicDir + "TTTT.mp3", this.ringtoneStoreMusicDir + "XXXX");
											File.Delete(this.ringtoneStoreMusicDir + "TTTT.mp3");
											File.Delete(this.ringtoneStoreMusicDir + "TTTT.wav");
										}
									}
									catch(Exception err0)
									{
										System.Console.WriteLine("Delete 3 = " + err0.ToString());
										if(Global.Debug > 0)
										{
											MessageBox.Show("threadStartDeleteMusic() | 0 : " + err0.ToString());
										}
									}

									readMP3File(this.ringtoneStoreMusicDir + "TTTT_Bak.mp3");
									deleteMP3File(this.ringtoneStoreMusicDir + "TTTT_Bak0.mp3", this.ringtoneStoreMusicDir + deleteMusicFilePath_After);

									if(File.Exists(this.ringtoneStoreMusicDir + "TTTT_Bak.mp3"))
									{
										File.Delete(this.ringtoneStoreMusicDir + "TTTT_Bak.mp3");
									}
									if(File.Exists(this.ringtoneStoreMusicDir + "TTTT_Bak0.mp3"))
									{
										File.Delete(this.ringtoneStoreMusicDir + "TTTT_Bak0.mp3");
									}
								}
								catch(Exception err)
								{
									System.Console.WriteLine("49 =" + err.ToString());
									if(Global.Debug > 0)
									{
										MessageBox.Show("threadStartDeleteMusic() | 1 : " + err.ToString());
									}
								}
								break;
							case FileType.WAV:
								deleteMusicFilePath_After = "TTTT.wav";
								// The WAV path reads no file here: deleteWaveFile writes from the
								// panel's objWaveFile as it is already loaded.
								deleteWaveFile(this.ringtoneStoreMusicDir + deleteMusicFilePath_After);
								break;
							case FileType.MIDI:
								deleteMusicFilePath_After = "TTTT.mid";
								try
								{
									// The source is read from a backup copy. Removing any old
									// TTTT.mid first means the File.Exists check below only sees
									// output from this run.
									File.Copy(txtBoxFile.Text, this.ringtoneStoreMusicDir + "TTTT_Bak.mid", true);

									if(File.Exists(this.ringtoneStoreMusicDir + "TTTT.mid"))
									{
										File.Delete(this.ringtoneStoreMusicDir + "TTTT.mid");
									}

									readMidiFile(this.ringtoneStoreMusicDir + "TTTT_Bak.mid");
									deleteMidiFile(this.ringtoneStoreMusicDir + deleteMusicFilePath_After);

									if(File.Exists(this.ringtoneStoreMusicDir + "TTTT_Bak.mid"))
									{
										File.Delete(this.ringtoneStoreMusicDir + "TTTT_Bak.mid");
									}
								}
								catch(Exception err)
								{
									System.Console.WriteLine("50 =" + err.ToString());
									if(Global.Debug > 0)
									{
										MessageBox.Show("threadStartDeleteMusic() | 2 : " + err.ToString());
									}
								}
								break;
						}

						// No output means the edit failed or wrote nothing, since the delete
						// methods remove their output on error. In that case the current tune
						// stays loaded.
						if(!File.Exists(this.ringtoneStoreMusicDir + deleteMusicFilePath_After))
						{
							return;
						}

						// Opened on the panel's own thread, as a cut tune is.
						Library.Common.onOwnThread(this, delegate
						{
							setButtonsDisable();

							// Example: TTTT.mp3 becomes TTTT_TempFile.mp3. readMusicFileFormat
							// reads this copy while the player opens TTTT itself, and the copy is
							// removed at the end.
							string tempFileDestPath = this.ringtoneStoreMusicDir + Path.GetFileNameWithoutExtension(deleteMusicFilePath_After) + "_TempFile" + Path.GetExtension(deleteMusicFilePath_After);
							try
							{
								if(File.Exists(tempFileDestPath))
								{
									File.Delete(tempFileDestPath);
								}
							}
							catch(Exception err)
							{
								System.Console.WriteLine("51.0 = " + err.ToString());
							}
							File.Copy(this.ringtoneStoreMusicDir + deleteMusicFilePath_After, tempFileDestPath, true);
							readMusicFileFormat(musicFileType, tempFileDestPath);

							objMusicPlayer.openMusicFile(this.ringtoneStoreMusicDir + deleteMusicFilePath_After);

							openNewMusicFileProcedure();

							// The first edit appends "*" to the shown and stored original path,
							// and later edits keep that single star. For example, "song.mp3"
							// becomes "song.mp3*" only once.
							if(boolMusicHasEdited == false)
							{
								boolMusicHasEdited = true;
								this.txtBoxOriginalFile.Text = originalFilePath + "*";
								originalFilePath = this.txtBoxOriginalFile.Text;
							}
							else
							{
								this.txtBoxOriginalFile.Text = originalFilePath;
							}
							// The edited tune is flagged as unsaved. threadStartSaveMusic sets
							// boolSaveRingTone back to false after it writes a file.
							boolCanDisposeRingTone = false;
							this.boolSaveRingTone = true;

							try
							{
								if(File.Exists(tempFileDestPath))
								{
									File.Delete(tempFileDestPath);
								}
							}
							catch(Exception err)
							{
								System.Console.WriteLine("51.1 = " + err.ToString());
							}
						}, true);
					}
					catch(Exception err)
					{
						System.Console.WriteLine("51 =" + err.ToString());
						if(Global.Debug > 0)
						{
							MessageBox.Show("threadStartDeleteMusic() | 3 : " + err.ToString());
						}
					}
				}
				finally
				{
					// The worker may finish before ShowDialog has shown the form. It therefore
					// waits until the form is visible, sleeping Global.WAITINGSLEEP between
					// checks, and only then hides it, which ends ShowDialog in the click handler.
					while(!this.objWaiting.Visible)
					{
						Thread.Sleep(Global.WAITINGSLEEP);
					}
					this.objWaiting.Visible = false;
				}
			}
		}

		/// <summary>
		/// Removes the span between the marks from an MP3. It copies the bytes before the start
		/// block and the bytes from the stop block up to the last block's offset into
		/// strOutputFile. Block offsets come from objMP3File, and the bytes come from strInputFile.
		/// </summary>
		private void deleteMP3File(string strInputFile, string strOutputFile)
		{
			FileStream MP3FileStream = null;
			try
			{
				if(strInputFile == string.Empty || strOutputFile == string.Empty || txtBoxStartCut.Text == string.Empty || txtBoxStopCut.Text == string.Empty)
				{
					return;
				}
			
				if(!File.Exists(strInputFile))
				{
					return;
				}
			
				try
				{
					//------------------------------------------------cut start pos-------------------------------------------------------//
					string tempString = txtBoxStartCut.Text.Trim();
					string[] stringTime = tempString.Split(':');
					// Unlike in the MIDI methods, the minutes part here goes through double.Parse.
					double dblInitPos = double.Parse(stringTime[0]) * Global.MIN + double.Parse(stringTime[1]);
					//------------------------------------------------cut start pos-------------------------------------------------------//
					//------------------------------------------------cut stop pos-------------------------------------------------------//
					tempString = txtBoxStopCut.Text.Trim();
					stringTime = tempString.Split(':');
					double dblStopPos = double.Parse(stringTime[0]) * Global.MIN + double.Parse(stringTime[1]);
					//------------------------------------------------cut stop pos-------------------------------------------------------//

					int blockNoInit = (int)(dblInitPos/0.026);
					int blockNoStop = (int)(dblStopPos/0.026);
					int blockNoTotal = objMP3File.Length - 1;

					// A start text equal to "0 : 00.00" maps to block 1, the first position copied
					// from, so no head is kept before the cut.
					if(txtBoxStartCut.Text == "0 : 00.00")
					{
						blockNoInit = 1;
					}
					// A stop text equal to the duration text extends the cut to the last block.
					if(txtBoxStopCut.Text == txtBoxDuration.Text)
					{
						blockNoStop = blockNoTotal;
					}
					// A stop at or before the start also extends the cut to the last block, so
					// everything from the start mark on is removed.
					if(blockNoStop <= blockNoInit)
					{
						blockNoStop = blockNoTotal;
					}

					MP3FileStream = objMP3File.getMP3FileStream(strInputFile);

					long posStart = objMP3File.Position(1);
					long posInit = objMP3File.Position(blockNoInit);
					long posStop = objMP3File.Position(blockNoStop);
					long posTotal = objMP3File.Position(blockNoTotal);

					// If the offsets are out of order, nothing is written and no output file is
					// created, and the caller's File.Exists check stops there.
					if(posInit >= posStart && posTotal >= posStop)
					{
						using(FileStream fileStreamWrite = new FileStream(strOutputFile, FileMode.Create))
						{
							// Bytes are copied one at a time: first the head up to the start
							// block, then from the stop block to the last block's offset.
							MP3FileStream.Position = posStart;
							while(MP3FileStream.Position < posInit)
							{
								fileStreamWrite.WriteByte((byte)MP3FileStream.ReadByte());
							}

							MP3FileStream.Position = posStop;
							while(MP3FileStream.Position < posTotal)
							{
								fileStreamWrite.WriteByte((byte)MP3FileStream.ReadByte());
							}
						}
					}
				}
				catch(Exception err)
				{
					System.Console.WriteLine("52 =" + err.ToString());
					// A delete that fails leaves no output, so threadStartDeleteMusic stops at its
					// File.Exists check instead of opening a partial file.
					File.Delete(strOutputFile);
					if(Global.Debug > 0)
					{
						MessageBox.Show("deleteMP3File(string strInputFile, string strOutputFile) | 0 : " + err.ToString());
					}
				}
				finally
				{
					// The input stream is closed whether the copy succeeded or not.
					if(MP3FileStream != null)
					{
						MP3FileStream.Close();
					}
				}
			}
			catch(Exception err)
			{
				// This catch also receives an exception thrown by the File.Delete in the inner
				// catch.
				System.Console.WriteLine("53 =" + err.ToString());
				if(Global.Debug > 0)
				{
					MessageBox.Show("deleteMP3File(string strInputFile, string strOutputFile) | 1 : " + err.ToString());
				}
			}
		}

		/// <summary>
		/// Removes the span between the marks from the WAV data held in objWaveFile. It writes a
		/// new RIFF file with the same format chunk, the kept samples and any trailing data. Sample
		/// indexes count 2-byte values across all channels.
		/// </summary>
		private void deleteWaveFile(string strOutputFile)
		{
			try
			{
				if(strOutputFile == string.Empty || txtBoxStartCut.Text == string.Empty || txtBoxStopCut.Text == string.Empty)
				{
					return;
				}

				//------------------------------------------------cut start pos-------------------------------------------------------//
				string tempString = txtBoxStartCut.Text.Trim();
				string[] stringTime = tempString.Split(':');
				double dblInitPos = double.Parse(stringTime[0]) * Global.MIN + double.Parse(stringTime[1]);
				//------------------------------------------------cut start pos-------------------------------------------------------//

				//------------------------------------------------cut stop pos-------------------------------------------------------//
				tempString = txtBoxStopCut.Text.Trim();
				stringTime = tempString.Split(':');
				double dblStopPos = double.Parse(stringTime[0]) * Global.MIN + double.Parse(stringTime[1]);
				//------------------------------------------------cut stop pos-------------------------------------------------------//

				dblInitPos = dblInitPos * objWaveFile.Format.AverageBytesPerSec * 8 / objWaveFile.Format.BitsPerSample;
				dblStopPos = dblStopPos * objWaveFile.Format.AverageBytesPerSec * 8 / objWaveFile.Format.BitsPerSample;

				// The kept head is [startIndex, stopIndex) and the kept tail is [blockPos,
				// dataTotleBlock); the samples in between are dropped.
				int startIndex = 0;
				int stopIndex = (int)Math.Round(dblInitPos);
				int blockPos = (int)Math.Round(dblStopPos);
				int dataTotleBlock = objWaveFile.Data.NumSamples;
			
				// A start text of "0 : 00.00" keeps no head. A stop equal to the duration, or at
				// or before the start, leaves the tail empty.
				if(txtBoxStartCut.Text == "0 : 00.00")
				{
					stopIndex = 0;
				}
				if(txtBoxStopCut.Text == txtBoxDuration.Text)
				{
					blockPos = dataTotleBlock;
				}
				if(blockPos <= stopIndex)
				{
					blockPos = dataTotleBlock;
				}

				// When the stop index lies past the sample count, nothing is written and no output
				// file exists.
				if(stopIndex >= startIndex && dataTotleBlock >= blockPos)
				{
					using(FileStream fileStream = new FileStream(strOutputFile, FileMode.Create))
					{
						// Two bytes for each sample the two loops below copy.
						int newDataByteSize = (stopIndex - startIndex + dataTotleBlock - blockPos) * 2;

						BinaryWriter binaryWriter = new BinaryWriter(fileStream);
						binaryWriter.Write(objWaveFile.Riff.RiffID);
						// The RIFF size counts what follows it: "WAVE", the fmt and data chunks and
						// the bytes after them.
						binaryWriter.Write(4 + 8 + objWaveFile.Format.FmtSize + 8 + newDataByteSize + objWaveFile.RemainData.Size);
						binaryWriter.Write(objWaveFile.Riff.RiffFormat);
						binaryWriter.Write(objWaveFile.Format.FmtID);
						binaryWriter.Write(objWaveFile.Format.FmtSize);
						binaryWriter.Write(objWaveFile.Format.FmtTag);
						binaryWriter.Write(objWaveFile.Format.Channels);
						binaryWriter.Write(objWaveFile.Format.SamplesPerSec);
						binaryWriter.Write(objWaveFile.Format.AverageBytesPerSec);
						binaryWriter.Write(objWaveFile.Format.BlockAlign);
						binaryWriter.Write(objWaveFile.Format.BitsPerSample);

						// Format bytes beyond the 16 standard ones are written as zeros, because a
						// new byte array holds zeros. A FmtSize below 16 throws here, and the
						// catch removes the output.
						byte[] tempBuffer = new byte[objWaveFile.Format.FmtSize - 16];
						binaryWriter.Write(tempBuffer);

						binaryWriter.Write(objWaveFile.Data.DataID);
						binaryWriter.Write(newDataByteSize);
						for(; startIndex < stopIndex; startIndex ++)
						{
							binaryWriter.Write(objWaveFile.Data[startIndex]);
						}
						for(; blockPos < dataTotleBlock; blockPos ++)
						{
							binaryWriter.Write(objWaveFile.Data[blockPos]);
						}

						// only one chunk, but may have more than one chunks
						for(int intIndex = 0; intIndex < objWaveFile.RemainData.Size; intIndex ++)
						{
							binaryWriter.Write(objWaveFile.RemainData[intIndex]);
						}
					}
				}
			}
			catch(Exception err)
			{
				System.Console.WriteLine("54 =" + err.ToString());
				// A delete that fails leaves no output, so the caller does not open a partial or
				// earlier file as the edited tune.
				File.Delete(strOutputFile);
				if(Global.Debug > 0)
				{
					MessageBox.Show("deleteWaveFile(string strOutputFile) : " + err.ToString());
				}
			}
		}

		/// <summary>
		/// Removes the events between the marks from each MIDI track through objAxMidifile and
		/// saves to strOutputFile. It re-times kept events so the gap across the cut is closed, and
		/// leaves events before the start untouched. The current time is printed before and after
		/// the run.
		/// </summary>
		private void deleteMidiFile(string strOutputFile)
		{
			try
			{
				System.Console.WriteLine(System.DateTime.Now);

				if(strOutputFile == string.Empty || txtBoxStartCut.Text == string.Empty || txtBoxStopCut.Text == string.Empty)
				{
					return;
				}

				//------------------------------------------------cut start pos-------------------------------------------------------//
				string tempString = txtBoxStartCut.Text.Trim();
				string[] stringTime = tempString.Split(':');
				double dblInitPos = int.Parse(stringTime[0]) * Global.MIN + double.Parse(stringTime[1]);
				//------------------------------------------------cut start pos-------------------------------------------------------//

				//------------------------------------------------cut stop pos-------------------------------------------------------//
				tempString = txtBoxStopCut.Text.Trim();
				stringTime = tempString.Split(':');
				double dblStopPos = int.Parse(stringTime[0]) * Global.MIN + double.Parse(stringTime[1]);
				//------------------------------------------------cut stop pos-------------------------------------------------------//

				if(dblInitPos == 0)
				{
					dblInitPos = 0.1;
				}

				int intTrackNo_Left;
				bool boolFindStart;
				double doubleActualTime_Block;
				for(int intTrackNo = 1; intTrackNo < midiTrack.Length; intTrackNo ++)
				{
					// intTrackNo_Left is never raised in this method, so MessageNumber is always
					// the event's own index. boolFindStart is reset for each track.
					intTrackNo_Left = 0;
					boolFindStart = false;
					if(midiTrack[intTrackNo].longNoteNo > 0)
					{
						for(int intBytePosition = 1; intBytePosition < midiTrack[intTrackNo].mMidiNote.Length; intBytePosition ++)
						{
							doubleActualTime_Block = midiTrack[intTrackNo].mMidiNote[intBytePosition].actualTime - midiTrack[intTrackNo].mMidiNote[intBytePosition].deltaTime * this.unitTime;
							// Events in [start, stop] are re-added. The first one whose gap began
							// before the start keeps that part of its gap, and the others get zero
							// delta.
							if(midiTrack[intTrackNo].mMidiNote[intBytePosition].actualTime >= dblInitPos && dblStopPos >= midiTrack[intTrackNo].mMidiNote[intBytePosition].actualTime && dblStopPos > 0)
							{
								objAxMidifile.TrackNumber = (short)intTrackNo;
								objAxMidifile.MessageNumber = intBytePosition - intTrackNo_Left;
								if(midiTrack[intTrackNo].mMidiNote[intBytePosition].byteMessage < 128 || midiTrack[intTrackNo].mMidiNote[intBytePosition].byteMessage > 159)
								{
									if(midiTrack[intTrackNo].mMidiNote[intBytePosition].actualTime < dblInitPos)
									{
										if(objAxMidifile.Time == 0)
										{
											continue;
										}
										objAxMidifile.Message = (short)midiTrack[intTrackNo].mMidiNote[intBytePosition].byteMessage;
										objAxMidifile.Data1 = (short)midiTrack[intTrackNo].mMidiNote[intBytePosition].byteData1;
										objAxMidifile.Data2 = (short)midiTrack[intTrackNo].mMidiNote[intBytePosition].byteData2;
										objAxMidifile.Time = 0;
										objAxMidifile.Action = (short)MCI_SETA.SET_ADD;
										continue;
									}
								}
									
								if(boolFindStart)
								{
									objAxMidifile.Message = (short)midiTrack[intTrackNo].mMidiNote[intBytePosition].byteMessage;
									objAxMidifile.Data1 = (short)midiTrack[intTrackNo].mMidiNote[intBytePosition].byteData1;
									objAxMidifile.Data2 = (short)midiTrack[intTrackNo].mMidiNote[intBytePosition].byteData2;
									objAxMidifile.Time = 0;
									objAxMidifile.Action = (short)MCI_SETA.SET_ADD;
								}
								if(!boolFindStart && doubleActualTime_Block < dblInitPos)
								{
									objAxMidifile.Message = (short)midiTrack[intTrackNo].mMidiNote[intBytePosition].byteMessage;
									objAxMidifile.Data1 = (short)midiTrack[intTrackNo].mMidiNote[intBytePosition].byteData1;
									objAxMidifile.Data2 = (short)midiTrack[intTrackNo].mMidiNote[intBytePosition].byteData2;
									// Example: previous event at 1.0 s, start 2.0 s and unitTime
									// 0.01 give Time (2.0 - 1.0) / 0.01 = 100.
									objAxMidifile.Time = (int)((dblInitPos - doubleActualTime_Block)/this.unitTime);
									objAxMidifile.Action = (short)MCI_SETA.SET_ADD;
									boolFindStart = true;
								}
							}
							else if(midiTrack[intTrackNo].mMidiNote[intBytePosition].actualTime >= dblInitPos && midiTrack[intTrackNo].mMidiNote[intBytePosition].actualTime > dblStopPos)
							{
								// Events after the stop are re-added. When their gap began at or
								// before the stop, only the parts of the gap outside [start, stop]
								// count toward the new delta.
								objAxMidifile.TrackNumber = (short)intTrackNo;
								objAxMidifile.MessageNumber = intBytePosition - intTrackNo_Left;

								objAxMidifile.Message = (short)midiTrack[intTrackNo].mMidiNote[intBytePosition].byteMessage;
								objAxMidifile.Data1 = (short)midiTrack[intTrackNo].mMidiNote[intBytePosition].byteData1;
								objAxMidifile.Data2 = (short)midiTrack[intTrackNo].mMidiNote[intBytePosition].byteData2;
								if(doubleActualTime_Block <= dblStopPos)
								{
									if(doubleActualTime_Block >= dblInitPos && doubleActualTime_Block <= dblStopPos)
									{
										objAxMidifile.Time = (int)((midiTrack[intTrackNo].mMidiNote[intBytePosition].actualTime - dblStopPos)/this.unitTime);
									}
									else if(doubleActualTime_Block < dblInitPos)
									{
										// Example: previous event at 1.0 s, start 2.0, stop 5.0,
										// this event at 6.0 and unitTime 0.01 give (6.0 - 5.0 +
										// 1.0) / 0.01 = 200.
										objAxMidifile.Time = (int)((midiTrack[intTrackNo].mMidiNote[intBytePosition].actualTime - dblStopPos + (dblInitPos - doubleActualTime_Block))/this.unitTime);
									}
								}
								objAxMidifile.Action = (short)MCI_SETA.SET_ADD;
							}
						}
					}
				}
				objAxMidifile.Action = (short)MCI_SETA.SET_COMMIT;
				try
				{
					if(File.Exists(strOutputFile))
					{
						File.Delete(strOutputFile);
					}
					objAxMidifile.Filename = strOutputFile;
					objAxMidifile.Action = (short)MCI_SETA.SET_SAVE;
					objAxMidifile.Action = (short)MCI_SETA.SET_COMMIT;
				}
				catch(Exception err)
				{
					System.Console.WriteLine("55 =" + err.ToString());
					// On a save failure the unedited source becomes the output, so
					// threadStartDeleteMusic opens an unchanged tune.
					File.Copy(txtBoxFile.Text, strOutputFile, true);
					if(Global.Debug > 0)
					{
						MessageBox.Show("deleteMidiFile(string strOutputFile) | 0 : " + err.ToString());
					}
				}

				System.Console.WriteLine(System.DateTime.Now);
			}
			catch(Exception err)
			{
				System.Console.WriteLine("56 =" + err.ToString());
				if(Global.Debug > 0)
				{
					MessageBox.Show("deleteMidiFile(string strOutputFile) | 1 : " + err.ToString());
				}
			}
		}
		/// <summary>
		/// Public entry to the save flow. The handler reads neither its sender nor its event
		/// arguments, so nulls are passed.
		/// </summary>
		public void saveRingTone()
		{
			btnSaveMusic_Click(null, null);
		}
		/// <summary>
		/// Stops playback and asks for a target path, stored in saveFilePath. It then runs
		/// threadStartSaveMusic behind a modal WaitingForm.
		/// </summary>
		private void btnSaveMusic_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Returns silently when txtBoxFile names no existing file.
				if(!File.Exists(txtBoxFile.Text))
				{
					return;
				}

					terminatePlayMusicThread();
					objMusicPlayer.stopMusic();

					// The play position goes back to 0 and both pictures are repainted; only Play
					// stays enabled.
					doubleCurrentPos = 0;
					this.picBoxTimeLine.Refresh();
					this.picBoxWave.Refresh();

					this.btnPlayMusic.EnableBtn = true;
					this.btnPauseMusic.EnableBtn = false;
					this.btnStopMusic.EnableBtn = false;

					FileType musicFileType = checkMusicFileType(txtBoxFile.Text);
					if(musicFileType == FileType.Default) // music file not exist
					{
						return;
					}

					SaveFileDialog saveFileDialog = new SaveFileDialog();
					saveFileDialog.RestoreDirectory = true;
					saveFileDialog.AddExtension = true;
					// After an earlier save, saveFilePath holds the full chosen file name, not
					// only a folder.
					saveFileDialog.InitialDirectory = this.saveFilePath;
					// A MIDI source gets Global.Text_Filter_MIDI with ".mid" as default. A WAV or
					// MP3 source gets its own filter, with its extension as default.
					if(musicFileType == FileType.MIDI)
					{
						saveFileDialog.Filter = Global.Text_Filter_MIDI;
						saveFileDialog.DefaultExt = ".mid";
					}
					else 
					{
						// The default is the first filter's extension; the dialog puts the chosen
						// filter's extension on a name typed without one.
						if(musicFileType == FileType.WAV)
						{
							saveFileDialog.Filter = Global.Text_Filter_WAV_MP3;
							saveFileDialog.DefaultExt = "wav";
						}
						else if(musicFileType == FileType.MP3)
						{
							saveFileDialog.Filter = Global.Text_Filter_MP3_WAV;
							saveFileDialog.DefaultExt = "mp3";
						}
					}

					if(saveFileDialog.ShowDialog() == DialogResult.OK)
					{					
						// boolChangeSavePath records whether a path was chosen. The chosen folder
						// is written to the ini file under LastOpenDir, key
						// DIYRingToneSaveLastOpenDir.
						this.boolChangeSavePath = true;
						this.saveFilePath = saveFileDialog.FileName;
						Global.ini.IniWriteValue("LastOpenDir", "DIYRingToneSaveLastOpenDir", Path.GetDirectoryName(saveFilePath));
						
						this.objWaiting = new WaitingForm();
						// Create a new calculation thread
						Thread aWaitingThread = new Thread(new ThreadStart(threadStartSaveMusic));
						aWaitingThread.Name = "SaveMusic_Thread";
						aWaitingThread.Start();

						// As in the delete flow, ShowDialog ends when the worker hides the form.
						if(aWaitingThread.IsAlive)
						{
							this.objWaiting.ShowDialog(this);
						}
					}
					else
					{
						this.boolChangeSavePath = false;
					}
			}
			catch(Exception err)
			{
				System.Console.WriteLine("57 =" + err.ToString());
				if(Global.Debug > 0)
				{
					MessageBox.Show("btnSaveMusic_Click(object sender, System.EventArgs e) : " + err.ToString());
				}
			}
		}

		/// <summary>
		/// Worker body of the save, run only while boolStartSaveMusicThread is set. It writes the
		/// current file to saveFilePath and updates the panel's edited state.
		/// </summary>
		private void threadStartSaveMusic()
		{
			if(boolStartSaveMusicThread)
			{
				try
				{
					try
					{
						FileType srcMusicType = checkMusicFileType(txtBoxFile.Text);
						FileType destMusicType = checkMusicFileType(saveFilePath);

						// Nothing is written or updated when either file type is unknown.
						if(srcMusicType != FileType.Default && destMusicType != FileType.Default)
						{
							// Same type: a plain copy that overwrites an existing target.
							// Different non-MIDI types go through convertMusicFormat. A MIDI file
							// paired with another type writes nothing.
							if(srcMusicType == destMusicType)
							{
								File.Copy(txtBoxFile.Text, saveFilePath, true);
								boolCanDisposeRingTone = false;
								boolSaveRingTone = false;
							}
							else if(srcMusicType != FileType.MIDI && destMusicType != FileType.MIDI)
							{
								convertMusicFormat(txtBoxFile.Text, saveFilePath, srcMusicType, destMusicType);
								boolCanDisposeRingTone = false;
								boolSaveRingTone = false;
							}

							// The saved name is shown on the panel's own thread.
							Library.Common.onOwnThread(this, delegate
							{
								// If the tune was edited, the star is dropped by showing and
								// storing the saved path as the original.
								if(boolMusicHasEdited == true)
								{
									boolMusicHasEdited = false;
									this.txtBoxOriginalFile.Text = saveFilePath;
									originalFilePath = this.txtBoxOriginalFile.Text;
								}
							}, true);
						}
					}
					catch(Exception err)
					{
						System.Console.WriteLine("58 =" + err.ToString());
						if(Global.Debug > 0)
						{
							MessageBox.Show("threadStartSaveMusic() : " + err.ToString());
						}
					}
				}
				finally
				{
					// Same wait-then-hide step as in the delete worker.
					while(!this.objWaiting.Visible)
					{
						Thread.Sleep(Global.WAITINGSLEEP);
					}
					this.objWaiting.Visible = false;
				}
			}
		}

		/// <summary>
		/// Sets the start mark at the current play position. It does nothing when the player
		/// reports zero duration.
		/// </summary>
		private void btnStartCut_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(objMusicPlayer.Duration == 0)
				{
					return;
				}

				// The pixel start is the current position and the pixel end is the wave's width,
				// so the highlight spans from the start to the right edge until a stop is marked.
				// musicStopLocation defaults to the full duration.
				doubleInitPos = doubleCurrentPos;
				intEndX = intStartX = (int)doubleInitPos;
				doubleStopPos = picBoxWave.Width;

				musicStopLocation = objMusicPlayer.Duration;
				musicCurrentLocation = objMusicPlayer.CurrentPosition;

				// Refresh paints synchronously, so the highlight flag is set only for that paint;
				// bitmapHightLight is cleared before it.
				boolHighLight = true;
				bitmapHightLight = null;
				this.picBoxWave.Refresh();
				boolHighLight = false;

				// This text is what the delete methods later parse, so displayTime's output must
				// split on ':' into minutes and seconds.
				txtBoxStartCut.Text = displayTime(musicCurrentLocation);
			}
			catch(Exception err)
			{
				System.Console.WriteLine("59 =" + err.ToString());
				if(Global.Debug > 0)
				{
					MessageBox.Show("btnStartCut_Click(object sender, System.EventArgs e) : " + err.ToString());
				}
			}
		}

		/// <summary>
		/// Sets the stop mark at the current play position, repaints the range from the start mark
		/// and stops playback.
		/// </summary>
		private void btnStopCut_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(objMusicPlayer.Duration == 0)
				{
					return;
				}
				doubleStopPos = doubleCurrentPos;
				intStartX = (int)doubleInitPos;
				intEndX = (int)doubleStopPos;

				musicStopLocation = objMusicPlayer.CurrentPosition;

				boolHighLight = true;
				bitmapHightLight = null;
				this.picBoxWave.Refresh();
				boolHighLight = false;

				terminatePlayMusicThread();
				objMusicPlayer.stopMusic();

				// An empty start text gets displayTime(0), so marking only a stop gives a span
				// from the beginning.
				txtBoxStopCut.Text = displayTime(musicStopLocation);
				if(txtBoxStartCut.Text == string.Empty)
				{
					txtBoxStartCut.Text = displayTime(0);
				}

				this.btnPlayMusic.EnableBtn = true;
				this.btnPauseMusic.EnableBtn = false;
				this.btnStopMusic.EnableBtn = false;
			}
			catch(Exception err)
			{
				System.Console.WriteLine("60 =" + err.ToString());
				if(Global.Debug > 0)
				{
					MessageBox.Show("btnStopCut_Click(object sender, System.EventArgs e) : " + err.ToString());
				}
			}
		}
	}
}
