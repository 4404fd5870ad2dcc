using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Common.FunctionalConfiguration;
using ALBEZO.Common.Security;
using ALBEZO.Localization;

namespace ALBEZO.Controls.ItemsOperations
{
	/// <summary>
	/// A button control running an operation on a group of items of type T: it asks its host for
	/// the items (OperationNeedSource, which sets ItemsSource or cancels), validates them, asks for
	/// confirmation and runs OperationImplementation. It is offered (visible) only to the roles and
	/// versions it supports.
	/// </summary>
	public abstract class GroupOperationControl<T> : UserControl, IGroupOperation
	{
		public event CancelEventHandler OperationNeedSource;

		/// <summary>
		/// The items the next run works on; set by the OperationNeedSource handler.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<T> ItemsSource { get; set; }

		public abstract ItemType ItemType { get; }

		protected abstract Roles[] SupportedRoles { get; }

		protected abstract Versions[] SupportedVersions { get; }

		/// <summary>
		/// Whether the wait cursor shows while the operation runs.
		/// </summary>
		protected abstract bool ShowWaitWindow { get; }

		/// <summary>
		/// Asks the user whether to go on; false stops the operation.
		/// </summary>
		protected abstract bool ExecuteConfirmation();

		public abstract bool ValidateRows(List<T> rows);

		protected abstract void OperationImplementation(List<T> rows, params object[] p);

		/// <summary>
		/// True when the current user's role and the current version are supported, and the part
		/// of the program its functional-using attribute names (e.g. approval) is switched on.
		/// </summary>
		public bool IsSupported
		{
			get
			{
				SystemFunctionalUsingAttribute usingAttribute = (SystemFunctionalUsingAttribute)Attribute.GetCustomAttribute(GetType(), typeof(SystemFunctionalUsingAttribute));
				return (usingAttribute == null || usingAttribute.IsUsing)
					&& Array.IndexOf(SupportedRoles, NavigationHelper.CurrentUser.RoleId) >= 0
					&& Array.IndexOf(SupportedVersions, SecurityManager.GetCurrentVersion()) >= 0;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (IsRunTime())
				Visible = IsSupported;
		}

		/// <summary>
		/// Runs the operation on the items the host gives.
		/// </summary>
		protected void ExecuteOperation(params object[] p)
		{
			CancelEventArgs e = new CancelEventArgs();
			if (OperationNeedSource != null)
				OperationNeedSource(this, e);
			if (e.Cancel)
				return;
			List<T> rows = ItemsSource ?? new List<T>();
			if (!ValidateRows(rows) || !ExecuteConfirmation())
				return;
			Cursor cursor = Cursor.Current;
			if (ShowWaitWindow)
				Cursor.Current = Cursors.WaitCursor;
			try
			{
				OperationImplementation(rows, p);
			}
			finally
			{
				Cursor.Current = cursor;
			}
		}

		/// <summary>
		/// An item failed; a handler may stop the operation (Cancel).
		/// </summary>
		public event EventHandler<ExecuteFailedCancelEventArgs> ExecuteFailed;

		/// <summary>
		/// Reports a failed item to the ExecuteFailed handlers; with none, the user is shown why
		/// and stops the operation with Cancel.
		/// </summary>
		protected void onExecuteFailed(ExecuteFailedCancelEventArgs e)
		{
			if (ExecuteFailed != null)
				ExecuteFailed(this, e);
			else
				e.Cancel = MessageBox.Show(e.Message, ApplicationInfo.ALBEZO, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel;
		}

		/// <summary>
		/// Reports why an item failed; true when the operation stops.
		/// </summary>
		protected bool ProcessExecuteFailed(string message)
		{
			ExecuteFailedCancelEventArgs e = new ExecuteFailedCancelEventArgs(message);
			onExecuteFailed(e);
			return e.Cancel;
		}

		protected bool IsRunTime()
		{
			return LicenseManager.UsageMode == LicenseUsageMode.Runtime;
		}

		protected static string GetString(Type type, string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetString(type, name);
		}
	}
}
