using System;

namespace ALBEZO.Modules.ToDoList
{
    public class DailyReccuring : IRecurringTodo
    {
        int _id = 0;
        public int ID
        {	
	        get { return _id;}
	        set { _id = value;}
        }
        /// <summary>
        /// Starts at DateTime.MinValue, which is earlier than any real date until it is first set.
        /// </summary>
        DateTime _lastGenerateDate = DateTime.MinValue;
        public DateTime LastGenerateDate
        {	
	        get { return _lastGenerateDate;}
	        set { _lastGenerateDate = value;}
        }

        /// <summary>
        /// Stays null until a to-do is assigned.
        /// </summary>
        ToDoList _todo = null;

        public ToDoList ToDo
        {
            get { return _todo; }
            set { _todo = value; }
        }
    }
}
