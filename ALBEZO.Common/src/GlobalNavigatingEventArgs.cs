using System;

namespace ALBEZO.Common
{

	/// <summary>
	/// Global Navigating EventHandler
	/// </summary>
	public delegate void GlobalNavigatingEventHandler( object sender, NavigationEventArgs e );
}
