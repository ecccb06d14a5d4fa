using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using LormeVik.Library;

using System.Windows.Forms.Design;

namespace LormeVik.RingTone
{
	/// <summary>
	/// Panel hosting the MIDI player control.
	/// </summary>
	public class midiPanel : System.Windows.Forms.UserControl
	{
		private AxMidifileLib.AxMidifile axMidifile1;
		private System.ComponentModel.Container components = null;

		public midiPanel()
		{
			// If the MIDI ActiveX control cannot be loaded, the error is only logged and the panel
			// is still created.
			try
			{
				// This call is required by the Windows.Forms Designer.
				InitializeComponent();
			}
			catch (Exception ex)
			{
				Common.log(ex.ToString());
				Console.WriteLine("Cannot load midi component = " + ex.ToString());
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(midiPanel));
			this.axMidifile1 = new AxMidifileLib.AxMidifile();
			((System.ComponentModel.ISupportInitialize)(this.axMidifile1)).BeginInit();
			this.SuspendLayout();
			// 
			// axMidifile1
			// 
			this.axMidifile1.Location = new System.Drawing.Point(0, 0);
			this.axMidifile1.Name = "axMidifile1";
			this.axMidifile1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axMidifile1.OcxState")));
			this.axMidifile1.Size = new System.Drawing.Size(32, 32);
			this.axMidifile1.TabIndex = 0;
			this.BackColor = Color.Red;
			// 
			// midiPanel
			// 
			this.Controls.Add(this.axMidifile1);
			this.Name = "midiPanel";
			this.Size = new System.Drawing.Size(32, 32);
			((System.ComponentModel.ISupportInitialize)(this.axMidifile1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region ringtone functions
		/// <summary>
		/// After a failed load this can return null or a control that was never initialized.
		/// </summary>
		public AxMidifileLib.AxMidifile getAxMidifile()
		{
			return this.axMidifile1;
		}
		#endregion
	}
}
