using System.Windows.Forms;

namespace ALBEZO.Common.GUI
{
	/// <summary>
	/// What the windows and modules share: the command manager behind the main window's tools.
	/// </summary>
	public class GUIHelper
	{
		private static readonly CommandManager _manager = new CommandManager();

		public static CommandManager Manager
		{
			get { return _manager; }
		}

		/// <summary>
		/// True when the system draws controls with visual styles (themes).
		/// </summary>
		public static bool IsOSThemed()
		{
			return Application.RenderWithVisualStyles;
		}
	}
}
