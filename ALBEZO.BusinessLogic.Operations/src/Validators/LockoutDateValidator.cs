using System;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.BusinessLogic.Operations.Validators
{
    /// <summary>
    /// Represents validator that validates, do we have an lockout date and is it VALID.
    /// </summary>
    public class LockoutDateValidator
    {
        /// <summary>
        /// Fails when the entry already sits on or before the lockout date, or when the new date
        /// would move it there; a null date in the out value means no lockout is enabled.
        /// </summary>
        public bool ValidateUpdate(DateTime existingEntryDate, DateTime newEntryDate, out DateTime? lockoutDate)
        {
            //is options contains enabled lockout date
            lockoutDate = AlbezoOptionsService.GetLockoutDate();

            if(lockoutDate.HasValue)
            {
                // A lockout equal to the entry date counts as locked.
                if (existingEntryDate <= lockoutDate)
                    return false;
                return newEntryDate > lockoutDate;
            }
            else
                return true;
        }

        /// <summary>
        /// With lockout 31 Mar, an entry dated 31 Mar fails and 1 Apr passes.
        /// </summary>
        public bool ValidateInsertDelete(DateTime entryDate, out DateTime? lockoutDate)
        {
            //is options contains enabled lockout date
            lockoutDate = AlbezoOptionsService.GetLockoutDate();

            if (lockoutDate.HasValue)
            {
                return entryDate > lockoutDate;
            }
            else
                return true;
        }

    }
}
