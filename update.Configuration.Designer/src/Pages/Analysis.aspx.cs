/*
 * Serves a designer page for one analysis record from portal_stat. A POST first saves the
 * submitted form through AnalysisTools.Save, unless the stored last-modify time is newer than the
 * one the form carried. Every request then reloads the record into private fields and sets the
 * package context. WritePropertiesHtml and WriteScripts are protected writers meant to run after
 * OnLoad: the first emits a small date and user table, the second emits the loaded values as
 * script variables and fills client-side arrays from further queries. StatId, set during OnLoad,
 * keys every per-analysis query, so OnLoad must have run before either writer.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;

using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Lib.Web;
using update.Lib.Web.Json;
using update.Lib.Xml;
using update.Configuration.Designer.Lib;
using update.Configuration.Designer.Channels;
using update.Configuration.Designer.Data;
using UnitType = update.Configuration.Contracts.UnitType;

namespace update.Configuration.Designer.Pages
{


	public class Analysis  : update.Configuration.Designer.DesignerPage
	{
		/// <summary>
		/// Stays -1 until LoadAnalysis finds the row, then holds its configid and is passed into
		/// PackageContext.
		/// </summary>
		int _configId = -1;
		string _statName;
		string _queryName;
		/// <summary>
		/// True when the row belongs to another vertical, has a configid other than the current
		/// ConfigId, or does not exist; sent to the client as readonly.
		/// </summary>
		bool _isReadOnly;

		protected int Flags { get; private set; }
		protected int StatId { get; private set; }

		int _maxBars;
		string _defaultType;
		DateTime _newDate;
		DateTime _updateDate;
		string _userName;
		int _processId;
		string _description;

		protected int Options { get; private set; }

		protected string LastModifyTime { get; private set; }

		/// <summary>
		/// Set only on POST, so the client can tell a save was attempted; NotSavedAlreadyUpdated
		/// then says whether it was refused.
		/// </summary>
		bool _wasSaved;
		protected bool NotSavedAlreadyUpdated { get; private set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// On POST the id is read from the form inside SaveAnalysis; on GET it comes from the
			// query string, trying id first and then statid, each defaulting to -1.
			if(Request.ServerVariables["REQUEST_METHOD"] == "POST")
			{
				_wasSaved = true;
				SaveAnalysis();
			}
			else
			{
				// only then either statid or id are valid
				StatId = Request.QueryString.GetInt32("id", -1);
				if (StatId < 0) {
					StatId = Request.QueryString.GetInt32("statid", -1);
				}
			}
			// Runs after any save, so the page shows the stored state and gets a fresh
			// LastModifyTime to send back with the next submit.
			LoadAnalysis();

			PackageContext = new PackageContext {
				UnitType = UnitType.Analysis,
				Name = _statName,
				ConfigId = _configId
			};
		}

		protected void WritePropertiesHtml()
		{
			// Writes nothing at all when none of the three properties is known, as for a missing
			// row after the reset branch of LoadAnalysis.
			if (_newDate == DateTime.MinValue && _updateDate == DateTime.MinValue && string.IsNullOrEmpty(_userName))
				return;

			Response.Write("<TABLE>");

			if (_newDate != DateTime.MinValue)
				Response.Write("<TR><TD>New-Date:</TD><TD><B>" + _newDate + "</B></TD></TR>");

			if (_updateDate != DateTime.MinValue)
				Response.Write("<TR><TD>Upd-Date:</TD><TD><B>" + _updateDate + "</B></TD></TR>");

			if (!string.IsNullOrEmpty(_userName))
				Response.Write("<TR><TD>Username:</TD><TD><B>" + HttpUtility.HtmlEncode(_userName) + "</B></TD></TR>");

			Response.Write("</TABLE>");
		}

		
		void LoadAnalysis()
		{
			// A missing row, for example StatId -1, leaves EOF true and takes the reset branch
			// below.
			using (RecordSet dr = this.ExecuteQuery("SELECT name, queryname, maxbars, defaulttype, configid, options, flags, new, upd, userName, processid, verticalid, description FROM portal_stat WHERE statid = ?", StatId))
			{
				if (!dr.EOF)
				{
					_statName = dr.GetString("name");
					_queryName = dr.GetString("queryname", string.Empty);
					_maxBars = dr.GetInt("maxbars");
					_defaultType = dr.GetString("defaulttype");
					_configId = dr.GetInt("configid");
					// A row from another vertical is always read-only and titled as Base; within
					// the vertical it is editable only when its configid matches the page's
					// ConfigId.
					if (dr.GetInt("verticalid") != VerticalId) {
						_isReadOnly = true;
						PageTitle = "Analysis '" + _statName + "' (Base)";
					}
					else {
						_isReadOnly = (dr.GetInt("configid") != ConfigId);
						PageTitle = "Analysis '" + _statName + "'";
					}
					Options = dr.GetInt("options");
					// Flags falls back to 1 when the column is null, the same value the reset
					// branch uses.
					Flags = dr.GetInt("flags", 1);
					_newDate = dr.GetDateTime("New");
					_updateDate = dr.GetDateTime("Upd");
					_userName = dr.GetString("UserName", string.Empty).Trim();
					_processId = dr.GetInt("processid", -1);
					_description = dr.GetString("description", string.Empty);
				}
				else
				{
					// Defaults for a missing row: read-only, Options and Flags 1, and dates at
					// MinValue so WritePropertiesHtml skips them.
					_statName = string.Empty;
					_queryName = string.Empty;
					_maxBars = 0;
					_defaultType = "0";
					_isReadOnly = true;
					Options = 1;
					Flags = 1;
					_newDate = DateTime.MinValue;
					_updateDate = DateTime.MinValue;
					_userName = string.Empty;
					_processId = -1;
					_description = string.Empty;

					PageTitle = "Analysis";
				}
			}

			// Ids of 0 or below fetch no last-modify time, so LastModifyTime stays null and is
			// written as such.
			if (StatId > 0) {
				LastModifyTime = Channel.GetLastModifyTime(StatId, "Analysis");
			}
		}

		void SaveAnalysis()
		{
			// StatId is taken from the posted form here, because OnLoad skips the query-string
			// lookup on POST.
			StatId = Request.Form.GetInt32("statid");

			string requestLastModifyTime = Request.Form.GetString("lastModifyTime");
			string currentLastModifyTime = Channel.GetLastModifyTime(StatId, "Analysis");

			// Concurrency check: the save is refused when both times are present and the current
			// one sorts after the submitted one under a case-insensitive string comparison; if
			// either is empty, the save proceeds.
			if (!string.IsNullOrEmpty(requestLastModifyTime) && !string.IsNullOrEmpty(currentLastModifyTime) && string.Compare(currentLastModifyTime, requestLastModifyTime, true) > 0)
			{
				NotSavedAlreadyUpdated = true;
				return;
			}

			// The history info is built from the form entry named unitHistoryInfo.
			AnalysisTools.Save(Request.Form, Connection, BuildUnitHistoryInfo("unitHistoryInfo"));

			NotSavedAlreadyUpdated = false;
		}

		protected void WriteScripts()
		{
			// Scalar values go out first as script variables; everything after this appends
			// element assignments such as tables[0] = ..., so the page script must already declare
			// those arrays.
			Response.WriteVar("queryname", _queryName);
			Response.WriteVar("defaulttype", _defaultType);
			Response.WriteVar("maxbars", _maxBars);
			Response.WriteVar("options", Options);
			Response.WriteVar("flags", Flags);
			Response.WriteVar("processid", _processId);
			Response.WriteVar("description", _description);
			Response.WriteVar("readonly", _isReadOnly);
			Response.WriteVar("wasSaved", _wasSaved);
			Response.WriteVar("lastModifyTime", LastModifyTime);
			Response.WriteVar("notSavedAlreadyUpdated", NotSavedAlreadyUpdated);


		// Tabellen
			int n;
			// Tables of the current vertical plus shared vertical 0 that are not deleted, each
			// written as tables[n] = Array(id, og, name) with n counting from 0.
			using (RecordSet dr = this.ExecuteQuery("SELECT tableid, og, tablename FROM portal_table WHERE (verticalid = ? OR verticalid = 0) AND (Deleted Is Null OR Deleted = 0) ORDER BY tableid", VerticalId)) {
				n = 0;
				while (!dr.EOF)
				{
					Response.Write("tables[" + Convert.ToString(n, CultureInfo.CurrentCulture) +
						"] = Array (" + dr.GetIntAsString("tableid") +
						", " + JsonConvert.ToQuotedString(dr.GetString("og")) +
						", " + JsonConvert.ToQuotedString(dr.GetString("tablename")) +
						");\n");
					dr.MoveNext();
					n++;
				}
			}

		// Kataloge
			string configInClause = GetConfigInClause();

			// Lists only queries with no table whose configid is in the clause from
			// GetConfigInClause; DISTINCT keeps one entry per name.
			using (RecordSet dr = this.ExecuteQuery("SELECT DISTINCT name FROM portal_query WHERE tableid IS NULL AND (verticalid = ? OR verticalid = 0) AND configid IN " + configInClause + " ORDER BY name", VerticalId)) {
				n = 0;
				while (!dr.EOF)
				{
					Response.Write("queries[" + Convert.ToString(n, CultureInfo.CurrentCulture) +
						"] = " + JsonConvert.ToQuotedString(dr.GetString("name")) +
						";\n");
					dr.MoveNext();
					n++;
				}
			}


		// Feldtypen
			using (RecordSet dr = this.ExecuteQuery("SELECT fieldtypemask, fieldtypeshort FROM portal_stat_fieldtypes ORDER BY fieldtypemask")) {
				n = 0;
				while (!dr.EOF)
				{
					Response.Write("fieldtypes[" + Convert.ToString(n, CultureInfo.CurrentCulture) +
						"] = Array (" + dr.GetIntAsString("fieldtypemask") +
						", " + JsonConvert.ToQuotedString(dr.GetString("fieldtypeshort")) +
						");\n");
					dr.MoveNext();
					n++;
				}
			}


		// vorhandene Tabellen
			using (RecordSet dr = this.ExecuteQuery("SELECT max(portal_stat_table.tableid) As maxtableid FROM portal_stat_table WHERE statid = ?", StatId))
			{
				if (!dr.EOF)
				{
					// dbst maps a stat table's tableid to its position in stattable; it is sized
					// max tableid + 1 so every tableid of this stat has a slot, e.g. max 3 gives
					// slots 0 to 3.
					int[] dbst = new int[dr.GetInt("maxtableid") + 1];
					// Sql.VerticalSql fills the {InfoAreaId} placeholder for this vertical; only
					// rows whose linked table has such an id are written.
					using (RecordSet dr2 = this.ExecuteQuery(Sql.VerticalSql(VerticalId, @"SELECT portal_stat_table.tableid, infoareaid, occurrence, portal_table.tablename, portal_table.{InfoAreaId} as VerticalInfoAreaId
								FROM portal_stat_table, portal_table
								WHERE NOT portal_table.{InfoAreaId} IS NULL
								  AND portal_stat_table.statid = ?
								  AND infoareaid = portal_table.tableid
								ORDER BY portal_stat_table.tableid"), new Object[] { StatId })) {
						n = 0;
						while (!dr2.EOF) {
							Response.Write("stattable[" + Convert.ToString(n, CultureInfo.CurrentCulture) +
										   "] = [" + dr2.GetIntAsString("infoareaid") +
										   ", " + JsonConvert.ToString(dr2.GetInt("occurrence")) +
										   ", " + JsonConvert.ToQuotedString(dr2.GetString("VerticalInfoAreaId")) +
										   ", " + JsonConvert.ToQuotedString(dr2.GetString("tablename")) +
										   "];\n");

							// Stores the stattable index so the statfields entries below refer to
							// their table by array position instead of tableid.
							dbst[dr2.GetInt("tableid")] = n;
							dr2.MoveNext();
							n++;
						}
					}

				// gewaehlte Werte laden
					using (RecordSet dr2 = this.ExecuteQuery(Sql.VerticalSql(VerticalId, @"SELECT portal_field.type, portal_stat_field.statid, portal_stat_table.tableid, portal_field.fieldid, portal_stat_field.flags, portal_table.tablename, portal_table.{InfoAreaId} as InfoAreaId, portal_field.fieldname, portal_stat_field.default_start, portal_stat_field.default_end, portal_stat_field.slices, portal_stat_field.listcolnr, portal_stat_field.listwidth, portal_stat_field.StatCategory, {FieldId} as VerticalFieldId FROM portal_stat_field, portal_stat_table, portal_table, portal_field WHERE NOT portal_field.{FieldId} IS NULL AND portal_stat_table.statid = ? AND portal_stat_field.statid = portal_stat_table.statid AND portal_stat_field.tableid = portal_stat_table.tableid AND portal_field.tableid = portal_table.tableid AND portal_table.tableid = portal_stat_table.infoareaid AND portal_field.fieldid = portal_stat_field.fieldid ORDER BY portal_stat_field.tableid, portal_stat_field.fieldid"), new Object[] {StatId})) {
						n = 0;
						while (!dr2.EOF) {
							// Reuses the Flags property per field; the flags script variable was
							// already written above, so only the statfields entries see these
							// values, and Flags ends up holding the last field's value.
							Flags = dr2.GetInt("flags");
							// When bit 16 is set without bit 128, 128 is added: 16 becomes 144,
							// while 144 or 0 stay unchanged.
							if ((Flags & 16) != 0 && (Flags & 128) == 0) {
								Flags += 128;
							}

							Response.Write("statfields[" + Convert.ToString(n, CultureInfo.CurrentCulture) +
								"] = [" +
								JsonConvert.ToString(dbst[dr2.GetInt("tableid")]) +
								", " + JsonConvert.ToString(dr2.GetInt("fieldid")) +
								", " + JsonConvert.ToQuotedString(dr2.GetString("tablename")) +
								", " + JsonConvert.ToQuotedString(dr2.GetString("InfoAreaId")) +
								", " + JsonConvert.ToQuotedString(dr2.GetString("fieldname")) +
								", " + JsonConvert.ToQuotedString(dr2.GetString("type")) +
								", " + JsonConvert.ToString(Flags) +
								", " + JsonConvert.ToQuotedString(dr2.GetString("default_start", string.Empty).Trim()) +
								", " + JsonConvert.ToQuotedString(dr2.GetString("default_end", "0").Trim()) +
								", " + JsonConvert.ToString(dr2.GetInt("slices")) +
								", " + JsonConvert.ToString(dr2.GetInt("listcolnr")) +
								", " + JsonConvert.ToString(dr2.GetInt("listwidth")) +
								", " + JsonConvert.ToQuotedString(dr2.GetString("StatCategory")) +
								", " + JsonConvert.ToString(dr2.GetInt("VerticalFieldId")) +
								"];\n");

							dr2.MoveNext();
							n++;
						}
					}
				}
			}

		// gewaehlte Default-Werte laden
			using (RecordSet dr = this.ExecuteQuery("SELECT stattype, tableid, fieldid, valuename FROM portal_stat_defaultvalue WHERE statid = ? ORDER BY defaultvalueid", new Object[] {StatId})) {
				n = 0;
				while (!dr.EOF)
				{
					string valueName = dr.GetString("valuename", string.Empty);
					int tableId = dr.GetInt("tableid", -1);
					// Rows with a value name, or with no table, are written as a named default
					// with table and field -1; all others as a table and field pair with an empty
					// name.
					if (!string.IsNullOrEmpty(valueName) || tableId == -1) {
						Response.Write("defaultvalues[" + Convert.ToString(n, CultureInfo.CurrentCulture) + "]=["
						               + JsonConvert.ToQuotedString(dr.GetString("stattype"))
						               + ", -1, -1, "
						               + JsonConvert.ToQuotedString(valueName) + "];\n");
					} else {
						Response.Write("defaultvalues[" + Convert.ToString(n, CultureInfo.CurrentCulture) + "]=["
									   + JsonConvert.ToQuotedString(dr.GetString("stattype"))
									   + ", " + JsonConvert.ToString(tableId)
									   + ", " + JsonConvert.ToString(dr.GetInt("fieldid"))
									   + ", ''];\n");
					}
					n++;
					dr.MoveNext();
				}
			}

		// Extrawerte laden
			string sql;
			// Both statements left-join the text table so values without a text still appear;
			// Oracle uses the (+) outer-join syntax, other databases the ANSI form. Missing text
			// ids become -1 and missing strings become empty.
			if (Database.IsOracle) {
				sql = @"SELECT valuename, valuetype, parameter, portal_stat_value.textgroupid, portal_stat_value.textid, default_text, fixedstattype, options FROM portal_stat_value, portal_textfromid WHERE portal_stat_value.textgroupid = portal_textfromid.textgroupid(+) AND portal_stat_value.textid = portal_textfromid.nr(+) AND statid = ? ORDER BY valueid";
			}
			else {
				sql = @"SELECT valuename, valuetype, parameter, portal_stat_value.textgroupid, portal_stat_value.textid, default_text, fixedstattype, options FROM portal_stat_value LEFT OUTER JOIN portal_textfromid ON portal_stat_value.textgroupid = portal_textfromid.textgroupid AND portal_stat_value.textid = portal_textfromid.nr WHERE statid = ? ORDER BY valueid";
			}
			n = 0;
			using (RecordSet dr = this.ExecuteQuery(sql, new Object[] { StatId })) {
				while (!dr.EOF)
				{
					int textGroupId = dr.GetInt("textgroupid", -1);
					int textId = dr.GetInt("textid", -1);
					string defaultText = dr.GetString("default_text", string.Empty);
					string parameter = dr.GetString("parameter", string.Empty);
					string fixedStatType = dr.GetString("fixedstattype", string.Empty);
					string options = dr.GetString("options", string.Empty);

					Response.Write("extravalues[" + JsonConvert.ToString(n) + "] = [" +
						JsonConvert.ToQuotedString(dr.GetString("valuename")) +
						", " + JsonConvert.ToQuotedString(dr.GetString("valuetype")) +
						", " + JsonConvert.ToQuotedString(parameter) +
						", " + JsonConvert.ToString(textGroupId) +
						", " + JsonConvert.ToString(textId) +
						", " + JsonConvert.ToQuotedString(defaultText) +
						", " + JsonConvert.ToQuotedString(fixedStatType) +
						", " + JsonConvert.ToQuotedString(options) +
						"];\n");
					n++;
					dr.MoveNext();
				}
			}

		// Statistikoptionen 
			using (RecordSet dr = this.ExecuteQuery("SELECT mask, name, description, fieldtypes, func, displayorder FROM portal_stat_flags WHERE displayorder > 0 ORDER BY displayorder")) {
				n = 0;
				while (!dr.EOF)
				{
					Response.Write("statflags[" + JsonConvert.ToString(n) + "] = [" +
									   JsonConvert.ToString(dr.GetInt("mask")) +
									   ", " + JsonConvert.ToQuotedString(dr.GetString("name")) +
									   ", " + JsonConvert.ToQuotedString(dr.GetString("description")) +
									   ", " + JsonConvert.ToString(dr.GetInt("fieldtypes")) +
									   ", " + JsonConvert.ToString(dr.GetInt("displayorder")) +
									   ", " + JsonConvert.ToQuotedString(dr.GetString("func")) +
									   "];\n");

					dr.MoveNext();
					n++;
				}
			}

			// specflags holds every flag that has a func, in descending display order, including
			// those hidden from statflags.
			using (RecordSet dr = this.ExecuteQuery("SELECT func, mask, fieldtypes FROM portal_stat_flags WHERE NOT func IS NULL ORDER BY displayorder DESC")) {
				n = 0;
				while (!dr.EOF)
				{
					Response.Write("specflags[" + Convert.ToString(n, CultureInfo.CurrentCulture) + "] = [" +
						JsonConvert.ToQuotedString(dr.GetString("func")) +
						", " + JsonConvert.ToString(dr.GetInt("fieldtypes")) +
						", " + JsonConvert.ToString(dr.GetInt("mask")) +
					"];\n");
					dr.MoveNext();
					n++;
				}
			}
		}

	}
}
