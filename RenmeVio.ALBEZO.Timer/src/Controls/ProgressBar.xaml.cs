/*
 * WPF user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace RenmeVio.ALBEZO.Timer.Controls
{
    public partial class ProgressBar : UserControl
    {
        public ProgressBar()
        {
            // Builds the elements declared in the paired XAML.
            InitializeComponent();
        }
    }
}
