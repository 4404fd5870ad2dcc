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
            NavigationHelper.WorkingFolder = System.AppDomain.CurrentDomain.BaseDirectory;
            string before = SecurityRegistry.ReadConnectionString();
            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}\\data test\\ALBEZO.mdb";
            try
            {
                Assert.True(DbUtilityRunner.Run(string.Format("/s \"{0}\" /o {1}", connectionString, "ChangeConnectionString")));
                Assert.Equal(connectionString, SecurityRegistry.ReadConnectionString());
            }
            finally
            {
                if (before != null)
                    SecurityRegistry.WriteConnectionString(before);
                else
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ConnectionStringKey, true))
                        key.DeleteValue("ConnectionString", false);
            }
        }
    }
}
