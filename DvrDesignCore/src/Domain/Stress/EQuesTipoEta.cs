namespace DvrDesign.Core.Domain.Stress {
    /// <summary>
    /// fascia di età
    /// </summary>
    public enum EQuesTipoEta { indefinito,
         /// <summary>
         /// The last band runs to 66, not 64.
         /// </summary>
         anni14_24,
         anni25_34,
         anni35_44,
         anni45_54,
         anni55_66}
}
