using System.Threading;
using System.Windows.Forms;

namespace ALBEZO.GUI
{
	/// <summary>
	/// The synchronization context of the thread running the program's windows: work posted to it
	/// (a BackgroundWorker's completion) runs on that thread, through a control made there. Mono's
	/// WinForms context posts to the thread that made the first control (the splash's, whose loop
	/// has ended by then).
	/// </summary>
	public class ThreadSynchronizationContext : SynchronizationContext
	{
		private readonly Control _control = new Control();

		public ThreadSynchronizationContext()
		{
			_control.CreateControl();
		}

		public override void Post(SendOrPostCallback d, object state)
		{
			_control.BeginInvoke(d, state);
		}

		public override void Send(SendOrPostCallback d, object state)
		{
			_control.Invoke(d, state);
		}

		public override SynchronizationContext CreateCopy()
		{
			return this;
		}
	}
}
