/*
 * An entity implementing this contract is filled from a DataRow, validated, and supplies parameter
 * dictionaries for create, update, delete and collection calls.
 */
using System.Collections.Generic;
using System.Data;
namespace ALBEZO.Plugins.EPSynchronizerNew.API
{
    internal interface IEntity
    {
        /// <summary>
        /// ID has a setter, unlike Entrity, so code outside the entity can assign it.
        /// </summary>
        int ID { get; set; }
        string Entrity { get; }

        void Validate();

        //Data initialize
        void Initialize(DataRow dr);
        // methods to create params for communication with servers
        Dictionary<string, object> CreateParameters { get; }
        Dictionary<string, object> UpdateParameters { get; }
        Dictionary<string, object> DeleteParameters { get; }
        Dictionary<string, object> GetCollectionParameters { get; }
    }
}
