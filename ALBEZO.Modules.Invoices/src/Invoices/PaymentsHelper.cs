using System.Collections.Generic;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Modules.Invoices
{
	public static class PaymentsHelper
	{
		/// <summary>
		/// The sum of the payments' values.
		/// </summary>
		public static decimal CalculatePayments(List<Payment> payments)
		{
			decimal sum = 0;
			foreach (Payment payment in payments)
			{
				sum += payment.Value;
			}
			return sum;
		}
	}
}
