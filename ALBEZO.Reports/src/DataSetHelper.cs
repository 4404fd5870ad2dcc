/*
 * Creates an empty DataTable with the given name, whose columns come from
 * DBColumnHelper.CreateColumns applied to a field-list string; the expenses report generator
 * builds all its in-memory tables this way.
 */
#region Using Directives
using System.Data;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common.Properties;
using ALBEZO.Reports.Common;

using System.Xml.Schema;
using System.Xml.Serialization;
#endregion

namespace ALBEZO.Reports
{
    public class DataSetHelper
    {

        public static DataTable CreateTable(string TableName, string FieldList)
        {
            DataTable InlayTable = new DataTable(TableName);
            InlayTable.Columns.AddRange(DBColumnHelper.CreateColumns(FieldList));
            return InlayTable;
        }
    }
}
