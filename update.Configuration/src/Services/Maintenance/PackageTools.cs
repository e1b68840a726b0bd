/*
 * Reads, creates, updates and deletes package records in portal_package together with their
 * numbered unit rows in portal_package_unit, each public method opening its own database
 * connection. Reads match rows of the configuration's vertical or of vertical 0, and the
 * single-row lookups order by verticalid descending so a vertical-specific row wins over the
 * shared one. Raw row values become a Package through BuildPackage, and ReadPackageUnits then
 * fills its Units array in unitid order. Create, update and delete run inside a transaction that
 * is committed only after all statements have executed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Units;
using update.Lib.Extensions;


namespace update.Configuration.Services.Maintenance
{
	static class PackageTools
	{
		/// <summary>
		/// Returns null when no row matches. For vertical 5 with rows for vertical 5 and vertical
		/// 0, the DESC ordering puts the vertical 5 row first and only that row is used.
		/// </summary>
		public static Package ReadPackage(IConfiguration config, string packageName)
		{
			if (config == null) throw new ArgumentNullException("config");
			if (packageName == null) throw new ArgumentNullException("packageName");

			using (IDatabaseConnection connection = Database.OpenConnection(null))
			{
				DataTable table = connection.ExecuteQuery("SELECT packageid, description, source, imported, flags, configid FROM portal_package WHERE (verticalid = ? OR verticalid = 0) AND name = ? AND configid = ? ORDER BY verticalid DESC",
					config.Vertical, packageName, config.Id);
				if (table == null || table.Rows.Count <= 0)
				{
					return null;
				}

				DataRow row = table.Rows[0];

				// The name comes from the argument rather than the row, since the query already
				// matched it exactly.
				Package package = BuildPackage(config, Convert.ToInt32(row[0], CultureInfo.CurrentCulture), packageName, row[1], row[2], row[3], row[4], Convert.ToInt32(row[5], CultureInfo.CurrentCulture));

				return ReadPackageUnits(connection, package);
			}
		}

		/// <summary>
		/// Unlike the name overload, this does not filter by configid and has no ORDER BY, so which
		/// row is taken when several match depends on the database.
		/// </summary>
		public static Package ReadPackage(IConfiguration config, int packageId)
		{
			using (IDatabaseConnection connection = Database.OpenConnection(null))
			{
				DataTable table = connection.ExecuteQuery("SELECT name, description, source, imported, flags, configid FROM portal_package WHERE (verticalid = ? OR verticalid = 0) AND packageid = ?",
					config.Vertical, packageId);
				if (table == null || table.Rows.Count <= 0)
				{
					return null;
				}

				DataRow row = table.Rows[0];

				Package package = BuildPackage(config, packageId, row[0].ToString(), row[1], row[2], row[3], row[4], Convert.ToInt32(row[5], CultureInfo.CurrentCulture));

				return ReadPackageUnits(connection, package);
			}
		}

		/// <summary>
		/// Every matching row becomes a package. A name present for both the vertical and vertical
		/// 0 yields two entries, the vertical-specific one first because of the sort.
		/// </summary>
		public static IList<Package> ReadPackages(IConfiguration config, Boolean includePackageUnits)
		{
			using (IDatabaseConnection connection = Database.OpenConnection(null))
			{
				DataTable table = connection.ExecuteQuery("SELECT packageid, name, description, source, imported, flags, configid FROM portal_package WHERE (verticalid = ? OR verticalid = 0) AND configid = ? ORDER BY name, verticalid DESC",
					config.Vertical, config.Id);

				return ReadPackages(connection, includePackageUnits, config, table);
			}
		}
		/// <summary>
		/// Same as ReadPackages but without the configid filter, so packages of every configuration
		/// id in the vertical are returned.
		/// </summary>
		public static IList<Package> ReadPackagesConfigurationIndependent(IConfiguration config, Boolean includePackageUnits)
		{
			using (IDatabaseConnection connection = Database.OpenConnection(null))
			{
				DataTable table = connection.ExecuteQuery("SELECT packageid, name, description, source, imported, flags, configid FROM portal_package WHERE (verticalid = ? OR verticalid = 0) ORDER BY name, verticalid DESC",
					config.Vertical);

				return ReadPackages(connection, includePackageUnits, config, table);
			}
		}

		/// <summary>
		/// The duplicate check compares verticalId exactly, so a same-named package stored under
		/// vertical 0 does not block creation. The generated id is written back to UnitId, and the
		/// units' existing UnitNr values are overwritten.
		/// </summary>
		public static void CreatePackage(IConfiguration config, Package package)
		{
			if (config == null) throw new ArgumentNullException("config");
			if (package == null) throw new ArgumentNullException("package");
			if (package.UnitName == null)
			{
				throw new ArgumentException("Property 'UnitName' must not be null when creating a new package!", "package");
			}
			using (IDatabaseConnection connection = Database.OpenConnection(null))
			using (IDatabaseTransaction transaction = connection.BeginTransaction())
			{
				object recordCount = connection.ExecuteQueryScalar("select count (*) from portal_package where verticalId = ? and configid = ? and name = ?",
					config.Vertical, config.Id, package.UnitName);
				if (recordCount != null && recordCount != DBNull.Value && ((Int32)recordCount) > 0)
				{
					throw new ArgumentException(String.Format(CultureInfo.InvariantCulture,
						"Failed to create a new package. A package named '{0}' already exists in configuration '{1}' !",
						package.UnitName, config),
						"package");
				}

				// portal_package record
				Int32 packageId = connection.ExecuteIdentityInsert("portal_package", "packageid", "name, description, source, imported, flags, configid, verticalid",
					"VALUES (", "?,?,?,?,?,?,?)", package.UnitName, ToObject(package.Description), ToObject(package.Source), package.Imported, package.Flags, package.ConfigurationId, config.Vertical);
				// write back unique identifier
				package.UnitId = packageId;

				// portal_package_unit records
				if (package.Units != null && package.Units.Length > 0)
				{
					// reset package unit numbering
					int unitNr = 1;
					// Numbering follows array order: three units get UnitNr 1, 2 and 3, whatever
					// they held before.
					foreach (PackageUnit packageUnit in package.Units)
					{
						packageUnit.UnitNr = unitNr++;
						WritePackageUnit(connection, packageId, packageUnit);
					}
				}

				// Reached only when the package insert and every unit insert succeeded.
				transaction.Commit();
			}
		}

		/// <summary>
		/// Only the columns listed are changed; configid and verticalid keep their stored values. A
		/// UnitId of 0 passes the check.
		/// </summary>
		public static void UpdatePackage(Package package, Boolean updatePackageUnits)
		{
			if (package == null) throw new ArgumentNullException("package");
			if (package.UnitId < 0)
			{
				throw new ArgumentException("Property 'UnitId' must be >=0 when updating an existing package!", "package");
			}
			using (IDatabaseConnection connection = Database.OpenConnection(null))
			using (IDatabaseTransaction transaction = connection.BeginTransaction())
			{
				// portal_package record
				connection.ExecuteStatement(
					"UPDATE portal_package SET name = ?, description = ?, source = ?, imported = ?, flags = ? WHERE packageid = ?",
					package.UnitName, ToObject(package.Description), ToObject(package.Source), package.Imported, package.Flags, package.UnitId);

				// When false, stored unit rows stay as they are even if package.Units was changed.
				// When true, all rows are deleted and rebuilt, so a null or empty Units array
				// leaves the package with no unit rows.
				if (updatePackageUnits)
				{
					// remove all package unit records 
					connection.ExecuteStatement(
						"DELETE FROM portal_package_unit WHERE packageid = ?",
						package.UnitId);

					// recreate portal_package_unit records for given package
					if (package.Units != null && package.Units.Length > 0)
					{
						// reset package unit numbering
						int unitNr = 1;
						foreach (PackageUnit packageUnit in package.Units)
						{
							packageUnit.UnitNr = unitNr++;
							WritePackageUnit(connection, package.UnitId, packageUnit);
						}
					}
				}

				transaction.Commit();
			}
		}

		/// <summary>
		/// Unit rows are removed before the package row they belong to. Returns true even when no
		/// row had that id.
		/// </summary>
		public static Boolean DeletePackage(Int32 packageId)
		{
			if (packageId < 0)
			{
				throw new ArgumentException("Argument 'packageId' must be >=0 when deleting a package!", "packageId");
			}
			using (IDatabaseConnection connection = Database.OpenConnection(null))
			using (IDatabaseTransaction transaction = connection.BeginTransaction())
			{
				// portal_package_unit records
				connection.ExecuteStatement("DELETE FROM portal_package_unit WHERE packageid = ?",
					packageId);

				// portal_package record
				connection.ExecuteStatement("DELETE FROM portal_package WHERE packageid = ?",
					packageId);

				transaction.Commit();
			}
			return true;
		}

		/// <summary>
		/// Returns -1 when nothing matches. A vertical-specific row is preferred over a vertical 0
		/// row because of the descending sort.
		/// </summary>
		public static int GetPackageId(IConfiguration config, string packageName)
		{
			using (IDatabaseConnection connection = Database.OpenConnection(null))
			{
				DataTable table = connection.ExecuteQuery("SELECT packageid FROM portal_package WHERE (verticalid = 0 OR verticalid = ?) AND configid = ? AND name = ? ORDER BY verticalid DESC",
					config.Vertical, config.Id, packageName);
				if (table.Rows.Count > 0)
				{
					return Convert.ToInt32(table.Rows[0][0], CultureInfo.CurrentCulture);
				}
				return -1;
			}
		}

		public static void AddToPackage(Int32 packageId, PackageUnit packageUnit, Package package)
		{
			using (IDatabaseConnection connection = Database.OpenConnection(null))
			using (IDatabaseTransaction transaction = connection.BeginTransaction())
			{

				// MAX over no rows yields one row holding NULL, which the DBNull branch maps to
				// UnitNr 1.
				DataTable existingPackage = connection.ExecuteQuery("SELECT max(unitid) FROM portal_package_unit WHERE packageid = ?", packageId);

				if (existingPackage.Rows.Count > 0)
				{
					if (existingPackage.Rows[0][0] == DBNull.Value)
					{
						packageUnit.UnitNr = 1;
					}
					else
					{
						// Appends after the highest stored number: existing unit ids 1, 2 and 5
						// give the new unit 6.
						packageUnit.UnitNr = Convert.ToInt32(existingPackage.Rows[0][0], CultureInfo.CurrentCulture) + 1;
					}
				}
				else
				{
					packageUnit.UnitNr = 1;
				}
				WritePackageUnit(connection, packageId, packageUnit);
				// The optional package is only updated in memory to mirror the inserted row;
				// packageId is not compared with its UnitId.
				if (package != null)
				{
					if (package.Units != null)
					{
						package.Units = package.Units.Add(packageUnit);
					}
					else
					{
						package.Units = new PackageUnit[] { packageUnit };
					}
				}
				transaction.Commit();
			}
		}

		/// <summary>
		/// Turns both null and empty strings into null so the column is stored as NULL rather than
		/// an empty string.
		/// </summary>
		private static object ToObject(String objectName)
		{
			if (!String.IsNullOrEmpty(objectName))
			{
				return objectName;
			}
			return null;
		}

		/// <summary>
		/// The unit type is stored as the enum member name from ToString; ToUnitType turns it back
		/// when reading. Empty subname and description are stored as NULL.
		/// </summary>
		private static void WritePackageUnit(IDatabaseConnection connection, Int32 packageId, PackageUnit packageUnit)
		{
			connection.ExecuteStatement("INSERT INTO portal_package_unit (packageid, unitid, unittype, name, subname, import, export, flags, description) VALUES (?,?,?,?,?,?,?,?,?)",
				packageId, packageUnit.UnitNr, packageUnit.UnitType.ToString(),
				packageUnit.UnitName, String.IsNullOrEmpty(packageUnit.UnitSubName) ? null : packageUnit.UnitSubName,
				packageUnit.Import, packageUnit.Export, packageUnit.Flags,
				String.IsNullOrEmpty(packageUnit.Description) ? null : packageUnit.Description);
		}

		/// <summary>
		/// Expects the column order packageid, name, description, source, imported, flags,
		/// configid, which both public callers select.
		/// </summary>
		private static IList<Package> ReadPackages(IDatabaseConnection connection, Boolean includePackageUnits, IConfiguration config, DataTable table)
		{
			List<Package> packages = new List<Package>();

			foreach (DataRow row in table.Rows)
			{
				Package package = BuildPackage(config, Convert.ToInt32(row[0], CultureInfo.CurrentCulture), row[1].ToString(), row[2], row[3], row[4], row[5], Convert.ToInt32(row[6], CultureInfo.CurrentCulture));

				if (includePackageUnits)
				{
					ReadPackageUnits(connection, package);
				}
				packages.Add(package);
			}
			return packages;
		}

		/// <summary>
		/// Rows are ordered by unitid so the array follows the stored numbering. With no rows,
		/// Units is not assigned and keeps whatever the package already held. Returns the same
		/// package so callers can return it directly.
		/// </summary>
		private static Package ReadPackageUnits(IDatabaseConnection connection, Package package)
		{
			DataTable table = connection.ExecuteQuery(
				"SELECT unitid, unittype, name, subname, import, export, flags, description FROM portal_package_unit WHERE packageid = ? ORDER BY unitid",
				package.UnitId);

			Int32 numUnits = table.Rows.Count;
			if (numUnits <= 0)
			{
				return package;
			}
			package.Units = new PackageUnit[numUnits];
			Int32 index = 0;
			foreach (DataRow row2 in table.Rows)
			{
				String unitTypeText = row2[1].ToString();
				PackageUnit packageUnit = new PackageUnit
				{
					UnitNr = Convert.ToInt32(row2[0], CultureInfo.CurrentCulture),
					UnitType = ToUnitType(unitTypeText),
					UnitName = row2[2].ToString()
				};
				// A NULL column leaves the PackageUnit property at its default.
				if (row2[3] != DBNull.Value)
				{
					packageUnit.UnitSubName = row2[3].ToString();
				}
				if (row2[4] != DBNull.Value)
				{
					packageUnit.Import = Convert.ToInt32(row2[4], CultureInfo.CurrentCulture);
				}
				if (row2[5] != DBNull.Value)
				{
					packageUnit.Export = Convert.ToInt32(row2[5], CultureInfo.CurrentCulture);
				}
				if (row2[6] != DBNull.Value)
				{
					packageUnit.Flags = Convert.ToInt32(row2[6], CultureInfo.CurrentCulture);
				}
				if (row2[7] != DBNull.Value)
				{
					packageUnit.Description = row2[7].ToString();
				}

				package.Units[index++] = packageUnit;
			}
			return package;
		}

		/// <summary>
		/// Three stored spellings lack the enum's "Unit" prefix and are mapped explicitly. Any
		/// other text goes to Enum.Parse, which is case-sensitive and throws ArgumentException for
		/// an unknown name.
		/// </summary>
		private static UnitType ToUnitType(String unitTypeText)
		{
			if (String.CompareOrdinal(unitTypeText, "DirectButton") == 0)
			{
				return UnitType.UnitDirectButton;
			}
			if (String.CompareOrdinal(unitTypeText, "GenericControl") == 0)
			{
				return UnitType.UnitGenericControl;
			}
			if (String.CompareOrdinal(unitTypeText, "FieldConfig") == 0)
			{
				return UnitType.UnitFieldConfig;
			}
			return (UnitType)Enum.Parse(typeof(UnitType), unitTypeText); ;
		}

		private static Package BuildPackage(IConfiguration config, Int32 id, String name, object description, object source, object imported, object flags, Int32 configId)
		{
			Package package = new Package();
			// The cast requires the concrete Configuration type; any other IConfiguration
			// implementation throws InvalidCastException here.
			Configuration configuration = (Configuration)config;
			UnitTools.Init(package, configuration, UnitType.UnitPackage, id, name, null, configId);
			package.UnitName = name;

			// DBNull values leave the corresponding property at its default, so missing columns in
			// the row do not overwrite anything.
			if (description != DBNull.Value)
			{
				package.Description = description.ToString();
			}
			if (flags != DBNull.Value)
			{
				package.Flags = Convert.ToInt32(flags, CultureInfo.CurrentCulture);
			}
			if (source != DBNull.Value)
			{
				package.Source = source.ToString();
			}
			if (imported != DBNull.Value)
			{
				package.Imported = Convert.ToInt32(imported, CultureInfo.CurrentCulture);
			}

			return package;
		}
	}
}
