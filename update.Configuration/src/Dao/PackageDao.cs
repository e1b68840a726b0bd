/*
 * Reads and maintains packages in portal_package and their unit lists in portal_package_unit,
 * scoped by configuration and vertical. Reads fill entities through EntityDataTools and an entity
 * writer, while writes are direct SQL with positional ? parameters. Delete and Create run in a
 * transaction; Update, TakeOwnership and the unit methods do not. Package-level checks demand
 * permission on the entity loaded by ReadById, whereas unit methods demand per-type permissions.
 * Unit ids are numbered per package, and CreateUnit assigns the next one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using update.Lib.Contracts;
using update.Lib;
using update.Configuration;
using update.Configuration.Entities;
using update.Configuration.Dao.Contracts;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Security;
using System.ServiceModel;
using update.Configuration.Differentiator;
using update.Configuration.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Package = update.Configuration.Entities.Package;

namespace update.Configuration.Dao
{
    internal class PackageDao : SimpleDaoBase<Package>
    {

        /// <summary>
        /// Reads one package with its configuration and vertical, which the permission checks and
        /// Delete's configuration check rely on; an unknown id gives null.
        /// </summary>
        public Package ReadById(int id)
        {
            DataTable table = Connection.ExecuteQuery(
                    @"SELECT name, imported, description, source, flags, textgroupnameprefix, verticalid, configid 
                        FROM portal_package 
                        WHERE packageid = ?",
                    id);
            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(table, writer, new EntityReaderInfo<Package> { KeyColumn = 0 });
            return writer.GetRootCollectionOrEmpty<Package>().FirstOrDefault();
        }

        /// <summary>
        /// Matches the vertical exactly, so unlike Exists it does not return packages stored with
        /// vertical 0.
        /// </summary>
        public override IEnumerable<Package> Find(IConfigAndVerticalId configAndVertical)
        {
            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(
                Connection.ExecuteQuery(
                                        @"SELECT packageid, name, description, source, imported, verticalid 
                        FROM portal_package 
                        WHERE configid = ? 
                        AND verticalid = ? 
                        ORDER BY name",
                                        configAndVertical.ConfigId,
                                        configAndVertical.VerticalId),
                writer,
                new EntityReaderInfo<Package> { KeyColumn = 0 });
            return writer.GetRootCollectionOrEmpty<Package>();
        }

        /// <summary>
        /// Lists a package's units, each joined to the configuration unit with the same type, name
        /// and subname, where two null subnames count as equal. originId is null when no
        /// configuration unit matches. Unmatched units are always kept, but a matched unit is kept
        /// only if its configuration unit sits in the given vertical or vertical 0. For example, a
        /// unit whose only match lies in vertical 5 is dropped when vertical 3 is asked for.
        /// </summary>
        public IEnumerable<PortalPackageUnit> FindUnitsForPackage(int id, IConfigAndVerticalId configAndVertical)
        {
            DataTable table =
                Connection.ExecuteQuery(
                    @"SELECT ppu.unitid, ppu.packageId, ppu.unittype, ppu.name, ppu.subname, ppu.import, ppu.export, ppu.flags, ppu.description, pc.Id as originId 
                        FROM portal_package_unit ppu 
                        LEFT OUTER JOIN portal_configunits as pc ON ppu.name = pc.name 
                        AND ppu.unitType = pc.unitType 
                        AND (ppu.subname = pc.subname OR (ppu.subname IS NULL AND pc.subname IS NULL))
                        AND pc.configId = ? 
                        WHERE packageid = ? 
                        AND ((pc.verticalid = ? OR pc.verticalid = 0) OR pc.Id is null) 
                        ORDER BY UnitType, name, subname",
                    configAndVertical.ConfigId,
                    id,
                    configAndVertical.VerticalId);
            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(table, writer, new EntityReaderInfo<PortalPackageUnit> { Key = 0 });
            return writer.GetRootCollectionOrEmpty<PortalPackageUnit>();
        }

        public IEnumerable<Package> FindOneClickPackages(IList<int> oneClickPackages, IConfigAndVerticalId configAndVertical)
        {
            // An empty list returns null rather than an empty sequence, and it never reaches the
            // query, where IN () would be invalid SQL.
            if (oneClickPackages.Count <= 0)
            {
                return null;
            }

            // The ids are ints formatted with the invariant culture, so only digits and an
            // optional minus sign are spliced into the IN list.
            DataTable table = Connection.ExecuteQuery(string.Format(CultureInfo.CurrentCulture,
                @"SELECT packageid, name, description, source, imported FROM portal_package WHERE configid = ? AND verticalid = ? AND packageid IN ({0})", string.Join(@",", oneClickPackages.Select(i => i.ToString(CultureInfo.InvariantCulture)).ToArray())), configAndVertical.ConfigId, configAndVertical.VerticalId);
            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(table, writer, new EntityReaderInfo<Package> { KeyColumn = 0 });
            return writer.GetRootCollectionOrEmpty<Package>();
        }

        /// <summary>
        /// When config is given, the package must belong to that configuration or the call throws.
        /// Units are deleted before the package row. If the id is unknown, the transaction is
        /// disposed without a commit.
        /// </summary>
        public void Delete(int id, IConfigId config = null)
        {
            using (IDatabaseTransaction transaction = Connection.BeginTransaction())
            {
                Package package = ReadById(id);
                if (package != null)
                {
                    Permission.DemandDeleteAccess(package);

                    if(config != null && package.ConfigId != config.ConfigId)
                    {
                        throw new InvalidOperationException("You are not allowed to delete a package that is not in your configuration");
                    }

                    Connection.ExecuteStatement("DELETE FROM portal_package_unit WHERE packageId = ?", id);
                    Connection.ExecuteStatement("DELETE FROM portal_package WHERE packageId = ?", id);

                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Changes only the name, description and text group prefix, without a transaction; an
        /// unknown id does nothing.
        /// </summary>
        public void Update(string name, string description, string textPrefix, int id)
        {
            Package package = ReadById(id);
            if (package != null)
            {
                Permission.DemandUpdateAccess(package);

                Connection.ExecuteStatement(
                    @"UPDATE portal_package 
                        SET name = ?, 
                        description = ?, 
                        textgroupnameprefix = ?
                        WHERE packageId = ?",
                    name,
                    description,
                    textPrefix,
                    id);
            }
        }

        /// <summary>
        /// Counts packages with this name in the configuration whose vertical matches or is 0, so
        /// any match in either counts as existing.
        /// </summary>
        public bool Exists(string packageName, IConfigAndVerticalId configAndVertical)
        {
            return (int) Connection.ExecuteQueryScalar(
                @"SELECT COUNT(*) 
                    FROM portal_package 
                    WHERE configId = ? 
                    AND (verticalId = ? OR verticalId = 0) 
                    AND name = ?",
                configAndVertical.ConfigId,
                configAndVertical.VerticalId,
                packageName) > 0;
        }

        /// <summary>
        /// Creates a package whose source is the name of the target configuration and whose
        /// imported flag is 0. A copyFrom of 0 or more copies that package's description and flags
        /// and all its units with import reset to 0. Only a negative copyFrom creates an empty
        /// package. Returns the new package id.
        /// </summary>
        public int Create(string packageName, int copyFrom, IConfigAndVerticalId configAndVertical)
        {
            Permission.DemandCreateAccess(typeof(Package));
            Permission.DemandCreateAccess(configAndVertical);

            string source = (string) Connection.ExecuteQueryScalar("SELECT name FROM portal_config WHERE configId = ? ",
                                                                    configAndVertical.ConfigId);
            int packageId;

            using (IDatabaseTransaction transaction = Connection.BeginTransaction())
            {
                if (copyFrom >= 0)
                {
                    packageId = Connection.ExecuteIdentityInsert("portal_package", "packageid",
                                                                 "name, source, imported, description, flags, verticalid, configid",
                                                                 @" SELECT ", @"?, ?, 0, description, flags, ?, ? FROM portal_package WHERE packageId = ?",
                                                                 packageName, source, configAndVertical.VerticalId,
                                                                 configAndVertical.ConfigId, copyFrom);

                    Connection.ExecuteStatement(
                        @"INSERT INTO portal_package_unit (packageid, unitid, unittype, name, subname, import, export, flags, description) SELECT ?, unitid, unittype, name, subname, 0, export, flags, description FROM portal_package_unit WHERE packageid = ?", packageId, copyFrom);
                }
                else
                {
                    packageId = Connection.ExecuteIdentityInsert("portal_package", "packageid",
                                                                 " name, source, imported, configid, verticalid",
                                                                 " VALUES (",
                                                                 @"?,?,0,?,?)",
                                                                 packageName,
                                                                 source,
                                                                 configAndVertical.ConfigId,
                                                                 configAndVertical.VerticalId);
                }
                
                transaction.Commit();
            }
            return packageId;
        }

        /// <summary>
        /// Marks the package as not imported and sets its source to the name of the given
        /// configuration.
        /// </summary>
        public void TakeOwnership(int id, IConfigId config)
        {
            Package package = ReadById(id);
            if (package != null)
            {
                Permission.DemandUpdateAccess(package);

                var source = (string)Connection.ExecuteQueryScalar("SELECT name FROM portal_config WHERE configId = ? ", config.ConfigId);
                string sql = @"UPDATE portal_package SET imported = 0, source = ? WHERE packageId = ? ";
                Connection.ExecuteStatement(sql, source, id);
            }

        }

        /// <summary>
        /// Removes one unit, identified by its unit id within the package.
        /// </summary>
        public void DeleteUnit(int unitNr, int packageId)
        {
            Permission.DemandUpdateAccess(typeof(Package));
            Permission.DemandDeleteAccess(typeof(PackageUnit));

            Connection.ExecuteStatement("DELETE FROM portal_package_unit WHERE unitId = ? AND packageId = ?", unitNr, packageId);
        }

        /// <summary>
        /// Sets description, export and import on one unit, identified by its unit id within the
        /// package.
        /// </summary>
        public void UpdateUnit(int unitNr, int packageId, string description, int export, int import)
        {
            Permission.DemandUpdateAccess(typeof(Package));
            Permission.DemandUpdateAccess(typeof(PackageUnit));

            Connection.ExecuteStatement(
                                        @"UPDATE portal_package_unit 
                        SET description = ?, 
                        export = ?, 
                        import = ?
                        WHERE unitId = ? AND packageId = ?",
                                        description,
                                        export,
                                        import,
                                        unitNr,
                                        packageId);
        }

        /// <summary>
        /// Adds a unit to a package unless one with the same type, name and subname already exists
        /// there, in which case it returns without writing. A null or empty subName is treated as
        /// SQL NULL in both the check and the insert.
        /// </summary>
        public void CreateUnit(String name, String subName, UnitType unitType, String description, int export, int packageId)
        {
            Permission.DemandUpdateAccess(typeof(Package));
            Permission.DemandCreateAccess(typeof(PackageUnit));

            //test if unit with this type,name,subname are unique, if it is not then delete the inserting.
            string sqlCount = @"SELECT COUNT(*) 
                                FROM PORTAL_PACKAGE_UNIT 
                                WHERE packageid = ? AND unittype = ? 
                                AND name = ? 
                                AND subname {0}";

            // The placeholder count must match the parameters: "is null" takes none, while "= ?"
            // needs subName added below.
            sqlCount = string.Format(CultureInfo.InvariantCulture, sqlCount, string.IsNullOrEmpty(subName) ? " is null" : " = ?");
            var param = new List<object>{packageId, unitType.ToString(), name};
            if (!string.IsNullOrEmpty(subName)) param.Add(subName);
            if ((int)Connection.ExecuteQueryScalar(sqlCount, param.ToArray()) > 0) return;

            int maxUnitId = 1;
            DataTable dtmax = Connection.ExecuteQuery("SELECT MAX (unitId) as unitid FROM PORTAL_PACKAGE_UNIT WHERE packageid = ?", packageId);
            // The new unit id is one above the package's highest; a package without units starts
            // at 1. Example: units 1, 2 and 5 give 6.
            if (dtmax != null && dtmax.Rows.Count > 0 && !dtmax.Rows[0].IsNull("unitid")) maxUnitId = ((int)dtmax.Rows[0]["unitid"]) + 1;

            param.Clear();
            param.Add(packageId);
            param.Add(maxUnitId);
            param.Add(unitType.ToString());
            param.Add(name);
            // An empty subName is stored as DBNull, so the "is null" duplicate check finds it
            // later.
            param.Add((string.IsNullOrEmpty(subName)) ? DBNull.Value : (object)subName);
            param.Add(description);
            param.Add(export);

            // Parameters follow the column list; import and flags are written as literal 0.
            Connection.ExecuteStatement(
                @"INSERT INTO PORTAL_PACKAGE_UNIT (packageid, unitid, unittype, name, subname, description, import, export, flags) 
                VALUES (?, ?, ?, ?, ?, ?, 0, ?, 0)",
                param.ToArray());
        }

        /// <summary>
        /// Deletes every unit of the package matching type, name and subname; unitType is passed as
        /// given, whereas CreateUnit stores the enum's ToString value.
        /// </summary>
        public void DeleteUnit(int packageId, string unitType, string name, string subName)
        {
            Permission.DemandUpdateAccess(typeof(Package));
            Permission.DemandDeleteAccess(typeof(PackageUnit));

            string sqlCount = @"DELETE FROM PORTAL_PACKAGE_UNIT 
                                WHERE packageid = ? 
                                AND unittype = ?
                                AND name = ?
                                AND subname {0}";

            sqlCount = string.Format(CultureInfo.InvariantCulture, sqlCount, string.IsNullOrEmpty(subName) ? " is null" : " = ?");
            var param = new List<object> { packageId, unitType, name };
            if (!string.IsNullOrEmpty(subName)) param.Add(subName);
            Connection.ExecuteStatement(sqlCount, param.ToArray());
        }

        /// <summary>
        /// Returns the ids of those packages in packageIds that contain a unit with this type, name
        /// and subname. packageIds is a comma-separated list whose parts that do not parse as
        /// integers are dropped; for example, "3, x,7" becomes "3,7". Only reformatted integers are
        /// joined into the SQL.
        /// </summary>
        public IList<int> FindUnitIds(string packageIds, string unitType, string name, string subName)
        {
            var safePackageIds = new List<string>();
            foreach (string part in (packageIds ?? string.Empty).Split(','))
            {
                int parsedId;
                if (int.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out parsedId))
                {
                    safePackageIds.Add(parsedId.ToString(CultureInfo.InvariantCulture));
                }
            }

            string sql = @"SELECT packageId 
                                FROM portal_package_unit 
                                WHERE packageId IN (" + string.Join(",", safePackageIds) + @") AND unittype = ? AND name = ? AND subname ";
            
            sql = string.IsNullOrEmpty(subName) ? sql + " is null" : sql + " = ?";

            
            DataTable table = Connection.ExecuteQuery(sql, 
                string.IsNullOrEmpty(subName) ? new object[] { unitType, name } : new object[] { unitType, name, subName });

            List<int> packageIdList = new List<int>();
            if (table != null)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    // packageId is read as an int from the first column of each row.
                    packageIdList.Add((int) table.Rows[i][0]);
                }
            }
            return packageIdList;
        }
    }
}
