namespace DvrDesign.Core.DomainDB {
    /// <summary>
    /// Categoria dell'elemento dell'elenco del programma di misure ed azioni preventive generali
    /// </summary>
    public enum EMppGenCategoria {
        /// <summary>
        /// Values are explicit, so stored numbers stay the same if members are reordered.
        /// </summary>
        _undef = 0,
        rischioChimico = 1,
        rischioMMC_Sollevamento = 2,
        rischioMMC_MovimRipetitivi = 3,
        rischioMMC_TiroSpinta = 4,
        gestantiGestazione = 5,
        gestantiAllattamento = 6
    }
}
