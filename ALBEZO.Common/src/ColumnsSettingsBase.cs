using System;
using System.Collections.Generic;
using System.Reflection;

namespace ALBEZO.Common
{
	/// <summary>
	/// Base of the grid columns settings containers: their ColumnSettings properties as a list.
	/// </summary>
	[Serializable]
	public abstract class ColumnsSettingsBase
	{
		/// <summary>
		/// The settings of every column, in the order the properties are declared.
		/// </summary>
		public List<ColumnSettings> GetSettingsList()
		{
			List<ColumnSettings> result = new List<ColumnSettings>();
			foreach (PropertyInfo property in GetType().GetProperties())
			{
				if (property.PropertyType == typeof(ColumnSettings) && property.GetIndexParameters().Length == 0)
					result.Add((ColumnSettings)property.GetValue(this, null));
			}
			return result;
		}
	}
}
