using System;
using System.Data;
using System.Reflection;
using System.Xml;
using System.IO;
using Advanced.Data.Interfaces;

namespace Advanced.Data.Provider {
	/// <summary>
	/// Use this class as a factory to retrieve connection objects.
	/// </summary>
	public class AdpProvider : MarshalByRefObject, IAdpProvider {
		
		static AdpProviderCollection providers;
		
		Assembly assembly;
		
		string name;
		
		string description;

		string nameSpace;

		string assemblyName;
		
		string connection;
		
		string dataAdapter;
		
		string commandBuilder;
		
		string paramPrefix;

		string identitySql;
		
		static AdpProvider() {
			// Every built-in provider has an empty IdentitySql and is registered under a unique
			// name.
			providers = new AdpProviderCollection();
			
			AddProvider(
				"MsSql",
				"Microsoft SQL Server 7.0/2000",
				"System.Data",
				"System.Data.SqlClient",
				"System.Data.SqlClient.SqlConnection",
				"System.Data.SqlClient.SqlDataAdapter",
				"System.Data.SqlClient.SqlCommandBuilder",
				"@",
				""
			);

			// This has the same driver types as OleDb and differs only in its name and its "@"
			// prefix, which is what IsMsAccess keys on.
			AddProvider(
				"MsAccess",
				"OLE DB Data Provider",
				"System.Data",
				"System.Data.OleDb",
				"System.Data.OleDb.OleDbConnection",
				"System.Data.OleDb.OleDbDataAdapter",
				"System.Data.OleDb.OleDbCommandBuilder",
				"@",
				""
			);
			
			AddProvider(
				"OleDb",
				"OLE DB Data Provider",
				"System.Data",
				"System.Data.OleDb",
				"System.Data.OleDb.OleDbConnection",
				"System.Data.OleDb.OleDbDataAdapter",
				"System.Data.OleDb.OleDbCommandBuilder",
				"?",
				""
			);
			
			AddProvider(
				"Odbc",
				"ODBC Data Provider",
				"System.Data",
				"System.Data.Odbc",
				"System.Data.Odbc.OdbcConnection",
				"System.Data.Odbc.OdbcDataAdapter",
				"System.Data.Odbc.OdbcCommandBuilder",
				"?",
				""
			);
			
			AddProvider(
				"OracleClient",
				"Microsoft Oracle Provider",
				"System.Data.OracleClient",
				"System.Data.OracleClient",
				"System.Data.OracleClient.OracleConnection",
				"System.Data.OracleClient.OracleDataAdapter",
				"System.Data.OracleClient.OracleCommandBuilder",
				":",
				""
			);

			AddProvider(
				"Oracle",
				"Oracle 9i",
				"Oracle.DataAccess",
				"Oracle.DataAccess.Client",
				"Oracle.DataAccess.Client.OracleConnection",
				"Oracle.DataAccess.Client.OracleDataAdapter",
				"Oracle.DataAccess.Client.OracleCommandBuilder",
				":",
				""
			);
			
			AddProvider(
				"Tds",
				"TDS Generic",
				"Mono.Data.TdsClient",
				"Mono.Data.TdsClient",
				"Mono.Data.TdsClient.TdsConnection",
				"Mono.Data.TdsClient.TdsDataAdapter",
				"Mono.Data.TdsClient.TdsCommandBuilder",
				"@",
				""
			);
			
			AddProvider(
				"MySql",
				"MySql Data Provider",
				"MySql.Data",
				"MySql.Data.MySqlClient",
				"MySql.Data.MySqlClient.MySqlConnection",
				"MySql.Data.MySqlClient.MySqlDataAdapter",
				"MySql.Data.MySqlClient.MySqlCommandBuilder",
				"?",
				""
			);
			
			AddProvider(
				"Npgsql",
				"PostgreSQL Data Provider",
				"Npgsql",
				"Npgsql",
				"Npgsql.NpgsqlConnection",
				"Npgsql.NpgsqlDataAdapter",
				"Npgsql.NpgsqlCommandBuilder",
				"@",
				""
			);
			
			AddProvider(
				"Sqlite",
				"SQLite Data Provider",
				"Mono.Data.SqliteClient",
				"Mono.Data.SqliteClient",
				"Mono.Data.SqliteClient.SqliteConnection",
				"Mono.Data.SqliteClient.SqliteDataAdapter",
				"Mono.Data.SqliteClient.SqliteCommandBuilder",
				"@",
				""
			);
			
			AddProvider(
				"Sybase",
				"Sybase Data Provider",
				"Mono.Data.SybaseClient",
				"Mono.Data.SybaseClient",
				"Mono.Data.SybaseClient.SybaseConnection",
				"Mono.Data.SybaseClient.SybaseDataAdapter",
				"Mono.Data.SybaseClient.SybaseCommandBuilder",
				"@",
				""
			);
						
			AddProvider(
				"Firebird",
				"Firebird SQL Data Provider",
				"FirebirdSql.Data.Firebird",
				"FirebirdSql.Data.Firebird",
				"FirebirdSql.Data.Firebird.FbConnection",
				"FirebirdSql.Data.Firebird.FbDataAdapter",
				"FirebirdSql.Data.Firebird.FbCommandBuilder",
				"@",
				""
			);
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public AdpProvider() {}
		
		/// <summary>
		/// This method is used to retrieve an AdpProvider object 
		/// based on a provider name or namespace.
		/// </summary>
		/// <param name="name">Provider name or namespace</param>
		/// <returns>The matching AdpProvider object, or null</returns>
		public static AdpProvider CreateProvider(string name) {
			// A name match takes priority over a namespace match.
			AdpProvider pi = providers[name];
			
			if(pi==null) {
				// Namespaces are compared with exact, case-sensitive equality, and the first match
				// wins. MsAccess and OleDb share "System.Data.OleDb", so looking up that namespace
				// returns whichever of the two the collection yields first.
				foreach(AdpProvider p in providers) {
					if(p.nameSpace==name) {
						pi = p;
						break;
					}
				}
			}
				
			return pi;
		}

		/// <summary>
		/// Gets the providers.
		/// </summary>
		public static AdpProviderCollection Providers {
			get { return providers; }
		}
		
		/// <summary>
		/// Gets the provider name.
		/// </summary>
		public string Name {
			get { return name; }
		}

		/// <summary>
		/// Gets the provider description.
		/// </summary>
		public string Description {
			get { return description; }
		}

		/// <summary>
		/// Gets the paramprefix used in the SQL statement.
		/// Returns strings such as :, @ ...
		/// </summary>
		public string ParamPrefix {
			get { return paramPrefix; }
		}
		
		/// <summary>
		/// Gets the sql statement for retrieving the id of the
		/// last inserted record.
		/// E.g.: set nocount on select @@Identity set nocount off
		/// </summary>
		public string IdentitySql {
			get { return identitySql; }
		}

		static void AddProvider(string name, string description, 
			string assemblyName, string nspace, string connection, string dataAdapter, 
			string commandBuilder, string paramPrefix, string identitySql) {

			AdpProvider p = new AdpProvider();

			p.name = name;

			p.description = description;
			
			p.nameSpace = nspace;
			
			p.assemblyName = assemblyName;
			
			p.connection = connection;

			p.dataAdapter = dataAdapter;
			
			p.commandBuilder = commandBuilder;
			
			p.paramPrefix = paramPrefix;

			p.identitySql = identitySql;

			// An entry whose name is already registered replaces the earlier one, so a later
			// registration overrides a built-in provider of the same name.
			if (providers.Contains(p.name)) {
				providers[p.name] = p;
			} else {
				providers.Add(p);
			}
		}
		
		/// <summary>
		/// A missing attribute becomes an empty string rather than null, so incomplete provider
		/// rows are still registered with blank fields.
		/// </summary>
		static string GetNodeValue(XmlNode node, string attribute) { 
			XmlAttribute a = node.Attributes[attribute];
			if (a == null) return "";
			return a.Value;
		}
		
		static void LoadProvidersFrom(string filename) {
			// A missing file leaves the built-in list unchanged without raising an error.
			if(File.Exists(filename)) {
				
				XmlDocument doc = new XmlDocument();
				// With no resolver, Load does not fetch external DTDs or entities that the file
				// refers to.
				doc.XmlResolver = null;
				doc.Load(filename);
				
				XmlNodeList providerNodes = doc.SelectNodes("configuration/advanced.data.provider/providers/provider");
				
				foreach(XmlNode node in providerNodes) {
					AddProvider(
						GetNodeValue(node, "name"),
						GetNodeValue(node, "description"),
						GetNodeValue(node, "assembly"),
						GetNodeValue(node, "namespace"),
						GetNodeValue(node, "connection"),
						GetNodeValue(node, "adapter"),
						GetNodeValue(node, "commandBuilder"),
						GetNodeValue(node, "paramprefix"),
						GetNodeValue(node, "identity")
					);
				}

			}
		}
		
		/// <summary>
		/// Create and returns an IDbConnection object.
		/// </summary>
		/// <param name="ConnectionString">Connection string</param>
		/// <returns>A new IDbConnection object</returns>
		public IDbConnection CreateConnection(string ConnectionString) {
			// The driver assembly is loaded by its simple name on first use and then cached for
			// all three Create methods.
			if(assembly==null)
				assembly = Assembly.LoadWithPartialName(assemblyName);
				
			object[] args = new object[1];
			args[0] = ConnectionString;
			
			// Type lookup here ignores case, and the connection string goes to the constructor
			// that takes one argument. If the type is not found, CreateInstance returns null.
			return (IDbConnection)assembly.CreateInstance(connection, true, BindingFlags.Default, null, args, null, null);
		}
		
		/// <summary>
		/// Create and returns an IDbDataAdapter object.
		/// </summary>
		/// <returns>A new IDbDataAdapter object</returns>
		public IDbDataAdapter CreateDataAdapter() {
			if(assembly==null)
				assembly = Assembly.LoadWithPartialName(assemblyName);
			
			// The adapter type must have a public parameterless constructor and match the stored
			// name's case exactly.
			return (IDbDataAdapter)assembly.CreateInstance(dataAdapter);
		}	
		
		/// <summary>
		/// Create and returns a commandBuilder object.
		/// </summary>
		/// <returns>A new commandBuilder object</returns>
		public object CreateCommandBuilder() {
			if(assembly==null)
				assembly = Assembly.LoadWithPartialName(assemblyName);
			
			return assembly.CreateInstance(commandBuilder);
		}	
		
		/// <summary>
		/// Checks that if the provider is an oracle
		/// </summary>
		public bool IsOracle() {
			// This is a case-insensitive substring test on the name, so both "Oracle" and
			// "OracleClient" return true.
			return name.ToUpper().IndexOf("ORACLE")>= 0;
		}

		/// <summary>
		/// Checks that if the provider is an msaccess
		/// </summary>
		public bool IsMsAccess() {
			// Only names containing "msaccess" in any case match. "OleDb" returns false even
			// though it uses the same driver.
			return name.ToUpper().IndexOf("MSACCESS")>= 0;
		}

	}
}
