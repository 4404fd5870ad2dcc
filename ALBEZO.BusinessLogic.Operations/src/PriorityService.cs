/*
 * Provides create, list, update and delete for priorities. Each write passes the Priority's domain
 * object to the registered DACPriority mapper and returns its success flag.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessObjects;
using ALBEZO.DataFacade;
using ALBEZO.DataFacade.Exceptions;
using System;
using System.Data;

using Solvetix.Core.Interfaces;
using Solvetix.Core.Mapping;

namespace ALBEZO.BusinessLogic.Operations
{
  public class PriorityService
  {
    public static DACPriority Mapper
    {
     get
     {
      // Resolved from the registry on each access; the as cast gives null if the registered mapper
      // is not a DACPriority.
      return MapperRegistry.GetMapper(typeof (Priority)) as DACPriority;
     }
    }

    public static Priority AddNewPriority(string title , string color)
    {
       Priority obj= new Priority();
       obj.Title= title;
       obj.Color= color;
       // Returns the new priority only when the mapper reports success; otherwise null.
       if(InsertPriority( obj ))
         return obj;
       
       return null;
    }

    public static PriorityCollection GetAllPriority()
    {
      PriorityCollection arr = new PriorityCollection();
      DataTable tableP;
      tableP = Gateway.GetTableOfPriority();
      foreach (DataRow row in tableP.Rows)
      {
        Priority priorityObj = new Priority();
        // Rows are mapped by hand: ID takes the raw column value, and Color keeps its default when
        // the column holds DBNull.
        priorityObj.ID = row["PriorityID"];
        priorityObj.Title = row["Title"].ToString();
        if (row["Color"] != DBNull.Value)
          priorityObj.Color = row["Color"].ToString();

        arr.Add(priorityObj);
      }
      return arr;
    }

    private static bool InsertPriority(Priority objPriority)
    {
      IDomainObject domainPriority = objPriority.GetAsDomainObject();
      return Mapper.Insert(ref domainPriority);
    }

    public static bool DeletePriority(Priority objPriority)
    {
      IDomainObject domainPriority = objPriority.GetAsDomainObject();
      return Mapper.Delete(ref domainPriority);
    }

    public static bool UpdatePriorityInfo(Priority objPriority)
    {
      IDomainObject domainPriority = objPriority.GetAsDomainObject();
      return Mapper.Update(ref domainPriority);
    }
  }
}
