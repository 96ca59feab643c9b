/*
 * Wraps a provider IDbConnection made by the static DefaultProvider and forwards the IDbConnection
 * members to it. DefaultProvider must be set before construction. Each instance keeps the provider
 * it saw at that moment, so reassigning the static field later affects only new connections.
 * Transactions and commands are handed out as AdpTransaction and AdpCommand, which point back to
 * this wrapper rather than to the inner connection.
 */
using System;
using System.Data;
using Advanced.Data.Interfaces;

namespace Advanced.Data.Provider
{
	/// <summary>
	/// Wraps the connection that DefaultProvider creates from the connection string.
	/// </summary>
	public class AdpConnection : IAdpConnection
	{
		/// <summary>
		/// Provider used by AdpConnection(connectionString), and so by AdpCommand(cmdText, connectionString).
		/// </summary>
		public static IAdpProvider DefaultProvider;

		/// <summary>
		/// The provider's own connection; the members below forward to it.
		/// </summary>
		internal IDbConnection connection;
		private IAdpProvider provider;

		public AdpConnection(string connectionString)
		{
			if(DefaultProvider == null)
				throw new InvalidOperationException("AdpConnection.DefaultProvider is not set.");
			this.provider = DefaultProvider;
			this.connection = this.provider.CreateConnection(connectionString);
		}

		public IAdpProvider Provider
		{
			get{return this.provider;}
		}

		/// <summary>
		/// The account running the program, for the audit events.
		/// </summary>
		public string User
		{
			get{return Environment.UserName;}
		}

		public string DbInformation
		{
			// For a provider named "P" and a database "db" this yields "P: db".
			get{return this.provider.Name + ": " + this.connection.Database;}
		}

		public string ConnectionString
		{
			get{return this.connection.ConnectionString;}
			set{this.connection.ConnectionString = value;}
		}

		public int ConnectionTimeout
		{
			get{return this.connection.ConnectionTimeout;}
		}

		public string Database
		{
			get{return this.connection.Database;}
		}

		public ConnectionState State
		{
			get{return this.connection.State;}
		}

		/// <summary>
		/// The explicit IDbConnection versions also return the wrapper, so callers using the
		/// interface still get an AdpTransaction.
		/// </summary>
		IDbTransaction IDbConnection.BeginTransaction()
		{
			return this.BeginTransaction();
		}

		IDbTransaction IDbConnection.BeginTransaction(IsolationLevel il)
		{
			return this.BeginTransaction(il);
		}

		public AdpTransaction BeginTransaction()
		{
			return new AdpTransaction(this, this.connection.BeginTransaction());
		}

		public AdpTransaction BeginTransaction(IsolationLevel il)
		{
			return new AdpTransaction(this, this.connection.BeginTransaction(il));
		}

		public void ChangeDatabase(string databaseName)
		{
			this.connection.ChangeDatabase(databaseName);
		}

		public void Close()
		{
			this.connection.Close();
		}

		public IDbCommand CreateCommand()
		{
			AdpCommand command = new AdpCommand();
			// The command gets this wrapper, not the inner connection.
			command.Connection = this;
			return command;
		}

		public void Open()
		{
			this.connection.Open();
		}

		public void Dispose()
		{
			this.connection.Dispose();
		}
	}
}
