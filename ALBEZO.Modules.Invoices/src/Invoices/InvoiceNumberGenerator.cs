namespace ALBEZO.Modules.Invoices
{
	/// <summary>
	/// The invoice number after a given one: its trailing digits counted up, keeping their width
	/// ("INV-0009" gives "INV-0010"); a number without trailing digits gets "1" added.
	/// </summary>
	public class InvoiceNumberGenerator
	{
		public string Next(string invoiceNumber)
		{
			int digitsStart = invoiceNumber.Length;
			while (digitsStart > 0 && char.IsDigit(invoiceNumber[digitsStart - 1]))
				digitsStart--;

			string digits = invoiceNumber.Substring(digitsStart);
			if (digits.Length == 0)
				return invoiceNumber + "1";

			string next = (decimal.Parse(digits) + 1).ToString();
			return invoiceNumber.Substring(0, digitsStart) + next.PadLeft(digits.Length, '0');
		}
	}
}
