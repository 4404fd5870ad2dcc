using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using ALBEZO.Common;

namespace ALBEZO.Controls.Grid
{
	/// <summary>
	/// A filter for a BaseGrid: each property marked with a FilterValueAttribute adds one condition
	/// on its data source field; a null value adds none. The conditions are joined with AND into
	/// the row filter of the grid's DataView.
	/// </summary>
	public abstract class BaseGridFilter
	{
		/// <summary>
		/// The DataView row filter expression of the set values.
		/// </summary>
		public virtual string GetFilterString()
		{
			List<string> conditions = new List<string>();
			foreach (PropertyInfo property in GetType().GetProperties())
			{
				foreach (FilterValueAttribute attribute in property.GetCustomAttributes(typeof(FilterValueAttribute), true))
				{
					string condition = attribute.GetCondition(property.GetValue(this, null));
					if (!string.IsNullOrEmpty(condition))
						conditions.Add("(" + condition + ")");
				}
			}
			return string.Join(" AND ", conditions.ToArray());
		}
	}

	/// <summary>
	/// Marks a filter property and names the data source field it filters.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public abstract class FilterValueAttribute : Attribute
	{
		public string DataSourceFieldName { get; set; }

		/// <summary>
		/// The condition for a value; null or empty when the value filters nothing.
		/// </summary>
		public abstract string GetCondition(object value);

		protected string Field
		{
			get { return "[" + DataSourceFieldName + "]"; }
		}

		protected static string Literal(object value)
		{
			if (value is bool)
				return (bool)value ? "true" : "false";
			if (value is DateTime)
				return "#" + ((DateTime)value).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#";
			if (value is string)
				return "'" + ((string)value).Replace("'", "''") + "'";
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// Equal to a number (an id); a bool value compares the field as a boolean.
	/// </summary>
	public class NumberFilterValueAttribute : FilterValueAttribute
	{
		public override string GetCondition(object value)
		{
			if (value == null)
				return null;
			if (value is bool)
				return "CONVERT(" + Field + ", 'System.Boolean') = " + Literal(value);
			return Field + " = " + Literal(value);
		}
	}

	/// <summary>
	/// An Access yes/no field (-1 for yes, 0 for no, or a boolean): any non-zero value is yes.
	/// </summary>
	public class AccessBooleanFilterValueAttribute : FilterValueAttribute
	{
		public override string GetCondition(object value)
		{
			if (value == null)
				return null;
			return "ISNULL(CONVERT(" + Field + ", 'System.Boolean'), false) = " + Literal(value);
		}
	}

	/// <summary>
	/// One of a set of numbers; the set holding SelectAllValue (or an empty set) filters nothing.
	/// </summary>
	public class NumberSetFilterValueAttribute : FilterValueAttribute
	{
		public NumberSetFilterValueAttribute()
		{
			SelectAllValue = int.MinValue;
		}

		public int SelectAllValue { get; set; }

		public override string GetCondition(object value)
		{
			IEnumerable values = value as IEnumerable;
			if (values == null)
				return null;
			List<string> literals = new List<string>();
			foreach (object item in values)
			{
				if (Convert.ToInt32(item) == SelectAllValue)
					return null;
				literals.Add(Literal(item));
			}
			if (literals.Count == 0)
				return null;
			return Field + " IN (" + string.Join(", ", literals.ToArray()) + ")";
		}
	}

	/// <summary>
	/// A date within a DatePeriod, both days included.
	/// </summary>
	public class DatePeriodFilterValueAttribute : FilterValueAttribute
	{
		public override string GetCondition(object value)
		{
			DatePeriod period = value as DatePeriod;
			if (period == null)
				return null;
			return Field + " >= " + Literal(period.DateFrom.Date) + " AND " + Field + " < " + Literal(period.DateTo.Date.AddDays(1));
		}
	}
}
