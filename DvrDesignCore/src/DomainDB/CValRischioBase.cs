/*
 * Abstract base that derived classes complete with a string form and a NonDefinita flag.
 */
using System.Data.SqlClient;


using ProjectBase.Utils;

namespace DvrDesign.Core.DomainDB
{
	public abstract class CValRischioBase
	{
		public abstract string GetAsString();
		public abstract bool NonDefinita { get; }

		/// <summary>
		/// Protected, so only derived classes can construct it.
		/// </summary>
		protected CValRischioBase()
		{
		}
	}
}
