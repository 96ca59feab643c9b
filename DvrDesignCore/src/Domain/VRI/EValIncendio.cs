/*
 * Fire rating with values rising basso, medio, elevato; undef is 0.
 */
namespace DvrDesign.Core.Domain.VRI {
    public enum EValIncendio {
        undef,
        basso,
        medio,
        elevato,
    }
}
