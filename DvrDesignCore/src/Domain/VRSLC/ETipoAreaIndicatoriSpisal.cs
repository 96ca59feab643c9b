namespace DvrDesign.Core.Domain.VRSLC {
    /// <summary>
    /// area a cui appartiene l'indicatore
    /// </summary>
    public enum ETipoAreaIndicatoriSpisal {
        /// <summary>
        /// 0 is the undefined area; areas start at 1.
        /// </summary>
        indefinito = 0,
        indicatori_aziendali = 1,
        contesto_lavoro = 2,
        contenuto_lavoro = 3,
    }
}
