/*
 * Marks a public method as a navigation entry with a path, display name, image resource name and
 * activity value. ModuleInfo turns each marked method into a NavigationItem.
 */
using System;

namespace Rensatix.Windows.UI.Framework
{
	[AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
	public class NavigationItemAttribute : Attribute
	{	
		#region Constructors
		/// <summary>
		/// The four-argument form passes the activity string as an object and sets smartCall to
		/// true.
		/// </summary>
		public NavigationItemAttribute(string navigationPath, string itemName, string itemImage, string itemActivity) : this(navigationPath, itemName, itemImage, itemActivity, true)
		{
		}
		
		public NavigationItemAttribute(string navigationPath, string itemName, string itemImage, object itemActivity, bool smartCall)
		{
			this.navigationPath = navigationPath;
			this.itemName = itemName;
			this.itemImage = itemImage;
			this.itemActivity = itemActivity;
			this.smartCall = smartCall;
		}
		#endregion

		#region Public Properties
		public object ItemActivity
		{
			get {return itemActivity;}
		}
		
		public string ItemImage
		{
			get {return itemImage;}
		}
		
		public string ItemName
		{
			get {return itemName;}
		}
		
		public string NavigationPath
		{
			get {return navigationPath;}
		}
		
		public bool SmartCall
		{
			get {return smartCall;}
		}
		#endregion

		#region Fields
		/// <summary>
		/// Stored as object so that either constructor can supply it.
		/// </summary>
		private object itemActivity;
		private string itemImage;
		private string itemName;
		private string navigationPath;
		private bool smartCall;
		#endregion	
	}
}
