/*
 * Assembles a parameterised SELECT statement from a ReturnValueEntry and a list of filters.
 * CreateQuery fills the template with the select list, the FROM table, join clauses built from
 * JoinEntry filters, and a WHERE clause built from filters of exactly type FilterEntry; it ignores
 * other filter types. Each WHERE condition gets a ? marker, and its value is appended to Params in
 * the same order.
 */
using System;
using System.Collections;
using System.Text;

namespace Solvetix.Core.Data.QueryBuilder
{
	public class SQLQueryBuilder
	{
		private const string selectText = "SELECT {0}FROM {1}{2}{3}";

		private ReturnValueEntry _ReturnValue = null;
		private ArrayList _Filters = new ArrayList();
		/// <summary>
		/// This list is never cleared, so a second CreateQuery call appends every value again after
		/// the first call's values.
		/// </summary>
		private ArrayList paramList = new ArrayList();

		public ReturnValueEntry ReturnValue { get { return _ReturnValue; } }
		public ArrayList Filters { get { return _Filters; } }
		public ArrayList Params { get { return paramList; } }

		public SQLQueryBuilder()
		{}
		/// <summary>
		/// filters must not be null, because the foreach over it would throw.
		/// </summary>
		public SQLQueryBuilder( ReturnValueEntry returnValue, FilterEntry[] filters ):this()
		{
			_ReturnValue = returnValue;
			foreach( FilterEntry filter in filters )
				_Filters.Add( filter );
		}

		private string processJoins()
		{
			StringBuilder b = new StringBuilder();
			foreach( FilterEntry filter in Filters )
			{
				JoinEntry join = filter as JoinEntry;
				if( join != null )
				{
					switch( join.JoinType )
					{
						case JoinEntry.JoinTypeEnum.Inner:
							b.Append( Environment.NewLine + "INNER JOIN " );
							break;
						case JoinEntry.JoinTypeEnum.Left:
							b.Append( Environment.NewLine + "LEFT OUTER JOIN " );
							break;
						case JoinEntry.JoinTypeEnum.Right:
							b.Append( Environment.NewLine + "RIGHT OUTER JOIN " );
							break;
					}
					b.Append( join.TableName + " ON " );
					// Criteria pair up by index. For example, Left table A with field x and join
					// table B with field y give "INNER JOIN B ON A.x=B.y". Only the joined side's
					// operator is checked.
					if( join.Left.Criteria.Count != join.Criteria.Count )
						throw new ArgumentOutOfRangeException( "Join criteria count must be the same for both left and right elements" );
                    
					for( int i = 0; i < join.Criteria.Count; i++ )
					{
						CriteriaEntry rightField = join.Criteria[i] as CriteriaEntry;
						CriteriaEntry leftField = join.Left.Criteria[i] as CriteriaEntry;
						if( rightField.Criteria != CriteriaEnum.Equal )
							throw new InvalidOperationException( rightField.Criteria + " operation is not supported for joins" );
						b.Append( join.Left.TableName + "." + leftField.FieldName + "=" + join.TableName + "." + rightField.FieldName );
						if( i < join.Criteria.Count - 1 )
							b.Append( " AND " );
					}
				}
			}
			return b.ToString();
		}
		private string processReturnFields()
		{
			StringBuilder b = new StringBuilder();
			for( int i = 0; i < ReturnValue.FieldList.Length; i++ )
			{
				ReturnFieldEntry field = ReturnValue.FieldList[i];
				b.Append( field.TableName + "." + field.FieldName + " " + field.Alias );
				if( i < ReturnValue.FieldList.Length - 1 )
					b.Append( ", " );
			}
			// The trailing newline puts FROM on its own line, since the template has no space
			// before FROM.
			b.Append( Environment.NewLine );
			return b.ToString();
		}
		/// <summary>
		/// Lets the WHERE builder join groups with AND without leaving one at the end.
		/// </summary>
		private bool hasPlainFilterAfter( int index )
		{
			for( int k = index + 1; k < Filters.Count; k++ )
				if( Filters[k].GetType() == typeof( FilterEntry ) )
					return true;
			return false;
		}
		private string processWhereClause()
		{
			StringBuilder b = new StringBuilder();
			bool addWhere = true;
			int i = 0;
			foreach( FilterEntry filter in Filters )
			{
				// Filters [F1(a,b), join, F2(c)] give "WHERE F1.a=? AND F1.b=? AND F2.c=?" across
				// several lines. A plain filter with no criteria still emits WHERE, and also an
				// AND if another plain filter follows.
				if( filter.GetType() == typeof( FilterEntry ) )
				{
					if( addWhere )
					{
						b.Append( Environment.NewLine + "WHERE " );
						addWhere = false;
					}
					for( int j = 0; j < filter.Criteria.Count; j++ )
					{
						CriteriaEntry ce = filter.Criteria[j] as CriteriaEntry;
						b.Append( filter.TableName + "." + ce.FieldName + ce.Descriptor + "?" );
						paramList.Add( ce.Value );
						if( j < filter.Criteria.Count - 1 )
							b.Append( " AND " + Environment.NewLine );
					}
					if( hasPlainFilterAfter( i ) )
						b.Append( " AND " + Environment.NewLine );
				}
				i++;
			}
			return b.ToString();
		}
		public string CreateQuery()
		{
			string ret = selectText;
			// processWhereClause is the last argument, so it runs last and fills Params.
			ret = string.Format( ret, this.processReturnFields(), ReturnValue.TableName, this.processJoins(), this.processWhereClause() );
			return ret;
		}
	}
}
