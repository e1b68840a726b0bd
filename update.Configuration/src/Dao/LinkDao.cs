/*
 * Reads and deletes link definitions stored in portal_relationnames. The configuration lookup and
 * the lookup by relationnameid both go through FindWhere, which selects one fixed column list
 * under a caller-supplied WHERE clause. Delete reads the link first so its permission check can
 * see the entity.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Security;
using update.Lib.Contracts;
using Link = update.Configuration.Entities.Link;

namespace update.Configuration.Dao
{
    [Export(typeof(IFindDao<Link>), Scope = "$transient")]
    internal class LinkDao : SimpleDaoBase<Link>
    {
        public override IEnumerable<Link> Find(IConfigAndVerticalId configAndVertical)
        {
            // Matches both ids exactly, so unlike the info area lookup, rows with verticalid 0 are
            // not included.
            return FindWhere("configid = ? AND verticalid = ?", configAndVertical.ConfigId, configAndVertical.VerticalId);
        }

        public IEnumerable<Link> Find(IConfigAndVerticalIdHierarchy hierarchy)
        {
            return DaoTools.Find<Link>(this, hierarchy);
        }

        public Link ReadById(int id)
        {
            // Returns null when no row has this id, and the first row if several do.
            return FindWhere("relationnameid = ?", id).FirstOrDefault();
        }

        public void Delete(int id)
        {
            Link link = ReadById(id);
            // A missing id is a no-op, with no permission demand and no statement.
            if (link != null)
            {
                Permission.DemandDeleteAccess(link);
                const string sql = "DELETE FROM portal_relationnames WHERE relationnameid = ?";
                object[] parameters = new object[] { id };
                Connection.ExecuteQuery(sql, parameters);
            }
        }

        private IEnumerable<Link> FindWhere(string where, params object[] parameters)
        {
            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            const string sqlTemplate = "SELECT relationnameid, tableid, relatedtableid, linkid, textgroupid, textid, configid, verticalid " +
                                       "FROM portal_relationnames " +
                                       "WHERE {0}";
            // The WHERE text goes into the template unchanged, and its ? placeholders bind to the
            // parameters in order.
            string sql = string.Format(sqlTemplate, where);
            EntityDataTools.Read<Link>(Connection.ExecuteQuery(sql, parameters), writer);
            return writer.GetRootCollectionOrEmpty<Link>();
        }
    }
}
