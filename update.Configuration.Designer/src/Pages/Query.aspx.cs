/*
 * Shows and saves a single query or filter on the designer page. On POST, OnLoad deserializes the
 * posted entity and passes it to SaveQuery, which holds the update back when the stored record
 * looks newer. Otherwise, or on GET, LoadQuery reads the record by id or name. OnLoad then derives
 * the title, the read-only flag and a PackageContext from the loaded record. WriteScripts writes
 * that state as JSON, so it must run after OnLoad.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Configuration.Entities;
using update.Lib.ComponentModel;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Designer.Pages
{
    public class Query : DesignerPage
    {
        private bool _readOnly;
        private bool _wasSaved;
        private Entities.Query _query;
        /// <summary>
        /// Holds the posted unit-history comment when a save is held back, so WriteScripts can
        /// return it to the client.
        /// </summary>
        private string _previosUnitHistoryComment;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UnitType unitType = UnitType.Invalid;
            string name = null;
            string subName = null;
            if (Request.ServerVariables["REQUEST_METHOD"] == "POST")
            {
                SaveQuery(BuildEntity());
            }
            // Any save attempt leaves _query set, so the record is loaded from the request only
            // when _query is still null, as on GET.
            if (_query == null)
            {
                LoadQuery();
            }
            if (_query != null)
            {
                DateTime lastWriteTime = _query.LastWriteTime;
                // The held-back marker NOW is kept; any other value is replaced by the record's
                // write time in yyyy-MM-dd HH:mm:ss form, for the next save's comparison.
                if (string.Compare(_query.LastModifyTime, "NOW", true) != 0)
                {
                    _query.LastModifyTime = lastWriteTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
                // A negative TableId marks a query. Otherwise the entity is a filter: its package
                // name comes from the og column of its table and its subname is the filter's own
                // name. If no table row matches, the unit type becomes Invalid.
                if (_query.TableId < 0)
                {
                    PageTitle = "Query '" + _query.Name + "'";
                    unitType = UnitType.Query;
                    name = _query.Name;
                }
                else
                {
                    PageTitle = "Filter '" + _query.Name + "'";
                    unitType = UnitType.Filter;
                    subName = _query.Name;
                    using (RecordSet recordSet = this.ExecuteQuery("SELECT og FROM portal_table WHERE (verticalid = ? OR verticalid = 0) AND tableid = ?", Array(VerticalId, _query.TableId)))
                    {
                        if (recordSet.EOF)
                        {
                            unitType = UnitType.Invalid;
                        }
                        else
                        {
                            name = recordSet.GetString("og");
                        }
                    }
                }
                if (_query.VerticalId != VerticalId)
                {
                    PageTitle += " (Base)";
                }
                // Records from another configuration or vertical are shown read-only.
                _readOnly = (_query.ConfigId != ConfigId || _query.VerticalId != VerticalId);
            }
            if (unitType != 0)
            {
                PackageContext = new PackageContext
                {
                    UnitType = unitType,
                    Name = name,
                    SubName = subName,
                    ConfigId = ((_query != null) ? _query.ConfigId : ConfigId)
                };
            }
        }

        private void LoadQuery()
        {
            NameValueCollection @params = Request.Params;
            int @int = @params.GetInt32("id", -1);
            QueryDao queryDao = CreateDao<QueryDao>();
            _query = null;
            // With no id, the name parameter is looked up across the session's configuration
            // hierarchy; with neither parameter, _query stays null and nothing is flagged.
            if (@int < 0)
            {
                string text = @params.Get("name");
                if (!string.IsNullOrEmpty(text))
                {
                    _query = queryDao.ReadByName(Session.ConfigurationHierarchy, text);
                    if (_query == null)
                    {
                        PageTitle = "Query/Filter '" + text + "' not found!";
                        _readOnly = true;
                    }
                }
            }
            else
            {
                _query = queryDao.ReadById(@int);
                if (_query == null)
                {
                    PageTitle = "Query/Filter #" + Convert.ToString(@int, CultureInfo.CurrentCulture) + " not found!";
                    _readOnly = true;
                }
            }
        }

        private void SaveQuery(Entities.Query query)
        {
            _wasSaved = true;
            QueryDao queryDao = CreateDao<QueryDao>();
            // The conflict check runs only when the client sent a LastModifyTime and did not ask
            // to override missed changes. Both times are fixed-width yyyy-MM-dd HH:mm:ss strings,
            // so string comparison follows time order. A stored time later than the client's, or a
            // client value of NOW, returns without updating.
            if (!string.IsNullOrEmpty(query.LastModifyTime) && !query.OverrideMissedChanges)
            {
                Entities.Query query2 = queryDao.ReadById(query.Id);
                if (query2 != null)
                {
                    DateTime lastWriteTime = query2.LastWriteTime;
                    query2.LastModifyTime = lastWriteTime.ToString("yyyy-MM-dd HH:mm:ss");
                    if (string.Compare(query2.LastModifyTime, query.LastModifyTime, true) > 0 || string.Compare(query.LastModifyTime, "NOW", true) == 0)
                    {
                        _previosUnitHistoryComment = Request.Form.GetString("unitHistoryInfo");
                        _query = query;
                        // NOW marks the entity as held back; OnLoad keeps it, and a resubmit that
                        // still carries NOW stays held back until OverrideMissedChanges is set.
                        _query.LastModifyTime = "NOW";
                        return;
                    }
                }
            }
            // The update result replaces _query; the unit-history text is built from the
            // unitHistoryInfo form field.
            _query = queryDao.Update(query, true, true, true, BuildUnitHistoryInfo("unitHistoryInfo"));
        }

        private Entities.Query BuildEntity()
        {
            string entityJson = Request.Form.GetString("entity");
            // A missing or empty entity field yields null instead of a deserialized Query.
            if (string.IsNullOrEmpty(entityJson))
            {
                return null;
            }
            return update.Lib.Web.Json.Serialization.JsonSerializerExtensions.Deserialize<Entities.Query>(new update.Lib.Web.Json.Serialization.JsonDeserializer(), entityJson);
        }

        protected void WriteScripts()
        {
            var jsonWriter = new JsonWriter(Response.Output)
            {
                EmitRootAsVar = true
            };
            using (var webWriter = jsonWriter)
            {
                webWriter.WriteElementStart("model");
                ChannelTools.Serialize(webWriter, "query", _query);
                webWriter.Write("readonly", _readOnly);
                webWriter.Write("wasSaved", _wasSaved);
                // editable needs only a matching configuration, while readonly also depends on the
                // vertical and on failed lookups.
                webWriter.Write("editable", _query != null && _query.ConfigId == ConfigId);
                webWriter.Write("headerText", "Configuration for: " + PageTitle);
                if (!string.IsNullOrEmpty(_previosUnitHistoryComment))
                {
                    webWriter.Write("previosUnitHistoryComment", _previosUnitHistoryComment);
                }
                webWriter.WriteElementEnd();
            }
        }
    }
}
