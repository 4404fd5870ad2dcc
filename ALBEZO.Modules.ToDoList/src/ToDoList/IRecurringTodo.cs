using System;
using System.Collections.Generic;
using Solvetix.Core;
using Solvetix.Core.Attributes;

namespace ALBEZO.Modules.ToDoList
{
    public interface IRecurringTodo
    {
        int ID { get; set; }
        DateTime LastGenerateDate { get; set; }
        ToDoList ToDo { get; set; }
        List<DateTime> ToDoDates { get; }
    }
}
