/*
 * Contract for the CDpi DAO: int keys, generic IDao operations only.
 */
using ProjectBase.Data;
using DvrDesign.Core.DomainDB;

namespace DvrDesign.Core.DataInterfaces {
     public interface ICDpiDao : IDao<CDpi, int> { }
}
