/*
 * Looks up the latest TimeTo recorded by the current user on a given date, reading it inside a
 * transaction scope that is completed before the value is returned.
 */
using System;

using static ALBEZO.DataFacade.Gateway;
using System.Data;
using System.Transactions;

namespace ALBEZO.Common
{
    public class ValidationHelper
    {
        public static DateTime? GetMaxTodayTimeTo(DateTime entryDate)
        {
            string commandText = "SELECT Max(TimeTo) FROM TT_EntryLog WHERE EntryDate = ? and UserID = ? and IsDeleted = ?;";
            IDbCommand dbCommand = DataProvider.GetGenericCommand(commandText,
                entryDate,
                NavigationHelper.CurrentUser.UserId,
                false);

            using (TransactionScope newScope = new TransactionScope())
            {
                object todayTimeTo = DataProvider.ExecuteScalar(dbCommand);

                // MAX over no matching rows yields DBNull, which becomes null, so a day without
                // entries returns null.
                DateTime? maxTodayTimeTo = todayTimeTo == DBNull.Value ? null : (DateTime?)todayTimeTo;
                newScope.Complete();

                return maxTodayTimeTo;
            }
        }
    }
}
