using System.Drawing;
using System.Windows.Forms;
using ALBEZO.Common;

namespace ALBEZO.Controls
{
    /// <summary>
    /// A small window with a "please wait" text, shown while the program works; one for the
    /// whole program.
    /// </summary>
    public static class BusySplash
    {
        private static Form _splashForm;
        private static Label _label;

        public static Form SplashForm
        {
            get
            {
                if (_splashForm == null)
                {
                    _label = new Label();
                    _label.Dock = DockStyle.Fill;
                    _label.TextAlign = ContentAlignment.MiddleCenter;
                    _splashForm = new Form();
                    _splashForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                    _splashForm.ControlBox = false;
                    _splashForm.ShowInTaskbar = false;
                    _splashForm.TopMost = true;
                    _splashForm.StartPosition = FormStartPosition.CenterScreen;
                    _splashForm.ClientSize = new Size(260, 60);
                    _splashForm.Text = ApplicationInfo.ALBEZO;
                    _splashForm.Controls.Add(_label);
                }
                return _splashForm;
            }
        }

        /// <summary>
        /// Shows the text and paints it at once, for work that holds the window's thread.
        /// </summary>
        public static void Show(string text)
        {
            DoWork(text);
            SplashForm.Refresh();
        }

        /// <summary>
        /// Shows the text while a background worker runs.
        /// </summary>
        public static void DoWork(string text)
        {
            SplashForm.Show();
            _label.Text = text;
        }

        public static void Hide()
        {
            SplashForm.Hide();
        }
    }
}
