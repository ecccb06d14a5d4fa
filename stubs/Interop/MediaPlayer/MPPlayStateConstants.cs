// Stands in for the type library of the legacy Windows Media Player 6.4 control (MediaPlayer, msdxm.ocx):
// the play states AxMediaPlayer.AxMediaPlayer reports.
namespace MediaPlayer
{
	public enum MPPlayStateConstants
	{
		mpStopped = 0,
		mpPaused = 1,
		mpPlaying = 2,
		mpWaiting = 3,
		mpScanForward = 4,
		mpScanReverse = 5,
		mpClosed = 6
	}
}
