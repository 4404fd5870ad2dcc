/*
 * Marks a class, method, property or field with a Roles value, read back through Access. Several
 * can be applied to one target, and derived classes don't inherit them.
 */
using System;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Common.Security
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = true)]
	public class SystemModuleSecurityAttribute : Attribute
	{
		private Roles sysModuleAccessId;

		public SystemModuleSecurityAttribute(Roles value)
		{
			sysModuleAccessId = value;
		}

		public Roles Access
		{
			get
			{
				return sysModuleAccessId;
			}
		}
	}
}
