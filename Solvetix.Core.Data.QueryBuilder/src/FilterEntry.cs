/*
 * Groups the criteria that apply to one table. SQLQueryBuilder turns instances of exactly this
 * type into WHERE conditions, and its subclasses describe joins and the selected table.
 */
using System.Xml;
using System.Collections;

namespace Solvetix.Core.Data.QueryBuilder
{
	public class FilterEntry
	{
		private ArrayList _Criteria = new ArrayList();
		private string _TableName;

		public string TableName { get { return _TableName; } }
		public ArrayList Criteria { get { return _Criteria; } }

		public FilterEntry( string tableName, CriteriaEntry[] critList )
		{
			_TableName = tableName;
			// A null array leaves the criteria list empty.
			if( critList != null )
				foreach( CriteriaEntry crit in critList )
					_Criteria.Add( crit );
		}

		public static FilterEntry FromXml( XmlNode node )
		{
			FilterEntry val = new FilterEntry( node.Attributes["tableName"].Value, null );
			// Every child node is parsed as a criteria element.
			foreach( XmlNode critNode in node.ChildNodes )
				val.Criteria.Add( CriteriaEntry.FromXml(critNode) );

			return val;	
		}
	}
}
