namespace Advanced.Data.Provider
{
	/// <summary>
	/// Names of DbType, then those only SqlDbType or OracleType have; AdpParameter maps by name.
	/// </summary>
	public enum AdpType
	{
		AnsiString, Binary, Byte, Boolean, Currency, Date, DateTime, Decimal, Double, Guid, Int16, Int32, Int64,
		Object, SByte, Single, String, Time, UInt16, UInt32, UInt64, VarNumeric, AnsiStringFixedLength,
		StringFixedLength, Xml, DateTime2, DateTimeOffset,
		BigInt, Bit, Char, Float, Image, Int, Money, NChar, NText, NVarChar, Real, UniqueIdentifier, SmallDateTime,
		SmallInt, SmallMoney, Text, Timestamp, TinyInt, VarBinary, VarChar, Variant, Udt, Structured,
		BFile, Blob, Clob, Cursor, IntervalDayToSecond, IntervalYearToMonth, LongRaw, LongVarChar, NClob, Number,
		Raw, RowId, TimestampLocal, TimestampWithTZ
	}
}
