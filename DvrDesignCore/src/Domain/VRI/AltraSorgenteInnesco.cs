namespace DvrDesign.Core.Domain.VRI
{
    /// <summary>
    /// Dati standard di 'Altra sorgente di innesco'
    /// </summary>
    public class AltraSorgenteInnesco : ElementoIndivRiduzione
    {
        /// <summary>
        /// Costruttore 
        /// </summary>
        public AltraSorgenteInnesco()
            : base() { }

        /// <summary>
        /// Nuovo elemento. Titolo specificato
        /// </summary>
        /// <param name="titolo"></param>
        /// <param name="rischioIncendio"></param>
        public AltraSorgenteInnesco(string titolo, CValRischioIncendio rischioIncendio)
            : base(titolo, rischioIncendio) { }
    }
}
