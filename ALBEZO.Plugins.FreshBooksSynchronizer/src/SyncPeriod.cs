/*
 * Holds a fixed date range, set once in the constructor and exposed read-only through DateFrom and
 * DateTo.
 */
using System;

namespace ALBEZO.Plugins.FreshBooksSynchronizer
{
    public class SyncPeriod
    {
        private DateTime _from = DateTime.MinValue;
        private DateTime _to = DateTime.MaxValue;

        /// <summary>
        /// Stores both bounds exactly as given, without checking their order.
        /// </summary>
        public SyncPeriod(DateTime from, DateTime to)
        {
            _from = from;
            _to = to;
        }

        public DateTime DateFrom
        {
            get { return _from; }
        }

        public DateTime DateTo
        {
            get { return _to; }
        }
    }
}
