/*
 * Loads or saves a single header unit for the designer and renders its editing page. A POST goes
 * through Save, which stores the form with HeaderTools.SaveHeader and copies the returned entity
 * into the page state; a GET resolves the header from the query string (id, or name, group and
 * type). OnLoad then finds the header group, the header row visible through the configuration
 * chain, whether it is editable, the title and the package context. WriteScripts and WriteHtml
 * only read the fields OnLoad sets, so their output is meaningful only after it has run.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using update.Configuration.Data;
using update.Configuration.Designer.Channels;
using update.Configuration.Designer.Lib;
using update.Configuration.Designer.Data;
using update.Lib.Web.Json;
using update.Configuration.Entities;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages {
	public class Header : DesignerPage {
		/// <summary>
		/// Bit set of Contracts.HeaderFlags; WriteCheckBox and WriteRadioButton test individual
		/// bits of it.
		/// </summary>
		protected int DisplayType { get; private set; }
		protected int HeaderGroupId { get; private set; }
		protected int HeaderTypeId { get; private set; }
		protected int HeaderId { get; private set; }
		protected string HeaderName { get; private set; }
		protected int CurrentActiveTab { get; private set; }
		protected string LastModifyTime { get; private set; }
		/// <summary>
		/// Set by Save when the saved entity reports the "NOW" last-modify marker.
		/// </summary>
		protected bool NotSavedAlreadyUpdated { get; private set; }
		/// <summary>
		/// SQL IN list of configuration ids from GetConfigInClause, concatenated directly into
		/// several queries.
		/// </summary>
		string _configInString;
		int _actConfigId;
		int _actVerticalId;
		int _tableId;
		int _textGroupId;
		int _textId;
		string _actImageName;
		string _imageName;
		string _headerGroupName;
		string _headerTypeName;
		/// <summary>
		/// True only when the resolved header row belongs to the current configuration and
		/// vertical; it disables or hides every editing control.
		/// </summary>
		bool _editable;
		string _description;
		bool _extendsParent;
		/// <summary>
		/// Stays -1 unless the group extends a parent and a same-named group is found in the parent
		/// configurations.
		/// </summary>
		int _extendedHeaderGroupId;
		bool _wasSaved;

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			// These defaults are reset on every request, because the POST and GET paths below each
			// fill only part of the state.
			HeaderId = -1;
			CurrentActiveTab = 0;
			_extendedHeaderGroupId = -1;
			this.NotSavedAlreadyUpdated = false;

			RecordSet rs;
			if (Request.ServerVariables["REQUEST_METHOD"] == "POST") {
				this.Save();
			} else {
				HeaderId = Request.QueryString.GetInt32 ("id", -1);
				// A negative id means a header that does not exist yet; a name given in the query
				// string marks a special (named) header with no type.
				if (HeaderId < 0) { // New
					HeaderName = Request.QueryString.GetString ("name");
					HeaderGroupId = Request.QueryString.GetInt32 ("headergroupid", -1);
					if (string.IsNullOrEmpty (HeaderName)) {
						HeaderTypeId = Request.QueryString.GetInt32 ("headertypeid", -1);
						HeaderName = string.Empty;
					} else {
						HeaderTypeId = -1;
					}
				} else { // Existing
					// For an existing header, group, type and name come from its row in
					// portal_header.
					rs = this.ExecuteQuery ("SELECT headergroupid, headertypeid, headername FROM portal_header WHERE headerid = ?", this.Array (HeaderId));
					if (!rs.EOF) {
						HeaderTypeId = rs.GetInt ("headertypeid", -1);
						HeaderGroupId = rs.GetInt ("headergroupid", -1);
						// A negative group id marks a special header, whose name is held in
						// portal_header_special instead.
						if (HeaderGroupId < 0) {
							rs = this.ExecuteQuery ("SELECT headername FROM portal_header_special WHERE headerid = ?", this.Array (HeaderId));
							if (rs.EOF) {
								HeaderName = string.Empty;
							} else {
								HeaderName = rs.GetString ("headername", string.Empty);
							}
						} else {
							HeaderName = rs.GetString ("headername", string.Empty);
						}
					} else {
						// An unknown id falls back to the same "nothing selected" values as a new
						// header without a name.
						HeaderTypeId = -1;
						HeaderName = string.Empty; // uninitialised
						HeaderGroupId = -1;
					}
				}
				// DisplayType starts at 0 and is replaced only if a header row is found further
				// down.
				DisplayType = 0;
			}
			_configInString = GetConfigInClause ();
			// Special headers have no header group, so the group name shown is "Special" and the
			// row is searched by name and vertical across the configuration chain.
			if (HeaderGroupId < 0) {
				_headerTypeName = HeaderName;
				_headerGroupName = "Special";
				if (HeaderId > 0) {
					// Only when the id is known is the lookup narrowed to that header; ORDER BY
					// configid DESC makes the first row the one from the highest configuration id
					// in the chain.
					rs = this.ExecuteQuery ("SELECT portal_header.headerid, portal_header.configid, textgroupid, textid, imagename, displaytype, verticalid, portal_header_special.description FROM portal_header, portal_header_special WHERE portal_header_special.headerid = portal_header.headerid AND portal_header_special.headername = ? AND (portal_header_special.verticalid = 0 OR portal_header_special.verticalid = ?) AND portal_header_special.headerid = ? AND portal_header.configid IN " + _configInString + " ORDER BY portal_header.configid DESC", this.Array (HeaderName, VerticalId, HeaderId));
				} else {
					rs = this.ExecuteQuery ("SELECT portal_header.headerid, portal_header.configid, textgroupid, textid, imagename, displaytype, verticalid, portal_header_special.description FROM portal_header, portal_header_special WHERE portal_header_special.headerid = portal_header.headerid AND portal_header_special.headername = ? AND (portal_header_special.verticalid = 0 OR portal_header_special.verticalid = ?) AND portal_header.configid IN " + _configInString + " ORDER BY portal_header.configid DESC", this.Array (HeaderName, VerticalId));
				}
				
				// The vertical of the found row decides editability and the "[Base]" suffix;
				// without a row the current vertical is assumed.
				if (!rs.EOF) {
					_actVerticalId = rs.GetInt ("verticalid");
				} else {
					_actVerticalId = VerticalId;
				}
				// Special headers are not tied to a table, so the sub-infoarea query in
				// WriteScripts is run with table id -1.
				_tableId = -1;
			} else {
				// For grouped headers the group row supplies its table, vertical and whether it
				// extends a parent group.
				rs = this.ExecuteQuery ("SELECT name, tableid, verticalid, configid, extendsparent FROM portal_headergroup WHERE headergroupid = ?", this.Array (HeaderGroupId));
				if (!rs.EOF) {
					_headerGroupName = rs.GetString ("name");
					_tableId = rs.GetInt ("tableid", -1);
					_actVerticalId = rs.GetInt ("verticalid");
					_extendsParent = rs.GetBoolean ("extendsparent", false);
					int configId = rs.GetInt ("configid");
					// For an extending group, the same-named group is looked up in the parent
					// configurations, highest configid first and then highest verticalid.
					if (_extendsParent) {
						ConfigData data = ConfigurationTools.GetHierarchy (configId, -1, false);
						string parentConfigInString = GetConfigInClause (data.Parent);
						rs = this.ExecuteQuery("SELECT headergroupid FROM portal_headergroup WHERE name = ? AND configid IN " + parentConfigInString + " ORDER BY configid DESC, verticalid DESC", this.Array (_headerGroupName));
						if (!rs.EOF) {
							_extendedHeaderGroupId = rs.GetInt ("headergroupid");
						}
					}
				} else {
					_headerGroupName = string.Empty;
					_tableId = -1;
				}
				// Without a header type the header is matched by name among rows whose
				// headertypeid is NULL.
				if (HeaderTypeId < 0) {
					_headerTypeName = HeaderName;
					string sql = "SELECT headerid, configid, textgroupid, textid, imagename, displaytype, description FROM portal_header WHERE headergroupid = ? AND headertypeid is Null AND headername = ? AND configid IN " + _configInString + " ORDER BY configid DESC";
					rs = this.ExecuteQuery (sql, this.Array (HeaderGroupId, HeaderName));
					// If the group itself has no matching header, the same query is repeated
					// against the parent group found above.
					if (rs.EOF && _extendsParent && _extendedHeaderGroupId > -1) {
						rs = this.ExecuteQuery (sql, this.Array (_extendedHeaderGroupId, HeaderName));
					}
				} else {
					// A typed header takes its display name from portal_headertype and is matched
					// by group and type id.
					rs = this.ExecuteQuery ("SELECT headertypename FROM portal_headertype WHERE headertypeid = ?", this.Array (HeaderTypeId));
					_headerTypeName = rs.GetString ("headertypename");
					string sql = "SELECT headerid, configid, textgroupid, textid, imagename, displaytype, description FROM portal_header WHERE headergroupid = ? AND headertypeid = ? AND configid IN " + _configInString + " ORDER BY configid DESC";
					rs = this.ExecuteQuery (sql, this.Array (HeaderGroupId, HeaderTypeId));
					if (rs.EOF && _extendsParent && _extendedHeaderGroupId > -1) {
						rs = this.ExecuteQuery (sql, this.Array (_extendedHeaderGroupId, HeaderTypeId));
					}
				}
			}
			// Get unit data
			if (!rs.EOF) {
				HeaderId = rs.GetInt ("headerid");
				_actConfigId = rs.GetInt ("configid");
				DisplayType = rs.GetInt ("displaytype");
				// For example, a row from configuration 3 viewed while ConfigId is 5 is read-only.
				// In the grouped branch _actVerticalId comes from the group row, not from the
				// header row.
				_editable = (_actConfigId == ConfigId) & (_actVerticalId == VerticalId);
				_textGroupId = rs.GetInt ("textgroupid", -1);
				_textId = rs.GetInt ("textid", -1);
				_imageName = rs.GetString ("imagename", string.Empty);
				_description = rs.GetString ("description");
			}
			// Set title
			string title;
			// Typed headers have an empty HeaderName, so the title combines the type and group
			// names instead.
			if (string.IsNullOrEmpty (HeaderName)) {
				title = "Header '" + _headerTypeName + "', Header Group '" + _headerGroupName + "'";
			} else {
				title = "Header '" + HeaderName + "'";
			}
			// A vertical other than the current one means the unit is inherited from the base
			// vertical.
			if (_actVerticalId != VerticalId) {
				title += " [Base]";
			}
			this.PageTitle = title;

			// Last-modify time and package context are only set up when the resolved row belongs
			// to the current configuration.
			if (_actConfigId == ConfigId) {
				if (HeaderId > 0) {
					this.LastModifyTime = Channel.GetLastModifyTime (HeaderId, "Header");
				}
				RecordSet packRs;
				// A known id looks the package names up by header id; otherwise the type and group
				// pair is used.
				if (HeaderId > -1) {
					packRs = GetHeaderNameForPackages (HeaderId);
				} else {
					packRs = GetHeaderNameForPackages (HeaderTypeId, HeaderGroupId);
				}
				// Both Name and ParentName are set to the header group name, with the header name
				// as SubName.
				if (packRs != null && !packRs.EOF) {
					this.PackageContext = new PackageContext () {
						UnitType = Contracts.UnitType.Header,
						Name = packRs.GetString ("headergroupname"),
						SubName = packRs.GetString ("headername"),
						ParentUnitType = "HeaderGroup",
						ParentName = packRs.GetString ("headergroupname"),
						ConfigId = this._actConfigId
					};
				}
			}
		}

		/// <summary>
		/// Returns the header and group names for one header id in Session.ConfigId, in the current
		/// vertical or vertical 0.
		/// </summary>
		private RecordSet GetHeaderNameForPackages (int headerId) {
			return this.ExecuteQuery ("SELECT headername, headergroupname, headergroupid " +
				" FROM portal_allheaders " +
				" WHERE headerid = ? " +
				" AND configid = ? " +
				" AND (verticalId = ? OR verticalId = 0)"
				, this.Array (headerId, Session.ConfigId, VerticalId));
		}

		/// <summary>
		/// Same lookup by header type and group, joining portal_header to turn the pair into header
		/// ids.
		/// </summary>
		private RecordSet GetHeaderNameForPackages (int headerTypeId, int headerGroupId) {
			return this.ExecuteQuery ("SELECT ah.headername, ah.headergroupname, ah.headergroupid "
				+ " FROM portal_allheaders ah "
				+ " JOIN portal_header h ON ah.headerId = h.headerId "
				+ " WHERE h.headertypeid = ? "
				+ " AND h.headergroupid = ? "
				+ " AND ah.configid = ? "
				+ " AND (ah.verticalId = ? OR ah.verticalId = 0)"
				, this.Array (headerTypeId, headerGroupId, Session.ConfigId, VerticalId));
		}

		/// <summary>
		/// Stores the posted header and loads the saved values into the fields the rest of OnLoad
		/// and the writers read.
		/// </summary>
		private void Save() {
			// The header's current text reference is read before saving and passed to SaveHeader;
			// if no row exists the two fields keep their default value of 0.
			RecordSet rs = this.ExecuteQuery ("SELECT textgroupid, textid FROM portal_header WHERE headerid = ?", this.Array (Request.Form.GetInt32 ("headerid", -1)));
			if (!rs.EOF) {
				_textGroupId = rs.GetInt ("textgroupid", -1);
				_textId = rs.GetInt ("textid", -1);
			}
			Entities.Header headerEntity = HeaderTools.SaveHeader (Request.Form, Connection, BuildUnitHistoryInfo("unitHistoryInfo"), _textGroupId, _textId, this.ConfigId, this.VerticalId);
			HeaderGroupId = headerEntity.HeaderGroupId;
			HeaderTypeId = headerEntity.HeaderTypeId;
			HeaderId = headerEntity.Id;
			HeaderName = headerEntity.Name;
			DisplayType = headerEntity.Flags;
			_imageName = headerEntity.ImageName;
			_textGroupId = headerEntity.TextGroupId;
			_textId = headerEntity.TextId;
			_description = headerEntity.Description;
			_wasSaved = true;
			// "NOW" as the last-modify time sets the flag that WriteScripts emits as
			// notSavedAlreadyUpdated.
			if (headerEntity.LastModifyTime == "NOW") {
				this.NotSavedAlreadyUpdated = true;
			}
		}

		/// <summary>
		/// Emits JavaScript assignments and element writes; arrays such as alldirectbuttons,
		/// allinfoareas and links must already be declared by the surrounding page script.
		/// </summary>
		protected void WriteScripts () {
			Response.WriteAssignment ("CurrentActiveTab", this.CurrentActiveTab);
			Response.WriteAssignment ("headerid", this.HeaderId);
			Response.WriteAssignment ("tableid", _tableId);
			Response.WriteAssignment ("editable", _editable);
			Response.WriteAssignment ("textgroupid", _textGroupId);
			Response.WriteAssignment ("textid", _textId);
			Response.WriteVar ("description", _description);
			Response.WriteVar ("imageName", _imageName);
			Response.WriteVar ("wasSaved", _wasSaved);
			Response.WriteVar ("notSavedAlreadyUpdated", this.NotSavedAlreadyUpdated);

			// All directbuttons leading to string-array allDirectbuttons
			RecordSet rs = this.ExecuteQuery ("SELECT name, imagename, description FROM portal_directbuttons WHERE configid IN " + _configInString + " AND (verticalid = 0 OR verticalid = ?) ORDER BY name, configid DESC", this.Array (VerticalId));
			int i = 0;
			string lastName = string.Empty;
			while (!rs.EOF) {
				string name = rs.GetString ("name");
				// Only the first row of each name is written: a button defined in configurations 5
				// and 2 gets its description and image from configuration 5. The index i counts
				// distinct names only.
				if (lastName != name) {
					Response.Write ("alldirectbuttons[" + i.ToString (System.Globalization.CultureInfo.CurrentCulture) + "]=" + JsonConvert.ToQuotedString (name) + ";\r\n");
					Response.Write ("directbuttondescriptions[" + JsonConvert.ToQuotedString (name) + "]=" + JsonConvert.ToQuotedString (rs.GetString ("description")) + ";\r\n");
					// _actImageName serves here only as a temporary holder for the current row's
					// image.
					_actImageName = rs.GetString ("imagename");
					Response.Write ("directbuttonimage[" + JsonConvert.ToQuotedString (name) + "]=" + JsonConvert.ToQuotedString (_actImageName) + ";\r\n");
					lastName = name;
					i++;
				}
				rs.MoveNext ();
			}

			// GetAllInfoareas leading to array allInfoareas
			rs = this.ExecuteQuery (Sql.VerticalSql (this.VerticalId, "SELECT portal_table.tableid, tablename, {InfoAreaId} AS og FROM portal_table WHERE (verticalid = ? OR verticalid = 0) AND NOT {InfoAreaId} IS NULL ORDER BY portal_table.{InfoAreaId}"), this.Array (VerticalId));
			while (!rs.EOF) {
				Response.Write ("allinfoareas[" + rs.GetIntAsString ("tableid") + "]= " + JsonConvert.ToQuotedString (rs.GetString ("tablename") + " (" + rs.GetString ("og") + ")") + ";\r\n");
				rs.MoveNext ();
			}

			// GetInfoareasAndRelations leading to array allSubInfoareas
			rs = this.ExecuteQuery (Sql.VerticalSql (this.VerticalId, "SELECT DISTINCT portal_table.tableid, tablename, {InfoAreaId} AS og FROM portal_table, portal_relations WHERE NOT portal_table.{InfoAreaId} IS NULL AND (portal_relations.verticalid = ? OR portal_relations.verticalid = 0) AND portal_relations.tableid = ? AND (portal_table.verticalid = portal_relations.verticalid OR portal_table.verticalid = 0) AND portal_table.tableid = portal_relations.relatedtableid AND (portal_relations.relationtype = 2 OR portal_relations.relationtype = 1) ORDER BY portal_table.{InfoAreaId}")
				, this.Array (VerticalId, _tableId));
			while (!rs.EOF) {
				Response.Write ("allsubinfoareas[" + rs.GetIntAsString ("tableid") + "]= " + JsonConvert.ToQuotedString (rs.GetString ("tablename") + " (" + rs.GetString ("og") + ")") + ";\r\n");
				rs.MoveNext ();
			}

			// Read directbuttons leading to array directbuttons
			rs = this.ExecuteQuery ("SELECT directbuttonname FROM portal_header_buttons WHERE headerid = ? ORDER BY buttonnr", this.Array (HeaderId));
			i = 0;
			while (!rs.EOF) {
				Response.Write ("directbuttons[" + i.ToString (System.Globalization.CultureInfo.CurrentCulture) + "]=" + JsonConvert.ToQuotedString (rs.GetString ("directbuttonname")) + ";\r\n");
				i++;
				rs.MoveNext ();
			}

			// Read infoareas leading to array subinfoareas
			rs = this.ExecuteQuery ("SELECT tableid, textgroupid, textid, filtername, flags, fieldgroupname, headergroupname, sublistkey, flags, linkid, sublistparams, contextmenu, searchandlistname, formname, processid FROM portal_header_infoareas WHERE headerid = ? ORDER BY nr", this.Array (HeaderId));
			i = 0;
			while (!rs.EOF) {
				int textGroupId = rs.GetInt ("textgroupid", -1);
				int textId = rs.GetInt ("textid", -1);
				string textCaption = string.Empty;
				// A caption is only looked up when both ids are at least 0, with one extra query
				// per row; otherwise it stays empty.
				if (textGroupId > -1 & textId > -1) {
					RecordSet ra = this.ExecuteQuery ("SELECT default_text FROM portal_textfromid WHERE textgroupid = ? AND nr = ?", this.Array (textGroupId, textId));
					if (!ra.EOF) {
						textCaption = ra.GetString ("default_text");
					}
				}
				string fieldGroupName = rs.GetString ("fieldgroupname", string.Empty);
				string headerGroupName = rs.GetString ("headergroupname", string.Empty);
				string filterName = rs.GetString ("filtername", string.Empty);
				string subListKey = rs.GetString ("sublistkey", string.Empty);
				int flags = rs.GetInt ("flags");
				int linkId = rs.GetInt ("linkid", -1);
				string subListParams = rs.GetString("sublistparams", string.Empty);
				string contextMenu = rs.GetString("contextmenu", string.Empty );
				string searchAndListName = rs.GetString("searchandlistname", string.Empty);
				string formName = rs.GetString("formname", string.Empty);
				int processId = rs.GetInt ("processid", -1);

				// Layout: tableid, then [textgroupid, textid, caption], then field group, header
				// group, filter, sublist key, flags, link id, sublist params, context menu,
				// search-and-list name, form name and process id.
				Response.Write ("subinfoareas[" + JsonConvert.ToString (i) + "]= [" + rs.GetIntAsString ("tableid") + ", Array (" 
					+ JsonConvert.ToString(textGroupId) + ", " + JsonConvert.ToString(textId) 
					+ ", " + JsonConvert.ToQuotedString(textCaption) + "), " 
					+ JsonConvert.ToQuotedString (fieldGroupName) + ", " + JsonConvert.ToQuotedString (headerGroupName) 
					+ ", " + JsonConvert.ToQuotedString (filterName) + ", " + JsonConvert.ToQuotedString(subListKey) 
					+ ", " + JsonConvert.ToString(flags) + ", " + JsonConvert.ToString(linkId)
					+ ", " + JsonConvert.ToQuotedString(subListParams)
					+ ", " + JsonConvert.ToQuotedString (contextMenu)
					+ ", " + JsonConvert.ToQuotedString (searchAndListName)
					+ ", " + JsonConvert.ToQuotedString (formName)
					+ ", " + JsonConvert.ToString(processId)
					+ "];\r\n");
				i++;
				rs.MoveNext ();
			}
			// Header links in nr order, each written as [textgroupid, textid, text, messagenr,
			// flags].
			rs = this.ExecuteQuery ("SELECT textgroupid, textid, messagenr, flags FROM portal_header_links WHERE headerid = ? ORDER BY nr", this.Array (HeaderId));
			i = 0;
			while (!rs.EOF) {
				int displayTextGroupId = rs.GetInt ("textgroupid", -1);
				int displayTextId = rs.GetInt ("textid", -1);
				string displayText = string.Empty;
				// Here the text group must be above 0 and the text id at least 0, a stricter rule
				// than the infoarea captions above.
				if (displayTextGroupId > 0 & displayTextId >= 0) {
					displayText = this.GetDefaultTextFromGroupId (displayTextGroupId, displayTextId);
				}
				int linkFlags = rs.GetInt ("flags");
				Response.Write ("links[" + i.ToString (System.Globalization.CultureInfo.CurrentCulture) + "]= Array (" + displayTextGroupId.ToString (System.Globalization.CultureInfo.CurrentCulture) + ", " + displayTextId.ToString () + ", " + JsonConvert.ToQuotedString (displayText) + ", " + rs.GetIntAsString ("messagenr") + ", " + linkFlags.ToString () + ");\r\n");
				i++;
				rs.MoveNext ();
			}
		}
		/// <summary>
		/// Renders the form for text, image, display flags, the web-only related view layout and
		/// description, followed by three empty fieldset containers for buttons, infoareas and
		/// links.
		/// </summary>
		protected void WriteHtml () {
			Response.Write ("<table>");
			Response.Write ("<tr><td class='u8-label'>Text</td><td><table><tr><td><div id='divFormattext'>");
			// The default text appears only when a text group is set.
			if (_textGroupId > -1) {
				Response.Write ("<strong>" + this.GetDefaultTextFromGroupId (_textGroupId, _textId) + "</strong>");
			}
			Response.Write ("</div></td><td>");
			if (_editable) {
				Response.Write (ImageTools.GetButtonHtml ("edit", "edit_text(this);"));
			}
			Response.Write ("</td></tr></table></td>");

			// Image combobox
			Response.Write ("</tr>");
			// The current image name is always written in a data attribute; only the control next
			// to it depends on editability.
			Response.Write ("<tr><td class='u8-label'>Image</td><td><table><tr><td><span data-imagename='" + System.Web.HttpUtility.HtmlAttributeEncode (_imageName) + "'></span></td>");
			// In editable mode a select lists every distinct image name in the configuration
			// chain, preceded by an empty option chosen when no image is set.
			if (_editable) {
				Response.Write ("<td><select id='imagename' name='imagename'>");
				Response.Write ("<option value=''");
				if (string.IsNullOrEmpty (_imageName)) {
					Response.Write (" selected='selected'");
				}
				Response.Write ("></option>");
				RecordSet rs = this.ExecuteQuery ("SELECT DISTINCT name FROM portal_images WHERE configid IN " + _configInString + " ORDER BY name");
				while (!rs.EOF) {
					_actImageName = rs.GetString ("name");
					Response.Write ("<option value='" + System.Web.HttpUtility.HtmlAttributeEncode (_actImageName) + "'");
					if (_imageName == _actImageName) {
						Response.Write (" selected='selected'");
					}
					Response.Write (">" + System.Web.HttpUtility.HtmlEncode (_actImageName) + "</option>");
					rs.MoveNext ();
				}
				Response.Write ("</select></td>");
			} else {
				Response.Write ("<td>" + System.Web.HttpUtility.HtmlEncode (_imageName) + "</td>");
			}
			Response.Write ("</tr></table></td>");

			// Display options
			Response.Write ("</tr>");
			Response.Write ("<tr><td></td><td class='headerflags'>");
			// Each checkbox reflects one HeaderFlags bit of DisplayType.
			this.WriteCheckBox (Contracts.HeaderFlags.ButtonWithText, "buttonwithtexts", "Show buttons with text");
			this.WriteCheckBox (Contracts.HeaderFlags.Button2nd, "button2nd", "Show buttons in extra line");
			this.WriteCheckBox (Contracts.HeaderFlags.NoBorder, "noborder", "Use plain style (no borders)");
			this.WriteCheckBox (Contracts.HeaderFlags.PageHeader, "pageheader", "Use page header style");
			this.WriteCheckBox (Contracts.HeaderFlags.FixedSublistTabWidth, "fixedtabwidth", "Fixed tab width (SublistTabWidth)");
			Response.Write ("</td></tr>");

			// Related Layout Views (WEB only)
			if (Session.TargetApplication == "web") {
				// The layout choice appears only for the two related-view special headers and only
				// when the target application is "web".
				if (HeaderTypeId == (int) Contracts.SpecialHeader.RelatedView || HeaderTypeId == (int) Contracts.SpecialHeader.RelatedViewTiming) {
					Response.Write ("<tr><td class='u8-label'>Related View Layout</td><td class='relatedviewlayout'>");
					// The radio values 0, 1 and 2 match the two-bit code WriteRadioButton derives
					// from SublistsAsTabs and SublistsStacked.
					this.WriteRadioButton ("relatedviewlayout_tabs", "relatedviewlayout", "Tabs", 0, Contracts.HeaderFlags.SublistsAsTabs, Contracts.HeaderFlags.SublistsStacked);
					this.WriteRadioButton ("relatedviewlayout_oneColumn", "relatedviewlayout", "One column", 1, Contracts.HeaderFlags.SublistsAsTabs, Contracts.HeaderFlags.SublistsStacked);
					this.WriteRadioButton ("relatedviewlayout_twoColumns", "relatedviewlayout", "Two columns", 2, Contracts.HeaderFlags.SublistsAsTabs, Contracts.HeaderFlags.SublistsStacked);
					Response.Write ("</td></tr>");
				}
			}

			//Description
			Response.Write ("<tr><td class='u8-label'>Description</td><td><div id='description'></div></td></tr>");

			Response.Write ("</table>");
			this.WriteOptionDiv ("divDirectbuttons", "Buttons");
			this.WriteOptionDiv ("divSubInfoareas", "Infoareas");
			this.WriteOptionDiv ("divLinks", "Links");
		}

		/// <summary>
		/// Writes a checkbox that uses id as both name and id; it is checked only when every bit of
		/// flag is set in DisplayType and disabled when the header is not editable.
		/// </summary>
		private void WriteCheckBox (Contracts.HeaderFlags flag, string id, string text) {
			Response.Write (System.String.Format (System.Globalization.CultureInfo.CurrentCulture, "<div class='flag'><input type='checkbox' name='{0}' id='{0}'", id));
			if ((this.DisplayType & (int)flag) == (int)flag) {
				Response.Write (" checked='checked'");
			}
			if (!_editable) {
				Response.Write (" disabled='disabled'");
			}
			Response.Write (System.String.Format (System.Globalization.CultureInfo.CurrentCulture, " /><label for='{0}'>{1}</label></div>", id, text));
		}
		/// <summary>
		/// Encodes the given flags as a binary number (flags[0] weighs 1, flags[1] weighs 2) and
		/// checks the button whose value equals it. With only SublistsAsTabs set the result is 1,
		/// so "One column" is checked; with neither set it is 0 ("Tabs"); with both set it is 3 and
		/// no button is checked.
		/// </summary>
		private void WriteRadioButton (string id, string name, string text, int value, params Contracts.HeaderFlags[] flags) {
			int radioValue = 0;
			int multiplyer = 1;
			for (int i = 0; i < flags.Length; i++) {
				radioValue += ((this.DisplayType & (int)flags[i]) == (int)flags[i] ? 1 : 0) * multiplyer;
				multiplyer *= 2;
			}
			Response.Write (System.String.Format (System.Globalization.CultureInfo.CurrentCulture, "<div class='flag'><input type='radio' name='{0}' id='{1}'", name, id));
			if (value == radioValue) {
				Response.Write (" checked='checked'");
			}
			if (!_editable) {
				Response.Write (" disabled='disabled'");
			}
			Response.Write (System.String.Format (System.Globalization.CultureInfo.CurrentCulture, " /><label for='{0}'>{1}</label></div>", id, text));
		}

		/// <summary>
		/// Writes a titled fieldset holding an empty div with the given id; only the title is
		/// HTML-encoded.
		/// </summary>
		public void WriteOptionDiv (string id, string title) {
			Response.Write ("<fieldset class='u8-grouppanel'>");
			Response.Write ("<legend>");
			Response.Write (System.Web.HttpUtility.HtmlEncode(title));
			Response.Write ("</legend>");
			Response.Write ("<div id='" + id + "'></div>");
			Response.Write ("</fieldset>");
		}
	}
}
