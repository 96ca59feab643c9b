/*
 * Data-access contract for CTextualData keyed by Int32; GetByChiave returns the list matching a
 * key name and a value string.
 */
using ProjectBase.Data;
using System;
using DvrDesign.Core.DomainDB;
using System.Collections.Generic;
namespace DvrDesign.Core.DataInterfaces {
     public interface ICTextualDataDao : IDao<CTextualData, Int32> {
         List<CTextualData> GetByChiave(string chiave, string val);
     }
}
