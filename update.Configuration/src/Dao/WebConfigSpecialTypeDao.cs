/*
 * Builds the list of special web config types, each with the options produced by its own stored
 * select statement. Find reads every type that has a select_statement and writes a collection. For
 * each type, ReadWebConfigOptions fills in the config id, runs the statement and writes one entity
 * with its options. A type whose statement returns no rows gets no entity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using update.Configuration.Contracts;
using update.Configuration.Entities;
using update.Lib.Contracts;
using update.Configuration.Data;

namespace update.Configuration.Dao {
    [Export(typeof(Contracts.IFindDao<WebConfigSpecialType>), Scope = "$transient")]
    internal class WebConfigSpecialTypeDao : SimpleDaoBase<WebConfigSpecialType> {

        #region FindDao

        public override IEnumerable<WebConfigSpecialType> Find(IConfigAndVerticalId configAndVertical) {
            var writer = EntityWriterProvider.Default.CreateEntityWriter();

            var rawData = Connection.ExecuteQuery(
                "SELECT * FROM portal_webconfig_type WHERE NOT select_statement IS NULL ORDER BY name");

            // With no types, an empty collection is returned and the writer is never started.
            if (rawData.Rows.Count <= 0) {
                return EntityCollection.Create<WebConfigSpecialType>();
            }

            writer.WriteStartCollection("WebConfigSpecialType");

            int nameColumn = rawData.ToColumnIndex("name"),
                selectstmtColumn = rawData.ToColumnIndex("select_statement"),
                hasConfigIdColumn = rawData.ToColumnIndex("hasconfigid"),
                hasVerticalIdColumn = rawData.ToColumnIndex("hasverticalid");

            foreach (DataRow row in rawData.Rows) {
                string name = row.GetString(nameColumn);
                string selectStatementTemplate = row.GetString(selectstmtColumn);
                bool hasConfigId = row.GetBoolean(hasConfigIdColumn);
                bool hasVerticalId = row.GetBoolean(hasVerticalIdColumn);

                ReadWebConfigOptions(configAndVertical, writer, name, selectStatementTemplate, hasConfigId,
                    hasVerticalId);
            }

            writer.WriteEnd();

            return writer.GetRootCollectionOrEmpty<WebConfigSpecialType>();
        }

        #endregion

        #region Tools

        private void ReadWebConfigOptions(IConfigAndVerticalId configAndVertical,
            IEntityWriter writer, string name, string selectStatementTemplate,
            bool hasConfigId, bool hasVerticalId) {

            string statement;
            bool mergeWithParents = false;
            DataTable rawData;

            if (hasConfigId) {
                var configs = String.Format(CultureInfo.InvariantCulture, 
                    "({0}, -12)", configAndVertical.ConfigId);

                statement = selectStatementTemplate.Replace("@configs", configs);
                mergeWithParents = true;
            } else {
                statement = selectStatementTemplate;
            }

            if (hasVerticalId) {
                rawData = Connection.ExecuteQuery(statement, configAndVertical.VerticalId);
            } else {
                rawData = Connection.ExecuteQuery(statement);
            }

            if (rawData.Rows.Count <= 0) {
                return;
            }

            writer.WriteStartEntity(typeof(WebConfigSpecialType).Name);
            writer.WriteValue("Name", name);
            writer.WriteValue("MergeWithParents", mergeWithParents);

            int valueColumn = rawData.ToColumnIndex("Value");
            int enabledColumn = rawData.ToColumnIndex("Enabled");

            // A new option starts when Value differs from the previous row and, if an Enabled
            // column exists, Enabled is above 0. Example: the Values 1, 1, 2 with Enabled 1, 1, 0
            // start only the first 1.
            Func<DataRow, DataRow, bool> newItem = (row, previousRow) =>
                ((previousRow == null || !Object.Equals(row[valueColumn],
                      previousRow[valueColumn]))
                 && (enabledColumn < 0 || row.GetInt32(enabledColumn) > 0));

            EntityDataTools.Read<WebConfigSpecialOption>(rawData, writer, newItem);

            writer.WriteEnd();
        }

        #endregion
    }
}
