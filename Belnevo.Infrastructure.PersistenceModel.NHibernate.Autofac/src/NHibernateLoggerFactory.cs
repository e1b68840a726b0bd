using System;
using Autofac;

using NHibernate;

using Belnevo.Infrastructure.Diagnostics.Logging;
using P = Belnevo.Infrastructure.PersistenceModel.NHibernate;

namespace Belnevo.Infrastructure.PersistenceModel.NHibernate.Autofac.Logging
{
    /// <summary>
    /// <see cref="global::NHibernate.ILoggerFactory"/> implementation resolving instances from <see cref="IContainer"/>.
    /// </summary>
    public class NHibernateLoggerFactory : global::NHibernate.ILoggerFactory
    {
        private readonly Func<IContainer> containerResolver;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="NHibernateLoggerFactory"/>.
        /// </summary>
        /// <param name="containerResolver">Delegate for resolving <see cref="IContainer"/>.</param>
        public NHibernateLoggerFactory(Func<IContainer> containerResolver)
        {
            // Stored as a delegate and called on every request, so the container is fetched lazily
            // and can be built after this factory is handed to NHibernate.
            this.containerResolver = containerResolver;
        }

        #endregion

        /// <summary>
        /// Gets an <see cref="IInternalLogger"/> using an actual NHibernate <see cref="Type"/>.
        /// </summary>
        /// <param name="type">The <see cref="Type"/> name who wants to log.</param>
        /// <returns>
        /// New <see cref="IInternalLogger"/> instance.
        /// </returns>
        public IInternalLogger LoggerFor(Type type)
        {
            // Builds the closed generic ILogger<T> for the requesting type, so each NHibernate
            // type gets a logger registered per type rather than a shared one. Resolution fails if
            // no open generic ILogger<> is registered.
            var loggerType = typeof(ILogger<>).MakeGenericType(type);
            // The resolved instance is cast to non-generic ILogger, so ILogger<T> must be
            // assignable to it.
            return new P.Logging.NHibernateLogger((ILogger)containerResolver().Resolve(loggerType));
        }

        /// <summary>
        /// Gets an <see cref="IInternalLogger"/> using an custom name. Can be used when some configuration requires specifying a <see cref="Type"/>,
        /// or that it accept the name that it will use internally (with SQL Driver for instance)
        /// </summary>
        /// <remarks>
        /// If the current provider does not know how to handle the name major failure can occur. Implementors should default to the
        /// use of an <see cref="LoggerFor(Type)"/> &lt;see cref="Type"/&gt; based implementation.
        /// </remarks>
        /// <param name="keyName">Key to use for generating your <see cref="IInternalLogger"/>.</param>
        /// <returns>
        /// New <see cref="IInternalLogger"/> instance.
        /// </returns>
        public IInternalLogger LoggerFor(string keyName)
        {
            // The key name is not used; every named request gets the same general ILogger
            // registration.
            return new P.Logging.NHibernateLogger(containerResolver().Resolve<ILogger>());
        }
    }
}
