/*
 * Loads the attribute lists for one configuration, limited to vertical 0 or the given vertical.
 * Each list row is outer-joined to its attribute rows so lists without attributes still appear.
 * Oracle gets the (+) join syntax and other databases get an ANSI LEFT OUTER JOIN. EntityDataTools
 * then builds AttributeList entities keyed on the attributeid column, with AttributeListItem
 * entities read from the same rows, after a filter drops rows that repeat a list.
 */
namespace update.Configuration.Dao {
    using update.Configuration.Entities;
    using update.Configuration.Dao.Contracts;
    using update.Lib.Contracts;
    using update.Configuration.Data;
    using update.Configuration.Contracts;
    using update.Configuration.Security;
    using update.Lib;
    using update.Configuration.Contracts.Services;
    using update.Configuration.Lib;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using AttributeList = update.Configuration.Entities.AttributeList;

    [Export(typeof(IFindDao<AttributeList>), Scope = "$transient")]
    internal class AttributeListDao : SimpleDaoBase<AttributeList> {
        public override IEnumerable<AttributeList> Find(IConfigAndVerticalId configAndVertical) {
            // Oracle form: the (+) on portal_attribute makes it the optional side of the join.
            const string statement = "SELECT portal_attributelist.attributeid, portal_attributelist.tableid, portal_attributelist.name, portal_attribute.attrname, portal_attribute.attrvalue, configid" +
                " FROM portal_attributelist, portal_attribute" +
                " WHERE portal_attributelist.attributeid = portal_attribute.attributeid(+)" +
                " AND (verticalid = 0 OR verticalid = ?)" +
                " AND configid = ?" +
                " ORDER BY portal_attributelist.tableid, portal_attributelist.name, configid DESC";
            // Same columns, filters and order as the Oracle form, written as a standard left outer
            // join.
            const string statement2 = "SELECT portal_attributelist.attributeid, portal_attributelist.tableid, portal_attributelist.name, portal_attribute.attrname, portal_attribute.attrvalue, configid" +
                " FROM portal_attributelist" +
                " LEFT OUTER JOIN portal_attribute ON portal_attributelist.attributeid = portal_attribute.attributeid" +
                " WHERE (verticalid = 0 OR verticalid = ?)" +
                " AND configid = ?" +
                " ORDER BY portal_attributelist.tableid, portal_attributelist.name, configid DESC";
            // Both statements bind the vertical id first and the configuration id second, matching
            // the placeholder order.
            var attrList = Database.IsOracle ? Connection.ExecuteQuery(statement, configAndVertical.VerticalId, configAndVertical.ConfigId) :
                Connection.ExecuteQuery(statement2, configAndVertical.VerticalId, configAndVertical.ConfigId);

            var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();

            // A row is kept when it is the first, shares the previous row's attributeid (another
            // item of the same list), or differs from the previous row in tableid or name;
            // the sort on tableid, name, configid DESC makes the rows kept the first ones for each
            // list.
            Func<DataRow, DataRow, bool> filter = (row, previousRow) => previousRow == null ||
                                                                        Equals(previousRow[0], row[0]) ||
                                                                        !Equals(previousRow[1], row[1]) ||
                                                                        !Equals(previousRow[2], row[2]);

            // Only read the first occurence of a AttributeList
            EntityDataTools.Read(attrList, entityWriter, new EntityReaderInfo<AttributeList> {KeyColumn = 0, Filter = filter}, new EntityReaderInfo<AttributeListItem>());
            // Example: rows (5, T1, Colors), (5, T1, Colors), (9, T1, Colors) keep the first two,
            // since the second shares attributeid 5. The third is dropped because it has a new
            // attributeid with the same tableid and name.
            return entityWriter.GetRootCollectionOrEmpty<AttributeList>();
        }
    }
}
