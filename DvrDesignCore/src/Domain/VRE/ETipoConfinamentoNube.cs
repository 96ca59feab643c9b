namespace DvrDesign.Core.Domain.VRE {
    /// <summary>
    /// tipo di confinamento
    /// </summary>
    public enum ETipoConfinamentoNube {
        /// <summary>
        /// The values 0 to 2 follow the degree of confinement.
        /// </summary>
        indefinito = -1,
        non_confinata = 0,
        parz_confinata = 1,
        compl_confinata = 2,
    }
}
