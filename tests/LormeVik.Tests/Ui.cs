using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

namespace LormeVik.Tests
{
	/// <summary>
	/// Reaches the program's private handlers and records the dialogs they open, closing each one.
	/// </summary>
	public static class Ui
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		static Ui()
		{
			// The program's workers set texts and buttons while a window's loop paints, and libgdiplus can then
			// fail a paint. With no handler, Mono takes that for an error of the program and closes every window;
			// the tests check what the jobs leave.
			Application.ThreadException += delegate { };
		}

		public static object Get(object o, string name)
		{
			return o.GetType().GetField(name, All).GetValue(o);
		}

		public static void Set(object o, string name, object value)
		{
			o.GetType().GetField(name, All).SetValue(o, value);
		}

		public static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, All).Invoke(o, args);
		}

		/// <summary>
		/// Copies a folder shipped with the program (content, smiley, template, user) from the test's output to the
		/// program's folder, where the program reads it.
		/// </summary>
		public static void Shipped(string folder)
		{
			copy(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder), System.IO.Path.Combine(Application.StartupPath, folder));
		}

		static void copy(string from, string to)
		{
			System.IO.Directory.CreateDirectory(to);
			foreach (string file in System.IO.Directory.GetFiles(from))
				System.IO.File.Copy(file, System.IO.Path.Combine(to, System.IO.Path.GetFileName(file)), true);
			foreach (string dir in System.IO.Directory.GetDirectories(from))
				copy(dir, System.IO.Path.Combine(to, System.IO.Path.GetFileName(dir)));
		}

		/// <summary>
		/// A copy of the open forms, taken again when a form of another thread opened meanwhile.
		/// </summary>
		public static ArrayList OpenForms()
		{
			while (true)
			{
				try
				{
					return new ArrayList(Application.OpenForms);
				}
				catch (ArgumentException)
				{
				}
			}
		}

		/// <summary>
		/// Whether a thread of the name runs in this process: Mono names the system's thread after the managed one,
		/// cut to the 15 characters that Linux keeps.
		/// </summary>
		public static bool Running(string thread)
		{
			if (thread.Length > 15)
				thread = thread.Substring(0, 15);
			foreach (string task in System.IO.Directory.GetDirectories("/proc/self/task"))
			{
				try
				{
					if (System.IO.File.ReadAllText(System.IO.Path.Combine(task, "comm")).Trim() == thread)
						return true;
				}
				catch (System.IO.IOException)
				{
					// It ended meanwhile.
				}
			}
			return false;
		}

		static string text(Form f, string label)
		{
			if (label != null)
				return ((Label)Get(f, label)).Text;
			return f.GetType().Name == "MessageBoxForm" ? (string)Get(f, "msgbox_text") : f.GetType().Name;
		}

		/// <summary>
		/// Runs the send, then pumps this thread's messages until no thread of the name runs and what it left for this
		/// thread is done. Each dialog that opens meanwhile is recorded by its label named, else by its message or its
		/// type, and closed; one that opens on another thread than this one (the panel's) is recorded as such.
		/// </summary>
		public static ArrayList WorkerDialogs(Action send, string thread, string label = null)
		{
			ArrayList texts = ArrayList.Synchronized(new ArrayList());
			ArrayList closed = new ArrayList();
			bool running = true;
			Dialogs(delegate
			{
				send();
				for (DateTime until = DateTime.Now.AddMinutes(1); running && DateTime.Now < until; System.Threading.Thread.Sleep(100))
				{
					running = Running(thread);
					foreach (Form f in OpenForms())
					{
						if (f.InvokeRequired && f.Modal && f.IsHandleCreated && !closed.Contains(f))
						{
							closed.Add(f);
							texts.Add("on its own thread: " + text(f, label));
							f.BeginInvoke(new MethodInvoker(f.Close));
						}
					}
					Application.DoEvents();
				}
			}, delegate(Form d)
			{
				texts.Add(text(d, label));
				d.Close();
			});
			if (running)
				throw new Xunit.Sdk.XunitException("The thread " + thread + " still ran a minute after the send.");
			return texts;
		}

		public delegate void Answer(Form dialog);

		/// <summary>
		/// Types the path into Mono's open/save dialog and presses its Open/Save button.
		/// </summary>
		public static void AnswerFileDialog(Form dialog, string path)
		{
			const BindingFlags Fields = BindingFlags.Instance | BindingFlags.NonPublic;
			FileDialog owner = (FileDialog)typeof(CommonDialog).GetNestedType("DialogForm", Fields).GetField("owner", Fields).GetValue(dialog);
			// Mono's dialog makes thumbnails of the folder's pictures on a thread that holds a lock while it invokes
			// the window, and closing the dialog takes that lock: closed at once, the two wait for each other. The
			// thread is told to stop and given time to leave its last invoke.
			object view = typeof(FileDialog).GetField("mwfFileView", Fields).GetValue(owner);
			object thumbnails = view.GetType().GetField("thumbCreator", Fields).GetValue(view);
			if (thumbnails != null)
				thumbnails.GetType().GetField("stopped", Fields).SetValue(thumbnails, true);
			for (DateTime until = DateTime.Now.AddMilliseconds(500); DateTime.Now < until; System.Threading.Thread.Sleep(20))
				Application.DoEvents();
			((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Fields).GetValue(owner)).Text = path;
			((Button)typeof(FileDialog).GetField("openSaveButton", Fields).GetValue(owner)).PerformClick();
		}

		/// <summary>
		/// A new main window whose start-up logo has ended: the logo runs a message loop on its own thread that
		/// shares the X connection and draws with GDI+ for 15 seconds, which the test's own windows and pictures
		/// must not meet (a scrolling text box can wait forever for its expose event, GDI+ can fail).
		/// </summary>
		public static LormeVik.MainForm.MainForm MainWindow()
		{
			LormeVik.MainForm.MainForm form = new LormeVik.MainForm.MainForm();
			System.Threading.Thread logo = (System.Threading.Thread)Get(form, "StartingLogoThread");
			Form splash = (Form)Get(form, "startingLogo");
			DateTime until = DateTime.Now.AddSeconds(20);
			while (logo.IsAlive && DateTime.Now < until)
			{
				try
				{
					if (splash.IsHandleCreated && !splash.IsDisposed)
						splash.BeginInvoke(new MethodInvoker(splash.Dispose));
				}
				catch (Exception)
				{
				}
				System.Threading.Thread.Sleep(100);
			}
			return form;
		}

		/// <summary>
		/// Runs the action; every form that opens meanwhile is recorded by type name and closed.
		/// </summary>
		public static ArrayList Dialogs(Action action)
		{
			return Dialogs(action, delegate(Form f) { f.Close(); });
		}

		/// <summary>
		/// Hands each modal form of this thread not yet seen to answer, from the form's own message loop.
		/// </summary>
		static void lookForDialogs(ArrayList handled, ArrayList seen, ArrayList faults, Answer answer)
		{
			foreach (Form f in OpenForms())
			{
				if (!f.InvokeRequired && f.Modal && !handled.Contains(f))
				{
					handled.Add(f);
					seen.Add(f.GetType().Name);
					Form dialog = f;
					// Mono drops what a delegate begun on a form throws: the failure is kept and the dialog closed.
					f.BeginInvoke(new MethodInvoker(delegate
					{
						try
						{
							answer(dialog);
						}
						catch (Exception e)
						{
							faults.Add(dialog.GetType().Name + ": " + e.Message);
							dialog.Close();
						}
					}));
				}
			}
		}

		/// <summary>
		/// Runs the action; every modal form that this thread opens meanwhile is recorded and handed to answer,
		/// which must end it; the answer may open further dialogs. An answer that fails, or a dialog still open a
		/// minute after it opened, is closed and fails the call with its message.
		/// </summary>
		public static ArrayList Dialogs(Action action, Answer answer)
		{
			ArrayList seen = new ArrayList();
			Hashtable opened = Hashtable.Synchronized(new Hashtable());
			ArrayList handled = ArrayList.Synchronized(new ArrayList());
			ArrayList faults = ArrayList.Synchronized(new ArrayList());
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				// Mono never ticks a timer again once its tick has thrown: a failure here is kept instead.
				try
				{
					lookForDialogs(handled, seen, faults, answer);
				}
				catch (Exception e)
				{
					faults.Add("Looking for dialogs: " + e.Message);
				}
			};
			// A thread of the pool closes a dialog of this thread that is still open after a minute, answered or not.
			System.Threading.Thread self = System.Threading.Thread.CurrentThread;
			FieldInfo creator = typeof(Control).GetField("creator_thread", All);
			System.Threading.Timer watch = new System.Threading.Timer(delegate
			{
				foreach (Form f in OpenForms())
				{
					if (creator.GetValue(f) != self || !f.Modal || f.IsDisposed)
						continue;
					if (!opened.Contains(f))
						opened[f] = DateTime.Now;
					else if (DateTime.Now - (DateTime)opened[f] > TimeSpan.FromMinutes(1))
					{
						faults.Add(f.GetType().Name + " was left open");
						opened[f] = DateTime.MaxValue.AddYears(-1);
						Form dialog = f;
						try
						{
							f.BeginInvoke(new MethodInvoker(dialog.Close));
						}
						catch (InvalidOperationException)
						{
							// Its window went away meanwhile.
						}
					}
				}
			}, null, 1000, 1000);
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Dispose();
				watch.Dispose();
			}
			if (faults.Count > 0)
				throw new Xunit.Sdk.XunitException(string.Join("\n", (string[])faults.ToArray(typeof(string))));
			return seen;
		}
	}
}
