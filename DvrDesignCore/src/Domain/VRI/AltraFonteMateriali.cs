namespace DvrDesign.Core.Domain.VRI
{
    /// <summary>
    /// Dati standard di 'Altra fonte di materiali'
    /// </summary>
    public class AltraFonteMateriali : ElementoIndivRiduzione
    {
        /// <summary>
        /// Costruttore 
        /// </summary>
        public AltraFonteMateriali()
            : base() { }

        /// <summary>
        /// Nuovo elemento. Titolo specificato
        /// </summary>
        /// <param name="titolo"></param>
        /// <param name="rischioIncendio"></param>
        public AltraFonteMateriali(string titolo, CValRischioIncendio rischioIncendio)
            : base(titolo, rischioIncendio) { }
    }
}
