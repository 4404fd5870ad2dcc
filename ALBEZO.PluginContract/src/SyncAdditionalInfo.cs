/*
 * Keeps one static start type shared by every caller, read and replaced through
 * ProcessStartedType.
 */
using ALBEZO.Common;

namespace ALBEZO
{
    public class SyncAdditionalInfo
    {
        /// <summary>
        /// Stays Unknown until set; subclasses may also write it directly.
        /// </summary>
        protected static SyncProcessStartedType _processStartedType = SyncProcessStartedType.Unknown;

        public static SyncProcessStartedType ProcessStartedType
        {
            set
            {
                _processStartedType = value;
            }
            get
            {
                return _processStartedType;
            }
        }
    }
}
