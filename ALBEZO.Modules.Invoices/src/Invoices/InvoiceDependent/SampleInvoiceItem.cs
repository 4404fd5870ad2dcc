/*
 * A fixed expense invoice item built from a user, project, task and description. It has no
 * customer or entity, and its base is constructed with nulls. Unit cost and quantity are both 1,
 * so Price is always 1. Their setters, Entity's setter and the data-refresh and grid-row methods
 * all throw NotSupportedException. Only Description and Date can be changed.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using System.Data;
using System.Windows.Forms;
using ALBEZO.Localization;

namespace ALBEZO.Modules.Invoices.InvoiceDependent
{
	public class SampleInvoiceItem : DependentInvoiceItem
	{
		private User _user;
		private Project _project;
		private BusinessLogic.Entities.Task _task;
		private string _description;
		private DateTime _entryDate;

		public SampleInvoiceItem(User user, Project project, ALBEZO.BusinessLogic.Entities.Task task,
			string description)
			: base(null, null)
		{
			_user = user;
			_project = project;
			_task = task;
			_description = description;
			// Date starts as the local creation time and can be overwritten through the Date
			// property.
			_entryDate = DateTime.Now;
        }

		#region ICommentedInvoiceItem Members

		public override string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		public override DateTime Date
		{
			get
			{
				return _entryDate;
			}
			set
			{
				_entryDate = value;
			}
		}

		#endregion

		#region IInvoiceItem Members

		public override decimal UnitCost
		{
			get
			{
				// Fixed at 1, so Price gives 1 * 1 = 1.
				return 1;
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		public override decimal Qty
		{
			get
			{
				return 1;
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		public override decimal Price
		{
			get
			{
				return UnitCost * Qty;
			}
		}

		public override EntityType Type
		{
			get
			{
				return EntityType.Expense;
			}
		}

		/// <summary>
		/// This item has no internal data to refresh, so callers must not invoke this method.
		/// </summary>
		public override bool UpdateItemInternalData()
		{
			throw new NotSupportedException();
		}

		protected override void AssignInternalDataFromGridDataRow(DataRow gridDataRow)
		{
			throw new NotSupportedException();
		}

		#endregion

		public override User User
		{
			get
			{
				return _user;
			}
		}

		/// <summary>
		/// Always null, so callers must handle an item with no customer.
		/// </summary>
		public override Customer Customer
		{
			get
			{
				return null;
			}
		}

		public override Project Project
		{
			get
			{
				return _project;
			}
		}

		public override BusinessLogic.Entities.Task Task
		{
			get
			{
				return _task;
			}
		}

		public override Entity Entity
		{
			get
			{
				// Always null, and assigning a value throws.
				return null;
			}
			set
			{
				throw new NotSupportedException();
			}
		}
	}
}
