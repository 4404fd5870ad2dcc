/*
 * Class attribute storing one table name, given to its constructor and exposed read-only as
 * TableName.
 */
using System;

namespace Solvetix.Core.Attributes
{
	[AttributeUsage(AttributeTargets.Class)]
	public class TableMapping : System.Attribute
	{
		public string TableName
		{
			get {return _tableName;}
		}

		public TableMapping(string tblName)
		{
			_tableName = tblName;
		}

		private string _tableName;
	}
}
