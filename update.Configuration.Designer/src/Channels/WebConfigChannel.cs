/*
 * Serves channel calls that manage web configuration parameters, their per-configuration values
 * and web config layouts. Each method opens its own database connection in a using block and
 * builds the DAOs it needs on that connection, so calls share no connection or DAO. Writes and
 * deletes target the current Configuration. Lookups after a change go through the session's
 * configuration hierarchy, mostly via ReadNextParent.
 */
namespace update.Configuration.Designer.Channels
{
    using update.Configuration.Dao;
    using update.Configuration.Data;
    using update.Configuration.Designer.Lib;
    using update.Configuration.Designer.Security;
    using update.Configuration.Entities;
    using update.Web.Base.Contracts.Channels;


    #region Channel
    [ChannelAttribute]
    [DemandAccess(typeof(WebConfigParameter))]
    public class WebConfigChannel : Channel
    {
        #region Types
        /// <summary>
        /// Lets Create and Delete return a parameter and its value in one result; each part holds
        /// whatever the DAO read returned, with no null check.
        /// </summary>
        internal class WebConfigParameterAndValue
        {
            public WebConfigParameterAndValue(WebConfigParameter parameter, WebConfigParameterValue value)
            {
                Parameter = parameter;
                Value = value;
            }

            public WebConfigParameter Parameter { get; set; }
            public WebConfigParameterValue Value { get; set; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns element zero of Find's result for the session hierarchy and the name, with no
        /// count check in this method.
        /// </summary>
        [ChannelMethod]
        internal WebConfigParameter ReadByName(string name)
        {
            using (var connection = Database.OpenConnection())
                return CreateDao<WebConfigParameterDao>(connection).Find(Session.ConfigurationHierarchy, name)[0];
        }

        [ChannelMethod]
        [DemandAccess(typeof(WebConfigParameter), EntityAccessType.Create)]
        internal WebConfigParameterAndValue Create(WebConfigParameter entity)
        {
            // A null or empty name returns null instead of throwing, but a null entity throws
            // NullReferenceException on this property access.
            if (string.IsNullOrEmpty(entity.Name))
                return null;

            using (var connection = Database.OpenConnection())
            {
                var dao = CreateDao<WebConfigParameterDao>(connection);
                // An existing parameter with the same name also yields null and nothing is
                // written, so callers get null for both kinds of rejection.
                if (dao.ReadByName(entity, entity.Name) != null)
                    return null;

                dao.Create(entity, null);
                // Reads the parameter back after Create, so the result is what the DAO returns
                // rather than the caller's object.
                var par = dao.ReadByName(entity, entity.Name);

                // The value lookup uses a hierarchy built from the new entity itself, not the
                // session's hierarchy.
                var val = CreateDao<WebConfigParameterValueDao>(connection)
                    .ReadNextParent(ConfigurationTools.GetHierarchy(entity, false), entity.Name);

                return new WebConfigParameterAndValue(par, val);
            }
        }

        /// <summary>
        /// Returns the same instance it was given, not a re-read copy.
        /// </summary>
        [ChannelMethod]
        [DemandAccess(typeof(WebConfigParameter), EntityAccessType.Write)]
        internal WebConfigParameter Update(WebConfigParameter parameter)
        {
            if (parameter == null)
                throw new System.ArgumentNullException("parameter");

            using (var connection = Database.OpenConnection())
                CreateDao<WebConfigParameterDao>(connection).Update(parameter, null);

            return parameter;
        }

        [ChannelMethod]
        [DemandAccess(typeof(WebConfigParameterValue), EntityAccessType.Write)]
        internal WebConfigParameterValue UpdateValue(string name, string value, int catalogValueId, string oldValue = null)
        {
            if (value == null)
                throw new System.ArgumentNullException("value");

            using (var connection = Database.OpenConnection())
            {
                var dao = CreateDao<WebConfigParameterValueDao>(connection);
                var session = Configuration;

                // With oldValue supplied the write is conditional. If the stored value differs,
                // for example oldValue "a" while "b" is stored, nothing is written and the stored
                // entity comes back with LastModifyTime set to ConfigUnitAlreadyModifiedTag. If no
                // entity is stored, or oldValue is null, the write goes ahead.
                if (oldValue != null)
                {
                    var ent = dao.ReadByName(session, name);
                    if (ent != null && ent.Value != oldValue)
                    {
                        ent.LastModifyTime = ConfigUnitAlreadyModifiedTag;
                        return ent;
                    }
                }

                // ConfigId and VerticalId come from the current Configuration, so the value is
                // written at that level.
                var parameterValue = new WebConfigParameterValue()
                {
                    ConfigId = session.ConfigId,
                    VerticalId = session.VerticalId,
                    Name = name,
                    Value = value,
                    CatalogValueId = catalogValueId
                };

                return dao.UpdateOrCreate(Configuration, parameterValue, null);
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(WebConfigParameterValue), EntityAccessType.Delete)]
        internal WebConfigParameterValue Clear(string name)
        {
            using (var connection = Database.OpenConnection())
            {
                var dao = CreateDao<WebConfigParameterValueDao>(connection);

                // Removes the value at the current Configuration, then returns ReadNextParent's
                // result for the name over the session hierarchy.
                dao.Delete(Configuration, name, null);

                return dao.ReadNextParent(Session.ConfigurationHierarchy, name);
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(WebConfigParameter), EntityAccessType.Delete)]
        [DemandAccess(typeof(WebConfigParameterValue), EntityAccessType.Delete)]
        internal WebConfigParameterAndValue Delete(string name, int webConfigId)
        {
            using (var connection = Database.OpenConnection())
            {
                var dao = CreateDao<WebConfigParameterDao>(connection);

                // Only the parameter DAO deletes here; both parts of the result are then read
                // through ReadNextParent over the session hierarchy.
                dao.Delete(Configuration, name, null);
                var par = dao.ReadNextParent(Session.ConfigurationHierarchy, name);

                var val = CreateDao<WebConfigParameterValueDao>(connection).ReadNextParent(Session.ConfigurationHierarchy, name);

                return new WebConfigParameterAndValue(par, val);
            }
        }

        internal WebConfigLayout CreateLayout(WebConfigLayout entity)
        {
            // Unlike Create, an empty name throws ArgumentException rather than returning null.
            if (string.IsNullOrEmpty(entity.Name))
                throw new System.ArgumentException("Property 'Name' must not be null or empty.", "entity");

            using (var connection = Database.OpenConnection())
            {
                return CreateDao<WebConfigLayoutDao>(connection).Create(entity);
            }
        }

        internal WebConfigLayout CopyLayout(int copyFromId, int configId)
        {
            using (var connection = Database.OpenConnection())
            {
                var dao = CreateDao<WebConfigLayoutDao>(connection);

                // The DAO takes configId first, the reverse of this method's parameter order. The
                // returned id is the new layout, which receives copies of the tabs and then the
                // tab entries from copyFromId before it is read back.
                int id = dao.Copy(configId, copyFromId);

                dao.CopyTab(id, copyFromId);
                dao.CopyTabEntry(id, copyFromId);

                return dao.ReadById(id);
            }
        }

        internal WebConfigLayout DeleteLayout(int id)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                var dao = CreateDao<WebConfigLayoutDao>(connection);
                // Delete returns the removed layout or null. Null is passed straight through;
                // otherwise the removed layout's name is looked up through ReadNextParent.
                WebConfigLayout layout = dao.Delete(id);

                return layout == null
                    ? null
                    : dao.ReadNextParent(Session.ConfigurationHierarchy, layout.Name);
            }
        }
        #endregion
    }
    #endregion
}
