/*
 * Health surveillance outcome: none (0), negativo, affermativo or incerto.
 */
namespace DvrDesign.Core.DomainDB {
    public enum ESorveglianzaSanitaria {
        none = 0,
        negativo = 1,
        affermativo = 2,
        incerto = 3
    }
}
