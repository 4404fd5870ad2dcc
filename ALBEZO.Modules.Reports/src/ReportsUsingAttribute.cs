/*
 * Marks the Reports module as in use and declares ExpensesCenter as the module it depends on. Each
 * read of DependentOnModules returns a new list.
 */
using System.Collections.Generic;
using ALBEZO.Common.FunctionalConfiguration;
using ALBEZO.Common;

namespace ALBEZO.Modules
{
    class ReportsUsingAttribute : ModuleFunctionalUsingAttribute
    {
        public override bool IsUsing
        {
            get { return true; }
        }

        public override ConfiguredModule ConfiguredModule
        {
            get { return ConfiguredModule.Reports; }
        }

        public override List<ConfiguredModule> DependentOnModules
        {
            get { return new List<ConfiguredModule>() { ConfiguredModule.ExpensesCenter }; }
        }
    }
}
