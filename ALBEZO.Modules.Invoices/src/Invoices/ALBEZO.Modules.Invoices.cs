/*
 * Supplies the usage settings for a module marked with this attribute. The module is in use when
 * FunctionalUsingManager.IsInvoiceUsing is true, it identifies as ConfiguredModule.InvoiceModule,
 * and it depends on ConfiguredModule.Expenses.
 */
using System.Collections.Generic;
using ALBEZO.Common.FunctionalConfiguration;

namespace ALBEZO.Modules.Invoices
{
    sealed class InvoiceUsingAttribute : ModuleFunctionalUsingAttribute
    {
        public override bool IsUsing
        {
            get
            {
                return FunctionalUsingManager.IsInvoiceUsing;
            }
        }

        public override ConfiguredModule ConfiguredModule
        {
            get
            {
                return ConfiguredModule.InvoiceModule;
            }
        }

        public override List<ConfiguredModule> DependentOnModules
        {
            get
            {
                // A new list is built on each read, so a caller that changes it does not affect
                // later reads.
                return new List<ConfiguredModule> { ConfiguredModule.Expenses };
            }
        }
    }
}
