namespace DvrDesign.Core.Domain.VRE {
    /// <summary>
    /// tipo di entità del rischio
    /// </summary>
    public enum ETipoEntitaRischio {
        /// <summary>
        /// Values 0 to 4 rise with the size of the risk, so they can be compared as numbers.
        /// </summary>
        indefinito = -1,
        trascurabile = 0,
        minimo = 1,
        basso = 2,
        medio = 3,
        elevato = 4,
    }
}
