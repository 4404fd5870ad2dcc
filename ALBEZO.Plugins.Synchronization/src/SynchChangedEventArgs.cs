/*
 * Event data for reporting synchronization progress: a progress type, a message, a percentage and
 * a long-operation flag, all still changeable after construction.
 */
using System;

namespace ALBEZO.Plugins.Synchronization
{
	class SynchChangedEventArgs :EventArgs
	{
		#region Fields
		private string message;
		private ProgressType progressType;
		private int progressPercentage;
		private bool longPeriodOperation;
        #endregion
		
		#region Ctor
        /// <summary>
        /// Chains to the full constructor with LongPeriodOperation set to false, so callers flag
        /// long operations only when needed.
        /// </summary>
        public SynchChangedEventArgs(ProgressType progressType, string message, int progressPercentage)
            : this(progressType, message, progressPercentage, false)
        {
        }

        /// <summary>
        /// Stores values as given: the percentage is not checked against a 0 to 100 range, and a
        /// null message is accepted.
        /// </summary>
        public SynchChangedEventArgs(ProgressType progressType, string message, int progressPercentage, bool longPeriodOperation)
        {
            Message = message;
            ProgressType = progressType;
            ProgressPercentage = progressPercentage;
            LongPeriodOperation = longPeriodOperation;
        } 
		#endregion

		#region Properties
		public string Message
		{
			get { return message; }
			set { message = value; }
		}
		
		public ProgressType ProgressType
		{
			get { return progressType; }
			set { progressType = value; }
		}
		
		public int ProgressPercentage
		{
			get { return progressPercentage; }
			set { progressPercentage = value; }
		}

        public bool LongPeriodOperation
        {
            get { return longPeriodOperation; }
            set { longPeriodOperation = value; }
        }
		#endregion
		
	}
}
