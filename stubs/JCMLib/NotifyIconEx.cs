// Stand-in for the absent JCMLib assembly: NotifyIconEx, the tray icon of an application
// context, on the plain WinForms NotifyIcon. It goes away when the context's thread exits.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JCMLib
{
    /// <summary>
    /// Wraps a WinForms NotifyIcon, re-raising Click and DoubleClick with this wrapper, not the
    /// inner icon, as sender; Dispose hides the icon first.
    /// </summary>
    public class NotifyIconEx : IDisposable
    {
        private readonly NotifyIcon _icon = new NotifyIcon();

        public event EventHandler Click;
        public event EventHandler DoubleClick;

        public NotifyIconEx(ApplicationContext owner)
        {
            _icon.Click += delegate(object sender, EventArgs e) { if (Click != null) Click(this, e); };
            _icon.DoubleClick += delegate(object sender, EventArgs e) { if (DoubleClick != null) DoubleClick(this, e); };
            if (owner != null)
                owner.ThreadExit += delegate { Dispose(); };
        }

        public string Text
        {
            get { return _icon.Text; }
            set { _icon.Text = value; }
        }

        public Icon Icon
        {
            get { return _icon.Icon; }
            set { _icon.Icon = value; }
        }

        public ContextMenu ContextMenu
        {
            get { return _icon.ContextMenu; }
            set { _icon.ContextMenu = value; }
        }

        public bool Visible
        {
            get { return _icon.Visible; }
            set { _icon.Visible = value; }
        }

        public void Dispose()
        {
            _icon.Visible = false;
            _icon.Dispose();
        }
    }
}
