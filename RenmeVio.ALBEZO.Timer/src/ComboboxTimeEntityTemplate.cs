/*
 * A plain data holder for a task name together with its project and customer names.
 */
using System.Windows;
using System.Windows.Controls;

namespace RenmeVio.ALBEZO.Timer
{
    public class ComboboxTimeEntityTemplate
    {
        public string TaskName { get; set; }
        public string ProjectName { get; set; }
        public string CustomerName { get; set; }
    }
}
