using System;
using Infragistics.Win;
using System.Windows.Forms;

namespace ALBEZO.Controls.BaseGrid
{
    /// <summary>
    /// A link that opens the popup of its provider (a grid's show/hide columns menu) below itself.
    /// </summary>
    public class LabelDropDownButton : LinkLabel
    {
        public IPopupItemProvider PopupItemProvider { get; set; }

        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            base.OnLinkClicked(e);
            if (PopupItemProvider != null)
                PopupItemProvider.ShowPopupItem(Name, this);
        }
    }
}
