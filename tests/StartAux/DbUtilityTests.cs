/*
 * Runs the database utility with a change-connection-string command and checks that the program's
 * security registry then returns the new string. Whatever the outcome, the value that was there
 * before is put back, or removed if there was none.
 */
using System;
using ALBEZO.Common;
using ALBEZO.Common.Security;
using Microsoft.Win32;
using Xunit;

namespace ALBEZO.Tests.StartAux
{
    public class DbUtilityTests
    {
        private const string ConnectionStringKey = @"Software\RenmeVio\ALBEZO\Access\DB ver.6.1";

        [Fact]
        public void ChangeConnectionStringIsRecordedForTheProgram()
        {
            // Mono keeps an open registry key's values in memory: the key read here is closed
            // again, so the read after the utility finds what the utility wrote.
            object before;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ConnectionStringKey))
                before = key == null ? null : key.GetValue("ConnectionString");
            NavigationHelper.WorkingFolder = AppDomain.CurrentDomain.BaseDirectory;
            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}\\data test\\ALBEZO.mdb";
            try
            {
                Assert.True(DbUtilityRunner.Run(string.Format("/s \"{0}\" /o {1}", connectionString, "ChangeConnectionString")));
                Assert.Equal(connectionString, SecurityRegistry.ReadConnectionString());
            }
            finally
            {
                // CreateSubKey opens the key, creating it if it is absent. DeleteValue with false
                // does not throw when there is no value to remove.
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ConnectionStringKey))
                    if (before != null)
                        key.SetValue("ConnectionString", before);
                    else
                        key.DeleteValue("ConnectionString", false);
            }
        }
    }
}
