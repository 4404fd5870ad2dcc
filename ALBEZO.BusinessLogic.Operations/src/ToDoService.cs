using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;
using ALBEZO.DataFacade;
using Solvetix.Core.Interfaces;
using Solvetix.Core;
using System.Data;
using ALBEZO.Common;
namespace ALBEZO.BusinessLogic.Operations {
    public class ToDoService {
        /// <summary>
        /// Obtine obiectul de tip <see cref="DACToDo"/>
        /// </summary>
        public static DACToDo Mapper
        {
            // The mapper is looked up again on every access. The as-cast yields null if the
            // registered mapper is not a DACToDo, and every call below would then throw
            // NullReferenceException.
            get { return MapperRegistry.GetMapper(typeof(ToDo)) as DACToDo; }
        }

        public static ToDo AddNewToDo(int userID, object projectID, int priorityID, string title, DateTime duedate, bool completed)
        {
            ToDo objToDo = new ToDo(); 
            objToDo.ID = 0;
            objToDo.UserID = NavigationHelper.CurrentUser.UserId;
            objToDo.ProjectID = projectID;
            objToDo.PriorityID = priorityID;
            objToDo.Title = title;
            objToDo.DueDate = duedate;
            objToDo.Completed = completed;
            if (InsertToDo(objToDo)) return objToDo;

            return null;
        }

        public static ToDo AddNewToDo(DataRow dr)
        {
            // The registered mapper builds the entity from the row's columns, so the row must
            // carry the columns that mapper reads.
            ToDo tAux = (ToDo)MapperRegistry.GetMapper(typeof(ToDo))
                .CreateObject(dr);
            if (InsertToDo(tAux))
                return tAux;

            return null;
        }

        private static bool InsertToDo(ToDo objToDo) { 
            IDomainObject obj = objToDo.GetAsDomainObject();
            return Mapper.Insert(ref obj);
        }

        /// <param name="objToDo"><see cref="ToDo"/></param>
        public static bool DeleteToDo(ToDo objToDo) { 
            IDomainObject obj = objToDo.GetAsDomainObject();
            return Mapper.Delete(ref obj);
        }
        /// <param name="dr"><see cref="DataRow"/></param>
        public static bool DeleteToDo(DataRow dr){
            if (dr["ToDoID"] != DBNull.Value){
                ToDo tAux = new ToDo();
                int nID = (int)dr["ToDoID"];
                tAux.ID = nID;
                tAux.ToDoID = nID;
                // AcceptChanges runs before the delete, so the row's pending changes are committed
                // in its DataTable even if Mapper.Delete then returns false.
                dr.AcceptChanges();
                return DeleteToDo(tAux);
            }
            return true;
        }
        public static bool UpdateToDoInfo(ToDo objToDo) { 
            IDomainObject obj = objToDo.GetAsDomainObject();
            return Mapper.Update(ref obj);
        }

        public static bool UpdateToDoInfo(DataRow dr)
        {
            ToDo objToDo = new ToDo();
            // Each cast throws InvalidCastException on a DBNull column, except ProjectID, which
            // stays an object, and Title, which goes through ToString.
            objToDo.ToDoID = (int)dr["ToDoID"];
            objToDo.ProjectID = dr["ProjectID"];
            objToDo.UserID = (int)dr["UserID"];
            objToDo.PriorityID = (int)dr["PriorityID"];
            objToDo.Title = (string)dr["Title"].ToString();
            objToDo.DueDate = (DateTime)dr["DueDate"];
            objToDo.Completed = (bool)dr["Completed"];
            return UpdateToDoInfo(objToDo);
        } 
    }
}
