/*
 * Fills a DataSet from an OleDbDataAdapter under AccessOperation's retry loop and returns the
 * number of rows Fill reports.
 */
using System.Data;
using System.Data.OleDb;

namespace Solvetix.Core.Data
{
    public class AccessFillDataset : AccessOperation
    {
        private OleDbDataAdapter _adp;
        private DataSet _ds;
        private int _result;
        private string _srcTable=string.Empty;

        public AccessFillDataset(OleDbDataAdapter adp, DataSet ds)
        {
            _adp = adp;
            _ds = ds;
        }

        /// <summary>
        /// With srcTable set, rows go into the table of that name in the DataSet; otherwise the
        /// adapter's default table naming applies.
        /// </summary>
        public AccessFillDataset(OleDbDataAdapter adp, DataSet ds, string srcTable)
        {
            _adp = adp;
            _ds = ds;
            _srcTable = srcTable;
        }
        public int Fill()
        {
            DBOperationRun();
            return _result;
                
        }

        protected override void Run()
        {
            // An empty or null srcTable selects the default Fill overload.
            if (string.IsNullOrEmpty(_srcTable))
                _result = _adp.Fill(_ds);
            else
                _result = _adp.Fill(_ds, _srcTable);
        }
    }
}
