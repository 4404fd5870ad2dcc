// Stand-in for the Visual Studio designer assembly Microsoft.Windows.Design, which is not served:
// only the attribute that RalleLio.WPF.Controls.DateTimeEditor carries. It tells the designer's
// toolbox whether to list the control; no designer runs here and nothing reads it at run time.
using System;

namespace Microsoft.Windows.Design
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class ToolboxBrowsableAttribute : Attribute
    {
        public ToolboxBrowsableAttribute(bool browsable)
        {
        }
    }
}
