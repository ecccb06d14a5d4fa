/*
 * Handles user input on a ringtone editing panel and prepares the music it edits. Dragging across
 * the waveform picture sets a pixel range (intStartX, intEndX), which MouseUp orders and turns
 * into seconds with secondsPerPixel; openNewMusicFileProcedure sets that scale when a track is
 * loaded. Text-change handlers keep the cut, delete and send buttons in step with the text boxes
 * and the pause and sending flags. readMusicFileFormat and displayMusicFileSize share working
 * files in ringtoneStoreMusicDir, which deleteTempFiles later removes. Settings persistence,
 * drag-and-drop opening, the F1 help key and an older MIDI cut routine complete the panel.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;


using LormeVik.Library;

namespace LormeVik.RingTone
{
	public partial class RingTonePanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Tracks the drag only while boolHighLight is set, clamping the pointer to the picture, so
		/// with Width 400 a pointer at -15 stores 0 and one at 420 stores 400.
		/// </summary>
		private void picBoxWave_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if(boolHighLight)
				{
					if(e.X <0)
					{
						intEndX=0;
					}
					else if(e.X>picBoxWave.Width)
					{
						intEndX=picBoxWave.Width;
					}
					else
					{
						intEndX=e.X;
					}
					bitmapHightLight=null;
					picBoxWave.Refresh();
				} // end if (boolHighLight)
			}
			catch(Exception ex)
			{
                System.Console.WriteLine("82 ="+ex.ToString());
				if(Global.Debug>0)MessageBox.Show("picBoxWave_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) : "+ex.ToString());
			} // end try
		} // end picBoxWave_MouseMove()

		/// <summary>
		/// Ends the drag and orders the two ends so the start is never past the stop: start 300 and
		/// end 120 give 120..300, and with secondsPerPixel 0.5 that is 60 s to 150 s, shown as "1 :
		/// 00.00" and "2 : 30.00". A click without movement selects from the click to the right
		/// edge.
		/// </summary>
		private void picBoxWave_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				bitmapHightLight=null;
				picBoxWave.Refresh();
				boolHighLight=false;
				if(intStartX<intEndX)
				{
					doubleInitPos=intStartX;
					doubleStopPos=intEndX;
				}
				else if(intStartX>intEndX)
				{
					doubleInitPos=intEndX;
					doubleStopPos=intStartX;
				}
				else
				{
					doubleInitPos=intStartX;
					doubleStopPos=picBoxWave.Width;
				} // end if(intStartX<intEndX)
				// Playback position is reset to the new selection start.
				doubleCurrentPos=doubleInitPos;

				musicCurrentLocation=doubleInitPos*secondsPerPixel;
				musicStopLocation=doubleStopPos*secondsPerPixel;

				txtBoxStartCut.Text=displayTime(musicCurrentLocation);
				txtBoxStopCut.Text=displayTime(musicStopLocation);
				// Shows the player's actual position, which may differ from the selection start
				// just set.
				txtBoxTime.Text=displayTime((double)(objMusicPlayer.CurrentPosition));

				picBoxWave.Refresh();
				picBoxTimeLine.Refresh();
			}
			catch(Exception ex)
			{
                System.Console.WriteLine("83 ="+ex.ToString());
				if(Global.Debug>0)MessageBox.Show("picBoxWave_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) : "+ex.ToString());
			} // end try
		} // end picBoxWave_MouseUp()

		/// <summary>
		/// Returns true only when a drag selection exists, playback is not paused, all three time
		/// boxes hold text, and the selection is longer than one second while leaving more than one
		/// second of the track. A click is rejected here even though MouseUp turns it into a
		/// click-to-edge range.
		/// </summary>
		private Boolean checkCutDeleteCondition()  // true=合法 , false=不合法
		{
			Boolean returnValue=false;
			try
			{
				if(intStartX==intEndX) // 沒有選取
				{
					returnValue=false;
				} // end if(intStartX==intEndX) // 沒有選取
				else if( boolIsPause==false && txtBoxDuration.Text!=String.Empty 
					&& txtBoxStartCut.Text!=String.Empty && txtBoxStopCut.Text!=String.Empty
					)
				{
					try
					{
						// Parses the "m : ss.cc" text written by displayTime: "1 : 30.50" splits
						// on ':' into "1 " and " 30.50", giving 90.5 s. Text that fails to parse
						// is caught and leaves the result false.
						String strTempDuration=txtBoxDuration.Text.Trim();
						String[] strItemListDuration=strTempDuration.Split(':');
						double musicTotalTime=int.Parse(strItemListDuration[0])*60+double.Parse(strItemListDuration[1]);

						String strTempStartCut=txtBoxStartCut.Text.Trim();
						String[] strItemListStartCut=strTempStartCut.Split(':');
						double musicStartTime=int.Parse(strItemListStartCut[0])*60+double.Parse(strItemListStartCut[1]);
						
						String strTempStopCut=txtBoxStopCut.Text.Trim();
						String[] strItemListStopCut=strTempStopCut.Split(':');
						double musicStopTime=int.Parse(strItemListStopCut[0])*60+double.Parse(strItemListStopCut[1]);

						double distanceTime=musicStopTime-musicStartTime;

						// Example: total 180 s with a cut of 10 to 169.5 s gives a distance of
						// 159.5 and a remainder of 20.5, so true. A cut of 0 to 179.5 leaves only
						// 0.5 s, so false.
						if(distanceTime>1 && musicTotalTime-distanceTime>1)
						{
							returnValue=true;
						}
						else
						{
							returnValue=false;
						}
					}
					catch(Exception ex)
					{
                        System.Console.WriteLine("84 ="+ex.ToString());
						if(Global.Debug>0)MessageBox.Show("checkCutDeleteCondition() | 0 : "+ex.ToString());
					} // end try
				} // end if
			}
			catch(Exception ex)
			{
                System.Console.WriteLine("85 ="+ex.ToString());
				if(Global.Debug>0)MessageBox.Show("checkCutDeleteCondition() | 1 : "+ex.ToString());
			} // end try
			return returnValue;
		} // end checkCutDeleteCondition()

		/// <summary>
		/// Enables saving and the cut and shift buttons only when the text names an existing file.
		/// Other text leaves them in whatever state they already had.
		/// </summary>
		private void txtBoxFile_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(File.Exists(txtBoxFile.Text))
				{
					btnSaveMusic.EnableBtn=true;
					btnStartCut.EnableBtn=true;
					btnStopCut.EnableBtn=true;
					btnStartCutShiftUp.EnableBtn=true;
					btnStartCutShiftDown.EnableBtn=true;
					btnStopCutShiftUp.EnableBtn=true;
					btnStopCutShiftDown.EnableBtn=true;

					enableConfirmSendBtn();
				}
			}
			catch(Exception ex)
			{
                System.Console.WriteLine("86 ="+ex.ToString());
				if(Global.Debug>0)MessageBox.Show("txtBoxFile_TextChanged(object sender, System.EventArgs e) : "+ex.ToString());
			} // end try 
		}

		/// <summary>
		/// Cut and delete are enabled only while not paused and all three time boxes are non-empty.
		/// The stop and duration handlers repeat this test, so a change to any one box re-checks
		/// all three.
		/// </summary>
		private void txtBoxStartCut_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				if( boolIsPause==false && txtBoxDuration.Text!=String.Empty 
					&& txtBoxStartCut.Text!=String.Empty && txtBoxStopCut.Text!=String.Empty
					)
				{
					btnCutMusic.EnableBtn=true;
					btnDeleteMusic.EnableBtn=true;
				}
				else
				{
					btnCutMusic.EnableBtn=false;
					btnDeleteMusic.EnableBtn=false;
				}
			}
			catch(Exception ex)
			{
                System.Console.WriteLine("87 ="+ex.ToString());
				if(Global.Debug>0)MessageBox.Show("txtBoxStartCut_TextChanged(object sender, System.EventArgs e) : "+ex.ToString());
			} // end try 
		} // end txtBoxStartCut_TextChanged()

		/// <summary>
		/// Same test as the start-box handler.
		/// </summary>
		private void txtBoxStopCut_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				if( boolIsPause==false && txtBoxDuration.Text!=String.Empty 
					&& txtBoxStartCut.Text!=String.Empty && txtBoxStopCut.Text!=String.Empty
					)
				{
					btnCutMusic.EnableBtn=true;
					btnDeleteMusic.EnableBtn=true;
				}
				else
				{
					btnCutMusic.EnableBtn=false;
					btnDeleteMusic.EnableBtn=false;
				}
			}
			catch(Exception ex)
			{
                System.Console.WriteLine("88 ="+ex.ToString());
				if(Global.Debug>0)MessageBox.Show("txtBoxStopCut_TextChanged(object sender, System.EventArgs e) : "+ex.ToString());
			} // end try 
		} // end txtBoxStopCut_TextChanged()

		/// <summary>
		/// Same test as the start-box handler.
		/// </summary>
		private void txtBoxDuration_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				if( boolIsPause==false && txtBoxDuration.Text!=String.Empty 
					&& txtBoxStartCut.Text!=String.Empty && txtBoxStopCut.Text!=String.Empty
					)
				{
					btnCutMusic.EnableBtn=true;
					btnDeleteMusic.EnableBtn=true;
				}
				else
				{
					btnCutMusic.EnableBtn=false;
					btnDeleteMusic.EnableBtn=false;
				}
			}
			catch(Exception ex)
			{
                System.Console.WriteLine("89 ="+ex.ToString());
				if(Global.Debug>0)MessageBox.Show("txtBoxDuration_TextChanged(object sender, System.EventArgs e) : "+ex.ToString());
			} // end try 
		} // end txtBoxDuration_TextChanged()

		/// <summary>
		/// Re-checks the send button whenever the recipient text changes.
		/// </summary>
		private void txtBoxPeople_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				enableConfirmSendBtn();
			}
			catch(Exception ex)
			{
                System.Console.WriteLine("90 ="+ex.ToString());
				if(Global.Debug>0)MessageBox.Show("txtBoxPeople_TextChanged(object sender, EventArgs e) : "+ex.ToString());
			} // end try	
		} // end txtBoxPeople_TextChanged()

		/// <summary>
		/// Keeps only lowercase letters, digits, commas and control keys such as Backspace. For
		/// example, 'A', a space or ';' is dropped. Pasted text does not pass through this filter,
		/// so the Leave handler cleans the whole text.
		/// </summary>
		private void txtBoxPeople_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				if ( !char.IsLower(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != ',' && !char.IsControl(e.KeyChar) )  
				{   
					e.Handled = true;   
					 //告訴KeyPree這別理我們，這不是我們要的輸入！ 
				} // end if
			}
			catch(Exception ex)
			{
                System.Console.WriteLine("91 ="+ex.ToString());
				if(Global.Debug>0)MessageBox.Show("txtBoxPeople_KeyPress(object sender, KeyPressEventArgs e) : "+ex.ToString());
			} // end try 
		} // end txtBoxPeople_KeyPress()

		/// <summary>
		/// On leaving the box, rewrites any non-empty recipient text through
		/// Global.filterRecipientList and puts the caret at the end.
		/// </summary>
		private void txtBoxPeople_Leave(object sender, System.EventArgs e)
		{
			try
			{
				if(txtBoxPeople.Text!=String.Empty)
				{
					txtBoxPeople.Text=Global.filterRecipientList(txtBoxPeople.Text);
					txtBoxPeople.SelectionStart=txtBoxPeople.Text.Length;
				} // end if(txtBoxPeople.Text!=String.Empty)
			}
			catch(Exception ex)
			{
                System.Console.WriteLine("92 ="+ex.ToString());
				if(Global.Debug>0)MessageBox.Show("txtBoxPeople_Leave(object sender, EventArgs e) : "+ex.ToString());
			} // end try 
		} // end txtBoxPeople_Leave()
		
		/// <summary>
		/// Keeps the start and stop cut buttons in the opposite state to the play button.
		/// </summary>
		private void btnPlayMusic_EnabledChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(btnPlayMusic.EnableBtn)
				{
					btnStartCut.EnableBtn=false;
					btnStopCut.EnableBtn=false;
				}
				else
				{
					btnStartCut.EnableBtn=true;
					btnStopCut.EnableBtn=true;
				}
			}
			catch(Exception ex)
			{
                System.Console.WriteLine("93 ="+ex.ToString());
				if(Global.Debug>0)MessageBox.Show("btnPlayMusic_EnabledChanged(object sender, System.EventArgs e) : "+ex.ToString());
			} // end try 
		} // end btnPlayMusic_EnabledChanged()

		/// <summary>
		/// Stores the volume and the last open and save locations. When a path-changed flag is set,
		/// its directory is stored; otherwise the field is stored exactly as held.
		/// </summary>
		private void writeSettingINIFile()
		{
			try
			{
				Global.ini.IniWriteValue("DIYRingTone" ,"scrollBarValue", objVolumeScrollBar.Value.ToString() );
                if (boolChangeSoundPath)
                {
                    Global.ini.IniWriteValue("LastOpenDir", "DIYRingToneOpenLastOpenDir", Path.GetDirectoryName(pathSoundFile));
                }
                else
                {
                    Global.ini.IniWriteValue("LastOpenDir", "DIYRingToneOpenLastOpenDir", pathSoundFile);
                }
                if (boolChangeSavePath)
                {
                    Global.ini.IniWriteValue("LastOpenDir", "DIYRingToneSaveLastOpenDir", Path.GetDirectoryName(saveFilePath));
                }
                else
                {
                    Global.ini.IniWriteValue("LastOpenDir", "DIYRingToneSaveLastOpenDir", saveFilePath);
                }
			}
			catch(Exception ex)
			{
                System.Console.WriteLine("94 ="+ex.ToString());
				if(Global.Debug>0)MessageBox.Show("writeSettingINIFile() : "+ex.ToString());
			} // end try
		} // writeSettingINIFile()

		/// <summary>
		/// On dispose only the volume is written; the directory keys are left as they were.
		/// </summary>
		private void RingTonePanel_Disposed(object sender, System.EventArgs e)
		{
			try
			{
				Global.ini.IniWriteValue("DIYRingTone" ,"scrollBarValue", objVolumeScrollBar.Value.ToString() );
			}
			catch(Exception ex)
			{
                System.Console.WriteLine("95 ="+ex.ToString());
				if(Global.Debug>0)MessageBox.Show("RingTonePanel_Disposed(object sender, EventArgs e) : "+ex.ToString());
			} // end try
		}

		/// <summary>
		/// Only the first dropped file is considered, and its name is matched case-insensitively
		/// against the four suffixes. Other files are ignored without a message.
		/// </summary>
		private void RingTonePanel_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				if(e.Data.GetDataPresent(DataFormats.FileDrop))
				{
					String [] fileList=(String[])e.Data.GetData(DataFormats.FileDrop);

					try
					{
                        if (fileList[0].ToLower().EndsWith("mp3") || fileList[0].ToLower().EndsWith("wav") || fileList[0].ToLower().EndsWith("mid") || fileList[0].ToLower().EndsWith("midi"))
						{
							openFile(fileList[0]);
						} // end if
					}
					catch(Exception ex)
					{
                        System.Console.WriteLine("96 ="+ex.ToString());
						if(Global.Debug>0)MessageBox.Show("RingTonePanel_DragDrop(object sender, DragEventArgs e) | 96 : "+ex.ToString());
					} // end try
				} // end if(e.Data.GetDataPresent(DataFormats.FileDrop))
			}
			catch(Exception ex)
			{
                System.Console.WriteLine("97 ="+ex.ToString());
				if(Global.Debug>0)MessageBox.Show("RingTonePanel_DragDrop(object sender, DragEventArgs e) | 97 : "+ex.ToString());
			} // end try
		} // end RingTonePanel_DragDrop()

		/// <summary>
		/// Offers a copy for any dragged data; unsuitable data is filtered out only on drop.
		/// </summary>
		private void RingTonePanel_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				e.Effect = DragDropEffects.Copy;
			}
			catch(Exception ex)
			{
                System.Console.WriteLine("98 ="+ex.ToString());
				if(Global.Debug>0)MessageBox.Show("RingTonePanel_DragEnter(object sender, DragEventArgs e) : "+ex.ToString());
			} // end try
		} // end RingTonePanel_DragEnter

		private void RingTonePanel_DragLeave(object sender, System.EventArgs e)
		{
		
		} // end RingTonePanel_DragLeave

		private void RingTonePanel_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
		
		} // RingTonePanel_DragOver()
		
		/// <summary>
		/// When Global.clientLocation is 1, typing here shows WapPushMessageLabel. Nothing in this
		/// file hides it again.
		/// </summary>
		private void txtWapPushMessage_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) 
		{
			if ( Global.clientLocation == 1 )
			{
				if ( WapPushMessageLabel.Visible == false )
				{
					WapPushMessageLabel.Visible = true;
				}
			}
		}

		/// <summary>
		/// Same reveal as the KeyPress handler, triggered by the mouse entering the box.
		/// </summary>
		private void txtWapPushMessage_MouseEnter(object sender, EventArgs e)
		{
			if ( Global.clientLocation == 1 )
			{
				if ( WapPushMessageLabel.Visible == false )
				{
					WapPushMessageLabel.Visible = true;
				}
			}
		}
		
		/// <summary>
		/// Maps a file name to FileType by its lower-cased extension with the dot. "Tune.MIDI"
		/// fails the ".mid" test but matches ".midi", so it is MIDI. Names shorter than 3
		/// characters and unknown extensions give ErrorType, as does a null name through the caught
		/// exception.
		/// </summary>
		private FileType checkMusicFileType(String inputFile)
		{
			try
			{
				if(inputFile.Length<3)
				{
					return FileType.ErrorType;
				}

				inputFile=inputFile.ToLower();
				
				if(inputFile.EndsWith(".mp3"))
				{
					return FileType.MP3;
				}
				else if(inputFile.EndsWith(".wav"))
				{
					return FileType.WAV;
				}
				else if(inputFile.EndsWith(".mid"))
				{
					return FileType.MIDI;
				}
				else if(inputFile.EndsWith(".midi"))
				{
					return FileType.MIDI;
				}

				return FileType.ErrorType;
			}
			catch(Exception ex)
			{
				if(Global.Debug>0)MessageBox.Show("checkMusicFileType(string inputFile) : "+ex.ToString());
			} // end try

			return FileType.ErrorType;
		} // end checkMusicFileType

		/// <summary>
		/// Checks a file and prepares the working copies the panel uses. The result is false for
		/// ErrorType, a missing file, or a failed format check. boolDrawWaveCurve is set true when
		/// a waveform is read and false for MIDI.
		/// </summary>
		private Boolean readMusicFileFormat(FileType inputFileFormat,String strFileName)
		{
			Boolean result=false;
			try
			{
				if(inputFileFormat==FileType.ErrorType)
				{
					return false;
				} // end if
				
				if(File.Exists(strFileName)==false)
				{
					return false;
				} // end if
				
				if(inputFileFormat==FileType.MP3)
				{
					Boolean boolCheckMP3File=checkMP3File(strFileName);
					if(boolCheckMP3File)
					{
						// The MP3 waveform is read from TTTT.wav, which stays on disk until
						// deleteTempFiles removes it.
						convertMP3ToWAV(strFileName,ringtoneStoreMusicDir+"TTTT.wav");
						ReadWaveFile(ringtoneStoreMusicDir+"TTTT.wav");
						boolDrawWaveCurve=true;
						result=true;
					}
					else
					{
						result=false;
					} // end if(boolCheckMP3File)
				}
				else if(inputFileFormat==FileType.WAV)
				{
					// An empty string means the check failed. "PCM" and "MS_ADPCM" are converted
					// into TTTT0.wav, read, and then deleted. "WAV" is read in place. Any other
					// non-empty kind reads no waveform but still returns true.
					String strWaveType=checkWAVFile(strFileName);
					if(strWaveType!=String.Empty)
					{
						if(strWaveType=="PCM" || strWaveType=="MS_ADPCM")
						{
							convertPCMToWAV(strFileName,ringtoneStoreMusicDir+"TTTT0.wav",strWaveType);
							ReadWaveFile(ringtoneStoreMusicDir+"TTTT0.wav");
							boolDrawWaveCurve=true;
							File.Delete(ringtoneStoreMusicDir+"TTTT0.wav");
						} // end if
						else if(strWaveType=="WAV")
						{
							ReadWaveFile(strFileName);
							boolDrawWaveCurve=true;
						} // end if
						// Old copies are deleted so the 128 kbps TTTT_WAV.mp3 built next comes
						// from this file. displayMusicFileSize scales that file's length against
						// the same 128.
						if(File.Exists(ringtoneStoreMusicDir+"TTTT_WAV.mp3"))
						{
							File.Delete(ringtoneStoreMusicDir+"TTTT_WAV.mp3");
						} // end if
						if(File.Exists(ringtoneStoreMusicDir+"TTTT_MP3.wav"))
						{
							File.Delete(ringtoneStoreMusicDir+"TTTT_MP3.wav");
						} // end if
						Global.MP3kbps=128;
						File.Copy(strFileName,ringtoneStoreMusicDir+"TTTT_MP3.wav",true);
						convertWAVToMP3(ringtoneStoreMusicDir+"TTTT_MP3.wav",ringtoneStoreMusicDir+"TTTT_WAV.mp3");
						
						result=true;
					}
					else
					{
						result=false;
					} // end if
				}
				else if(inputFileFormat==FileType.MIDI)
				{
					Boolean chkMidifile=false;

					if(strFileName!=ringtoneStoreMusicDir+"TTTT.mid")
					{
						chkMidifile=checkMidiFile(strFileName);
					}
					else
					{
						chkMidifile=checkMidiFile(ringtoneStoreMusicDir+"TTTT.mid");
					} // end if
					
					if(chkMidifile)
					{
						boolDrawWaveCurve=false;
						result=true;
					}
					else
					{
						result=false;
					} // end if
				} // end if
				
			}
			catch(Exception ex)
			{
				if(Global.Debug>0)MessageBox.Show("readMusicFileFormat(FileType inputFileFormat, string strFileName) : "+ex.ToString());
				result=false;
			} // end try
			return result;
		} // end readMusicFileFormat()

		/// <summary>
		/// Resets the panel after objMusicPlayer has loaded a track: the selection covers the whole
		/// track, the pictures and text boxes are refreshed, and only Play is enabled.
		/// </summary>
		private void openNewMusicFileProcedure()
		{
			try
			{
				musicCurrentLocation=0;
				musicStopLocation=objMusicPlayer.Duration;

				doubleCurrentPos=doubleInitPos=0;
				doubleStopPos=picBoxWave.Width;
				
				resetWaveCurvePicture();
				resetTimeLinePicture();
				
				txtBoxFile.Text=objMusicPlayer.MusicFile;
				txtBoxFile.Refresh();
				
				txtBoxDuration.Text=displayTime(objMusicPlayer.Duration);
				txtBoxDuration.Refresh();
				
				btnPlayMusic.EnableBtn=true;
				btnPauseMusic.EnableBtn=false;
				btnStopMusic.EnableBtn=false;
			
				objVolumeScrollBar.setMusicPlayerObj(objMusicPlayer);
				// Sets the scale that MouseUp uses to turn pixels into seconds. A 120 s track on a
				// 400-pixel picture gives 0.3 s per pixel.
				secondsPerPixel=objMusicPlayer.Duration/picBoxWave.Width;					

				displayMusicFileSize(objMusicPlayer.MusicFile);
			}
			catch(Exception ex)
			{
				if(Global.Debug>0)MessageBox.Show("openNewMusicFileProcedure() : "+ex.ToString());
			} // end try		
		} // end openNewMusicFileProcedure()

		/// <summary>
		/// Estimates the output size at the bit rate typed in txtBoxMP3kbps. An MP3 is scaled from
		/// its source bit rate, a WAV from its 128 kbps MP3 copy, and a MIDI file keeps its raw
		/// length. A non-numeric rate throws, which is caught and leaves the size box unchanged.
		/// </summary>
		private void displayMusicFileSize(String musicFile)
		{
			try
			{
				uint musicSize=0;

				FileType musicType=checkMusicFileType(musicFile);
				if(musicType==FileType.MP3)
				{
						if(objMP3File!=null)
						{
							Global.MP3kbps=uint.Parse(txtBoxMP3kbps.Text);
							// Example: a target of 64, a returnBitRate of 128000 and a
							// 4,000,000-byte file give 64000/128000 × 4,000,000 = 2,000,000 bytes.
							musicSize=(uint)((Global.MP3kbps*1000d/objMP3File.returnBitRate())*new FileInfo(musicFile).Length);
						}
						else
						{
							musicSize=(uint)new FileInfo(musicFile).Length;
						} // end if
						
						txtBoxFileSize.Text=LormeVik.Library.Common.byteFormat(musicSize);
				} // end if
				else if(musicType==FileType.WAV)
				{
					// Builds the 128 kbps copy only if readMusicFileFormat has not already made
					// it.
					if(File.Exists(ringtoneStoreMusicDir+"TTTT_WAV.mp3")==false)
					{
						Global.MP3kbps=128;
						convertWAVToMP3(musicFile,ringtoneStoreMusicDir+"TTTT_WAV.mp3");
					} // end if
					musicFile=ringtoneStoreMusicDir+"TTTT_WAV.mp3";

					Global.MP3kbps=uint.Parse(txtBoxMP3kbps.Text);
					// Example: at 96 kbps a 1,000,000-byte 128 kbps copy is estimated at 750,000
					// bytes.
					musicSize=(uint)((Global.MP3kbps/128d)*new FileInfo(musicFile).Length);
					txtBoxFileSize.Text=LormeVik.Library.Common.byteFormat(musicSize);
				} // end if
				else if(musicType==FileType.MIDI)
				{
					musicSize=(uint)new FileInfo(musicFile).Length;
					txtBoxFileSize.Text=LormeVik.Library.Common.byteFormat(musicSize);
				} // end if
			}
			catch(Exception ex)
			{
				if(Global.Debug>0)MessageBox.Show("displayMusicFileSize() : "+ex.ToString());
			} // end try
		} // end displayMusicFileSize()


		/// <summary>
		/// Deletes each fixed working file that exists. If one delete throws, the rest are skipped
		/// until the next call.
		/// </summary>
		private void deleteTempFiles()
		{
			try
			{
				if(File.Exists(ringtoneStoreMusicDir+"TEMP.mp3"))
				{
					File.Delete(ringtoneStoreMusicDir+"TEMP.mp3");
				} // end if
				if(File.Exists(ringtoneStoreMusicDir+"TTTT.mp3"))
				{
					File.Delete(ringtoneStoreMusicDir+"TTTT.mp3");
				} // end if
				if(File.Exists(ringtoneStoreMusicDir+"TTTT_Bak.mp3"))
				{
					File.Delete(ringtoneStoreMusicDir+"TTTT_Bak.mp3");
				} // end if
				if(File.Exists(ringtoneStoreMusicDir+"TTTT.wav"))
				{
					File.Delete(ringtoneStoreMusicDir+"TTTT.wav");
				} // end if
				if(File.Exists(ringtoneStoreMusicDir+"TTTT0.wav"))
				{
					File.Delete(ringtoneStoreMusicDir+"TTTT0.wav");
				} // end if
				if(File.Exists(ringtoneStoreMusicDir+"TTTT.mid"))
				{
					File.Delete(ringtoneStoreMusicDir+"TTTT.mid");
				} // end if
				if(File.Exists(ringtoneStoreMusicDir+"TTTT_Bak.mid"))
				{
					File.Delete(ringtoneStoreMusicDir+"TTTT_Bak.mid");
				} // end if
				if(File.Exists(ringtoneStoreMusicDir+"ZZZZ.wav"))
				{
					File.Delete(ringtoneStoreMusicDir+"ZZZZ.wav");
				} // end if
				if(File.Exists(ringtoneStoreMusicDir+"ZZZZ.mp3"))
				{
					File.Delete(ringtoneStoreMusicDir+"ZZZZ.mp3");
				} // end if
				if(File.Exists(ringtoneStoreMusicDir+"TTTT_WAV.mp3"))
				{
					File.Delete(ringtoneStoreMusicDir+"TTTT_WAV.mp3");
				} // end if
				if(File.Exists(ringtoneStoreMusicDir+"TTTT_MP3.wav"))
				{
					File.Delete(ringtoneStoreMusicDir+"TTTT_MP3.wav");
				} // end if
			}
			catch(Exception ex)
			{
				if(Global.Debug>0)MessageBox.Show("deleteTempFiles() : "+ex.ToString());
			} // end try
		} // end deleteTempFiles()

		/// <summary>
		/// Renames the file to outputFile and back, so it ends under its own name. If outputFile
		/// already exists, the first Move throws and nothing changes. If the second Move fails, the
		/// file stays under outputFile.
		/// </summary>
		private void TouchFile(string inputFile,string outputFile)
		{
			try
			{
				if(File.Exists(inputFile))
				{
					File.Move(inputFile,outputFile);
					File.Move(outputFile,inputFile);
				} // end if
			}
			catch(Exception ex)
			{
				if(Global.Debug>0)MessageBox.Show("TouchFile(string inputFile, string outputFile) : "+ex.ToString());
			} // end try
		} // end TouchFile()

		/// <summary>
		/// Formats seconds as "m : ss.cc", clamping negatives to 0 and truncating rather than
		/// rounding. For example, 125.678 gives min 2, sec 5 and 67 hundredths, so "2 : 05.67".
		/// This is the format checkCutDeleteCondition and cutMidiFile_OldMethod parse back.
		/// </summary>
		private String displayTime(double time)
		{
			string strText=String.Empty;
			
			try
			{
				if(time<0)
				{
					time=0;
				} // end if				
				int min=(int)time/60;
				int sec=(int)time%60;
				int msec=(int)((time-(int)time)*100);
				strText=min.ToString();
				if(sec<10)
				{
					strText+=" : 0"+sec.ToString();
				}
				else
				{
					strText+=" : "+sec.ToString();
				} // end if				
				if(msec<10)
				{
					strText+=".0"+msec.ToString();
				}
				else
				{
					strText+="."+msec.ToString();
				} // end if

			}
			catch(Exception ex)
			{
				if(Global.Debug>0)MessageBox.Show("displayTime(double time) : "+ex.ToString());
			} // end try
			// An exception leaves the string empty, so a zero time is shown instead.
			if(strText==String.Empty)
			{
				strText="0 : 00.00";
			} // end if

			return strText;
		} // end displayTime()

		/// <summary>
		/// Send is enabled only while no send is in progress and both the recipient and file boxes
		/// hold text.
		/// </summary>
		public void enableConfirmSendBtn()
		{
			try
			{
				if( sendingNow==false )
				{
					if(txtBoxPeople.Text!=String.Empty && txtBoxFile.Text!=String.Empty)
					{
						btnConfirmSend.EnableBtn=true;
					}
					else
					{
						btnConfirmSend.EnableBtn=false;
					} // end if
				}
				else
				{
					btnConfirmSend.EnableBtn=false;
				} // end if
			}
			catch(Exception ex)
			{
				if(Global.Debug>0)MessageBox.Show("enableConfirmSendBtn() : "+ex.ToString());
			} // end try			
		} // end enableConfirmSendBtn()

		/// <summary>
		/// Appends a list to the recipients, adding a comma separator when text is already present.
		/// This text is not filtered until the box is left.
		/// </summary>
		public void setTxtBoxPeople(String inputList)
		{
			try
			{
				if(inputList!=String.Empty)
				{
					if(txtBoxPeople.Text!=String.Empty)
					{
						txtBoxPeople.Text+=",";
					}
					txtBoxPeople.Text+=inputList;
					txtBoxPeople.SelectionStart=txtBoxPeople.Text.Length;
				} // end if
			}
			catch(Exception ex)
			{
				if(Global.Debug>0)MessageBox.Show("setTxtBoxPeople(string inputList) : "+ex.ToString());
			} // end try			
		} // end setTxtBoxPeople

		public Boolean IsSaveRingTone
		{
			get
			{
				return boolSaveRingTone;
			}
			set
			{
				boolSaveRingTone=value;
			}
		}
		
		public Boolean CanDisposeRingTone
		{
			get
			{
				return boolCanDisposeRingTone;
			}
			set
			{
				boolCanDisposeRingTone=value;
			}
		}

		/// <summary>
		/// 0x100 and 0x104 are the Win32 key-down and system-key-down messages. F1 opens help and
		/// returns true so the key goes no further; all other keys go to the base class.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			try
			{
				if (msg.Msg == (int) 0x100 || msg.Msg == (int) 0x104)  
				{    
					if (keyData == Keys.F1)   
					{     
						popHelpLink();     
						return true;   
					}  
				}
			}
			catch
			{
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		
		private void popHelpLink()
		{
			try
			{
				// Starts the help address through the shell; any failure is swallowed.
				System.Diagnostics.Process.Start(Global.URL_HelpmenuRingtone);
			}
			catch
			{
			}
		}
		
		//----------------------------

		public void cutMidiFile_OldMethod(String strOutputFile)
		{
			// Cuts the MIDI data loaded in midiTrack to the start and stop times in the text
			// boxes, writing each change through objAxMidifile and then saving to strOutputFile.
			// It parses the same "m : ss.cc" text as checkCutDeleteCondition, and bad text throws
			// to the caller. Tracks and notes are walked from index 1.
			String strTempStartCut=txtBoxStartCut.Text.Trim();
			String[] strItemListStartCut=strTempStartCut.Split(':');
			double musicStartTime=int.Parse(strItemListStartCut[0])*60+double.Parse(strItemListStartCut[1]);
						
			String strTempStopCut=txtBoxStopCut.Text.Trim();
			String[] strItemListStopCut=strTempStopCut.Split(':');
			double musicStopTime=int.Parse(strItemListStopCut[0])*60+double.Parse(strItemListStopCut[1]);
						
			int deleteCount=0;
			double previousTime;
			double nextTime;

			int track;
			int note;
			
			for(track=1;track<midiTrack.Length;track++)
			{
				deleteCount=0;
				previousTime=0;
				nextTime=0;
				
				if(midiTrack[track].longNoteNo>0)
				{
					for(note=1;note<midiTrack[track].mMidiNote.Length;note++)
					{
						// An event is outside the cut when it is before the start, or after a
						// non-zero stop; a stop of 0 sets no upper bound.
						if(midiTrack[track].mMidiNote[note].actualTime<musicStartTime || (musicStopTime>0 && musicStopTime<midiTrack[track].mMidiNote[note].actualTime) )
						{
							// Status bytes 128–159 are MIDI note-off and note-on. Other events
							// before the start are kept and moved to time 0, so state set earlier
							// still applies at the new start. Everything else outside the cut is
							// cleared and counted.
							if( (midiTrack[track].mMidiNote[note].byteMessage<128 || midiTrack[track].mMidiNote[note].byteMessage>159)
								&& midiTrack[track].mMidiNote[note].actualTime<musicStartTime )
							{
								midiTrack[track].mMidiNote[note].lastDeltaTime=previousTime;
								objAxMidifile.TrackNumber=(short)track;
								// Subtracting deleteCount accounts for the earlier removals in
								// this track, which shift later message indices down.
								objAxMidifile.MessageNumber=note-deleteCount;
								// 與前面連起來的重複訊息，時間為0時則不要送進去
								if(objAxMidifile.Time!=0)
								{
									objAxMidifile.Message=(short)midiTrack[track].mMidiNote[note].byteMessage;
									objAxMidifile.Data1=(short)midiTrack[track].mMidiNote[note].byteData1;
									objAxMidifile.Data2=(short)midiTrack[track].mMidiNote[note].byteData2;
									objAxMidifile.Time=0;								
									objAxMidifile.Action=7;
								} // end if
							}
							else
							{
								midiTrack[track].mMidiNote[note].lastDeltaTime=previousTime;
								midiTrack[track].mMidiNote[note].strStatus="d";
								objAxMidifile.TrackNumber=(short)track;
								objAxMidifile.MessageNumber=note-deleteCount;
								objAxMidifile.Message=0;
								objAxMidifile.Data1=0;
								objAxMidifile.Data2=0;
								objAxMidifile.Time=0;
								objAxMidifile.Action=8;
								deleteCount++;
							} // end if
						}
						else
						{
							// Since previousTime only advances on kept events and starts at 0,
							// this holds when the last kept event was before the start. For a
							// start of 10, unitTime 0.01 and a first kept event at 12, its time
							// becomes (12-10)/0.01 = 200. When the start is 0 it never holds.
							if((midiTrack[track].mMidiNote[note].actualTime-previousTime)>(midiTrack[track].mMidiNote[note].actualTime-musicStartTime))
							{
								objAxMidifile.TrackNumber=(short)track;
								objAxMidifile.MessageNumber=note-deleteCount;
								objAxMidifile.Message=(short)midiTrack[track].mMidiNote[note].byteMessage;
								objAxMidifile.Data1=(short)midiTrack[track].mMidiNote[note].byteData1;
								objAxMidifile.Data2=(short)midiTrack[track].mMidiNote[note].byteData2;
								// nextTime holds the previous event's time, so an event sharing
								// that time gets 0.
								if(nextTime==midiTrack[track].mMidiNote[note].actualTime)
								{									
									objAxMidifile.Time=0;
								}
								else
								{
									objAxMidifile.Time=(int)((midiTrack[track].mMidiNote[note].actualTime-musicStartTime)/unitTime);
								} // end if
								objAxMidifile.Action=7;
							} // end if
							midiTrack[track].mMidiNote[note].lastDeltaTime=previousTime; // 不必要，留著只為以後可能需求
							previousTime=midiTrack[track].mMidiNote[note].actualTime;
						} // end if
						
						nextTime=midiTrack[track].mMidiNote[note].actualTime;
					} // end for
				} // end if
			} // end for(track=1;track<midiTrack.Length;track++)
			
			//設定動作
			objAxMidifile.Action=2;
			
			// The existing output file is removed before the new name is set and written.
			if(File.Exists(strOutputFile))
			{
				File.Delete(strOutputFile);
			}
			objAxMidifile.Filename=strOutputFile;
			objAxMidifile.Action=11;
			objAxMidifile.Action=2;
		} // end cutMidiFile_OldMethod()

		/// <summary>
		/// ErrorType is 0 and the three aliases equal it, so any test against ErrorType also
		/// matches them.
		/// </summary>
		private enum FileType : int
		{
			ErrorType=0,
			MP3=1,
			WAV=2,
			MIDI=3,
			// The other names callers use for a file that is not mp3, wav or midi.
			NotSupport=ErrorType,
			NoSupport=ErrorType,
			Default=ErrorType,
		}

		/// <summary>
		/// Laid out like the standard MIDI file header chunk: a four-character type, a length, the
		/// format, the track count and the division. As a struct, its arrays are null until
		/// assigned.
		/// </summary>
		public struct MidiFileHeader
		{
			public char[] HeaderType;
			public byte[] DataLength;
			public short FileType;
			public short CountTracks;
			public short Division;
		}
		
	} // end RingTonePanel class
} // end RingTone namespace
