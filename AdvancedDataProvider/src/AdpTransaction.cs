/*
 * Pairs a provider IDbTransaction with the AdpConnection that began it. IsolationLevel, Commit,
 * Rollback and Dispose forward to the provider transaction, while Connection returns the wrapper.
 */
using System.Data;
using Advanced.Data.Interfaces;

namespace Advanced.Data.Provider
{
	/// <summary>
	/// Wraps the provider transaction begun by AdpConnection.BeginTransaction.
	/// </summary>
	public class AdpTransaction : IAdpTransaction
	{
		private AdpConnection connection;
		private IDbTransaction transaction;

		/// <summary>
		/// Internal, so code outside this assembly gets instances through
		/// AdpConnection.BeginTransaction.
		/// </summary>
		internal AdpTransaction(AdpConnection connection, IDbTransaction transaction)
		{
			this.connection = connection;
			this.transaction = transaction;
		}

		public IDbTransaction Transaction
		{
			get{return this.transaction;}
		}

		public IDbConnection Connection
		{
			get{return this.connection;}
		}

		public IsolationLevel IsolationLevel
		{
			get{return this.transaction.IsolationLevel;}
		}

		public void Commit()
		{
			this.transaction.Commit();
		}

		public void Rollback()
		{
			this.transaction.Rollback();
		}

		public void Dispose()
		{
			this.transaction.Dispose();
		}
	}
}
