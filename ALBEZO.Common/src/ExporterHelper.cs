using System;
using System.Data.OleDb;
using System.IO;
using ALBEZO.DataFacade;

namespace ALBEZO.Common
{
	/// <summary>
	/// Creates, checks, backs up and restores the database file that the program's connection
	/// string names. A new database is made from the schema script shipped beside the program.
	/// </summary>
	public class ExporterHelper
	{
		/// <summary>
		/// The schema script, in the program's folder.
		/// </summary>
		private const string SchemaFileName = "ALBEZO.sql";

		/// <summary>
		/// The database version this program works with; the schema script writes it.
		/// </summary>
		private const string ProgramDbVersion = "5.0";

		/// <summary>
		/// The database file of the current connection string.
		/// </summary>
		public string DbPath
		{
			get { return new ConnectionStringHelper(Gateway.ConnectionString).GetValue("Data Source"); }
		}

		/// <summary>
		/// The copy of the database kept beside it before an upgrade or a risky change.
		/// </summary>
		public string BackupPath
		{
			get { return DbPath + ".bak"; }
		}

		/// <summary>
		/// True while the database file does not exist yet.
		/// </summary>
		public bool IsNewInstallation
		{
			get { return !File.Exists(DbPath); }
		}

		public string CurrentVersion
		{
			get { return ProgramDbVersion; }
		}

		/// <summary>
		/// The version of the current database.
		/// </summary>
		public string LocalVersion
		{
			get { return GetDbVersion(Gateway.ConnectionString); }
		}

		/// <summary>
		/// Creates the database file and its tables and first rows from the schema script.
		/// </summary>
		public void ExpandDB()
		{
			string script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SchemaFileName));
			string folder = Path.GetDirectoryName(DbPath);
			if (folder.Length > 0 && !Directory.Exists(folder))
				Directory.CreateDirectory(folder);
			File.WriteAllBytes(DbPath, new byte[0]);
			using (OleDbConnection connection = new OleDbConnection(Gateway.ConnectionString))
			{
				connection.Open();
				new OleDbCommand(script, connection).ExecuteNonQuery();
			}
		}

		/// <summary>
		/// The version recorded in the database the connection string names.
		/// </summary>
		public string GetDbVersion(string connectionString)
		{
			using (OleDbConnection connection = new OleDbConnection(connectionString))
			{
				connection.Open();
				return Convert.ToString(new OleDbCommand("SELECT Version FROM Version", connection).ExecuteScalar());
			}
		}

		public bool IsDBCorrect()
		{
			return IsDBCorrect(Gateway.ConnectionString);
		}

		/// <summary>
		/// True when the database has the version this program works with.
		/// </summary>
		public bool IsDBCorrect(string connectionString)
		{
			return compareVersions(GetDbVersion(connectionString), CurrentVersion) == 0;
		}

		/// <summary>
		/// Compares dotted version numbers part by part, a missing part counting as 0: negative
		/// when the first is older, 0 when equal, positive when newer ("4.2" &lt; "4.10").
		/// </summary>
		public int compareVersions(string version1, string version2)
		{
			string[] parts1 = version1.Split('.');
			string[] parts2 = version2.Split('.');
			for (int i = 0; i < System.Math.Max(parts1.Length, parts2.Length); i++)
			{
				int part1 = i < parts1.Length ? int.Parse(parts1[i]) : 0;
				int part2 = i < parts2.Length ? int.Parse(parts2[i]) : 0;
				if (part1 != part2)
					return part1.CompareTo(part2);
			}
			return 0;
		}

		/// <summary>
		/// Carries a database of an older version over with the upgrade wizard (DBExport, in the
		/// program ALBEZO.exe, found by name as this library cannot reference it): the wizard backs
		/// this database up, makes a new one in its place and copies the data of the backup into
		/// it, or, as the user chooses, keeps the new one or puts the old one back.
		/// </summary>
		public void DoUpgrade()
		{
			Type wizard = Type.GetType("ALBEZO.GUI.DBExport, ALBEZO", true);
			using (System.Windows.Forms.Form form = (System.Windows.Forms.Form)Activator.CreateInstance(wizard, this))
			{
				form.ShowDialog();
			}
		}

		/// <summary>
		/// Copies the database to BackupPath, replacing an older backup.
		/// </summary>
		public bool CreateBackup()
		{
			File.Copy(DbPath, BackupPath, true);
			return true;
		}

		/// <summary>
		/// Copies the database into the folder as a new backup, "ALBEZO &lt;date time&gt;.mdb" (the
		/// name the restore dialog looks for), and gives its path.
		/// </summary>
		public string CreateBackup(string folder)
		{
			string path = Path.Combine(folder, "ALBEZO " + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + ".mdb");
			File.Copy(DbPath, path);
			return path;
		}

		/// <summary>
		/// Backs the database up and removes it, so that a new one can be made in its place.
		/// </summary>
		public bool CreateBackUpAndDeleteCurrent()
		{
			CreateBackup();
			File.Delete(DbPath);
			return true;
		}

		/// <summary>
		/// Puts the backup back in place of the database.
		/// </summary>
		public void RestoreBackUp()
		{
			if (File.Exists(BackupPath))
				File.Copy(BackupPath, DbPath, true);
		}
	}
}
