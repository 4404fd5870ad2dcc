using System.Collections.Generic;
using System.ComponentModel;
using ALBEZO.Controls.ExportImportItemsOperation;
using ALBEZO.Controls.ItemsOperations;

namespace ALBEZO.Tests.Libraries
{
    /// <summary>
    /// The test module exports a group operation on time logs and takes those for time entries
    /// (the same items), as the invoices and timesheet modules do.
    /// </summary>
    public partial class NavigationTestModule : IExportItemsOperation, IImportItemsOperation
    {
        public List<IGroupOperation> Imported = new List<IGroupOperation>();

        private class TimeLogOperation : IGroupOperation
        {
            public event CancelEventHandler OperationNeedSource { add { } remove { } }

            public ItemType ItemType
            {
                get { return ItemType.TimeLog; }
            }
        }

        public List<IGroupOperation> GetExportedOperations
        {
            get { return new List<IGroupOperation> { new TimeLogOperation() }; }
        }

        public ItemType SupportedOperationsType
        {
            get { return ItemType.TimeEntry; }
        }

        public void AddItemOperations(List<IGroupOperation> operations)
        {
            Imported.AddRange(operations);
        }
    }
}
