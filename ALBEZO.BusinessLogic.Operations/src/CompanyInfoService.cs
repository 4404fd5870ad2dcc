/*
 * Keeps one CompanyInfo record cached in static fields and writes company info through the
 * registered DACCompanyInfo mapper. Instatce loads lazily: it takes the first row of the company
 * info table, or an empty CompanyInfo when there are no rows. Update, Create and Save each set the
 * status back to NeedReload, so the next Instatce read loads the record from the database again.
 */
using System.Data;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.DataFacade;
using Solvetix.Core;
using Solvetix.Core.Interfaces;
using Solvetix.Core.Mapping;

namespace ALBEZO.BusinessLogic.Operations
{
    public class CompanyInfoService
    {
        private enum Status
        {
            Loaded, NeedReload
        }

        /// <summary>
        /// Starts as NeedReload, so the first Instatce read always loads; being static, the cache
        /// is shared by every caller in the process.
        /// </summary>
        private static Status _internalStatus = Status.NeedReload;

        private static CompanyInfo _loadedCompanyInfo = null;


        public static DACCompanyInfo Mapper
        {
            get
            {
                IMapper res = MapperRegistry.GetMapper(typeof(CompanyInfo));
                return res as DACCompanyInfo;
            }
        }

        public static CompanyInfoCollection GetAll()
        {
            DataTable compInfos = Gateway.GetTableOfCompanyInfo();
            CompanyInfoCollection compInfosCollection = new CompanyInfoCollection();
            foreach (DataRow dr in compInfos.Rows)
            {
                object compInfo = new CompanyInfo();
                MapperHelper.AssignPropertyValuesFromDR(dr, ref compInfo);
                compInfosCollection.Add(compInfo);
            }
            return compInfosCollection;
        }

        public static bool Update(CompanyInfo companyInfo)
        {
            IDomainObject domainObject = companyInfo.GetAsDomainObject();
            // The cache is marked stale before the update runs, so it is reloaded even if the
            // update returns false or throws.
            _internalStatus = Status.NeedReload;
            return Mapper.Update(ref domainObject);
        }

        public static CompanyInfo Create(CompanyInfo companyInfo)
        {
            IDomainObject domainObject = companyInfo.GetAsDomainObject();
            // Both branches mark the cache stale; a failed insert returns null instead of the
            // object.
            if (Mapper.Insert(ref domainObject))
            {
                _internalStatus = Status.NeedReload;
                // The result comes from the domain object that Insert leaves in the ref argument,
                // not from the companyInfo passed in.
                return (CompanyInfo) domainObject;
            }
            else
            {
                _internalStatus = Status.NeedReload;
                return null;
            }
        }

        public static CompanyInfo Save(CompanyInfo companyInfo)
        {
            CompanyInfo result;
            // An object without a CompanyInfoID is inserted and one with an ID is updated; an
            // update that returns false gives null.
            if (!companyInfo.CompanyInfoID.HasValue)
            {
                result = Create(companyInfo);
            }
            else
            {
                if (Update(companyInfo)) result = companyInfo;
                else result = null;
            }
            _internalStatus = Status.NeedReload;
            return result;
        }

        public static CompanyInfo Instatce
        {
            get
            {
                if(_internalStatus == Status.NeedReload)
                {
                    CompanyInfoCollection coll = CompanyInfoService.GetAll();
                    if(coll != null && coll.Count > 0)
                    {
                        // Only the first row is cached, and any further rows from GetAll are
                        // ignored.
                        _loadedCompanyInfo = (CompanyInfo) coll[0];
                    }
                    else
                    {
                        // With no rows, an unsaved empty CompanyInfo is cached and marked Loaded,
                        // so it is returned until a write marks the cache stale.
                        _loadedCompanyInfo = new CompanyInfo();
                    }

                    _internalStatus = Status.Loaded;
                }

                return _loadedCompanyInfo;
            }
        }
    }
}
