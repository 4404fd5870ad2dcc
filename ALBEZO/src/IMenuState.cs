using System;

namespace ALBEZO.GUI
{
	/// <summary>
	/// A section of the older main window (MainForm), known by its name.
	/// </summary>
	public interface IMenuState
	{
		string Name
		{
			get;
		}
	}

	/// <summary>
	/// Raised by MenuStateManager with the new state as the sender.
	/// </summary>
	public delegate void MenuStateChangedEventHandler(object sender, EventArgs e);
}
