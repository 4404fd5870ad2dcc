/*
 * Typed list of ModuleInfo built on CollectionBase, whose insert, remove, set and validate hooks
 * reject any item whose runtime type is not exactly ModuleInfo.
 */
using System;
using System.Collections;

namespace Rensatix.Windows.UI.Framework
{
	public class ModuleInfoList : CollectionBase
	{
		public ModuleInfo this[int index] 
		{
			get 
			{
				return((ModuleInfo) List[index]);
			}
			
			set 
			{
				List[index] = value;
			}
		}

		public int Add(ModuleInfo value) 
		{
			// Returns the index at which the item was added.
			return(List.Add(value));
		}
		
		public bool Contains(ModuleInfo value) 
		{
			return(List.Contains(value));
		}

		public int IndexOf(ModuleInfo value) 
		{
			// Returns -1 when the item is absent.
			return(List.IndexOf(value));
		}

		public void Insert(int index, ModuleInfo value) 
		{
			List.Insert(index, value);
		}

		protected override void OnInsert(int index, object value) 
		{
			// This is an exact type comparison, so an instance of a class derived from ModuleInfo
			// is rejected too.
			if (value.GetType() != typeof(ModuleInfo))
				throw new ArgumentException("value must be of type Rensatix.Windows.UI.Framework.ModuleInfo.", "value");
		}
		
		protected override void OnRemove(int index, object value) 
		{
			if (value.GetType() != typeof(ModuleInfo))
				throw new ArgumentException("value must be of type Rensatix.Windows.UI.Framework.ModuleInfo.", "value");
		}
		
		protected override void OnSet(int index, object oldValue, object newValue) 
		{
			if (newValue.GetType() != typeof(ModuleInfo))
				throw new ArgumentException("newValue must be of type Rensatix.Windows.UI.Framework.ModuleInfo.", "newValue");
		}
		
		protected override void OnValidate(object value) 
		{
			// A null value fails on GetType with a NullReferenceException rather than an
			// ArgumentException.
			if (value.GetType() != typeof(ModuleInfo))
				throw new ArgumentException("value must be of type Rensatix.Windows.UI.Framework.ModuleInfo.");
		}
		
		public void Remove(ModuleInfo value) 
		{
			List.Remove(value);
		}
	}
}
