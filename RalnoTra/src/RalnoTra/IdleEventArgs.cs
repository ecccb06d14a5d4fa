/*
 * Event data carrying a single idle time value, set once by the constructor and exposed only
 * through a read-only property.
 */
using System;

namespace RalnoTra
{
    public class IdleEventArgs : EventArgs
    {

        private uint m_IdleTime;
        public IdleEventArgs(uint IdleTime)
        {
            m_IdleTime = IdleTime;
        }
        public uint IdleTime
        {
            get
            {
                return m_IdleTime;
            }
        }
	}

}
