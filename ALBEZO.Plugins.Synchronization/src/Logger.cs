/*
 * Collects log items in two stores. Caption items go into a list that is never trimmed. Pending
 * items go into a queue that MaxPendingItems can cap. LogToString writes all caption messages
 * first and then all pending ones, whatever order they were written in. Only writes to the pending
 * queue raise LogRecordAdded. SynchronizationContext shares one instance.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ALBEZO.Plugins.Synchronization
{
    class Logger
    {
        private List<LogItem> _captionLogMessages = new List<LogItem>();
        private Queue<LogItem> _pendingLogMessages = new Queue<LogItem>();

        /// <summary>
        /// Either specify a value greater than zero here to limit the size of the log data to
        /// a particular number of records, or set a value to zero (this is the default value) so
        /// log will keep all records - without removing any.
        /// </summary>
        public int MaxPendingItems { get; set; }


        public event EventHandler LogRecordAdded;
        /// <summary>
        /// The event is raised with a null sender and empty arguments, so handlers must read the
        /// log itself, for example through LogToString.
        /// </summary>
        private void OnLogRecordAdded()
        {
            if (LogRecordAdded != null)
                this.LogRecordAdded(null, EventArgs.Empty);
        }

        public void ClearLog()
        {
            this.CaptionLogMessages.Clear();
            this.PendingLogMessages.Clear();
        }


        private List<LogItem> CaptionLogMessages
        {
            get { return _captionLogMessages; }
        }

        private Queue<LogItem> PendingLogMessages
        {
            get { return _pendingLogMessages; }
        }

        public void WriteLog(LogItem item)
        {
            // When the cap is reached, only the oldest single item is dropped before the new one
            // is queued. With MaxPendingItems 3 and three items queued, one is dequeued and the
            // new one added, leaving three.
            if (this.MaxPendingItems > 0 && this.PendingLogMessages.Count >= this.MaxPendingItems)
                this.PendingLogMessages.Dequeue();
            this.PendingLogMessages.Enqueue(item);
            OnLogRecordAdded();
        }

        public void WriteCaptionLog(LogItem item)
        {
            this.CaptionLogMessages.Add(item);
        }

        public void WriteLogLine(LogItem item)
        {
            // Appends the newline to the caller's own LogItem, so that object's Message is
            // changed.
            item.Message = item.Message + Environment.NewLine;
            this.WriteLog(item);
        }

        public void WriteLogLine()
        {
            LogItem item = new LogItem(Environment.NewLine, MessageLevel.None);
            this.WriteLog(item);
        }

        public void WriteCaptionLogLine()
        {
            LogItem item = new LogItem(Environment.NewLine, MessageLevel.None);
            this.WriteCaptionLog(item);
        }

        public void WriteCaptionLogLine(LogItem item)
        {
            item.Message = item.Message + Environment.NewLine;
            this.WriteCaptionLog(item);
        }

        /// <summary>
        /// Writes a blank line, the message and the stack trace, then recurses into each inner
        /// exception in turn. Every line raises LogRecordAdded separately.
        /// </summary>
        public void WriteException(Exception ex)
        {
            this.WriteLogLine();
            this.WriteLogLine(new LogItem("Message: " + ex.Message, MessageLevel.Error));
            this.WriteLogLine(new LogItem("Stack trace: " + ex.StackTrace, MessageLevel.Error));
            if (ex.InnerException != null)
            {
                this.WriteMessageLine(string.Empty);
                this.WriteLogLine(new LogItem("Inner exception:", MessageLevel.Error));
                this.WriteException(ex.InnerException);
            }
        }

        public void WriteMessageLine(string message)
        {
            this.WriteLogLine(new LogItem(message));
        }

        public void WriteMessage(string message)
        {
            this.WriteLog(new LogItem(message));
        }

        public string LogToString()
        {
            StringBuilder clientLog = new StringBuilder();
            foreach (LogItem item in CaptionLogMessages)
                clientLog.Append(item.Message);
            foreach (LogItem item in PendingLogMessages)
                clientLog.Append(item.Message);

            return clientLog.ToString();
        }
    }
}
