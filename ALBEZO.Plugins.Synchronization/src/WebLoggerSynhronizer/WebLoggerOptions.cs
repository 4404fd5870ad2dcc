/*
 * Persistence entity for one row of the WebLoggerOptions table, carrying login alias, password, a
 * server timestamp and the last synchronization date.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Attributes;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    [TableMapping("WebLoggerOptions")]
    class WebLoggerOptions : Entity
    {
        public WebLoggerOptions()
        {
            // New instances start with id -1, timestamp 0, placeholder credentials and no sync
            // date.
            this.WebLoggerOptionsId = -1;
            this.ServerTimestamp = 0;
            this.Alias = "Alias";
            this.Password = "pwd";
            this.LastSyncDate = null;
        }

        /// <summary>
        /// The setter unboxes with (int), so assigning a boxed long or other non-int type throws
        /// InvalidCastException.
        /// </summary>
        [PrimaryKeyMapping("Id")]
        public override object ID { get { return this.WebLoggerOptionsId; } set { WebLoggerOptionsId = (int)value; } }
        /// <summary>
        /// Private setter, so outside code changes the key only through ID.
        /// </summary>
        public int WebLoggerOptionsId { get; private set; }
        [SimpleFieldMapping("Alias")]
        public String Alias { get; set; }
        [SimpleFieldMapping("Password")]
        public String Password { get; set; }
        [SimpleFieldMapping("ServerTimestamp")]
        public long ServerTimestamp { get; set; }
        [SimpleFieldMapping("LastSyncDate")]
        public Nullable<DateTime> LastSyncDate { get; set; }
    }
}
