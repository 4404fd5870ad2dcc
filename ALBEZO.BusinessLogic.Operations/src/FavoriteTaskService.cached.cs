/*
 * Manages each user's favourite tasks. Additions are inserted through the mapper registered for
 * FavoriteTask, and reads come from Gateway.GetTableOfFavoriteTasks and are turned into entities
 * by the same mapper. IsFavoriteForUser and the hashtable variant both build on
 * GetFavoriteTasksForUser, so each call queries the database again.
 */
namespace ALBEZO.BusinessLogic.Operations {
    
    public class FavoriteTaskService {
        
        public static ALBEZO.DataFacade.DACFavoriteTasks Mapper {
            get {
                return Solvetix.Core.Mapping.MapperRegistry.GetMapper(typeof(ALBEZO.BusinessLogic.Entities.FavoriteTask)) as ALBEZO.DataFacade.DACFavoriteTasks;
            }
        }
        
        /// <summary>
        /// Returns the new entity only if the mapper's Insert reports success, otherwise null.
        /// </summary>
        public static ALBEZO.BusinessLogic.Entities.FavoriteTask AddFavoriteTask(int userID, int taskID) {
            ALBEZO.BusinessLogic.Entities.FavoriteTask fTask = new ALBEZO.BusinessLogic.Entities.FavoriteTask();
            fTask.UserID = userID;
            fTask.TaskID = taskID;
            if (FavoriteTaskService.InsertFavoriteTask(fTask)) {
                return fTask;
            }
            else
                return null;
        }
        
        /// <summary>
        /// Null input and any exception during the delete both give false; otherwise the mapper's
        /// Delete result is returned.
        /// </summary>
        public static bool DeleteFavoriteTask(ALBEZO.BusinessLogic.Entities.FavoriteTask objfTask) {
            if (objfTask == null)
                return false;
            try {
                Solvetix.Core.Interfaces.IDomainObject domainObject = objfTask.GetAsDomainObject();
                return Mapper.Delete(ref domainObject);
            }
            catch {
                return false;
            }
        }
        
        /// <summary>
        /// Loads the user's full favourites list and scans it linearly, stopping at the first
        /// matching TaskID.
        /// </summary>
        public static bool IsFavoriteForUser(int taskID, int userID) {
            bool isFavorite = false;
            ALBEZO.BusinessLogic.Entities.FavoriteTaskCollection favoritTasks = FavoriteTaskService.GetFavoriteTasksForUser(userID);
            foreach (ALBEZO.BusinessLogic.Entities.FavoriteTask currentTask in ((System.Collections.ArrayList)(favoritTasks))) {
                if ((currentTask.TaskID == taskID)) {
                    isFavorite = true;
                    break;
                }
            }
            return isFavorite;
        }

        public static ALBEZO.BusinessLogic.Entities.FavoriteTaskCollection GetFavoriteTasksForUser(int userID) {
            ALBEZO.BusinessLogic.Entities.FavoriteTaskCollection results = new ALBEZO.BusinessLogic.Entities.FavoriteTaskCollection();
            System.Data.DataTable table = ALBEZO.DataFacade.Gateway.GetTableOfFavoriteTasks(userID);
            ALBEZO.BusinessLogic.Entities.FavoriteTask fav;
            foreach (System.Data.DataRow dr in table.Rows) {
                fav = ((ALBEZO.BusinessLogic.Entities.FavoriteTask)(Mapper.CreateObject(dr)));
                results.Add(fav);
            }
            return results;
        }
        
        /// <summary>
        /// Keys are FavoriteTaskID, not TaskID; Hashtable.Add throws ArgumentException if two rows
        /// share an ID.
        /// </summary>
        public static System.Collections.Hashtable GetHashtableFavoriteTasksForUser(int userID) {
            ALBEZO.BusinessLogic.Entities.FavoriteTaskCollection favoritTasks = FavoriteTaskService.GetFavoriteTasksForUser(userID);
            System.Collections.Hashtable favTasks = new System.Collections.Hashtable();
            foreach (ALBEZO.BusinessLogic.Entities.FavoriteTask currentTask in ((System.Collections.ArrayList)(favoritTasks)))
            {
                favTasks.Add(currentTask.FavoriteTaskID, currentTask);
            }
            return favTasks;
        }
        
        /// <summary>
        /// Passes the entity's domain-object view to the mapper by ref and reports its Insert
        /// result.
        /// </summary>
        private static bool InsertFavoriteTask(ALBEZO.BusinessLogic.Entities.FavoriteTask objTask) {
            Solvetix.Core.Interfaces.IDomainObject domainObject = objTask.GetAsDomainObject();
            if (Mapper.Insert(ref domainObject)) 
                return true;
            return false;
        }
    }
}
