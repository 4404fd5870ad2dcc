using System;
using System.Data.OleDb;
using System.IO;
using ALBEZO.DataFacade;

namespace ALBEZO.Common
{
	/// <summary>
	/// Reads another database file (a backup, or the database of an earlier version) for the
	/// restore and import dialogs.
	/// </summary>
	public class DBService
	{
		/// <summary>
		/// The details of the database at dbPath, read through the program's connection string
		/// with that file as its Data Source (SQL.GetDBInfoWithExpenses; SQL.GetDBInfo for a
		/// database without the expenses table). The install date is the administrator's Security
		/// value, kept in ticks as the registry keeps this installation's.
		/// </summary>
		public DBRestoreInfo CreateDBInfo(string dbPath)
		{
			ConnectionStringHelper csh = new ConnectionStringHelper(Gateway.ConnectionString);
			csh.SetValue("Data Source", dbPath);
			DBRestoreInfo info = new DBRestoreInfo();
			info.DBLocation = dbPath;
			info.DBConnectionString = csh.GetConnectionString();
			info.DBModificationDate = File.GetLastWriteTime(dbPath);
			using (OleDbConnection connection = new OleDbConnection(info.DBConnectionString))
			{
				connection.Open();
				OleDbDataReader reader;
				try
				{
					reader = new OleDbCommand(SQL.GetDBInfoWithExpenses, connection).ExecuteReader();
				}
				catch (OleDbException)
				{
					reader = new OleDbCommand(SQL.GetDBInfo, connection).ExecuteReader();
				}
				using (reader)
				{
					reader.Read();
					info.DBVersion = Convert.ToString(reader[0]);
					info.UserCount = Convert.ToInt32(reader[1]);
					info.TimeEntryCount = Convert.ToInt32(reader[2]);
					info.ExpensesCount = Convert.ToInt32(reader[3]);
					if (!reader.IsDBNull(4))
						info.DBInstallDate = new DateTime(Convert.ToInt64(reader[4]));
				}
			}
			return info;
		}
	}
}
