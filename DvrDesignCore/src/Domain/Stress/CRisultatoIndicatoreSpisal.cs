/*
 * Holds the result of one Spisal indicator: an integer score, its band (indefinito until set) and
 * a maximum value. CRisultatoFinaleStressSpisal adds, for the overall result, a note and a
 * description that start as empty strings rather than null, and a flag for harassment or mobbing
 * reports.
 */
namespace DvrDesign.Core.Domain.Stress
{
    public class CRisultatoIndicatoreSpisal
    {
        /// <summary>
        /// indefinito is the default band; summary rows also use its colour for a missing result.
        /// </summary>
        public enum ETipoFasciaSpisal { indefinito, basso, medio, alto }
        #region campi
        private int m_valore;
        private ETipoFasciaSpisal m_fascia = ETipoFasciaSpisal.indefinito;
		private int m_MaxVal;
        #endregion

        #region proprieta'
        public int Valore
        {
            get { return m_valore; }
            set { m_valore = value; }
        }
        public ETipoFasciaSpisal Fascia
        {
            get { return m_fascia; }
            set { m_fascia = value; }
        }
        public int MaxVal
        {
            get
            {
                return m_MaxVal;
            }
            set
            {
                m_MaxVal = value;
            }
        }
        #endregion

    }



    public class CRisultatoFinaleStressSpisal : CRisultatoIndicatoreSpisal
    {
        #region proprieta'
        private string m_note = "";
        public string Note
        {
            get { return m_note; }
            set { m_note = value; }
        }
        private string m_descrizione = "";
        public string Descrizione
        {
            get { return m_descrizione; }
            set { m_descrizione = value; }
        }

        private bool m_molestie;
		/// <summary>
		/// Restituisce TRUE se vi sono fenomeni di molestia o mobbing (indipendentemente dalla valutazione tramite "strumenti protetti")
		/// </summary>
        public bool Molestie
        {
            get { return m_molestie; }
            set { m_molestie = value; }
        }
        #endregion
    }
}
