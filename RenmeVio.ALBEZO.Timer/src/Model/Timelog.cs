/*
 * Data for one time entry: the task it belongs to, a date, a description, a duration, optional
 * from/to times and a billable flag, plus a clone built by reflection.
 */
using System;
using System.Reflection;

namespace RenmeVio.ALBEZO.Timer.Model
{
    public class Timelog : ICloneable
    {
        /// <summary>
        /// New entries default to today's date, an empty description and billable, with no id, task
        /// or from/to times.
        /// </summary>
        public Timelog()
        {
            this.Id = null;
            this.Task = null;
            this.Date = DateTime.Today;
            this.Description = string.Empty;
            this.From = null;
            this.To = null;
            this.IsBillable = true;
        }

        public int? Id { get; set; }

        public Task Task { get; set; }

        public DateTime Date { get; set; }

        public string Description { get; set; }

        public int Duration { get; set; }

        public DateTime? From { get; set; }

        public DateTime? To { get; set; }

        public bool IsBillable { get; set; }

        /// <summary>
        /// Creates a new instance of the runtime type through its parameterless constructor and
        /// copies every public property value onto it. The copy is shallow, so the clone shares the
        /// same Task object as the original.
        /// </summary>
        public object Clone()
        {
            Type timelogType = this.GetType();
            object newTimelog = timelogType.GetConstructor(Type.EmptyTypes).Invoke(null);
            PropertyInfo[] properties = timelogType.GetProperties();
            foreach (PropertyInfo info in properties)
            {
                newTimelog.GetType().GetProperty(info.Name)
                    .SetValue(newTimelog, info.GetValue(this, null), null);
            }

            return newTimelog;
        }
    }
}
