using System.Collections.Generic;
using System.Text;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;

namespace ALBEZO.Plugins.Synchronization
{
    /// <summary>
    /// Deletes a local object by setting the columns a subclass lists in _updateColumnValues on
    /// its row, instead of removing the row.
    /// </summary>
    internal abstract class LocalDelete<TLocal> : DeleteLocalSynchObject<TLocal>
        where TLocal : SynchronizableEntity
    {
        /// <summary>
        /// Column name and the value it gets.
        /// </summary>
        protected Dictionary<string, object> _updateColumnValues = new Dictionary<string, object>();

        public override void DeleteLocalObject(TLocal localObj)
        {
            MapperBase mapper = MapperRegistry.GetMapper(typeof(TLocal));
            StringBuilder set = new StringBuilder();
            List<object> values = new List<object>();
            foreach (KeyValuePair<string, object> column in _updateColumnValues)
            {
                set.Append(set.Length > 0 ? ", " : string.Empty).AppendFormat("[{0}] = ?", column.Key);
                values.Add(column.Value);
            }
            values.Add(localObj.ID);
            Solvetix.Core.Configuration.Provider.ExecuteNonQuery(Solvetix.Core.Configuration.Provider.GetGenericCommand(
                string.Format("UPDATE {0} SET {1} WHERE {2} = ?", mapper.TableName, set, mapper.PKName), values.ToArray()));
        }
    }
}
