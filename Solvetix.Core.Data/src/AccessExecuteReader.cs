/*
 * Runs ExecuteReader with a given CommandBehavior under AccessOperation's retry loop and hands
 * back the open reader.
 */
using System.Data;
using System.Data.OleDb;

namespace Solvetix.Core.Data
{
    public class AccessExecuteReader : AccessOperation
    {
        private OleDbCommand _cmd;
        private OleDbDataReader _reader;
        private CommandBehavior _behavior;


        public AccessExecuteReader(OleDbCommand cmd, CommandBehavior behavior)
        {
            _cmd = cmd;
            _behavior = behavior;
        }


        /// <summary>
        /// Each instance runs once; a repeated call returns the stored reader without executing
        /// again, because DBOperationRun's flag is not reset.
        /// </summary>
        public OleDbDataReader Execute()
        {
            DBOperationRun();
            return _reader;
        }

        protected override void Run()
        {
            _reader = _cmd.ExecuteReader(_behavior);
        }
    }
}
