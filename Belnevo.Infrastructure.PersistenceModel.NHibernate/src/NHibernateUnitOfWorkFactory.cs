/*
 * Hands out NHibernate units of work while bounding how many are open at once. A SemaphoreSlim
 * holds one permit per allowed session. BeginUnitOfWork takes a permit, opens a session and gives
 * the unit of work a callback that returns the permit on dispose. The session factory is built
 * lazily under a lock, from the stored database settings, through the configuration builder.
 */
using System;
using System.Threading;
using global::NHibernate;
using global::NHibernate.Cfg;

namespace Belnevo.Infrastructure.PersistenceModel.NHibernate
{
    /// <summary>
    /// Builds the session factory once, on the first unit of work, and hands out units of work from a
    /// pool of at most maxSessionPoolSize open sessions, waiting up to sessionTimeout ms for a free one.
    /// </summary>
    public class NHibernateUnitOfWorkFactory : IUnitOfWorkFactory
    {
        private readonly IPersistenceModelConfigurationBuilder<Configuration> configurationBuilder;
        private readonly string databaseType, connectionStringName, connectionString, defaultSchema, schemaPrefix;
        private readonly object sessionFactoryLock = new object();
        private ISessionFactory sessionFactory;
        private readonly SemaphoreSlim sessionPool;
        private readonly int sessionTimeout;

        public NHibernateUnitOfWorkFactory(IPersistenceModelConfigurationBuilder<Configuration> configurationBuilder, string databaseType, string connectionStringName,
            string connectionString, string defaultSchema, string schemaPrefix, long maxSessionPoolSize, long sessionTimeout)
        {
            // Initial and maximum count are both the pool size, so all permits start free; with 5,
            // a sixth concurrent BeginUnitOfWork waits.
            this.sessionPool = new SemaphoreSlim((int)maxSessionPoolSize, (int)maxSessionPoolSize);
            this.sessionTimeout = (int)sessionTimeout;
            this.configurationBuilder = configurationBuilder;
            this.databaseType = databaseType;
            this.connectionStringName = connectionStringName;
            this.connectionString = connectionString;
            this.defaultSchema = defaultSchema;
            this.schemaPrefix = schemaPrefix;
        }

        private ISessionFactory SessionFactory
        {
            get
            {
                lock (sessionFactoryLock)
                {
                    // Only the first caller builds. BuildConfiguration must come before
                    // GetConfiguration so the configuration exists before mappings are added to
                    // it.
                    if (sessionFactory == null)
                    {
                        configurationBuilder.BuildConfiguration(databaseType, connectionStringName, connectionString, defaultSchema, schemaPrefix);
                        sessionFactory = configurationBuilder.GetConfiguration(databaseType).BuildSessionFactory();
                    }

                    return sessionFactory;
                }
            }
        }

        public IUnitOfWork BeginUnitOfWork()
        {
            // Wait returns false once sessionTimeout milliseconds pass without a free permit; -1
            // waits without limit, and 0 tries only once.
            if (!sessionPool.Wait(sessionTimeout))
                throw new PersistenceException(string.Format("No database session became free within {0} ms.", sessionTimeout));

            try
            {
                return new NHibernateUnitOfWork(SessionFactory.OpenSession(), () => sessionPool.Release());
            }
            catch
            {
                // If building the factory or opening the session throws, the permit just taken is
                // returned so the pool does not shrink.
                sessionPool.Release();
                throw;
            }
        }

        public void EndUnitOfWork(IUnitOfWork unitOfWork)
        {
            unitOfWork.Dispose();
        }

        public void Dispose()
        {
            sessionFactory?.Dispose();
        }
    }
}
