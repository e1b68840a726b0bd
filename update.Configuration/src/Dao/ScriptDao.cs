using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Services;
using update.Lib.Contracts;
using Script = update.Configuration.Entities.Script;

namespace update.Configuration.Dao
{
    [Export(typeof (Contracts.IFindDao<Entities.Script>), Scope = ExportScope.Transient)]
    internal class ScriptDao : SimpleDaoBase<Script>
    {
        /// <summary>
        /// Vertical-specific rows sort before vertical 0 for each script name, and the filter keeps
        /// only the first row per name. A script defined for both verticals therefore resolves to
        /// the specific one.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Script> Find(
            IConfigAndVerticalId configAndVertical)
        {
            Entities.IEntityWriter writer = Entities.EntityWriterProvider.Default.CreateEntityWriter();
            Entities.EntityDataTools.Read<Script>(
                Connection.ExecuteQuery(
                    "SELECT scriptname, scriptfilename, display, flags FROM portal_controllerscripts WHERE configid = ? AND (verticalid = ? OR verticalid = 0) ORDER BY scriptname, verticalid DESC",
                    configAndVertical.ConfigId, configAndVertical.VerticalId), writer,
                (DataRow row, DataRow previousRow) => previousRow == null || !Equals(previousRow[0], row[0]));

            return writer.GetRootCollectionOrEmpty<Script>();
        }

        /// <summary>
        /// Unlike the other Find, this returns null, not an empty collection, when no rows match.
        /// </summary>
        public Entities.IEntityCollection<Script> Find(IConfigAndVerticalIdHierarchy hierarchy)
        {
            // The IN clause is concatenated directly before "AND" with no space, so the clause
            // text must end in a closing parenthesis for the SQL to parse.
            string sql = "SELECT * FROM portal_controllerscripts WHERE configid IN " + Data.Sql.InClause(hierarchy) +
                         "AND (verticalid = 0 OR verticalid = ?) ORDER BY scriptname, verticalid, configid desc, display asc";
            DataTable result = Connection.ExecuteQuery(sql, hierarchy.VerticalId);
            if (result.IsEmpty())
            {
                return null;
            }

            int nameColumn = result.ToColumnIndex("scriptname");
            int verticalColumn = result.ToColumnIndex("verticalid");

            // A row is kept when its name or its vertical differs from the previous row. Several
            // configurations with the same name and vertical collapse to the first, which is the
            // highest configid by the sort order. The same name under different verticals yields
            // separate entries.
            Func<DataRow, DataRow, bool> filter =
                (row, previousRow) =>
                    previousRow == null || !Equals(previousRow[verticalColumn], row[verticalColumn]) ||
                    !row[nameColumn].Equals(previousRow[nameColumn]);

            Entities.IEntityWriter writer = Entities.EntityWriterProvider.Default.CreateEntityWriter();
            Entities.EntityDataTools.Read(result, writer,
                new Entities.EntityReaderInfo<Entities.Script>
                {
                    Filter = filter
                });


            return writer.GetRootCollectionOrEmpty<Entities.Script>();
        }

        /// <summary>
        /// Reads the <see cref="Entities.Script"/> with the given id from the database.
        /// </summary>
        /// <param name="id">The identifying number of the script to read.</param>
        /// <returns>
        /// A <see cref="Entities.Script"/> which corresponds to the given id.
        /// </returns>
        public Entities.Script ReadById(int id)
        {
            // Returns null when the id does not exist, and otherwise the first entity read.
            DataTable result = Connection.ExecuteQuery(
                "select * from portal_controllerscripts where controllerscriptid = ? ", id);

            if (result.IsEmpty())
            {
                return null;
            }

            Entities.IEntityWriter writer = Entities.EntityWriterProvider.Default.CreateEntityWriter();
            Entities.EntityDataTools.Read(result, writer, new Entities.EntityReaderInfo<Entities.Script>());
            return writer.GetRootCollectionOrEmpty<Entities.Script>().First();
        }

        /// <summary>
        /// Deletes the <see cref="Entities.Script"/> with the given id from the database.
        /// </summary>
        /// <param name="id">The identifying number of the script to delete.</param>
        public void Delete(int id)
        {
            // The read and the delete share one transaction, so the permission check applies to
            // the row actually deleted. A missing id still commits and does nothing.
            using (IDatabaseTransaction transaction = Connection.BeginTransaction())
            {
                Entities.Script script = ReadById(id);
                if (script != null)
                {
                    Security.Permission.DemandDeleteAccess(script);
                    Connection.ExecuteStatement("DELETE FROM portal_controllerscripts WHERE controllerscriptid = ?",
                        id);
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Looks up the next <see cref="Entities.Script"/> up the hierarchy.
        /// </summary>
        /// <param name="hierarchy">The hierarchy to use when searching.</param>
        /// <param name="name">The name of the script to search for.</param>
        /// <returns>A <see cref="Entities.Script"/> if one is found or <c>null</c> otherwise.</returns>
        public Entities.Script ReadNextParent(IConfigAndVerticalIdHierarchy hierarchy, string name)
        {
            // The current configuration is excluded, so only ancestors are searched. The highest
            // configid comes first, and within it the vertical-specific row comes before vertical
            // 0.
            string sql = "select * from portal_controllerscripts where scriptname = ? and configid <> ? and configid in " + Data.Sql.InClause(hierarchy) + " and (verticalid = 0 or verticalid = ?) order by configid desc, verticalid desc";
            DataTable table = Connection.ExecuteQuery(sql, name, hierarchy.ConfigId, hierarchy.VerticalId);
            if (table.IsEmpty())
            {
                return null;
            }

            Entities.IEntityWriter writer = Entities.EntityWriterProvider.Default.CreateEntityWriter();
            Entities.EntityDataTools.Read(table, writer, new Entities.EntityReaderInfo<Entities.Script>());
            return writer.GetRootCollectionOrEmpty<Entities.Script>().First();
        }

        /// <summary>
        /// This lookup is limited to one configuration without walking up the hierarchy. If both a
        /// vertical-specific and a vertical 0 row exist, the vertical-specific one is returned.
        /// </summary>
        public Entities.Script ReadByName(IConfigAndVerticalId configAndVerticalId, string name)
        {
            DataTable table =
                Connection.ExecuteQuery(
                    "SELECT * FROM portal_controllerscripts WHERE scriptname = ? AND (verticalid = ? OR verticalid = 0) AND configid = ? ORDER BY verticalid DESC",
                    name, configAndVerticalId.VerticalId, configAndVerticalId.ConfigId);
            if (table.IsEmpty())
            {
                return null;
            }

            Entities.IEntityWriter writer = Entities.EntityWriterProvider.Default.CreateEntityWriter();
            Entities.EntityDataTools.Read(table, writer, new Entities.EntityReaderInfo<Entities.Script>());
            return writer.GetRootCollectionOrEmpty<Entities.Script>().First();
        }


        /// <summary>
        /// Copies the given ControllerScript from one <see cref="Entities.ConfigurationInfo"/> to another.
        /// </summary>
        /// <param name="id">The id of the script to copy.</param>
        /// <param name="configId">The id of the configuration to which to copy the script.</param>
        /// <returns>
        /// The identifying number of the copied <see cref="Entities.Script"/>.
        /// </returns>
        public int Copy(int id, int configId)
        {
            // Copying needs both copy rights on scripts and create rights on the target
            // configuration.
            Security.Permission.DemandCopyAccess(typeof (Entities.Script));
            Security.Permission.DemandCreateAccess(configId);

            // INSERT ... SELECT copies the source row and keeps its vertical, replacing only
            // configid. If the source id does not exist, no row is selected for insertion.
            return Connection.ExecuteIdentityInsert("portal_controllerscripts", "controllerscriptid",
                                                    "verticalid, configid, scriptname, scriptfilename, description, display, flags",
                                                    "SELECT ",
                                                    " verticalid, ?, scriptname, scriptfilename, description, display, flags FROM portal_controllerscripts WHERE controllerscriptid = ?",
                                                    configId, id);
        }

        public int Create(Script entity)
        {
            Security.Permission.DemandCreateAccess(entity);

            return Connection.ExecuteIdentityInsert("portal_controllerscripts", "controllerscriptid",
                                                    "scriptname, scriptfilename, display, verticalid, flags, configid",
                                                    " VALUES (", "?,?,?,?,?,?)",
                                                    entity.Name, entity.FileName, entity.DisplayOrder,
                                                    entity.VerticalId, entity.Flags, entity.ConfigId);
        }

        /// <summary>
        /// Name, vertical and configuration are not updated, so a script cannot be moved or renamed
        /// here.
        /// </summary>
        public void Update(Script entity)
        {
            Security.Permission.DemandUpdateAccess(entity);
            Connection.ExecuteStatement(
                "UPDATE portal_controllerscripts SET scriptfilename = ?, description = ?, display = ?, flags = ? WHERE controllerscriptid = ?",
                entity.FileName, entity.Description, entity.DisplayOrder, entity.Flags, entity.Id);
        }
    }
}
