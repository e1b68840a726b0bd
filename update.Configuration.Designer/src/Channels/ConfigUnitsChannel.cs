/*
 * Lets the designer find configuration units by name, delete a batch of them, and read unit
 * history within the session's configuration hierarchy.
 */
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Lib;
using update.Web.Base.Contracts.Channels;
using update.Configuration.Data;
using update.Configuration.Designer.Lib;
using update.Configuration.Dao;
using update.Configuration.Contracts;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts.Services;

namespace update.Configuration.Designer.Channels
{
    [Channel]
    public class ConfigUnitsChannel : Channel
    {
        [ChannelMethod]
        internal IEnumerable<ConfigUnit> GetUnits(ConfigUnit query)
        {
            // VerticalId, UnitType, Name, SubName and OriginId from the query unit are all passed
            // as search criteria.
            using (var connection = Database.OpenConnection())
                return CreateDao<ConfigUnitDao>(connection).FindByName(query.VerticalId, query.UnitType, query.Name, query.SubName, query.OriginId);
        }

        [ChannelMethod]
        internal void DeleteUnits(ConfigUnit[] unitsToDelete)
        {
            Units.DeleteUnits(unitsToDelete);
        }

        internal IList<UnitHistoryItem> GetUnitHistory(UnitHistoryItem query)
        {
            // ToList runs the query before the connection is disposed, so the caller gets
            // materialized results.
            using (var connection = Database.OpenConnection())
                return CreateDao<UnitHistoryItemDao>(connection).Find(Session.ConfigurationHierarchy, query).ToList();
        }
    }
}
