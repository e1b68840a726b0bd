/*
 * Performs entity reads and writes on a single NHibernate session and wraps that session's
 * transactions in NHibernateTransaction. The onDispose callback comes from the factory. It runs
 * once, when the unit of work is disposed, after the session has been closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using global::NHibernate;
using global::NHibernate.Engine;

namespace Belnevo.Infrastructure.PersistenceModel.NHibernate
{
    /// <summary>
    /// Unit of work over one NHibernate session. Disposing it closes the session and frees its place in the factory's pool.
    /// </summary>
    public class NHibernateUnitOfWork : IUnitOfWork
    {
        private readonly ISession session;
        /// <summary>
        /// Also serves as the disposed marker: it is cleared after its first run, so null means the
        /// unit has already been disposed.
        /// </summary>
        private Action onDispose;

        public NHibernateUnitOfWork(ISession session, Action onDispose)
        {
            this.session = session;
            this.onDispose = onDispose;
        }

        public void Flush()
        {
            session.Flush();
        }

        public ITransaction BeginTransaction()
        {
            return new NHibernateTransaction(session.BeginTransaction());
        }

        public void EndTransaction(ITransaction transaction)
        {
            // Commits first and then disposes, so the transaction is finished once this returns.
            transaction.Commit();
            transaction.Dispose();
        }

        public void Insert<TEntity, TIdentity>(TEntity entity) where TEntity : class, IGenericEntity<TIdentity>
        {
            session.Save(entity);
        }

        public void Update<TEntity, TIdentity>(TEntity entity) where TEntity : class, IGenericEntity<TIdentity>
        {
            session.Update(entity);
        }

        public void Delete<TEntity, TIdentity>(TEntity entity) where TEntity : class, IGenericEntity<TIdentity>
        {
            session.Delete(entity);
        }

        public TEntity GetById<TEntity, TIdentity>(TIdentity id) where TEntity : class, IGenericEntity<TIdentity>
        {
            // Entities are asked for by their interface, which NHibernate knows only through the mapped class implementing it.
            var implementors = ((ISessionFactoryImplementor)session.SessionFactory).GetImplementors(typeof(TEntity).AssemblyQualifiedName);
            // If exactly one mapped class implements the requested interface, GetImplementors
            // returns its single entity name and the load goes by that name. With none or several,
            // the plain generic Get on TEntity is used.
            return implementors.Length == 1 ? (TEntity)session.Get(implementors[0], id) : session.Get<TEntity>(id);
        }

        public IList<TEntity> GetAll<TEntity, TIdentity>(bool cacheble = false) where TEntity : class, IGenericEntity<TIdentity>
        {
            return session.CreateCriteria<TEntity>().SetCacheable(cacheble).List<TEntity>();
        }

        public IQueryable<TEntity> ToQueryable<TEntity, TIdentity>() where TEntity : class, IGenericEntity<TIdentity>
        {
            return session.Query<TEntity>();
        }

        public void ExecuteTransactional(Action action)
        {
            // The using block disposes the transaction on both paths, after the commit or after
            // the rollback. The bare throw rethrows the original exception with its stack trace.
            using (var transaction = BeginTransaction())
            {
                try
                {
                    action();
                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        public void Dispose()
        {
            if (onDispose == null)
                return;

            // The session is closed before the pool slot is given back, so a slot never frees
            // while its session is still open.
            session.Dispose();
            onDispose();
            onDispose = null;
        }
    }
}
