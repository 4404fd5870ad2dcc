/*
 * Base for a synchronization run anchored at an ALBEZO date given to the constructor and exposed
 * as SynchAnchor. Subclasses build EntitySynchPack lists for each direction, and the
 * local-to-remote list is built from a set of ALBEZO changes.
 */
using System;
using System.Collections.Generic;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Plugins.Synchronization
{
    abstract class SynchronizationPack
    {
        private DateTime _albezoAnchor;

        public abstract List<EntitySynchPack> BuildRemoteToLocalSynchPack();
        public abstract List<EntitySynchPack> BuildLocalToRemoteSynchPack(AlbezoSynchObjectsCache.ALBEZOChanges albezoChanges);

        protected SynchronizationPack(DateTime albezoAnchor)
        {
            _albezoAnchor = albezoAnchor;
        }

        public DateTime SynchAnchor
        {
            get { return _albezoAnchor; }
        }
    }
}
