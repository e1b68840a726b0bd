/*
 * Loads legacy form controls from portal_generic_control for a configuration and vertical. Both
 * public lookups pass a WHERE clause and its values to one private Find, which maps the rows
 * through an entity writer.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Lib.Contracts;
using LegacyFormControl = update.Configuration.Entities.LegacyFormControl;

namespace update.Configuration.Dao
{
    [Export(typeof(IFindDao<LegacyFormControl>), Scope = "$transient")]
    [Export(typeof(IReadByNameDao<LegacyFormControl>), Scope = "$transient")]
    internal class LegacyFormControlDao : SimpleDaoBase<LegacyFormControl>, IReadByNameDao<LegacyFormControl>
    {
        public override IEnumerable<LegacyFormControl> Find(IConfigAndVerticalId configAndVertical)
        {
            // Vertical 0 rows are included alongside the requested vertical, so shared controls
            // appear with vertical-specific ones.
            return Find("configid = ? AND (verticalid = ? OR verticalid = 0)",
                configAndVertical.ConfigId,
                configAndVertical.VerticalId);
        }

        public LegacyFormControl ReadByName(IConfigAndVerticalId configAndVertical, string name)
        {
            var entities = Find("configid = ? and verticalid = ? and controlname = ?",
                configAndVertical.ConfigId,
                configAndVertical.VerticalId,
                name);
            // Matches the exact vertical only, with no vertical 0 fallback; null when nothing
            // matches, and SingleOrDefault throws if more than one entity results.
            return entities.SingleOrDefault();
        }

        private IEnumerable<LegacyFormControl> Find(string where, params object[] parameters)
        {
            var writer = EntityWriterProvider.Default.CreateEntityWriter();

            // Sorting by verticalid descending within each controlname puts a vertical's own
            // control before the vertical 0 one; caller values travel as parameters, only the
            // clause text is formatted in.
            var sql = string.Format(CultureInfo.CurrentCulture, "SELECT * FROM portal_generic_control WHERE {0} ORDER BY controlname, verticalid DESC", where);
            var results = Connection.ExecuteQuery(sql, parameters);

            int genericControIdColumn = results.ToColumnIndex("genericcontrolid");
            // The predicate is true on the first row and whenever genericcontrolid differs from
            // the previous row's, marking where each new entity starts.
            EntityDataTools.Read<LegacyFormControl>(results, writer, (row, previousRow) => previousRow == null || !object.Equals(previousRow[genericControIdColumn], row[genericControIdColumn]));
            return writer.GetRootCollectionOrEmpty<LegacyFormControl>();
        }
    }
}
