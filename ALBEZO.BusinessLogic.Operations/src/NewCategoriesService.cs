/*
 * Manages task categories at two levels: a master list, handled through the gateway and the
 * NewCategory mapper, and per-project copies in TT_Categories that share the master name. Insert,
 * delete and rename each write both levels inside one TransactionScope, so a failure before
 * Complete changes neither level. The two levels are linked only by name, so a rename must update
 * the project copies first. Reads return raw DataRows.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessObjects;
using ALBEZO.DataFacade;
using ALBEZO.DataFacade.Exceptions;
using Solvetix.Core.Data;
using Solvetix.Core.Interfaces;
using System.Transactions;
using Solvetix.Core.Mapping;

namespace ALBEZO.BusinessLogic.Operations
{
  public class NewCategoriesService
  {
    /// <summary>
    /// Looks the mapper up in the registry on each access; the as cast gives null if the mapper
    /// registered for NewCategory is not a DACNewCategories.
    /// </summary>
    public static DACNewCategories Mapper
    {
      get
      {
        return MapperRegistry.GetMapper(typeof (NewCategory)) as DACNewCategories;
      }
    }

    /// <summary>
    /// Gets all the categories.
    /// </summary>
    /// <returns> ArrayList. Each item of the ArrayList is a DataRow</returns>
    public static ArrayList GetAllCategories()
    {
      // Copies each row of the gateway's table into the list; an empty table gives an empty list,
      // not null.
      ArrayList List = new ArrayList();
      DataTable tableCategories; 
      tableCategories = Gateway.GetNewCategoriesTable();

      foreach (DataRow row in tableCategories.Rows)
      {
        List.Add(row);
      }

      return List;
    }

    public static ArrayList GetAllProjectsCategories()
    {
        ArrayList list = new ArrayList();
        // Returns per-project rows, so a category name appears once for each project that has it.
        string sqlCommand = "select * from TT_Categories";
        DataSet ds = Gateway.DataProvider.ExecuteDataset(sqlCommand);
        ds.DataSetName = "TT_Categories";
        foreach (DataRow row in ds.Tables[0].Rows)
        {
            list.Add(row);
        }
        return list;
    }

    public static DataRow GetCategoryByEpID(int epID)
    {
        string sqlCommand = string.Format("select * from TT_Categories where EPID = {0}", epID);
        DataSet ds = Gateway.DataProvider.ExecuteDataset(sqlCommand);
        ds.DataSetName = "NewCategories";
        // Only a single exact match is returned; zero rows, or several rows with this EPID, give
        // null.
        if (ds.Tables[0].Rows.Count == 1) return ds.Tables[0].Rows[0];

        return null;
    }

   /// <summary>
   /// Inserts the category.
   /// </summary>
   /// <param name="name">The name.</param> 

    public static void InsertCategory(string name)
    {

			NewCategory c = new NewCategory();
			c.Name=name;
      
		 InsertCategory(c);
    }

		/// <summary>
		/// Inserts the category.
		/// </summary>
		/// <param name="newCategory">The new category.</param>
		/// <returns></returns>
		public static NewCategory InsertCategory(NewCategory newCategory)
		{
		  using(TransactionScope t = new TransactionScope())
		  {
        IDomainObject domainNewCategory = newCategory.GetAsDomainObject();
        // The master row is written first, then the INSERT...SELECT adds one TT_Categories row
        // with this name per project, e.g. three projects give three copies; without Complete,
        // disposing the scope rolls back both writes.
        Mapper.Insert(ref domainNewCategory);
        IDbCommand dbCommand = Gateway.DataProvider.GetGenericCommand(
          "INSERT INTO TT_Categories ( ProjectID, [Name] ) "
          + " SELECT TT_Projects.ProjectID, ? as Expr1 "
          + "FROM TT_Projects;"
          , newCategory.Name);
        Gateway.DataProvider.ExecuteNonQuery(dbCommand); 
        t.Complete();
        return newCategory;
      }
		}

    /// <summary>
    ///Deletes the category.
    /// </summary>
    /// <param name="name">The name.</param> 
    public static void DeleteCategory(string name)
    {
      using(TransactionScope t = new TransactionScope())
      {
        IDbCommand dbCommand = Gateway.DataProvider.GetGenericCommand("DELETE FROM TT_NewCategories WHERE Name=?", name);
        Gateway.DataProvider.ExecuteNonQuery(dbCommand);
        // Copies are removed only from projects that have no task in a category of this name; e.g.
        // if project 7 has such a task, it keeps its row while other projects lose theirs, though
        // the master row is already gone.
        dbCommand = Gateway.DataProvider.GetGenericCommand(
          "Delete FROM TT_Categories WHERE (TT_Categories.Name=?) and TT_Categories.ProjectID "
          +"in( SELECT TT_Projects.ProjectID FROM TT_Projects "
          +"WHERE ProjectID Not in( SELECT TT_Tasks.ProjectID FROM TT_Categories "
          +"INNER JOIN TT_Tasks ON TT_Categories.CategoryID = TT_Tasks.CategoryID "
          +"WHERE (((TT_Categories.Name)=?)) GROUP BY TT_Tasks.ProjectID) );"
          , name, name);
        Gateway.DataProvider.ExecuteNonQuery(dbCommand);
        t.Complete();
      }

    }

    /// <summary>
    /// Updates the category.
    /// </summary>
    /// <param name="id">The id.</param>
    /// <param name="newName">The name.</param>

  	public static void UpdateCategory(int id, string newName)
    {
       using(TransactionScope t = new TransactionScope())
       {
         // Runs before the master rename because it joins on the old master name found by ID; e.g.
         // renaming ID 5 from Design to Review first changes every TT_Categories row named Design,
         // then row 5 itself.
         string sqlCommand = "UPDATE TT_Categories SET TT_Categories.Name=? "
           + "FROM TT_Categories INNER JOIN TT_NewCategories "
           + "ON TT_Categories.Name = TT_NewCategories.Name WHERE TT_NewCategories.ID=?;";

          IDbCommand dbCommand = Gateway.DataProvider.GetGenericCommand(sqlCommand, newName, id);
          Gateway.DataProvider.ExecuteNonQuery(dbCommand);
      
        sqlCommand = "UPDATE TT_NewCategories SET Name=? FROM TT_NewCategories WHERE ID=?";
        dbCommand = Gateway.DataProvider.GetGenericCommand(sqlCommand, newName, id);
        Gateway.DataProvider.ExecuteNonQuery(dbCommand);  
        t.Complete();
      }
    }

		public static bool UpdateCategory(NewCategory newCategory)
		{
		  throw new Exception("Method not tested");
		}
  }
}
#pragma warning restore 1591
