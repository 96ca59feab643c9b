namespace DvrDesign.Core.DomainDB {
    /// <summary>
    /// Unità di misura della pariodicità
    /// </summary>
    public enum EPeriodicitaUM {
        /// <summary>
        /// indefinita is 0; the units follow in order from day to year.
        /// </summary>
        indefinita = 0,
        giorno,
        settimana,
        mese,
        anno,
    }
}
