/*
 * Base class for loadable modules. ModuleInfo.Load calls OnLoad each time it returns the instance,
 * and Unload calls OnUnload. Each instance owns its own Views list.
 */
namespace Rensatix.Windows.UI.Framework
{
	public class Module
	{
		#region Constructors
		public Module()
		{
		}
		#endregion
		
		#region Public Methods
		public virtual void OnLoad()
		{
		}
		
		public virtual void OnUnload()
		{
		}
		#endregion
		
		#region Public Properties
		public ViewList Views { get { return views; } }
		#endregion
		
		#region Fields
		ViewList views = new ViewList();
		#endregion
	}
}
