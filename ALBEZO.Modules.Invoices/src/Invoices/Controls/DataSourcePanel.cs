/*
 * Lets the user choose what an invoice is built from. FillTreeNodes lists the metadata customer's
 * projects with their tasks, plus all users. FillMetaData then writes the checked tasks and their
 * projects, the checked users, the period and the option boxes back into the metadata. MetaData
 * must therefore be set before either call.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Controls;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.Modules.Invoices.Controls
{
	/// <summary>
	/// What an invoice is made from: the customer's projects and tasks (a checked tree), the
	/// users, the period, and whether expenses and only approved entries are taken.
	/// FillMetaData writes the choices into the metadata.
	/// </summary>
	public class DataSourcePanel : UserControl
	{
		private readonly TreeView _tree = new TreeView();
		private readonly CheckedListBox _users = new CheckedListBox();
		private readonly DayNavigator _period = new DayNavigator();
		private readonly CheckBox _chkTimeLogs = new CheckBox();
		private readonly CheckBox _chkExpenses = new CheckBox();
		private readonly CheckBox _chkApproved = new CheckBox();
		private InvoiceMetaData _metaData;
		private bool _checking;

		public DataSourcePanel()
		{
			_tree.CheckBoxes = true;
			_tree.SetBounds(3, 3, 300, 250);
			_tree.AfterCheck += _tree_AfterCheck;
			_users.CheckOnClick = true;
			_users.SetBounds(310, 3, 200, 120);
			_period.Location = new Point(310, 128);
			_chkTimeLogs.Text = GetString("IncludeTimeLogs");
			_chkTimeLogs.Checked = true;
			_chkTimeLogs.SetBounds(3, 258, 200, 20);
			_chkExpenses.Text = GetString("IncludeExpenses");
			_chkExpenses.Checked = true;
			_chkExpenses.SetBounds(3, 280, 200, 20);
			_chkApproved.Text = GetString("LoadOnlyApprovedData");
			_chkApproved.SetBounds(210, 258, 250, 20);
			Controls.AddRange(new Control[] { _tree, _users, _period, _chkTimeLogs, _chkExpenses, _chkApproved });
			Size = new Size(520, 305);
			IsExpensesUsing = true;
		}

		private static string GetString(string name)
		{
			return Globalizator.GetString(typeof(DataSourcePanel), name);
		}

		public bool IsExpensesUsing
		{
			get { return _chkExpenses.Visible; }
			// Hiding the box also unchecks it, and FillMetaData treats a hidden box as unchecked.
			set { _chkExpenses.Visible = value; _chkExpenses.Checked = value; }
		}

		public bool IsApproveUsing
		{
			get { return _chkApproved.Visible; }
			set { _chkApproved.Visible = value; }
		}

		public InvoiceMetaData MetaData
		{
			get { return _metaData; }
			set
			{
				_metaData = value;
				// Only the named range is restored; From and To are not read back into the picker.
				if (value != null)
					_period.DateRange = value.DateRange;
			}
		}

		public bool AllNodesChecked
		{
			get
			{
				// Only top-level project nodes are tested; an empty tree counts as all checked.
				foreach (TreeNode node in _tree.Nodes)
				{
					if (!node.Checked)
						return false;
				}
				return true;
			}
			set
			{
				// Each project's new state is passed on to its tasks by _tree_AfterCheck.
				foreach (TreeNode node in _tree.Nodes)
					node.Checked = value;
			}
		}

		/// <summary>
		/// The customer's projects with their tasks, and the users.
		/// </summary>
		public void FillTreeNodes()
		{
			Clear();
			// Projects are looked up by customer id; a customer with none gives an empty tree.
			ArrayList projects = (ArrayList)ObjectsTree.Projects[_metaData.CustomerID];
			if (projects != null)
			{
				foreach (Project project in projects)
				{
					TreeNode projectNode = _tree.Nodes.Add(project.Name);
					projectNode.Tag = project;
					ArrayList tasks = (ArrayList)ObjectsTree.Tasks[project.ProjectID];
					// A project without a task list stays as a node with no children.
					if (tasks == null)
						continue;
					foreach (Task task in tasks)
					{
						projectNode.Nodes.Add(task.Title).Tag = task;
					}
				}
			}
			_tree.ExpandAll();
			foreach (User user in ObjectsTree.AllUsers.Values)
			{
				_users.Items.Add(new UserItem(user));
			}
		}

		public void SelectAllUsers(bool selected)
		{
			for (int i = 0; i < _users.Items.Count; i++)
				_users.SetItemChecked(i, selected);
		}

		public void Clear()
		{
			_tree.Nodes.Clear();
			_users.Items.Clear();
		}

		/// <summary>
		/// Writes the checked projects and tasks, the users, the period and the options into the
		/// metadata.
		/// </summary>
		public void FillMetaData()
		{
			// Projects and tasks are rebuilt from scratch on each call.
			_metaData.DeleteAllProjects();
			_metaData.DeleteAllTasks();
			foreach (TreeNode projectNode in _tree.Nodes)
			{
				bool projectAdded = false;
				// A project is added only with its first checked task, so a checked project with
				// no checked tasks is left out.
				foreach (TreeNode taskNode in projectNode.Nodes)
				{
					if (!taskNode.Checked)
						continue;
					if (!projectAdded)
					{
						_metaData.AddProject((Project)projectNode.Tag);
						projectAdded = true;
					}
					_metaData.AddTask((Task)taskNode.Tag);
				}
			}
			StringBuilder users = new StringBuilder();
			foreach (UserItem item in _users.CheckedItems)
			{
				// Each id is followed by a comma: users 3 and 7 give "3,7,", and no checked user
				// gives an empty string.
				users.Append(item.User.UserId).Append(',');
			}
			_metaData.AllowedUsers = users.ToString();
			_metaData.DateRange = _period.DateRange;
			_metaData.From = _period.Period.DateFrom;
			_metaData.To = _period.Period.DateTo;
			_metaData.IncludeTimeLog = _chkTimeLogs.Checked;
			// A hidden box counts as unchecked, whatever its state.
			_metaData.IncludeExpenses = _chkExpenses.Visible && _chkExpenses.Checked;
			_metaData.LoadOnlyApprovedData = _chkApproved.Visible && _chkApproved.Checked;
		}

		private void _tree_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (_checking)
				return;
			_checking = true;
			// A child's own AfterCheck returns at once while _checking is set, so the cascade goes
			// down one level, from a project to its tasks. Unchecking a task leaves its project
			// checked.
			foreach (TreeNode child in e.Node.Nodes)
				child.Checked = e.Node.Checked;
			_checking = false;
		}

		private class UserItem
		{
			public UserItem(User user)
			{
				User = user;
			}

			public User User { get; private set; }

			public override string ToString()
			{
				return User.DisplayName;
			}
		}
	}
}
