namespace DvrDesign.Core.Domain.VRE {
    /// <summary>
    /// gruppo fonte di energia
    /// </summary>
    public enum ETipoZona {
        /// <summary>
        /// Gas zones are 0 to 2 and dust zones 20 to 22, so the value itself tells the two kinds
        /// apart.
        /// </summary>
        indefinita = -1,
        Zona_0 = 0,
        Zona_1 = 1,
        Zona_2 = 2,
        Zona_20 = 20,
        Zona_21 = 21,
        Zona_22 = 22,
    }
}
