namespace DvrDesign.Core.Domain.VRE {
    /// <summary>
    /// tipo di punteggio assegnato alla sorgente, generalemnte egato al confinamento
    /// </summary>
    public enum ETipoPunteggioSorgenteVRE {
        /// <summary>
        /// Here 0 means undefined, unlike the other VRE enums which use -1.
        /// </summary>
        indefinito = 0,
        v1 = 1,
        v2 = 2,
        v3 = 3,
    }
}
