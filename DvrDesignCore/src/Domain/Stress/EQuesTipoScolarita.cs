/*
 * Schooling level for a questionnaire; indefinito is 0, and the values after it rise in order up
 * to post_laurea.
 */
namespace DvrDesign.Core.Domain.Stress {
    /// <summary>
    /// grado di scolarità
    /// </summary>
    public enum EQuesTipoScolarita { indefinito,
         elementare,
         scuola_media_inferiore,
         scuola_media_superiore,
         diploma,
         laurea,
         post_laurea}
}
