/*
 * Wraps a provider-specific IDbCommand created from an AdpConnection, forwards text, type,
 * timeout, transaction and parameters to it, and adds DataSet and DataTable helpers. Every execute
 * path first opens the connection if needed. It then raises one of three static insert, update or
 * delete notifications, and only then runs the wrapped command. The kind of notification is fixed
 * when CommandText is set, by scanning the text for keywords. Connection must be assigned before
 * any property that writes through to the wrapped command, because assigning it creates that
 * command.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using Advanced.Data.Interfaces;

namespace Advanced.Data.Provider
{
	public class AdpCommand : IAdpCommand
	{
		#region private members for events

		public delegate void ExecuteQueryEventHandler(object sender, ExecuteQueryEventArgs e);
		/// <summary>
		/// Handler lists are static, so a subscription is notified by every AdpCommand instance in
		/// the process.
		/// </summary>
		private static ExecuteQueryEventHandler ADPExecuteQueryEventInsert;
		private static ExecuteQueryEventHandler ADPExecuteQueryEventUpdate;
		private static ExecuteQueryEventHandler ADPExecuteQueryEventDelete;
		/// <summary>
		/// Classification of the command text that decides which notification, if any,
		/// OnExecuteQuery raises.
		/// </summary>
		private enum QueryType
		{
			Other,
			Insert,
			Update,
			Delete
		}

		#endregion

		#region public events

		public static event ExecuteQueryEventHandler ExecuteInsert
		{
			// On static accessors, Synchronized locks on the AdpCommand type, so concurrent
			// subscriptions cannot overwrite each other's delegate combination.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				ADPExecuteQueryEventInsert += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				ADPExecuteQueryEventInsert -= value;
			}
		}
		public static event ExecuteQueryEventHandler ExecuteUpdate
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				ADPExecuteQueryEventUpdate += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				ADPExecuteQueryEventUpdate -= value;
			}
		}
		public static event ExecuteQueryEventHandler ExecuteDelete
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				ADPExecuteQueryEventDelete += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				ADPExecuteQueryEventDelete -= value;
			}
		}

		#endregion

		#region internal members

		/// <summary>
		/// Set only by the CommandText setter; it stays Other when no handler was subscribed at
		/// that moment.
		/// </summary>
		private QueryType tipoQuery;
		internal IDbCommand command;
		internal Interfaces.IAdpConnection connection;
		internal IAdpTransaction transaction;

		#endregion

		#region private members

		/// <summary>
		/// Copy of the text kept by this wrapper; the getter returns this rather than reading the
		/// wrapped command.
		/// </summary>
		string commandText = null;

		#endregion

		#region constructors

		public AdpCommand()
		{
			
		}
		
		public AdpCommand(string cmdText, string connectionString)
		{
			// Connection is assigned before CommandText because the Connection setter creates the
			// wrapped command that CommandText writes into.
			this.Connection = new AdpConnection(connectionString);
			this.CommandText = cmdText;
		}

		public AdpCommand(string cmdText, string connectionString, CommandType cmdType)
		{
			this.Connection = new AdpConnection(connectionString);
			this.CommandText = cmdText;
			this.CommandType = cmdType;
		}

		public AdpCommand(string cmdText, AdpConnection connection)
		{
			this.Connection = connection;
			this.CommandText = cmdText;
		}

		public AdpCommand(string cmdText, AdpConnection connection, AdpTransaction transaction)
		{
			this.Connection = connection;
			// Transaction comes after Connection because its setter writes into the wrapped
			// command created there.
			this.Transaction = transaction;
			this.CommandText = cmdText;
		}
		#endregion

		#region IDbCommand Members
		public void Dispose()
		{
		}

		public void Cancel()
		{
			this.command.Cancel();

		}
		public void Prepare()
		{
			this.command.Prepare();
		}

		private void PrepareExecute()
		{
			// Opens lazily; nothing in this class closes the connection afterwards, so closing is
			// left to the caller.
			if(this.connection.State != System.Data.ConnectionState.Open)
				this.connection.Open();
		}

		#region adp implementation

		
	
		/// <summary>
		/// executes the command and processes a dataset
		/// </summary>
		public DataSet ExecuteDataSet()
		{
			this.PrepareExecute();
			// The notification fires before the fill, so handlers see the query even if execution
			// then fails.
			this.OnExecuteQuery();
			AdpDataAdapter dataAdapter = new AdpDataAdapter(this);
			DataSet dataSet = new DataSet();
			dataAdapter.Fill(dataSet);
			return dataSet;
		}

		
		/// <summary>
		/// executes the command and processes a dataset
		/// </summary>
		public DataSet ExecuteDataSet(string table)
		{
			this.PrepareExecute();
			this.OnExecuteQuery();
			AdpDataAdapter dataAdapter = new AdpDataAdapter(this);
			DataSet dataSet = new DataSet();
			dataAdapter.Fill(dataSet, table);
			return dataSet;
		}
	
		public DataTable ExecuteDataTable()
		{
			DataSet dataSet = this.ExecuteDataSet();
			// Returns the first table the fill produced; a result with no tables makes this index
			// throw.
			return dataSet.Tables[0];
		}

		public DataTable ExecuteDataTable(string table)
		{
			DataSet dataSet = this.ExecuteDataSet(table);
			// Looks the table up by the same name passed to Fill, which places the first result
			// set under that name; for "Orders" the fill creates table "Orders" and this returns
			// it.
			return dataSet.Tables[table];
		}

		#endregion
		
		/// <summary>
		/// Executes the query and returns the number of modified rows
		/// </summary>
		public int ExecuteNonQuery()
		{
			this.PrepareExecute();
			this.OnExecuteQuery();
			return this.command.ExecuteNonQuery();
		}
		IDataReader IDbCommand.ExecuteReader(CommandBehavior behavior)
		{
			this.PrepareExecute();
			this.OnExecuteQuery();
			// The provider reader is wrapped in an AdpDataReader; the public ExecuteReader
			// overloads cast this wrapper to IAdpDataReader.
			AdpDataReader retVal = new AdpDataReader();
			retVal.dataReader = this.command.ExecuteReader(behavior);
			return retVal;
		}
		IDataReader IDbCommand.ExecuteReader()
		{
			return ((IDbCommand)this).ExecuteReader(CommandBehavior.Default);
		}
		public IAdpDataReader ExecuteReader(CommandBehavior behavior)
		{
			return ((IAdpDataReader)((IDbCommand)this).ExecuteReader(behavior));
		}
		public IAdpDataReader ExecuteReader()
		{
			return (IAdpDataReader)((IDbCommand)this).ExecuteReader();
		}

		public object ExecuteScalar()
		{
			this.PrepareExecute();
			this.OnExecuteQuery();
			return this.command.ExecuteScalar();
		}

		#region parameters
		IDbDataParameter IDbCommand.CreateParameter()
		{
			
			AdpParameter parameter = new AdpParameter();
			parameter.dataParameter = this.command.CreateParameter();
			// A name is generated only when the provider leaves it null or empty; for example, with two
			// existing parameters it becomes "param3".
			if(string.IsNullOrEmpty(parameter.ParameterName))
			{
				int cantParams = this.Parameters.Count + 1;
				parameter.ParameterName = "param" + cantParams.ToString();
			}
			// Every created parameter is already in the collection when returned, so the
			// CreateParameter overloads and their callers need no separate Add.
			this.Parameters.Add(parameter);
			return parameter;
		}
		
		public IAdpParameter CreateParameter()
		{
			return (IAdpParameter)((IDbCommand)this).CreateParameter();
		}

		/// <summary>
		/// The named overloads first get an auto-named parameter from the parameterless overload
		/// and then overwrite its name.
		/// </summary>
		public IAdpParameter CreateParameter(string parameterName, object value)
		{
			IAdpParameter parameter = this.CreateParameter();
			parameter.ParameterName = parameterName;
			parameter.Value = value;
				return parameter;
		}

		public IAdpParameter CreateParameter(string parameterName, DbType dbType)
		{
			IAdpParameter parameter = this.CreateParameter();
			parameter.ParameterName = parameterName;
			parameter.DbType = dbType;
			return parameter;
		}

		public IAdpParameter CreateParameter(string parameterName, DbType dbType, int size)
		{
			IAdpParameter parameter = this.CreateParameter(parameterName, dbType);
			parameter.Size = size;
			return parameter;
				
		}

		public IAdpParameter CreateParameter(string parameterName, DbType dbType, int size, string sourceColumn)
		{
			IAdpParameter parameter = this.CreateParameter(parameterName, dbType, size);
			parameter.SourceColumn = sourceColumn;
			return parameter;
		}

		public IAdpParameter CreateParameter(string parameterName, DbType dbType, int size, ParameterDirection direction, byte precision, byte scale, string sourceColumn, 			System.Data.DataRowVersion sourceVersion, object value)
		{
			// Chains through the shorter overloads, so name, type, size and source column are set
			// first, then direction, precision, scale, version and value.
			IAdpParameter parameter = this.CreateParameter(parameterName, dbType, size, sourceColumn);
			parameter.Direction = direction;
			parameter.Precision = precision;
			parameter.Scale = scale;
			parameter.SourceVersion = sourceVersion;
			parameter.Value = value;
			return parameter;
		}

		#endregion

		#region properties

		IDbConnection IDbCommand.Connection
		{
			get{return this.connection;}
			// Unlike the public setter, this keeps the existing wrapped command and only repoints
			// it, so text and parameters survive; the value must be an AdpConnection.
			set{this.connection = (AdpConnection)value; this.command.Connection = ((AdpConnection)value).connection;}
		}

		public IAdpConnection Connection
		{
			get{return this.connection;}
			set
			{
				this.connection = value;
				// A fresh wrapped command is created, so text, type, timeout, parameters and
				// transaction set earlier are not carried over.
				this.command = ((AdpConnection)connection).connection.CreateCommand();
			}
		}
		public string CommandText
		{
			get{return this.commandText;}
			set
			{
				this.commandText = value;

				// Classified before the text is passed on; subscribing handlers later does not
				// reclassify text that is already set.
				this.tipoQuery = GetQueryType(this.commandText);
				this.command.CommandText = this.commandText;
			}
		}
		public int CommandTimeout
		{
			get{return this.command.CommandTimeout;}
			set{this.command.CommandTimeout = value;}
		}
		public System.Data.CommandType CommandType
		{
			get{return this.command.CommandType;}
			set{this.command.CommandType = value;}
		}
			
		IDataParameterCollection  IDbCommand.Parameters
		{
			get
			{
				// A new wrapper is made on each access, but each wrapper shares the wrapped
				// command's collection, so changes made through any of them are seen by all.
				AdpParameterCollection parameters = new AdpParameterCollection();
				parameters._Collection = this.command.Parameters;
				return parameters;
			}
		}
		public IAdpParameterCollection Parameters
		{
			get
			{
				return (IAdpParameterCollection)((IDbCommand)this).Parameters;
			}
		}
		public IAdpProvider Provider
		{
			get{return this.connection.Provider;}
		}

		IDbTransaction IDbCommand.Transaction
		{
			get{return this.transaction;}
			set{this.Transaction = (AdpTransaction)value;}
		}
		public IAdpTransaction Transaction
		{
			get{return this.transaction;}
			set
			{
				this.transaction = value;
				// Null clears the wrapped command's transaction; otherwise the provider
				// transaction held by the AdpTransaction is attached.
				if(transaction == null)
					this.command.Transaction = null;
				else
					this.command.Transaction = this.transaction.Transaction;
			}
		}
		public System.Data.UpdateRowSource UpdatedRowSource
		{
			get{return this.command.UpdatedRowSource;}
			set{this.command.UpdatedRowSource = value;}
		}


		#endregion

		#region private methods

		/// <summary>
		/// Matching is by substring of the upper-cased text, testing INSERT, then UPDATE, then
		/// DELETE; "delete from t" is Delete, while a text containing both INSERT and DELETE is
		/// Insert. With no handler subscribed, the scan is skipped and Other is returned.
		/// </summary>
		private QueryType GetQueryType(string query)
		{
			string q = query.ToUpper();
			QueryType tipo = QueryType.Other;
			if(ADPExecuteQueryEventInsert != null || ADPExecuteQueryEventUpdate != null || ADPExecuteQueryEventDelete != null)
			{
				if(q.IndexOf("INSERT") != -1)
					tipo = QueryType.Insert;
				else if(q.IndexOf("UPDATE") != -1)
					tipo = QueryType.Update;
				else if(q.IndexOf("DELETE") != -1)
					tipo = QueryType.Delete;
			}
			return tipo;
		}

		/// <summary>
		/// Returns null when there are no parameters. StringDictionary stores keys in lower case
		/// and its Add throws on a repeated key, so two names differing only by case make this
		/// throw. Values become strings via ToString, and a null Value stays null.
		/// </summary>
		private StringDictionary GetParametersCollection()
		{
			StringDictionary parameters = null;
			if(this.Parameters != null && this.Parameters.Count > 0)
			{
				parameters = new StringDictionary();
				foreach(IDataParameter prm in this.Parameters)
					parameters.Add(prm.ParameterName, prm.Value == null ? null : prm.Value.ToString());
			}
			return parameters;
		}

		private void OnExecuteQuery()
		{
			// Other raises nothing, so plain queries and unclassified text run without
			// notification.
			switch(tipoQuery)
			{
				case QueryType.Insert:
					OnExecuteInsert();
					break;
				case QueryType.Update:
					OnExecuteUpdate();
					break;
				case QueryType.Delete:
					OnExecuteDelete();
					break;
			}
		}

		private void OnExecuteInsert()
		{
			// Handlers receive a null sender; User and DbInformation are read from the connection
			// at the moment of execution.
			ExecuteQueryEventArgs eventArgs = new ExecuteQueryEventArgs(this.CommandText, this.GetParametersCollection(), this.Connection.User, this.Connection.DbInformation);
			if(ADPExecuteQueryEventInsert != null)
				ADPExecuteQueryEventInsert(null, eventArgs);
		}

		private void OnExecuteUpdate()
		{
			ExecuteQueryEventArgs eventArgs = new ExecuteQueryEventArgs(this.CommandText, this.GetParametersCollection(), this.Connection.User, this.Connection.DbInformation);
			if(ADPExecuteQueryEventUpdate != null)
				ADPExecuteQueryEventUpdate(null, eventArgs);
		}

		private void OnExecuteDelete()
		{
			ExecuteQueryEventArgs eventArgs = new ExecuteQueryEventArgs(this.CommandText, this.GetParametersCollection(), this.Connection.User, this.Connection.DbInformation);
			if(ADPExecuteQueryEventDelete != null)
				ADPExecuteQueryEventDelete(null, eventArgs);
		}

		#endregion
		#endregion
	}
}
