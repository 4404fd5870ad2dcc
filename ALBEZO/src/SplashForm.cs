using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ALBEZO.GUI
{
	/// <summary>
	/// The older main window's splash (MainForm's Main and About): shown on its own thread, fading
	/// in over fadeIn steps, with a status line; it fades out by fadeOut per step after
	/// showSplashTimer ms, or, when that is 0, once closeAsyncSplash is called.
	/// </summary>
	public class SplashForm : Form
	{
		private static SplashForm _splash;

		private SplashControl _picture = new SplashControl();
		private Label _status = new Label();
		private double _fadeOut;

		private SplashForm(int showSplashTimer, double fadeOut, int fadeIn)
		{
			_fadeOut = fadeOut;
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			ClientSize = new Size(400, 250);
			_picture.Dock = DockStyle.Fill;
			_picture.Fade = 1.0 / fadeIn;
			_status.Dock = DockStyle.Bottom;
			Controls.Add(_picture);
			Controls.Add(_status);
			if (showSplashTimer > 0)
			{
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				timer.Interval = showSplashTimer;
				timer.Tick += delegate { timer.Stop(); FadeOut(); };
				timer.Start();
			}
		}

		public static void Showasyncsplash(int showSplashTimer, double fadeOut, int fadeIn)
		{
			ManualResetEvent shown = new ManualResetEvent(false);
			Thread thread = new Thread(delegate()
			{
				SplashForm splash = new SplashForm(showSplashTimer, fadeOut, fadeIn);
				splash.HandleCreated += delegate { _splash = splash; shown.Set(); };
				Application.Run(splash);
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.IsBackground = true;
			thread.Start();
			shown.WaitOne();
		}

		public static string StatusText
		{
			get { return _splash == null ? string.Empty : _splash._status.Text; }
			set
			{
				SplashForm splash = _splash;
				if (splash != null && !splash.IsDisposed)
					splash.BeginInvoke(new MethodInvoker(delegate { splash._status.Text = value; }));
			}
		}

		public static void closeAsyncSplash()
		{
			SplashForm splash = _splash;
			if (splash != null && !splash.IsDisposed)
				splash.BeginInvoke(new MethodInvoker(splash.FadeOut));
		}

		private void FadeOut()
		{
			_picture.Fade = -_fadeOut;
		}
	}
}
