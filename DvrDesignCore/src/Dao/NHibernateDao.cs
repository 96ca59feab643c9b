/*
 * Reads and writes entities of type T through the session its factory currently holds. Writes go
 * through InTransaction: inside a transaction that is already active they only run, and the
 * caller's commit covers them; otherwise each write gets its own transaction, committed at once.
 * Any failure closes the factory's session before the exception is rethrown.
 */
using System.Collections.Generic;
using NHibernate;
using ProjectBase.Data;

namespace DvrDesign.Core.Dao
{
    /// <summary>
    /// Generic NHibernate DAO on the current session of its factory. Writes outside a running
    /// transaction are committed at once.
    /// </summary>
    public class NHibernateDao<T, TId> : IDao<T, TId> where T : class
    {
        private readonly NHibernateDaoFactory m_factory;

        public NHibernateDao(NHibernateDaoFactory factory)
        {
            m_factory = factory;
        }

        /// <summary>
        /// Not cached: each access asks the factory, so after CloseSession the next call uses
        /// whatever session the factory then supplies.
        /// </summary>
        protected ISession Session
        {
            get { return m_factory.Session; }
        }

        public T GetById(TId id)
        {
            return Session.Get<T>(id);
        }

        public List<T> GetAll()
        {
            // The criteria result is copied into a new List.
            return new List<T>(Session.CreateCriteria(typeof(T)).List<T>());
        }

        public T SaveOrUpdate(T entity)
        {
            InTransaction(delegate(ISession s) { s.SaveOrUpdate(entity); });
            return entity;
        }

        public void Delete(T entity)
        {
            InTransaction(delegate(ISession s) { s.Delete(entity); });
        }

        private void InTransaction(System.Action<ISession> action)
        {
            ISession s = Session;
            ITransaction current = s.GetCurrentTransaction();
            // Committing here would end the caller's transaction early, so the action just joins
            // it.
            if (current != null && current.IsActive)
            {
                action(s);
                return;
            }
            try
            {
                using (ITransaction tx = s.BeginTransaction())
                {
                    action(s);
                    tx.Commit();
                }
            }
            catch
            {
                // After a failed flush the session is no longer consistent: drop it.
                m_factory.CloseSession();
                throw;
            }
        }
    }
}
