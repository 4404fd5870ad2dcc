/*
 * Holds the text parts of one synchronization step and formats them as "Synchronize from; to;
 * action". The to-part is left out when it is empty. A new instance starts with empty strings and
 * the single-object operation type.
 */
using System;
namespace ALBEZO.Plugins.Synchronization
{
    class SynchDescription
    {

        public String FromObjectDescription { get; set;}
        public String ToObjectDescription { get; set; }

        public String ActionDescription { get; set; }

        public SyncOperationType OperationType { get; set; }
        public SynchDescription() { 
            FromObjectDescription = string.Empty;
            ToObjectDescription = string.Empty;
            ActionDescription = string.Empty;
            OperationType = SyncOperationType.SingleObjectSynchronization; 
        }

        public override string ToString()
        {
            string s = String.Format("Synchronize {0}", FromObjectDescription);
            // Example: from "user 5", an empty to-part and action "insert" give "Synchronize user
            // 5; insert".
            if (ToObjectDescription.CompareTo(String.Empty) != 0)
                s+= String.Format("; {0}", ToObjectDescription);
            s+= String.Format("; {0}", ActionDescription);
            return s;
        }
    }  
}
