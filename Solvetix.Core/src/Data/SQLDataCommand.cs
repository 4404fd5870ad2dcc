/*
 * Abstract named command that carries parameters in through Params and a result out through
 * Output, with a success flag; Execute traces the name and raises OnExecute, whose handlers do the
 * work and report through SetOutput and SetExecutionResult.
 */
using System.Diagnostics;

namespace Solvetix.Core.Data
{
    public abstract class SQLDataCommand
	{

        #region Properties
        private bool _Success;
        private string _Name;

		public object Output
		{
			get
			{
				return _Output;
			}
			set
			{
				_Output = value;
			}
		}

		public object[] Params
		{
			get
			{
				return _Params;
			}
			set
			{
				_Params = value;
			}
		}

		public IDataProvider Provider
		{
			get
			{
                // Not stored per command; each read returns the provider Configuration holds for
                // the current context.
                return Configuration.Provider;
			}
        }

        #endregion

        #region Methods

        public void SetOutput(object value)
        {
            _Output = value;
        }

        public bool Success
        {
            get
            {
                return _Success;
            }
        }

        public void SetExecutionResult(bool value)
        {
            _Success = value;
        }

        public string Name
        {
            get { return _Name; }
        }
		#endregion

        #region Constructor
        public SQLDataCommand(string commandName)
		{
			_Name = commandName;
		}

        #endregion

        #region events
		public delegate void CommandExecutionEventHandler( );

		private object _Output = null;
		private object[] _Params = null;

        public event CommandExecutionEventHandler OnExecute = null;

        public void Execute()
        {
            System.Diagnostics.Trace.WriteLine("Executing SqlDataCommand: " + this.Name);
            // The event is raised without a null check, so a command with no subscriber throws
            // NullReferenceException.
            OnExecute();
        }

        #endregion
	}
}
