using System;
using ALBEZO.Modules.Invoices;
using DevAge.Windows.Forms;

namespace ALBEZO.Modules.Controls
{
	/// <summary>
	/// The line picked from the item column's list.
	/// </summary>
	public class ItemViewChangedEventArgs : EventArgs
	{
		public ItemViewChangedEventArgs(ItemView itemView)
		{
			ItemView = itemView;
		}

		public ItemView ItemView { get; private set; }
	}

	/// <summary>
	/// The item column's editor of the invoice lines: the item name, picked from a list of lines
	/// (the line's own item and the custom items); picking one raises ItemChanged with it.
	/// </summary>
	public class ItemViewNameComboBox : SourceGrid3.Cells.Editors.ComboBox
	{
		public ItemViewNameComboBox(Type type, bool isAddNewAllowed)
			: base(type, null, false, isAddNewAllowed)
		{
		}

		public new ItemViewNameComboBoxControl Control
		{
			get { return (ItemViewNameComboBoxControl)base.Control; }
		}

		protected override System.Windows.Forms.Control CreateControl()
		{
			return new ItemViewNameComboBoxControl(m_IsAddNewAllowed, AddNewString) { Validator = this, BorderStyle = DevAge.Windows.Forms.BorderStyle.None };
		}

		/// <summary>
		/// A line stands in the cell by its item name.
		/// </summary>
		public override object ObjectToValue(object obj)
		{
			ItemView itemView = obj as ItemView;
			return base.ObjectToValue(itemView != null ? itemView.EntityName : obj);
		}
	}

	public class ItemViewNameComboBoxControl : ComboBoxTyped
	{
		public event EventHandler<ItemViewChangedEventArgs> ItemChanged;

		public ItemViewNameComboBoxControl(bool isAddNewAllowed, string addNewString)
			: base(isAddNewAllowed, addNewString)
		{
			ValueChanged += delegate
			{
				ItemView itemView = SelectedListItem as ItemView;
				if (itemView != null && ItemChanged != null)
					ItemChanged(this, new ItemViewChangedEventArgs(itemView));
			};
		}
	}
}
