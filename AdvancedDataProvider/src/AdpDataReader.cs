/*
 * Passes each IDataReader and IDataRecord member straight to the inner reader in dataReader, with
 * the same arguments and results. The parameterless constructor leaves dataReader null, so it must
 * be assigned before any member is called. Until then, every call throws NullReferenceException.
 * Ordinals, names, ranges, DBNull handling and type conversions all follow the inner reader's
 * rules, and nothing is checked here.
 */
using System;
using System.Data;
using Advanced.Data.Interfaces;

namespace Advanced.Data.Provider
{
	/// <summary>
	/// Wraps the provider reader returned by AdpCommand.ExecuteReader; dataReader must be set before use.
	/// </summary>
	public class AdpDataReader : IAdpDataReader
	{
		/// <summary>
		/// Internal, so code in this assembly can assign the provider reader after construction; it
		/// is null until then.
		/// </summary>
		internal IDataReader dataReader;

		public AdpDataReader()
		{
		}

		#region IDataReader Members

		public int Depth
		{
			get{return this.dataReader.Depth;}
		}
		public bool IsClosed
		{
			get{return this.dataReader.IsClosed;}
		}
		public int RecordsAffected
		{
			get{return this.dataReader.RecordsAffected;}
		}
		/// <summary>
		/// Close and Dispose each act on the provider reader; the wrapper holds no state of its own
		/// to release.
		/// </summary>
		public void Close()
		{
			this.dataReader.Close();
		}
		public DataTable GetSchemaTable()
		{
			return this.dataReader.GetSchemaTable();
		}
		public bool NextResult()
		{
			return this.dataReader.NextResult();
		}
		public bool Read()
		{
			return this.dataReader.Read();
		}
		public void Dispose()
		{
			this.dataReader.Dispose();
		}

		#endregion

		#region IDataRecord Members

		public int FieldCount
		{
			get{return this.dataReader.FieldCount;}
		}
		/// <summary>
		/// Index range checks follow the inner reader.
		/// </summary>
		public object this[int i]
		{
			get{return this.dataReader[i];}
		}
		public object this[string name]
		{
			get{return this.dataReader[name];}
		}
		public bool GetBoolean(int i)
		{
			return this.dataReader.GetBoolean(i);
		}
		public byte GetByte(int i)
		{
			return this.dataReader.GetByte(i);
		}
		public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
		{
			return this.dataReader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
		}
		public char GetChar(int i)
		{
			return this.dataReader.GetChar(i);
		}
		public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
		{
			return this.dataReader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
		}
		/// <summary>
		/// The nested reader is returned as the provider's own object, not wrapped in an
		/// AdpDataReader.
		/// </summary>
		public IDataReader GetData(int i)
		{
			return this.dataReader.GetData(i);
		}
		public string GetDataTypeName(int i)
		{
			return this.dataReader.GetDataTypeName(i);
		}
		public DateTime GetDateTime(int i)
		{
			return this.dataReader.GetDateTime(i);
		}
		public decimal GetDecimal(int i)
		{
			return this.dataReader.GetDecimal(i);
		}
		public double GetDouble(int i)
		{
			return this.dataReader.GetDouble(i);
		}
		public Type GetFieldType(int i)
		{
			return this.dataReader.GetFieldType(i);
		}
		public float GetFloat(int i)
		{
			return this.dataReader.GetFloat(i);
		}
		public Guid GetGuid(int i)
		{
			return this.dataReader.GetGuid(i);
		}
		public short GetInt16(int i)
		{
			return this.dataReader.GetInt16(i);
		}
		public int GetInt32(int i)
		{
			return this.dataReader.GetInt32(i);
		}
		public long GetInt64(int i)
		{
			return this.dataReader.GetInt64(i);
		}
		public string GetName(int i)
		{
			return this.dataReader.GetName(i);
		}
		public int GetOrdinal(string name)
		{
			return this.dataReader.GetOrdinal(name);
		}
		public string GetString(int i)
		{
			return this.dataReader.GetString(i);
		}
		public object GetValue(int i)
		{
			return this.dataReader.GetValue(i);
		}
		/// <summary>
		/// The inner reader fills values and returns how many fields it copied.
		/// </summary>
		public int GetValues(object[] values)
		{
			return this.dataReader.GetValues(values);
		}
		public bool IsDBNull(int i)
		{
			return this.dataReader.IsDBNull(i);
		}

		#endregion
	}
}
