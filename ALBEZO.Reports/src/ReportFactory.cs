/*
 * Creates a Report of the given type through its parameterless constructor.
 */
using System;

namespace ALBEZO.Reports
{
	public class ReportFactory
	{
		public static Report Create(Type type) {
			
			return (Report)Activator.CreateInstance(type);
		}
	}
}
