/*
 * Builds the NHibernate configuration in the constructor, then creates the session factory and a
 * session lazily, the first time SessionFactory or Session is read. Every DAO it hands out is
 * built on this factory and so uses the same session, which is reopened whenever it has been
 * closed. Schema creation and update work from the same configuration. Dispose closes the session
 * first and then the session factory.
 */
using System;
using System.Configuration;
using DvrDesign.Core.DataInterfaces;
using DvrDesign.Core.DomainDB;
using NHibernate;
using NHibernate.Cfg;
using Configuration = NHibernate.Cfg.Configuration;
using NHibernate.Dialect;
using NHibernate.Driver;
using NHibernate.Tool.hbm2ddl;
using ProjectBase.Data;

namespace DvrDesign.Core.Dao
{
    /// <summary>
    /// IDaoFactory on NHibernate and PostgreSQL. The mappings are the *.hbm.xml resources of this
    /// assembly; the connection string is the "DvrDesign" entry of the application configuration
    /// unless one is given. All DAOs share one session, opened on first use.
    /// </summary>
    public class NHibernateDaoFactory : IDaoFactory, IDisposable
    {
        public const string ConnectionStringName = "DvrDesign";

        private readonly Configuration m_configuration;
        private ISessionFactory m_sessionFactory;
        private ISession m_session;

        /// <summary>
        /// The connection string is read before any NHibernate object is made, so a missing entry
        /// throws ConfigurationErrorsException at construction.
        /// </summary>
        public NHibernateDaoFactory()
            : this(GetConnectionStringSetting())
        {
        }

        public NHibernateDaoFactory(string connectionString)
        {
            m_configuration = new Configuration();
            m_configuration.SetProperty(NHibernate.Cfg.Environment.Dialect, typeof(PostgreSQL83Dialect).AssemblyQualifiedName);
            m_configuration.SetProperty(NHibernate.Cfg.Environment.ConnectionDriver, typeof(NpgsqlDriver).AssemblyQualifiedName);
            m_configuration.SetProperty(NHibernate.Cfg.Environment.ConnectionString, connectionString);
            m_configuration.AddAssembly(typeof(CSettore).Assembly);
        }

        private static string GetConnectionStringSetting()
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[ConnectionStringName];
            // An entry that is present but empty counts as missing.
            if (setting == null || string.IsNullOrEmpty(setting.ConnectionString))
                throw new ConfigurationErrorsException("Stringa di connessione '" + ConnectionStringName + "' non definita.");
            return setting.ConnectionString;
        }

        /// <summary>
        /// The configuration is returned live. Changes made through it matter only until
        /// SessionFactory is first read, because the built factory is cached.
        /// </summary>
        public Configuration Configuration
        {
            get { return m_configuration; }
        }

        public ISessionFactory SessionFactory
        {
            get
            {
                // Built once on first access and reused afterwards.
                if (m_sessionFactory == null)
                    m_sessionFactory = m_configuration.BuildSessionFactory();
                return m_sessionFactory;
            }
        }

        public ISession Session
        {
            get
            {
                // A closed session is replaced by a new one. Entities loaded in the old session
                // are not attached to the new one.
                if (m_session == null || !m_session.IsOpen)
                    m_session = SessionFactory.OpenSession();
                return m_session;
            }
        }

        /// <summary>
        /// Calling this with no open session only clears the field, and the next read of Session
        /// opens a new session.
        /// </summary>
        public void CloseSession()
        {
            if (m_session != null && m_session.IsOpen)
                m_session.Close();
            m_session = null;
        }

        /// <summary>
        /// Drops the tables of the mappings and creates them again, empty.
        /// </summary>
        public void CreateSchema()
        {
            // Create(false, true) prints no script and executes the DDL on the database. Tables
            // are dropped first, so all existing data is lost.
            new SchemaExport(m_configuration).Create(false, true);
        }

        /// <summary>
        /// Adds the missing tables and columns, keeping the data.
        /// </summary>
        public void UpdateSchema()
        {
            SchemaUpdate update = new SchemaUpdate(m_configuration);
            // Execute(false, true) prints no script and applies the changes. SchemaUpdate collects
            // its failures instead of throwing, so only the first is rethrown and the rest stay in
            // update.Exceptions.
            update.Execute(false, true);
            if (update.Exceptions.Count > 0)
                throw update.Exceptions[0];
        }

        /// <summary>
        /// DAO for a mapped class that has no DAO interface of its own (CFileContainer, CSostanza...).
        /// </summary>
        public IDao<T, int> GetDao<T>() where T : class
        {
            // Each call gives a new generic DAO on this factory's shared session; T must be a
            // mapped class.
            return new NHibernateDao<T, int>(this);
        }

        public void Dispose()
        {
            // The session is closed before its factory is disposed. Setting the field to null
            // means a later read of SessionFactory builds a new factory, so the object still works
            // after Dispose.
            CloseSession();
            if (m_sessionFactory != null)
                m_sessionFactory.Dispose();
            m_sessionFactory = null;
        }

        /// <summary>
        /// Each getter creates a new DAO bound to this factory, and all of them share the session
        /// this factory opens and closes.
        /// </summary>
        public ICContestoDao GetContestoDao() { return new CContestoDao(this); }
        public ICSettoreDao GetSettoreDao() { return new CSettoreDao(this); }
        public ICTextualDataDao GetTextualDataDao() { return new CTextualDataDao(this); }
        public ICChiaveRicercaDao GetChiaveRicercaDao() { return new CChiaveRicercaDao(this); }
        public ICFattoreRischioLinkDao GetFattoreRischioLinkDao() { return new CFattoreRischioLinkDao(this); }
        public ICRischioLinkDao GetRischioLinkDao() { return new CRischioLinkDao(this); }
        public ICFattoreRischioDao GetFattoreRischioDao() { return new CFattoreRischioDao(this); }
        public ICFattoreRischioRepartoDao GetFattoreRischioRepartoDao() { return new CFattoreRischioRepartoDao(this); }
        public ICFattoreRischioAttivitaDao GetFattoreRischioAttivitaDao() { return new CFattoreRischioAttivitaDao(this); }
        public ICFattoreRischioChimicoDao GetFattoreRischioChimicoDao() { return new CFattoreRischioChimicoDao(this); }
        public ICFattoreRischioAttivitaAttrezzaturaDao GetFattoreRischioAttivitaAttrezzaturaDao() { return new CFattoreRischioAttivitaAttrezzaturaDao(this); }
        public ICDpiDao GetDpiDao() { return new CDpiDao(this); }
        public ICFormazioneDao GetFormazioneDao() { return new CFormazioneDao(this); }
        public ICElencoValutazioniDao GetElencoValutazioniDao() { return new CElencoValutazioniDao(this); }
        public ICRischioDao GetRischioDao() { return new CRischioDao(this); }
        public ICMisurePrevProtDao GetMisurePrevProtDao() { return new CMisurePrevProtDao(this); }
        public ICSorveglianzaMisurazioneDao GetSorveglianzaMisurazioneDao() { return new CSorveglianzaMisurazioneDao(this); }
    }
}
