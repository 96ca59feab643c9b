/*
 * Data-access contract for entities of type T keyed by TId.
 */
using System;
using System.Collections.Generic;

namespace ProjectBase.Data
{
    public interface IDao<T, TId>
    {
        T GetById(TId id);
        List<T> GetAll();
        T SaveOrUpdate(T entity);
        void Delete(T entity);
    }
}
