/*
 * A stress measure that adds nothing to the archive measure it extends.
 */
using NHibernate.Criterion;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain.VRSLC
{
	public class CMisuraStress : CMisuraStressArchivio
	{

		#region Costruttore
		public CMisuraStress()
		{

		}

		#endregion

		#region Proprietà
		#endregion


		#region Interfaccia Pubblica
		#endregion
	}
}
