using System;
using System.Collections.Generic;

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
        /// The days the to-do recurs on since it was last generated, up to today: each day after
        /// LastGenerateDate, or today alone when it was never generated.
        /// </summary>
        public List<DateTime> ToDoDates
        {
            get
            {
                List<DateTime> dates = new List<DateTime>();
                DateTime day = _lastGenerateDate == DateTime.MinValue ? DateTime.Today : _lastGenerateDate.Date.AddDays(1);
                for (; day <= DateTime.Today; day = day.AddDays(1))
                    dates.Add(day);
                return dates;
            }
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
