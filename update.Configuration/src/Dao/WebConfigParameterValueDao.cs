/*
 * Reads and writes web config parameter values in portal_webconfig_value, keyed by name, config
 * and vertical. Name-based reads, updates and deletes match the vertical exactly, with no
 * vertical-0 fallback. The Find methods also return vertical-0 rows and collapse duplicates
 * through a row filter passed to the table reader. Writes demand permissions, then log history on
 * the shared Connection with the caller's history object as given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Configuration.Security;
using update.Lib.Contracts;

namespace update.Configuration.Dao
{
	/// <summary>
	/// Exported only for the find contract, with transient scope.
	/// </summary>
	[Export(typeof(IFindDao<WebConfigParameterValue>), Scope = "$transient")]
	internal class WebConfigParameterValueDao : SimpleDaoBase<WebConfigParameterValue>
	{
            /// <summary>
            /// Matches name, vertical and config exactly and returns the first row read, or null
            /// when none exists; Delete by name and UpdateOrCreate rely on this exact match.
            /// </summary>
            public WebConfigParameterValue ReadByName(IConfigAndVerticalId target, string name)
            {
                    var paraTable = Connection.ExecuteQuery("SELECT * FROM PORTAL_WEBCONFIG_VALUE WHERE name = ? AND verticalid = ? AND configid = ?", name, target.VerticalId, target.ConfigId);
                    if (paraTable.IsEmpty())
                    {
                            return null;
                    }

                    var paraWriter = EntityWriterProvider.Default.CreateEntityWriter();
                    paraTable.Read(paraWriter, new EntityReaderInfo<WebConfigParameterValue>());
                    return paraWriter.GetRootCollectionOrEmpty<WebConfigParameterValue>()[0];
            }

            /// <summary>
            /// Reads one value by webconfigvalueid, or null when absent; Delete by id needs the row
            /// first to check permissions on it.
            /// </summary>
            public WebConfigParameterValue ReadById(int id)
            {
                var paraTable = Connection.ExecuteQuery("SELECT * FROM PORTAL_WEBCONFIG_VALUE WHERE webconfigvalueid = ?", id);
                if (paraTable.IsEmpty())
                {
                        return null;
                }
                var paraWriter = EntityWriterProvider.Default.CreateEntityWriter();
                paraTable.Read(paraWriter, new EntityReaderInfo<WebConfigParameterValue>());
                return paraWriter.GetRootCollectionOrEmpty<WebConfigParameterValue>()[0];
            }

            /// <summary>
            /// Gets the next parent WebConfigParameterValue with the given name.
            /// </summary>
            public WebConfigParameterValue ReadNextParent(IConfigAndVerticalIdHierarchy hierarchy, string name)
            {
                    // The null test and the count test together cover both empty results. Find
                    // sorts by configid descending within a name, so the first entry comes from
                    // the highest config id that has the name.
                    var all = Find(hierarchy, name);
                    if (all == null || all.Count <= 0)
                    {
                            return null;
                    }

                    return all[0];
            }

            /// <summary>
            /// Keeps a row only when its name differs from the row before it, so each name appears
            /// once. Within a name, rows sort by verticalid descending, so the requested vertical
            /// wins over vertical 0. For example, name X in vertical 4 and vertical 0 yields only
            /// the vertical 4 row.
            /// </summary>
            public override IEnumerable<WebConfigParameterValue> Find(IConfigAndVerticalId configAndVertical)
            {
                    var resultWriter = EntityWriterProvider.Default.CreateEntityWriter();
                    var paraTable = Connection.ExecuteQuery("SELECT * FROM portal_webconfig_value WHERE configid = ? AND (verticalid = 0 OR verticalid = ?) ORDER BY name, configid DESC, verticalid DESC", configAndVertical.ConfigId, configAndVertical.VerticalId);
                    var columnName = paraTable.ToColumnIndex("name");
                    paraTable.Read<WebConfigParameterValue>(resultWriter,
                            (row, previousRow) => (previousRow == null || previousRow[columnName].Equals(row[columnName]) == false)
                            );
                    return resultWriter.GetRootCollectionOrEmpty<WebConfigParameterValue>().Filter();
            }

            public IEntityCollection<WebConfigParameterValue> Find(IConfigAndVerticalIdHierarchy hierarchy, string name = null)
            {
                    var parameters = new List<object>();	
                    // Values follow placeholder order in the query: the vertical test comes before
                    // the optional name test, the reverse of the parameter DAO's hierarchy Find.
                    parameters.Add(hierarchy.VerticalId);
                    if (name != null)
                    {
                            parameters.Add(name);
                    }

                    var query = "SELECT * FROM portal_webconfig_value WHERE configid IN " + Sql.InClause(hierarchy) + " AND (verticalid = 0 OR verticalid = ?) " + (name != null ? "AND name = ? " : String.Empty) + "ORDER BY name, configid DESC, verticalid DESC";
                    var paraTable = Connection.ExecuteQuery(query, parameters.ToArray());

                    var columnName = paraTable.ToColumnIndex("name");
                    var verticalcolumn = paraTable.ToColumnIndex("verticalid");

                    // Unlike the single-config Find, a name is kept once per distinct vertical.
                    // Rows that repeat both name and vertical are collapsed to the first one,
                    // which has the highest config id.
                    var seenNameAndVertical = new HashSet<Tuple<object, object>>();
                    Func<DataRow, DataRow, bool> filterParams = (row, previousRow) => seenNameAndVertical.Add(Tuple.Create(row[columnName], row[verticalcolumn]));

                    var resultWriter = EntityWriterProvider.Default.CreateEntityWriter();
                    paraTable.Read(resultWriter, new EntityReaderInfo<WebConfigParameterValue>{Filter = filterParams});

                    return resultWriter.GetRootCollectionOrEmpty<WebConfigParameterValue>().Filter();
            }

            /// <summary>
            /// Deletes the parameter with the given name
            /// </summary>
            public bool Delete(IConfigAndVerticalId configAndVerticalId, string name, UnitHistoryInfo history = null)
            {
                    // Requires delete rights on values in general and on the target config and
                    // vertical before anything is looked up.
                    Security.Permission.DemandDeleteAccess(typeof(WebConfigParameterValue));
                    Security.Permission.DemandDeleteAccess(configAndVerticalId);
                    var oldParameter = ReadByName(configAndVerticalId, name);
                    if (oldParameter != null)
                    {
                            // Reached only when ReadByName found the exact row; the history object
                            // is passed through unchanged and may be null.
                            Connection.ExecuteStatement("DELETE FROM portal_webconfig_value WHERE name = ? AND configid = ? AND verticalid = ?", name, configAndVerticalId.ConfigId, configAndVerticalId.VerticalId);
                            Connection.AddDelete(oldParameter, history);
                            return true;
                    }
                    return false;
            }

            public bool Delete(int id, UnitHistoryInfo history = null)
            {
                // The row is read before the permission check, which demands access on the loaded
                // value; a missing id returns false without any demand.
                var oldValue = ReadById(id);
                if (oldValue != null)
                {
                        Security.Permission.DemandDeleteAccess(oldValue);
                        Connection.ExecuteStatement("DELETE FROM portal_webconfig_value WHERE webconfigvalueid = ?", id);
                        Connection.AddDelete(oldValue, history);
                        return true;
                }

                return false;
            }

            public bool TryDelete(IConfigAndVerticalId target, IUnitName unitName)
            {
                // Units carrying a UID are deleted by that id and target is not used; others are
                // deleted by name within target, without history.
                var uid = unitName as IUnitUid;
                if (uid == null)
                {
                        return Delete(target, unitName.UnitName);
                }

                return Delete(uid.UnitId);
            }

            /// <summary>
            /// Creates a new web config paramter value in the database.
            /// </summary>
            public WebConfigParameterValue Create(WebConfigParameterValue entity, UnitHistoryInfo history = null)
            {
                // A negative CatalogValueId is stored as NULL. The generated id is written back
                // onto entity, and the same instance is returned after logging.
                Security.Permission.DemandCreateAccess(entity);
                var id = Connection.ExecuteIdentityInsert("portal_webconfig_value",
                                                    "webconfigvalueid",
                                                    "name, textvalue, verticalid, configid,catvalid",
                                                    "VALUES ( ", "?,?,?,?,?)",
                                                    entity.Name, entity.Value, entity.VerticalId, entity.ConfigId, Sql.NullIfNegative(entity.CatalogValueId));
                entity.Id = id;

                Connection.AddCreate(entity, history);
                return entity;
            }

            /// <summary>
            /// Updates an existing web config paramter value in the database, if no parameter with the name defined in parameter exist
            /// a new parameter value will be created.
            /// </summary>
            public WebConfigParameterValue UpdateOrCreate(IConfigAndVerticalId source, WebConfigParameterValue newEntity, UnitHistoryInfo history = null)
            {
                var database = Connection;
                // Looks up by name within source, matching its vertical exactly.
                var oldEntity = ReadByName(source, newEntity.Name);
                if (oldEntity != null)
                {
                        Security.Permission.DemandUpdateAccess(oldEntity);           
                        var id = oldEntity.Id;
                        var oldValue = oldEntity.Value;     
                        var oldCatalogValue = oldEntity.CatalogValueId;
                        // Nothing is written or logged when the text is equal under ordinal
                        // comparison and the catalog id is unchanged. For example, On versus on
                        // differs in case and is updated.
                        if (string.Compare(oldValue, newEntity.Value, StringComparison.Ordinal) == 0 && oldCatalogValue == newEntity.CatalogValueId)
                        {
                                return oldEntity;
                        }

                        // Only textvalue and catvalid change, so the row keeps its name, config
                        // and vertical; the history entry describes newEntity.
                        database.ExecuteStatement("UPDATE portal_webconfig_value SET textvalue = ?, catvalid = ? WHERE webconfigvalueid = ?", newEntity.Value, Sql.NullIfNegative(newEntity.CatalogValueId), id);
                        Connection.AddUpdate(newEntity, history);
                        return newEntity;
                }
                    // With no existing row, the value is created through Create, which demands
                    // create access on it.
                    return Create(newEntity);
            }
	}
}
