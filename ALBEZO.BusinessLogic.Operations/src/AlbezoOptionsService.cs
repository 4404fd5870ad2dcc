/*
 * Reads and writes named option rows from the AlbezoOptions table. GetOptionsByName is the single
 * read path: it runs a parameterized select and maps the one matching row into an AlbezoOptions.
 * The value accessors and the lockout-date lookup build on it, and UpdateOption writes the changed
 * value back through the mapper registered for AlbezoOptions. Each public operation opens its own
 * TransactionScope around these calls.
 */
using System;
using System.Data;
using System.Transactions;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.DataFacade;
using Solvetix.Core;
using Solvetix.Core.Interfaces;
using Solvetix.Core.Mapping;

namespace ALBEZO.BusinessLogic.Operations
{
    public class AlbezoOptionsService
    {
        public static DACAlbezoOptions Mapper
        {
            get
            {
                // находим маппер, который отображает бизнес объект во что-то
                // тут мы знаем, что это таблица, поэтому поправляем в качестве маппера
                // ДАКтаблицу

                IMapper res = MapperRegistry.GetMapper( typeof(AlbezoOptions) );
                // The as cast gives null when the mapper registered for AlbezoOptions is of
                // another type.
                return res as DACAlbezoOptions;
            }
        }

        public static AlbezoOptions GetOptionsByName( string name )
        {
            const string sqlCommandText = "SELECT * FROM AlbezoOptions WHERE name = ?";
            IDbCommand cmd = Gateway.DataProvider.GetGenericCommand( sqlCommandText, new object[] { name } );
            DataSet set = Gateway.DataProvider.ExecuteDataset( cmd );

            // Duplicate names are rejected here, but an empty result is not checked: with no
            // matching row, Rows[0] below throws IndexOutOfRangeException.
            if( set.Tables[0].Rows.Count > 1 )
            {
                throw new InvalidOperationException
                    ( 
                        string.Format("Find more than 1 options with name '{0}'", name) 
                    );
            }
            
            object result = new AlbezoOptions();
            MapperHelper.AssignPropertyValuesFromDR( set.Tables[0].Rows[0], ref result );
            return (AlbezoOptions) result;
        }

        public static void UpdateOption( string name, object value )
        {
            using( TransactionScope ts = new TransactionScope() )
            {
                AlbezoOptions options = GetOptionsByName( name );
                options.OptionsValue = value;
                
                IDomainObject domainObj = options.GetAsDomainObject();
                // The read and the update share one scope, so the update commits only when
                // Complete is reached; an unknown name throws before any write.
                Mapper.Update( ref domainObj  );

                ts.Complete();
            }
        }

        public static object GetOptionValue(string name)
        {
            // The scope is never completed, so disposing it rolls back, and only a select runs
            // inside it.
            using( new TransactionScope() )
            {
                AlbezoOptions options = GetOptionsByName( name );
                return options.OptionsValue;
            }
        }

        public static DateTime? GetLockoutDate()
        {
            using( TransactionScope ts = new TransactionScope() )
            {
                AlbezoOptions enableOptoin = GetOptionsByName("LockoutDateEnabled");
                DateTime? res;

                // LockoutDate is read only when the flag converts to true. A flag of "False" or 0
                // gives null without reading the second row, while true returns the stored value,
                // which must be a boxed DateTime or the cast throws.
                if( Convert.ToBoolean( enableOptoin.OptionsValue ) )
                {
                    AlbezoOptions option = GetOptionsByName( "LockoutDate" );
                    res = (DateTime) option.OptionsValue;
                }
                else
                {
                    res = null;
                }

                ts.Complete();
                return res;
            }            

        }
    }
}
