/*
 * Holds one project and the customer it is to be copied to, and exposes them through ICopyEntity
 * so a generic copy dialog can drive the copy. The constructor proposes a default name, which the
 * caller may replace through NewName and check with ValidateNewName before calling DoCopy. DoCopy
 * reads the name at the moment it runs, so any edit must happen first. FillTreeView loads the
 * source project's nodes into a tree view through NativeTreeViewDataProvider.
 */
#region Using

using System.Windows.Forms;

using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using Solvetix.Core.Interfaces;

#endregion

namespace ALBEZO.Controls
{
    /// <summary>
    /// CopyProject
    /// </summary>
    class CopyProject : CopyEntityBase, ICopyEntity 
    {
        #region Data Members

        private Project _sourcePr = null;
        private Customer _trgCustomer = null;
        private string _newName = string.Empty;

        #endregion

        #region Ctors

        /// <summary>
        /// Both arguments are dereferenced right away, so passing null for either one throws a
        /// NullReferenceException.
        /// </summary>
        public CopyProject(Project sourcePr, Customer trgCustomer)
        {
            _sourcePr = sourcePr;
            _trgCustomer = trgCustomer;

            // set new name of project
            if (sourcePr.CustomerID == trgCustomer.CustomerID)
            {
                // The project already belongs to the target customer, so the base class's
                // GetCopyName derives the default name.
                _newName = GetCopyName(sourcePr.Name); // copy name
            }
            else
            {
                // The target is a different customer, so the source name is kept unchanged.
                _newName = sourcePr.Name; // same name
            }
        }

        #endregion

        #region ICopyEntity Members

        public IDomainObject SourceObject
        {
            get { return _sourcePr; }
        }

        public string SourceObjectName
        {
            get { return _sourcePr.Name; }
        }

        public string TgrObjectName
        {
            get { return _trgCustomer.CompanyName; }
        }

        public string NewName 
        {
            get { return _newName; }
            // The setter stores any value without checking it. ValidateNewName is the separate
            // check.
            set { _newName = value; }
        }

        public IDomainObject TgrObject
        {
            get { return _trgCustomer; }
        }

        public bool ValidateNewName(string newName)
        {
            // Validates the name against the target customer, not the source project's customer.
            return ValidateProjectName(newName, _trgCustomer);
        }

        public void DoCopy(TreeView treeView)
        {
            // Copies under whatever _newName holds now, working with the given tree view's Nodes
            // collection.
            CopyProjectToCustomer(_newName, _trgCustomer, _sourcePr, treeView.Nodes, true);
        }

        public void FillTreeView(TreeView treeView)
        {
            new NativeTreeViewDataProvider().RequestAllNodesForProject(_sourcePr, treeView);
        }

        #endregion

    }
}
