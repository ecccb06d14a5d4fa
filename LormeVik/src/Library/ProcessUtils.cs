using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace LormeVik.Library
{
	/// <summary>
	/// Keeps one running copy of the program per user. The first copy holds a locked file in
	/// the temp folder for its whole life; a later copy leaves its window caption and argument
	/// in a command file beside it, which the first copy picks up and hands to that window as
	/// a WM_COPYDATA message.
	/// </summary>
	public class ProcessUtils
	{
		private static FileStream lockFile;
		private static System.Threading.Timer commandTimer;
		private static string commandFileName;

		private delegate void CommandHandler(Form form, string arg);

		/// <summary>
		/// True when another copy of the program is running; otherwise this copy becomes the
		/// running one.
		/// </summary>
		public static bool ThisProcessIsAlreadyRunning(string name)
		{
			try
			{
				string baseName = Path.Combine(Path.GetTempPath(), name + "." + Environment.UserName);
				commandFileName = baseName + ".command";
				FileStream fs = new FileStream(baseName + ".lock", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
				try
				{
					fs.Lock(0, 1);
				}
				catch(IOException)
				{
					fs.Close();
					return true;
				}
				lockFile = fs;
				if(File.Exists(commandFileName))
				{
					File.Delete(commandFileName);
				}
				commandTimer = new System.Threading.Timer(new TimerCallback(checkCommand), null, 1000, 1000);
			}
			catch(Exception exp)
			{
				if(Global.Debug > 0)
				{
					MessageBox.Show("ThisProcessIsAlreadyRunning: " + exp.ToString());
				}
			}
			return false;
		}

		/// <summary>
		/// Asks the running copy to bring its window with this caption to the front and to
		/// open arg (null for none).
		/// </summary>
		public static void SetFocusToPreviousInstance(string windowCaption, string arg)
		{
			try
			{
				string tempName = commandFileName + "." + System.Diagnostics.Process.GetCurrentProcess().Id;
				using(StreamWriter sw = new StreamWriter(tempName, false, Encoding.UTF8))
				{
					sw.WriteLine(windowCaption);
					if(arg != null)
					{
						sw.WriteLine(arg);
					}
				}
				if(File.Exists(commandFileName))
				{
					File.Delete(commandFileName);
				}
				File.Move(tempName, commandFileName);
			}
			catch(Exception exp)
			{
				if(Global.Debug > 0)
				{
					MessageBox.Show("SetFocusToPreviousInstance: " + exp.ToString());
				}
			}
		}

		private static void checkCommand(object state)
		{
			try
			{
				if(!File.Exists(commandFileName))
				{
					return;
				}
				string[] lines = File.ReadAllLines(commandFileName, Encoding.UTF8);
				if(lines.Length == 0)
				{
					return;
				}
				foreach(Form form in Application.OpenForms)
				{
					if(form.Text == lines[0] && form.IsHandleCreated)
					{
						File.Delete(commandFileName);
						form.BeginInvoke(new CommandHandler(showCommand), new object[] {form, lines.Length > 1 ? lines[1] : null});
						return;
					}
				}
			}
			catch(Exception exp)
			{
				if(Global.Debug > 0)
				{
					MessageBox.Show("checkCommand: " + exp.ToString());
				}
			}
		}

		private static void showCommand(Form form, string arg)
		{
			try
			{
				if(form.WindowState == FormWindowState.Minimized)
				{
					form.WindowState = FormWindowState.Normal;
				}
				form.Visible = true;
				form.Activate();
				if(arg == null)
				{
					return;
				}

				AppMessager.COPYDATASTRUCT cds = new AppMessager.COPYDATASTRUCT();
				cds.cbData = (arg.Length + 1) * 2;
				cds.lpData = Marshal.StringToHGlobalUni(arg);
				IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(AppMessager.COPYDATASTRUCT)));
				try
				{
					Marshal.StructureToPtr(cds, lParam, false);
					Message m = Message.Create(form.Handle, (int)WindowMessage.WM_COPYDATA, IntPtr.Zero, lParam);
					typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] {m});
				}
				finally
				{
					Marshal.FreeHGlobal(cds.lpData);
					Marshal.FreeHGlobal(lParam);
				}
			}
			catch(Exception exp)
			{
				if(Global.Debug > 0)
				{
					MessageBox.Show("showCommand: " + exp.ToString());
				}
			}
		}
	}
}
