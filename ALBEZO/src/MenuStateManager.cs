/*
 * Holds the current menu state and notifies subscribers when it is assigned. The classes below are
 * the states, each told apart only by the fixed string its Name returns.
 */
using System;

namespace ALBEZO.GUI
{
	public class MenuStateManager
	{
		public event MenuStateChangedEventHandler MenuStateChanged;

		private IMenuState _menuState;

		public IMenuState MenuState
		{
			get
			{
				return _menuState;
			}
			set
			{
				// The event fires on every assignment, including a repeat or a null, and passes
				// the new state as the sender.
				_menuState = value;
				if (MenuStateChanged != null)
					MenuStateChanged(_menuState, EventArgs.Empty);
			}
		}
	}

	public class TimeSheetItem : IMenuState
	{
		public string Name
		{
			get
			{
				return "TimeSheet";
			}
		}
	}

	public class ProjectsTasksItem : IMenuState
	{
		public string Name
		{
			get
			{
				return "ProjectsTasks";
			}
		}
	}

	public class ReportsItem : IMenuState
	{
		public string Name
		{
			get
			{
				return "Reports";
			}
		}
	}

	public class TableViewSubPage : IMenuState
	{

		public string Name
		{
			get
			{
				return "TableView";
			}
		}
	}

	public class TreeViewSubPage : IMenuState
	{

		public string Name
		{
			get
			{
				return "TreeView";
			}
		}
	}

}
