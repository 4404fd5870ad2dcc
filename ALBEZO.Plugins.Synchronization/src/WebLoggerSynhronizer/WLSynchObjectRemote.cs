namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Transactions;

    using ALBEZO.BusinessLogic.Entities;
    using ALBEZO.Common.Properties;
    using ALBEZOWebLogger.SyncService.Contract;
    using Synchronization.SynchServiceReference;

    using Solvetix.Core;
    using Solvetix.Core.Interfaces;

    /// <summary>
    /// Used to synchronize local ALBEZO object with remote logger
    /// </summary>
    internal class WLSynchObjectRemote : ISynchronize
    {
        #region private properties
        /// <summary>
        /// Updated objects
        /// </summary>
        private List<SynchronizableEntity> UpdateInsertedAfterSynchFinish { get; set; }

        /// <summary>
        /// Clinet object
        /// </summary>
        private SyncServiceClient WlClient { get; set; }

        /// <summary>
        /// Change set from which to make synchronization with remote logger
        /// </summary>
        private ChangeSet WlChangeSet { get; set; }
        #endregion

        #region constructors
        /// <summary>
        /// Class contructor
        /// </summary>
        /// <param name="alias">Login alias</param>
        /// <param name="password">Login password</param>
        /// <param name="wlChangeSet">The synchronisation change set</param>
        /// <param name="wlClient">Syncronisation client</param>
        /// <param name="updateInsertedAfterSynchFinish">Entaties that need to be updated after synch finish</param>
        public WLSynchObjectRemote(string alias, string password, ChangeSet wlChangeSet, SyncServiceClient wlClient, List<SynchronizableEntity> updateInsertedAfterSynchFinish)
        {
            Alias = alias;
            Password = password;
            WlClient = wlClient;
            WlChangeSet = wlChangeSet;
            UpdateInsertedAfterSynchFinish = updateInsertedAfterSynchFinish;
            // Read once here. The public setter can change it before Synchronize runs.
            MaxObjectsPerPackage = MainSettings.Default.MaxObjectsPerPackage;
        } 
        #endregion

        #region properties
        /// <summary>
        /// User alias
        /// </summary>
        public string Alias { get; private set; }

        /// <summary>
        /// User password
        /// </summary>
        public string Password { get; private set; }

        /// <summary>
        /// Max objects per package
        /// </summary>
        public int MaxObjectsPerPackage { get; set; }
        #endregion

        #region public methods
        /// <summary>
        /// Makes synchronization
        /// </summary>
        public void Synchronize()
        {
            // Zero means no splitting: the whole change set goes out in one call, and then every
            // entity in UpdateInsertedAfterSynchFinish is updated, whatever its change type.
            if (MaxObjectsPerPackage == 0)
            {
                WlClient.ApplyClientChanges(Alias, Password, WlChangeSet);
                UpdateEntities(UpdateInsertedAfterSynchFinish);
            }
            else
            {
                // Each package carries one entity type only. Packages are sent in the order they
                // were built: users, customers, projects, tasks, then time logs.
                List<ChangeSet> changeSets = this.SplitChangeSetByMaxObjectPerPackage(WlChangeSet, MaxObjectsPerPackage);

                foreach (ChangeSet changeSet in changeSets)
                {
                    WlClient.ApplyClientChanges(Alias, Password, changeSet);

                    // Only this package's inserted row ids are used, so entities are updated once
                    // their own package has been accepted.
                    List<Guid> insertedRowIds = GetInsertedRowIdFromChangeSet(changeSet);

                    // Only entities whose RowID matches an inserted row of this package are
                    // updated. Entities that match no inserted row in any package are never
                    // updated on this path. Each package's updates commit before the next call, so
                    // a failure partway leaves earlier packages recorded locally.
                    UpdateEntities(
                        UpdateInsertedAfterSynchFinish.Where(
                            se => insertedRowIds.Exists(ri => ri == se.RowID)).ToList());
                }
            }
        }

        /// <summary>
        /// Synchronization description for progress bar
        /// </summary>
        public SynchDescription SynchObjectDescription
        {
            get
            {
                // A new description is built on every read.
                return new SynchDescription
                {
                    ActionDescription = "Synchronization with web logger",
                    FromObjectDescription = "ALBEZO entities change pack",
                    ToObjectDescription = "web logger sata base",
                    OperationType = SyncOperationType.PackageObjectSynchronization
                };
            }
        } 
        #endregion

        #region private methods
        /// <summary>
        /// Updates the olready tracked entities after standard synch
        /// </summary>
        /// <param name="entitesForUpdate">Entites</param>
        private void UpdateEntities(List<SynchronizableEntity> entitesForUpdate)
        {
            // All update commands for one batch commit together. If any command throws, Complete
            // is skipped and disposing the scope rolls them all back. An empty list completes with
            // no commands.
            using (TransactionScope trScope = new TransactionScope())
            {
                entitesForUpdate.ForEach
                    (
                        insertedObject =>
                        {
                            var command = Solvetix.Core.Configuration.Provider.GetUpdateCommand((IDomainObject)insertedObject);
                            Solvetix.Core.Configuration.Provider.ExecuteNonQuery(command);
                        }
                    );

                trScope.Complete();
            }
        }

        /// <summary>
        /// Split changed set by max objects per pakage
        /// </summary>
        /// <param name="changeSet">Changes set</param>
        /// <param name="maxObjectsPerPackage">Max objects per package</param>
        /// <returns>List of change sets</returns>
        private List<ChangeSet> SplitChangeSetByMaxObjectPerPackage(ChangeSet changeSet, int maxObjectsPerPackage)
        {
            List<ChangeSet> sets = new List<ChangeSet>();

            SplitChanges(changeSet.Users, maxObjectsPerPackage).ForEach
                (
                    uc =>
                        {
                            ChangeSet cs = new ChangeSet();
                            cs.Users = uc;
                            sets.Add(cs);
                        }
                );

            SplitChanges(changeSet.Customers, maxObjectsPerPackage).ForEach
                (
                    uc =>
                    {
                        ChangeSet cs = new ChangeSet();
                        cs.Customers = uc;
                        sets.Add(cs);
                    }
                );

            SplitChanges(changeSet.Projects, maxObjectsPerPackage).ForEach
                (
                    uc =>
                    {
                        ChangeSet cs = new ChangeSet();
                        cs.Projects = uc;
                        sets.Add(cs);
                    }
                );

            SplitChanges(changeSet.Tasks, maxObjectsPerPackage).ForEach
                (
                    uc =>
                    {
                        ChangeSet cs = new ChangeSet();
                        cs.Tasks= uc;
                        sets.Add(cs);
                    }
                );

            SplitChanges(changeSet.TimeLogs, maxObjectsPerPackage).ForEach
                (
                    uc =>
                    {
                        ChangeSet cs = new ChangeSet();
                        cs.TimeLogs = uc;
                        sets.Add(cs);
                    }
                );

            // we need database creation date in each change set!
            // in logger if date of synschronisation data base are different -> error will occur!
            sets.ForEach(s => s.AlbezoInstallationDate = changeSet.AlbezoInstallationDate);

            return sets;
        }

        /// <summary>
        /// Splits chanes to max objects per package
        /// </summary>
        /// <typeparam name="T">Entity type</typeparam>
        /// <param name="change">Change set</param>
        /// <param name="maxObjectsPerPackage">Max objects per package</param>
        /// <returns>List of chunked changes</returns>
        private List<EntityChanges<T>> SplitChanges<T>(EntityChanges<T> change, int maxObjectsPerPackage)
        {
            var changeData = new List<WebLoggerChangesData<T>>();

            // Inserted, updated and deleted items are joined into one list, in that order, so a
            // package counts all change kinds together. The tag keeps each item's kind so a chunk
            // can be split back into the three lists. With 4 inserted, 3 updated and a max of 5,
            // the chunks are 4 inserted plus 1 updated, then 2 updated.
            change.Inserted.ForEach(c => changeData.Add(new WebLoggerChangesData<T>() { Changes = c, ChangeType = SynchObjectChangeType.Inserted }));
            change.Updated.ForEach(c => changeData.Add(new WebLoggerChangesData<T>() { Changes = c, ChangeType = SynchObjectChangeType.Updated }));
            change.Deleted.ForEach(c => changeData.Add(new WebLoggerChangesData<T>() { Changes = c, ChangeType = SynchObjectChangeType.Deleted }));

            // An entity type with no changes yields no chunks, so it adds no package.
            var chunks = Chunk(changeData, maxObjectsPerPackage);

            List<EntityChanges<T>> ec_V = new List<EntityChanges<T>>();

            foreach (var d in chunks)
            {
                EntityChanges<T> ec = new EntityChanges<T>
                    {
                        Inserted = d.Where(data => data.ChangeType == SynchObjectChangeType.Inserted).ToList().ConvertAll(data => data.Changes), 
                        Updated = d.Where(data => data.ChangeType == SynchObjectChangeType.Updated).ToList().ConvertAll(data => data.Changes), 
                        Deleted = d.Where(data => data.ChangeType == SynchObjectChangeType.Deleted).ToList().ConvertAll(data => data.Changes)
                    };

                ec_V.Add(ec);
            }

            return ec_V;
        }

        /// <summary>
        /// Helper class for better splitting of small and big data entities
        /// </summary>
        /// <typeparam name="T">Entity type</typeparam>
        private class WebLoggerChangesData<T>
        {
            /// <summary>
            /// One change item of any entity type, tagged with its change kind.
            /// </summary>
            public T Changes { get; set; }
            public SynchObjectChangeType ChangeType { get; set; }
        }

        /// <summary>
        /// Splits the collection to smaller chunks of chunk size. The last chunk
        /// holds the rest of the data.
        /// E.g. 
        ///     Source = 1 2 3 4 5 6 7 8 9 10, chunk = 3.
        ///     Result -> 1 2 3, 4 5 6, 7 8 9, 10
        /// </summary>
        /// <typeparam name="T">Sourche data type</typeparam>
        /// <param name="source">Data to split</param>
        /// <param name="chunksize">Chunk size</param>
        /// <returns>Splitted chunks</returns>
        private IEnumerable<IEnumerable<T>> Chunk<T>(IEnumerable<T> source, int chunksize)
        {
            // chunksize must be positive. With zero or less, Skip removes nothing, so Any() stays
            // true and the loop never ends. Synchronize sends zero down the unsplit path and never
            // calls this with it.
            while (source.Any())
            {
                // Take and Skip are deferred. Each loop stacks another Skip on the source, so
                // later chunks walk past all earlier items again.
                yield return source.Take(chunksize);
                source = source.Skip(chunksize);
            }
        }

        /// <summary>
        /// Collect rows id to array
        /// </summary>
        /// <param name="changeSet">Change set</param>
        /// <returns>List of rows id</returns>
        private List<Guid> GetInsertedRowIdFromChangeSet(ChangeSet changeSet)
        {
            // Only Inserted items are collected. Updated and deleted rows are not included.
            List<Guid> rowsId = new List<Guid>();
            changeSet.Users.Inserted.ForEach(i => rowsId.Add(i.RowId));
            changeSet.Customers.Inserted.ForEach(i => rowsId.Add(i.RowId));
            changeSet.Projects.Inserted.ForEach(i => rowsId.Add(i.RowId));
            changeSet.Tasks.Inserted.ForEach(i => rowsId.Add(i.RowId));
            changeSet.TimeLogs.Inserted.ForEach(i => rowsId.Add(i.RowId));

            return rowsId;
        }
        #endregion
    }
}
