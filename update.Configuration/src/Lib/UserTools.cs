using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Exceptions;
using update.Configuration.Extensions;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Lib
{
    /// <summary>
    /// Implements access to the user-stuff of the configuration.
    /// </summary>
    public static class UserTools
    {
        public static readonly string DefaultUserName;

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Cannot put the contents into a variable declaration because the type is a generic type.")]
        static UserTools()
        {
            DefaultUserName = "DefaultUser";

            // Set once for the generic collection so that users are looked up by UserName.
            EntityCollection<Entities.User>.NameProjector = fgc => fgc.UserName;
        }

        internal static IList<Contracts.User> TestUsers { get; set; }

        public static Contracts.User GetDefaultUser(ApplicationType applicationType, int userGroup = 0)
        {
            return GetUser(DefaultUserName, userGroup, applicationType);
        }

        [NotNull]
        public static Contracts.User GetUser(string userName, int userGroup, ApplicationType applicationType)
        {
            // Throws instead of returning null, so callers of GetUser never see a missing user.
            var u = TryGetUser(userName, userGroup, applicationType);
            if (u == null)
                throw new ConfigurationUnitNotFoundException(
                    string.Format(CultureInfo.InvariantCulture, "User '{0}' does not exist for application '{1}'.", userName, applicationType));
            return u;
        }

        [CanBeNullAttribute]
        public static Contracts.User TryGetUser(string userName, int userGroup, ApplicationType applicationType)
        {
            // HACK: For tests
            if (TestUsers != null)
            {
                // A matching test user bypasses the application type, caching and storage
                // completely.
                var testUsers = TestUsers.Where(u => u.Name == userName).FirstOrDefault();
                if (testUsers != null)
                    return testUsers;
            }

            // Derive application from working environment
            if (applicationType == ApplicationType.Undefined)
                applicationType = Settings.Current.ApplicationType;

            // Default user is cached because we use it everywhere, even if not in use
            var defaultUser = userName == UserTools.DefaultUserName;
            if (defaultUser)
            {
                // The cache key includes the application type, so each application keeps its own
                // default user.
                var cachedDefaultUser = (Contracts.User)ConfigurationApplication.Current.GetFromCache("DefaultUser@" + applicationType + "#" + userGroup);
                if (cachedDefaultUser != null)
                    return cachedDefaultUser;
            }

            // Neither the database nor XML storage is configured, so no source exists to read
            // from.
            if (!Settings.Current.ConfigurationFromDatabase && !Settings.Current.ConfigurationFromXmlStorage)
                throw new NotImplementedException("Does not work yet when there is no database.");

            // Read from database
            var e = ReadUser(userName, userGroup, applicationType);
            if (e == null)
                return null;

            // Project to contract
            var contract = new Contracts.User
            {
                ConfigurationId = e.ConfigId,
                Name = userName,
                NewOnChange = (NewOnChangeType)(userName == "SU" ? 0 : e.NewOnChange),
                UserGroup = userGroup,
                DynamicParentConfigurationId = e.HasDynamicParent ? e.DynamicParentConfigId : -1,
                ProcessId = e.ProcessId,
            };

            // Cache because this result never changes. A new contract will be created if the underlying entity changes.
            if (defaultUser)
            {
                // Only the default user is cached. Other users are read from storage on every
                // call.
                ConfigurationApplication.Current.AddToCache("DefaultUser@" + applicationType + "#" + userGroup, contract);
            }

            return contract;
        }

        [CanBeNullAttribute]
        private static Entities.User ReadUser(string userName, int userGroup, ApplicationType applicationType)
        {
            // Try to read user
            var e = ReadUser(userName, applicationType);

            // If we found a user with no dynamic parent we are done
            if (e != null && !e.HasDynamicParent)
            {
                // A user found without a dynamic parent needs no group lookup.
                return e;
            }

            // Now try to read user group - we will no get here unless it is our required user we are looking for or we have dynamic parent
            var eParent = // New go using identity map names:
                          ReadUser("#" + userGroup, applicationType) // Legacy go:
                          ?? ReadUser("#" + userGroup.ToString("000000000"), applicationType);

            // In case no group info is found use default user if not already requested
            if (eParent == null)
            {
                // The default user is the last fallback for the parent.
                eParent = ReadUser(DefaultUserName, applicationType);
            }

            // If nothing found, we are done: Pass user or null
            if (eParent == null)
            {
                // With no parent found, e is returned as read, which may be null.
                return e;
            }

            // All needed information passed in - construct instance of User
            if (e == null)
            {
                // Only group info - pass this user
                return eParent;
            }

            // Pass user with dynamic parent from group
            e.DynamicParentConfigId = eParent.ConfigId;
            // This assigns the parent id on the returned entity itself instead of on a copy; when
            // it came from the XML entity cache, that shared entity is changed.
            return e;
        }

        [CanBeNullAttribute]
        private static Entities.User ReadUser(string userName, ApplicationType applicationType)
        {
            Entities.User result;
            if (Settings.Current.ConfigurationFromDatabase)
            {
                using (var con = Database.OpenConnection())
                {
                    var userDao = new UserDao(con);
                    result = userDao.Read(userName, applicationType);
                }
            }
            else
            {
                // The XML path compares against the application name, while the database path
                // passes the application type.
                result = ConfigurationApplication.Current.GetEntityCache<Entities.User>().Entities
                    .FirstOrDefault(u => u.UserName == userName
                                      && u.Application == applicationType.ToApplicationName());
            }
            return result;
        }
    }
}
