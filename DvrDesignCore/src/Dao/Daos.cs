/*
 * NHibernate DAOs for the database entities, each an NHibernateDao with int keys created on the
 * shared NHibernateDaoFactory. Most add nothing to the generic base. Three add queries of their
 * own: CSettoreDao looks a sector up by code, CTextualDataDao finds texts by the name and value of
 * a search key, and CElencoValutazioniDao lists the categories in use. These queries run on the
 * Session property inherited from NHibernateDao.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using DvrDesign.Core.DataInterfaces;
using DvrDesign.Core.DomainDB;
using NHibernate.Criterion;

namespace DvrDesign.Core.Dao
{
    /// <summary>
    /// Plain DAO: only the generic IDao operations of the base class.
    /// </summary>
    public class CContestoDao : NHibernateDao<CContesto, int>, ICContestoDao
    {
        public CContestoDao(NHibernateDaoFactory factory) : base(factory) { }
    }

    public class CSettoreDao : NHibernateDao<CSettore, int>, ICSettoreDao
    {
        public CSettoreDao(NHibernateDaoFactory factory) : base(factory) { }

        /// <summary>
        /// The first sector with the given code, or null.
        /// </summary>
        public CSettore GetByCodice(string codice)
        {
            // Ordering by ID and keeping one row makes the result predictable when several sectors
            // share a code. For example, if IDs 4 and 9 both have code "A", ID 4 is returned.
            IList<CSettore> l = Session.CreateCriteria(typeof(CSettore))
                .Add(Restrictions.Eq("Codice", codice))
                .AddOrder(Order.Asc("ID"))
                .SetMaxResults(1)
                .List<CSettore>();
            return l.Count > 0 ? l[0] : null;
        }
    }

    public class CTextualDataDao : NHibernateDao<CTextualData, int>, ICTextualDataDao
    {
        public CTextualDataDao(NHibernateDaoFactory factory) : base(factory) { }

        /// <summary>
        /// The texts having the search key named chiave with the value val.
        /// </summary>
        public List<CTextualData> GetByChiave(string chiave, string val)
        {
            // The join yields one row per matching search key. A text carrying two keys named
            // chiave with the same value val would therefore appear twice, and distinct leaves it
            // once. Both values are bound parameters and compared exactly.
            return new List<CTextualData>(Session.CreateQuery(
                    "select distinct t from CTextualData t join t.ChiaviRicerca c " +
                    "where c.Chiave.Nome = :chiave and c.Valore = :val")
                .SetParameter("chiave", chiave)
                .SetParameter("val", val)
                .List<CTextualData>());
        }
    }

    public class CChiaveRicercaDao : NHibernateDao<CChiaveRicerca, int>, ICChiaveRicercaDao
    {
        public CChiaveRicercaDao(NHibernateDaoFactory factory) : base(factory) { }
    }

    public class CFattoreRischioLinkDao : NHibernateDao<CFattoreRischioLink, int>, ICFattoreRischioLinkDao
    {
        public CFattoreRischioLinkDao(NHibernateDaoFactory factory) : base(factory) { }
    }

    public class CRischioLinkDao : NHibernateDao<CRischioLink, int>, ICRischioLinkDao
    {
        public CRischioLinkDao(NHibernateDaoFactory factory) : base(factory) { }
    }

    public class CFattoreRischioDao : NHibernateDao<CFattoreRischio, int>, ICFattoreRischioDao
    {
        public CFattoreRischioDao(NHibernateDaoFactory factory) : base(factory) { }
    }

    public class CFattoreRischioRepartoDao : NHibernateDao<CFattoreRischioReparto, int>, ICFattoreRischioRepartoDao
    {
        public CFattoreRischioRepartoDao(NHibernateDaoFactory factory) : base(factory) { }
    }

    public class CFattoreRischioAttivitaDao : NHibernateDao<CFattoreRischioAttivita, int>, ICFattoreRischioAttivitaDao
    {
        public CFattoreRischioAttivitaDao(NHibernateDaoFactory factory) : base(factory) { }
    }

    public class CFattoreRischioChimicoDao : NHibernateDao<CFattoreRischioChimico, int>, ICFattoreRischioChimicoDao
    {
        public CFattoreRischioChimicoDao(NHibernateDaoFactory factory) : base(factory) { }
    }

    public class CFattoreRischioAttivitaAttrezzaturaDao : NHibernateDao<CFattoreRischioAttivitaAttrezzatura, int>, ICFattoreRischioAttivitaAttrezzaturaDao
    {
        public CFattoreRischioAttivitaAttrezzaturaDao(NHibernateDaoFactory factory) : base(factory) { }
    }

    public class CDpiDao : NHibernateDao<CDpi, int>, ICDpiDao
    {
        public CDpiDao(NHibernateDaoFactory factory) : base(factory) { }
    }

    public class CFormazioneDao : NHibernateDao<CFormazione, int>, ICFormazioneDao
    {
        public CFormazioneDao(NHibernateDaoFactory factory) : base(factory) { }
    }

    public class CElencoValutazioniDao : NHibernateDao<CElencoValutazioni, int>, ICElencoValutazioniDao
    {
        public CElencoValutazioniDao(NHibernateDaoFactory factory) : base(factory) { }

        /// <summary>
        /// The distinct categories of the lists, in alphabetical order.
        /// </summary>
        public StringCollection GetCategorie()
        {
            StringCollection result = new StringCollection();
            // The query excludes null categories, so the collection never holds null. Distinct and
            // order by leave each category once, sorted by the database's string ordering.
            foreach (string categoria in Session.CreateQuery(
                    "select distinct e.Categoria from CElencoValutazioni e " +
                    "where e.Categoria is not null order by e.Categoria")
                .List<string>())
                result.Add(categoria);
            return result;
        }
    }

    public class CRischioDao : NHibernateDao<CRischio, int>, ICRischioDao
    {
        public CRischioDao(NHibernateDaoFactory factory) : base(factory) { }
    }

    public class CMisurePrevProtDao : NHibernateDao<CMisurePrevProt, int>, ICMisurePrevProtDao
    {
        public CMisurePrevProtDao(NHibernateDaoFactory factory) : base(factory) { }
    }

    public class CSorveglianzaMisurazioneDao : NHibernateDao<CSorveglianzaMisurazione, int>, ICSorveglianzaMisurazioneDao
    {
        public CSorveglianzaMisurazioneDao(NHibernateDaoFactory factory) : base(factory) { }
    }
}
