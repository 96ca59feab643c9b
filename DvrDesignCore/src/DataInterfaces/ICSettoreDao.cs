/*
 * Data-access contract for CSettore keyed by int, plus a lookup by its codice string.
 */
using ProjectBase.Data;
using DvrDesign.Core.DomainDB;

namespace DvrDesign.Core.DataInterfaces {
     public interface ICSettoreDao : IDao<CSettore, int> {
         CSettore GetByCodice(string codice);
     }
}
