/*
 * Turns one task from EP into a new ALBEZO task. The inherited insert steps run
 * MakeLocalObjectReferenses, which calls the project, category and new-status lookups below in
 * that order and throws ReferenceObjectNotFound on the first null. Each lookup converts an EP id
 * with EPLocalObjectUtils.ConvertToLocalRowId and searches by that row id. The EP task passed to
 * the constructor is the only state, and every lookup reads it through SynchronizableObject.
 */
using System;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{

    /// <summary>
    /// Concrete implementation of TaskLocalInsert for EP synch objects
    /// </summary>
    internal class EPTaskLocalInsert : TaskLocalInsert<API.Task>
    {
        readonly API.Task _epTask;

        /// <summary>
        /// C-tor
        /// </summary>
        /// <param name="epTask"></param>
        public EPTaskLocalInsert(API.Task epTask)
        {
            _epTask = epTask;
        }

        /// <summary>
        /// Marks inserting local object with remote id(id of EP object)
        /// </summary>
        /// <param name="locObj"></param>
        protected override void MarkLocalObjectWithRemoteId(ref BusinessLogic.Entities.Task locObj, API.Task remoteObject)
        {
            EPLocalObjectUtils.MarkALBEZOObjectWithEPId(locObj, remoteObject);
        }

        public override API.Task SynchronizableObject
        {
            get { return _epTask; }
        }

        /// <summary>
        /// Gets concrete implementation of object converter (inherited from IEntityConverter)
        /// </summary>
        /// <returns></returns>
        public override IEntityConverter<API.Task, BusinessLogic.Entities.Task> GetConverter()
        {
            // LocalBilling is read when the converter is built, so billing must be assigned
            // through LocalBilling before this call; otherwise the converter gets the empty
            // AlbezoBilling that TaskLocalInsert starts with.
            return new AlbezoTaskConverter(LocalBilling);
        }

        public override BusinessLogic.Entities.Project GetAlbezoProject()
        {
            BusinessLogic.Entities.Project albezoProject =GetAlbezoProjectByRowId(
                                                                    EPLocalObjectUtils.ConvertToLocalRowId(SynchronizableObject.ProjectID));
            return albezoProject;
        }

        public override Category GetAlbezoTaskCategory()
        {
            // The EP category is optional: without a CategoryID, null is passed as the row id
            // instead of a converted value.
            Guid? taskRemoteCatId = null;
            if (SynchronizableObject.CategoryID.HasValue)
                taskRemoteCatId = EPLocalObjectUtils.ConvertToLocalRowId(SynchronizableObject.CategoryID.Value);

            // The project is looked up again here rather than reused from GetAlbezoProject, and
            // its ProjectID scopes the category search.
            Category category = GetAlbezoTaskCategoryByRowId(
                                                            taskRemoteCatId,
                                                                GetAlbezoProjectByRowId(
                                                                    EPLocalObjectUtils.ConvertToLocalRowId(SynchronizableObject.ProjectID)
                                                                        ).ProjectID);
            return category;
        }

        public override NewTaskStatus GetALBEZONewTaskStatus()
        {
            NewTaskStatus status = GetAlbezoNewTaskStatusByRowId(EPLocalObjectUtils.ConvertToLocalRowId(SynchronizableObject.TaskStatusID));
            return status;
        }

        /// <summary>
        /// Gets object describing a synchornization process for логгирования
        /// </summary>
        public override SynchDescription SynchObjectDescription
        {
            get
            {
                // For an insert, the target description stays empty and the action is "insert".
                return
                    new SynchDescription
                    {
                        FromObjectDescription = string.Format("EP Task '{0}', EPID = {1}", SynchronizableObject.Name, SynchronizableObject.ID),
                        ToObjectDescription = String.Empty,
                        ActionDescription = "insert",
                    };
            }
        }
    }
}
