using System;

namespace ALBEZO.Common.Security
{
	/// <summary>
	/// Marked as flags, but Lite is zero, so a HasFlag(Lite) test is always true; compare Lite with
	/// equality.
	/// </summary>
	[Flags]
	//----------------------------------------
	public enum Versions
	//----------------------------------------

	{ 
		Lite=0,
		Pro=1,
		ProTrial=2,
		Professional=Pro,
		Trial=ProTrial,
		Full=Pro,
		Local=Pro, Extended=Pro

	}
}
