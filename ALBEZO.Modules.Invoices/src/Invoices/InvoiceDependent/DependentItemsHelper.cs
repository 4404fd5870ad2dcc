/*
 * Finds, among the given dependent items, the first whose entity type and entity ID equal the
 * row's EntityType and EntityID columns; First throws when none match.
 */
using System.Collections.Generic;
using System.Linq;

using System.Data;
using ALBEZO.BusinessLogic;
using Entities = ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;

namespace ALBEZO.Modules.Invoices.InvoiceDependent
{
    public class DependentItemsHelper
    {
        public static DependentInvoiceItem GetItemByDataRow(List<DependentInvoiceItem> items, DataRow row)
        {
            int entityID = (int)row["EntityID"];
            EntityType type = (EntityType)row["EntityType"];

            return items.Where(item => item.Type == type && (int)item.Entity.ID == entityID).First();
            
        }
    }
}
