using System;
using System.Windows.Forms;

namespace ALBEZO.GUI
{
	/// <summary>
	/// The splash picture. Once loaded it fades its form in by Fade per tick; a negative Fade
	/// fades the form out and closes it when it is gone.
	/// </summary>
	public class SplashControl : UserControl
	{
		private Timer _timer;
		private double _fade = 0.05;

		public double Fade
		{
			get { return _fade; }
			set { _fade = value; }
		}

		protected override void OnLoad(EventArgs e)
		{
			Form form = FindForm();
			if (form != null)
			{
				form.Opacity = 0;
				_timer = new Timer();
				_timer.Interval = 10;
				_timer.Tick += new EventHandler(_timer_Tick);
				_timer.Start();
			}
			base.OnLoad(e);
		}

		private void _timer_Tick(object sender, EventArgs e)
		{
			Form form = FindForm();
			if (_fade > 0)
			{
				if (form.Opacity < 1)
					form.Opacity = System.Math.Min(1, form.Opacity + _fade);
			}
			else
			{
				form.Opacity = System.Math.Max(0, form.Opacity + _fade);
				if (form.Opacity <= 0)
				{
					_timer.Stop();
					form.Close();
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _timer != null)
				_timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
