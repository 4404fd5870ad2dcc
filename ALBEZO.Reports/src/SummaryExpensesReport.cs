/*
 * Extends Report with a grouping choice and a time-inclusion flag; the Group setter and SetGroup
 * write the same field.
 */
namespace ALBEZO.Reports {
	public class SummaryExpensesReport : Report {
		private GroupSE _group;
		private bool isTimeIncluded = false;
		
		public GroupSE Group {
			get {
				return _group;
			}
			set {
				_group = value;
			}
		}
		
		public bool IsTimeIncluded {
			get {
				return isTimeIncluded;
			}
			set {
				isTimeIncluded = value;
			}
		}

		public void SetGroup(GroupSE group) {
			_group = group;
		}
	}
}
