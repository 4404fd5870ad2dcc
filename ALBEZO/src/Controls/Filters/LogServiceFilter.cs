/*
 * A cascading customer, project and task filter whose lists each start with "All" at index 0,
 * which reads back as a null choice. The filter setters store the full lists and fill each combo
 * box, offering projects narrowed by the current customer and tasks narrowed by the current
 * project or customer. A user's choice fills the lists below it and then raises FilterValueChanged
 * once. The _filling flag keeps these fills from raising more events. Because the narrowing reads
 * the current choices, the setters should be called in the order customer, project, task.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Localization;

namespace ALBEZO.Controls.Filters
{
	/// <summary>
	/// Customer, project and task choices of the log grids; each offers "All" first. The projects
	/// offered are the chosen customer's, the tasks the chosen project's.
	/// </summary>
	public class LogServiceFilter : UserControl
	{
		private readonly ComboBox _cbCustomer = NewComboBox();
		private readonly ComboBox _cbProject = NewComboBox();
		private readonly ComboBox _cbTask = NewComboBox();
		/// <summary>
		/// These hold the complete lists given to the setters, unnarrowed; the getters return them
		/// as Values.
		/// </summary>
		private List<Customer> _customers = new List<Customer>();
		private List<Project> _projects = new List<Project>();
		private List<Task> _tasks = new List<Task>();
		/// <summary>
		/// While true, selection changes come from the control's own fills and are ignored by
		/// OnChoiceChanged.
		/// </summary>
		private bool _filling;

		public event EventHandler<EventArgs> FilterValueChanged;

		public LogServiceFilter()
		{
			TableLayoutPanel table = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Dock = DockStyle.Fill };
			table.Controls.Add(new Label { Text = GetString("Customer"), AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
			table.Controls.Add(_cbCustomer, 1, 0);
			table.Controls.Add(new Label { Text = GetString("Project"), AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
			table.Controls.Add(_cbProject, 1, 1);
			table.Controls.Add(new Label { Text = GetString("Task"), AutoSize = true, Anchor = AnchorStyles.Left }, 0, 2);
			table.Controls.Add(_cbTask, 1, 2);
			Controls.Add(table);
			// A customer change fills both lower lists, a project change fills only the task list,
			// and a task change only raises the event.
			_cbCustomer.SelectedIndexChanged += delegate { OnChoiceChanged(true, true); };
			_cbProject.SelectedIndexChanged += delegate { OnChoiceChanged(false, true); };
			_cbTask.SelectedIndexChanged += delegate { OnChoiceChanged(false, false); };
			Fill();
		}

		public CustomerFilterValue CustomerFilter
		{
			// The "All" entry is a string, so the cast yields null, meaning all customers.
			get { return new CustomerFilterValue { Values = _customers, SelectedValue = _cbCustomer.SelectedItem as Customer }; }
			set
			{
				_customers = value.Values ?? new List<Customer>();
				// Fill sets _filling, so setting a filter neither raises FilterValueChanged nor
				// fills the lists below.
				Fill(_cbCustomer, _customers.ToArray(), value.SelectedValue);
			}
		}

		public ProjectFilterValue ProjectFilter
		{
			get { return new ProjectFilterValue { Values = _projects, SelectedValue = _cbProject.SelectedItem as Project }; }
			set
			{
				_projects = value.Values ?? new List<Project>();
				Fill(_cbProject, _projects.FindAll(IsOffered).ToArray(), value.SelectedValue);
			}
		}

		public TaskFilterValue TaskFilter
		{
			get { return new TaskFilterValue { Values = _tasks, SelectedValue = _cbTask.SelectedItem as Task }; }
			set
			{
				_tasks = value.Values ?? new List<Task>();
				Fill(_cbTask, _tasks.FindAll(IsOffered).ToArray(), value.SelectedValue);
			}
		}

		/// <summary>
		/// Back to all customers, projects and tasks.
		/// </summary>
		public void ResetFilter()
		{
			// If the index changes, this runs OnChoiceChanged, which fills the project and task
			// lists again and raises FilterValueChanged.
			_cbCustomer.SelectedIndex = 0;
		}

		private bool IsOffered(Project project)
		{
			Customer customer = _cbCustomer.SelectedItem as Customer;
			// With "All" chosen every project is offered; otherwise only the chosen customer's
			// projects are offered.
			return customer == null || project.CustomerID == customer.CustomerID;
		}

		private bool IsOffered(Task task)
		{
			// With a project chosen, only its tasks are offered. With only a customer chosen, the
			// tasks of any of that customer's projects are offered. With neither chosen, all tasks
			// are offered.
			Project project = _cbProject.SelectedItem as Project;
			if (project != null)
				return task.ProjectID == project.ProjectID;
			if (!(_cbCustomer.SelectedItem is Customer))
				return true;
			return _projects.Exists(p => p.ProjectID == task.ProjectID && IsOffered(p));
		}

		private void OnChoiceChanged(bool projects, bool tasks)
		{
			if (_filling)
				return;
			_filling = true;
			// Projects are filled first, because the task narrowing reads the project list's new
			// choice; a current choice that is no longer offered falls back to All.
			if (projects)
				Fill(_cbProject, _projects.FindAll(IsOffered).ToArray(), _cbProject.SelectedItem);
			if (tasks)
				Fill(_cbTask, _tasks.FindAll(IsOffered).ToArray(), _cbTask.SelectedItem);
			_filling = false;
			// Raised once per user change, after all the lists below are filled.
			if (FilterValueChanged != null)
				FilterValueChanged(this, EventArgs.Empty);
		}

		private void Fill()
		{
			Fill(_cbCustomer, new object[0], null);
			Fill(_cbProject, new object[0], null);
			Fill(_cbTask, new object[0], null);
		}

		/// <summary>
		/// "All" and the items; the selected item stays when it is among them.
		/// </summary>
		private void Fill(ComboBox comboBox, object[] items, object selected)
		{
			// The previous flag is restored rather than cleared, so a call from OnChoiceChanged
			// does not end its suppression early.
			bool filling = _filling;
			_filling = true;
			comboBox.Items.Clear();
			comboBox.Items.Add(GetString("All"));
			comboBox.Items.AddRange(items);
			// The previous choice is kept when the new items still contain it (compared with
			// Equals); otherwise "All" at index 0 is chosen.
			comboBox.SelectedIndex = selected != null && comboBox.Items.Contains(selected) ? comboBox.Items.IndexOf(selected) : 0;
			_filling = filling;
		}

		private static ComboBox NewComboBox()
		{
			return new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
		}

		private static string GetString(string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetString(typeof(LogServiceFilter), name);
		}
	}
}
