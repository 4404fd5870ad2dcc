using System;

namespace Rensatix.Windows.UI.Framework
{
	/// <summary>
	/// The tool tip of a module's button in the shell.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
	public class ModuleToolTipAttribute : Attribute
	{
		public string ModuleToolTip { get; set; }
	}
}
