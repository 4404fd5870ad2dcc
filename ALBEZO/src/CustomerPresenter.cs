/*
 * Connects a customer page with a Customer entity. View puts the entity onto the page, and Save
 * and DoSave copy the page's fields back into that same entity before handing it to
 * CustomerService.UpdateCustomerInfo. The page's ChangeState, AfterDoSave and AfterDoCancel events
 * are routed here, where the presenter marks itself dirty or raises its own AfterSetDirty,
 * AfterEntitySaved and AfterEntityCanceled events. The _tmpCustomer field is the shared state, so
 * View must have run before DoSave. Save and DoSave also require the page to be a CustomerPage and
 * the node to be a TreeNodeBase.
 */
using System;
using Infragistics.Win.UltraWinTree;
using ALBEZO.Controls;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using Solvetix.Core.Interfaces;
using System.Windows.Forms;

namespace ALBEZO.GUI
{
	public class CustomerPresenter : System.Windows.Forms.Control, IPresenter
	{
		#region Fields

		private ALBEZO.Controls.IPage _viewPage;
		/// <summary>
		/// Set by View and written to by DoSave; the reference held here is the object passed to
		/// the service.
		/// </summary>
		private ALBEZO.BusinessLogic.Entities.Customer _tmpCustomer;
		/// <summary>
		/// Set by the page's ChangeState event and cleared by PrepareView and Clear.
		/// </summary>
		private bool _isDirty;
		#endregion

		#region Properties

		public bool IsDirty
		{
			get { return _isDirty; }
			set { _isDirty = value; }
		}

		public IPage Viewer
		{
			get {return _viewPage;}
		}
		#endregion

		#region PublicVoidMembers
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="viewPage">Passes an object which implements ALBEZO.Controls.IPage interface</param>
		public CustomerPresenter (IPage viewPage)
		{
			_isDirty = false;
			_viewPage = viewPage;
			// Page events feed SetDirty and the two private methods that re-raise save and cancel
			// to this presenter's subscribers.
			_viewPage.ChangeState += new ChangeStateEventHandler(SetDirty);
			_viewPage.AfterDoSave += new AfterDoSaveEventHandler(AfterDoSave);
			_viewPage.AfterDoCancel += new AfterDoCancelEventHandler(AfterDoCancel);
		}

		/// <summary>
		/// Displays data calling IPage.View() method
		/// </summary>
		public void View(Solvetix.Core.Interfaces.IDomainObject objectToView)
		{
			// Resets the dirty flag and calls the page's RemoveHandlers before new data is shown.
			PrepareView();

			// A non-Customer argument yields null here, and the IsEnabled check below then throws
			// NullReferenceException.
			_tmpCustomer = objectToView as Customer;
			CustomerViewInfo customerViewInfo = new CustomerViewInfo(_tmpCustomer);
			_viewPage.View(customerViewInfo);
			// A customer whose IsEnabled is false is shown with the page disabled.
			if(!_tmpCustomer.IsEnabled)
				_viewPage.DisablePage();
			else
				_viewPage.EnablePage();
		}

		/// <summary>
		/// Calls IPage.IsDataToSaveValid() method and sets the data on a view object into a Customer object.
		/// </summary>
		/// <param name="treeNode">passes a node as an object</param>
		/// <returns>returns false if the page data is invalid</returns>
		public bool Save(object treeNode)
		{
			if(!_viewPage.IsDataToSaveValid())
			{
				MessageBox.Show("Please enter a valid data to save", "ALBEZO .NET");
				return false;
			}
			else
			{
				ALBEZO.Controls.TreeNodeBase treeNodeToSave = (ALBEZO.Controls.TreeNodeBase)treeNode;
				ALBEZO.Controls.CustomerPage currentCustomer = _viewPage as ALBEZO.Controls.CustomerPage;
				
				// The duplicate-name check runs before the user is asked anything, so a clash
				// never reaches the question.
				if (IsCustomerWithSameNameExist(currentCustomer.NameOfCompany,treeNodeToSave))
				{
					MessageBox.Show(GetString("InvalidCustomerNameMsg"), "ALBEZO .NET", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				// Yes goes through DoSave, which validates and checks names again. No leaves the
				// entity untouched, still resets the dirty state, and returns true.
				if(MessageBox.Show(GetString("ConfirmDeleteMsg"), "ALBEZO .NET",
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Question) == DialogResult.Yes)
				{
					
					PrepareView();
					return DoSave(treeNode);
				}
				else
				{
					PrepareView();
					return true;
				}
			}
		}

		private string GetString(string name)
		{
			// Localized text is looked up with this presenter passed as the context object.
			return ALBEZO.Localization.GlobalizatorRegisrty.Globalizator.GetString(this, name);
		 
		}

		/// <summary>
		/// Does the same checks as Save() method does and calls BusinessLogic.Operations.CustomerService.UpdateCustomerInfo() method - to set of data in the database.
		/// </summary>
		/// <param name="treeNode">passes a node as an object</param>
		/// <returns>returns false if the page data is invalid</returns>
		public bool DoSave(object treeNode)
		{
			if(!_viewPage.IsDataToSaveValid())
			{
				MessageBox.Show("Please enter a valid data to save", "ALBEZO .NET");
				return false;
			}
			else
			{		
				ALBEZO.Controls.TreeNodeBase treeNodeToSave = (ALBEZO.Controls.TreeNodeBase)treeNode;
				ALBEZO.BusinessLogic.Entities.Customer tmpCustomer = _tmpCustomer;
				ALBEZO.Controls.CustomerPage currentCustomer = _viewPage as ALBEZO.Controls.CustomerPage;
				
				if (IsCustomerWithSameNameExist(currentCustomer.NameOfCompany,treeNodeToSave))
				{
					MessageBox.Show(GetString("InvalidCustomerNameMsg"), "ALBEZO .NET", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			
				// Copies each page field onto the entity; the tree node is renamed only when its
				// text differs from the company name.
				try
				{
					if (treeNodeToSave.Text != currentCustomer.NameOfCompany ) treeNodeToSave.Text = currentCustomer.NameOfCompany;
					tmpCustomer.CompanyName = currentCustomer.NameOfCompany;
					tmpCustomer.AddressInfo = currentCustomer.Address1;
					tmpCustomer.Country = currentCustomer.Country;
					tmpCustomer.Phone1 = currentCustomer.Phone1;
					tmpCustomer.Phone2 = currentCustomer.Phone2;
					tmpCustomer.Fax = currentCustomer.Fax;
					tmpCustomer.Rate = currentCustomer.Rate;
					tmpCustomer.IsEnabled = currentCustomer.IsEnabled;
					tmpCustomer.Notes = currentCustomer.Notes;
					tmpCustomer.Email = currentCustomer.Email;
				}
				catch (System.InvalidCastException sice)
				{
					MessageBox.Show(sice.Message);
					PrepareView();
					return false;
				}
				PrepareView();
				// The return value comes straight from CustomerService.UpdateCustomerInfo.
				return CustomerService.UpdateCustomerInfo(tmpCustomer);
			}
		}

		public void Clear()
		{
			_viewPage.Clear();
			_isDirty = false;
		}
		#endregion

		/// <summary>
		/// Scans the children of the tree's root node for a node whose Tag is a Customer with the
		/// same CompanyName. Comparing Index keeps the node being saved from matching itself. For
		/// example, when saving the node at index 2 as "X", the result is true only if a node at
		/// another index also carries "X".
		/// </summary>
		private bool IsCustomerWithSameNameExist (string name, UltraTreeNode treeNode)
		{
			foreach (UltraTreeNode tempNode in treeNode.RootNode.Nodes)
			{
				// node which was saved does not have a Tag object
				ALBEZO.BusinessLogic.Entities.Customer tmpCustomer = tempNode.Tag as ALBEZO.BusinessLogic.Entities.Customer;

				if (tmpCustomer == null)  
					continue;

				if (tmpCustomer.CompanyName == name && treeNode.Index != tempNode.Index)
						return true;
			}
			return false;
		}

		#region PrivateVoidMembers
		/// <summary>
		/// Handles the page's ChangeState and passes this presenter to AfterSetDirty subscribers.
		/// </summary>
		private void SetDirty(object sender, EventArgs e)
		{
			_isDirty = true;
			if (_afterSetDirty != null)
				_afterSetDirty(this);
		}

		private void PrepareView()
		{
			_isDirty = false;
			(_viewPage as CustomerPage).RemoveHandlers();
		}

		private void AfterDoSave (object sender)
		{
			if (_afterEntitySaved != null)
				_afterEntitySaved(this);	
		}

		private void AfterDoCancel (object sender)
		{
			if (_afterEntityCanceled != null)
				_afterEntityCanceled(this);
		}
		#endregion

		#region Event declaration
		
		#region AfterSetDirty

		/// <summary>
		/// Backing delegates with explicit add/remove, so the private handlers can invoke them
		/// after checking for no subscribers.
		/// </summary>
		private AfterSetDirtyEventHandler _afterSetDirty;

		public event AfterSetDirtyEventHandler AfterSetDirty
		{
			add       { _afterSetDirty += value; }
			remove    { _afterSetDirty -= value; }
		}
		#endregion

		#region AfterEntitySaved

		private AfterEntitySavedEventHandler _afterEntitySaved;

		public event AfterEntitySavedEventHandler AfterEntitySaved
		{
			add       { _afterEntitySaved += value; }
			remove    { _afterEntitySaved -= value; }
		}
		#endregion

		#region AfterEntityCanceled

		private AfterEntityCanceledEventHandler _afterEntityCanceled;

		public event AfterEntityCanceledEventHandler AfterEntityCanceled
		{
			add       { _afterEntityCanceled += value; }
			remove    { _afterEntityCanceled -= value; }
		}
		#endregion

		#endregion
	}

}
