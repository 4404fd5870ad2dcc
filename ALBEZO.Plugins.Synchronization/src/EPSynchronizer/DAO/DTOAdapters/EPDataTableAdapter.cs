using System;
using System.Collections.Generic;
using System.Data;
using ALBEZO.Plugins.Synchronization.EPSynchronizer.APIServices;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.DAO.DTOAdapters
{
    /// <summary>
    /// Turns the rows the API answers ("Entity_Field" values) into a data set of one table, so the
    /// entities fill themselves from data rows. The columns keep the values as the service typed
    /// them; a null value is DBNull.
    /// </summary>
    internal static class EPDataTableAdapter
    {
        public static DataSet ToDataSet(EPDataTable epDataTable)
        {
            DataSet dataSet = new DataSet();
            DataTable table = dataSet.Tables.Add();
            if (epDataTable == null || epDataTable.Rows == null)
                return dataSet;
            foreach (Dictionary<string, object> row in epDataTable.Rows)
            {
                foreach (string column in row.Keys)
                {
                    if (!table.Columns.Contains(column))
                        table.Columns.Add(column, typeof(object));
                }
                DataRow dataRow = table.NewRow();
                foreach (KeyValuePair<string, object> value in row)
                    dataRow[value.Key] = value.Value ?? DBNull.Value;
                table.Rows.Add(dataRow);
            }
            return dataSet;
        }
    }
}
