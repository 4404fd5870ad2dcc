using System.Windows.Forms;

using ALBEZO;
using ALBEZO.API;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.Entities;
using ALBEZO.Localization;
using ALBEZO.Plugins;


using ALBEZO.Plugins.FreshBooksSynchronizer.UI;
using ALBEZO.Plugins.FreshBooksSynchronizer.API;

namespace ALBEZO.Plugins.FreshBooksSynchronizer
{
    public delegate void ShowProgressDelegate(string text, bool newline, int nValue);

    /// <summary>
    /// Success is the first member and so has value 0, which means an unassigned SyncResults
    /// defaults to Success. Adding members before it changes that default.
    /// </summary>
    public enum  SyncResults
    {
        Success,
        PartialSuccess,
        UnsuportedVersion,
        IncorectAccount,
        UnsuportedError        
    }
}
