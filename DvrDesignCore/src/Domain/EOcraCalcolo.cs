/*
 * Calculation scope options; nullo is 0, so it is the default value of the enum.
 */
namespace DvrDesign.Core.Domain {
    public enum EOcraCalcolo {
        nullo,
        destro,
        sinistro,
        globale,
    }
}
