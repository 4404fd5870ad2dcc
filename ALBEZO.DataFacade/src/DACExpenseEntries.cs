/*
 * Maps ExpenseEntry objects to TT_ExpensesLog keyed by ExpenseLogID; as a SynchronizableMapper it
 * stamps insert and update times and turns Delete into an update that sets IsDeleted.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;
using Solvetix.Core.Interfaces;

namespace ALBEZO.DataFacade
{
    public class DACExpenseEntries : SynchronizableMapper
    {
        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.ExpenseCollection";

        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.ExpenseEntry";

        public override string PKName => "ExpenseLogID";

        public override string TableName => "TT_ExpensesLog";

        public override Type DomainObjectType => typeof(ExpenseEntry);
    }
}
