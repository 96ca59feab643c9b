using System;
using DvrDesign.Core;
using DvrDesign.Core.Dao;
using DvrDesign.Core.DataInterfaces;
using DvrDesign.Core.Domain;
using mivatix.ActDoc.Core.Components;

namespace DvrDesign
{
    /// <summary>
    /// Fabbrica delle viste del programma: i paragrafi si aprono in VwParRtf, ogni altro nodo in
    /// VwGeneric.
    /// </summary>
    public class CViewFactory : CFactoryBase<CViewFactory>
    {
        private readonly IBinManager m_binMan;

        public CViewFactory(IBinManager binMan)
        {
            m_binMan = binMan;
        }

        public override INodeManager GetNodeManager(Type nodeType)
        {
            return typeof(CDvrParRtf).IsAssignableFrom(nodeType) ? new VwParRtf(m_binMan) : null;
        }
    }

    /// <summary>
    /// Accesso ai dati per le viste: la fabbrica dei DAO del catalogo, sulla stringa di connessione
    /// "DvrDesign" della configurazione; al primo uso si crea e aggiorna lo schema del database.
    /// </summary>
    public class CDaoManProvider : IDaoManProvider, IDisposable
    {
        private NHibernateDaoFactory m_daoFactory;

        public IDaoFactory DaoFactory
        {
            get
            {
                if (m_daoFactory == null)
                {
                    NHibernateDaoFactory daoFactory = new NHibernateDaoFactory();
                    daoFactory.UpdateSchema();
                    m_daoFactory = daoFactory;
                }
                return m_daoFactory;
            }
        }

        public void Dispose()
        {
            if (m_daoFactory != null)
                m_daoFactory.Dispose();
            m_daoFactory = null;
        }
    }
}
