/*
 * Typed list of BaseView built on CollectionBase, with each member forwarding to the inner List.
 * The insert, remove, set and validate hooks are overridden with empty bodies, so changes run no
 * checks or side effects.
 */
using System;
using System.Collections;

namespace Rensatix.Windows.UI.Framework
{
	public class ViewList  : CollectionBase
	{
		public int Add(BaseView value)
		{
			return(List.Add(value));
		}

		public bool Contains(BaseView value)
		{
			return(List.Contains(value));
		}

		public int IndexOf(BaseView value)
		{
			return(List.IndexOf(value));	
		}

		public void Insert(int index, BaseView value)
		{                       
			List.Insert(index, value);
		}

		protected override void OnInsert(int index, Object value)
		{}

		protected override void OnRemove(int index, Object value)
		{}

		protected override void OnSet(int index, Object oldValue, Object newValue)
		{}

		protected override void OnValidate(Object value)
		{}

		public void Remove(BaseView value)
		{
			List.Remove(value);
		}

		public BaseView this[int index]
		{
			// Casts on read, so an entry that is not a BaseView throws InvalidCastException here.
			get { return(BaseView) List[index];	}
			set { List[index] = value;	}
		}
	}
}
