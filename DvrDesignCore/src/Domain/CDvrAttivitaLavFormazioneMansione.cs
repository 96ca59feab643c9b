using System.Collections.Generic;
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain 
{
	/// <summary>
	/// Documento sulla formazione informazione specifica
	/// per mansione/attività
	/// </summary>
	public class CDvrAttivitaLavFormazioneMansione : CDvrParRtf 
	{
		// viene utilizzata dal CInfFormMansioneProcess 
		// per creare la parte iniziale del documento 
		// sulla formazione informazione specifica
		private List<CDvrAttivita> m_listaDvrAttivita = new List<CDvrAttivita>();

		#region Costruttori -------------------------------------------------
		/// <summary>
		/// Costruttore
		/// </summary>
		public CDvrAttivitaLavFormazioneMansione() 
			: base() 
		{
			// The fixed default title is set after the base constructor has run.
			Titolo = "Formazione, Informazione ed Addestramento";
		}

		#endregion

		#region Get e Set ---------------------------------------------------

		/// <summary>
		/// Elenco di attività lavorative elaborate
		/// per formazione informazione specifica per mansione
		/// </summary>
		public List<CDvrAttivita> ListaDvrAttivita {
			// Filled by CInfFormMansioneProcess; the list starts empty, never null, unless the
			// setter is given null.
			get {return m_listaDvrAttivita;}
			set {m_listaDvrAttivita = value;}
		}

		#endregion
	}
}
