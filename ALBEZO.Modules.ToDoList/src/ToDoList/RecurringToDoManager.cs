/*
 * Keeps one shared manager, created on first use, and a list of recurring to-do items that is
 * filled through Load the first time it is read.
 */
using System.Collections.Generic;

namespace ALBEZO.Modules.ToDoList
{
    public class RecurringToDoManager
    {
        private static RecurringToDoManager _instance = null;

        private List<IRecurringTodo> _recurringToDoCollection = null;

        /// <summary>
        /// Being private, the constructor leaves Instance as the only way for other classes to get
        /// a manager.
        /// </summary>
        private RecurringToDoManager()
        {

        }

        /// <summary>
        /// The first read creates the manager, and every later read returns that same object.
        /// </summary>
        public static RecurringToDoManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new RecurringToDoManager();
                return _instance;
            }
        }

        /// <summary>
        /// Load is called only while the field is null; after it holds a list, each read returns
        /// that list.
        /// </summary>
        public List<IRecurringTodo> ReccuringToDoCollection
        {
            get 
            {
                if (_recurringToDoCollection == null)
                {
                    _recurringToDoCollection = Load();
                }
                return _recurringToDoCollection; 
            }

        }

        public List<IRecurringTodo> Load()
        {
            return _recurringToDoCollection;
        }

        public void Generate()
        {
            
        }

        private void GenerateToDo(IRecurringTodo recurring)
        {
        }
    }
}
