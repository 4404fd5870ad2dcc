/*
 * Contract of an EP API entity: an integer ID, an entity name, validation, filling from a DataRow,
 * and parameter dictionaries for create, update, delete and collection queries.
 */
using System.Collections.Generic;
using System.Data;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.API
{
    internal interface IEPEntity
    {
        int ID { get; set; }
        string Entrity { get; }
        void Validate();
        void Initialize(DataRow dr);
        Dictionary<string, object> CreateParameters { get; }
        Dictionary<string, object> UpdateParameters { get; }
        Dictionary<string, object> DeleteParameters { get; }
        Dictionary<string, object> GetCollectionParameters { get; }
    }
}
