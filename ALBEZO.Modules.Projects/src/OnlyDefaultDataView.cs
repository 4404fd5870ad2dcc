using System.Windows.Forms;
using Rensatix.Windows.UI.Framework;
using ALBEZO.Localization;

namespace ALBEZO.Modules
{
    /// <summary>
    /// The pane of the projects tree while the database holds only the sample customer, project
    /// and task: it tells how to add one's own.
    /// </summary>
    public class OnlyDefaultDataView : EmptyView
    {
        private Label _lbNote;

        public OnlyDefaultDataView()
        {
            _lbNote = new Label();
            _lbNote.Name = "_lbNote";
            _lbNote.Dock = DockStyle.Fill;
            _lbNote.Padding = new Padding(16);
            _lbNote.Text = GlobalizatorRegisrty.Globalizator.GetString(typeof(OnlyDefaultDataView), "OnlyDefaultData");
            mainPanel.Controls.Add(_lbNote);
        }
    }
}
