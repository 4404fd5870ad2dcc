using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Plugins.Synchronization.EPSynchronizer.API;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
    /// <summary>
    /// The local copy of an EP object carries the EP id twice: as its row id (the first four
    /// bytes of the Guid, low byte first, as EPSynchObject reads them back) by which the
    /// synchronization finds it again, and as its EPID, by which the program knows it came from EP.
    /// </summary>
    internal static class EPLocalObjectUtils
    {
        public static Guid ConvertToLocalRowId(int epId)
        {
            return new Guid(epId, 0, 0, new byte[8]);
        }

        public static void MarkALBEZOObjectWithEPId(SynchronizableEntity albezoObject, IEPEntity epObject)
        {
            albezoObject.RowID = ConvertToLocalRowId(epObject.ID);
            albezoObject.GetType().GetProperty("EPID").SetValue(albezoObject, epObject.ID, null);
        }
    }

    /// <summary>
    /// The local rate types (Task.RateTypes) that the EP billing settings come to.
    /// </summary>
    internal static class AlbezoChargeType
    {
        public const int Hourly = (int)BusinessLogic.Entities.Task.RateTypes.PROJECT;
        public const int Task = (int)BusinessLogic.Entities.Task.RateTypes.FLAT;
        public const int User = (int)BusinessLogic.Entities.Task.RateTypes.USER;
    }
}
