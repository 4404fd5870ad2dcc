using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    /// <summary>
    /// Delete an existing ALBEZO project через ALBEZO_API BusinessLogic
    /// </summary>
    internal abstract class ProjectLocalDelete : DeleteLocalSynchObject<Project>
    {
        /// <summary>
        /// Deletes an existing object in ALBEZO application using API BusinessLogic
        /// </summary>
        /// <param name="localObj"></param>
        public override void DeleteLocalObject(Project localObj)
        {
            // The cache is changed only after the service reports success.
            if (ProjectService.DeleteProject(localObj))
            {
                int index = AlbezoSynchObjectsCache.AllAlbezoProjects.FindIndex(
                                                                            delegate(Project p) {
                                                                                return p.ProjectID == localObj.ProjectID;
                                                                            });
                // FindIndex yields -1 when the project is not cached, and RemoveAt(-1) throws.
                AlbezoSynchObjectsCache.AllAlbezoProjects.RemoveAt(index);
            }
        }
    }
}
