/*
 * A list of ISynchronize items under a description that is set at construction and can be changed
 * later.
 */
using System.Collections.Generic;

namespace ALBEZO.Plugins.Synchronization
{
	class EntitySynchPack : List<ISynchronize>
	{
		private string _description;
		
		public EntitySynchPack(string description)
		{
			Description = description;
		}
		
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}
		
	}
}
