/*
 * Builds OleDb commands for an Access database and runs them. Insert, update, delete and select
 * statements come from a domain object's property mapping and its TableMapping attribute, and each
 * value is bound as a positional "?" parameter. Before execution, every command is bound to the
 * connection and transaction supplied by ConnectionManager. Its text is rewritten by
 * AccessHelper.MakeAccessCompatibleSyntax, and its parameter types are normalized by
 * AccessHelper.PostProcessParameters. The actual database call goes through an AccessOperation
 * subclass, which retries it, and most calls run inside a TransactionScope that completes only on
 * success. The Connection and Transaction properties read named data slots of the current remoting
 * Context.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Configuration;
using Solvetix.Core.Mapping;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;
using System.Transactions;
using System.Threading;
using System.Diagnostics;


namespace Solvetix.Core.Data
{
using System.Runtime.Remoting.Contexts;
    public class AccessDataProvider : IDataProvider
    {
        #region Fields, constructors

	    /// <summary>
	    /// The DataSet is passed by ref, so a handler's signature allows it to replace the set.
	    /// </summary>
	    internal delegate void PostProcessDataSetHandler( ref DataSet ds);

	    
		/// <summary>
		/// The slots TransactionProxy fills with the context's transaction and connection.
		/// </summary>
		private const string transSlotName = "_transaction";
        /// <summary>
        /// Slot name read by the Connection property, paired with transSlotName for the
        /// transaction.
        /// </summary>
        private const string connSlotName = "_connection";
		/// <summary>
		/// Multicast delegate; every handler attached through attachPostProcessHandler runs when
		/// OnPostProcess is called.
		/// </summary>
		internal PostProcessDataSetHandler PostProcessRequest;
		
	    /// <summary>
	    /// Вызывает обработчик постобработки DataSet
	    /// </summary>
	    /// <param name="ds"></param>
	    protected void OnPostProcess(ref DataSet ds)
		{
			// With no handler attached, the DataSet is left untouched.
			if (this.PostProcessRequest == null)
				return;
			PostProcessRequest.DynamicInvoke(ds);	
		}

	    /// <summary>
	    /// The first handler is assigned directly and later ones are combined, so all run in the
	    /// order they were attached.
	    /// </summary>
	    private void attachPostProcessHandler(PostProcessDataSetHandler target)
	    {
	        if (PostProcessRequest == null)
	            PostProcessRequest = target;
	        else
	            PostProcessRequest += target;
	    }
        #endregion


        #region IDataProviders Members


        /// <summary>
        /// Each call returns a new provider with no handlers attached.
        /// </summary>
        IDataProvider IDataProvider.Create()
        {
            return new AccessDataProvider();
        }

        #endregion


        #region IDataProvider Members
		

        private void Prepare(IDomainObject domainObj, out MapperBase mapper, out PropertyMappingCollection propList,
            out TableMapping tableAttr)
        {
            // The lookups use the runtime type of domainObj. Its class must carry a TableMapping
            // attribute, because callers read tableAttr.TableName without a null check.
            mapper = MapperRegistry.GetMapper(domainObj.GetType());
            propList = MapperHelper.GetPropertyMapping(ref domainObj);
            tableAttr = (TableMapping)Attribute.GetCustomAttribute(domainObj.GetType(), typeof(TableMapping));

        }

        /// <summary>
        /// Получить произвольную команду
        /// </summary>
        /// <param name="cmdText"></param>
        /// <param name="Parameters"></param>
        /// <returns></returns>
        public IDbCommand GetGenericCommand(string cmdText, params object[] Parameters)
        {
            // Copies cmdText character by character into rez, replacing each "?" with the next
            // value from Parameters. Example: "SELECT * FROM T WHERE Id IN ? AND Name=?" with
            // (new[]{1,2,3}, "x") becomes "SELECT * FROM T WHERE Id IN (?,?,?) AND Name=?" with
            // four parameters.
            OleDbCommand newCmd = new OleDbCommand();
            string rez = "";
            //обработка (,?,,?,?)
            int nextNum = 0;
            if (Parameters != null)
            {
                for (int i = 0; i <= cmdText.Length - 1; i++)
                {
                    if (cmdText[i] == '?')
                    {
                        // GetUpperBound(0) is the last valid index, so passing it means the text
                        // has more placeholders than values. Surplus values are simply never read.
                        if (nextNum > Parameters.GetUpperBound(0)) throw new Exception("Error parsing parameters - there are more placeholders" +
                                                    " than parameters");
                        object param = Parameters[nextNum];
                        // Any array value expands into one parameter per element. A string is not
                        // an array, so it stays a single value.
                        if (param.GetType().IsSubclassOf(typeof(Array)))
                        {
                            Array refer = (Array)param;
                            // An empty array becomes the literal "(0)", which keeps an IN clause
                            // syntactically valid.
                            if (refer.Length == 0)
                                rez += "(0)";
                            else 
                            {
                                string s = "";
                                for (int j = 0; j < refer.Length; j++)
                                {
                                    s += "?";
                                    newCmd.Parameters.AddWithValue("?", refer.GetValue(j));
                                    if (j != refer.Length - 1) s += ",";
                                }
                                rez += "(" + s + ")";
                            }

                        }
                        else
                        {
                            rez += "?";
                            newCmd.Parameters.AddWithValue("?", param);
                        }
                        nextNum++;
                    }
                    else
                        rez += cmdText[i];
                }
            }
            newCmd.CommandText = rez;
            newCmd.CommandType = CommandType.Text;
            // Normalizes null, enum and numeric parameter types. The execute methods call this
            // again, and the second pass finds the values already converted.
            AccessHelper.PostProcessParameters(ref newCmd);
            return newCmd;
        }

		public IDbCommand GetInsertCommand(IDomainObject domainObj)
		{
			OleDbCommand newCmd = new OleDbCommand();
			StringBuilder fieldList = new StringBuilder();
			MapperBase mapper;
			PropertyMappingCollection propList;
		    TableMapping tableAttr;

		    Prepare(domainObj, out mapper, out propList, out tableAttr);

            // Column list: every mapped property except primary keys and read-only ones. Example:
            // Id (PK), Name, Created (read-only) and Price give "INSERT INTO T (Name,Price) VALUES
            // (?,?);".
            fieldList.AppendFormat("INSERT INTO {0} (", tableAttr.TableName);
			int n = 0;
			string fList = "";
			string idName = string.Empty;
			foreach (PropertyMapping propDsc in propList)
			{
				n++;
				if (!(propDsc.IsPK || propDsc.IsReadonly))
					fList += string.Format("{0},", propDsc.FieldName);
				if (propDsc.IsPK)
					idName = propDsc.FieldName;
			}
			// Drops the trailing comma. At least one writable column is required, otherwise
			// Substring receives length -1 and throws.
			fList = fList.Substring(0, fList.Length - 1);
			fieldList.Append(fList);
			fieldList.Append(") VALUES (");
			n = 0;
			fList = "";
			foreach (PropertyMapping propDsc in propList)
			{
				n++;
				if (!(propDsc.IsPK || propDsc.IsReadonly))
				{
					// The format string has no placeholder, so every parameter is named "?". OleDb
					// binds text parameters by position, so the order of Parameters.Add must match
					// the order of "?" in the text, which both loops keep by walking propList in
					// the same order.
					string paramName = string.Format("?", propDsc.FieldName);
					object paramValue = propDsc.PropertyInfo.GetValue(domainObj, null);
					fList += paramName + ",";
					newCmd.Parameters.Add(new OleDbParameter(paramName, paramValue));
				} else
					idName = propDsc.FieldName;

			}
			// Trims the trailing comma of the VALUES list; it holds as many "?" as the column list
			// has names.
			fList = fList.Substring(0, fList.Length - 1);
			fieldList.Append(fList);
			fieldList.Append(");");
			newCmd.CommandText = fieldList.ToString();
			newCmd.CommandType = CommandType.Text;
			fieldList = null;
            AccessHelper.PostProcessParameters(ref newCmd);
            return newCmd;
		}
		public IDbCommand GetUpdateCommand(IDomainObject domainObj)
		{
			OleDbCommand newCmd = new OleDbCommand();
			StringBuilder tmpSb = new StringBuilder();
			MapperBase mapper;
			PropertyMappingCollection propList;
			TableMapping tableAttr;
			Prepare(domainObj, out mapper, out propList, out tableAttr);
			tmpSb.AppendFormat("UPDATE {0} SET ", tableAttr.TableName);
			object paramValue;
			string paramField="";
			string n = "";
			string set = "";
			string clause = "";
			// SET parameters are added first and the key parameter last, matching the "?" order in
			// "UPDATE T SET a=?,b=? WHERE Id=?".
			foreach (PropertyMapping propDsc in propList)
				if (!(propDsc.IsPK || propDsc.IsReadonly))
				{
					paramField = string.Format("?", propDsc.FieldName);
					paramValue = propDsc.PropertyInfo.GetValue(domainObj, null);
					set += string.Format("{0}={1},", propDsc.FieldName, paramField);
					newCmd.Parameters.Add(new OleDbParameter(paramField, paramValue));
				}
			foreach (PropertyMapping propDsc in propList)
				if (propDsc.IsPK && !(propDsc.IsReadonly)) {
					n = propDsc.FieldName;
					clause = string.Format("?", n);
					paramValue = propDsc.PropertyInfo.GetValue(domainObj, null);
					newCmd.Parameters.Add(new OleDbParameter(clause, paramValue));
					break;
				}
			set = set.Substring(0, set.Length - 1);
			tmpSb.Append(set);
			tmpSb.AppendFormat(" WHERE {0}={1}", n, clause);
			newCmd.CommandText = tmpSb.ToString();
			newCmd.CommandType = CommandType.Text;
			tmpSb = null;
            AccessHelper.PostProcessParameters(ref newCmd);
            return newCmd;
		}
		public IDbCommand GetDeleteCommand(IDomainObject domainObj)
		{
			OleDbCommand newCmd = new OleDbCommand();
			StringBuilder tmpSb = new StringBuilder();
			MapperBase mapper;
			PropertyMappingCollection propList;
		    TableMapping tableAttr;
		    Prepare(domainObj, out mapper, out propList, out tableAttr);
			tmpSb.AppendFormat("DELETE FROM {0} WHERE ", tableAttr.TableName);
			string paramField = "";
			object paramValue = null;
			// Only the first primary-key property is used. CommandText is assigned inside this
			// branch, so it is set only when such a property exists.
			foreach (PropertyMapping propDsc in propList)
				if (propDsc.IsPK)
				{
					paramField = string.Format("?", propDsc.FieldName);
					paramValue = propDsc.PropertyInfo.GetValue(domainObj, null);
					tmpSb.AppendFormat("{0}={1}", propDsc.FieldName, paramField);
					newCmd.Parameters.Add(new OleDbParameter(paramField, paramValue));
					newCmd.CommandType = CommandType.Text;
					newCmd.CommandText = tmpSb.ToString();
					break;
				}
			tmpSb = null;
            AccessHelper.PostProcessParameters(ref newCmd);
            return newCmd;
		}

		/// <summary>
		/// Команда для загрузки объекта
		/// </summary>
		/// <param name="id"></param>
		/// <param name="tableName"></param>
		/// <param name="PKFieldName"></param>
		/// <returns></returns>
		public IDbCommand GetSelectCommand(object id, string tableName, string PKFieldName)
		{
			OleDbCommand newIdCmd = new OleDbCommand();
			StringBuilder selstr = new StringBuilder();
            // Produces "SELECT * FROM {tableName} WHERE {PKFieldName}=?" with id as the single
            // parameter.
            selstr.AppendFormat("SELECT * FROM {0} WHERE ", tableName);
            string paramField = string.Format("?", PKFieldName);
            selstr.AppendFormat("{0}={1}", PKFieldName, paramField);
			newIdCmd.Parameters.Add(new OleDbParameter(paramField, id));
			newIdCmd.CommandText = selstr.ToString();
			newIdCmd.CommandType = CommandType.Text;
			selstr = null;
            AccessHelper.PostProcessParameters(ref newIdCmd);
            return newIdCmd;
		}


        #region Вычитка данных

        /// <summary>
        /// Выполнение запроса с вычиткой данных в GenericDataset
        /// </summary>
        /// <param name="selectCmd"></param>
        /// <returns></returns>
        public DataSet ExecuteDataset(IDbCommand selectCmd)
        {
            // The scope is completed only after the fill succeeds. If anything throws, the scope
            // is disposed without Complete and the ambient transaction is not committed.
            using (TransactionScope ts = new TransactionScope())
            {

                DataSet ds = new DataSet();
                OleDbCommand sqlCmd = (OleDbCommand)selectCmd;
                // The command must use ConnectionManager's current connection and transaction; a
                // command whose transaction belongs to another connection cannot run.
                sqlCmd.Connection = (OleDbConnection)ConnectionManager.Connection;

                // корректировка ТРАНЗАКЦИИ
                // команду необходимо связать с текущей транзакцией и подключением
                sqlCmd.Transaction = (OleDbTransaction)ConnectionManager.Transaction;

                // Reserved column names such as type or size are bracketed here, at execution
                // time, not when the command is built.
                sqlCmd.CommandText = AccessHelper.MakeAccessCompatibleSyntax(sqlCmd.CommandText);
                AccessHelper.PostProcessParameters(ref sqlCmd);
                //Выбрать использованный компонент доступа к БД
                OleDbDataAdapter da = new OleDbDataAdapter(sqlCmd);
                //Таймер на прогон запроса БД
                Profilier.StartItem("DB_Query");

                try
                {

                    // The fill goes through AccessOperation's retry loop: up to 30 attempts, 100
                    // ms apart, and the last failure is rethrown.
                    AccessFillDataset asyncFiller = new AccessFillDataset(da, ds);
                    asyncFiller.Fill();

                }
                catch (Exception ae)
                {
                    throw;
                }

                ts.Complete();
                // и таймер на запрос БД остановить
                Profilier.StopItem("DB_Query");

                return ds;
            }
        }

        public DataSet ExecuteDataset(string cdm)
        {
            OleDbCommand com = new OleDbCommand(cdm);
            return ExecuteDataset(com);
        }


        /// <summary>
        /// Выполнить запрос, не требующий вычитки данных
        /// </summary>
        /// <param name="nqryCmd"></param>
        /// <returns></returns>
        public bool ExecuteNonQuery(IDbCommand nqryCmd)
        {
            using (TransactionScope ts = new TransactionScope())
            {

                try
                {
                    // Unlike ExecuteDataset, this uses ForcedTransaction and takes the connection
                    // from that transaction, so the command's connection and transaction always
                    // match.
                    OleDbTransaction trans = (OleDbTransaction)ConnectionManager.ForcedTransaction;

                    OleDbCommand sqlCmd = (OleDbCommand)nqryCmd;

                    sqlCmd.CommandText = AccessHelper.MakeAccessCompatibleSyntax(sqlCmd.CommandText);
                    sqlCmd.Connection = trans.Connection;
                    sqlCmd.Transaction = trans;

                    AccessHelper.PostProcessParameters(ref sqlCmd);
                    Profilier.StartItem("DB_NonQuery");
                    AccessExecuteNonQuery asyncExecuteNonQuery = new AccessExecuteNonQuery(sqlCmd);
                    // The affected-row count from Execute is discarded. Success is reported as
                    // true, and failure surfaces only as an exception.
                    asyncExecuteNonQuery.Execute();
                    ts.Complete();
                    Profilier.StopItem("DB_NonQuery");

                    return true;
                }
                catch (Exception ae)
                {
                    string s = ae.StackTrace;
                    string se = ae.Message;
                    throw;
                }
            }
        }

        /// <summary>
        /// Выполнить запрос, не требующий вычитки данных
        /// </summary>
        /// <param name="nqryCmd"></param>
        /// <returns></returns>
        public bool ExecuteNonQuery(string nqryCmd)
        {
            OleDbCommand newCmd = new OleDbCommand(nqryCmd);
            return ExecuteNonQuery(newCmd);
        }


	    /// <summary>
	    /// Выполнить запрос с вычиткой итогового значения
	    /// </summary>
	    /// <param name="strCmd"></param>
	    /// <returns></returns>
	    public object ExecuteScalar(string strCmd)
		{
            OleDbCommand newCmd = new OleDbCommand(strCmd);
            return ExecuteScalar(newCmd);
        }

      
        /// <summary>
        /// Выполнить запрос с вычиткой итогового значения
        /// </summary>
        /// <param name="sclrCmd"></param>
        /// <returns></returns>
        public object ExecuteScalar(IDbCommand sclrCmd)
		{

            using (TransactionScope ts = new TransactionScope())
            {
                try
                {
                    object ret;
                    // Same binding as ExecuteNonQuery: the connection comes from
                    // ForcedTransaction, keeping the two paired.
                    OleDbTransaction trans = (OleDbTransaction)ConnectionManager.ForcedTransaction;

                    OleDbCommand sqlCmd = (OleDbCommand)sclrCmd;

                    sqlCmd.CommandText = AccessHelper.MakeAccessCompatibleSyntax(sqlCmd.CommandText);
                    sqlCmd.Connection = trans.Connection;
                    sqlCmd.Transaction = trans;

                    AccessHelper.PostProcessParameters(ref sqlCmd);
                    Profilier.StartItem("DB_Query");
                    AccessExecuteScalar asyncExecuteScalar = new AccessExecuteScalar(sqlCmd);
                    // Returns whatever ExecuteScalar yields, which may be null or DBNull when the
                    // query has no rows or a null value.
                    ret = asyncExecuteScalar.Execute();
       
                    ts.Complete();
                    Profilier.StopItem("DB_Query");
                    return ret;
                }
                catch (Exception ae)
                {
                    throw;
                }
            }
        }
        #endregion

	    #endregion

	    #region Generified methods

	    /// <summary>
	    /// Выполнить произвольный запрос
	    /// </summary>
	    /// <param name="cmd"></param>
	    /// <returns></returns>
	    public IDataReader ExecuteReader(string cmd)
        {
            return this.ExecuteReader(new OleDbCommand(cmd));
        }

        /// <summary>
        /// No TransactionScope is opened here. The reader is returned still open on the shared
        /// connection, and the caller must close it.
        /// </summary>
        public IDataReader ExecuteReader(IDbCommand cmd)
        {
            try
            {
                OleDbCommand sqlCmd = (OleDbCommand)cmd;

                sqlCmd.CommandText = AccessHelper.MakeAccessCompatibleSyntax(sqlCmd.CommandText);

                sqlCmd.Connection = ((OleDbConnection)ConnectionManager.Connection);

                // корректировка ТРАНЗАКЦИИ
                // команду необходимо связать с текущей транзакцией и подключением
                sqlCmd.Transaction = ((OleDbTransaction)ConnectionManager.Transaction);

                AccessHelper.PostProcessParameters(ref sqlCmd);
                //таймер на длину запроса
                Profilier.StartItem("DB_Query");
                AccessExecuteReader asyncReader = new AccessExecuteReader((OleDbCommand)sqlCmd, CommandBehavior.Default);
                OleDbDataReader reader = asyncReader.Execute();
                Profilier.StopItem("DB_Query");
                return reader;
            }
            catch (Exception ae)
            {
                throw;
            }
        }

        public object GetLastIdentityValue(MapperBase mapper)
	    {
	        // Reads the largest key as the latest one. Example: PKName "Id" and TableName "Orders"
	        // give "SELECT MAX(Id) FROM Orders", and an empty table yields DBNull.
	        string selectCmd = @"SELECT MAX(" + mapper.PKName + ") FROM " + mapper.TableName;
	        return ExecuteScalar(GetGenericCommand(selectCmd));
	    }

        public bool SupportsComplexQueries {
            get { return false; }
        }


        /// <summary>
        /// Establish
        /// </summary>
        /// <returns></returns>
        public IDbConnection CreateConnection()
	    {
	        // The connection is only constructed, not opened; opening is a separate step through
	        // AccessOpenConnection.
	        AccessEstablishConnection st = new AccessEstablishConnection(Configuration.ConnectionString);
            OleDbConnection conn = st.Establish();
            return conn;
        }


        public IDbTransaction CreateTransaction(IDbConnection currentConn)
        {
            // BeginTransaction requires currentConn to be open.
            return currentConn.BeginTransaction();
        }

        #endregion

        #region IDataProvider Members

        public IDbTransaction Transaction
        {
            get
            {
                // Reads whatever was stored under "_transaction" in the current context; the as
                // cast yields null if the stored value is not an IDbTransaction.
                LocalDataStoreSlot st = Context.GetNamedDataSlot(transSlotName);
                if (st != null)
                    return Context.GetData(st) as IDbTransaction;

                return null;
            }
        }

	    public IDbConnection Connection
	    {
	        get
	        {
                // Same lookup as Transaction, for the "_connection" slot.
                LocalDataStoreSlot st = Context.GetNamedDataSlot(connSlotName);
                if (st != null)
                    return Context.GetData(st) as IDbConnection;

                return null;
	        }
	    }

	    public Context CurrentContext
        {
            get { return Thread.CurrentContext; }
        }




        #endregion
    }
}
