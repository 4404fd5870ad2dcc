/*
 * Marks a class as a module entry type with a display name, a cache option and an optional image
 * resource name. ModuleInfo looks for this attribute on each type of a loaded assembly.
 */
using System;

namespace Rensatix.Windows.UI.Framework
{
	[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
	public class ModuleDescriptionAttribute : Attribute
	{
		#region Constructors
		public ModuleDescriptionAttribute(string name, CacheOptions cacheOption)
		{
			moduleName = name;
			moduleCacheOption = cacheOption;
			moduleImage = String.Empty;
		}
		
		public ModuleDescriptionAttribute(string name, CacheOptions cacheOption, string moduleImage)
		{
			moduleName = name;
			moduleCacheOption = cacheOption;
			this.moduleImage = moduleImage;
		}
		#endregion
		#region Public Properties
		public CacheOptions ModuleCacheOption
		{
			get {return moduleCacheOption;}
		}
		
		public string ModuleImage
		{
			get {return moduleImage;}
		}
		
	    public string ModuleName
		{
			get {return moduleName;}
		}
		#endregion
		#region Fields
		private CacheOptions moduleCacheOption;
		/// <summary>
		/// Resource name relative to the module type's namespace, as ModuleInfo reads it.
		/// </summary>
		private string moduleImage;
		private string moduleName;
		#endregion
	}
}
