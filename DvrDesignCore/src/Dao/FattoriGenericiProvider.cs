/*
 * Loads every reparto and attività risk factor through the factory's DAOs and keeps only those
 * flagged Generico. The filter is List.FindAll applied in memory to the full GetAll result, so
 * each call reads all rows and returns a new list.
 */
using System.Collections.Generic;
using DvrDesign.Core.DataInterfaces;
using DvrDesign.Core.DomainDB;

namespace DvrDesign.Core.Dao
{
    /// <summary>
    /// The generic risk factors (Generico) of the database, read through the DAOs.
    /// </summary>
    public class FattoriGenericiProvider : IFattoriGenericiProvider
    {
        private readonly IDaoFactory m_daoFactory;

        public FattoriGenericiProvider(IDaoFactory daoFactory)
        {
            m_daoFactory = daoFactory;
        }

        public List<CFattoreRischioReparto> GetFattoriReparto()
        {
            return m_daoFactory.GetFattoreRischioRepartoDao().GetAll().FindAll(delegate(CFattoreRischioReparto f) { return f.Generico; });
        }

        public List<CFattoreRischioAttivita> GetFattoriAttivita()
        {
            return m_daoFactory.GetFattoreRischioAttivitaDao().GetAll().FindAll(delegate(CFattoreRischioAttivita f) { return f.Generico; });
        }
    }
}
