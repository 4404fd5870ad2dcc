using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Localization;

namespace ALBEZO.Controls.Filters
{
	/// <summary>
	/// The users whose logs the grids show: a check per user, and "All users" (FakeAll, user id
	/// -1) standing for every user.
	/// </summary>
	public class LogUserFilter : UserControl
	{
		private readonly CheckedListBox _lbUsers = new CheckedListBox { CheckOnClick = true, Width = 140, Height = 60, IntegralHeight = false };
		private readonly User _fakeAll = new User { UserId = -1, DisplayName = GetString("AllUsers") };
		private List<User> _users = new List<User>();
		private bool _filling;

		public event EventHandler<EventArgs> FilterValueChanged;

		public LogUserFilter()
		{
			Controls.Add(_lbUsers);
			_lbUsers.Dock = DockStyle.Fill;
			_lbUsers.ItemCheck += delegate(object sender, ItemCheckEventArgs e)
			{
				if (_filling)
					return;
				// Checking "All users" clears the other checks; checking a user clears "All users".
				_filling = true;
				if (e.NewValue == CheckState.Checked && e.Index == 0)
				{
					for (int i = 1; i < _lbUsers.Items.Count; i++)
						_lbUsers.SetItemChecked(i, false);
				}
				else if (e.NewValue == CheckState.Checked)
					_lbUsers.SetItemChecked(0, false);
				_filling = false;
				// The clicked check changes after this event: the values are read once it is done.
				if (IsHandleCreated)
					BeginInvoke(new MethodInvoker(OnFilterValueChanged));
			};
			UsersFilterValue = new UserFilterValue { Values = new List<User>(), SelectedValues = new List<User> { _fakeAll } };
		}

		/// <summary>
		/// The user standing for all users.
		/// </summary>
		public User FakeAll
		{
			get { return _fakeAll; }
		}

		public UserFilterValue UsersFilterValue
		{
			get
			{
				List<User> selected = new List<User>();
				foreach (object item in _lbUsers.CheckedItems)
					selected.Add((User)item);
				return new UserFilterValue { Values = _users, SelectedValues = selected };
			}
			set
			{
				_users = value.Values ?? new List<User>();
				List<User> selected = value.SelectedValues ?? new List<User> { _fakeAll };
				_filling = true;
				_lbUsers.Items.Clear();
				_lbUsers.Items.Add(_fakeAll, selected.Contains(_fakeAll));
				foreach (User user in _users)
					_lbUsers.Items.Add(user, selected.Contains(user));
				_filling = false;
			}
		}

		/// <summary>
		/// Back to all users.
		/// </summary>
		public void ResetFilter()
		{
			UsersFilterValue = new UserFilterValue { Values = _users, SelectedValues = new List<User> { _fakeAll } };
			OnFilterValueChanged();
		}

		private void OnFilterValueChanged()
		{
			if (FilterValueChanged != null)
				FilterValueChanged(this, EventArgs.Empty);
		}

		private static string GetString(string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetString(typeof(LogUserFilter), name);
		}
	}
}
