/*
 * Marks a class, method, property or field with a Versions value, read back through Access.
 * Several can be applied to one target, and derived classes don't inherit them.
 */
using System;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Common.Security
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = true)]
	public class SystemVersionSecurityAttribute : Attribute
	{
		private Versions sysModuleAccessId;

		public SystemVersionSecurityAttribute(Versions value)
		{
			sysModuleAccessId = value;
		}

		public Versions Access
		{
			get
			{
				return sysModuleAccessId;
			}
		}
	}
}
