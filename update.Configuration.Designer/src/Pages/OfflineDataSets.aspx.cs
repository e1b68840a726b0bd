/*
 * Runs the offline data set page, which shows either a list of data sets or the edit form for one
 * set. OnLoad takes a mode and a data set id from the form on POST or from the query string
 * otherwise, and performs create, update, copy or delete through a lazy-loading DAO. Afterwards it
 * reads the set whose id is still positive. WriteScripts writes a JavaScript "model" variable
 * holding that set's text, filters and links, the other visible data sets and filters, and all
 * info area tables. WriteBody picks list or edit markup from _dataSetId. WriteScripts overwrites
 * _tableId and _readOnly, and WriteBodyForEdit writes these into the form, so their values there
 * depend on WriteScripts having run first.
 */
using System;
using System.Data.Common;
using System.Globalization;
using System.Web;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;
using update.Configuration.Entities;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
    /// <summary>
    /// Содержит логику страницы настройки наборов данных для оффлайн-клиента
    /// </summary>
    public partial class OfflineDataSets : DesignerPage
    {
        #region Внутренний код

        /// <summary>
        /// State shared by OnLoad, WriteScripts and WriteBody: the session hierarchy, the loaded
        /// set, its id, the read-only flag and the info area table id.
        /// </summary>
        private ConfigData _configData;
        private OfflineDataSet _dataSet;
        private int _dataSetId;
        private bool _readOnly;
        private int _tableId;

        /// <summary>
        /// Обработчик загрузки страницы
        /// </summary>
        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );

            string mode;

            if ( Request.ServerVariables[ "REQUEST_METHOD" ] == "POST" )
            {
                // A POST without a mode field is treated as Update, so the edit form saves without
                // sending a mode.
                mode = Request.Form[ "mode" ] ?? "Update";
                _dataSetId = Request.Form.GetInt32( "datasetid", 0 );
            }
            else
            {
                // A GET without a mode falls to the default branch, which clears the id and shows
                // the list.
                mode = Request.QueryString[ "mode" ] ?? String.Empty;
                _dataSetId = Request.QueryString.GetInt32( "id", 0 );

                // The id may arrive as "id" or "datasetid"; "datasetid" is read only when "id" is
                // missing or not positive.
                if ( _dataSetId <= 0 )
                    _dataSetId = Request.QueryString.GetInt32( "datasetid", 0 );
            }

            var dao = new OfflineDataSetDao { Connection = Connection, LazyLoad = true };

            _configData = Session.ConfigurationHierarchy;
            // -1 marks "no table"; only CreateDataSet here, or WriteScripts later, replace it.
            _tableId = -1;

            switch ( mode )
            {
                case "Update":
                    {
                        UpdateDataSet( dao );
                        break;
                    }
                case "CreateNew":
                    {
                        CreateDataSet( dao );
                        break;
                    }
                case "CopyAndShow":
                case "Copy":
                    {
                        // The set is copied into the page's configuration and vertical;
                        // "CopyAndShow" keeps the requested id, so the page then loads the set
                        // with that id, while "Copy" returns to the list.
                        dao.Copy( ConfigId, _dataSetId, VerticalId );
                        if ( mode == "Copy" )
                            _dataSetId = 0; // just show list
                        break;
                    }
                case "Delete":
                    {
                        // After deleting, the id is cleared so the list is shown instead of the
                        // removed set.
                        dao.Delete( _dataSetId );
                        _dataSetId = 0; // just show list
                        break;
                    }
                // View and Edit only keep the id, so the set is read below without changes.
                case "View":
                case "Edit":
                    {
                        break;
                    }
                default:
                    {
                        // Any other mode, including empty, shows the list.
                        _dataSetId = 0;
                        break;
                    }
            }
            // Only a positive id loads a set; zero or negative leaves _dataSet null.
            if ( _dataSetId > 0 )
            {
                _dataSet = dao.ReadById( _dataSetId );
                if ( _dataSet != null )
                    PageTitle = String.Format(CultureInfo.CurrentCulture, "Offline Data Set '{0}'", _dataSet.Name);
                else
                {
                    // An id that matches no set still takes the edit branch in WriteBody, but read
                    // only, and with no set details in the model.
                    PageTitle = "Unknown Offline Data Set";
                    _readOnly = true;
                }
            }
            else
            {
                PageTitle = "Offline Data Sets";
            }
        }

        /// <summary>
        /// Выводит JavaScript код, который загружает данные для отображения страницы, в ответ сервера
        /// </summary>
        protected void WriteScripts()
        {
            // The JSON object is wrapped as "var model = ...;" so the page script can read it
            // directly.
            Response.Write( "var model = " );
            var writer = new JsonWriter( Response.Output );
            writer.Open();

            RecordSet rs;

            // Set details, other sets and filters are written only when a set was loaded; the list
            // view gets only allTables, tableId and readOnly.
            if (_dataSet != null)
            {
                _tableId = _dataSet.TableId;

                writer.Write("hide", _dataSet.Hide != 0);

                // Информация о тексте

                string defaultText = null;
                // The text is looked up only when both text ids are non-negative.
                if (_dataSet.TextGroupId >= 0 && _dataSet.TextId >= 0)
                {
                    var textDao = new TextGroupDao {Connection = Connection};
                    defaultText = textDao.ReadDefaultTextById(_dataSet.TextGroupId, _dataSet.TextId);
                }
                writer.WriteArrayStart("displayText");
                // When no default text is found, both ids are reported as -1, so the client sees a
                // missing text as "no text" rather than a dangling reference.
                writer.Write("textGroupId", defaultText != null ? _dataSet.TextGroupId : -1);
                writer.Write("textId", defaultText != null ? _dataSet.TextId : -1);
                writer.Write("defaultText", defaultText ?? String.Empty);
                writer.WriteArrayEnd();

                // The set is read only when it belongs to another vertical or configuration; for
                // example ConfigId 3 shown on a page with ConfigId 5 cannot be edited there.
                _readOnly = _dataSet.VerticalId != VerticalId || _dataSet.ConfigId != ConfigId;
                var dao = new OfflineDataSetDao { Connection = Connection, LazyLoad = true };
                // LoadEntity is run on the already read set before its Filters and Links are
                // enumerated below.
                dao.LoadEntity(_dataSet);

                writer.WriteArrayStart("filters");
                foreach (var filter in _dataSet.Filters)
                {
                    writer.WriteArrayStart("filter");
                    writer.Write("filterType", filter.FilterType);
                    writer.Write("filterName", filter.FilterName);
                    writer.WriteArrayEnd();
                }
                writer.WriteArrayEnd();

                writer.WriteArrayStart("links");
                foreach (var link in _dataSet.Links)
                {
                    writer.WriteArrayStart("link");
                    writer.Write("name", link.DataSetName);
                    writer.Write("linkId", link.LinkId);
                    writer.Write("filterName", link.FilterName);
                    writer.WriteArrayEnd();
                }
                writer.WriteArrayEnd();
                // Все наборы данных

                writer.WriteArrayStart("allDatasets");

                string lastName = String.Empty;
                // Rows are sorted by name, then by descending ConfigId and VerticalId, and
                // vertical 0 is included, so within each name the first row comes from the highest
                // configuration and vertical. The current set's own name is excluded.
                rs =
                    this.ExecuteQuery(
                        "SELECT name, tableid FROM PORTAL_DATASET WHERE ConfigId IN " +
                        Sql.InClause(_configData) +
                        " AND (VerticalId = ? OR VerticalId = 0) AND name != ? ORDER BY name, ConfigId DESC, VerticalId DESC",
                        VerticalId, _dataSet.Name);
                while (!rs.EOF)
                {
                    string name = rs["name"].ToString();

                    // Only the first row of each name is written. For example, rows ("A", ConfigId
                    // 5) and ("A", ConfigId 2) yield one "A" entry carrying the table id from
                    // configuration 5.
                    if (lastName != name)
                    {
                        // Предыдущий по порядку набор данных отличается от текущего, то есть данных самых больших приоритетов

                        lastName = name;
                        writer.WriteArrayStart("dataSet");
                        writer.Write("name", name);
                        writer.Write("tableId", rs.GetInt("tableid"));
                        writer.WriteArrayEnd();
                    }

                    rs.MoveNext();
                }
                writer.WriteArrayEnd();

                // Filters get the same first-row-per-name rule; only queries tied to a table
                // qualify.
                writer.WriteArrayStart("allFilters");

                // Все фильтры

                rs =
                    this.ExecuteQuery(
                        "SELECT name, tableid FROM PORTAL_QUERY WHERE ConfigId IN " +
                        Sql.InClause(_configData) +
                        " AND (VerticalId = ? OR VerticalId = 0) AND NOT tableid IS NULL ORDER BY name, ConfigId DESC, VerticalId DESC",
                        VerticalId);

                lastName = String.Empty;
                while (!rs.EOF)
                {
                    string name = rs["name"].ToString();
                    if (lastName != name)
                    {
                        // Предыдущий по порядку фильтр отличается от текущего, то есть данных самых больших приоритетов

                        lastName = name;
                        writer.WriteArrayStart("filter");
                        writer.Write("name", name);
                        writer.Write("tableId", rs.GetInt("tableid"));
                        writer.WriteArrayEnd();
                    }

                    rs.MoveNext();
                }
                writer.WriteArrayEnd();
            }
            // Все таблицы

            var infoAreaIdSqlName = Sql.InfoAreaIdSqlName(VerticalId);
            writer.WriteElementStart("allTables");
            rs = this.ExecuteQuery("SELECT tableid, " + infoAreaIdSqlName + ", tablename FROM PORTAL_TABLE WHERE (VerticalId = 0 OR VerticalId = ?) AND NOT " +
                infoAreaIdSqlName + " IS NULL ORDER BY tableid", VerticalId);
            while (!rs.EOF)
            {
                // Each table is written as an entry keyed by its table id, holding its info area
                // id and table name.
                writer.WriteArrayStart(rs.GetIntAsString("tableid"));
                writer.Write("infoAreaId", rs.GetString(infoAreaIdSqlName));
                writer.Write("tableName", rs.GetString("tablename"));
                writer.WriteArrayEnd();

                rs.MoveNext();
            }
            writer.WriteElementEnd();
            // tableId is -1 in list view, and otherwise the loaded set's table, which the edit
            // form also uses.
            writer.Write("tableId", _tableId);
            writer.Write("readOnly", _readOnly);

            writer.Close();
            Response.Write( ";\n" );
        }

        /// <summary>
        /// Выводит элементы управления для просмотра и редактирования информации о наборе данных
        /// </summary>
        protected void WriteBody()
        {
            // Only exactly zero selects the list; any other id, including a negative one or an
            // unknown set, selects the edit form.
            if ( _dataSetId == 0 )
                WriteBodyForList();
            else
                WriteBodyForEdit();
        }

        /// <summary>
        /// Создает новый набор данных с уже выбранной InfoArea
        /// </summary>
        private void CreateDataSet( OfflineDataSetDao dao )
        {
            // The table and name come from the query string; the returned id replaces _dataSetId,
            // so OnLoad goes on to load and show the new set.
            _tableId = Request.QueryString.GetInt32( "tableid" );
            var name = Request.QueryString[ "name" ];
            _dataSetId = dao.Create( ConfigAndVertical, name, _tableId );
        }

        /// <summary>
        /// Фиксирует информацию о наборе данных в ответ запрос с вызвавшей страницы
        /// </summary>
        private void UpdateDataSet(OfflineDataSetDao dao)
        {
            // Builds a set holding only the id, text ids, hidden flag, filters and links from the
            // posted form; Name and TableId are not set on this object.
            var dataSet = new OfflineDataSet
            {
               Id = _dataSetId,
               TextGroupId = Request.Form.GetInt32("TextGroupId", -1),
               TextId = Request.Form.GetInt32("TextId", -1),
               Hide = Request.Form.GetBool("DataSetHidden") ? 1 : 0,
               Filters = EntityCollection.Create<OfflineDataSetFilter>(),
               Links = EntityCollection.Create<OfflineDataSetLink>()
            };

            // Фильтры

            int count = Request.Form.GetInt32("FilterCount");

            // Filters are posted as FilterType0/FilterName0 and onward, up to FilterCount, and are
            // numbered from 1 in posted order; a count of 0 leaves the collection empty.
            for ( var i = 0; i < count; ++i )
            {
                var type = Request.Form[ "FilterType" + i ];
                var name = Request.Form.GetString( "FilterName" + i );
            
                // An empty filter name is stored as null rather than an empty string.
                if ( String.IsNullOrEmpty( name ) )
                    name = null;

                dataSet.Filters.Add( new OfflineDataSetFilter { Id = i + 1, FilterType = type, FilterName = name } );
            }

            // Ссылки

            count = Request.Form.GetInt32( "LinkCount" );
            // Links are read the same way from LinkName/LinkLinkId/LinkFilter fields; a missing
            // link id becomes -1 and an empty filter becomes null.
            for ( var i = 0; i < count; ++i )
            {
                var datasetName = Request.Form.GetString( "LinkName" + i );
                var linkId = Request.Form.GetInt32( "LinkLinkId" + i, -1 );
                var filter = Request.Form.GetString( "LinkFilter" + i );
                if ( String.IsNullOrEmpty( filter ) )
                    filter = null;

                dataSet.Links.Add(new OfflineDataSetLink { Id = i + 1, Name = datasetName, LinkId = linkId, FilterName = filter});
            }

            dao.Update( dataSet );
        }

        /// <summary>
        /// Выводит HTML-элементы, для просмотра списка наборов информации
        /// </summary>
        private void WriteBodyForList()
        {
            var infoAreaIdSqlName = Sql.InfoAreaIdSqlName(VerticalId);
            Response.Write("<table class='u8-designer-table'>");

            Response.Write("<TR class='u8-designer-headline'><TD><B>NAME</B></TD><TD><B>INFOAREA</B></TD><TD colspan=2></TD><TD><B>CONFIGURATION<B></TD></TR>");

            // Each set is joined with its configuration and table, within the session's
            // configurations and the current vertical or vertical 0. Here the sort is by
            // VerticalId before ConfigId within a name, unlike the queries in WriteScripts.
            string query = "SELECT PORTAL_DATASET.datasetid, PORTAL_DATASET.ConfigId, PORTAL_DATASET.name, portal_config.name AS ConfigName, portal_table." + infoAreaIdSqlName +
                ", portal_table.tablename, portal_table.tableid " +
                " FROM PORTAL_DATASET, portal_config, portal_table " +
                " WHERE PORTAL_DATASET.ConfigId =  PORTAL_CONFIG.ConfigId " +
                " AND PORTAL_DATASET.tableid = portal_table.tableid " +
                " AND   (PORTAL_DATASET.VerticalId = ? OR PORTAL_DATASET.VerticalId = 0)" +
                " and PORTAL_DATASET.ConfigId IN " + Sql.InClause(_configData) + " " +
                "ORDER BY PORTAL_DATASET.name, PORTAL_DATASET.VerticalId DESC, PORTAL_DATASET.ConfigId DESC";

            var rs = this.ExecuteQuery(query, VerticalId);
            string currentName = String.Empty;
            while (!rs.EOF)
            {
                var name = rs["name"].ToString();
                // Only the first, highest-priority row of each name becomes a table row; later
                // rows with the same name are skipped.
                if (name != currentName)
                {
                    currentName = name;

                    Response.Write("<TR><TD>" + HttpUtility.HtmlEncode(name) + "</TD><TD>" + HttpUtility.HtmlEncode(rs["tablename"].Value) + " (" + HttpUtility.HtmlEncode((string) rs[infoAreaIdSqlName]) + ")" + "</TD><TD>");

                    var configId = int.Parse(rs["ConfigId"].ToString(), CultureInfo.CurrentCulture);
                    var datasetId = int.Parse(rs["datasetid"].ToString(), CultureInfo.CurrentCulture);
                    // Sets owned by the page's configuration get edit and delete buttons;
                    // inherited ones get view and copy, matching the modes OnLoad handles.
                    if (configId == ConfigId)
                    {
                        // The name is JavaScript-encoded and wrapped in double quotes (char 34) to
                        // form a string argument of delete_dataset.
                        Response.Write(ImageTools.GetButtonHtml("edit-s", "edit_dataset (" + datasetId + ");")
                            + "</td><td>" + ImageTools.GetButtonHtml("delete-s", "delete_dataset (" + datasetId + ", " + (char) 34 + HttpUtility.JavaScriptStringEncode(name) + (char) 34 + ");"));
                    }

                    else
                    {
                        Response.Write(ImageTools.GetButtonHtml("textinput-search-s", "view_dataset (" + datasetId + ");")
                            + "</td><td>" + ImageTools.GetButtonHtml("add-s", "copy_dataset (" + datasetId + ");"));
                    }

                    Response.Write("</TD><TD>" + HttpUtility.HtmlEncode(rs["ConfigName"].Value) + "</TD></TR>");
                }

                rs.MoveNext();
            }

            // The last row holds the inputs for a new set: a name box and a table select that is
            // written empty.
            Response.Write("<tr><td><INPUT type='text' style='width:150' id='newName'></TD><TD><SELECT id='selTable' name='selTable'></SELECT>");

            Response.Write("</td><td colspan=2>");
            Response.Write(ImageTools.GetButtonHtml("add-s", "new_dataset();"));
            Response.Write("</TD><TD></TD></TR></TABLE>");
        }

        /// <summary>
        /// Выводит HTML-элементы для просмотра и редактирования информации о наборе данных
        /// </summary>
        private void WriteBodyForEdit()
        {
            // The form posts back to this page with no mode field, which OnLoad treats as Update.
            Response.Write("<form id=frmDataset name=frmDataset action='OfflineDataSets.aspx' method='POST'><table>");
            Response.Write("<table class='u8-designer-table'>");
            Response.Write("<TR><TD align='right'><B>InfoArea:</B></TD><TD><DIV id='divInfoAreaInfo'></DIV></TD></TR>");

            Response.Write("<TR><td align='right'><B>DisplayText:</B></TD><TD><DIV id='divText'></DIV></TD></TR>");

            Response.Write("<TR><td align='right'><B>Ignore:</B></TD><TD><INPUT type='checkbox' id='chkHide' name='chkHide' ");
            // The Ignore checkbox mirrors Hide being non-zero and is disabled for read-only sets.
            if ( _dataSet != null && _dataSet.Hide != 0)
                Response.Write(" checked");
            if (_readOnly)
                Response.Write(" disabled='true'");
            Response.Write("></TD></TR>");

            Response.Write("<tr valign=top><td align='right'><B>Recordsets:</B></td><td><DIV id='divRecordsets'></DIV></TD></TR>");
            Response.Write("<tr valign=top><td align='right'><B>Sync Dependent:</B></td><td><DIV id='divDependents'></DIV></TD></TR>");

            // The Save button appears only for editable sets, so read-only sets cannot be posted
            // from here.
            if (!_readOnly)
            {
                Response.Write("<TR><TD></TD><TD colspan=3>");
                Response.WriteButton("Save", "save();", "btnSave");
                Response.Write("</TD></TR>");
            }
            Response.Write("</td></tr></table;>");

            // postParameters is an empty container in the form, written here without content.
            Response.Write("<DIV id='postParameters'></DIV>");

            Response.Write(String.Format(CultureInfo.CurrentCulture, "<input type=hidden name=configurationid id=configurationid value=\"{0}\">", ConfigId));
            Response.Write(String.Format(CultureInfo.CurrentCulture, "<input type=hidden name=VerticalId id=VerticalId value=\"{0}\">", VerticalId));
            // datasetid is what OnLoad reads on POST to know which set to update.
            Response.Write(String.Format(CultureInfo.CurrentCulture, "<input type=hidden name=datasetid id=datasetid value=\"{0}\">", _dataSetId));
            // tableid takes the value WriteScripts left in _tableId, or -1 if it did not run.
            Response.Write(String.Format(CultureInfo.CurrentCulture, "<input type=hidden name=tableid id=tableid value=\"{0}\">", _tableId));
            Response.Write(String.Format(CultureInfo.CurrentCulture, "<input type=hidden name=PageCount id=PageCount value=\"{0}\">", PageCount));
            Response.Write("</form>");
        }

        #endregion
    }
}
