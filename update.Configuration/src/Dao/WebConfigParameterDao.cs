/*
 * Reads and writes web config parameters stored in portal_webconfig, with their options in
 * portal_webconfig_option, for one config or a hierarchy of configs and one vertical; vertical 0
 * rows are matched alongside the requested vertical. Reads go through FindWhere or the hierarchy
 * Find. Each loads parameter rows and option rows separately, then hands both to BuildParameters
 * to attach options by parameter id. Writes demand permissions first and log history on the shared
 * Connection. Options are owned by their parameter: both Delete methods and Update remove them
 * through DeleteOptions, and Update then reinserts the full option list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Configuration.Security;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using WebConfigOption = update.Configuration.Entities.WebConfigOption;
using WebConfigParameter = update.Configuration.Entities.WebConfigParameter;

namespace update.Configuration.Dao
{
        /// <summary>
        /// Exported for both the find and the read-by-name contracts with transient scope; all
        /// database access goes through the Connection member.
        /// </summary>
        [Export(typeof(IFindDao<WebConfigParameter>), Scope = "$transient")]
        [Export(typeof(IReadByNameDao<WebConfigParameter>), Scope = "$transient")]
        internal class WebConfigParameterDao : SimpleDaoBase<WebConfigParameter>, IReadByNameDao<WebConfigParameter> 
        {
                /// <summary>
                /// Returns every parameter row of the config for the given vertical and for
                /// vertical 0, with options attached. A name present in both verticals appears
                /// twice, with the specific vertical first when its id is positive, because
                /// FindWhere sorts by verticalid descending.
                /// </summary>
                public override IEnumerable<WebConfigParameter> Find(IConfigAndVerticalId configAndVertical)
                {
                        return FindWhere("configid = ? AND (verticalid = ? OR verticalid = 0)", configAndVertical.ConfigId, configAndVertical.VerticalId);
                }

                /// <summary>
                /// Because FindWhere sorts by name and then verticalid descending, the first match
                /// prefers the requested vertical over vertical 0. For example, with rows for name
                /// X in vertical 3 and vertical 0 of config 7, asking for vertical 3 returns the
                /// vertical 3 row, and asking for vertical 5 returns the vertical 0 row. Returns
                /// null when neither exists.
                /// </summary>
                public WebConfigParameter ReadByName(IConfigAndVerticalId configAndVertical, string name)
                {
                        return FindWhere("configid = ? AND (verticalid = ? OR verticalid = 0) AND portal_webconfig.name = ?", configAndVertical.ConfigId, configAndVertical.VerticalId, name).FirstOrDefault();
                }

                /// <summary>
                /// Looks up one row by webconfigid across all configs and verticals, with its
                /// options, or null if absent; Create, Copy and Delete by id use it to get the
                /// stored state for history.
                /// </summary>
                public WebConfigParameter ReadById(int id)
                {
                        return FindWhere("webconfigid = ?", id).FirstOrDefault();
                }

                /// <summary>
                /// Gets the next parent config for the WebConfigParameter with the given name.
                /// </summary>
                public WebConfigParameter ReadNextParent(IConfigAndVerticalIdHierarchy hierarchy, string name)
                {
                        // Find returns null when its query yields no rows, so both null and an
                        // empty collection mean no parent. Find orders rows by configid descending
                        // within a name, so the first entry comes from the highest config id in
                        // the hierarchy that has the name.
                        var all = Find(hierarchy, name);
                        if (all == null || all.Count <= 0)
                        {
                                return null;
                        }

                        return all[0];
                }

                /// <summary>
                /// Loads parameters from all configs in the hierarchy for the vertical and vertical
                /// 0, optionally narrowed to one name, and keeps one row per name and vertical. It
                /// then attaches options loaded by FindOptions. Returns null, not an empty
                /// collection, when no row matches.
                /// </summary>
                public IEntityCollection<WebConfigParameter> Find(IConfigAndVerticalIdHierarchy hierarchy, string name = null)
                {
                        // Values are added in the order their placeholders appear in the query:
                        // the name test comes before the vertical test.
                        var parameters = new List<object>();
                        if (name != null)
                        {
                                parameters.Add(name);
                        }
                        parameters.Add(hierarchy.VerticalId);

                        var query = "SELECT * FROM PORTAL_WEBCONFIG WHERE configid IN " + Sql.InClause(hierarchy) + (name != null ? "AND name = ? " : String.Empty) + "AND (verticalid = ? OR verticalid = 0) ORDER BY name, configid desc, verticalid desc";
                        var param = parameters.ToArray();
                        var paraTable = Connection.ExecuteQuery(query, param);
                        if (paraTable.IsEmpty())
                        {
                                return null;
                        }

                        var columnName = paraTable.ToColumnIndex("name");
                        var verticalcolumn = paraTable.ToColumnIndex("verticalid");
                        // Keeps the first row of each name and vertical, which has the highest
                        // config id. For example, name A in config 5 then config 3, both vertical
                        // 0, keeps only the config 5 row.
                        var seenNameAndVertical = new HashSet<Tuple<object, object>>();
                        // HashSet.Add returns false for a pair already seen, which makes the
                        // reader skip that row; the previous row argument is not used.
                        Func<DataRow, DataRow, bool> parameterFilter = (row, previousRow) => seenNameAndVertical.Add(Tuple.Create(row[columnName], row[verticalcolumn]));

                        var parameterWriter = EntityWriterProvider.Default.CreateEntityWriter();
                        paraTable.Read(parameterWriter, new EntityReaderInfo<WebConfigParameter>
                        {
                                Filter = parameterFilter
                        });

                        var allParameters = parameterWriter.GetRootCollectionOrEmpty<WebConfigParameter>().Filter();
                        // FindOptions loads options for every parameter of the hierarchy and
                        // vertical, not only the rows kept above. BuildParameters attaches only
                        // those whose parameter id is among the kept rows. When no options exist,
                        // FindOptions returns null and the parameters come back without options.
                        var allOptions = FindOptions(hierarchy);                        
                        BuildParameters(allParameters, allOptions);  
                        return allParameters;
                }

                /// <summary>
                /// Reads the options of every parameter row in the hierarchy's configs for the
                /// vertical and vertical 0 through a subquery on portal_webconfig. There is no name
                /// filter and no ORDER BY, so option order is whatever the database returns.
                /// Returns null when there are none.
                /// </summary>
                public IEntityCollection<WebConfigOption> FindOptions(IConfigAndVerticalIdHierarchy hierarchy)
                {
                        var query = "SELECT * FROM PORTAL_WEBCONFIG_OPTION WHERE webconfigid IN (SELECT webconfigid FROM PORTAL_WEBCONFIG WHERE configid IN " + Sql.InClause(hierarchy) + " AND (verticalid = ? OR verticalid = 0))";
                        var optionTable = Connection.ExecuteQuery(query, hierarchy.VerticalId);
                        if (optionTable.IsEmpty())
                        {
                                return null;
                        }

                        var optionWriter = EntityWriterProvider.Default.CreateEntityWriter();
                        optionTable.Read(optionWriter, new EntityReaderInfo<WebConfigOption>());
                        return optionWriter.GetRootCollectionOrEmpty<WebConfigOption>();
                }                                

                /// <summary>
                /// Inserts only name, type, vertical and config, and stores the generated id back
                /// on parameter. It logs the row as re-read by ReadById rather than the passed
                /// object. Options are not written here; Update writes them after calling Create.
                /// </summary>
                public void Create(WebConfigParameter parameter, UnitHistoryInfo history = null)
                {
                        Security.Permission.DemandCreateAccess(parameter);
                        int id = Connection.ExecuteIdentityInsert("portal_webconfig",
                                "webconfigid",
                                "name, webconfigtypeid, verticalid, configid",
                                "VALUES (",
                                "?,?,?,?)",
                                parameter.Name, parameter.WebConfigTypeId, parameter.VerticalId, parameter.ConfigId);
                        parameter.Id = id;
                        Connection.AddCreate(ReadById(id), history ?? new UnitHistoryInfo { Text = "The web config parameter has been created." });
                }


                /// <summary>
                /// Stores option.WebConfigOptionId in the nr column, which FindWhere uses to order
                /// options. option.WebConfigParameterId must already name the owning row; Update
                /// sets it before each call. Requires update rights on parameters and create rights
                /// on options.
                /// </summary>
                private void CreateOption(WebConfigOption option)
                {
                        Security.Permission.DemandUpdateAccess(typeof(WebConfigParameter));
                        Security.Permission.DemandCreateAccess(typeof(WebConfigOption));

                        Connection.ExecuteStatement("INSERT INTO portal_webconfig_option (webconfigid, nr, textvalue, textgroupid, textid) VALUES (?,?,?,?,?)",
                                option.WebConfigParameterId, option.WebConfigOptionId, option.Value, Sql.TextGroupId(option.TextGroupId), Sql.TextId(option.TextId));
                }
                /// <summary>
                /// Copies a web config parameter from one config to another.
                /// </summary>
                /// <param name="configId">The id of the config to copy the parameter to</param>
                /// <param name="sourceId">The id of the parameter to copy</param>
                public int Copy(int configId, int sourceId, UnitHistoryInfo history = null)
                {
                        // Requires copy rights on parameters and create access for the target
                        // config id.
                        Security.Permission.DemandCopyAccess(typeof (WebConfigParameter));
                        Security.Permission.DemandCreateAccess(configId);

                        // Uses INSERT ... SELECT from the source row, so the listed columns are
                        // copied inside the database and only configid is replaced. The first
                        // placeholder is the target config and the second the source id. The
                        // vertical stays the same, and this method inserts no option rows.
                        var newWebConfigParameterId = Connection.ExecuteIdentityInsert("portal_webconfig",
                                "webconfigid",
                                "name, textgroupid, textid, webconfigtypeid, configid, verticalid, optionsfrom, processid",
                                "SELECT ",
                                "name, textgroupid, textid, webconfigtypeid, ?, verticalid, optionsfrom, processid FROM portal_webconfig WHERE webconfigid = ?",
                                configId, sourceId);

                        // History records the new row and the source row, both re-read by id;
                        // history is passed through and may be null, as no default text is
                        // supplied here.
                        Connection.AddCopy(ReadById(newWebConfigParameterId), ReadById(sourceId), history);
                        return newWebConfigParameterId;
                }

                public void Delete(int id, UnitHistoryInfo history = null)
                {
                        // Delete rights on parameters are required, in addition to the checks
                        // inside DeleteOptions.
                        Security.Permission.DemandDeleteAccess(typeof(WebConfigParameter));
                        // The lookup, option removal, row removal and history entry share one
                        // transaction; if the parameter does not exist, the method returns before
                        // Commit and nothing has been changed.
                        using (var transaction = Connection.BeginTransaction())
                        {
                                var oldParameter = ReadById(id);
                                if (oldParameter == null)
                                {
                                        return;
                                }

                                // Options are removed before the parameter row, so none are left
                                // pointing at a deleted webconfigid.
                                DeleteOptions(id);
                                // remove parameter
                                Connection.ExecuteStatement("DELETE FROM portal_webconfig WHERE webconfigid = ?", id);
                                // The owning config is read through a ConfigurationInfoDao on this
                                // DAO's Connection, only to put its name into the default history
                                // text.
                                var oldConfiguration = new ConfigurationInfoDao{Connection = Connection}.ReadById(oldParameter.ConfigId);
                                // log delete action
                                Connection.AddDelete(oldParameter, history ?? new UnitHistoryInfo
                                {
                                        Text = String.Format(CultureInfo.InvariantCulture, "The web config parameter has deleted from the configuration {0}.", oldConfiguration.Name)
                                });
                                // commit changes
                                transaction.Commit();
                        }
                }

                public void Delete(IConfigAndVerticalId configAndVerticalId, string name, UnitHistoryInfo history = null)
                {
                        // Requires delete rights on parameters in general and on the given config
                        // and vertical.
                        Security.Permission.DemandDeleteAccess(typeof(WebConfigParameter));
                        Security.Permission.DemandDeleteAccess(configAndVerticalId);

                        // ReadByName can return the vertical-0 row when a specific vertical is
                        // asked for. The DELETE below matches only the exact vertical, so in that
                        // case nothing is deleted and no history entry is written.
                        var oldParameter = ReadByName(configAndVerticalId, name);
                        if (oldParameter == null || oldParameter.VerticalId != configAndVerticalId.VerticalId)
                        {
                                return;
                        }
                        using (var transaction = Connection.BeginTransaction())
                        {
                                // The options removed are those of the row ReadByName picked,
                                // which matches the requested vertical.
                                DeleteOptions(oldParameter.Id);                                
                                // Deletes by name, config and vertical rather than by id. The
                                // check above guarantees the row read earlier has exactly this
                                // vertical.
                                Connection.ExecuteStatement("DELETE FROM portal_webconfig WHERE name = ? AND configid = ? AND verticalid = ?", name, configAndVerticalId.ConfigId, configAndVerticalId.VerticalId);
                                var oldConfiguration = new ConfigurationInfoDao{Connection = Connection}.ReadById(oldParameter.ConfigId);
                                // log delete action
                                Connection.AddDelete(oldParameter, history ?? new UnitHistoryInfo
                                {
                                        Text = String.Format(CultureInfo.InvariantCulture, "The web config parameter has deleted from the configuration {0}.", oldConfiguration.Name)
                                });
                                // commit changes
                                transaction.Commit();
                        }
                }

                /// <summary>
                /// Removes every option of one parameter row. Both Delete methods call it, and so
                /// does Update, which relies on it to replace the full option list. Requires update
                /// rights on parameters and delete rights on options.
                /// </summary>
                private void DeleteOptions(int webConfigId)
                {
                        Security.Permission.DemandUpdateAccess(typeof(WebConfigParameter));
                        Security.Permission.DemandDeleteAccess(typeof(WebConfigOption));
                        Connection.ExecuteStatement("DELETE FROM portal_webconfig_option WHERE webconfigid = ?", webConfigId);
                }


                /// <summary>
                /// Updates an existing web config paramter in the database, if no parameter with the name defined in parameter exist
                /// a new parameter will be created.
                /// </summary>
                public void Update(WebConfigParameter parameter, UnitHistoryInfo history = null)
                {
                        Security.Permission.DemandUpdateAccess(parameter);
                        // The lookup uses the parameter's own config and vertical and can return
                        // the vertical-0 row. In that case the UPDATE below targets that row's id
                        // and sets its verticalid to parameter.VerticalId.
                        var oldParameter = ReadByName(new ConfigAndVerticalId { ConfigId = parameter.ConfigId, VerticalId = parameter.VerticalId }, parameter.Name);
                        if (oldParameter != null)
                        {
                                // Negative values are stored as NULL. The stored id is copied to
                                // parameter.Id so the WHERE clause and options use the existing row.
                                parameter.Id = oldParameter.Id;
                                Connection.ExecuteStatement("UPDATE portal_webconfig SET textgroupid = ?, textid = ?, optionsfrom = ?, fieldlen = ?, tableid = ?, fieldid = ?, processid = ?, verticalid = ? WHERE webconfigid = ?",
                                        Sql.TextGroupId(parameter.TextGroupId), Sql.TextId(parameter.TextId), parameter.OptionsFrom, Sql.NullIfNegative(parameter.FieldLength), Sql.NullIfNegative(parameter.TableId), Sql.NullIfNegative(parameter.FieldId), Sql.CrmProcessId(parameter.ProcessId), Sql.NullIfNegative(parameter.VerticalId), parameter.Id);
                        }
                        else
                        {
                                // create a new parameter
                                Create(parameter, history);
                        }
                        // delete old options
                        DeleteOptions(parameter.Id);
                        // create the new options
                        if (parameter.Options != null)
                        {
                                // Options are replaced as a whole on both paths. Existing rows
                                // were just removed, so a null Options list leaves the parameter
                                // with none, and each option is reinserted under the current
                                // parameter id.
                                foreach (var option in parameter.Options)
                                {
                                        option.WebConfigParameterId = parameter.Id;
                                        CreateOption(option);
                                }
                        }
                        // Only the update path logs here; the create path already logged through
                        // Create, so one history entry is written either way.
                        if (oldParameter != null)
                        {         // log update action
                                Connection.AddUpdate(parameter, history ?? new UnitHistoryInfo { Text = "The web config parameter has been updated." });
                        }
                }

                /// <summary>
                /// Runs the caller's where clause twice, once for parameter rows and once inside a
                /// subquery for their options, passing the same values both times. The clause may
                /// therefore hold placeholders only for those values. Both result sets go into one
                /// entity writer, and options come back ordered by webconfigid and nr, the order
                /// BuildParameters adds them in.
                /// </summary>
                [NotNull]
                private IEnumerable<WebConfigParameter> FindWhere(string whereClause, params object[] parameters)
                {
                        var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();
                        var parameterTable = Connection.ExecuteQuery("SELECT * FROM portal_webconfig WHERE " + whereClause + " ORDER BY name, verticalid DESC", parameters);
                        parameterTable.Read<WebConfigParameter>(entityWriter);
                        var optionTable = Connection.ExecuteQuery("SELECT * FROM portal_webconfig_option WHERE webconfigid IN (SELECT webconfigid FROM portal_webconfig \r\nWHERE " + whereClause + ") ORDER BY webconfigid, nr", parameters);
                        optionTable.Read<WebConfigOption>(entityWriter);

                        var parameterResult = entityWriter.GetRootCollectionOrEmpty<WebConfigParameter>().Filter();
                        var optionResult = entityWriter.GetRootCollectionOrNull<WebConfigOption>();
                        BuildParameters(parameterResult, optionResult);
                        return parameterResult;
                }

                /// <summary>
                /// Indexes parameters by Id and appends each option to the parameter its
                /// WebConfigParameterId names, creating Options on first use. Options whose
                /// parameter is not in the set are skipped. Does nothing when either input is null,
                /// and ToDictionary throws ArgumentException if two parameters share an Id.
                /// </summary>
                private static void BuildParameters(IEnumerable<WebConfigParameter> parameters, IEnumerable<WebConfigOption> options)
                {
                        if (parameters == null || options == null)
                        {
                                return;
                        }

                        var parameterMap = parameters.ToDictionary(p => p.Id);
                        foreach (var option in options)
                        {
                                WebConfigParameter parameter;
                                if (parameterMap.TryGetValue(option.WebConfigParameterId, out parameter))
                                {
                                        if (parameter.Options == null)
                                        {
                                                parameter.Options = EntityCollection.Create<WebConfigOption>();
                                        }

                                        parameter.Options.Add(option);
                                }
                        }
                }

        } // class WebConfigParameterDao
} // namespace update.Configuration.Dao
