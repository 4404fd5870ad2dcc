/*
 * Models one logged block of time against a project and task, written as a time_entry XML element.
 * Project and task IDs start at -1. Validate rejects the entry until both are set, checking the
 * task first. MakeXML leaves out only the entry's own ID when it is -1. It always writes both
 * foreign IDs, hours with two decimals, and the date as yyyy-MM-dd.
 */
using System;
using System.Xml;
using System.Globalization;

namespace ALBEZO.Plugins.FreshBooksSynchronizer.API
{

	/// <summary>
	/// TimeEntry
	/// </summary>
	public class TimeEntry:BaseItem
	{
		#region private fields
		private int time_entry_id;
		private int project_id = -1;
		private int task_id = -1;
		private double hours = 0;
		private string notes;
		/// <summary>
		/// If never set this stays DateTime.MinValue, which MakeXML writes as "0001-01-01".
		/// </summary>
		private DateTime date;
		#endregion

		#region public properties

		/// <summary>
		/// TimeEntry
		/// </summary>
		public TimeEntry()
		{
			this.time_entry_id = -1;
		}

		/// <summary>
		/// TimeEntry
		/// </summary>
		/// <param name="id"></param>
		public TimeEntry(int id)
		{
			this.time_entry_id = id;
		}

		/// <summary>
		/// Validate
		/// </summary>
		public override void Validate()
		{
			// Task is checked before project, so an entry missing both reports TaskID.
			if(this.task_id==-1)
				throw new ArgumentException("Fill requered field TaskID", "TaskID");

			if(this.project_id == -1)
				throw new ArgumentException("Fill requered field ProjectID", "ProjectID");
		}

		/// <summary>
		/// MakeXML
		/// </summary>
		/// <param name="writer"></param>
		public override void MakeXML(XmlWriter writer)
		{
			writer.WriteStartElement("time_entry");

			if(time_entry_id != -1)
				writer.WriteElementString("time_entry_id",time_entry_id.ToString());
		
			// Unlike the entry ID, both IDs are written even when still -1, so call Validate
			// before this.
			writer.WriteElementString("project_id",this.project_id.ToString());
			writer.WriteElementString("task_id",this.task_id.ToString());
			// Invariant "F" format: 1.5 hours becomes "1.50".
			writer.WriteElementString("hours",this.hours.ToString("F",CultureInfo.InvariantCulture));
			writer.WriteElementString("notes",this.notes);
			// Only the date part is sent; any time of day on the DateTime is dropped, and the
			// invariant culture keeps the digits and separators fixed.
			writer.WriteElementString("date",this.date.ToString("yyyy-MM-dd",CultureInfo.InvariantCulture));

			writer.WriteEndElement();
		}

		
		/// <summary>
		/// ID
		/// </summary>
		public int ID
		{
			set
			{
				this.time_entry_id = value;
			}
			get
			{
				return this.time_entry_id;
			}
		}

		/// <summary>
		/// ProjectID
		/// </summary>
		public int ProjectID
		{
			set
			{
				this.project_id = value;
			}
			get
			{
				return this.project_id;
			}
		}

		/// <summary>
		/// TaskID
		/// </summary>
		public int TaskID
		{
			set
			{
				this.task_id = value;
			}
			get
			{
				return this.task_id;
			}
		}

		/// <summary>
		/// Hours
		/// </summary>
		public double Hours
		{
			set
			{
				this.hours = value;
			}
			get
			{
				return this.hours;
			}
		}

		/// <summary>
		/// Notes
		/// </summary>
		public string Notes
		{
			set
			{
				this.notes = value;
			}
			get
			{
				return this.notes;
			}
		}

		/// <summary>
		/// Date
		/// </summary>
		public DateTime Date
		{
			set
			{
				this.date = value;
			}
			get
			{
				return this.date;
			}
		}

		#endregion
	}
}
