using System;
using System.Windows.Threading;

namespace RenmeVio.ALBEZO.Timer.Components
{
    /// <summary>
    /// Counts the seconds of the running entry. While counting, Duration is the time since
    /// TimeStart, renewed every second on the UI thread, when TimeChanged is raised. Setting
    /// Duration while counting moves TimeStart so that counting goes on from the new value;
    /// StartCount goes on from the Duration held.
    /// </summary>
    public class TimeCounter
    {
        private readonly DispatcherTimer timer = new DispatcherTimer();
        private int duration;

        public event EventHandler TimeChanged;

        public TimeCounter()
        {
            this.timer.Interval = TimeSpan.FromSeconds(1);
            this.timer.Tick += this.timer_Tick;
        }

        public bool IsStarted { get; private set; }

        public DateTime TimeStart { get; set; }

        public DateTime TimeStop { get; private set; }

        /// <summary>
        /// Seconds counted.
        /// </summary>
        public int Duration
        {
            get { return this.duration; }
            set
            {
                this.duration = value;
                if (this.IsStarted)
                {
                    this.TimeStart = DateTime.Now.AddSeconds(-value);
                }
            }
        }

        public void StartCount()
        {
            if (!this.IsStarted)
            {
                this.TimeStart = DateTime.Now.AddSeconds(-this.duration);
                this.IsStarted = true;
                this.timer.Start();
            }
        }

        public void StopCount()
        {
            this.TimeStop = DateTime.Now;
            if (this.IsStarted)
            {
                this.timer.Stop();
                this.IsStarted = false;
                this.duration = (int)(this.TimeStop - this.TimeStart).TotalSeconds;
            }
        }

        public TimeSpan ConvertToTimeSpan()
        {
            return new TimeSpan(0, 0, this.duration);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            this.duration = (int)(DateTime.Now - this.TimeStart).TotalSeconds;
            if (this.TimeChanged != null)
            {
                this.TimeChanged(this, EventArgs.Empty);
            }
        }
    }
}
