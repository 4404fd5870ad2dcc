/*
 * Models one task and writes it as a task XML element. An ID of -1 means unassigned, and that ID
 * element is left out. Validate requires only a name. The billable flag is written as "1" or "0",
 * and the rate with two decimals in the invariant culture. Equality and hashing use the ID alone.
 * Two Task objects with the same ID count as one in hashed collections and list lookups, even if
 * their names or rates differ.
 */
using System;
using System.Xml;
using System.Globalization;

namespace ALBEZO.Plugins.FreshBooksSynchronizer.API
{
	/// <summary>
	/// Summary description for Task.
	/// </summary>
	public class Task:BaseItem
	{
		#region private fields
		private int task_id;
		private string name;
		private bool billable;
		/// <summary>
		/// Rate starts at 0, so an unset rate is written as "0.00".
		/// </summary>
		private double rate = 0;
		private string description;
		#endregion

		/// <summary>
		/// Task
		/// </summary>
		public Task()
		{
			this.task_id = -1;
		}

		/// <summary>
		/// Task
		/// </summary>
		/// <param name="id"></param>
		public Task(int id)
		{
			this.task_id = id;
		}

		#region Properties

		/// <summary>
		/// ID
		/// </summary>
		public int ID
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
		/// Name
		/// </summary>
		public string Name
		{
			set
			{
				this.name = value;
			}
			get
			{
				return this.name;
			}
		}

		/// <summary>
		/// Billable
		/// </summary>
		public bool Billable
		{
			set
			{
				this.billable = value;
			}
			get
			{
				return this.billable;
			}
		}

		/// <summary>
		/// Rate
		/// </summary>
		public double Rate
		{
			set
			{
				this.rate = value;
			}
			get
			{
				return this.rate;
			}
		}

		/// <summary>
		/// Description
		/// </summary>
		public string Description
		{
			set
			{
				this.description = value;
			}
			get
			{
				return this.description;
			}
		}
		#endregion
	
		/// <summary>
		/// Validate
		/// </summary>
		public override void Validate()
		{
			if(this.name == null || this.name.Equals(string.Empty))
				throw new ArgumentException("Fill requered field Name","Name");
		}

		/// <summary>
		/// MakeXML
		/// </summary>
		/// <param name="writer"></param>
		public override void  MakeXML(XmlWriter writer)
		{
			writer.WriteStartElement("task");

			if(task_id != -1)
				writer.WriteElementString("task_id",this.task_id.ToString());

			writer.WriteElementString("name",this.name);
			// The boolean flag is sent as the digit 1 or 0, not as true/false text.
			if(this.billable)
				writer.WriteElementString("billable", "1");
			else
				writer.WriteElementString("billable", "0");

			// Same invariant "F" format as Project, e.g. 40 becomes "40.00".
			writer.WriteElementString("rate", this.rate.ToString("F",CultureInfo.InvariantCulture));

			writer.WriteElementString("description",this.description);
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Equals
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			// Requires the exact same runtime type, so a Task is never equal to an instance of a
			// subclass even with the same ID.
			if(obj == null || this.GetType() != obj.GetType())
				return false;
			else
			{
				Task task = (Task)obj;

				// Compares IDs only; two new tasks that both still have ID -1 are therefore equal.
				return this.ID == task.ID;
			}

		}

		/// <summary>
		/// GetHashCode
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Hashes the ID so that tasks equal under Equals always land in the same hash bucket.
			return this.ID.GetHashCode();
		}
	}
}
