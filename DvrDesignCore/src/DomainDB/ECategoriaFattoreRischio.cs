/*
 * Risk factor category, either sicurezza or salute, with undef as 0.
 */
namespace DvrDesign.Core.DomainDB {
    public enum ECategoriaFattoreRischio {
        undef = 0, sicurezza, salute
    }
 }
