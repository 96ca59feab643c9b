/*
 * Supplies the generic risk factors as separate lists for reparto and attività.
 */
using System.Collections.Generic;

namespace DvrDesign.Core.DomainDB {
    public interface IFattoriGenericiProvider {
        List<CFattoreRischioReparto> GetFattoriReparto();
        List<CFattoreRischioAttivita> GetFattoriAttivita();
    }
}
