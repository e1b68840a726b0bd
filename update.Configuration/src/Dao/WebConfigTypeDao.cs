/*
 * Reads web config types from one global table. The rows do not depend on config or vertical.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Lib.Contracts;

namespace update.Configuration.Dao {
    [Export(typeof(Contracts.IFindDao<WebConfigType>), Scope = "$transient"),
     Export(typeof(Contracts.IReadByIdDao<WebConfigType>), Scope = "$transient")]
    internal class WebConfigTypeDao : GlobalDaoBase<WebConfigType>, Contracts.IReadByIdDao<WebConfigType> {

        #region FindDao

        public override IEnumerable<WebConfigType> Find() {
            var writer = EntityWriterProvider.Default.CreateEntityWriter();

            EntityDataTools.Read<WebConfigType>(
                Connection.ExecuteQuery("SELECT * FROM portal_webconfig_type ORDER BY name ASC"), writer);

            return writer.GetRootCollectionOrEmpty<WebConfigType>();
        }

        #endregion

        #region ReadDao

        /// <summary>
        /// The config and vertical are not used. SingleOrDefault returns null when no row matches
        /// and throws when more than one row matches.
        /// </summary>
        public WebConfigType ReadById(IConfigAndVerticalId configAndVertical, int id) {
            var writer = EntityWriterProvider.Default.CreateEntityWriter();

            EntityDataTools.Read<WebConfigType>(
                Connection.ExecuteQuery("SELECT * FROM portal_webconfig_type WHERE webconfigtypeid = ?", id), writer);

            return writer.GetRootCollectionOrEmpty<WebConfigType>().SingleOrDefault();
        }

        #endregion
    }
}
