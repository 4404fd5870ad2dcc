/*
 * Creates, deletes, updates and lists Terms records through static methods. Insert, delete and
 * update convert the entity with GetAsDomainObject and pass it by ref to the DACTerms mapper,
 * which is looked up in the registry on every access. Reads build a TermsCollection from the rows
 * of Gateway.GetTableOfTerms, and a lookup by ID searches that full collection in memory.
 */
using System;
using System.Data;
using ALBEZO.DataFacade;
using ALBEZO.Common;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Operations
{
    public class TermsService
    {
        public static DACTerms Mapper
        {
            get
            {
                // The as cast yields null instead of throwing when the registered mapper is not a
                // DACTerms.
                return MapperRegistry.GetMapper(typeof(Terms)) as DACTerms;
            }
        }

        public static Terms AddNewTerms(string title)
        {
            Terms t = new Terms();
            t.Title = title;
            // Callers get null, not an exception, when the mapper reports the insert failed.
            if (InsertTerms(t)) return t;
            else return null;
        }

        private static bool InsertTerms(Terms objTerms)
        {
            IDomainObject temp = objTerms.GetAsDomainObject();
            return Mapper.Insert(ref temp);
        }

        public static bool DeleteTerms(Terms objTerms)
        {
            IDomainObject temp = objTerms.GetAsDomainObject();
            return Mapper.Delete(ref temp);
        }
        public static bool DeleteTerms(DataRow dr)
        {
            // A row whose TermsID is DBNull is reported as deleted without calling the mapper.
            if (!(dr["TermsID"] == DBNull.Value))
            {
                Terms objTerms = new Terms();

                // The unboxing cast requires the column to hold an int and throws
                // InvalidCastException otherwise.
                int TermsID0 = (int)dr["TermsID"];
                objTerms.ID = TermsID0;
                objTerms.TermsID = TermsID0;
                // Changes are accepted before the delete runs, so the row is marked unchanged even
                // if the delete then returns false.
                dr.AcceptChanges();
                return DeleteTerms(objTerms);
            }
            else
            {
                return true;
            }
        }

        public static bool UpdateTermsInfo(Terms objTerms)
        {
            IDomainObject temp = objTerms.GetAsDomainObject();
            return Mapper.Update(ref temp);
        }

        /// <summary>
        /// Get the list of all Terms
        /// </summary>
        public static TermsCollection GetAllTerms()
        {
            TermsCollection colTerms = new TermsCollection();
            DataTable dt = Gateway.GetTableOfTerms();
            foreach (DataRow dr in dt.Rows)
            {
                Terms t = new Terms();
                // The raw column value is stored, and TermsID is left unset here.
                t.ID = dr["TermsID"];
                t.Title = dr["Title"].ToString();
                colTerms.Add(t);
            }
            return colTerms;
        }

        /// <summary>
        /// Get Terms by ID
        /// </summary>
        public static Terms GetTermsByID(int id)
        {
            // Every lookup reloads the whole table, so its cost grows with the row count.
            TermsCollection colTerms = GetAllTerms();
            Terms temp = null;
            if (colTerms != null)
            {
                temp = (Terms)colTerms.FindByID(id);
            }
            return temp;
        }
    }
}
