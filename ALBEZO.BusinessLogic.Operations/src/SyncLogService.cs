/*
 * Reads, adds and deletes SyncLog records through the mapper registered for SyncLog and the
 * configured Provider. Each query is built as a command and run into a DataSet, and
 * GetLogCollection copies each row of its first table into a new SyncLog. Deleting a collection
 * runs the single-item deletes inside one transaction scope.
 */
using System.Data;
using System.Transactions;

using Solvetix.Core;
using Solvetix.Core.Interfaces;
using Solvetix.Core.Mapping;
using static Solvetix.Core.Configuration;
using ALBEZO.DataFacade;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.BusinessLogic.Operations
{
    public class SyncLogService
    {
        public static DACSyncLog Mapper
        {
            // The mapper is looked up on every access, and the as cast yields null if the
            // registered mapper is not a DACSyncLog.
            get { return MapperRegistry.GetMapper(typeof(SyncLog)) as DACSyncLog; }
        }

        public static SyncLog AddSyncLog(SyncLog syncLog)
        {
            IDomainObject obj = syncLog;
            // Insert takes the object by reference, so the method returns whatever the mapper
            // leaves in obj.
            Mapper.Insert(ref obj);

            return (SyncLog)obj;
        }

        public static SyncLogCollection GetAllSyncLogs()
        {
            IDbCommand selectCmd =
                Provider.GetSelectCommand(null, Mapper.TableName, Mapper.PKName);

            return GetLogCollection(selectCmd);
        }

        public static SyncLogCollection GetSyncLogs(int remoteClientId)
        {
            return GetSyncLogs(remoteClientId, null);
        }

        public static SyncLogCollection GetSyncLogs(int remoteClientId, int? countTop)
        {
            // For countTop 5 the query begins "select top 5 * from"; for null the slot is empty,
            // so every row for the client is returned, newest EntryTime first.
            string strCountTop = (countTop != null) ? string.Format("top {0}", countTop.Value) : string.Empty;

            string strCmd = string.Format(
                "select {0} * from {1} where {2} = ? order by EntryTime desc",
                strCountTop, Mapper.TableName, "RemoteClientId");

            IDbCommand selectCmd = Provider.GetGenericCommand(
                strCmd, new object[] { remoteClientId });

            return GetLogCollection(selectCmd);
        }

        public static bool Delete(SyncLogCollection logs)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                foreach (SyncLog log in logs)
                {
                    // Returning here skips Complete, so disposing the scope rolls back the deletes
                    // already made; an empty collection commits and returns true.
                    if (!Delete(log))
                        return false;
                }

                scope.Complete();
                return true;
            }
        }

        public static bool Delete(SyncLog syncLog)
        {
            IDomainObject obj = syncLog;
            return Mapper.Delete(ref obj);
        }

        private static SyncLogCollection GetLogCollection(IDbCommand selectCmd)
        {
            DataSet ds = Provider.ExecuteDataset(selectCmd);

            SyncLogCollection logs = new SyncLogCollection();
            object log;
            // Only the first result table is read.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                log = new SyncLog();
                MapperHelper.AssignPropertyValuesFromDR(dr, ref log);
                logs.Add(log);
            }

            return logs;
        }
    }
}
