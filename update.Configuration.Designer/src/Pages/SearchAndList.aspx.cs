/*
 * Serves the Search&List designer page in three roles. On POST it saves the edited form; on GET it
 * may create, delete or copy an entry according to mode; it then renders either one entry's editor
 * or the list of all entries. OnLoad picks the view by leaving _searchAndListId at an entry's id
 * or at -1, and WriteHtml branches on that value. Saves are guarded by comparing the modification
 * time posted back in a hidden field with the stored one, and a skipped save is carried forward in
 * the notsavedalreadyupdated field.
 */
namespace update.Configuration.Designer.Pages
{
	using System;
	using System.Web;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Globalization;
	using update.Configuration.Dao;
	using update.Configuration.Data;
	using update.Configuration.Entities;
	using update.Configuration.Designer.Channels;
	using update.Configuration.Designer.Data;
	using update.Configuration.Designer.Lib;
	using SearchAndListEntity = update.Configuration.Entities.SearchAndList;
	using UnitType = update.Configuration.Contracts.UnitType;

	public class SearchAndList : DesignerPage
	{
		/// <summary>
		/// Configuration IN clause from GetConfigInClause, concatenated into the list and filter
		/// queries.
		/// </summary>
		private string _configInString;
		private int _searchAndListId;
		/// <summary>
		/// Config and vertical of the entry being shown. WriteListHtml overwrites them for each
		/// listed row, so after it runs they hold the last listed row's values.
		/// </summary>
		private int _actConfigId;
		private string _applicationType;
		private int _actVerticalId;
		private string _searchAndListName;
		private string _description;
		/// <summary>
		/// True after any POST, including one whose update was skipped by the modification time
		/// check.
		/// </summary>
		private bool _wasSaved;
		private string _lastModifyTime;
		/// <summary>
		/// Set when a POST was not saved because the stored entry is newer, or when the form
		/// already carried the flag. It is written back into the notsavedalreadyupdated hidden
		/// field, which the next POST reads.
		/// </summary>
		private bool _notSavedAlreadyUpdated;

		protected bool IsReadOnly { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			_applicationType = Session.TargetApplication;

			var dao = CreateDao<SearchAndListDao>();
			string name = string.Empty;
			string mode;

			// Update or Read?
			if(Request.ServerVariables["REQUEST_METHOD"] == "POST")
			{
				mode = string.Empty;
				NameValueCollection form = Request.Form;

				_searchAndListId = form.GetInt32 ("searchandlistid", -1);

				// Saving is the default; only the concurrency check below can turn it off.
				var update = true;

				string lastModifyTime = form.GetString("lastmodifytime");
				var notSavedAlreadyUpdated = form.GetBool("notsavedalreadyupdated");

				// The check runs only when the form sent a modification time or the skip flag; a
				// form with neither is saved unconditionally.
				if (lastModifyTime != null || notSavedAlreadyUpdated)
				{
					var dbLastModifyTime = Channel.GetLastModifyTime(_searchAndListId, "SearchAndList");
					// Compares the timestamp strings ignoring case. If the stored value sorts
					// after the posted one, the entry changed after the form was rendered and the
					// update is skipped; a previously set flag skips it as well.
					if ((dbLastModifyTime != null && string.Compare(dbLastModifyTime, lastModifyTime, true) > 0) || notSavedAlreadyUpdated)
					{
						update = false;
						_notSavedAlreadyUpdated = true;
					}
				}

				// The entity is rebuilt only from form fields; AbcSearchFieldId is fixed at
				// Int32.MinValue rather than read from the form.
				var searchAndList = new SearchAndListEntity
                {
                    Id = form.GetInt32("searchandlistid", -1),
                    FieldGroupName = form.GetString("fieldgroupname"),
                    HeaderGroupName = form.GetString("headergroupname"),
                    MenuName = form.GetString("menu"),
                    DefaultActionMenuName = form.GetString("defaultaction"),
                    AbcSearchFieldId = Int32.MinValue,
                    HelpId = form.GetString("helpid"),
                    ViewManagerObject = form.GetString("viewmanagerobject"),
				    BottomContextMenu = form.GetString("bottomcontextmenu"),
                    FilterName = form.GetString("filtername"),
                    Description = form.GetString("description")
			    };

				if (update)
				{
					dao.Update(searchAndList, BuildUnitHistoryInfo("unitHistoryInfo"));
				}
					
				// Set even when update is false, so wasSaved is reported true for every POST.
				_wasSaved = true;
			}
			else
			{
				NameValueCollection qs = Request.QueryString;
				_searchAndListId = qs.GetInt32("id", -1);
				name = qs.GetString("name");
				mode = qs.GetString("mode", string.Empty);

				// GET requests start read-only; OnLoad recomputes this below when an existing
				// entry is loaded.
				IsReadOnly = true;

				// Any other mode value performs no action but, being non-empty, still sends the
				// page to the list view below.
				switch (mode)
				{
					case "New":
						// New entries are created in the current configuration and vertical, using
						// the name and tableid from the query string; tableid defaults to -1.
						dao.Create(new SearchAndListEntity
									  {
                                          ConfigId = ConfigId,
                                          VerticalId = VerticalId,
                                          Name = name,
                                          TableId = qs.GetInt32("tableid", -1)
									  });
						break;
					case "Delete":
						dao.Delete(_searchAndListId);
						break;
					case "Copy":
						dao.Copy(ConfigAndVertical, _searchAndListId, null);
						break;
				}
			}

			// configInString must be initialize after saving new Search&List
			_configInString = GetConfigInClause();

			if(!string.IsNullOrEmpty(mode))
			{
				// After any mode action the list is shown rather than an entry, so a created,
				// deleted or copied entry is never opened directly.
				_searchAndListId = -1;
			}
			else if(_searchAndListId < 0)
			{
				// A negative id is resolved through the name in the hierarchy; if there is no name
				// or no match, the id stays -1 and the list is shown.
				_searchAndListId = -1;
				if(!string.IsNullOrEmpty(name))
				{
					var searchAndListEntity = dao.ReadByName(Session.ConfigurationHierarchy, name);
					if(searchAndListEntity != null)
					{
						_searchAndListId = searchAndListEntity.Id;
					}
				}
			}

			_searchAndListName = string.Empty;

			// An id that reads no entity still selects the entry view: the title reports it as
			// invalid and WriteEntityHtml prints the not-found message.
			if(_searchAndListId >= 0)
			{
				var searchAndListEntity = dao.ReadById(_searchAndListId);
				if(searchAndListEntity != null)
				{
					_searchAndListName = searchAndListEntity.Name;
					string titleSuffix = "Search&List Configuration '" + _searchAndListName + "'";
					// Entries from a different vertical get " (Base)" appended to the title.
					if(searchAndListEntity.VerticalId != VerticalId)
						titleSuffix += " (Base)";

					_actConfigId = searchAndListEntity.ConfigId;
					_actVerticalId = searchAndListEntity.VerticalId;

					_description = searchAndListEntity.Description;

					// Editing is allowed only for entries owned by the current configuration and
					// vertical; anything inherited is shown read-only.
					IsReadOnly = _actConfigId != ConfigId || _actVerticalId != VerticalId;
					// Kept for the lastmodifytime hidden field that the next POST compares
					// against.
					_lastModifyTime = Channel.GetLastModifyTime(_searchAndListId, "SearchAndList");

					PageTitle = titleSuffix;
				    PackageContext = new PackageContext
				    {
				        UnitType = UnitType.SearchAndList,
				        Name = searchAndListEntity.Name,
				        ConfigId = _actConfigId
				    };
				}
				else
				{
					PageTitle = "Invalid Search&List-Id " + Convert.ToString(_searchAndListId, CultureInfo.CurrentCulture);
				}
			}
			else
			{
				PageTitle = "Search&List Configurations";
			}
		}

		/// <summary>
		/// Returns "-" for null or empty text, otherwise the trimmed, HTML-encoded text in bold,
		/// e.g. "  Main " becomes "&lt;b&gt;Main&lt;/b&gt;".
		/// </summary>
		protected string DisplayString(string text)
		{
			return string.IsNullOrEmpty(text) ? "-" : "<b>" + HttpUtility.HtmlEncode(text.Trim()) + "</b>";
		}

		protected void WriteScripts()
		{
			// Emits script variables from whatever OnLoad, and WriteEntityHtml or WriteListHtml if
			// they have already run, last stored in these fields.
			Response.WriteVar("readOnly", IsReadOnly);
			Response.WriteVar("description", _description);
			Response.WriteVar("wasSaved", _wasSaved);
			Response.WriteVar("searchAndListName", _searchAndListName);
			Response.WriteVar("searchAndListId", _searchAndListId);
			Response.WriteVar("notSavedAlreadyUpdated", _notSavedAlreadyUpdated);
		}

		protected void WriteHtml()
		{
			// -1 is the list sentinel set by OnLoad; any other id renders the entity editor, even
			// an id with no stored entry.
			if(_searchAndListId != -1)
			{
				WriteEntityHtml();
			}
			else
			{
				WriteListHtml();
			}
		}

		private void WriteEntityHtml()
		{
			var dao = CreateDao<SearchAndListDao>();
			var tableDao = CreateDao<TableDao>();
			var configDao = CreateDao<ConfigurationInfoDao>();

			// The entity is read again instead of reused from OnLoad, and ownership, description
			// and read-only state are recomputed from it.
			SearchAndListEntity searchAndList = dao.ReadById(_searchAndListId);

			if(searchAndList == null)
			{
				Response.Write("<H3>SearchAndList-Configuration with id #" + Convert.ToString(_searchAndListId, CultureInfo.CurrentCulture) + " does not exist.</H3>");
				return;
			}

			int tableId = searchAndList.TableId;
			_actConfigId = searchAndList.ConfigId;
			_actVerticalId = searchAndList.VerticalId;

			_description = searchAndList.Description;

			IsReadOnly = _actConfigId != ConfigId || _actVerticalId != VerticalId;

			Response.Write("<div class='u8-panel'>");
			Response.Write("<table class='u8-designer-table'>");

			// The table is read with the entry's own vertical, so an inherited entry shows the
			// table from its own vertical.
			var table = tableDao.ReadById(tableId, searchAndList.VerticalId);
			Response.Write("<TR><TD class='u8-label'>Infoarea</TD><TD colspan='2'><strong>" + HttpUtility.HtmlEncode(table.InfoAreaName) + " (" + HttpUtility.HtmlEncode(Convert.ToString(table.InfoAreaId, CultureInfo.CurrentCulture)) + ")</strong></td></tr>");

			var configInfo = configDao.ReadById(searchAndList.ConfigId);
			Response.Write("<TR><TD class='u8-label'>Configuration</TD><TD colspan='2'>" + HttpUtility.HtmlEncode(configInfo.Name) + "</TD></TR>");

			// Each property row has a label, then the value (plain text when read-only, otherwise
			// a select box from WriteInfoareaSelectBox limited to the entry's table), then a link
			// cell from WriteLinkHtml.
			Response.Write("<TR><TD class='u8-label'>Field Group</TD><TD>");
			if(IsReadOnly)
			{
				Response.Write(DisplayString(searchAndList.FieldGroupName));
			}
			else
			{
				WriteInfoareaSelectBox("fieldgroupname", "FG", tableId, searchAndList.FieldGroupName, true);
			}
			Response.Write("</TD><TD>");
			WriteLinkHtml(searchAndList.FieldGroupName, "FG");
			Response.Write("</TD></TR>");

			Response.Write("<TR><TD class='u8-label'>Header Group</TD><TD>");
			if(IsReadOnly)
			{
				Response.Write(DisplayString(searchAndList.HeaderGroupName));
			}
			else
			{
				WriteInfoareaSelectBox("headergroupname", "HG", tableId, searchAndList.HeaderGroupName, true);
			}
			Response.Write("</TD><TD>");
			WriteLinkHtml(searchAndList.HeaderGroupName, "HG");
			Response.Write("</TD></TR>");

			Response.Write("<TR><TD class='u8-label'>Context Menu</TD><TD>");
			if(IsReadOnly)
			{
				Response.Write(DisplayString(searchAndList.MenuName));
			}
			else
			{
				WriteInfoareaSelectBox("menu", "MENU", tableId, searchAndList.MenuName, false);
			}
			Response.Write("</TD><TD>");
			WriteLinkHtml(searchAndList.MenuName, "MENU");
			Response.Write("</TD></TR>");

			Response.Write("<TR><TD class='u8-label'>Default Action</TD><TD>");
			if(IsReadOnly)
			{
				Response.Write(DisplayString(searchAndList.DefaultActionMenuName));
			}
			else
			{
				// The default action choices come from the "ACTION" list, while its link cell uses
				// the "MENU" kind, like the context menu row.
				WriteInfoareaSelectBox("defaultaction", "ACTION", tableId, searchAndList.DefaultActionMenuName, true);
			}
			Response.Write("</TD><TD>");
			WriteLinkHtml(searchAndList.DefaultActionMenuName, "MENU");
			Response.Write("</TD></TR>");

			// The markup leaves both the description cell and its hidden field empty; the text
			// itself is only emitted through the description script variable.
			Response.Write("<tr><td class='u8-label'>Description</td><td><div id='description'></div></td><td></td></tr>");
			Response.Write("<input type='hidden' name='description'" + " value=''>");

			Response.Write("<TR><TD class='u8-label'>Help ID</TD><TD>");
			string helpId = searchAndList.HelpId;
			if (IsReadOnly)
			{
				Response.Write(DisplayString(helpId));
			}
			else
			{
				Response.Write("<input type='text' id='helpid' style='width:300px' name='helpid' value='");
				// The help id is trimmed and attribute-encoded; null becomes an empty value.
				Response.Write(HttpUtility.HtmlAttributeEncode((helpId ?? string.Empty).Trim()));
				Response.Write("'>");
			}
			Response.Write("</TD><TD></TD></TR>");

			string filterName = searchAndList.FilterName;
			// Only the "tablet" target application gets a filter selector; for others the current
			// filter goes into a hidden field, so the POST writes it back unchanged.
			if(_applicationType == "tablet") {
				WriteFiltersHtml(filterName, tableId);
			}
			else {
				Response.Write("<input type='hidden' name='filtername' value='" + HttpUtility.HtmlEncode(filterName) + "' />");
			}

			Response.Write("</TABLE>");
			Response.Write("</div>");

			// unit history
			Response.Write(@"<div class='u8-panel u8-margin-topx2'>
				<h3>Recent Changes</h3>
				<div id='unitHistory'></div>
			</div>");
			
			// The POST handler reads these hidden fields: searchandlistid selects the entry,
			// lastmodifytime drives the concurrency check, and notsavedalreadyupdated carries a
			// previous skip forward.
			Response.Write("<input type='hidden' id='BottomContextMenu' name='BottomContextMenu' value=''>" +
				  "<input type='hidden' id='ViewManagerObject' name='ViewManagerObject' value='' />");
			Response.Write("<input type='hidden' id='searchandlistid' name='searchandlistid' value='" + Convert.ToString(_searchAndListId, CultureInfo.CurrentCulture) + "' />");
			// Without a stored modification time the field is omitted, so the next POST skips the
			// check unless the skip flag is set.
			if (!string.IsNullOrEmpty(_lastModifyTime))
			{
				Response.Write("<input type='hidden' id='lastmodifytime' name='lastmodifytime' value='" + _lastModifyTime + "' />");
			}
			Response.Write("<input type='hidden' id='notsavedalreadyupdated' name='notsavedalreadyupdated' value='" + _notSavedAlreadyUpdated.ToString() + "' />");
		}

		private void WriteFiltersHtml(string filterName, int tableId)
		{
			// Records whether the current filter matched an option, so a filter that matches none
			// can still be offered.
			bool bFound = false;

			Response.Write("<TR><TD class='u8-label'>Filter Name</TD><TD>");
			if(IsReadOnly)
			{
				Response.Write("<B>" + HttpUtility.HtmlEncode(filterName) + "</B>");
			}
			else
			{
				Response.Write("<SELECT name='filtername' style='width:300px'>");
				Response.Write("<OPTION value=''");
				// An empty filter name selects the "no filter" option.
				if(string.IsNullOrEmpty(filterName))
				{
					bFound = true;
					Response.Write(" SELECTED");
				}
				Response.Write(">no filter</OPTION>");

				// Lists distinct filter names for this table within the configurations in the IN
				// clause and in the current vertical or vertical 0; the table id and vertical id
				// are passed as parameters.
				RecordSet recordSet = this.ExecuteQuery(
					"SELECT DISTINCT name FROM PORTAL_QUERY WHERE tableid = ? AND configid IN " + _configInString 
						+ " AND (verticalid = ? OR verticalid = 0)",
						Array(new object[] { tableId, VerticalId }));

				while(!recordSet.EOF)
				{
					var name = recordSet.GetString("name");
					Response.Write("<OPTION value='" + HttpUtility.HtmlEncode(name) + "'");
					if(name == filterName)
					{
						Response.Write(" SELECTED");
						bFound = true;
					}
					Response.Write(">" + HttpUtility.HtmlEncode(name) + "</OPTION>");

					recordSet.MoveNext();
				}

				// A filter that is not among the query results is added as a selected option such
				// as "F1 (UNKNOWN)", so saving the form keeps the stored value.
				if(!bFound)
				{
					Response.Write("<OPTION value='" + HttpUtility.HtmlEncode(filterName) + "' selected>" + HttpUtility.HtmlEncode(filterName) + " (UNKNOWN)</OPTION>");
				}

				Response.Write("</SELECT>");
			}

			Response.Write("</TD></TR>");
		}

		private void WriteListHtml()
		{
			// Rows are ordered by name, then configid and verticalid descending; the duplicate
			// check in the loop below relies on this order.
			RecordSet recordSet = this.ExecuteQuery(
                Sql.VerticalSql(VerticalId, "SELECT searchandlistid, portal_searchandlist.name, portal_config.name As ConfigName, " +
                    "portal_table.tablename, portal_table.{InfoAreaId} as og, portal_searchandlist.configid, portal_searchandlist.verticalid, portal_searchandlist.description FROM " +
                    "portal_searchandlist, portal_config, portal_table WHERE " +
                    "portal_searchandlist.tableid = portal_table.tableid AND " +
                    "portal_config.configid = portal_searchandlist.configid AND " +
                    "(portal_searchandlist.verticalid = ? OR portal_searchandlist.verticalid = 0) AND portal_searchandlist.configid IN " + _configInString +
                    " ORDER BY portal_searchandlist.name, portal_searchandlist.configid DESC, portal_searchandlist.verticalid DESC"),
                Array(new object[] { VerticalId }));

			Response.Write("<fieldset class='u8-panel'><legend><h3>All Search And List Pages</h3></legend>");
			// Inputs for a new entry: a name and a table chosen from the query below, whose option
			// values are table ids.
			Response.Write("<p><span class='u8-label'>Name</span><input type='text' id='newName' name='newName'>");

			Response.Write("<span class='u8-label' style='margin-left: 5px;'>Infoarea</span><SELECT id='newTable' name='newTable' style='width:140px'>");
            // Offers only tables in the current vertical or vertical 0 that are not marked deleted
            // and have an infoarea id.
            RecordSet infoAreaSet = this.ExecuteQuery(
                    Sql.VerticalSql(VerticalId, "SELECT tableid, tablename, {InfoAreaId} as og FROM portal_table " +
                    "WHERE (verticalid = ? OR verticalid = 0) AND (Deleted = 0 OR Deleted IS NULL) AND NOT {InfoAreaId} IS NULL ORDER BY {InfoAreaId}"),
                    Array(new object[] { VerticalId }));

			Response.Write("<option value=''>Select Infoarea</option>");
			while(!infoAreaSet.EOF)
			{
				Response.Write("<option value='" + Convert.ToString(infoAreaSet.GetInt("tableid"), CultureInfo.CurrentCulture) + "'>" +
					HttpUtility.HtmlEncode(infoAreaSet.GetString("tablename")) + " (" + HttpUtility.HtmlEncode(infoAreaSet.GetString("og")) + ")</option>");
				infoAreaSet.MoveNext();
			}

			Response.Write("</SELECT><span style='margin-left: 5px'>");
			Response.WriteButton("New", "new_searchandlist();", "btnNew");
			Response.Write("</span></p>");

			Response.Write("<TABLE class='u8-designer-table alternate' style='width: 100%; table-layout: fixed;'>");
			Response.Write("<colgroup><col width='20%' /><col width='42px' /><col width='20%' /><col width='20%' /><col /></colgroup>");
			Response.Write("<tr class='u8-designer-headline'><th><div class='u8-ellipsis' title='Name'>Name</div></th><th></th><th><div class='u8-ellipsis' title='Infoarea'>Infoarea</div></th><th><div class='u8-ellipsis' title='Configuration'>Configuration</div></th><th><div class='u8-ellipsis' title='Description'>Description</div></th></tr>");
			string lastName = string.Empty;

			while(!recordSet.EOF)
			{
				string name = recordSet.GetString("name");
				// Only the first row of each name is rendered; given the sort order, that is the
				// row with the highest configid, then the highest verticalid. For example, "Main"
				// in configs 5 and 2 is listed once, from config 5.
				if(lastName != name)
				{
					var id = recordSet.GetIntAsString("searchandlistid");

					var encodedName = HttpUtility.HtmlEncode(name);
					Response.Write("<TR><TD><div class='u8-ellipsis' title='" + encodedName + "'>" + encodedName + "</div></TD>");

					// These fields are overwritten for each listed row and serve as working values
					// for the ownership checks below.
					_actConfigId = recordSet.GetInt("configid");
					_actVerticalId = recordSet.GetInt("verticalid");
					_description = recordSet.GetString("description", string.Empty);

					Response.Write("<TD align='center'>");

					// Entries owned by the current configuration and vertical get edit and delete
					// buttons; others get a view button, plus copy when they are in the current
					// vertical.
					if(_actConfigId == ConfigId && _actVerticalId == VerticalId)
					{
						Response.Write(ImageTools.GetButtonHtml("edit","show_searchandlist(" + id + ");") +
							ImageTools.GetButtonHtml("delete","delete_searchandlist(" + id + ");"));
					}
					else
					{
						Response.Write(ImageTools.GetButtonHtml("view","show_searchandlist(" + id + ");"));

						if(_actVerticalId == VerticalId)
						{
							Response.Write(ImageTools.GetButtonHtml("copy", "copy_searchandlist(" + id + ");"));
						}
					}

					Response.Write("</td>");

					var table = HttpUtility.HtmlEncode(recordSet.GetString("tablename") + " (" + recordSet.GetString("og") + ")");
					Response.Write("<TD><div class='u8-ellipsis' title='" + table + "'>" + table + "</div></TD>");

					// The configuration name is prefixed with "BASE/" for rows from a vertical
					// other than the current one, then HTML-encoded.
					var configuration = string.Empty;
					// If configuration is not the current configuration
					if(_actVerticalId != VerticalId)
						configuration = "BASE/";
					configuration += recordSet.GetString("ConfigName");
					configuration = HttpUtility.HtmlEncode(configuration);
					Response.Write("<td><div class='u8-ellipsis' title='" + configuration + "'>" + configuration + "</div></TD>");

					var description = HttpUtility.HtmlEncode(recordSet.GetString("description"));
					Response.Write("<TD><div class='u8-ellipsis' title='" + description + "'>" + description + "</div></TD></tr>");

					lastName = name;
				}

				recordSet.MoveNext();
			}

			Response.Write("</TABLE></fieldset>");
		}
	}
}
