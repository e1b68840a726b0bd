/*
 * Exposes package operations to the designer client as channel methods: listing and reading
 * packages, creating, saving, deleting and taking ownership of them, and keeping the session's
 * list of one-click package ids. Methods that touch data open their own database connection and
 * create a PackageDao, or a ConfigUnitDao, on it. They stream results through the IChannelWriter
 * as nested elements and arrays. Most queries are scoped to the session's configuration and
 * vertical through BuildConfigAndVertical. Session.OneClickPackages is shared state:
 * TogglePackageAsOneClick fills and empties it, and the unit-membership, load and add/remove
 * methods read it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Web.Base.Contracts.Channels;
using update.Configuration.Dao;
using update.Lib.Logging;
using Package = update.Configuration.Entities.Package;

namespace update.Configuration.Designer.Channels
{
    /// <summary>
    /// Access to Package is demanded for the whole channel, and the methods that change data carry
    /// their own Modify, Create or Delete demand.
    /// </summary>
    [Channel]
    [DemandAccess(typeof(Package))]
    public class PackageChannel : Channel
    {
        /// <summary>
        /// Reports which of the session's one-click packages contain the unit described by
        /// packageContext or its parent unit. Nothing is written, not even the wrapper element,
        /// when the session has no one-click packages or the context belongs to a different
        /// configuration than the session.
        /// </summary>
        [ChannelMethod]
        internal void GetOneClickPackagesForUnit(IChannelWriter writer, PackageContext packageContext)
        {
            if (Session.OneClickPackages.Count == 0 || packageContext.ConfigId != Session.ConfigId)
            {
                return;
            }

            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                PackageDao dao = CreateDao<PackageDao>(connection);

                // The ids are joined with invariant culture into one comma-separated string, so
                // {3, 17} becomes "3,17", and both FindUnitIds calls receive that string as the
                // candidate packages.
                string potentialOneClickPackages = string.Join(",", Session.OneClickPackages.Select(i => i.ToString(CultureInfo.InvariantCulture)).ToArray());

                IList<int> parentPackages = new List<int>();
                // The parent lookup runs only when a parent unit type is given, and it passes an
                // empty subname. Without a parent type, parentPackages stays empty and every
                // containedInParentUnit flag is false.
                if (!string.IsNullOrEmpty(packageContext.ParentUnitType))
                {
                    parentPackages = dao.FindUnitIds(potentialOneClickPackages, packageContext.ParentUnitType, packageContext.ParentName, string.Empty);
                }
                IList<int> packages = dao.FindUnitIds(potentialOneClickPackages, packageContext.UnitType.ToString(), packageContext.Name, packageContext.SubName);

                writer.WriteElementStart("unitOneClickPackages");
                // The loop walks the session list rather than the query results, so output follows
                // session order and lists only packages holding the unit or its parent. Example:
                // with session {3, 17}, the parent found in 3 and the unit found in 17, element
                // "3" gets containedInParentUnit true and containedInUnit false, and "17" gets the
                // reverse.
                foreach (int package in Session.OneClickPackages)
                {
                    if (parentPackages.Contains(package) || packages.Contains(package))
                    {
                        writer.WriteElementStart(package.ToString(CultureInfo.InvariantCulture));
                        writer.Write("containedInParentUnit", parentPackages.Contains(package));
                        writer.Write("containedInUnit", packages.Contains(package));
                        writer.WriteElementEnd();
                    }
                }
                writer.WriteElementEnd();
            }
        }

        /// <summary>
        /// The OneClickPackages element is written in every case. It stays empty when the session
        /// list is empty or the DAO returns null, and otherwise holds one child per package, keyed
        /// by its id.
        /// </summary>
        [ChannelMethod]
        internal void LoadCurrentOneClickPackages(IChannelWriter writer)
        {
            writer.WriteElementStart("OneClickPackages");
            if (Session.OneClickPackages.Count > 0)
            {
                using (IDatabaseConnection connection = Database.OpenConnection())
                {
                    PackageDao dao = CreateDao<PackageDao>(connection);
                    IEnumerable<Package> packages = dao.FindOneClickPackages(Session.OneClickPackages, BuildConfigAndVertical(-1));
                    if (null != packages)
                    {
                        foreach (var item in packages)
                        {
                            writer.WriteElementStart(item.Id.ToString(CultureInfo.InvariantCulture));
                            writer.Write("packageId", item.Id);
                            writer.Write("name", item.Name);
                            writer.Write("description", item.Description);
                            writer.Write("source", item.SourceConfigurationName);
                            writer.Write("imported", item.IsImported);
                            writer.WriteElementEnd();
                        }
                    }
                }
            }
            writer.WriteElementEnd();
        }

        [ChannelMethod]
        [DemandAccess(typeof(Package), EntityAccessType.Modify)]
        internal void AddUnitToPackage(IChannelWriter writer, PackageContext packageContext, int packageId)
        {
            // Only packages currently toggled as one-click in the session may gain units here. Any
            // other id is logged and rejected with an ArgumentException before a connection is
            // opened.
            if (!Session.OneClickPackages.Contains(packageId))
            {
                Log.Current.Error(LogFacilities.Channels, "Received a request for a packageId which is not in the current OneClick packages!");
                throw new ArgumentException("Received a request for a packageId which is not in the current OneClick packages!");
            }

            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                var dao = CreateDao<PackageDao>(connection);
                
                // The new unit gets an empty description and an export value of 1, and the package
                // id is echoed back to the caller.
                dao.CreateUnit(packageContext.Name, packageContext.SubName, packageContext.UnitType, string.Empty, 1, packageId);
            }
            writer.Write("packageId", packageId);
        }

        [ChannelMethod]
        [DemandAccess(typeof(Package), EntityAccessType.Modify)]
        internal void RemoveUnitFromPackage(IChannelWriter writer, PackageContext packageContext, int packageId)
        {
            // This uses the same one-click guard as AddUnitToPackage.
            if (!Session.OneClickPackages.Contains(packageId))
            {
                Log.Current.Error(LogFacilities.Channels, "Received a request for a packageId which is not in the current OneClick packages!");
                throw new ArgumentException("Received a request for a packageId which is not in the current OneClick packages!");
            }

            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                var dao = CreateDao<PackageDao>(connection);

                // The unit is deleted by its type, name and subname within the package, not by
                // unit number as SavePackage does.
                dao.DeleteUnit(packageId, packageContext.UnitType.ToString(), packageContext.Name, packageContext.SubName);
            }
            writer.Write("packageId", packageId);
        }

        /// <summary>
        /// The package element is written even when ReadById returns null; in that case it stays
        /// empty. The package is read by id alone, while its units are read through the session's
        /// configuration and vertical.
        /// </summary>
        [ChannelMethod]
        internal void GetPackage(IChannelWriter writer, int packageId)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                writer.WriteElementStart("package");
                var dao = CreateDao<PackageDao>(connection);
                var package = dao.ReadById(packageId);
                if (package != null)
                {
                    writer.Write("name", package.Name);
                    writer.Write("importedFlag", package.IsImported);
                    writer.Write("description", package.Description);
                    writer.Write("source", package.SourceConfigurationName);
                    writer.Write("flags", package.Flag);
                    writer.Write("textPrefix", package.TextGroupNamePrefix);
                    writer.Write("verticalId", package.VerticalId);
                    writer.Write("id", packageId);
                    IEnumerable<PortalPackageUnit> units = dao.FindUnitsForPackage(packageId, BuildConfigAndVertical(-1));
                    writer.WriteElementStart("units");
                    if (units != null)
                    {
                        foreach (var item in units)
                        {
                            writer.WriteElementStart(item.PackageUnitId.ToString(CultureInfo.InvariantCulture));
                            writer.Write("unitId", item.PackageUnitId);
                            writer.Write("unitType", item.UnitType);
                            writer.Write("name", item.Name);
                            writer.Write("subname", item.SubName);
                            writer.Write("importedFlag", item.Import);
                            writer.Write("exportFlag", item.Export);
                            writer.Write("flags", item.Flags);
                            writer.Write("description", item.Description);
                            writer.Write("originId", item.OriginId);
                            writer.WriteElementEnd();
                        }
                    }
                    writer.WriteElementEnd();
                }
                writer.WriteElementEnd();

                // The unitTypes array is written whether or not the package was found. It lists
                // every unit type whose Packages flag is set, using the type's name as both the
                // key and the value.
                writer.WriteArrayStart("unitTypes");
                foreach (var unitType in Units.UnitTypes.Where(ut => ut.Packages))
                {
                    var unit = unitType.UnitType.ToString();
                    writer.WriteElementStart(unit);
                    writer.Write("name", unit);
                    writer.WriteElementEnd();
                }
                writer.WriteArrayEnd();
            }
        }
        [ChannelMethod]
        internal void GetPackages(IChannelWriter writer)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                var dao = CreateDao<PackageDao>(connection);
                // Packages are listed for the session's configuration and vertical. An empty array
                // is written when the DAO returns null.
                var packages = dao.Find(BuildConfigAndVertical(-1));
                writer.WriteArrayStart("packages");
                if (packages != null)
                {
                    foreach (var item in packages)
                    {
                        writer.WriteElementStart(item.Id.ToString(CultureInfo.InvariantCulture));
                        writer.Write("packageId", item.Id);
                        writer.Write("name", item.Name);
                        writer.Write("description", item.Description);
                        writer.Write("source", item.SourceConfigurationName);
                        writer.Write("importedFlag", item.IsImported);
                        writer.Write("verticalId", item.VerticalId);
                        // inOneClick is not stored with the package. It is computed from the
                        // session list each time.
                        writer.Write("inOneClick", Session.OneClickPackages.Contains(item.Id));
                        writer.WriteElementEnd();
                    }
                }
                writer.WriteArrayEnd();
            }
        }

        [ChannelMethod]
        internal void TogglePackageAsOneClick(string packageId, bool isOneClick)
        {
            // The id arrives as a string and is parsed with the current culture, so non-numeric
            // input throws before the session list is touched.
            var id = int.Parse(packageId, CultureInfo.CurrentCulture);
            if (isOneClick)
            {
                // Adding checks membership first, so the session list holds each id at most once.
                if (!Session.OneClickPackages.Contains(id))
                {
                    Session.OneClickPackages.Add(id);
                }
            }
            else
            {
                Session.OneClickPackages.Remove(id);
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(Package), EntityAccessType.Create)]
        internal void CreateNewPackage(IChannelWriter writer, string packageName, int copyFrom)
        {
            // A null or empty name throws. A name already used in the session's configuration and
            // vertical also throws, so names stay unique there. copyFrom is passed straight to the
            // DAO, and the id of the new package is written back.
            if (!string.IsNullOrEmpty(packageName))
            {
                using (IDatabaseConnection connection = Database.OpenConnection())
                {
                    var dao = CreateDao<PackageDao>(connection);
                    if (!dao.Exists(packageName, BuildConfigAndVertical(-1)))
                    {
                        var newPackageId = dao.Create(packageName, copyFrom, BuildConfigAndVertical(-1));
                        writer.Write("newPackageId", newPackageId);
                    }
                    else
                    {
                        throw new ArgumentException("A package with the same name already exists in this configuration and vertical!");
                    }
                }
            }
            else
            {
                throw new ArgumentException("No package name received!");
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(Package), EntityAccessType.Delete)]
        internal void DeletePackage(int packageId)
        {
            // Only negative ids are rejected; zero reaches the DAO.
            if (packageId < 0)
            {
                throw new ArgumentException("Invalid package id!");
            }
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                var dao = CreateDao<PackageDao>(connection);

                dao.Delete(packageId, BuildConfigAndVertical(-1));
            }
        }

        /// <summary>
        /// The shape the client sends to SavePackage: header fields plus the units, each carrying
        /// its own new, removed and modified flags.
        /// </summary>
        internal class PackageModel
        {
            public string Name { get; set; }

            public string Description { get; set; }

            public int PackageId { get; set; }

            public string TextPrefix { get; set; }

            public PackageUnit[] Units { get; set; }
        }

        [ChannelMethod]
        [DemandAccess(typeof(Package), EntityAccessType.Modify)]
        internal void SavePackage(PackageModel modifiedPackage)
        {
            if (modifiedPackage == null)
            {
                throw new ArgumentNullException("modifiedPackage");
            }

            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                var dao = CreateDao<PackageDao>(connection);
                // The header update and all unit changes run in one transaction, and Commit is
                // reached only if every DAO call before it succeeds.
                using (var transaction = connection.BeginTransaction())
                {
                    dao.Update(modifiedPackage.Name, modifiedPackage.Description, modifiedPackage.TextPrefix, modifiedPackage.PackageId);
                    foreach (var packageUnit in modifiedPackage.Units)
                    {
                        // The branch order decides what happens to each unit. A removed existing
                        // unit is deleted, a new unit that was not removed is created, and a
                        // modified existing unit is updated. A unit both new and removed, or one
                        // with UnitNr of zero or less that is only removed, makes no DAO call.
                        // Removal wins over modification.
                        if (packageUnit.IsRemoved && packageUnit.UnitNr > 0 && !packageUnit.IsNew)
                        {
                            dao.DeleteUnit(packageUnit.UnitNr, modifiedPackage.PackageId);
                        }
                        else if (packageUnit.IsNew && !packageUnit.IsRemoved)
                        {
                            dao.CreateUnit(packageUnit.UnitName, packageUnit.UnitSubName, packageUnit.UnitType, packageUnit.Description, packageUnit.Export, modifiedPackage.PackageId);
                        }
                        else if (packageUnit.IsModified && packageUnit.UnitNr > 0)
                        {
                            dao.UpdateUnit(packageUnit.UnitNr, modifiedPackage.PackageId, packageUnit.Description, packageUnit.Export, packageUnit.Import);
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// A configId of -1 means the session's configuration. If the DAO returns null, nothing at
        /// all is written.
        /// </summary>
        [ChannelMethod]
        internal void GetUnitsInConfigurationForUnitType(IChannelWriter writer, string unitType, int configId = -1)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                var dao = CreateDao<ConfigUnitDao>(connection);
                var units = dao.FindByType(BuildConfigAndVertical(configId), unitType);

                if (units == null)
                {
                    return;
                }

                // For unit types with subnames, consecutive rows with the same Name are grouped
                // under one parent element holding a subUnits array. Rows must arrive ordered by
                // Name, because a name that comes back after another one opens a second element.
                // Example: rows (A,x), (A,y), (B,z) give A containing x and y, then B containing
                // z.
                bool hasSubName = Units.HasSubName(unitType);
                string lastParent = string.Empty;
                var configUnits = units.ToArray();
                writer.WriteArrayStart("unitsInConfig");
                for (int i = 0; i < configUnits.Length; i++)
                {
                    var unit = configUnits[i];
                    if (hasSubName)
                    {
                        // The first row opens the first parent and sets lastParent. The comparison
                        // below then falls into the else branch, which writes that row's subunit.
                        if (i == 0)
                        {
                            writer.WriteElementStart(unit.Name);
                            writer.Write("name", unit.Name);
                            writer.Write("hasSubunits", true);
                            writer.WriteArrayStart("subUnits");
                            lastParent = unit.Name;
                        }
                        // A change of Name closes the open subUnits array and its parent, then
                        // opens the new parent and writes the current row as its first subunit.
                        if (lastParent != unit.Name)
                        {
                            writer.WriteArrayEnd();
                            writer.WriteElementEnd();

                            lastParent = unit.Name;
                            
                            writer.WriteElementStart(unit.Name);
                            writer.Write("name", unit.Name);
                            writer.Write("hasSubunits", true);
                            writer.WriteArrayStart("subUnits");
                            writer.WriteElementStart(unit.SubName);
                            writer.Write("subname", unit.SubName);
                            writer.Write("originId", unit.OriginId);
                            writer.Write("configId", unit.ConfigId);
                            writer.Write("verticalId", unit.VerticalId);
                            writer.WriteElementEnd();
                        }
                        else
                        {
                            writer.WriteElementStart(unit.SubName);
                            writer.Write("subname", unit.SubName);
                            writer.Write("originId", unit.OriginId);
                            writer.Write("configId", unit.ConfigId);
                            writer.Write("verticalId", unit.VerticalId);
                            writer.WriteElementEnd();
                        }
                        // The last row closes the group still open. With zero rows the loop never
                        // runs and no group is opened.
                        if (i == configUnits.Length - 1)
                        {
                            writer.WriteArrayEnd();
                            writer.WriteElementEnd();
                        }
                    }
                    else
                    {
                        writer.WriteElementStart(unit.Name);
                        writer.Write("name", unit.Name);
                        writer.Write("originId", unit.OriginId);
                        writer.Write("hasSubunits", false);
                        writer.Write("configId", unit.ConfigId);
                        writer.Write("verticalId", unit.VerticalId);
                        writer.WriteElementEnd();
                    }
                }
                writer.WriteArrayEnd();
                // The top-level hasSubunits flag is written after the array, so the client can
                // tell which of the two shapes it received.
                writer.Write("hasSubunits", hasSubName);

            }
        }
        
        [ChannelMethod]
        [DemandAccess(typeof(Package), EntityAccessType.Modify)]
        internal void TakeOwnershipOfPackage(int packageId)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                var dao = CreateDao<PackageDao>(connection);

                // Ownership is taken for the session's configuration and vertical.
                dao.TakeOwnership(packageId, BuildConfigAndVertical());
            }
        }
        
        /// <summary>
        /// -1 is the marker for the session's configuration, and the vertical always comes from the
        /// session. BuildConfigAndVertical(42) gives configuration 42 with the session's vertical,
        /// and BuildConfigAndVertical() gives the session's configuration.
        /// </summary>
        private ConfigAndVerticalId BuildConfigAndVertical(int configId = -1)
        {
            if (configId == -1)
            {
                configId = Session.ConfigId;
            }
            return new ConfigAndVerticalId() { ConfigId = configId, VerticalId = Session.VerticalId };
        }
    }
}
