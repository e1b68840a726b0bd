/*
 * Edits the display names of relation links from one info area table to other tables. With a mode
 * query value, OnLoad deletes, inserts or updates a portal_relationnames row for the current
 * configuration and vertical, and WriteScript then emits only an onload handler that reports
 * success to the parent window. Without a mode, OnLoad sets the page title, and WriteScript emits
 * JavaScript arrays of tables, relations, stored link names and their texts, followed by an onload
 * handler that builds the page.
 */
using System;
using System.Globalization;
using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Lib.Web.Json;

namespace update.Configuration.Designer.Pages
{
	/// <summary>
	/// Summary description for links.
	/// </summary>
	public class Links : DesignerPage
	{
		#region Fileds

		/// <summary>
		/// _tableId comes from the tableid query value and scopes every query. _configuration holds
		/// the configuration IN clause used by the two portal_relationnames queries in WriteScript.
		/// </summary>
		private int _tableId;
		private string _configuration;

		#endregion Fileds

		#region Properties

		/// <summary>
		/// Set in OnLoad and read again in WriteScript to choose which script is emitted, so OnLoad
		/// must run first.
		/// </summary>
		protected string Mode
		{
			get;
			private set;
		}

		#endregion Properties

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			
			_tableId = Request.QueryString.GetInt32("tableid");
			Mode = Request.QueryString.GetString("mode");

			_configuration = GetConfigInClause();

			RecordSet infolinks;

			if (!String.IsNullOrEmpty(Mode))
			{
				int relatedtableid = Request.QueryString.GetInt32("relatedtableid");
				int linkid = Request.QueryString.GetInt32("linkid");

				// Deletes only the row owned by the current configuration and vertical; names
				// stored under other configurations stay.
				if (Mode == "delete")
					this.ExecuteStatement("DELETE FROM portal_relationnames WHERE configid = ? AND verticalid = ? AND tableid = ? AND relatedtableid = ? AND linkid = ?", ConfigId, VerticalId, _tableId, relatedtableid, linkid);
				else
				{
					// The ids are boxed as object so they can be replaced by null. If either is
					// negative, both become null, so the stored pair is never half set.
					object textGroupId = Request.QueryString.GetInt32("textgroupid");
					object textId = Request.QueryString.GetInt32("textid");
					if ((int) textGroupId < 0 || (int) textId < 0)
					{
						textGroupId = null;
						textId = null;
					}
					using (var transaction = BeginTransaction())
					{
						// A row is keyed by configuration, vertical, table, related table and link
						// id. If none exists, one is inserted; otherwise only its text ids are
						// updated, so repeated saves keep a single row.
						infolinks = this.ExecuteQuery("SELECT relationnameid FROM portal_relationnames WHERE configid = ? AND verticalid = ? AND tableid = ? AND relatedtableid = ? AND linkid = ?", ConfigId, VerticalId, _tableId, relatedtableid, linkid);

						if (infolinks.EOF)
						{
							this.ExecuteIdentityInsert("portal_relationnames", "relationnameid",
								"tableid, relatedtableid, linkid, textgroupid, textid, verticalid, configid", " VALUES (", "?,?,?,?,?,?,?)", _tableId, relatedtableid, linkid, textGroupId, textId, VerticalId, ConfigId);
						}
						else
						{
							int relationnameid = infolinks.GetInt("relationnameid");

							this.ExecuteStatement("UPDATE portal_relationnames SET textgroupid = ?, textid = ? WHERE relationnameid = ?", textGroupId, textId, relationnameid);
						}
						infolinks.Close();
						
						transaction.Commit();
					}
				}
			}
			else
			{
				// The title stays unchanged when the table id matches no portal_table row.
				infolinks = this.ExecuteQuery(Sql.VerticalSql(VerticalId, "SELECT {InfoAreaId} as InfoAreaId, tablename FROM portal_table WHERE tableid=?"), _tableId);
				if (!infolinks.EOF)
					PageTitle = "Link Names of Infoarea " + infolinks.GetString("InfoAreaId") + " (" + infolinks.GetString("tablename") + ")";
				infolinks.Close();
			}
		}

		protected void WriteScript()
		{

#region Linkname mode

			// After a save or delete only the callback is needed: the onload handler passes true
			// to the parent's saverelationcallback, and no data arrays are written.
			if (!String.IsNullOrEmpty(Mode))
			{
				Response.Write("function window_onload() {\n");
				Response.Write("$w(document).parent.saverelationcallback(true);\n");
				Response.Write("}\n");
				return;
			}

#endregion

			var written = false;
			// aTables maps each table id of the current vertical or of vertical 0 to its info area
			// id and quoted table name.
			var links = this.ExecuteQuery(Sql.VerticalSql(VerticalId, "SELECT tableid, {InfoAreaId} as InfoAreaId, tablename FROM portal_table WHERE (verticalid = ? OR verticalid = 0) ORDER BY tableid"), VerticalId);
			Response.Write("var aTables = {};\n");
			while (!links.EOF)
			{
				Response.Write("aTables[" + links.GetInt("tableid") + "]={og:'" + links.GetString("InfoAreaId") + "', tablename:" + links.GetString("tablename").ToQuotedString() + "};\n");
				links.MoveNext();
			}
			Response.Write("var nTableId = " + Convert.ToString(_tableId, CultureInfo.CurrentCulture) + ";\n");
			Response.Write("var nConfigId = " + Convert.ToString(ConfigId, CultureInfo.CurrentCulture) + ";\n");

			links = this.ExecuteQuery("SELECT name FROM portal_config WHERE configid = ?", ConfigId);
			Response.Write("var sConfigName = " + links.GetString("name").ToQuotedString() + ";\n");
			Response.Write("var aRelations = {};\n");
			// aRelations groups links by related table id, starting a new inner object whenever
			// the ordered related table id changes.
			links = this.ExecuteQuery("SELECT relatedtableid, relationtype, linkid, linkname FROM portal_relations WHERE tableid = ? AND verticalid = ? ORDER BY relatedtableid, linkid", _tableId, VerticalId);
			int relatedid = -1;
			while (!links.EOF)
			{
				int relationid = links.GetInt("relatedtableid");
				if (relatedid != relationid)
				{
					Response.Write("aRelations[" + Convert.ToString(relationid, CultureInfo.CurrentCulture) + "] = {};\n");
					relatedid = relationid;
				}
				Response.Write("aRelations[" + Convert.ToString(relationid, CultureInfo.CurrentCulture) + "][" + links.GetIntAsString("linkid") + "]={type:" + links.GetIntAsString("relationtype") + ", name:" + links.GetString("linkname").ToQuotedString() + "};\n");
				links.MoveNext();
			}
			links.Close();

			// Rows are sorted by related table, link id and configid descending. The first row of
			// each link becomes aRelationNames[related][link]. If that row belongs to another
			// configuration, written turns true and the remaining rows of that link are skipped.
			// If it belongs to the current configuration, the next row is written as .parentdef
			// and further rows are skipped. Example: link 3 with rows from configs 7 (current), 4
			// and 1 yields the entry from 7, parentdef from 4, and nothing from 1.
			links = this.ExecuteQuery("SELECT relationnameid, relatedtableid, linkid, textgroupid, textid, portal_config.configid, portal_config.name As ConfigName FROM portal_relationnames, portal_config WHERE portal_relationnames.configid = portal_config.configid AND portal_relationnames.tableid = ? AND portal_relationnames.verticalid = ? AND portal_relationnames.configid IN " + _configuration + " ORDER BY relatedtableid, linkid, portal_relationnames.configid DESC", _tableId, VerticalId);
			Response.Write("var aRelationNames={};\n");
			relatedid = -1;
			int linkid = -1;
			while (!links.EOF)
			{
				int relationid = links.GetInt("relatedtableid");
				int relationlinkid = links.GetInt("linkid");
				if (relationid != relatedid)
				{
					Response.Write("aRelationNames[" + Convert.ToString(relationid, CultureInfo.CurrentCulture) + "]={};\n");
					relatedid = relationid;
					// Resetting linkid makes the first link of a new related table count as new,
					// even when its id equals the last link id of the previous table.
					linkid = -1;
				}
				if (relationlinkid != linkid || !written)
				{
					Response.Write("aRelationNames[" + Convert.ToString(relationid, CultureInfo.CurrentCulture) + "][" + Convert.ToString(relationlinkid, CultureInfo.CurrentCulture) + "]");
					if (relationlinkid != linkid)
					{
						linkid = relationlinkid;
						written = links.GetInt("configid") != ConfigId;
					} else
					{
						written = true;
						Response.Write(".parentdef");
					}
					Response.Write("={id:" + links.GetIntAsString("relationnameid") + ", ");
					// A missing text group id or text id is emitted as -1 for both, matching the
					// null pair that OnLoad stores.
					if(!links.IsDBNull("textgroupid") && !links.IsDBNull("textid"))
						Response.Write("textgroupid: " + links.GetIntAsString("textgroupid") + ", textid:" + links.GetIntAsString("textid"));
					else
						Response.Write("textgroupid: -1, textid: -1");
					Response.Write(", configid:" + links.GetIntAsString("configid") + ", configname:" + links.GetString("ConfigName").ToQuotedString() + "};\n");
				}
				links.MoveNext();
			}

			// aTexts holds the default text of each text referenced by the listed link names,
			// indexed by text group and then by the entry number stored in textid.
			links = this.ExecuteQuery("SELECT portal_relationnames.textgroupid, portal_relationnames.textid, default_text FROM portal_textgroup_entry, portal_text, portal_relationnames WHERE portal_relationnames.textgroupid = portal_textgroup_entry.textgroupid AND portal_relationnames.textid = portal_textgroup_entry.nr AND portal_textgroup_entry.textid = portal_text.textid AND portal_relationnames.tableid = ? AND portal_relationnames.verticalid = ? AND portal_relationnames.configid IN " + _configuration + " ORDER BY portal_relationnames.textgroupid, portal_relationnames.textid", _tableId, VerticalId);
			Response.Write("var aTexts = {};\n");
			relatedid = -1;
			while (!links.EOF)
			{
				int relationid = links.GetInt("textgroupid");
				if (relatedid != relationid)
				{
					Response.Write("aTexts[" + Convert.ToString(relationid, CultureInfo.CurrentCulture) + "]=[];\n");
					relatedid = relationid;
				}
				Response.Write("aTexts[" + Convert.ToString(relationid, CultureInfo.CurrentCulture) + "][" + links.GetIntAsString("textid") + "]=" + links.GetString("default_text").ToQuotedString() + ";\n");
				links.MoveNext();
			}

			Response.Write("var sTableHeadlineStyle = \"class='u8-designer-headline'\";\n");
			Response.Write("var sTableBackgroundStyle = \"class='u8-designer-table'\";\n");
			// The handler calls init_arrays and then fill_div once the page has loaded, after all
			// the arrays above have been defined.
			Response.Write("function window_onload () {\n");
			Response.Write("init_arrays ();\n");
			Response.Write("fill_div ();\n");
			Response.Write("}\n");
		}
	}
}
