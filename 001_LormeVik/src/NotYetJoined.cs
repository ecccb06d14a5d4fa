// Declarations of the classes of areas that have not joined the build yet, with only the members
// that joined code calls. Each area's issue deletes its part here when it brings the real classes in.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer
{
	public class MelrerelMusicPlayerPanel : UserControl
	{
		public int NumOfFile { get { return 0; } }
		public int CurrentPlayNum { get { return 0; } }
		public bool IsPlaying() { return false; }
		public bool IsPaused() { return false; }
		public bool IsStoped() { return true; }
		public void PlaySelectMusic(int selectNum) { }
		public void setVolumeFromScrollBar(int scrollbarValue) { }
		public void dragAndDrop(string[] inputFileName) { }
		public void rightClickM3UFile(string m3uFilename) { }
	}
}

namespace LormeVik.HomePanel
{
	public class HomePanel : UserControl
	{
		public void setEnable(bool enable) { }
	}
}

namespace LormeVik.Setting
{
	public class SettingDialog : Form
	{
		public void mp3CoolToggleButton_Click(object sender, EventArgs e) { }
	}
}

namespace LormeVik.AboutBox
{
	public class AboutBoxDialog : Form
	{
	}
}

namespace LormeVik.BillingHistory.Dialog
{
	public class BillingForm : Form
	{
		public BillingForm(Global.BillingFormState state) { }
	}
}

namespace LormeVik.Dialogs.PasswordRequest
{
	public class PasswordRequestDialog : Form
	{
	}
}

namespace LormeVik.Scheduler
{
	public class ScheduleForm : Form
	{
	}
}

namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util { }
namespace LormeVik.Scheduler.Dialog { }
namespace LormeVik.HomePanel.HomePanelPicture { }
