/*
 * Lists the SQL Server instances visible on the network and creates a SQL Server login with
 * sysadmin rights. GetServers returns the instance names as one space-separated string.
 * AddAlbezoUser reports its outcome as a string: empty on success, otherwise the exception
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;

namespace ALBEZO.InstallerUtils {
    public class Utils {
        /// <summary>
        /// GetServers
        /// </summary>
        public string GetServers() {
            List<string> instanceList = new List<string>();
            string serverName = string.Empty;
            string instanceName = string.Empty;

            foreach (DataRow row in SqlDataSourceEnumerator.Instance.GetDataSources().Rows) {
                serverName = row["ServerName"] as string;
                instanceName = row["InstanceName"] as string;

                // Rows without a server name are skipped, and a named instance is joined as
                // server\instance, e.g. DB1 and SQLEXPRESS give DB1\SQLEXPRESS.
                if (!string.IsNullOrEmpty(serverName)) {
                    if (!string.IsNullOrEmpty(instanceName)) {
                        serverName = string.Format("{0}\\{1}", serverName, instanceName);
                    }

                    // Each name is quoted before sorting and joining, giving output such as "A"
                    // "B\X".
                    instanceList.Add(string.Format("\"{0}\"",serverName));
                }
            }
            instanceList.Sort();
            return String.Join(" ", instanceList.ToArray());
        }


        /// <summary>
        /// AddAlbezoUser
        /// </summary>
        public string AddAlbezoUser(string connectionString, string userName, string pwd) {
            string retVal = string.Empty;
            SqlConnection conn = new SqlConnection(connectionString);
            try {
                conn.Open();
                SqlCommand command = new SqlCommand();
                command.Connection = conn;
                // Closing brackets are doubled and single quotes are doubled so the values stay
                // inside the bracketed name and the N'...' literal; null becomes empty.
                command.CommandText = string.Format("CREATE LOGIN [{0}] WITH PASSWORD=N'{1}', DEFAULT_DATABASE=[master], CHECK_EXPIRATION=OFF, CHECK_POLICY=OFF"
                    , (userName ?? string.Empty).Replace("]", "]]")
                    , (pwd ?? string.Empty).Replace("'", "''"));
                command.ExecuteNonQuery();
                // add user to sysadmin
                command.CommandText = "EXEC master..sp_addsrvrolemember @loginame = @loginName, @rolename = N'sysadmin'";
                // The same command object is reused, and the parameter is added only after CREATE
                // LOGIN has run.
                command.Parameters.AddWithValue("@loginName", (object)userName ?? string.Empty);
                command.ExecuteNonQuery();
                conn.Close();

            }
            catch (Exception ex) {
                retVal = ex.Message;
            }
            finally {
                // close conn
                if (conn.State == System.Data.ConnectionState.Open) {
                    conn.Close();
                }
            }
            return retVal;
        }
    }
}
