using System;
using System.Data;
using System.Transactions;
using Solvetix.Core.Mapping;
using Solvetix.Core.Interfaces;

namespace Solvetix.Core.Data {
using System.Runtime.Remoting.Contexts;
	/// <summary>
	/// Defines interface of the classes that can be used to get access to a data source
	/// </summary>
	public interface IDataProvider
	{
		#region QueryBuilder & QueryRunner Methods
		/// <summary>
		/// Creates new instance (for use by UnitOfWork object
		/// </summary>
		/// <returns></returns>
		IDataProvider Create();

		/// <summary>
		/// Returns new database command with the specified SQL text
		/// </summary>
		/// <param name="cmdText"></param>
		/// <param name="Parameters"></param>
		/// <returns></returns>
		IDbCommand GetGenericCommand(string cmdText, params object[] Parameters);
		/// <summary>
		/// Generates database command object that selects a single row from a single table based on the primary key field name and value
		/// </summary>
		/// <param name="id"></param>
		/// <param name="tableName"></param>
		/// <param name="PKFieldName"></param>
		/// <returns></returns>
		IDbCommand GetSelectCommand(object id,string tableName,string PKFieldName);
		
		/// <summary>
		/// Generates an Insert command based on the specified domain object
		/// </summary>
		/// <param name="domainObj"></param>
		/// <returns></returns>
		IDbCommand GetInsertCommand(IDomainObject domainObj);
		
		/// <summary>
		/// Generates an Update command based on the specified domain object
		/// </summary>
		/// <param name="domainObj"></param>
		/// <returns></returns>
		IDbCommand GetUpdateCommand(IDomainObject domainObj);
		
		/// <summary>
		/// Genrates a Delete command based on the specified domain object
		/// </summary>
		/// <param name="domainObj"></param>
		/// <returns></returns>
		IDbCommand GetDeleteCommand(IDomainObject domainObj);
		
		/// <summary>
		/// Implementations build one DataSet from the command; the string form takes raw command
		/// text.
		/// </summary>
		DataSet ExecuteDataset(IDbCommand selectCmd);
		DataSet ExecuteDataset(string cdm);
		/// <summary>
		/// Executes database command that has no return data. Returns true if execution was OK, false otherwise
		/// </summary>
		/// <param name="nqryCmd"></param>
		/// <returns></returns>
		bool ExecuteNonQuery(IDbCommand nqryCmd);
		/// <summary>
		/// Failure is reported through the return value rather than by an exception, per the
		/// contract above.
		/// </summary>
		bool ExecuteNonQuery(string nqryCmd);
		/// <summary>
		/// Executes command that returns single scalar (i.e aggregate function)
		/// </summary>
		/// <param name="nsclrCmd"></param>
		/// <returns></returns>
		object ExecuteScalar(IDbCommand nsclrCmd);
		/// <summary>
		/// Returns the first column of the first row, the usual ADO.NET meaning of a scalar.
		/// </summary>
		object ExecuteScalar(string strCmd);
		
		/// <summary>
		/// The caller owns the reader and must close it.
		/// </summary>
		IDataReader ExecuteReader(IDbCommand cmd);
		IDataReader ExecuteReader(string cmd);
		
		/// <summary>
		/// Provides read-only access to the current context
		/// </summary>
		Context CurrentContext {
			// A .NET Remoting context, not a data access one.
			get;
		}

		/// <summary>
		/// Gets last ID value used on successfull Insert operation
		/// </summary>
		/// <param name="mapper">Domain Object mapper instance that works with the object for which we query Insert ID</param>
		/// <returns></returns>
		object GetLastIdentityValue(MapperBase mapper);

		#endregion
		
		#region TransactionManager Methods
		IDbConnection CreateConnection();
		/// <summary>
		/// The returned transaction is tied to the connection passed in.
		/// </summary>
		IDbTransaction CreateTransaction(IDbConnection currentConn);
		IDbTransaction Transaction {
			get;
		}
		#endregion

		/// <summary>
		/// Shows whether the provider supports complex queries
		/// </summary>
		bool SupportsComplexQueries {
			// When false, query builders must keep to plain property comparisons.
			get;
		}
	}
}
