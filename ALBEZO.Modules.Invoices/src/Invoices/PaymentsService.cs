using System;
using System.Collections.Generic;
using System.Data;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.DataFacade;
using Solvetix.Core;
using static Solvetix.Core.Configuration;
using Solvetix.Core.Mapping;

namespace ALBEZO.Modules.Invoices
{
  public class PaymentsService
  {
    /// <summary>
    /// The payment of a row of the payment grids (columns ID, InvoiceID, PaymentDate,
    /// PaymentValue, Notes).
    /// </summary>
    public static Payment AssignValueFromDataRow(DataRow paymentDataRow)
    {
      Payment payment = new Payment((int)paymentDataRow["InvoiceID"], (DateTime)paymentDataRow["PaymentDate"],
        (decimal)paymentDataRow["PaymentValue"], paymentDataRow["Notes"] as string);
      payment.PaymentID = (int)paymentDataRow["ID"];
      return payment;
    }

    public static DACPayments Mapper
    {
      get
      {
        MapperRegistry.RegisterMapper(new DACPayments());
        return MapperRegistry.GetMapper(typeof(Payment)) as DACPayments;
      }
    }

    /// <summary>
    /// Returns the payment the mapper wrote back after insert, or null when the insert fails.
    /// </summary>
    public static Payment AddPayment(Payment payment)
    {
      var res = payment.GetAsDomainObject();
      if (Mapper.Insert(ref res))
      {
        return (Payment)res;
      }
      else
      {
        return null;
      }
    }

    public static bool DeletePayment(Payment payment)
    {
      var res = payment.GetAsDomainObject();
      return Mapper.Delete(ref res);
    }

    /// <summary>
    /// All payments of all invoices.
    /// </summary>
    public static List<Payment> LoadPayments()
    {
      return ToPayments(Provider.ExecuteDataset(SqlQuery.GetAllPayments));
    }

    /// <summary>
    /// The payments of one invoice.
    /// </summary>
    public static List<Payment> LoadPayments(int invoiceID)
    {
      return ToPayments(Provider.ExecuteDataset(Provider.GetGenericCommand(SqlQuery.GetPaymentsForInvoice, new object[] { invoiceID })));
    }

    private static List<Payment> ToPayments(DataSet paymentsDataSet)
    {
      List<Payment> result = new List<Payment>();
      foreach (DataRow dataRow in paymentsDataSet.Tables[0].Rows)
      {
        object payment = new Payment();
        MapperHelper.AssignPropertyValuesFromDR(dataRow, ref payment);
        result.Add((Payment)payment);
      }
      return result;
    }
  }
}
