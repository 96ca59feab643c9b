/*
 * Sharing states from editing through published; _undef is 0.
 */
namespace DvrDesign.Core.DomainDB {
    public enum EShareState {
        _undef = 0, editing, to_validate, validating, validated, published
    }
}
