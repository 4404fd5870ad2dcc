/*
 * Describes one comparison in a query as an operator, a field name and an optional value.
 * Descriptor turns the operator into the SQL text that SQLQueryBuilder places between the field
 * and its parameter marker. FromXml builds an entry from an element's type, fieldName and value
 * attributes, using the private constructor and then setFields.
 */
using System.Xml;

namespace Solvetix.Core.Data.QueryBuilder
{
	public class CriteriaEntry
	{
		private CriteriaEnum _Criteria;
		private string _FieldName;
		private object _Value;

		public CriteriaEnum Criteria { get { return _Criteria; } }
		/// <summary>
		/// Only In carries surrounding spaces, so field f gives "f=?" for Equal and "f IN ?" for
		/// In; NotSpecified falls through to the empty string.
		/// </summary>
		public string Descriptor 
		{ 
			get 
			{
				switch (Criteria)
				{
					case CriteriaEnum.Equal:
						return "=";
					case CriteriaEnum.GreaterThan:
						return ">";
					case CriteriaEnum.GreaterThanEqual:
						return ">=";
					case CriteriaEnum.LessThan:
						return "<";
					case CriteriaEnum.LessThanEqual:
						return "<=";
					case CriteriaEnum.NotEqual:
						return "<>";
					case CriteriaEnum.In:
						return " IN ";
					default:
						return "";
				}
			} 
		}
		public string FieldName { get { return _FieldName; } }
		public object Value { get { return _Value; } }
		
		private void setFields( CriteriaEnum criteriaType, string fieldName, object fieldValue )
		{
			_Criteria = criteriaType;
			_FieldName = fieldName;
			_Value = fieldValue;
		}
		public CriteriaEntry( CriteriaEnum criteriaType, string fieldName, object fieldValue )
		{
			setFields( criteriaType, fieldName, fieldValue );
		}
		public CriteriaEntry( CriteriaEnum criteriaType, string fieldName ) : this( criteriaType, fieldName, null )
		{
		}
		private CriteriaEntry()
		{
		}

		public static CriteriaEntry FromXml( XmlNode node )
		{
			CriteriaEntry val = new CriteriaEntry();
			CriteriaEnum crit;
			// Type names match case-sensitively, so "Equal" maps to NotSpecified; if the type or
			// fieldName attribute is missing, the indexer returns null and reading .Value throws.
			switch (node.Attributes["type"].Value )
			{
				case "equal":
					crit = CriteriaEnum.Equal;
					break;
				case "greaterthan":
					crit = CriteriaEnum.GreaterThan;
					break;
				case "greaterthanequal":
					crit = CriteriaEnum.GreaterThanEqual;
					break;
				case "lessthan":
					crit = CriteriaEnum.LessThan;
					break;
				case "lessthanequal":
					crit = CriteriaEnum.LessThanEqual;
					break;
				case "notequal":
					crit = CriteriaEnum.NotEqual;
					break;
				case "in":
					crit = CriteriaEnum.In;
					break;
				default:
					crit = CriteriaEnum.NotSpecified;
					break;
			}
			// A value attribute that is present is stored as a string, and an absent one leaves
			// Value null.
			object valToSet = node.Attributes["value"] == null ? null : node.Attributes["value"].Value;
			val.setFields(crit, node.Attributes["fieldName"].Value, valToSet);

			return val;	
		}
	}
}
