namespace DvrDesign.Core.Domain.Stress {
    /// <summary>
    /// paese di origine
    /// </summary>
    public enum EQuesTipoPaeseOrigine { indefinito,
         /// <summary>
         /// indefinito is 0 and is the default for an unanswered field.
         /// </summary>
         Italia,
         Altri_paesi_europei,
         Africa,
         America,
         Asia}
}
