/*
 * Risk evaluation method: PxD, item list, or reference to a health factor; _undef is 0.
 */
namespace DvrDesign.Core.DomainDB {
    public enum ETipoValutazioneRischio {
        _undef = 0,
        PxD = 1,
        elencoVoci = 2,
        rimandoFattoreSalute = 3
    }

}
