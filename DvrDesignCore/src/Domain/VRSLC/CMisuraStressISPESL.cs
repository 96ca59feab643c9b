/*
 * An ISPESL stress measure that adds nothing to the archive measure it extends.
 */
using NHibernate.Criterion;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain.VRSLC
{
	public class CMisuraStressISPESL : CMisuraStressArchivio
	{
		#region Costruttore
		public CMisuraStressISPESL()
		{

		}

		#endregion

		#region Proprietà
		#endregion
	
		#region Interfaccia Pubblica
		#endregion
	
	}
}
