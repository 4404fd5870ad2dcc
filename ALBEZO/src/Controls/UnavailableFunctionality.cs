using System.Diagnostics;
using System.Windows.Forms;
using ALBEZO.Common;

namespace ALBEZO.Controls
{
    /// <summary>
    /// Tells the user that a function is not in this edition and offers the order page.
    /// </summary>
    public class UnavailableFunctionality
    {
        public void StartProcess()
        {
            if (MessageBox.Show("This function is available in the Pro version only. Open the order page?",
                                ApplicationInfo.ALBEZO, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                Process.Start("http://www.product.example/order/");
        }
    }
}
