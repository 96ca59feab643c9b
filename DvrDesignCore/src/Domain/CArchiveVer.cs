namespace DvrDesign.Core.Domain
{
	using System;
	using System.Diagnostics;

	using ProjectBase.Utils;

	/// <summary>
	/// Archive version ordered by major, minor and release numbers.
	/// </summary>
	public class CArchiveVer : DomainObject<int>
	{
		private Int32 m_majNum, m_minNum, m_relNum;

		private CArchiveVer()
		{
		}

		public CArchiveVer(Int32 majorNum, Int32 minorNum, Int32 releaseNum)
		{
			MajorNum = majorNum;
			MinorNum = minorNum;
			ReleaseNum = releaseNum;
		}

		private String Sign
		{
			get
			{
				// Each part must stay below 1000000 so that six zero-padded digits keep string
				// order the same as numeric order.
				Trace.Assert(MajorNum < 1000000);
				Trace.Assert(MinorNum < 1000000);
				Trace.Assert(ReleaseNum < 1000000);
				// For example 1.2.30 becomes "000001000002000030", which sorts after 1.2.4
				// ("000001000002000004").
				return MajorNum.ToString("000000") + MinorNum.ToString("000000") + ReleaseNum.ToString("000000");
			}
		}

		public static Boolean operator>(CArchiveVer v1, CArchiveVer v2)
		{
			return (v1.Sign.CompareTo(v2.Sign) > 0);
		}

		public static Boolean operator<(CArchiveVer v1, CArchiveVer v2)
		{
			return (v1.Sign.CompareTo(v2.Sign) < 0);
		}

		/// <summary>
		/// Equality compares the version numbers and not the ID; a null operand is equal only to
		/// null.
		/// </summary>
		public static Boolean operator==(CArchiveVer v1, CArchiveVer v2)
		{
			if (Object.ReferenceEquals(v1, null) || Object.ReferenceEquals(v2, null)) return Object.ReferenceEquals(v1, v2);
			return (v1.Sign.CompareTo(v2.Sign) == 0);
		}

		public static Boolean operator !=(CArchiveVer v1, CArchiveVer v2)
		{
			return !(v1 == v2);
		}

		public Int32 MajorNum
		{
			get { return m_majNum; }
			set { m_majNum = value; }
		}

		public Int32 MinorNum
		{
			get { return m_minNum; }
			set { m_minNum = value; }
		}

		public Int32 ReleaseNum
		{
			get { return m_relNum; }
			set { m_relNum = value; }
		}

		/// <summary>
		/// Ritorna la versione come stringa "majorNum.minorNum.releaseNum".
		/// </summary>
		public String GetAsString()
		{
			return MajorNum + "." + MinorNum + "." + ReleaseNum;
		}

		/// <summary>
		/// Restituisce gli hash code dell'oggetto.
		/// Usato per poter gestire gli oggetti in liste smart.
		/// </summary>
		public override int GetHashCode()
		{
			// The hash depends only on ID, while == compares version numbers.
			return (GetType().FullName + "|" + ID).GetHashCode();
		}
	}
}
