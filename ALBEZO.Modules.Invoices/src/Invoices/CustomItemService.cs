/*
 * Static helpers that move custom items between DataRows, the database and a DACCustomItems
 * mapper. LoadItems runs the GetAllCustomItems query and maps each row of the first result table.
 * Add, update and delete convert the item to its domain object and pass it by ref to the mapper
 * from Mapper.
 */
using System.Collections.Generic;
using System.Data;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.DataFacade;
using ALBEZO.Modules.Invoices;
using Solvetix.Core;
using static Solvetix.Core.Configuration;
using Solvetix.Core.Mapping;

namespace ALBEZO.Modules.Invoices
{
  public class CustomItemService
  {
    public static CustomItem AssignValueFromDataRow(DataRow customItemDataRow)
    {
      // Typed as object because AssignPropertyValuesFromDR fills it through a ref object
      // parameter; it is cast back on return.
      object result= new CustomItem();
      MapperHelper.AssignPropertyValuesFromDR(customItemDataRow, ref result);
      return (CustomItem)result;
    }

    public static DACCustomItems Mapper
    {
      get
      {
        // Registers a new DACCustomItems on every access, then looks up the mapper for the
        // CustomItem type.
        MapperRegistry.RegisterMapper(new DACCustomItems());
        return MapperRegistry.GetMapper(typeof(CustomItem)) as DACCustomItems;
      }
    }

    public static CustomItem AddCustomItem(CustomItem customItem)
    {
      var res = customItem.GetAsDomainObject();
      // Returns the object the mapper left in res, or null when Insert reports failure.
      if (Mapper.Insert(ref res))
      {
        return (CustomItem)res;
      }
      else
      {
        return null;
      }
    }

    public static CustomItem UpdateCustomItem(CustomItem payment)
    {
      var res = payment.GetAsDomainObject();
      if (Mapper.Update(ref res))
      {
        return (CustomItem)res;
      }
      else
      {
        return null;
      }
    }

    public static bool DeleteCustomItem(CustomItem payment)
    {
      var res = payment.GetAsDomainObject();
      return Mapper.Delete(ref res);
    }

    public static List<CustomItem> LoadItems()
    {
      List<CustomItem> result = new List<CustomItem>();
      DataSet customItemDataSet = Provider.ExecuteDataset(SqlQuery.GetAllCustomItems);
      foreach (DataRow dataRow in customItemDataSet.Tables[0].Rows)
      {
        result.Add(AssignValueFromDataRow(dataRow));
      }
      return result;
    }
  }
}
