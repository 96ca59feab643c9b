/*
 * Links a control activity to one fire-risk environment and gives the link an activity type.
 * Numero, Descrizione and the hash are all read through Attivita, so they throw
 * NullReferenceException until Attivita is set.
 */
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain.VRI
{
	public class CAttivitaControlloVFAmbiente : DomainObject<int>
	{
		private ETipoAttivitaVVFF m_tipoAttivitaVVFF;
		public ETipoAttivitaVVFF TipoAttivitaVVFF
		{
			get { return m_tipoAttivitaVVFF; }
			set { m_tipoAttivitaVVFF = value; }
		}

		private CAmbienteIncendio m_ambiente;
		public CAmbienteIncendio Ambiente
		{
			get { return m_ambiente; }
			set { m_ambiente = value; }
		}
		
		public int Numero
		{
			get { return Attivita.Numero; }
		}

		public string Descrizione
		{
			get { return Attivita.Descrizione; }
		}

		private CAttivitaControlloVF m_attivita;
		public CAttivitaControlloVF Attivita
		{
			get { return m_attivita; }
			set { m_attivita = value; }
		}


		/// <summary>
		/// Hashes on the linked activity's number, not on this object's own ID.
		/// </summary>
		public override int GetHashCode()
		{
			return (this.GetType().FullName + "|" + Numero).GetHashCode();
		}
	}
}
