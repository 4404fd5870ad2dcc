/*
 * Builds both directions of a WebLogger synchronization as lists of entity packs. The
 * remote-to-local path fetches a change set from the sync service client using the stored alias,
 * password and timestamp. It turns server-inserted timelogs that already exist locally into
 * updates, then wraps each change in a local insert, update or delete operation, grouped by entity
 * type. The local-to-remote path translates local user, customer, project, task and timelog
 * changes into one ChangeSet, chaining finders so each later type can resolve references to
 * earlier ones, and hands the result to a single remote operation. The fetched change set stays in
 * a field and decides which server timestamp is reported.
 */
using System;
using System.Collections.Generic;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common.Security;
using ALBEZO.Plugins.Synchronization.SynchServiceReference;
using User = ALBEZO.BusinessLogic.Entities.User;
using Customer = ALBEZO.BusinessLogic.Entities.Customer;
using Project = ALBEZO.BusinessLogic.Entities.Project;
using Task = ALBEZO.BusinessLogic.Entities.Task;
using ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities;
using ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer;
using ALBEZO.Plugins.Synchronization;
using ALBEZOWebLogger.SyncService.Contract;


namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    /// <summary>
    /// Holds the credentials, service client and server timestamp that both build methods share;
    /// the anchor is passed on to the base class.
    /// </summary>
    internal class WLSynchronizationPack : SynchronizationPack
    {
        /// <summary>
        /// Change set last fetched from the server. It is null until BuildRemoteToLocalSynchPack
        /// runs, and after that its nonzero Timestamp takes precedence over _wlServerTimestamp.
        /// </summary>
        ChangeSet _wlChnages;
        SyncServiceClient _client;
        /// <summary>
        /// Timestamp supplied by the caller. It is the fallback when no change set has been fetched
        /// yet or when the fetched one carries a zero timestamp.
        /// </summary>
        long _wlServerTimestamp;

        public WLSynchronizationPack(string alias, string pwd, SyncServiceClient client, DateTime anchor, long wlServerCurrentTimestamp)
            : base(anchor)
        {
            _client = client;
            Alias = alias;
            Password = pwd;
            _wlServerTimestamp = wlServerCurrentTimestamp;
        }

        public string Alias { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Example: constructed with 500, this returns 500 before any fetch. Once a change set with
        /// Timestamp 620 is stored it returns 620, and if that change set's Timestamp were 0 it
        /// would return 500 again.
        /// </summary>
        public long ServerCurrentTimestamp
        {
            get
            {
                if (_wlChnages != null && _wlChnages.Timestamp != 0)
                {
                    return _wlChnages.Timestamp;
                }
                else
                {
                    return _wlServerTimestamp;
                }
            }
        }

        public override List<EntitySynchPack> BuildRemoteToLocalSynchPack()
        {
            var result = new List<EntitySynchPack>();
            SynchronizationContext.Logger.WriteCaptionLogLine();
            SynchronizationContext.Logger.WriteCaptionLogLine(new LogItem("--------- Build RemoteToLocal SynchPack ---------", MessageLevel.None));
            SynchronizationContext.Logger.WriteCaptionLogLine();
            SynchronizationContext.Logger.WriteCaptionLogLine(new LogItem("Get data from WebLogger - ", MessageLevel.None));
            // ServerCurrentTimestamp is read before the assignment, so the request carries the
            // previous change set's timestamp or the constructor value. After the assignment the
            // same property yields the newly fetched timestamp, which is what the following log
            // line reports as the next one.
            _wlChnages = _client.GetChangeSet(Alias, Password, ServerCurrentTimestamp);
            SynchronizationContext.Logger.WriteCaptionLogLine(new LogItem("OK", MessageLevel.None));
            SynchronizationContext.Logger.WriteCaptionLogLine(new LogItem(string.Format("Next server timestamp: {0}", ServerCurrentTimestamp), MessageLevel.None));
            SynchronizationContext.Logger.WriteCaptionLogLine();

            //This function correct that case:
            // - On mobile EXTT user modifying changes which on server as timelog insetts.
            //In this case EXTT client will get those timelogs as Inserted and try to create new one with F2F.
            // But this timelogs ALREADY exists and currens F2F create errone exeption.
            // This function will be correct data to UPDATE existing local timelog.
            AnalyseAndCorrectInsertingObject(_wlChnages);

            // Users, customers, projects and tasks come before the timelogs that refer to them,
            // parents before children, each with inserts before updates and deletes.
            EntitySynchPack wlUsers = new EntitySynchPack("Synchronize  WebLogger users...");
            // Each server change is wrapped first in a local entity and then in an operation whose
            // kind follows the list it came from: inserts, then updates, then deletes.
            _wlChnages.Users.Inserted.ForEach(item => wlUsers.Add(new WLUserLocalInsert(new LocalEntities.User(item))));
            _wlChnages.Users.Updated.ForEach(item => wlUsers.Add(new WLUserLocalUpdate(new LocalEntities.User(item))));
            _wlChnages.Users.Deleted.ForEach(item => wlUsers.Add(new WLUserLocalDelete(new LocalEntities.User(item))));
            result.Add(wlUsers);

            EntitySynchPack wlCustomers = new EntitySynchPack("Synchronize  WebLogger customers...");
            _wlChnages.Customers.Inserted.ForEach(item => wlCustomers.Add(new WLCustomerLocalInsert(new LocalEntities.Customer(item))));
            _wlChnages.Customers.Updated.ForEach(item => wlCustomers.Add(new WLCustomerLocalUpdate(new LocalEntities.Customer(item))));
            _wlChnages.Customers.Deleted.ForEach(item => wlCustomers.Add(new WLCustomerLocalDelete(new LocalEntities.Customer(item))));
            result.Add(wlCustomers);

            EntitySynchPack wlProjects = new EntitySynchPack("Synchronize  WebLogger projects...");
            _wlChnages.Projects.Inserted.ForEach(item => wlProjects.Add(new WLProjectLocalInsert(new LocalEntities.Project(item))));
            _wlChnages.Projects.Updated.ForEach(item => wlProjects.Add(new WLProjectLocalUpdate(new LocalEntities.Project(item))));
            _wlChnages.Projects.Deleted.ForEach(item => wlProjects.Add(new WLProjectLocalDelete(new LocalEntities.Project(item))));
            result.Add(wlProjects);

            EntitySynchPack wlTasks = new EntitySynchPack("Synchronize  WebLogger tasks...");
            _wlChnages.Tasks.Inserted.ForEach(item => wlTasks.Add(new WLTaskLocalInsert(new LocalEntities.Task(item))));
            _wlChnages.Tasks.Updated.ForEach(item => wlTasks.Add(new WLTaskLocalUpdate(new LocalEntities.Task(item))));
            _wlChnages.Tasks.Deleted.ForEach(item => wlTasks.Add(new WLTaskLocalDelete(new LocalEntities.Task(item))));
            result.Add(wlTasks);

            // Timelogs go in the last pack, after users, customers, projects and tasks have been
            // placed in earlier packs.
            EntitySynchPack wlData = new EntitySynchPack("Synchronize  WebLogger timelogs...");

            LocalEntities.TimeLog logentry;
            foreach (TimeLogChange item in _wlChnages.TimeLogs.Inserted)
            {
                logentry = new LocalEntities.TimeLog(item);
                wlData.Add(new WLTimelogLocalInsert(logentry));
            }
            // All local time entries are loaded once, before the update loop. This lets every
            // updated timelog, including those moved out of Inserted by the correction step, be
            // matched to its existing local entry without a query per change.
            List<ALBEZO.BusinessLogic.Entities.TimeEntry> allLocalTimelogs = new List<ALBEZO.BusinessLogic.Entities.TimeEntry>();
            foreach (ALBEZO.BusinessLogic.Entities.TimeEntry loginfo in ALBEZO.BusinessLogic.Operations.TimeEntryService.GetAllTimeEntries())
            {
                allLocalTimelogs.Add(loginfo);
            }
            ALBEZO.BusinessLogic.Entities.TimeEntry localTimelog;
            foreach (TimeLogChange item in _wlChnages.TimeLogs.Updated)
            {
                // Looks up the local time entry that matches the server RowId in the preloaded
                // list. The update operation receives both the server data and that local entry.
                localTimelog = LocalSynchObject<LocalEntities.TimeLog, ALBEZO.BusinessLogic.Entities.TimeEntry>.GetLocalObjectByRemote<ALBEZO.BusinessLogic.Entities.TimeEntry>(item.RowId, allLocalTimelogs);
                logentry = new LocalEntities.TimeLog(item);
                wlData.Add(new WLTimelogLocalUpdate(logentry, localTimelog));
            }
            foreach (TimeLogChange item in _wlChnages.TimeLogs.Deleted)
            {
                // Deletes carry only the server data; unlike updates, no local entry is looked up
                // here.
                logentry = new LocalEntities.TimeLog(item);
                wlData.Add(new WLTimelogLocalDelete(logentry));
            }
            result.Add(wlData);
            SynchronizationContext.Logger.WriteMessageLine(string.Empty);
            SynchronizationContext.Logger.WriteLogLine(new LogItem("--------- Build pack finished ---------", MessageLevel.None));

            return result;
        }

        public override List<EntitySynchPack> BuildLocalToRemoteSynchPack(AlbezoSynchObjectsCache.ALBEZOChanges albezoChanges)
        {
            //this function will create changeset from timeEntry,
            //add timelags from timeEntry to changeSet, add ref users to timeEntry, ref projects, ref tasks, ref customers


            #region --------- Build LocalToRemote SynchPack ---------

            SynchronizationContext.Logger.WriteLogLine();
            SynchronizationContext.Logger.WriteLogLine(new LogItem("--------- Build LocalToRemote SynchPack ---------", MessageLevel.None));


            // Collects every outgoing change. Nothing is sent in this method; the set is only
            // handed to the remote operation below.
            var localChange = new ChangeSet();

            // Stamps the change set with the local installation date expressed in ticks.
            localChange.AlbezoInstallationDate = SecurityHelper.InstallationDate.Ticks;
            //convert users first
            AlbezoUserToWlUser rAlbezoUserTranslation = new AlbezoUserToWlUser(albezoChanges.GetUsers(SynchObjectChangeType.Inserted), albezoChanges.GetUsers(SynchObjectChangeType.Updated), albezoChanges.GetUsers(SynchObjectChangeType.Deleted));
            localChange.Users = rAlbezoUserTranslation.Convert();

            AlbezoCustomerToWlCustomer customerTranslate = new AlbezoCustomerToWlCustomer(albezoChanges.GetCustomers(SynchObjectChangeType.Inserted), albezoChanges.GetCustomers(SynchObjectChangeType.Updated), albezoChanges.GetCustomers(SynchObjectChangeType.Deleted));
            localChange.Customers = customerTranslate.Convert();
            // Each finder combines a translator's inserted, updated and deleted results with the
            // unchanged local entities of that type. This lets the next translator resolve parent
            // references: projects look up customers, and tasks look up projects.
            AlbezoEntityFinder<Customer> customerFinder = new AlbezoEntityFinder<Customer>(customerTranslate.InsertedObjects, customerTranslate.UpdatetedObjects, customerTranslate.DeletedObjects, albezoChanges.GetCustomers(SynchObjectChangeType.Unchanged));

            AlbezoProjectToWlProject projectTranslate = new AlbezoProjectToWlProject(customerFinder, albezoChanges.GetProjects(SynchObjectChangeType.Inserted), albezoChanges.GetProjects(SynchObjectChangeType.Updated), albezoChanges.GetProjects(SynchObjectChangeType.Deleted));
            localChange.Projects = projectTranslate.Convert();
            AlbezoEntityFinder<Project> projectFinder = new AlbezoEntityFinder<Project>(projectTranslate.InsertedObjects, projectTranslate.DeletedObjects, projectTranslate.UpdatetedObjects, albezoChanges.GetProjects(SynchObjectChangeType.Unchanged));
            AlbezoTaskToWlTask taskTranslate = new AlbezoTaskToWlTask(projectFinder, albezoChanges.GetTasks(SynchObjectChangeType.Inserted), albezoChanges.GetTasks(SynchObjectChangeType.Updated), albezoChanges.GetTasks(SynchObjectChangeType.Deleted));
            localChange.Tasks = taskTranslate.Convert();
            AlbezoEntityFinder<Task> taskFinder = new AlbezoEntityFinder<Task>(taskTranslate.InsertedObjects, taskTranslate.DeletedObjects, taskTranslate.UpdatetedObjects, albezoChanges.GetTasks(SynchObjectChangeType.Unchanged));

            // The timelog translator needs both the user finder and the task finder, so users and
            // tasks must be converted before timelogs.
            AlbezoEntityFinder<User> userFinder = new AlbezoEntityFinder<User>(rAlbezoUserTranslation.InsertedObjects, rAlbezoUserTranslation.DeletedObjects, rAlbezoUserTranslation.UpdatetedObjects, albezoChanges.GetUsers(SynchObjectChangeType.Unchanged));
            AlbezoTimeLogToWlTimeLog taskEntryTranslate = new AlbezoTimeLogToWlTimeLog(userFinder, taskFinder, albezoChanges.GetAllTimeLogs(SynchObjectChangeType.Inserted), albezoChanges.GetAllTimeLogs(SynchObjectChangeType.Updated), albezoChanges.GetAllTimeLogs(SynchObjectChangeType.Deleted));
            localChange.TimeLogs = taskEntryTranslate.Convert();

            var result = new List<EntitySynchPack>();

            //add insert object to server object cache
            List<SynchronizableEntity> allObjectsFromServerCache = new List<SynchronizableEntity>();
            // Only the inserted objects of the five translators are gathered; they go to the
            // remote operation together with the change set.
            allObjectsFromServerCache.AddRange(rAlbezoUserTranslation.InsertedObjects.ConvertAll(t => (SynchronizableEntity)t));
            allObjectsFromServerCache.AddRange(customerTranslate.InsertedObjects.ConvertAll(t => (SynchronizableEntity)t));
            allObjectsFromServerCache.AddRange(projectTranslate.InsertedObjects.ConvertAll(t => (SynchronizableEntity)t));
            allObjectsFromServerCache.AddRange(taskTranslate.InsertedObjects.ConvertAll(t => (SynchronizableEntity)t));
            allObjectsFromServerCache.AddRange(taskEntryTranslate.InsertedObjects.ConvertAll(t => (SynchronizableEntity)t));

            EntitySynchPack dataPack = new EntitySynchPack("Synchronization in progress. Depending on the size of your database, it may take a while...");
            // The whole upload is one operation in one pack, unlike the remote-to-local path,
            // which yields one pack per entity type.
            dataPack.Add(new WLSynchObjectRemote(Alias,
                Password,
                localChange,
                _client,
                allObjectsFromServerCache));
            result.Add(dataPack);
            #endregion

            return result;
        }

        #region --------- Analyse functions -------------

        /// <summary>
        /// Only timelogs are checked, and only when the server reported at least one insert. The
        /// cached local time logs are converted to SynchronizableEntity so they fit the generic
        /// check.
        /// </summary>
        private void AnalyseAndCorrectInsertingObject(ChangeSet wlChangeSet)
        {
            if (wlChangeSet.TimeLogs.Inserted.Count > 0)
            {
                SynchronizationContext.Logger.WriteMessageLine("************** Analyse inserted timelog **************");
                AnalyseAndCorrectInsertingObjects<TimeLogChange>(wlChangeSet.TimeLogs, AlbezoSynchObjectsCache.AllAlbezoTimeLogs.ConvertAll<SynchronizableEntity>(cc => cc));
            }
        }

        /// <summary>
        /// A server insert counts as already present when some local entity has a non-null RowID
        /// equal to the change's RowId. The matched entity is used only for logging its local ID.
        /// </summary>
        private void AnalyseAndCorrectInsertingObjects<TEntityChanges>(ALBEZOWebLogger.SyncService.Contract.EntityChanges<TEntityChanges> entityChanges, List<SynchronizableEntity> allAlbezoSyncEntities)
            where TEntityChanges : IChange
        {
            // Collects the inserts to move; they cannot be removed from Inserted while the loop is
            // still enumerating it.
            List<TEntityChanges> localChanges = new List<TEntityChanges>();
            foreach (TEntityChanges entityChange in entityChanges.Inserted)
            {
                SynchronizationContext.Logger.WriteMessage(string.Format("try found server RowId = {0} :", entityChange.RowId));
                // Find returns the first match, or null when no local entity carries that RowID.
                SynchronizableEntity result = allAlbezoSyncEntities.Find(ee => ee.RowID != null && ee.RowID == entityChange.RowId);
                if (result != null)
                {
                    SynchronizationContext.Logger.WriteMessageLine(string.Format(" found, local Id {0}. Type change to updated.", result.ID));
                    localChanges.Add(entityChange);
                }
                else
                {
                    SynchronizationContext.Logger.WriteMessageLine("not found");
                }
            }
            // Matches are removed only after the loop. Example: 3 inserts, of which 1 matches,
            // leaves 2 in Inserted, appends 1 to the end of Updated and logs "Total changed: 1".
            localChanges.ForEach(cc => entityChanges.Inserted.Remove(cc));
            // Appending to Updated means these timelogs become local update operations later,
            // paired with their local time entries.
            entityChanges.Updated.AddRange(localChanges);
            SynchronizationContext.Logger.WriteMessage(string.Format("Total changed: {0}", localChanges.Count));
            SynchronizationContext.Logger.WriteMessage(string.Empty);
        }
        #endregion
    }
}
