/*
 * Carries what an insert, update or delete notification reports: the command text, a map from
 * parameter names to string values, and the connection's user and database information.
 */
using System.Collections.Specialized;
namespace Advanced.Data.Provider
{
	public class ExecuteQueryEventArgs
	{
		private string sqlQuery;
		/// <summary>
		/// Null when the command had no parameters; keys are lower-cased by StringDictionary.
		/// </summary>
		private StringDictionary prms;
		private string user;
		private string dbInformation;
		public ExecuteQueryEventArgs(string sqlQuery, StringDictionary prms, string user, string dbInformation)
		{
			this.sqlQuery = sqlQuery;
			this.prms = prms;
			this.User = user;
			this.DbInformation = dbInformation;
		}

		public string SqlQuery
		{
			get{return this.sqlQuery;}
			set{this.sqlQuery = value;}
		}

		public StringDictionary Parameters
		{
			get{return this.prms;}
			set{this.prms = value;}
		}

		public string User
		{
			get{return this.user;}
			set{this.user = value;}
		}

		public string DbInformation
		{
			get{return this.dbInformation;}
			set{this.dbInformation = value;}
		}
	}
}
