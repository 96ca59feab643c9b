/*
 * Contracts for the Adp wrapper layer. IAdpProvider creates provider connections, data adapters
 * and command builders, and exposes dialect values such as ParamPrefix. The other interfaces
 * extend System.Data ones: IAdpConnection adds the provider, the user and a database description,
 * and IAdpTransaction exposes the inner transaction.
 */
using System.Data;

namespace Advanced.Data.Interfaces
{
	public interface IAdpProvider
	{
		string Name { get; }
		string Description { get; }
		string ParamPrefix { get; }
		string IdentitySql { get; }
		IDbConnection CreateConnection(string ConnectionString);
		IDbDataAdapter CreateDataAdapter();
		object CreateCommandBuilder();
		bool IsOracle();
		bool IsMsAccess();
	}

	public interface IAdpConnection : IDbConnection
	{
		IAdpProvider Provider { get; }
		string User { get; }
		string DbInformation { get; }
	}

	public interface IAdpTransaction : IDbTransaction
	{
		IDbTransaction Transaction { get; }
	}

	public interface IAdpCommand : IDbCommand
	{
	}

	public interface IAdpParameter : IDbDataParameter
	{
	}

	public interface IAdpParameterCollection : IDataParameterCollection
	{
	}

	public interface IAdpDataReader : IDataReader
	{
	}
}
