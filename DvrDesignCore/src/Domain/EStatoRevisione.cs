/*
 * Revision state; indefinito is 0, so it is the default for an unset value.
 */
namespace DvrDesign.Core.Domain {
    public enum EStatoRevisione { indefinito,
         chiusa,
         aperta}
}
