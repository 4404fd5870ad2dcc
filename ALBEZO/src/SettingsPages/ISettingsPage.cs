/*
 * Declares a settings page contract: a change notification event plus a save method returning
 * bool.
 */
using System;

namespace ALBEZO.GUI.SettingsPages
{
    public interface ISettingsPage
    {
        event EventHandler OnSettingsChanged;
        bool SaveSettings();
    }
}
