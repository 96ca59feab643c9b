namespace DvrDesign.Core.Domain.VRE {
    /// <summary>
    /// tipo di coinvolgimento in accordo con la tab.1240
    /// </summary>
    public enum ETipoCoinvolgimentoPersone {
        /// <summary>
        /// Here too 0 is a real value, presenza, not the undefined one.
        /// </summary>
        indefinito = -1,
        presenza = 0,
        assenza = 1,
    }
}
