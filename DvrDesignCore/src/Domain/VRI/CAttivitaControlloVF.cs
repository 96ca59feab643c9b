/*
 * Holds a periodic control activity: a description, an optional repeat interval in years and an
 * optional cap on hours for one control. Its Numero is simply the persistence ID.
 */
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain.VRI
{
	public class CAttivitaControlloVF : DomainObject<int>
	{
		public int Numero
		{
			get { return ID; }
		}

		private string m_descrizione;
		public string Descrizione
		{
			get { return m_descrizione; }
			set { m_descrizione = value; }
		}

		private int? m_periodicitaInAnni;
		public int? PeriodicitaInAnni
		{
			get { return m_periodicitaInAnni; }
			set { m_periodicitaInAnni = value; }
		}

    private int? m_numOreMaxPerSingoloControllo;
    public int? NumOreMaxPerSingoloControllo
    {
        get { return m_numOreMaxPerSingoloControllo; }
        set { m_numOreMaxPerSingoloControllo = value; }
    }


		/// <summary>
		/// The hash combines the full type name with the ID, so objects of different types that
		/// share an ID still hash apart.
		/// </summary>
		public override int GetHashCode()
		{
			return (this.GetType().FullName + "|" + ID).GetHashCode();
		}
	}
}
