namespace DvrDesign.Core.Domain.Stress {
    /// <summary>
    /// anzianità nella mansione attuale
    /// </summary>
    public enum EQuesTipoAnzianitaMansione { indefinita,
         /// <summary>
         /// Bands are 0 to 3, 4 to 9 and 10 or more years.
         /// </summary>
         fino_3anni,
         da_4_a_9,
         da_10}
}
