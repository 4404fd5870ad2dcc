/*
 * Holds a billing rate type, a rate and an amount as a plain mutable record. Rate and Amount are
 * typed as object, so callers cast them to the type they stored.
 */
using System;

namespace ALBEZO.Plugins.Synchronization
{
    class AlbezoBilling
    {
        private int _rateType = 1;
        /// <summary>
        /// A new instance starts with rate type 1, a boxed decimal zero as the rate and a null
        /// amount.
        /// </summary>
        private object _rate = Convert.ToDecimal(0);
        private object _amount = null;

        public AlbezoBilling() { }

        public AlbezoBilling(int rateType, object rate, object amount)
        {
            this._rateType = rateType;
            this._rate = rate;
            this._amount = amount;
        }

        public object Rate
        {
            get
            {
                return _rate;
            }
            set
            {
                _rate = value;
            }

        }

        public object Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                _amount = value;
            }
        }

        public int RateType
        {
            get
            {
                return _rateType;
            }
            set
            {
                _rateType = value;
            }
        }
    }
}
