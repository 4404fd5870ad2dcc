/*
 * An untyped ArrayList of entities that drops an object when told it was removed and finds an
 * entity by integer key with a linear scan.
 */
using System.Collections;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for EntityCollection.
	/// </summary>
	public abstract class EntityCollection : ArrayList, IDomainObjectList
	{
		#region OnObjectRemoved implementation
		public void OnObjectRemoved(ref IDomainObject objectToRemove)
		{
			this.Remove(objectToRemove);
		}
		#endregion

        public Entity FindByID(object id)
		{
			foreach (Entity myEntity in this)
			{
				// Unboxes both keys to int, so a null or non-Int32 key throws instead of failing
				// to match.
				if((int)myEntity.ID == (int)id)
					return myEntity;
			}
			return null;
		}
	}
}
