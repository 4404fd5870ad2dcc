/*
 * Checks the start-up steps on a fresh database: login, loading the lookup tree and the licence
 * check.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.Security;
using ALBEZO.Controls;
using Xunit;

namespace ALBEZO.Tests.Start
{
    /// <summary>
    /// The start path's own steps on a new database in a temporary folder: the database is made
    /// and filled as Launcher does, the licence is read, the administrator logs in and the lookups
    /// load.
    /// </summary>
    [Collection("Database")]
    public class StartTests : FirstStartDatabase
    {
        [Fact]
        public void AdministratorLogsInAndTheLookupsLoad()
        {
            User admin = UserService.GetAdminWithMinId();
            User current = null;
            // The lowest-ID administrator logs in with its stored password; the user comes back
            // through the ref parameter and is made current before the tree loads.
            Assert.True(UserService.LogInEx(admin.UserName, admin.Password, true, ref current));
            NavigationHelper.CurrentUser = current;

            ObjectsTree.FillData();

            Project project = (Project)ObjectsTree.AllProjects[((Project)ProjectService.GetAllProject()[0]).ProjectID];
            // The project found by ID must be the same object as the first in its customer's list.
            Assert.Same(project, ((System.Collections.ArrayList)ObjectsTree.Projects[project.CustomerID])[0]);
            Assert.True(ObjectsTree.Customers.ContainsKey(project.CustomerID));
            Assert.True(ObjectsTree.AllUsers.ContainsKey(current.UserId));
        }

        [Fact]
        public void TheFirstRunsEmptyPasswordLogsInAndAWrongOneIsRefused()
        {
            string name = UserService.GetAdminWithMinId().UserName;
            User user = null;
            // A refused login leaves the ref user null; the first-start administrator's password
            // is empty.
            Assert.False(UserService.LogInEx(name, "wrong", false, ref user));
            Assert.Null(user);
            Assert.True(UserService.LogInEx(name, "", false, ref user));
            Assert.Equal(name, user.UserName);
        }

        [Fact]
        public void UnlicensedProStartIsInTheTrialTheNagReads()
        {
            SecurityHelper.StartSecurity();

            Assert.True(SecurityManager.IsProVersion());
            Assert.False(SecurityHelper.Licence._isOK);
            // Without a licence, the licence isn't OK and its installation date is later than the
            // helper's.
            Assert.True(SecurityHelper.Licence.InstallationDate > SecurityHelper.InstallationDate);
        }
    }
}
