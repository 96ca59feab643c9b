/*
 * Contract for the CRischio DAO: int keys, generic IDao operations only.
 */
using ProjectBase.Data;
using DvrDesign.Core.DomainDB;

namespace DvrDesign.Core.DataInterfaces {
     public interface ICRischioDao : IDao<CRischio, int> { }
}
