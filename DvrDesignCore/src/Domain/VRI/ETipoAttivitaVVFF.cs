namespace DvrDesign.Core.Domain.VRI {
    /// <summary>
    /// identifica la tipologia di attività proprie dei VVFF
    /// </summary>
    public enum ETipoAttivitaVVFF {
        /// <summary>
        /// indefinita is -1 so 0 stands for primaria.
        /// </summary>
        indefinita = -1,
        primaria = 0,
        secondaria = 1,
    }
}
