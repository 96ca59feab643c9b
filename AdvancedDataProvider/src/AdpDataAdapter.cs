using System.Data;

namespace Advanced.Data.Provider
{
	/// <summary>
	/// Fills a DataSet through the provider's data adapter, selecting with the command's inner command.
	/// </summary>
	public class AdpDataAdapter
	{
		private IDbDataAdapter dataAdapter;

		public AdpDataAdapter(AdpCommand selectCommand)
		{
			this.dataAdapter = selectCommand.Provider.CreateDataAdapter();
			this.dataAdapter.SelectCommand = selectCommand.command;
		}

		public int Fill(DataSet dataSet)
		{
			return this.dataAdapter.Fill(dataSet);
		}

		public int Fill(DataSet dataSet, string srcTable)
		{
			// The first result set, named "Table" by the adapter, is mapped to srcTable.
			this.dataAdapter.TableMappings.Add("Table", srcTable);
			return this.dataAdapter.Fill(dataSet);
		}
	}
}
