/*
 * Plain set of report layout options that Config serializes. The field initializers supply the
 * defaults, such as a 600 by 600 report form and left-aligned header, footer and logo.
 */
using System;

namespace ALBEZO.Common
{
	/// <summary>
	/// Summary description for ReportSettings.
	/// </summary>
	public class ReportSettings
	{
		public int SummaryInvoiceNumber;
		public string Header = String.Empty;
		public string Footer = String.Empty;
		public string LogoPath = String.Empty; 
		public string HeaderAlign = "left";
		public string FooterAlign = "left";
		public string LogoPlace = "header";
		public string LogoAlign = "left";
		public bool ShowEmptyLogs = true ;
		//main report form location
		public int Width = 600;
		public int Heigth = 600;
		public int Left = 0;
		public int Right = 0;
		public bool MarkTaxable = true;
	
		public ReportSettings()
		{			
		}
	}
}
