/*
 * Describes a join to TableName. Its own Criteria hold the joined table's fields, and Left holds
 * the other table's fields, paired with them by index.
 */
using System;
using System.Xml;

namespace Solvetix.Core.Data.QueryBuilder
{
	public class JoinEntry : FilterEntry
	{
		public enum JoinTypeEnum
		{
			Inner,
			Left,
			Right
		}

		private FilterEntry _Left = null;
		private JoinTypeEnum _JoinType;

		public FilterEntry Left { get { return _Left; } }
		public JoinTypeEnum JoinType { get { return _JoinType; } }

		public JoinEntry( FilterEntry left, JoinTypeEnum joinType, string tableName, CriteriaEntry[] critList )	: base( tableName, critList )
		{
			_Left = left;
			_JoinType = joinType;
		}
		private JoinEntry( string tableName ) : base( tableName, null )
		{}

		/// <summary>
		/// Hides FilterEntry.FromXml, so a call made through the base type still parses a plain
		/// filter.
		/// </summary>
		public static new JoinEntry FromXml( XmlNode node )
		{
			JoinEntry val = new JoinEntry( node.Attributes["tableName"].Value );
			// Type values are case-sensitive, and any value other than "left" or "right" yields
			// Inner.
			switch( node.Attributes["type"].Value )
			{
				case "inner":
					val._JoinType = JoinTypeEnum.Inner;
					break;
				case "left":
					val._JoinType = JoinTypeEnum.Left;
					break;
				case "right":
					val._JoinType = JoinTypeEnum.Right;
					break;
				default:
					val._JoinType = JoinTypeEnum.Inner;
					break;
			}
			
			foreach (XmlNode addChild in node.ChildNodes) 
			{
				// Element names are lowered before comparison. A later jointable replaces an
				// earlier one, other children are skipped, and with no jointable Left stays null.
				if( addChild.Name.ToLower() == "jointable" )
				{
					FilterEntry left = FilterEntry.FromXml( addChild );
					val._Left = left;
				}
				else if( addChild.Name.ToLower() == "criteriaentry" )
				{
					val.Criteria.Add( CriteriaEntry.FromXml(addChild) );
				}			
			}
			return val;	
		}
	}
}
