/*
 * Runs ExecuteScalar on a prepared command under AccessOperation's retry loop, which repeats it up
 * to 30 times, 100 ms apart.
 */
using System.Data;
using System.Data.OleDb;

namespace Solvetix.Core.Data
{
    /// <summary>
    /// Класс, помогающий повторить запрос при возникновении 
    /// ошибки изза блокировок
    /// </summary>
    public class AccessExecuteScalar : AccessOperation
    {
        private IDbCommand _sclrCmd;
        private object _result;
        public AccessExecuteScalar(IDbCommand sclrCmd)
        {
            _sclrCmd = sclrCmd;
        }

        /// <summary>
        /// Returns the first column of the first row, as stored by Run; repeated calls reuse that
        /// value.
        /// </summary>
        public object Execute()
        {
            DBOperationRun();
            return _result;
        }

        protected override void Run()
        {
            _result = _sclrCmd.ExecuteScalar();
        }
    }
}
