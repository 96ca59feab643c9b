namespace DvrDesign.Core.Domain.VRE {
    /// <summary>
    /// gruppo fonte di energia
    /// </summary>
    public enum ETipoGruppoSorgente {
        /// <summary>
        /// Values are explicit and not consecutive: 5 to 8 are unused and altro is 9.
        /// </summary>
        indefinito = -1,
        elettrico = 1,
        calore = 2,
        onde = 3,
        reazioni = 4,
        altro = 9,
    }
}
