// Stand-in for the absent Internet Explorer interop assembly (Microsoft.InternetExplorer.Interop):
// the command ids and interfaces the callers name.
namespace Microsoft.InternetExplorer.Interop
{
    public enum OLECMDID
    {
        OLECMDID_PRINT = 6,
        OLECMDID_PRINTPREVIEW = 7,
        OLECMDID_PAGESETUP = 8
    }

    public enum OLECMDEXECOPT
    {
        OLECMDEXECOPT_DODEFAULT = 0,
        OLECMDEXECOPT_PROMPTUSER = 1,
        OLECMDEXECOPT_DONTPROMPTUSER = 2
    }

    public enum CommandStateChangeConstants
    {
        CSC_UPDATECOMMANDS = -1,
        CSC_NAVIGATEFORWARD = 1,
        CSC_NAVIGATEBACK = 2
    }

    /// <summary>The browser behind the control: the location of the document shown.</summary>
    public interface IWebBrowser2
    {
        string LocationURL { get; }
    }
}
