/*
 * Code-behind for a WPF user control whose constructor loads its XAML-defined content.
 */
using System.Windows.Controls;
namespace RenmeVio.ALBEZO.Timer.View
{
    public partial class main_bodyControl : UserControl
    {
        /// <summary>
        /// Named child elements stay null until InitializeComponent has run.
        /// </summary>
        public main_bodyControl()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
