/*
 * Data-access contract for CElencoValutazioni keyed by int, adding a query that returns category
 * names as strings.
 */
using ProjectBase.Data;
using DvrDesign.Core.DomainDB;
using System.Collections.Specialized;

namespace DvrDesign.Core.DataInterfaces {
     public interface ICElencoValutazioniDao : IDao<CElencoValutazioni, int> {
         StringCollection GetCategorie();
     }
}
