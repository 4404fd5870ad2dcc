/*
 * Holds one task and the project it is to be copied into, and exposes them through ICopyEntity for
 * a generic copy dialog. The constructor proposes a default name by comparing project IDs. The
 * caller may overwrite NewName and check it with ValidateNewName. DoCopy then runs the base
 * class's CopyTaskToProject with the name held at that moment. FillTreeView loads the source
 * task's nodes into a tree view.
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
    /// CopyTaskToProject
    /// </summary>
	class CopyTaskToProject : CopyEntityBase, ICopyEntity
	{
        #region Data Members

        private Task _sourceTask = null;
        private Project _tgrProject = null;
        private string _newName = string.Empty;

        #endregion

        #region Ctors

        /// <summary>
        /// Both arguments are dereferenced in the name choice, so a null argument throws a
        /// NullReferenceException.
        /// </summary>
        public CopyTaskToProject(Task sourceTask, Project tgrProject)
	    {
            _sourceTask = sourceTask;
            _tgrProject = tgrProject;

            // set new name of task
            if (_sourceTask.ProjectID == _tgrProject.ProjectID )
            {
                // The task is being copied into its own project, so the base class's GetCopyName
                // derives the default title.
                _newName = GetCopyName(_sourceTask.Title); // copy name
            }
            else
            {
                // The target is another project, so the source title is kept.
                _newName = _sourceTask.Title; // same name
            }
	    }

        #endregion
            
		#region ICopyEntity Members

        public IDomainObject SourceObject
        {
            get { return _sourceTask;}
        }

        public IDomainObject TgrObject
        {
            get { return _tgrProject; }
        }

        public string SourceObjectName
        {
            get { return _sourceTask.Title; }
        }

        public string TgrObjectName
        {
            get { return _tgrProject.Name; }
        }

        public string NewName
        {
            get { return _newName; }
            // Not validated here. Callers check the name with ValidateNewName.
            set { _newName = value; }
        }

        public bool ValidateNewName(string newName)
        {
            // The name is checked against the target project, the one the copy will land in.
            return ValidateTaskName(newName, _tgrProject);
        }

        public void DoCopy(TreeView treeView)
        {
            // Calls the base class method of the same name, not this class's constructor, using
            // the current _newName.
            CopyTaskToProject(_newName, _tgrProject, _sourceTask, treeView.Nodes, true);
        }

        public void FillTreeView(TreeView treeView)
        {
            new NativeTreeViewDataProvider().RequestAllNodesForTask(_sourceTask, treeView);
        }

        #endregion
    }
}
