/*
 * Declares the event delegates that pages and presenters raise, plus a menu contract built on
 * Infragistics toolbar tools.
 */
using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinToolbars;

namespace ALBEZO.Common.GUI
{
	using System;
	using System.Collections.Generic;
	using Infragistics.Win.UltraWinToolbars;

	public delegate void AfterDoSaveEventHandler(object sender);

	public delegate void AfterDoCancelEventHandler(object sender);

	public delegate void ChangeStateEventHandler(object sender, EventArgs e);

	/// <summary>
	/// Unlike the page handlers above, these three delegates take the sender typed as IPresenter.
	/// </summary>
	public delegate void AfterEntitySavedEventHandler(IPresenter sender);
	
	public delegate void AfterEntityCanceledEventHandler(IPresenter sender);

	public delegate void AfterSetDirtyEventHandler(IPresenter sender);

	//----------------------------------------
	public interface IAddMenu
	//----------------------------------------
	{
		ToolBase MenuToolItem { get; }
		ToolBase ToolBarItem { get;}

		ToolBase[] AllItems { get; }

		/// <summary>
		/// Additional tools keyed by string, beside the single menu and toolbar tools.
		/// </summary>
		Dictionary<string, ToolBase> ExtraMenuItems { get; }
	}
}
