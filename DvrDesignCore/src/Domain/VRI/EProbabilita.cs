/*
 * Probability level with values rising bassa, media, alta; undef is 0.
 */
namespace DvrDesign.Core.Domain.VRI {
    public enum EProbabilita {
        undef,
        bassa,
        media,
        alta
    }
}
