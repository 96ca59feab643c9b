/*
 * Represents a date range with optional bounds and tests whether a date falls inside it. A missing
 * bound leaves that side open, and two missing bounds accept every date.
 */
using System;
using System.Diagnostics;
namespace DvrDesign.Core.Domain.Stress
{
    /// <summary>
    /// Definisce un intervallo di date
    /// </summary>
    /// <remarks></remarks>
    public class CPeriodo
	{
		private DateTime? m_Min;

		private DateTime? m_Max;

		public CPeriodo()
		{
		}

		public CPeriodo(DateTime? Min, DateTime? Max)
		{
			m_Min = Min;
			m_Max = Max;
		}

		public DateTime? Min
		{
			get
			{
				return m_Min;
			}
			set
			{
				m_Min = value;
			}
		}

		public DateTime? Max
		{
			get
			{
				return m_Max;
			}
			set
			{
				m_Max = value;
			}
		}
        /// <summary>
        /// Ritorna true se la data appartiene al periodo
        /// </summary>
        public bool IsInPeriodo(DateTime d)
        {
            return IsInPeriodo(d, true, true);
        }
        /// <summary>
        /// Each end is included or excluded by its flag, and a flag only matters for a bound that
        /// has a value. Example: with Min and Max both equal to d, the result is true only when
        /// both flags are true, because an excluded end fails its strict comparison.
        /// </summary>
        public bool IsInPeriodo(DateTime d, bool comprendiEstremoInf, bool comprendiEstremoSup)
		{

			Trace.Assert(true);
			if (!m_Min.HasValue && (!m_Max.HasValue))
			{
				//periodo non definito
				return true;
			}
			else if (!m_Min.HasValue)
			{
				//solo il max definito
				if (comprendiEstremoSup)
				{
					return d <= m_Max;
				}
				else
				{
					return d < m_Max;
				}
			}
			else if (!m_Max.HasValue)
			{
				//solo il min definito
				if (comprendiEstremoInf)
				{
					return d >= m_Min;
				}
				else
				{
					return d > m_Min;
				}
			}
			else
			{
				// With both bounds set, the two flags choose >= or > against Min and <= or <
				// against Max.
				if (comprendiEstremoInf && comprendiEstremoSup)
				{
					if (d >= m_Min && d <= m_Max)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else if (comprendiEstremoInf)
				{
                    if (d >= m_Min && d < m_Max)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else if (comprendiEstremoSup)
				{
					if (d > m_Min && d <= m_Max)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
                    if (d > m_Min && d < m_Max)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
			}

		}
	}
}
