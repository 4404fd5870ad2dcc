/*
 * Names the table after FROM and the columns to select. It inherits an empty criteria list, so it
 * adds no join or WHERE text.
 */
using System.Xml;

namespace Solvetix.Core.Data.QueryBuilder
{
	public class ReturnValueEntry : FilterEntry
	{
		private ReturnFieldEntry[] _FieldList = null;

		public ReturnFieldEntry[] FieldList { get { return _FieldList; } }

		public ReturnValueEntry( string tableName, ReturnFieldEntry[] fieldList )	: base( tableName, new CriteriaEntry[0] )
		{
			_FieldList = fieldList;
		}

		public static new ReturnValueEntry FromXml( XmlNode node )
		{
			ReturnValueEntry val = new ReturnValueEntry( node.Attributes["tableName"].Value, null );
			// Every child node, whatever its name, fills one slot of the array in document order.
			val._FieldList = new ReturnFieldEntry[node.ChildNodes.Count];
			int i = 0;
			foreach (XmlNode returnFieldNode in node.ChildNodes)
			{
				val._FieldList[i] = ReturnFieldEntry.FromXml(returnFieldNode);
				i++;
			}
			return val;	
		}
	}
}
