using System.Reflection;

namespace Solvetix.Core
{
	/// <summary>
	/// Mapping between .NET and Database properties. Ex. Property ID <-> Column ID
	/// </summary>
	public class PropertyMapping
	{
		/// <summary>
		/// Built by MapperHelper from a property's FieldMapping attribute. Instances are shared
		/// through the per-type cache, so changing one affects every user of that type.
		/// </summary>
		private	string			_propName;
		private	string			_fieldName;
		/// <summary>
		/// Not set by the constructor; it stays null until assigned.
		/// </summary>
		private object 			_value;
		private	PropertyInfo	_prop;
		private bool			_ispk;
		private bool			_isreadonly;

		/// <summary>
		/// true is this property is the Primary Key
		/// </summary>
		public bool IsPK
		{
			get { return _ispk;}
			set { _ispk=value;}
		}
		
		/// <summary>
		/// true is this property is read-only
		/// </summary>
		public bool IsReadonly
		{
			get { return _isreadonly;}
			set { _isreadonly=value;}
		}
		
		/// <summary>
		/// .NET Property Info
		/// </summary>
		public PropertyInfo PropertyInfo
		{
			get { return _prop;}
			set { _prop=value;}
		}
		
		/// <summary>
		/// Property current value
		/// </summary>
		public object Value
		{
			get { return _value;}
			set { _value=value;}
		}

		/// <summary>
		/// Name of the .NET property
		/// </summary>
		public string PropertyName
		{
			get { return _propName;}
			set { _propName=value;}
		}

		/// <summary>
		/// Name of the Database column
		/// </summary>
		public string FieldName
		{
			get { return _fieldName;}
			set { _fieldName=value;}
		}

		public PropertyMapping (string propName, string fieldName, PropertyInfo propInfo, bool IsPrimary,bool isRead)
		{
			_propName = propName;
			_fieldName = fieldName;
			_prop=propInfo;
			_ispk = IsPrimary;
			_isreadonly = isRead;
		}
	}
}
