/*
 * Turns one time-entry DataRow into a report line, reading its fields once in the constructor and
 * exposing them as display-ready properties. The row's rate type decides pricing: types 1 and 3
 * price billable time at an hourly rate, and type 2 carries a fixed amount. The billing service
 * rounds rates and computes costs, while the duration round service rounds the fractional hour
 * part. The duration is filed into the AmountStorage as billable or non-billable, and
 * CalcuateAmount reads it back from there.
 */
using System;
using System.Data;
using ALBEZO.Common;
using ALBEZO.Math.Interfaces;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

#region ReportTimeEntryRow

namespace ALBEZO.Reports {
	public class ReportTimeEntryRow {
		private DateTime _date;
		private string _taskName;
		private decimal? _rate;
		private bool _taxable = true;
		private int _rateType;
		private DateTime _duration;
		private decimal? _amt;
		private DateTime _from;
		private DateTime _to;
		private string _userName;
		private int _userID;
		private string _description;
		private bool _billable;
		private AmountStorage _timeStorage;
		private IBillingService _BillingService;
		private IDurationRoundService _DurationRoundService;
		private IBillingService BillingService {
			get {
				return _BillingService;
			}
			set {
				_BillingService = value;
			}
		}
		private IDurationRoundService DurationRoundService {
			get {
				return _DurationRoundService;
			}
			set {
				_DurationRoundService = value;
			}
		}

		/// <summary>
		/// Both services must be set before InitializeRow runs, since it calls
		/// BillingService.RoundRate while reading the row.
		/// </summary>
		public ReportTimeEntryRow(DataRow timeEntryDataRow, IBillingService billingService, IDurationRoundService durationRoundService) {
			BillingService = billingService;
			DurationRoundService = durationRoundService;
			_timeStorage = new AmountStorage();
			InitializeRow(timeEntryDataRow);
		}
		private void InitializeRow(DataRow timeEntryRow) {
			_userID = (int) timeEntryRow["UserID"];
			_taskName = (string) timeEntryRow["TaskName"];
			_rateType = (int) timeEntryRow["RateType"];
			//can't use rate and amount at the same time
			if (timeEntryRow["Rate"] != DBNull.Value && _rateType == 1) {
				_rate = BillingService.RoundRate((decimal) timeEntryRow["Rate"]);
				_amt = null;
			}
			if (timeEntryRow["Amount"] != DBNull.Value && _rateType == 2) {
				_rate = null;
				_amt = BillingService.RoundRate((decimal) timeEntryRow["Amount"]);
			}
			// Type 3 ignores the row's Rate and Amount columns and takes the user's rate from
			// Hepler.Users by UserID. If a type 1 row has a null Rate, _rate stays null and the
			// amount is later priced at zero.
			if (_rateType == 3) {
				_rate = BillingService.RoundRate(Convert.ToDecimal(((User)Hepler.Users[_userID]).Rate));
				_amt = null;
			}

			_date = (DateTime) timeEntryRow["EntryDate"];
			_duration = (DateTime) timeEntryRow["Duration"];
			// DateTime.MinValue marks a missing start or end time, and From and To render it as an
			// empty string.
			_from = DateTime.MinValue;
			if (timeEntryRow["TimeFrom"] != DBNull.Value) {
				_from = (DateTime) timeEntryRow["TimeFrom"];
			}
			_to = DateTime.MinValue;
			if (timeEntryRow["TimeTo"] != DBNull.Value) {
				_to = (DateTime) timeEntryRow["TimeTo"];
			}

			_billable = (bool) timeEntryRow["Billable"];
			if (_billable) _timeStorage.BillableHours = _duration;
			else _timeStorage.NonBillableHours = _duration;
			_description = timeEntryRow["Description"] == DBNull.Value ? string.Empty : (string) timeEntryRow["Description"];
			_userName = (string) timeEntryRow["UserName"];

			_taxable = (bool) timeEntryRow["Taxable"];
		}

		/// <summary>
		/// Prices whole hours and leftover minutes separately. For 2h 45m at rate 40, the hours
		/// give CalculateCost(2, 40), and 45/60 = 0.75 is rounded by DurationRoundService before it
		/// is priced, so the rounding rule can change the minute part. Only BillableHours are used.
		/// Type 2 returns the stored amount, or 0 when there is none.
		/// </summary>
		public decimal CalcuateAmount() {
			if (NeedToUseTimeInfo) {
				decimal amt = BillingService.CalculateCost(_timeStorage.BillableHours.Hours, _rate ?? 0);
				amt += BillingService.CalculateCost(DurationRoundService.RoundMinutesInHours(_timeStorage.BillableHours.Minutes/60m),
					_rate ?? 0);
				return amt;
			} else {
				return _amt ?? 0;
			}
		}

		public bool Taxable {
			get {
				return _taxable;
			}
		}

		public AmountStorage TimeStorage {
			get {
				return _timeStorage;
			}
		}

		public string TaskName {
			get {
				return _taskName;
			}
		}

		public DateTime EntryDate {
			get {
				return _date;
			}
		}
		public string Description {
			get {
				return _description;
			}
		}
		public string Rate {
			get {
				// The rate is rounded again here on output, although it was already rounded when
				// read from the row.
				if (_rate != null) return BillingService.RoundRate(((decimal) _rate)).ToString();
				return string.Empty;
			}
		}

		public string From {
			get {
				return (_from == DateTime.MinValue ? "" : _from.ToShortTimeString());
			}
		}
		public string To {
			get {
				return (_to == DateTime.MinValue ? "" : _to.ToShortTimeString());
			}
		}
		public bool NeedToUseTimeInfo {
			get {
				return _rateType == 1 || _rateType == 3;
			}
		}
		public string Hrs {
			get {
				if (NeedToUseTimeInfo) return _timeStorage.ToString();
				return string.Empty;
			}
		}

		public string UserName {
			get {
				return _userName;
			}
		}
		public bool Billable {
			get {
				return _billable;
			}
		}
	}
}
#endregion ReportTimeEntryRow
