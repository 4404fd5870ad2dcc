/*
 * Runs ExecuteNonQuery on a prepared command under AccessOperation's retry loop and returns the
 * affected-row count.
 */
using System.Data;
using System.Data.OleDb;

namespace Solvetix.Core.Data
{
    public class AccessExecuteNonQuery : AccessOperation
    {
        private IDbCommand _nqryCmd;
        private int _result;

        /// <summary>
        /// The command must already have its connection and transaction set.
        /// </summary>
        public AccessExecuteNonQuery(IDbCommand nqryCmd)
        {
            _nqryCmd = nqryCmd;
        }

        public int Execute()
        {
            DBOperationRun();
            return _result;
        }

        protected override void Run()
        {
            _result = _nqryCmd.ExecuteNonQuery();
        }
    }
}
