using System;
using System.Runtime.InteropServices;

namespace RenmeVio.ALBEZO.Timer.Components
{
    /// <summary>
    /// Watches how long the computer has had no keyboard or mouse input (GetLastInputInfo of
    /// Windows). CheckIdleTime, asked on each tick of the running timer, tells once when input
    /// comes back after an idle stretch of at least the given length, and keeps that stretch in
    /// LastSignificantIdleTime.
    /// </summary>
    public class IdleTimeCounter
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct LASTINPUTINFO
        {
            public uint cbSize;
            public uint dwTime;
        }

        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        private bool isMonitoring;
        private long idleStretch;

        /// <summary>
        /// Milliseconds of the last idle stretch that CheckIdleTime reported.
        /// </summary>
        public long LastSignificantIdleTime { get; private set; }

        public void StartIdleMonitoring()
        {
            this.idleStretch = 0;
            this.isMonitoring = true;
        }

        public void StopIdleMonitoring()
        {
            this.isMonitoring = false;
        }

        /// <param name="significantIdleTime">Milliseconds.</param>
        public bool CheckIdleTime(int significantIdleTime)
        {
            if (!this.isMonitoring)
            {
                return false;
            }

            long idle = GetIdleTime();
            long stretch = this.idleStretch;
            this.idleStretch = idle;
            // Still idle since the last check: the stretch goes on.
            if (idle >= stretch || stretch < significantIdleTime)
            {
                return false;
            }

            this.LastSignificantIdleTime = stretch;
            return true;
        }

        private static long GetIdleTime()
        {
            LASTINPUTINFO info = new LASTINPUTINFO();
            info.cbSize = (uint)Marshal.SizeOf(info);
            GetLastInputInfo(ref info);
            return unchecked((uint)Environment.TickCount - info.dwTime);
        }
    }
}
