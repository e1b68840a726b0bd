/*
 * Runs one database update against a target configuration. BeginUpdate opens a connection and a
 * transaction and returns a disposable handle. EndUpdate ends the transaction, closes the
 * connection, raises UpdateEnds and, unless the update was cancelled, refreshes the
 * configurations. The handle's Dispose calls EndUpdate with cancel set, so an update that was not
 * ended explicitly is cancelled. When the target is a dummy configuration, BeginUpdate swaps in a
 * real sub-configuration inside the same transaction and restores the original if the transaction
 * ends uncommitted.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Contracts;
using update.Configuration.Exceptions;
using update.Configuration.UnitServices.Commands;

namespace update.Configuration.Data
{
    internal sealed class DbAccessorContext : IDbAccessorContext
    {
        /// <summary>
        /// Set only by the session constructors; the source/target constructor leaves it null,
        /// which skips the session swap in EndUpdate.
        /// </summary>
        private readonly ConfigurationSession _session;
        
        private IDatabaseConnection _connection;
        /// <summary>
        /// The target held before a dummy was replaced. It is used to undo the swap and to check
        /// that the session still points at it.
        /// </summary>
        private IConfiguration _originalTargetConfiguration;
        private bool _targetConfigurationIsNew;
        private IDatabaseTransaction _transaction;

        /// <summary>
        /// Set by BeginUpdate and cleared at the end of EndUpdate. HasUpdateBegun and the
        /// Connection and Transaction guards depend on it.
        /// </summary>
        private Updater _updater;

        public DbAccessorContext(IConfigurationSession session)
            : this(session.Configuration, session.Configuration)
        {
            // Runs after the chained constructor. The cast needs the concrete ConfigurationSession
            // type and throws InvalidCastException for any other type.
            _session = (ConfigurationSession) session;
        }

        public DbAccessorContext(IConfigurationSession session, IConfiguration target)
            : this(session.Configuration, target)
        {
            _session = (ConfigurationSession) session;
        }

        public DbAccessorContext(IConfiguration source, IConfiguration target)
        {
            SourceConfiguration = source;
            TargetConfiguration = target;

            // PurgeCache | RefreshConfiguartion is the default
            InvalidationFlags = InvalidationFlags.PurgeCache | InvalidationFlags.RefreshConfiguration;
        }

        public InvalidationFlags InvalidationFlags { get; set; }
        public bool HasUpdateBegun
        {
            get {return (_updater != null);}
        }

        public IConfiguration SourceConfiguration { get; private set; }
        public IConfiguration TargetConfiguration { get; private set; }

        public IDatabaseConnection Connection
        {
            get
            {
                if (!HasUpdateBegun)
                {
                    throw new InvalidOperationException("Property 'Connection' must not be used before 'BeginUpdate()' has been called!");
                }
                return _connection;
            }
            private set { _connection = value; }
        }

        public IDatabaseTransaction Transaction
        {
            get
            {
                if (!HasUpdateBegun)
                {
                    throw new InvalidOperationException("Property 'Transaction' must not be used before 'BeginUpdate()' has been called!");
                }
                return _transaction;
            }
            private set { _transaction = value; }
        }

        public event EventHandler<DbContextUpdateEndsEventArgs> UpdateEnds;

        public void Dispose()
        {
            GC.SuppressFinalize(this);

            // End the update, defaulting to 'cancel' before the 
            // database context gets disposed. This is necessary
            // since the transaction has not been disposed yet.
            if (_updater != null)
            {
                _updater.Dispose();
            }
        }

        public IDisposable BeginUpdate()
        {
            // Updates are refused when configuration comes only from XML storage and not from the
            // database.
            if (!Settings.Current.ConfigurationFromDatabase && Settings.Current.ConfigurationFromXmlStorage)
            {
                throw new ConfigurationException(ErrorUids.Default.ReadOnlyFile);
            }

            // The updater must exist before the Connection and Transaction getters below are used,
            // because they throw while HasUpdateBegun is false.
            _updater = new Updater(this);

            Connection = Database.OpenConnection(null);

            // start the database transaction
            Transaction = Connection.BeginTransaction();

            // Runs after the transaction is open, because replacing a dummy target attaches an
            // Ends handler to this transaction.
            AssertUpdateableTarget();

            // If the current configuration is readonly and the current
            // application context is not the Configuration Designer application,
            // then this is an error since the readonly configuration cannot
            // be updateable.
            if (!TargetConfiguration.IsUpdateable && !ConfigurationApplication.Current.IsDesigner)
            {
                throw new ConfigurationItemIsReadOnlyException();
            }

            return _updater;
        }

        public void EndUpdate([SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "cancel")]
                              bool cancel = false)
        {
            // This makes a second call a no-op, such as the handle's Dispose after an explicit
            // EndUpdate.
            if (!HasUpdateBegun)
            {
                return;
            }

            // The transaction is ended before the connection closes and before both fields are
            // cleared. UpdateEnds handlers run after this and receive Canceled equal to cancel.
            Transaction.End(!cancel);
            Connection.Close();
            Transaction = null;
            Connection = null;

            if (UpdateEnds != null)
            {
                var args = new DbContextUpdateEndsEventArgs {Canceled = cancel};

                UpdateEnds(this, args);
            }

            if (!cancel)
            {
                // The session adopts the new sub-configuration only if the dummy was replaced and
                // the session still holds the configuration that was replaced.
                if ((_session != null) && _targetConfigurationIsNew && (_originalTargetConfiguration == _session.Configuration))
                {
                    _session.Configuration = TargetConfiguration;
                }

                // invalidate the cache and refresh the target configuration
                var flags = InvalidationFlags;
                // With the default PurgeCache | RefreshConfiguration, the target gets
                // Refresh(Short) and then Refresh(Invalidate). The source is refreshed only when
                // InvalidateSourceConfiguration is also set.
                if (flags != InvalidationFlags.None)
                {
                    var mustRefreshConfiguration = ((flags & InvalidationFlags.RefreshConfiguration) ==
                                                    InvalidationFlags.RefreshConfiguration);

                    var mustPurgeCache = ((flags & InvalidationFlags.PurgeCache) == InvalidationFlags.PurgeCache);

                    if ((flags & InvalidationFlags.InvalidateSourceConfiguration) ==
                        InvalidationFlags.InvalidateSourceConfiguration)
                    {
                        // PERF: Invalidate the (complete!) source configuration (i.e. the parent of the instance being updated)
                        if (mustRefreshConfiguration)
                        {
                            SourceConfiguration.Refresh(RefreshOptions.Short);
                        }

                        if (mustPurgeCache)
                        {
                            SourceConfiguration.Refresh(RefreshOptions.Invalidate);
                        }
                    }

                    if (mustRefreshConfiguration)
                    {
                        TargetConfiguration.Refresh(RefreshOptions.Short);
                    }

                    if (mustPurgeCache)
                    {
                        TargetConfiguration.Refresh(RefreshOptions.Invalidate);
                    }
                }
            }
            // Cleared last, after the event and the refreshes, so HasUpdateBegun stays true while
            // they run and later calls return early.
            _updater = null;
        }

        private void AssertUpdateableTarget()
        {
            // The cast requires the target to be the concrete Configuration class.
            var target = (Configuration) TargetConfiguration;

            if (target.IsReadOnly && !ConfigurationApplication.Current.IsDesigner)
            {
                throw new InvalidOperationException(
                    "Failed to update the configuration database! The configuration is ready-only.");
            }

            if (!target.IsDummyConfiguration)
            {
                // In case the configuration is not a dummy configuration, it is assumed
                // that its 'ConfigId' is a valid configid (created prior this point).
                return;
            }

            // A dummy target needs an authenticated session user with a name, because that name is
            // passed when the sub-configuration under the static parent is obtained.
            var user = _session.User;

            if (user == null)
            {
                throw new InvalidOperationException("An updateable configuration can"
                                                    + " only be created if a user is currently authenticated with the configuration session.");
            }

            var name = user.Name;

            if (string.IsNullOrEmpty(name))
            {
                throw new InvalidOperationException("An updateable configuration can " +
                                                    "only be created if a username is associated with the configuration session.");
            }

            var createWithDynamicParent = target.CreateWithDynamicParent;
            var parent = target.StaticParentId;

            if (!ConfigurationIds.IsValid(parent))
            {
                throw new InvalidOperationException("Failed to create an updateable configuration! No parent configuration is available.");
            }

            // The id returned here is used to build the replacement configuration from the dummy.
            var configId = DbAccessorTools.GetOrCreateSubConfiguration(parent, name, _session.ApplicationType,
                                                                       createWithDynamicParent);

            // Remember the original target configuration since it is going to be replaced
            _originalTargetConfiguration = TargetConfiguration;

            _targetConfigurationIsNew = true; // or rather 'has the dummy-config been replaced with a new one'
            TargetConfiguration = Configuration.CreateFromDummy(target, configId);

            // Any ending other than a commit puts the dummy target back, including the cancel from
            // the handle's Dispose; a commit keeps the new configuration.
            Transaction.Ends += (sender, args) =>
                {
                    var transaction = (IDatabaseTransaction) sender;

                    if (transaction.State == TransactionState.Committed)
                    {
                        return;
                    }

                    // In case the transaction is not committed, the replacement of the original configuration has
                    // .. to be rolled back (i.e. the configuration object has to be set to the original instance).
                    //
                    _targetConfigurationIsNew = false;
                    TargetConfiguration = _originalTargetConfiguration;
                };
        }

        #region Nested type: Updater

        private sealed class Updater : IDisposable
        {
            private readonly DbAccessorContext _context;

            public Updater(DbAccessorContext context)
            {
                _context = context;
            }

            #region IDisposable Members

            public void Dispose()
            {
                GC.SuppressFinalize(this);
                // Passes cancel as true, so disposing the handle without an earlier EndUpdate
                // cancels the update.
                _context.EndUpdate(true);
            }

            #endregion
        }

        #endregion
    }
}
