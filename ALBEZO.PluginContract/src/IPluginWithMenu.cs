using ALBEZO.Common.GUI;

namespace ALBEZO
{
    /// <summary>
    /// A plug-in that brings its own menu and toolbar tools; the main window adds them as it adds
    /// a module's (IAddMenu) instead of giving the plug-in a Tools item of its own.
    /// </summary>
    public interface IPluginWithMenu : IPlugin, IAddMenu
    {
    }
}
