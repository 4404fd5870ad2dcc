using System;
using System.IO;
using System.Windows.Forms;

using ALBEZO.Common;
using ALBEZO.Localization;

namespace ALBEZO.Plugins
{
	public delegate void FileFindedEventHandler(string filePath);

	/// <summary>
	/// The modal search of the restore and import dialogs: once shown, it looks in StartPath (and
	/// its subfolders when UseRecursion is set) for the files matching SearchMask, raises
	/// FileFinded for each but the current database (CurrentDBPath), and closes.
	/// </summary>
	public class ProgressWindow : Form
	{
		private Label _lbSearch;
		private ProgressBar _progressBar;
		private string _startPath = string.Empty;
		private string _searchMask = "*.*";
		private bool _useRecursion = false;
		private string _currentDBPath = string.Empty;

		public event FileFindedEventHandler FileFinded;

		public ProgressWindow()
		{
			InitializeComponent();
			Text = ApplicationInfo.ALBEZO;
			_lbSearch.Text = GetString("Searching");
		}

		public string StartPath
		{
			get { return _startPath; }
			set { _startPath = value; }
		}

		public string SearchMask
		{
			get { return _searchMask; }
			set { _searchMask = value; }
		}

		public bool UseRecursion
		{
			get { return _useRecursion; }
			set { _useRecursion = value; }
		}

		public string CurrentDBPath
		{
			get { return _currentDBPath; }
			set { _currentDBPath = value; }
		}

		private static string GetString(string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetString(typeof(ProgressWindow), name);
		}

		private void InitializeComponent()
		{
			this._lbSearch = new System.Windows.Forms.Label();
			this._progressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// _lbSearch
			// 
			this._lbSearch.AutoEllipsis = true;
			this._lbSearch.Location = new System.Drawing.Point(16, 16);
			this._lbSearch.Name = "_lbSearch";
			this._lbSearch.Size = new System.Drawing.Size(368, 32);
			// 
			// _progressBar
			// 
			this._progressBar.Location = new System.Drawing.Point(16, 56);
			this._progressBar.Name = "_progressBar";
			this._progressBar.Size = new System.Drawing.Size(368, 20);
			this._progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			// 
			// ProgressWindow
			// 
			this.ClientSize = new System.Drawing.Size(400, 96);
			this.Controls.Add(this._lbSearch);
			this.Controls.Add(this._progressBar);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ProgressWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The search starts once the window runs modally (posted, so that its Close ends the
		/// dialog).
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			BeginInvoke(new MethodInvoker(Search));
		}

		private void Search()
		{
			SearchOption option = UseRecursion ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
			foreach (string file in Directory.GetFiles(StartPath, SearchMask, option))
			{
				if (string.Compare(Path.GetFullPath(file), Path.GetFullPath(CurrentDBPath), true) == 0)
					continue;
				_lbSearch.Text = file;
				_lbSearch.Refresh();
				if (FileFinded != null)
					FileFinded(file);
			}
			Close();
		}
	}
}
