namespace ALBEZO.Common
{
    /// <summary>
    /// Keeps the grids' settings (column layouts are held in MainSettings, e.g. TodoGridSettings):
    /// SaveSettings writes them with the program's other settings.
    /// </summary>
    public class GridSettingsManager
    {
        private static readonly GridSettingsManager _instance = new GridSettingsManager();

        private GridSettingsManager()
        {
        }

        public static GridSettingsManager Instance
        {
            get { return _instance; }
        }

        public void SaveSettings()
        {
            Properties.AlbezoSettingsManager.SaveAllSettings();
        }
    }
}
