/*
 * Builds a demo license that expires fifteen days after installation, with its file placed next to
 * the data source of the gateway's OLE DB connection.
 */
using System;
using System.Security.Cryptography;
using RenmeVio.Licensing;
using System.Data.OleDb;
using ALBEZO.DataFacade;
using System.IO;

namespace RenmeVio.ALBEZOLicensing
{
    public class ALBEZOLicFile : RenmeVio.Licensing.LicFile
    {
        public ALBEZOLicFile(DateTime installationDate) {
            SetUri("ALBEZOLicense");

            string connectionString = Gateway.ConnectionString;
            OleDbConnection conn = new OleDbConnection(connectionString);
            // The connection is created only to read its DataSource path and is not opened here.
            base.LicenseLocation = Path.Combine(Path.GetDirectoryName(conn.DataSource), "ALBEZO.config");

            // For example, installing on the 1st gives an expiration date of the 16th.
            _expirationDate = installationDate.AddDays(15);
            _maxUsers = 100;
            _person = "Demo";
            _company = "Demo";
            _email = "Demo";
        }
    }
}
