/*
 * Computes an average over a set of questionnaires through the base Media method and keeps the
 * minimum and maximum found by the last calculation.
 */
using System.Collections.Generic;

namespace DvrDesign.Core.Domain.Stress
{
	//--------------------------------------------------------------------------
	public class CPropMedia : CPropCalcBase
	{
		private decimal? m_minimo = null;
		private decimal? m_massimo = null;

		public CPropMedia( CQuestionarioModello qm, string titolo, string methodName )
			: base( qm, titolo, methodName )
		{ }

		public CPropMedia( CQuestionarioModello qm, string titolo, string methodName, object tag )
			: base( qm, titolo, methodName )
		{
			this.Tag = tag;
		}

		public decimal? Minimo
		{
			get { return m_minimo; }
		}

		public decimal? Massimo
		{
			get { return m_massimo; }
		}

		public override decimal? Calculate( List<CQuestionario> questionari, out int numeroNonValidi )
		{
			// Minimo and Massimo stay null until the first Calculate. After that, every call
			// overwrites them with this run's values.
			return Media( questionari, out m_minimo, out m_massimo, out numeroNonValidi );
		}

	}
}
