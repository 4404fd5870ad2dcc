/*
 * Builds a fixed license record stored beside the database: it expires thirty days after
 * installation, allows 100 users and uses placeholder owner details.
 */
using System;
using System.IO;
using System.Data.OleDb;
using ALBEZO.DataFacade;
using RenmeVio.Licensing;

namespace RenmeVio.ALBEZOLicensing
{
	public class ALBEZOLicFile : LicFile
	{
		public ALBEZOLicFile(DateTime installationDate):base()
		{
			SetUri("ALBEZOLicense");
			string connectionString = Gateway.ConnectionString;
			OleDbConnection conn = new OleDbConnection(connectionString);
			// The config file sits in the folder of the connection's data source, so that data
			// source must be a file path.
			LicenseLocation = Path.Combine(Path.GetDirectoryName(conn.DataSource), "ALBEZO.config");
			_expirationDate = installationDate.AddDays(30);
			_maxUsers = 100;
			_person = "Demo";
			_company = "Demo";
			_email = "Demo";
		}
	}
}
