using System;
using System.Collections;
using System.Data;
using System.Transactions;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.DataFacade;
using Solvetix.Core;
using Solvetix.Core.Interfaces;
using Solvetix.Core.Mapping;

namespace ALBEZO.BusinessLogic.Operations
{
    /// <summary>
    /// Adds, reads, moves, copies and deletes tasks and subtasks. A task's category and status are
    /// rows of its project (TT_Categories, TT_Statuses of type 'Task').
    /// </summary>
    public class TaskService
    {
        public static DACTasks Mapper
        {
            get { return MapperRegistry.GetMapper(typeof(Task)) as DACTasks; }
        }

        public static Task AddNewTask(Task task)
        {
            IDomainObject obj = task.GetAsDomainObject();
            return Mapper.Insert(ref obj) ? task : null;
        }

        public static Task AddNewTask(int projectID, int parentID, string title, string description, int categoryID,
            int status, decimal rate, int epID)
        {
            Task task = new Task
                            {
                                ProjectID = projectID,
                                ParentID = parentID,
                                Title = title,
                                Description = description,
                                CategoryID = categoryID,
                                Status = status,
                                Rate = rate,
                                EPID = epID
                            };
            return AddNewTask(task);
        }

        public static Task GetTaskByID(int taskID)
        {
            return Mapper.Find(taskID) as Task;
        }

        /// <summary>
        /// Every task, deleted ones included.
        /// </summary>
        public static TaskCollection GetAllTasks()
        {
            return ToTasks(Gateway.GetTableOfAllTasks());
        }

        public static bool UpdateTaskInfo(Task task)
        {
            IDomainObject obj = task.GetAsDomainObject();
            return Mapper.Update(ref obj);
        }

        public static TaskCollection GetSubtasksForTask(Task task)
        {
            return ToTasks(Gateway.GetTableOfSubtasks(task, false));
        }

        public static bool HasSubTasks(Task task)
        {
            return GetSubtasksForTask(task).Count > 0;
        }

        /// <summary>
        /// Deleting a task also deletes its subtasks, its time logs and its expenses.
        /// </summary>
        public static bool DeleteTask(Task task)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                IDomainObject obj = task.GetAsDomainObject();
                bool result = Mapper.Delete(ref obj);
                if (result)
                {
                    foreach (Task subtask in GetSubtasksForTask(task))
                    {
                        DeleteTask(subtask);
                    }
                    DataSet logs = Gateway.DataProvider.ExecuteDataset(Gateway.DataProvider.GetGenericCommand(
                        "SELECT * FROM TT_EntryLog WHERE IsDeleted = 0 and TaskID = ?", task.TaskID));
                    foreach (DataRow row in logs.Tables[0].Rows)
                    {
                        TimeEntryService.DeleteCascadeTask((TimeEntry)TimeEntryService.Mapper.CreateObject(row));
                    }
                    foreach (DataRow row in Gateway.GetTableOfTaskExpenses(task, false).Rows)
                    {
                        ExpenseEntryService.DeleteExpenseEntry(
                            (ExpenseEntry)ExpenseEntryService.Mapper.CreateObject(row));
                    }
                }
                scope.Complete();
                return result;
            }
        }

        /// <summary>
        /// The categories of the task's project; with no task, the categories of all projects.
        /// </summary>
        public static CategoryCollection GetCategoriesForTask(Task task)
        {
            CategoryCollection categories = new CategoryCollection();
            foreach (DataRow row in Gateway.GetTableOfCategories(task).Rows)
            {
                object category = new Category();
                MapperHelper.AssignPropertyValuesFromDR(row, ref category);
                categories.Add(category);
            }
            return categories;
        }

        public static Category GetCurrentTaskCategory(Task task)
        {
            return (Category)GetCategoriesForTask(task).FindByID(task.CategoryID);
        }

        /// <summary>
        /// The categories of the task's project other than its own.
        /// </summary>
        public static CategoryCollection GetAnotherTaskCategories(Task task)
        {
            CategoryCollection others = new CategoryCollection();
            foreach (Category category in GetCategoriesForTask(task))
            {
                if (category.CategoryID != task.CategoryID)
                    others.Add(category);
            }
            return others;
        }

        public static StatusCollection GetStausesForTask(Task task)
        {
            return ProjectService.ToStatuses(Gateway.GetTableOfStatuses(task));
        }

        public static Status GetCurrentTaskStatus(Task task)
        {
            return Gateway.GetStatusByNumber(task.ProjectID, task.Status, "Task");
        }

        /// <summary>
        /// The task statuses of the task's project other than its own.
        /// </summary>
        public static StatusCollection GetAnotherProjectStatuses(Task task)
        {
            StatusCollection others = new StatusCollection();
            foreach (Status status in GetStausesForTask(task))
            {
                if (status.Nubmer != task.Status)
                    others.Add(status);
            }
            return others;
        }

        /// <summary>
        /// Adds a copy of the task, with copies of its subtasks, to the project, under the parent
        /// task when one is given. The copy takes the project's category of the same name.
        /// </summary>
        public static Task CopyTask(Task task, Project project, Task parent)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                Task copy = (Task)task.Clone();
                copy.ID = 0;
                copy.RowID = null;
                PlaceTask(copy, task, project, parent);
                AddNewTask(copy);
                foreach (Task subtask in GetSubtasksForTask(task))
                {
                    CopyTask(subtask, project, copy);
                }
                scope.Complete();
                return copy;
            }
        }

        /// <summary>
        /// Moves the task, with its subtasks, to the project, under the parent task when one is
        /// given.
        /// </summary>
        public static void MoveTask(Task task, Project project, Task parent)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                TaskCollection subtasks = GetSubtasksForTask(task);
                PlaceTask(task, task, project, parent);
                UpdateTaskInfo(task);
                foreach (Task subtask in subtasks)
                {
                    MoveTask(subtask, project, task);
                }
                scope.Complete();
            }
        }

        private static void PlaceTask(Task target, Task source, Project project, Task parent)
        {
            Category category = GetCurrentTaskCategory(source);
            target.ProjectID = project.ProjectID;
            target.ParentID = parent == null ? 0 : parent.TaskID;
            Category projectCategory = ProjectService.GetCurrentProjectCategory(project);
            foreach (Category c in GetCategoriesForTask(target))
            {
                if (category != null && c.Name == category.Name)
                    projectCategory = c;
            }
            if (projectCategory != null)
                target.CategoryID = projectCategory.CategoryID;
        }

        /// <summary>
        /// The task's logs of the allowed users ("0" allows all), each an array in the column order
        /// EntryLogID, UserID, ProjectID, TaskID, CategoryID, EntryDate, Duration, Description,
        /// Billable, TimeFrom, TimeTo, UserName, RateType, Taxable.
        /// </summary>
        public static ArrayList GetTimeEntriesForTaskPlain(Task task, string allowedUsers)
        {
            Hashtable users = ReportHelper.GetAllowedUsers(allowedUsers);
            ArrayList entries = new ArrayList();
            IDbCommand command = Gateway.DataProvider.GetGenericCommand(SQL.GetAllTimeEntryForTask, task.TaskID, task.ProjectID);
            foreach (DataRow row in Gateway.DataProvider.ExecuteDataset(command).Tables[0].Rows)
            {
                if (users.ContainsKey(0) || users.ContainsKey(row["UserID"]))
                {
                    object[] v = row.ItemArray;
                    entries.Add(new object[] { v[0], v[1], v[2], v[4], v[3], v[5], v[9], v[6], v[10], v[7], v[8], v[11], v[12], v[13] });
                }
            }
            return entries;
        }

        internal static TaskCollection ToTasks(DataTable table)
        {
            TaskCollection tasks = new TaskCollection();
            foreach (DataRow row in table.Rows)
            {
                tasks.Add(Mapper.CreateObject(row));
            }
            return tasks;
        }
    }
}
