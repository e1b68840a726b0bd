/*
 * Base class for configuration channels. It resolves the configuration session from the channel's
 * services on first use and caches it, then exposes that session's configuration, which is also
 * cached. An optional lookup is tried first. If that finds nothing in the designer scope, the
 * request is refused; anywhere else, the session is demanded outright. Configuration reads through
 * Session, so any access to it can raise the same AccessDeniedException.
 */
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Dao;
using update.Configuration.Dao.Contracts;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Exceptions;
using update.Lib.Extensions;
using update.Web.Base.Channels;

namespace update.Configuration.Web.Channels
{
    public abstract class Channel : ChannelBase
    {
        /// <summary>
        /// Filled from Session.Configuration on the first read of Configuration and reused after
        /// that.
        /// </summary>
        private IConfiguration _config;
        private IConfigurationSession _configSession;

        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations",
                Justification = "Security first! Allow throwing AccessDeniedException!")]
        public IConfigurationSession Session
        {
            get
            {
                if (_configSession == null)
                {
                    // The optional lookup comes first so that a missing session can be handled
                    // below instead of failing at once.
                    _configSession = Services.TryGet<IConfigurationSession>();
                    if (_configSession == null)
                    {
                        // In the designer scope, a missing session is an access failure and there
                        // is no fallback.
                        if (Application.Current.HasScope( "/Application/Designer" ))
                        {
                            throw new AccessDeniedException( "Access to the configuration channel has been denied! Missing a valid configuration session." );
                        }
                        // Outside the designer scope, the required lookup is used.
                        _configSession = Services.Get<IConfigurationSession>();
                    }
                }
                return _configSession;
            }
        }

        public IConfiguration Configuration
        {
            get
            {
                if (_config == null)
                {
                    // Going through Session means this first read can throw AccessDeniedException.
                    _config = Session.Configuration;
                }
                return _config;
            }
        }

        /// <summary>
        /// A session with no user is treated as unauthenticated.
        /// </summary>
        protected void AssertAuthenticated()
        {
            if (Session.User == null)
            {
                throw new AccessDeniedException();
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        internal TDao CreateDao<TDao>( IDatabaseConnection connection ) where TDao : IDataAccessObject, new()
        {
            return DaoTools.CreateDao<TDao>( connection );
        }
    }
}
