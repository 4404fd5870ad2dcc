/*
 * Wraps a stored TimeEntry as an invoice item whose quantity is in hours. Qty converts the entry's
 * Duration to fractions of an hour and back to minutes, while UnitCost is the rate EntityHelper
 * computes for the entry and cannot be set. Price depends on the task's RateType, and the customer
 * is found through the entry's project rather than stored on it. Grid edits are copied in by
 * AssignInternalDataFromGridDataRow and saved by UpdateItemInternalData through TimeEntryService.
 */
#region

using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Controls;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using static ALBEZO.Common.Hepler;

#endregion

namespace ALBEZO.Modules.Invoices.InvoiceDependent
{
    /// <summary>
    /// Adapts TimeEntry to work as InvoiceItem
    /// </summary>
    public class TimeLogInvoiceItem : DependentInvoiceItem
    {
        private TimeEntry _timeLog;

        #region Constructors

        public TimeLogInvoiceItem(TimeEntry timeLog)
            : base(null, null)
        {
            _timeLog = timeLog;
        }

        public TimeLogInvoiceItem(int itemID, int invoiceID, TimeEntry timeLog)
            : base(itemID, invoiceID)
        {
            _timeLog = timeLog;
        }

        #endregion

        #region InvoiceItem's methods

        /// <summary>
        /// Enters in all fields of dataRow all the values of item's appropriate fields
        /// </summary>
        protected override void AssignInternalDataFromGridDataRow(System.Data.DataRow dr)
        {
            _timeLog.EntryDate = DateFromDataRow(dr);
            // The grid's Quantity is in hours and is converted to minutes for storage. The row's
            // UnitCost is not copied, because the rate is derived rather than stored.
            _timeLog.Duration = DurationMeasureConvert.ToMinutes(QtyFromDataRow(dr));
            // The int casts need the row to hold project and task IDs: DBNull becomes null in the
            // helper, and unboxing a null throws.
            _timeLog.ProjectID = (int)ProjectIDFromDataRow(dr);
            _timeLog.TaskID = (int)TaskIDFromDataRow(dr);
            _timeLog.Description = DescriptionFromDataRow(dr);
            _timeLog.UserID = UserIDFromDataRow(dr);
        }

        /// <summary>
        /// Save invoice item's ItemData form modification entry from 
        /// </summary>
        public override bool UpdateItemInternalData()
        {
            return TimeEntryService.UpdateTimeEntryInfo(GetTimeEntry());
        }

        #endregion

        #region Properties
        public override DateTime Date
        {
            get { return _timeLog.EntryDate; }
            set { throw new NotSupportedException("Use Update() method for change timelog's item date"); }
        }

        public override string Description
        {
            get { return _timeLog.Description; }
            set { throw new NotSupportedException("Use Update() method for change timelog's item description"); }
        }

        public override decimal UnitCost
        {
            get { return GetUnitCost(_timeLog); }
            set { throw new NotSupportedException("UnitCost can changed only by TaskDetails"); }
        }

        public override decimal Price
        {
            get { return CulculatePrice(); }
        }

        public override decimal Qty
        {
            get { return DurationMeasureConvert.ToFractionsOfHour(_timeLog.Duration); }
            set { _timeLog.Duration = DurationMeasureConvert.ToMinutes(value); }
        }

        #endregion

        #region Access to objects from ItemData

        public override User User
        {
            get { return EntityHelper.GetUser(_timeLog.UserID); }
        }

        public override Customer Customer
        {
            // Derived from ProjectID, so changing the entry's project also changes the reported
            // customer.
            get { return EntityHelper.GetCustomerByProjectId(_timeLog.ProjectID); }
        }

        public override Project Project
        {
            get { return EntityHelper.GetProject(_timeLog.ProjectID); }
        }

        public override Task Task
        {
            get { return EntityHelper.GetTask(_timeLog.TaskID); }
        }

        public override Entity Entity
        {
            get { return _timeLog; }
            // Only a TimeEntry can be assigned; any other Entity type makes the cast throw.
            set { _timeLog = (TimeEntry)value; }
        }

        #endregion

        public override ALBEZO.Common.EntityType Type
        {
            get { return ALBEZO.Common.EntityType.TimeLog; }
        }

        #region Local Helpers
        private decimal CulculatePrice()
        {
            // With RateType 2 the price equals the unit cost whatever the duration; otherwise it
            // is the rate times hours. A rate of 40 with a duration converting to 1.5 hours gives
            // 60, or 40 under RateType 2. The Task lookup runs on each call.
            if (this.Task.RateType == 2)
                return GetUnitCost(_timeLog);

            return GetUnitCost(_timeLog) * ALBEZO.Common.Hepler.DurationMeasureConvert.ToFractionsOfHour(_timeLog.Duration);
        }

        private decimal GetUnitCost(TimeEntry timeLog)
        {
            return EntityHelper.GetTimeLogRate(timeLog);
        }

        /// <summary>
        /// Made accessibel TimeEntry item to fast access operations feel free to
        /// modify this data but before saving not forget call Update();
        /// </summary>
        public TimeEntry GetTimeEntry()
        {
            return _timeLog;
        }
        #endregion
    }
}
