/*
 * Builds a new table from the first table's columns, holding the rows of both tables with the
 * first table's rows first.
 */
using System.Data;

namespace Solvetix.Core.Data
{
    public class SQLDataCommandHelper
    {
        public SQLDataCommandHelper(){}

        public static DataTable ConcatTables(DataTable sourceTable1, DataTable sourceTable2)
        {
            DataTable retval = new DataTable();

            foreach (DataColumn c in sourceTable1.Columns)
            {
                retval.Columns.Add(c.ColumnName, c.DataType, c.Expression);
            }

            foreach (DataRow r in sourceTable1.Rows)
            {
                retval.Rows.Add(r.ItemArray);
            }
            // Rows are added by position through ItemArray, so sourceTable2's columns must match
            // sourceTable1's in order and type.
            foreach (DataRow r in sourceTable2.Rows)
            {
                retval.Rows.Add(r.ItemArray);
            }

            return retval;
        }
    }
}
