using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RalnoTra
{
    /// <summary>
    /// Handles the Idle event; e.IdleTime is the time since the last input in milliseconds.
    /// </summary>
    public delegate void IdleEventHandler(object sender, IdleEventArgs e);

    /// <summary>
    /// Handles the IdleStart event.
    /// </summary>
    public delegate void IdleStartEventHandler(object sender);

    /// <summary>
    /// Watches the time since the last keyboard or mouse input of the user. When it reaches
    /// IdleTriggerTime, IdleStart is raised once, then Idle with the idle time at every check
    /// until there is input again.
    /// </summary>
    public class RalnoTraControl : Component
    {
        private const int checkInterval = 1000;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer checkTimer;
        private int m_IdleTriggerTime = 300000;
        private bool m_IsIdle = false;

        public event IdleEventHandler Idle;
        public event IdleStartEventHandler IdleStart;

        public RalnoTraControl()
        {
            InitializeComponent();
        }

        public RalnoTraControl(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// Milliseconds without input after which the user counts as idle.
        /// </summary>
        public int IdleTriggerTime
        {
            get
            {
                return m_IdleTriggerTime;
            }
            set
            {
                m_IdleTriggerTime = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.checkTimer = new System.Windows.Forms.Timer(this.components);
            this.checkTimer.Interval = checkInterval;
            this.checkTimer.Tick += new System.EventHandler(this.checkTimer_Tick);
            this.checkTimer.Enabled = true;
        }
        #endregion

        /// <summary>
        /// Milliseconds since the last input; 0 when the system cannot tell.
        /// </summary>
        private unsafe uint getIdleTime()
        {
            tagLASTINPUTINFO info;
            info.cbSize = (uint)sizeof(tagLASTINPUTINFO);
            info.dwTime = 0;
            if (Module.GetLastInputInfo(&info) == 0)
            {
                return 0;
            }
            return unchecked(Module.GetTickCount() - info.dwTime);
        }

        private void checkTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                uint idleTime = getIdleTime();
                if (idleTime < (uint)m_IdleTriggerTime)
                {
                    m_IsIdle = false;
                    return;
                }
                if (!m_IsIdle)
                {
                    m_IsIdle = true;
                    if (IdleStart != null)
                    {
                        IdleStart(this);
                    }
                }
                if (Idle != null)
                {
                    Idle(this, new IdleEventArgs(idleTime));
                }
            }
            catch (Exception exp)
            {
                // Stopped so that a failing check does not repeat every second.
                this.checkTimer.Stop();
                if (LormeVik.Global.Debug > 0)
                {
                    MessageBox.Show("checkTimer_Tick: " + exp.ToString());
                }
            }
        }
    }
}
