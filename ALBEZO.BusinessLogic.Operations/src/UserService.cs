/*
 * Manages user accounts: creation, saving, deletion with cascading removal of the user's time and
 * expense entries, lookups, and login by password or Windows account name. Passwords are encoded
 * by CodePassaword, which appends the installation date and feeds the result to the private MD5
 * digit sum. Adding, saving and login all use that same encoding, so stored and entered values can
 * match. The login and admin lookups share CheckUser, which accepts only a single non-deleted row.
 */
using System;
using System.Collections.Generic;

using System.Data;
using Solvetix.Core;
using Solvetix.Core.Data;
using Solvetix.Core.Mapping;
using Solvetix.Core.Interfaces;
using ALBEZO.DataFacade;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common.Security;
using ALBEZO.Common;

using System.Transactions;


namespace ALBEZO.BusinessLogic.Operations{
	public class UserService{
	    /// <summary>
	    /// Obtine obiectul de tip <see cref="DACUsers"/>
	    /// </summary>
	    public static DACUsers Mapper
	    {
	        // The mapper is looked up again on every access. If the registered mapper is not a
	        // DACUsers, the as-cast gives null.
	        get { return MapperRegistry.GetMapper(typeof(User)) as DACUsers; }
	    }
		#region "Add and Lookup Operations"
		/// <param name="user">user</param>
		public static User AddNewUser(User user) {
            return AddNewUser(user, true);
		}
        /// <summary>
        /// When codeMd5 is false, Password is stored as given, for callers that already hold an
        /// encoded value. Insert's bool result is discarded, so obj is returned cast to User
        /// whether or not the insert succeeded.
        /// </summary>
        public static User AddNewUser(User user,bool codeMd5)
        {
            if (codeMd5)
            {
                user.Password = CodePassaword(user.Password);
            }
            IDomainObject obj = user.GetAsDomainObject();
            Mapper.Insert(ref obj);
            return (User)obj;
        }
		#endregion
        #region "Save Operations"
        public static bool Save(User user, bool codeMD5) { 
            if (codeMD5)
            {
                user.Password = CodePassaword(user.Password); 
            }
            IDomainObject obj = user.GetAsDomainObject();
            // Returns true only when Save reports an update, so a save that inserts a new row
            // returns false.
            return Mapper.Save(ref obj) == MapperBase.SaveResultEnum.Update;
        }
        #endregion
		#region "Delete Operations"
		public static bool Delete(User user) {
		    // The user with ID 1 is never deleted, and false is returned for it.
		    if (user.UserId != 1)
		    {
		        // The user delete and the cascading deletes run under one ambient transaction. An
		        // exception before Complete rolls back any work enlisted in it.
		        using (TransactionScope scope = new TransactionScope())
		        {
		            IDomainObject obj = user;
		            bool result = Mapper.Delete(ref obj);
		            if (result)
		            {
		                // Dependent time and expense entries are removed only when the user row
		                // delete succeeded.
		                foreach (TimeEntry te in TimeEntryService.GetAllTimeEntriesForUser(user.UserId))
		                {
		                    TimeEntryService.DeleteCascadeUser(te);
		                }
		                foreach (ExpenseEntry ee in ExpenseEntryService.GetAllExpensesForUser(user))
		                {
		                    ExpenseEntryService.DeleteExpenseEntry(ee,true);
		                }
                    }
                    scope.Complete();
		            return result;
		        }		        
		    }
		    return false;
		}
		#endregion
		#region "Lookup Operations"
		public static User GetUserByID(int userId) 
		{
            return MapperRegistry.GetMapper(typeof(User)).Find(userId) as User;
		}


		public static string CodePassaword(string password) 
		{
			// Because the installation date is appended, the same password encodes differently on
			// each installation.
			return MD5(password + SecurityHelper.InstallationDate.ToString());
		}


        /// <summary>
        /// Get All Users.
        /// </summary>
        public static UserCollection GetAllUsers()
        {
            return GetUsers(false);
        }

        /// <summary>
        /// Get the users from db.
        /// </summary>
        /// <param name="getDeleted">If true the deleted users are retrieved</param>
        /// <returns>A collection of all users</returns>
        public static UserCollection GetUsers(bool getDeleted)
        {
            string additionalWhereClause = string.Empty;
            if (!getDeleted)
            {
                // The leading space is needed because the clause is concatenated directly onto
                // SQL.GetAllUsersEx.
                additionalWhereClause = " where isDeleted = 0"; //by default it retrieves only the undelted users        
            }
            DataSet ds = Solvetix.Core.Configuration.Provider.ExecuteDataset(SQL.GetAllUsersEx + additionalWhereClause);       
            UserCollection users = new UserCollection();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                object user = new User();
                MapperHelper.AssignPropertyValuesFromDR(dr, ref user);
                users.Add(user);
            }
            return users;
        }

        public static User GetAdminWithMinId()
        {
            // This lookup uses Gateway.DataProvider, unlike GetUsers. CheckUser leaves user null
            // when no row or a deleted row comes back, and throws on more than one row.
            DataSet ds = Gateway.DataProvider.ExecuteDataset(SQL.GetAdminWithMinIDEx); //executa un alt select
            User user = null;
            CheckUser(ds, ref user);
            return user;
        }


        public static bool LogInEx(string login, string password, bool hashed, ref User user)
        {
            // hashed set to true means the caller passes a value that is already encoded, so it is
            // used unchanged.
            string codedPass = hashed ? password : CodePassaword(password);
            // The arguments are passed in this order: encoded password, then login.
            IDbCommand comm = Gateway.DataProvider.GetGenericCommand(
                SQL.GetUserEx, codedPass, login);
            DataSet ds = Gateway.DataProvider.ExecuteDataset(comm);
            return CheckUser(ds, ref user);
        }

        public static bool LogInWindowsIdentity(string username, ref User user)
        {
            string sqlStatement = @"SELECT * FROM TT_Users where TT_Users.UserName = ?";
            IDbCommand comm = Gateway.DataProvider.GetGenericCommand(sqlStatement, username);
            DataSet ds = Gateway.DataProvider.ExecuteDataset(comm);
            if (CheckUser(ds, ref user)) //trebuie sa verificam daca este deleted
            {
                return true;
            }
            else
            {
                string[] parts = username.Split('\\'); //remove the domain prefix
                if (parts.Length == 2)
                {
                    comm = Gateway.DataProvider.GetGenericCommand(sqlStatement, parts[1]);
                    ds = Gateway.DataProvider.ExecuteDataset(comm);
                    return CheckUser(ds, ref user);
                }
                else
                {
                    return false;
                }
            }            
        }


        private static bool CheckUser(DataSet ds,ref User user)
        {
            // Exactly one matching row is required. A deleted user yields false, with user set to
            // null.
            if (ds.Tables[0].Rows.Count == 1)
            {
                object obj = new User();
                MapperHelper.AssignPropertyValuesFromDR(ds.Tables[0].Rows[0], ref obj);
                if(! ((User)obj).IsDeleted)
                {
                    user = (User)obj;
                    return true;    
                }
                user = null;
                return false;
            }
            if (ds.Tables[0].Rows.Count == 0)
            {
                user = null;
                return false;
            }
            // More than one matching row is treated as an error, not a login failure.
            throw new Exception("Finded user count: " + ds.Tables[0].Rows.Count);
        }


		public static bool IsUserExist(string user, string password)
		{
            // The password is passed as given, without CodePassaword, in the order password then
            // user name.
            IDbCommand command = Gateway.DataProvider.GetGenericCommand(SQL.GetUserCount, password, user);
			return (int)Gateway.DataProvider.ExecuteScalar(command) > 0;
		}

        public static void UpdateUsers(List<User> users)
        {
            // All saves share one transaction, so an exception before Complete rolls back the
            // batch. Save's results are ignored, and passwords are not re-encoded.
            using(TransactionScope scope = new TransactionScope())
            {
                foreach(User user in users)
                {
                    Save(user, false);
                }
                scope.Complete();
            }
        }

		#endregion

        #region "Private functions"
		private static string MD5(string str)
		{
			long mul;
			
			long hash = 0;
			int k = 0;
			// Characters are summed from right to left with weight 36^k, and k wraps after 12, so
			// positions 13 apart share a weight. For example, "1A" gives 10*1 + 1*36 = 46,
			// returned as "46".
			for (int i = str.Length-1; i >=0 ; i--)
			{
				mul = Char2Int(str[i]);
				hash = hash + mul*Convert.ToInt64(System.Math.Pow(36, k));
				k++; k = k%13;
			}
			string strMd5 = hash.ToString();
			return strMd5;
		}

		private static int Char2Int(char c)
		{
			int n;
			if (char.IsDigit(c))
			{
				n = Convert.ToInt32(c.ToString());
			}
			else
			{
				// A non-digit maps to its code minus 55, so 'A' (65) becomes 10 and 'Z' becomes
				// 35, matching base-36 digit values.
				n = (byte)c - 55;
			}
			return n;
		}
        #endregion
	}
}
