using System;
using Solvetix.Core.Mapping;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    /// <summary>
    /// Represents a data access class for the WebLoggerOptions table (registered when made).
    /// </summary>
    class DACWebLoggerOptions : MapperBase
    {
        public override string PersistentCollectionType => null;

        public override string PersistentType => typeof(WebLoggerOptions).FullName;

        public override string PKName => "Id";

        public override string TableName => "WebLoggerOptions";

        public override Type DomainObjectType => typeof(WebLoggerOptions);
    }
}
