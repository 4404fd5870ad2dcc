using System;
using System.Xml.Serialization;

namespace Solvetix.Core
{
	/// <summary>
	/// Represents the name of a class property together
	/// with its value.
	/// </summary>
	public sealed class PropertyDescriptionEntry
	{
		private string _propName;
		private object _propValue;

		/// <summary>
		/// Returns the name of the property inside the class
		/// </summary>
		public string PropertyName
		{
			get{ return _propName;}
			set{_propName = value;}
		}
		/// <summary>
		/// Returns the actual value of the property
		/// </summary>
		public object Value
		{
			get{ return _propValue;}
			set{_propValue = value;}
		}
		/// <summary>
		/// Constructs a property description objet
		/// </summary>
        public PropertyDescriptionEntry()
		{
			// A new entry has an empty name and a null value until assigned.
			_propName = String.Empty;
			_propValue = null;
        }
		/// <summary>
		/// Constructs a property description
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="propertyValue"></param>
		public PropertyDescriptionEntry(string propertyName,object propertyValue):this()
		{
			// Both values are stored as given; a null name is not replaced by the empty string set
			// by the chained constructor.
			this._propName = propertyName;
			this._propValue = propertyValue;
		}
	}
}
