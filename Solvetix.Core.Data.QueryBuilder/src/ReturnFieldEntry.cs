/*
 * Names one selected column by table, field and alias; SQLQueryBuilder writes it as table.field,
 * then a space, then Alias.
 */
using System.Xml;

namespace Solvetix.Core.Data.QueryBuilder
{
	public class ReturnFieldEntry
	{
		private string _TableName;
		private string _FieldName;
		private string _Alias = string.Empty;

		public string TableName { get { return _TableName; } }
		public string FieldName { get { return _FieldName; } }
		public string Alias { get { return _Alias; } }

		public ReturnFieldEntry( string tableName, string fieldName )
		{
			_TableName = tableName;
			_FieldName = fieldName;
		}

		/// <summary>
		/// The alias is written exactly as given, so alias x yields "t.f x".
		/// </summary>
		public ReturnFieldEntry( string tableName, string fieldName, string alias ) : this( tableName, fieldName )
		{
			this._Alias = alias;
		}

		private void setFields( string tableName, string fieldName, string alias )
		{
			this._TableName = tableName;
			this._FieldName = fieldName;
			this._Alias = alias;
		}
		private ReturnFieldEntry()
		{
		}

		public static ReturnFieldEntry FromXml( XmlNode node )
		{
			ReturnFieldEntry val = new ReturnFieldEntry();
			// FromXml stores the alias with " as " already prefixed, so alias x yields "t.f  as
			// x", and a missing alias yields an empty string.
			string alias = node.Attributes["alias"] == null ? "" : " as " + node.Attributes["alias"].Value;
			val.setFields(node.Attributes["tableName"].Value, node.Attributes["fieldName"].Value, alias );

			return val;	
		}
	}
}
