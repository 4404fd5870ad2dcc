/*
 * A grid cell editor for picking a task: TaskComboBox adapts the SourceGrid editor base to a
 * TaskComboBoxTyped control, which combines a typed text box, a drop-down button and a
 * TaskDropDown list. The editor copies its standard values into the control's task list, and each
 * time the drop-down opens the control refills that list from the validator's standard values.
 * When the user picks a task, the control stores the task's TaskID as the text box value, closes
 * the drop-down and then raises TaskChanged. The editor reads that value back as the edited value,
 * so cell values are int task IDs.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using ALBEZO.Controls.BaseGrid;
using SourceGrid3.Cells.Editors;
using DevAge.Windows.Forms;



namespace ALBEZO.Modules.Timesheet
{
	public class TaskComboBox : EditorControlBase
	{
		public TaskComboBox( Type p_Type)
			: base(p_Type)
		{

		}
		public TaskComboBox(Type p_Type, bool isNewAllowed )
			: base(p_Type, isNewAllowed)
		{

		}

		public TaskComboBoxTyped Control
		{
			get{ return (TaskComboBoxTyped)base.Control;}
		}

		protected override System.Windows.Forms.Control CreateControl()
		{
			// Validator = this binds the text box to this editor, so Validator.StandardValues in
			// the drop-down open handler reads this editor's StandardValues.
			return new TaskComboBoxTyped(m_IsAddNewAllowed){BorderStyle = DevAge.Windows.Forms.BorderStyle.None, Validator = this, Text = string.Empty};
		}

		public override object GetEditedValue()
		{
			return Control.Value;
		}

		public override void SetEditValue(object editValue)
		{
			// String input goes only to the text box, after disallowed characters are filtered
			// out, with the caret placed at the end; the selected task is left as it was.
			if (editValue is string && this.IsStringConversionSupported())
			{
				Control.TextBox.Text = DevAge.Windows.Forms.TextBoxTyped.ValidateCharactersString((string)editValue, Control.TextBox.ValidCharacters, Control.TextBox.InvalidCharacters);
				if (Control.TextBox.Text != null)
					Control.TextBox.SelectionStart = Control.TextBox.Text.Length;
				else
					Control.TextBox.SelectionStart = 0;
			}
			else
			{
				if (editValue != null)
				{
					// Any other non-null value is unboxed to int, so it must be a boxed int task
					// ID. An ID with no matching task sets SelectedItem to null.
					Control.SelectedItem = FindTaskItem((int)editValue);
				}

				 Control.Value = editValue;

			}
		}

		private TaskItem FindTaskItem(int taskId)
		{
			// List.Find returns the first item with that TaskID, or null when none matches.
			return Control.TaskItemList.Find(delegate(TaskItem taskItem) { return taskItem.Task.TaskID == taskId; });
		}
		public  override ICollection StandardValues
		{
			set 
			{
				if (value != null)
				{
					// Replaces the list rather than appending to it. A null value leaves the
					// current items in place but is still passed to the base.
					Control.TaskItemList.Clear();
					foreach (TaskItem taskItem in value)
					{
						Control.TaskItemList.Add(taskItem);
					}

				}
				base.StandardValues = value;
			}
			get
			{
				return base.StandardValues;
			}
		}

		public override void UndoEditValue()
		{
			// Restores the drop-down selection to the task whose ID the cell model still holds,
			// then lets the base undo restore the value. An unknown ID skips the selection step.
			if (base.EditCell.Model.ValueModel.GetValue(base.EditCellContext) != null)
			{
				TaskItem taskItem = FindTaskItem((int)base.EditCell.Model.ValueModel.GetValue(base.EditCellContext));

				if (taskItem != null)
				{
					Control.UndoSelectedValue(taskItem);
				}
			}
			base.UndoEditValue();
		}

	}
		public class TaskComboBoxTyped : EditableControlBase
	{
		private TextBoxTyped _txtBox = null;
		private DropDown _dropDown = null;
		private DropDownButton _btnDropDown = null;
		private TaskDropDown _dropDownList = null;
		private bool _isNewAllowed;

		public TaskComboBoxTyped(bool isNewAllowed)
		{
			InitializeComponent();
			SetContentAndButtonLocation(_txtBox, _btnDropDown);

			_isNewAllowed = isNewAllowed;
			// Runs after _isNewAllowed is set, because TaskDropDown receives that flag in its
			// constructor.
			CreateTaskDropDown();
		
		}


		private void CreateTaskDropDown()
		{
			_dropDownList = new TaskDropDown(_isNewAllowed);
			_dropDownList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			_dropDownList.MinimumSize = new System.Drawing.Size(400, 250);
			_dropDownList.TaskItemChanged += new EventHandler<TaskItemChangedEventArgs>(_dropDownList_TaskItemChanged);

			_dropDown = new DropDown(_dropDownList, this, base.ParentForm);
			_dropDown.DropDownFlags = DevAge.Windows.Forms.DropDownFlags.CloseOnEscape;
			_dropDown.DropDownOpen += new EventHandler(m_DropDown_DropDownOpen);
		}
		private void InitializeComponent()
		{
			
			_btnDropDown = new DevAge.Windows.Forms.DropDownButton();
			_txtBox = new DevAge.Windows.Forms.TextBoxTyped();
			this.SuspendLayout();
			//
			// btDown
			//
			this._btnDropDown.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right));
			this._btnDropDown.BackColor = System.Drawing.Color.Transparent;
			this._btnDropDown.Location = new System.Drawing.Point(140, 2);
			this._btnDropDown.Name = "btDown";
			this._btnDropDown.Size = new System.Drawing.Size(18, 16);
			this._btnDropDown.TabIndex = 1;
			this._btnDropDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this._btnDropDown_MouseDown);
			//
			// txtBox
			//
			this._txtBox.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right);
			this._txtBox.AutoSize = false;
			this._txtBox.BackColor = System.Drawing.Color.White;
			this._txtBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._txtBox.ErrorProvider = null;
			this._txtBox.ErrorProviderMessage = "Invalid value";
			this._txtBox.ForceFormatText = true;
			this._txtBox.HideSelection = false;
			this._txtBox.Location = new System.Drawing.Point(2, 2);
			this._txtBox.Name = "txtBox";
			this._txtBox.Size = new System.Drawing.Size(138, 16);
			this._txtBox.TabIndex = 0;
			this._txtBox.WordWrap = false;
			this._txtBox.KeyDown += new KeyEventHandler(_txtBox_KeyDown);
			this._txtBox.TextChanged += new EventHandler(_txtBox_TextChanged);
			this._txtBox.ContextMenu = new ContextMenu();

			this.Controls.Add(this._txtBox);
			this.Controls.Add(this._btnDropDown);
			this.Name = "ComboBoxTyped";
			this.Size = new System.Drawing.Size(160, 20);
			this.ResumeLayout(false);
		}

		void _txtBox_TextChanged(object sender, EventArgs e)
		{
		}

		#region EVENTS

		void _txtBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
			{
				ShowListBox();
			}
			
		}

		private void _btnDropDown_MouseDown(object sender, MouseEventArgs e) 
		{
			_txtBox.Focus();
			ShowListBox();
		}

		#endregion

		public void ShowListBox()
		{
			// Builds a new list and host when the old one is gone or has no handle. The new list
			// starts empty and unselected until the open handler refills it.
			if (_dropDown == null || _dropDown.IsDisposed || !_dropDown.IsHandleCreated)
			{
				CreateTaskDropDown();
			}

			_dropDown.ShowDropDown();
		}

		public void UndoSelectedValue(TaskItem taskItemToSelect)
		{
			_dropDownList.UndoSelectedValue(taskItemToSelect);
		}

		/// <summary>
		/// Stores the value and closes the drop-down before raising TaskChanged, so handlers see
		/// the new Value.
		/// </summary>
		void _dropDownList_TaskItemChanged(object sender, TaskItemChangedEventArgs e)
		{
			SelectedIndexChangedByUI();
	
			OnTaskChanged(e);
			
		}

		public event EventHandler DropDownOpen;
		public event EventHandler<TaskItemChangedEventArgs> TaskChanged;

		private void OnDropDownOpen(EventArgs e)
		{
			if (DropDownOpen != null)
				DropDownOpen(this, e);
		}

		private void OnTaskChanged(TaskItemChangedEventArgs e)
		{
			if (null != TaskChanged)
				TaskChanged(this, e);
		}


		void m_DropDown_DropDownOpen(object sender, EventArgs e)
		{
			OnDropDownOpen(EventArgs.Empty);

		
			// With null standard values, the list keeps its previous items. Each element is cast
			// to TaskItem.
			if (Validator.StandardValues != null)
			{

				_dropDownList.TaskItems.Clear();
				foreach (TaskItem td in Validator.StandardValues)
					_dropDownList.TaskItems.Add(td);
			}
		}


		private void SelectedIndexChangedByUI()
		{
			OnSelectedIndexChanged();
		
			_dropDown.CloseDropDown();
		}


		/// <summary>
		/// This event is raised when the user select another item by UI. This method is never raised by the Value changed.
		/// </summary>
		protected virtual void OnSelectedIndexChanged()
		{
			// Writes the TaskID as the value, the same int form that SetEditValue and
			// GetEditedValue use. A null selection leaves the value unchanged.
			if(_dropDownList.SelectedItem != null)
			_txtBox.Value = _dropDownList.SelectedItem.Task.TaskID;
		}

		
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden),
		System.ComponentModel.Browsable(false)]
		public virtual object Value
		{
			get{return _txtBox.Value;}
			set
			{
				_txtBox.Value = value;
			}
		}

		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden),
		System.ComponentModel.Browsable(false)]
		public TextBoxTyped TextBox
		{
			get{return _txtBox;}
		}

		public bool ReadOnlyTextBox
		{
			set{_txtBox.ReadOnly = value;}
			get{return _txtBox.ReadOnly;}
		}

		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden),
		System.ComponentModel.Browsable(false)]
		public DevAge.ComponentModel.Validator.IValidator Validator
		{
			set{_txtBox.Validator = value;}
			get{return _txtBox.Validator;}
		}

		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden),
		System.ComponentModel.Browsable(false)]
		public TaskItem SelectedItem
		{
			set{_dropDownList.SelectedItem = value;}
			get{return _dropDownList.SelectedItem;}
		}

		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden),
		System.ComponentModel.Browsable(false)]
		public List<TaskItem> TaskItemList
		{
			// Returns the live list of the current drop-down. After ShowListBox recreates the
			// drop-down, this returns the new list.
			get { return _dropDownList.TaskItems; }
		}
	}
}
