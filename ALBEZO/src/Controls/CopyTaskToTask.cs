/*
 * Holds a source task and the task it is to be copied under, and exposes them through ICopyEntity
 * for a generic copy dialog. The default name depends on whether the target is already the
 * source's parent task. Validation and copying both need the target's project. Each of these calls
 * looks it up afresh through ProjectService.GetProjectByID using the target task's ProjectID.
 * DoCopy uses the name held at call time, so NewName must be set before it runs.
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
    /// CopyTaskToTask
    /// </summary>
	class CopyTaskToTask : CopyEntityBase, ICopyEntity
	{
        #region Data Members

        private Task _sourceTask = null;
        private Task _tgrTask = null;
        private string _newName = string.Empty;

        #endregion

        #region Ctors

        /// <summary>
        /// Both tasks are dereferenced here, so a null argument throws a NullReferenceException.
        /// </summary>
        public CopyTaskToTask(Task sourceTask, Task tgrTask)
		{
            _sourceTask = sourceTask;
            _tgrTask = tgrTask;

            // set new name of task
            if (_sourceTask.ParentID == _tgrTask.TaskID)
            {
                // The target is already the source's parent, so the base class's GetCopyName
                // derives the default title.
                _newName = GetCopyName(_sourceTask.Title); // copy name
            }
            else
            {
                // The target is any other task, so the source title is kept.
                _newName = _sourceTask.Title; // same name
            }
		}

        #endregion

        #region ICopyEntity Members

        public IDomainObject SourceObject
        {
            get { return _sourceTask; }
        }

        public IDomainObject TgrObject
        {
            get { return _tgrTask; }
        }

        public string SourceObjectName
        {
            get { return _sourceTask.Title; }
        }

        public string TgrObjectName
        {
            get { return _tgrTask.Title; }
        }

        public string NewName
        {
            get { return _newName; }
            set { _newName = value; }
        }

        public bool ValidateNewName(string newName)
        {
            // Names are checked within the target task's project, which is fetched by ID on every
            // call.
            return ValidateTaskName(newName, ProjectService.GetProjectByID(_tgrTask.ProjectID));
        }

        public void DoCopy(TreeView treeView)
        {
            // The target's project is looked up again here and passed along with the target task,
            // the source task and the tree's nodes.
            CopyTaskToTask(_newName, ProjectService.GetProjectByID(_tgrTask.ProjectID), _tgrTask, _sourceTask, treeView.Nodes, true);
        }

        public void FillTreeView(TreeView treeView)
        {
            new NativeTreeViewDataProvider().RequestAllNodesForTask(_sourceTask, treeView);
        }

        #endregion

    }
}
