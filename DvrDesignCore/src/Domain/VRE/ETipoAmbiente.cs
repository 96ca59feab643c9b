namespace DvrDesign.Core.Domain.VRE {
    /// <summary>
    /// tipo di ambiente, in accordo con la tab1240
    /// </summary>
    public enum ETipoAmbiente {
        /// <summary>
        /// indefinito is -1, so 0 is a real value here and is also the default of an unset field.
        /// </summary>
        indefinito = -1,
        aperto = 0,
        chiuso = 1,
    }
}
