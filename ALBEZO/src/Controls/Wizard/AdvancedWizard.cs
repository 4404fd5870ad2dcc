using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ALBEZO.Controls.Wizard
{
	public delegate void PageChangedEventHandler(object sender, PageChangedEventArgs e);
	public delegate void WizardEventHandler(object sender, WizardEventArgs e);

	public enum ButtonLayoutKind
	{
		Default,
		RightAndLeft,
		NoLines,
		DefaultLayout = Default,
		RightAligned
	}

	/// <summary>
	/// Event data for Next: the page shown, the page asked for; a handler that sets
	/// AllowPageChange to false keeps the page shown.
	/// </summary>
	public class WizardEventArgs : EventArgs
	{
		public WizardEventArgs(int currentTabIndex, int newTabIndex)
		{
			CurrentTabIndex = currentTabIndex;
			NewTabIndex = newTabIndex;
			AllowPageChange = true;
		}

		public int CurrentTabIndex { get; private set; }
		public int NewTabIndex { get; private set; }
		public bool AllowPageChange { get; set; }
	}

	/// <summary>
	/// The pages of a wizard in the order they are shown.
	/// </summary>
	public class WizardPagesCollection : CollectionBase
	{
		public void Add(WizardPage page)
		{
			List.Add(page);
		}

		public WizardPage this[int index]
		{
			get { return (WizardPage)List[index]; }
		}

		public int IndexOf(WizardPage page)
		{
			return List.IndexOf(page);
		}
	}

	/// <summary>
	/// A wizard: one page shown at a time above a row of Back, Next, Finish, Cancel and Help
	/// buttons. Moving between pages raises PageChanged; Finish and Cancel raise their events.
	/// </summary>
	public class AdvancedWizard : UserControl
	{
		private readonly WizardPagesCollection _pages = new WizardPagesCollection();
		private readonly FlowLayoutPanel _buttonPanel = new FlowLayoutPanel();
		private readonly Button _btnBack = new Button();
		private readonly Button _btnNext = new Button();
		private readonly Button _btnFinish = new Button();
		private readonly Button _btnCancel = new Button();
		private readonly Button _btnHelp = new Button();
		private WizardStrategy _strategy;
		private int _currentIndex = -1;
		private bool _finishButton;
		private bool _currentPageIsFinishPage;

		public event EventHandler Cancel;
		public event EventHandler Finish;
		public event EventHandler Help;
		public event PageChangedEventHandler PageChanged;
		/// <summary>
		/// Raised by the Next button before the next page is shown.
		/// </summary>
		public event WizardEventHandler Next;

		public AdvancedWizard()
		{
			_buttonPanel.Dock = DockStyle.Bottom;
			_buttonPanel.Height = 40;
			_buttonPanel.FlowDirection = FlowDirection.RightToLeft;
			_buttonPanel.Padding = new Padding(4, 6, 4, 0);
			Button[] buttons = { _btnHelp, _btnCancel, _btnFinish, _btnNext, _btnBack };
			foreach (Button button in buttons)
			{
				button.Size = new Size(80, 24);
				_buttonPanel.Controls.Add(button);
			}
			_btnBack.Click += delegate { _strategy.Back(null); };
			_btnNext.Click += delegate { _strategy.Next(null); };
			_btnFinish.Click += delegate { _strategy.Finish(); };
			_btnCancel.Click += delegate { _strategy.Cancel(); };
			_btnHelp.Click += delegate { _strategy.Help(); };
			Controls.Add(_buttonPanel);
			HelpButton = false;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			_strategy = WizardStrategy.CreateWizardStrategy(DesignMode, this);
			_strategy.Loading();
		}

		public WizardPagesCollection WizardPages
		{
			get { return _pages; }
		}

		public WizardPage CurrentPage
		{
			get { return _currentIndex >= 0 && _currentIndex < _pages.Count ? _pages[_currentIndex] : null; }
		}

		public int CurrentIndex
		{
			get { return _currentIndex; }
		}

		/// <summary>
		/// Shows the page at the index and raises PageChanged.
		/// </summary>
		public void GoToPage(int pageIndex)
		{
			if (pageIndex < 0 || pageIndex >= _pages.Count)
				return;
			if (CurrentPage != null && CurrentPage != _pages[pageIndex])
				_pages[pageIndex].PreviousPage = _currentIndex;
			_currentIndex = pageIndex;
			for (int i = 0; i < _pages.Count; i++)
			{
				_pages[i].Visible = i == pageIndex;
			}
			_pages[pageIndex].BringToFront();
			if (PageChanged != null)
				PageChanged(this, new PageChangedEventArgs(pageIndex));
			if (_strategy != null)
				_strategy.SetButtonStates();
		}

		public void GoToPage(WizardPage page)
		{
			GoToPage(_pages.IndexOf(page));
		}

		/// <summary>
		/// Raises Next; true when no handler refused the page change.
		/// </summary>
		internal bool RaiseNext(int newIndex)
		{
			WizardEventArgs e = new WizardEventArgs(_currentIndex, newIndex);
			if (Next != null)
				Next(this, e);
			return e.AllowPageChange;
		}

		internal void RaiseCancel()
		{
			if (Cancel != null)
				Cancel(this, EventArgs.Empty);
		}

		internal void RaiseFinish()
		{
			if (Finish != null)
				Finish(this, EventArgs.Empty);
		}

		internal void RaiseHelp()
		{
			if (Help != null)
				Help(this, EventArgs.Empty);
		}

		public ButtonLayoutKind ButtonLayout { get; set; }
		public bool ProcessKeys { get; set; }
		/// <summary>
		/// True shows Finish in place of Next on the current page.
		/// </summary>
		public bool CurrentPageIsFinishPage
		{
			get { return _currentPageIsFinishPage; }
			set
			{
				_currentPageIsFinishPage = value;
				ShowFinishOrNext();
			}
		}

		/// <summary>
		/// Finish stands in place of Next on the last page, on a page marked as a finish page, and
		/// while FinishButton is set.
		/// </summary>
		internal void ShowFinishOrNext()
		{
			bool finish = _finishButton || _currentPageIsFinishPage || (WizardPages.Count > 0 && CurrentIndex == WizardPages.Count - 1);
			NextButtonVisible = !finish;
			FinishButtonVisible = finish;
		}

		public FlatStyle FlatStyle
		{
			get { return _btnNext.FlatStyle; }
			set { foreach (Control button in _buttonPanel.Controls) ((Button)button).FlatStyle = value; }
		}

		/// <summary>
		/// True shows Finish in place of Next.
		/// </summary>
		public bool FinishButton
		{
			get { return _finishButton; }
			set
			{
				_finishButton = value;
				if (_strategy != null)
					_strategy.SetButtonStates();
			}
		}

		public bool HelpButton
		{
			get { return _btnHelp.Visible; }
			set { _btnHelp.Visible = value; }
		}

		public string BackButtonText { get { return _btnBack.Text; } set { _btnBack.Text = value; } }
		public bool BackButtonEnabled { get { return _btnBack.Enabled; } set { _btnBack.Enabled = value; } }
		public bool BackButtonVisible { get { return _btnBack.Visible; } set { _btnBack.Visible = value; } }
		public string NextButtonText { get { return _btnNext.Text; } set { _btnNext.Text = value; } }
		public bool NextButtonEnabled { get { return _btnNext.Enabled; } set { _btnNext.Enabled = value; } }
		public bool NextButtonVisible { get { return _btnNext.Visible; } set { _btnNext.Visible = value; } }
		public string FinishButtonText { get { return _btnFinish.Text; } set { _btnFinish.Text = value; } }
		public bool FinishButtonEnabled { get { return _btnFinish.Enabled; } set { _btnFinish.Enabled = value; } }
		public bool FinishButtonVisible { get { return _btnFinish.Visible; } set { _btnFinish.Visible = value; } }
		public Button ButtonCancel { get { return _btnCancel; } }
		public string CancelButtonText { get { return _btnCancel.Text; } set { _btnCancel.Text = value; } }
		public bool CancelButtonVisible { get { return _btnCancel.Visible; } set { _btnCancel.Visible = value; } }
		public string HelpButtonText { get { return _btnHelp.Text; } set { _btnHelp.Text = value; } }
	}

	/// <summary>
	/// Runtime navigation: Next and Back move one page, Finish and Cancel report to the wizard's
	/// owner, and the button states follow the current page.
	/// </summary>
	internal class RuntimeWizardStrategy : WizardStrategy
	{
		public override void Loading()
		{
			advWizard.GoToPage(0);
		}

		public override void SetButtonStates()
		{
			int index = advWizard.CurrentIndex;
			advWizard.BackButtonEnabled = index > 0;
			bool last = index == advWizard.WizardPages.Count - 1 || advWizard.FinishButton;
			advWizard.ShowFinishOrNext();
			advWizard.NextButtonEnabled = !last;
		}

		public override void Cancel()
		{
			advWizard.RaiseCancel();
		}

		public override void Help()
		{
			advWizard.RaiseHelp();
		}

		public override void Finish()
		{
			advWizard.RaiseFinish();
		}

		public override void Next(System.ComponentModel.Design.ISelectionService selection)
		{
			if (advWizard.RaiseNext(advWizard.CurrentIndex + 1))
				advWizard.GoToPage(advWizard.CurrentIndex + 1);
		}

		public override void Back(System.ComponentModel.Design.ISelectionService selection)
		{
			WizardPage page = advWizard.CurrentPage;
			advWizard.GoToPage(page != null && page.PreviousPage < advWizard.CurrentIndex ? page.PreviousPage : advWizard.CurrentIndex - 1);
		}

		public override void GoToPage(int pageIndex)
		{
			advWizard.GoToPage(pageIndex);
		}

		public override void GoToPage(WizardPage page)
		{
			advWizard.GoToPage(page);
		}
	}

	/// <summary>
	/// In the designer the buttons page through the wizard without raising its events.
	/// </summary>
	internal class DesignWizardStrategy : RuntimeWizardStrategy
	{
		public override void Next(System.ComponentModel.Design.ISelectionService selection)
		{
			advWizard.GoToPage(advWizard.CurrentIndex + 1);
		}

		public override void Cancel()
		{
		}

		public override void Finish()
		{
		}

		public override void Help()
		{
		}
	}
}
