//
using NHibernate;
using ProjectBase.Utils;
using ProjectBase.Data;

namespace DvrDesign.Core.Domain.VRI
{
	/// <summary>
	/// Persistent ignition-source record with an int key. It holds a description, a reducibility
	/// flag, the measures text and the owning CAmbienteIncendio. No code here links Riducibile to
	/// MisurePrevProt.
	/// </summary>
	public class CSorgenteInnesco : DomainObject<int>
	{
		private string m_descrizione;
		private bool m_riducibile;
		private string m_misurePrevProt;
		private CAmbienteIncendio m_ambiente;
		//
		public string Descrizione
		{
			get { return m_descrizione; }
			set { m_descrizione = value; }
		} // Descrizione
		//
		public bool Riducibile
		{
			get { return m_riducibile; }
			set { m_riducibile = value; }
		} // Riducibile
		//
		public string MisurePrevProt
		{
			get { return m_misurePrevProt; }
			set { m_misurePrevProt = value; }
		} // MisurePrevProt
		//
		public CAmbienteIncendio Ambiente
		{
			get { return m_ambiente; }
			set { m_ambiente = value; }
		} // Ambiente
		//
		public override int GetHashCode()
		{
			// Hashes the runtime type name, Descrizione and ID, with no separator before ID. For
			// example, Descrizione "Forno" and ID 5 hash
			// "DvrDesign.Core.Domain.VRI.CSorgenteInnesco|Forno5". Changing Descrizione changes
			// the hash, and a null Descrizione concatenates as empty.
			return (this.GetType().FullName + "|" + Descrizione + ID.ToString()).GetHashCode();
		} // GetHashCode
	} // CSorgenteInnesco
} // DvrDesign.Core.Domain
