/*
 * Provides the base for designer channels. It lazily resolves the designer session, then the
 * configuration session taken from the session's services, then the configuration, and caches each
 * one for the life of the channel instance. PreInvoke runs a permission check against the method
 * about to be called. OnEntityChange stamps the current user name on the event arguments and
 * raises the /Designer/EntityChange event when that event is registered. The static helpers
 * compare an entity's LastModifyTime with its unit history to detect a concurrent change.
 */
using System.Collections.Generic;
using System.Web;
using update.Web.Base.Channels;
using update.Web.Base.Contracts.Channels;
using update.Configuration.Data;
using update.Configuration.Dao.Contracts;
using update.Lib.ComponentModel;
using update.Configuration.Dao;
using update.Lib.Extensions;
using update.Lib.Tools;
using update.Configuration.Designer.Security;
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Contracts;
using System.Reflection;
using update.Configuration.Entities;

namespace update.Configuration.Designer.Channels {
    /// <summary>
    /// Represents a base class for all designer channels.
    /// </summary>
    public abstract class Channel : ChannelBase, IChannelPreInvoke {
         
        /// <summary>
        /// A tag which specifies we are in App Designer
        /// "Allow new designer session"
        /// </summary>
        public const string AllowNewSessionTag = "AllowNewSession";

        /// <summary>
        /// This value is placed in LastModifyTime of the placeholder entity returned by
        /// GetAlreadyUpdatedEntity, marking that newer changes exist.
        /// </summary>
        public const string ConfigUnitAlreadyModifiedTag = "NOW";
        /// <summary>
        /// This format is fixed-width, with the largest unit first and a 24-hour clock, so ordinal
        /// string order matches time order. For example, "10:00:00" sorts after "09:59:59".
        /// </summary>
        public const string DefaultDateTimeFormatOfLastModify = "yyyy-MM-dd HH:mm:ss";

        private IConfiguration _config;
        private IConfigurationSession _configSession;
        private IDesignerSession _session;

        /// <summary>
        /// Gets the underlying configuration session.
        /// </summary>
        /// <value>The underlying configuration session.</value>
        public IConfigurationSession ConfigurationSession {
            // The configuration session is resolved through Session, so the first access also
            // creates the session.
            get {
                if (_configSession == null) {
                    _configSession = Session.Services.Get<IConfigurationSession>();
                }
                return _configSession;
            }
        }
        /// <summary>
        /// Gets the Contract Session.
        /// </summary>
        /// <value>The Session.</value>
        public IDesignerSession Session {
            get {
                if (_session == null) {
                    // The first value of DesignerSession.Current is kept. Later reads on the same
                    // instance return that cached session.
                    _session = DesignerSession.Current;
                }
                return _session;
            }
        }

        /// <summary>
        /// Gets the current configuration.
        /// </summary>
        /// <value>The configuration.</value>
        public IConfiguration Configuration {
            get {
                if(_config == null) {
                    // This depends on ConfigurationSession, which in turn depends on Session.
                    _config = ConfigurationSession.Configuration;
                }
                return _config;
            }
        }


        /// <summary>
        /// Creates a dao instance of the specified type
        /// </summary>
        /// <typeparam name="TDao">Dao type</typeparam>
        /// <param name="connection">Database connection</param>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        internal TDao CreateDao<TDao>(IDatabaseConnection connection) where TDao : IDataAccessObject, new() {
            return DaoTools.CreateDao<TDao>(connection);
        }

        /// <summary>
        /// Fires the <c>/Designer/EntityChange</c> event for all modified entities.
        /// </summary>
        internal void OnEntityChange(update.Configuration.Entities.EntityChangeEventArgs args) {
            // Null args are ignored. Otherwise the user name is filled in only when the session
            // has a user.
            if (args != null) {
                var user = Session.User;
                if(user != null) {
                    args.UserName = user.Name;
                }
                // The event hub may not define the event. In that case nothing is raised.
                var appEvent = Services.Get<update.Lib.Contracts.Events.IEventHub>().TryGetEvent<update.Configuration.Entities.EntityChangeEventArgs>("/Designer/EntityChange");
                if (appEvent != null) {
                    appEvent.Raise(this, args);
                }
            }
        }

        /// <summary>
        /// Called before the channel method is called.
        /// </summary>
        /// <param name="method">Method to be called.</param>
        /// <param name="parameters">Method parameters.</param>
        public void PreInvoke(MethodInfo method, IDictionary<string, object> parameters) {
            // This runs before every channel method, so a failed demand stops the method from
            // being called.
            Permission.DemandAccess(method);
        }

        #region get last modified time
        internal static string GetLastModifyTime(int unitId, string unitType)
        {
            // A new ConfigUnitsChannel instance is used only to read the history of the given
            // unit.
            ConfigUnitsChannel runtime = new ConfigUnitsChannel();
            UnitHistoryItem ot = new UnitHistoryItem();
            ot.UnitId = unitId;
            ot.UnitType = unitType;
            IList<UnitHistoryItem> records = runtime.GetUnitHistory(ot);
            string strLastModifyTime = null;
            // An empty history returns null. Otherwise the time of the first returned entry is
            // formatted for string comparison.
            if (records.Count > 0)
            {
                strLastModifyTime = records[0].Time.ToString(DefaultDateTimeFormatOfLastModify);
            }
            return strLastModifyTime;
        }
        internal static T GetAlreadyUpdatedEntity<T>(T entity, string unitType) where T : EntityBase, new()
        {
            // The check is skipped, and null returned, when the entity is null, has no
            // LastModifyTime, has OverrideMissedChanges set, or when unitType is empty.
            if ((entity != null) && (false == string.IsNullOrEmpty(entity.LastModifyTime)) && (false == entity.OverrideMissedChanges) && (false == string.IsNullOrEmpty(unitType)))
            {
                string strLastModifyTime = GetLastModifyTime(entity.Id, unitType);

                // A stored time later than the client's copy means someone else saved in the
                // meantime. The comparison relies on both strings using the format above.
                if ((false == string.IsNullOrEmpty(strLastModifyTime)) && (string.Compare(strLastModifyTime, entity.LastModifyTime, true) > 0))
                {
                    // An empty entity carrying only the NOW tag is returned, so callers can tell a
                    // conflict apart from null, which means no conflict.
                    T result = new T();
                    result.LastModifyTime = ConfigUnitAlreadyModifiedTag;
                    return result;
                }
            }

            return null;
        }
       #endregion //end of get last modified time

    }
}
