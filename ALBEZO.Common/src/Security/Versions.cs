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
		// the edition names the modules' and plug-ins' attributes and column settings give; a pair names both editions
		Essential=Lite, BASIC=Lite, UPGRADED=Pro, Basic=Lite, Standard=Pro, Albezo=Lite, AlbezoTeam=Pro,
		Offline=Lite, Online=Pro, NotOnline=Lite, ACS360=Lite, TTO=Pro, Express=Lite,
		DOCUMENT=Lite, TSHEET=Pro, AT=Lite, BillPro=Pro, Desktop=Pro, Medium=Lite, Industrial=Pro, Safe=Lite, BackOffice=Pro,
		Individual=Lite, Enterprise=Pro, EnterprisePOC=ProTrial, ProPlus=ProTrial, User=Pro, Administrator=Lite, Personal=Lite,
		Local=Pro, Registered=Pro, Extended=Pro, Premium=Pro, Golden=Pro, Version2007=Pro, All=Lite|Pro|ProTrial

	}
}
