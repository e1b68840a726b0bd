/*
 * Reads configuration records from the portal_config table and turns each row into a
 * ConfigurationInfo, by id, by name or as a full list. Each lookup opens its own connection
 * through Database.OpenConnection and runs one parameterised query. The rows are then mapped by
 * the DataRow overload of BuildConfiguration, so all three queries must keep the same column
 * order. Graphs are handed to a ConfigurationGraphBuilder fed with the current
 * IConfigurationSession. No state is held between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Data;
using update.Lib.Contracts.Graphs;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;

namespace update.Configuration.UnitServices
{
    [UnitService( typeof(IConfigurationInfoService), typeof(ConfigurationInfo ), UnitType.Configuration )]
    internal sealed class ConfigurationInfoService : UnitServiceBase<ConfigurationInfo>, IConfigurationInfoService
    {
        #region ## constructor summary("Constructor") ##

        public ConfigurationInfoService()
            : base( UnitType.Configuration )
        {
        } // constructor

        #endregion

        #region ## public virtual ConfigurationInfo GetUnit(int configurationId) ##

        /// <summary>
        /// Looks up by numeric configid and returns null when no row matches.
        /// </summary>
        public ConfigurationInfo GetUnit( [NotNull] int configurationId )
        {
            return BuildConfiguration( configurationId );
        } // GetUnit

        #endregion

        #region ## public virtual Graph BuildGraph(int configurationId) ##

        /// <summary>
        /// A new builder is created on every call, taking the session from Services at that moment.
        /// </summary>
        public Graph BuildGraph( int configurationId )
        {
            var configGraph = new ConfigurationGraphBuilder( Services.Get<IConfigurationSession>() );

            return configGraph.Build( configurationId );
        } // BuildGraph

        #endregion

        #region ## public override IEnumerable<IUnitUid> GetUnitUids() ##

        /// <summary>
        /// This is an iterator, so the query does not run until enumeration starts. lookupOptions
        /// is not consulted, so every configuration is listed whatever scope is asked for. Each
        /// ConfigurationInfo is yielded as its own unit uid.
        /// </summary>
        public override IEnumerable<IUnitUid> GetUnitUids( UnitLookupOptions lookupOptions )
        {
            var configurations = BuildConfigurations();

            foreach ( var configuration in configurations )
            {
                yield return configuration;
            } // foreach
        } // UnitUids

        #endregion

        #region ## public override ConfigurationInfo GetUnit(IUnitName unitName, UnitLookupOptions scope) ##

        /// <summary>
        /// Matches on unitName.UnitName only; the scope argument is not used.
        /// </summary>
        public override ConfigurationInfo GetUnit( IUnitName unitName, UnitLookupOptions scope )
        {
            return BuildConfiguration( unitName.UnitName );
        } // GetUnit

        #endregion

        #region ## public override IEnumerable<ConfigurationInfo> GetUnits(UnitLookupOptions lookupOptions) ##

        /// <summary>
        /// Unlike GetUnitUids, the query runs at once and a fully built list is returned.
        /// </summary>
        public override IEnumerable<ConfigurationInfo> GetUnits( UnitLookupOptions lookupOptions )
        {
            return BuildConfigurations();
        } // GetUnits

        #endregion

        #region ## private static ConfigurationInfo BuildConfiguration(int configurationId) ##

        private static ConfigurationInfo BuildConfiguration( int configurationId )
        {
            using ( var connection = Database.OpenConnection() )
            {
                const string query = "SELECT configid, parentid, name, description, updateable, OfflineName, processid FROM portal_config WHERE configid = ?";

                var table = connection.ExecuteQuery( query, configurationId );

                // An empty result table yields null; otherwise only row 0 is mapped.
                return ( table.Rows.Count > 0 ) ? BuildConfiguration( table.Rows[ 0 ] ) : null;
            } // using
        } // BuildConfiguration

        #endregion

        #region ## private static ConfigurationInfo BuildConfiguration(string configurationName) ##

        private static ConfigurationInfo BuildConfiguration( string configurationName )
        {
            using ( var connection = Database.OpenConnection() )
            {
                // If several records share a name, ORDER BY configid ASC makes the lowest id win.
                // For example, with ids 5 and 12 both carrying the same name, row 0 is id 5.
                const string query = "SELECT configid, parentid, name, description, updateable, OfflineName, processid FROM portal_config WHERE name = ? ORDER BY configid ASC";

                var table = connection.ExecuteQuery( query, configurationName );

                return ( table.Rows.Count > 0 ) ? BuildConfiguration( table.Rows[ 0 ] ) : null;
            } // using
        } // BuildConfiguration

        #endregion

        #region ## private static IList<ConfigurationInfo> BuildConfigurations() ##

        private static IList<ConfigurationInfo> BuildConfigurations()
        {
            using ( var connection = Database.OpenConnection() )
            {
                const string query = "SELECT configid, parentid, name, description, updateable, OfflineName, processid FROM portal_config ORDER BY configid ASC";

                // BuildConfigurations converts every row into a ConfigurationInfo inside the using
                // block, so nothing is read from the connection after it is disposed.
                var dataTable = connection.ExecuteQuery( query );

                return BuildConfigurations( dataTable.Rows );
            } // using
        } // BuildConfigurations

        #endregion

        #region ## private static ConfigurationInfo BuildConfiguration(DataRow row) ##

        private static ConfigurationInfo BuildConfiguration( DataRow row )
        {
            // Columns are read by position, matching the SELECT order configid, parentid, name,
            // description, updateable, OfflineName, processid. ParentId and ProcessId pass -1 as
            // the default argument. IsUpdateable is true for any nonzero value, so 1 or 2 give
            // true and 0 gives false.
            return new ConfigurationInfo()
                {
                    Id          = Convert.ToInt32( row[ 0 ], System.Globalization.CultureInfo.CurrentCulture ),
                    ParentId    = row.GetInt32( 1, -1 ),
                    Name        = row.GetString( 2 ),
                    Description = row.GetString( 3 ),
                    IsUpdateable = ( row.GetInt32( 4 ) != 0 ),
                    OfflineName  = row.GetString( 5 ),
                    ProcessId    = row.GetInt32( 6, -1 )
                };
        } // BuildConfiguration

        #endregion
        #region ## private static IList<ConfigurationInfo> BuildConfigurations(IEnumerable rows) ##

        private static IList<ConfigurationInfo> BuildConfigurations( System.Collections.IEnumerable rows )
        {
            List<ConfigurationInfo> configurations = new List<ConfigurationInfo>();

            // Each element is cast to DataRow as the loop runs. The list keeps the row order,
            // which is configid ascending when called from the parameterless overload.
            foreach ( DataRow row in rows )
            {
                configurations.Add( BuildConfiguration( row ) );
            } // foreach

            return configurations;
        } // BuildConfigurations

        #endregion
    } // ConfigurationInfoService
} // update.Configuration.UnitServices
