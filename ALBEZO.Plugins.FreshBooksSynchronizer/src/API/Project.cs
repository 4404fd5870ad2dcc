/*
 * Models a project and writes it as a project XML element for the remote API. ID and client ID use
 * -1 for "not set", and those elements are left out of the XML then. Validate requires only a
 * name. MakeXML turns the billing enum into a hyphenated keyword. It prints the rate with two
 * decimals in the invariant culture, and reduces the task list to bare task IDs.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Xml;

namespace ALBEZO.Plugins.FreshBooksSynchronizer.API
{
	/// <summary>
	/// Project
	/// </summary>
	public class Project:BaseItem
	{
		#region private fields
		private int project_id;
		private string name;
		/// <summary>
		/// A new project bills by task rate unless BillMethod is changed, so MakeXML writes
		/// "task-rate" by default.
		/// </summary>
		private BillingMethodTypes bill_method = BillingMethodTypes.TaskRate;
		/// <summary>
		/// -1 keeps the project unattached: MakeXML then writes no client_id element.
		/// </summary>
		private int client_id = -1;
		private double rate;
		private string description;
		/// <summary>
		/// MakeXML casts each element to Task in its foreach, so this list must hold only Task
		/// objects or serialization throws InvalidCastException.
		/// </summary>
		private ArrayList tasks = new ArrayList();
		#endregion

		/// <summary>
		/// Project
		/// </summary>
		public Project()
		{
			this.project_id = -1;
		}

		/// <summary>
		/// Project
		/// </summary>
		/// <param name="ID"></param>
		public Project(int ID)
		{
			this.project_id = ID;
		}

		#region Properties

		/// <summary>
		/// ID
		/// </summary>
		public int ID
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
		/// BillMethod
		/// </summary>
		public BillingMethodTypes BillMethod
		{
			set
			{
				this.bill_method = value;
			}
			get
			{
				return this.bill_method;
			}
		}

		/// <summary>
		/// ClientID
		/// </summary>
		public int ClientID
		{
			set
			{
				this.client_id = value;
			}
			get
			{
				return this.client_id;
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

		/// <summary>
		/// Tasks
		/// </summary>
		public ArrayList Tasks
		{
			// Replaces the whole list; a null list makes MakeXML throw when it reads Count.
			set
			{
				this.tasks = value;
			}
			get
			{
				return this.tasks;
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
			writer.WriteStartElement("project");

			if(this.project_id != -1)
				writer.WriteElementString("project_id",this.project_id.ToString());

			writer.WriteElementString("name",this.name);
			// Only these four enum values produce a bill_method element; any other value writes
			// none.
			switch(this.bill_method)
			{
				case BillingMethodTypes.FlatRate:
					writer.WriteElementString("bill_method","flat-rate");
					break;
				case BillingMethodTypes.TaskRate:
					writer.WriteElementString("bill_method","task-rate");
					break;
				case BillingMethodTypes.ProjectRate:
					writer.WriteElementString("bill_method","project-rate");
					break;
				case BillingMethodTypes.StaffRate:
					writer.WriteElementString("bill_method","staff-rate");
					break;
			}
			
			if(this.client_id != -1) 
				writer.WriteElementString("client_id",this.client_id.ToString());

			// The "F" format with the invariant culture gives two decimals and a period separator
			// whatever the machine's locale, e.g. 12.5 becomes "12.50".
			writer.WriteElementString("rate",this.rate.ToString("F",CultureInfo.InvariantCulture));
			writer.WriteElementString("description",this.description);
			
			// The tasks element appears only when there is at least one task, and each task is
			// written as its ID alone. Tasks 3 and 7 give
			// <tasks><task_id>3</task_id><task_id>7</task_id></tasks>.
			if(this.tasks.Count > 0)
			{
				writer.WriteStartElement("tasks");

				foreach(Task task in this.tasks)
				{
					writer.WriteElementString("task_id",task.ID.ToString());
				}
				
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}	
	}
}
