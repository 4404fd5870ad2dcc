/*
 * Declares the members a recurring to-do must expose, without implementing any behaviour.
 */
using System;
using System.Collections.Generic;

namespace ALBEZO.Modules.Todo
{
    public interface IRecurringTodo
    {
        int ID { get; set; }
        DateTime LastGenerateDate { get; set; }
        ToDoList ToDo { get; set; }
        /// <summary>
        /// The property has only a getter, but callers can still change the returned list.
        /// </summary>
        List<DateTime> ToDoDates { get; }
    }
}
