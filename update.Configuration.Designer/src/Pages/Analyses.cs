/*
 * Handles the analyses designer page. A request with a mode query value runs one create, copy or
 * delete on an analysis, an analysis category or an analysis function, inside a transaction. The
 * page then renders one panel for each of those three kinds. Each panel queries rows for the
 * configurations in GetConfigInClause, sorted by name first, and shows only the first row of each
 * name, so a name defined in several configurations appears once. Entries owned by the current
 * configuration get edit and delete buttons. Other entries get view and copy buttons that call
 * client-side functions with the row id.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;
using update.Configuration.Differentiator;
using update.Lib.ComponentModel;

namespace update.Configuration.Designer.Pages
{
	public class Analyses : DesignerPage
	{
		/// <summary>
		/// Runs the requested action before the page renders, so the panels written later already
		/// show the change; without a mode value nothing is read or written.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			string mode = Request.QueryString.GetString("mode");
			if (mode != null)
			{
				// The name is used only by the New modes and defaults to empty. AddStatMode
				// defaults to -1 when absent; the AddStatMode select written in WriterAnalyses
				// offers 0 for Empty Analysis or a statid to copy from.
				string name = Request.QueryString.GetString("name", string.Empty);
				int addStatMode = Request.QueryString.GetInt32("AddStatMode", -1);
				// The target id is read from id and, when that is missing or negative, from
				// statid. If both are absent, -1 is passed unchanged to the Delete and Copy calls.
				int nid = Request.QueryString.GetInt32("id", -1);
				if (nid < 0)
					nid = Request.QueryString.GetInt32("statid", -1);

				// All modes share one transaction that is committed after the switch. A mode
				// matching no case commits without any change, and an exception thrown by a DAO
				// call skips Commit.
				using (var transaction = BeginTransaction())
				{
					switch (mode)
					{
						case "Delete":
							this.CreateDao<AnalysisDao>().Delete(nid);
							break;
						case "DeleteCategory":
							this.CreateDao<AnalysisCategoryDao>().Delete(nid);
							break;
						case "DeleteFunction":
							this.CreateDao<AnalysisFunctionDao>().Delete(nid);
							break;
						// Copy passes ConfigAndVertical together with the source id, unlike
						// Delete, which takes the id alone.
						case "Copy":
							this.CreateDao<AnalysisDao>().Copy(ConfigAndVertical, nid);
							break;
						case "CopyCategory":
							this.CreateDao<AnalysisCategoryDao>().Copy(ConfigAndVertical, nid);
							break;
						case "CopyFunction":
							this.CreateDao<AnalysisFunctionDao>().Copy(ConfigAndVertical, nid);
							break;
						case "New":
							this.CreateDao<AnalysisDao>().CreateOrCopy(ConfigAndVertical, name, addStatMode);
							break;
						case "NewCategory":
							this.CreateDao<AnalysisCategoryDao>().CreateOrCopy(ConfigAndVertical, name, addStatMode);
							break;
						// Unlike the other two New modes, a function is created from the name
						// alone, without the AddStatMode copy source.
						case "NewFunction":
							this.CreateDao<AnalysisFunctionDao>().Create(ConfigAndVertical, name);
							break;
					}

					transaction.Commit();
				}
			}
		}

		/// <summary>
		/// Writes the three panels in a fixed order; each writer emits its own legend and table
		/// inside the fieldset opened here.
		/// </summary>
		protected void WriteHtml()
		{
			TextWriter writer = Response.Output;

			writer.Write("<fieldset class='u8-panel'>");
			WriterAnalyses();
			writer.Write("</fieldset>");

			writer.Write("<fieldset class='u8-panel u8-margin-top'>");
			WriterExplicitCategories();
			writer.Write("</fieldset>");

			writer.Write("<fieldset class='u8-panel u8-margin-top'>");
			WriteFunctions();
			writer.Write("</fieldset>");
		}

		private void WriterAnalyses()
		{
			string configuration = GetConfigInClause();
			TextWriter writer = Response.Output;

			// Rows come sorted by name, then configid descending, then verticalid descending, and
			// the last check below keeps only the first row of each name. Example: rows Sales
			// (config 5, vertical 0) and Sales (config 3, vertical 2) give a single Sales entry
			// taken from config 5.
			RecordSet recordSet = this.ExecuteQuery("SELECT statid, portal_stat.name, portal_config.configid, portal_config.name As ConfigName, portal_stat.verticalid, portal_stat.description FROM portal_stat, portal_config WHERE portal_stat.configid = portal_config.configid AND (verticalid = 0 Or verticalid = ?) AND portal_stat.configid IN " + configuration + " ORDER BY portal_stat.name, portal_stat.configid desc, portal_stat.verticalid DESC", VerticalId);
			// last starts empty, so the first row read is shown unless its name is itself empty.
			string last = string.Empty;
			// The select and the table rows are collected as strings during the loop, because the
			// headline containing the select has to be written before the rows.
			string analyses = "<select id='AddStatMode' style='width: 140px'>";
			analyses += "<option value='0'>Empty Analysis</option>";

			IDifferentiatorProvider diffProvider = DaoTools.CreateEnterpriseDifferentiator();
			string rows = string.Empty;

			while (!recordSet.EOF)
			{
				string name = recordSet.GetString("name");
				string configName = recordSet.GetString("ConfigName");
				// Outside the enterprise version, names registered with the enterprise
				// differentiator are hidden. The row is skipped before last is updated, and
				// because the test depends only on the name, every row of that name is skipped.
				if (diffProvider.IsRegisteredUnit(name, typeof(Entities.Analysis)) && !update.Lib.ComponentModel.Application.IsEnterpriseVersion)
				{
					recordSet.MoveNext();
					continue;
				}

				if (last != name)
				{
					int value = recordSet.GetInt("statid");
					string encodedName = HttpUtility.HtmlEncode(name);
					// Each distinct name becomes one copy-from option whose value is the statid of
					// its first row.
					analyses += "<option value='" + value + "'>" + encodedName + "</option>";

					rows += "<TR><TD><div class='u8-ellipsis' title='" + encodedName + "'>" + encodedName + "</div></TD><td align='center'>";
						
					// The query admits only vertical 0 and the current vertical, so a differing
					// vertical marks a vertical 0 row, which is view-only and shown with a BASE/
					// prefix. When VerticalId is itself 0, every row fails this test and falls
					// through to the configuration check.
					if (VerticalId != recordSet.GetInt("verticalid"))
					{
						rows += ImageTools.GetButtonHtml("view", "edit_stat(" + value + ");");
						configName = "BASE/" + configName;
					}
					else if (ConfigId == recordSet.GetInt("configid"))
					{
						// Only rows owned by the current configuration can be edited and deleted;
						// rows from other configurations in the IN clause get view and copy
						// buttons instead.
						rows += ImageTools.GetButtonHtml("edit", "edit_stat(" + value + ");") + ImageTools.GetButtonHtml("delete", "delete_stat (" + value + ");");
					}
					else
					{
						rows += ImageTools.GetButtonHtml("view", "edit_stat(" + value + ");") + ImageTools.GetButtonHtml("copy", "copy_stat (" + value + ");");
					}
					string encodedConfigName = HttpUtility.HtmlEncode(configName);
					rows += "</td><TD><div class='u8-ellipsis' title='" + encodedConfigName + "'>" + encodedConfigName + "</div></TD>";
					
					// The description is read with an empty-string default and HTML-encoded before
					// being used as both tooltip and cell text.
					string descr = HttpUtility.HtmlEncode(recordSet.GetString("description", string.Empty));
					rows += "<TD><div class='u8-ellipsis' title='" + descr + "'>" + descr + "</div></TD>";
					rows += "</TR>";

					last = name;
				}
				recordSet.MoveNext();
			}
			analyses += "</select>";
			writer.Write("<legend><h3>Analyses</h3></legend>");
			
			writer.Write("<TABLE style='width: 100%; table-layout: fixed;'>");
			writer.Write("<colgroup><col width='30%' /><col width='38px' /><col width='30%' /><col /></colgroup>");

			// The Name input, the copy-from select and the New button share one headline cell
			// spanning all four columns of the colgroup.
			writer.Write("<TR class='u8-designer-headline'><TD colspan='4' valign='middle'><span class='u8-label'>Name</span><INPUT TYPE=TEXT id=newStat name=newStat>");
			writer.Write("<span class='u8-label' style='margin-left: 5px'>Copy from</span>" + analyses);
			writer.Write("<span style='margin-left: 5px;'>");
			writer.WriteButton("New", "add_stat()", "btnNew");
			writer.Write("</span></td></tr>");

			writer.Write("<TR class='u8-designer-headline'><TD><div class='u8-ellipsis' title='Name'><b>Name</b></div></td><td></td><td><div class='u8-ellipsis' title='Configuration'><b>Configuration</b></div></td><td><div class='u8-ellipsis' title='Description'><b>Description</b></div></td></tr>");
			// The rows collected in the loop are written only after both headlines, so they appear
			// below the header even though they were built first.
			writer.Write(rows);
			writer.Write("</table>");
		}

		/// <summary>
		/// Lists categories two per table row. The seven-column colgroup holds a name, button and
		/// configuration column for each entry, with a spacer column between the two entries.
		/// Unlike the analyses panel, there is no differentiator filter and no BASE/ treatment of
		/// vertical 0 rows.
		/// </summary>
		private void WriterExplicitCategories()
		{
			string categories = "<SELECT id='CopyCategorySelBox' name='CopyCategorySelBox' style='width: 140px'>";
			TextWriter writer = Response.Output;

			categories += ("<option value=0>Empty Category</option>");
			string last = string.Empty;
			bool firstElement = true;
			string configuration = GetConfigInClause();
			// Uses the same ordering and first-row-per-name rule as the analyses query, so each
			// name shows its highest configid and, within that, its highest verticalid.
			RecordSet recordSet = this.ExecuteQuery("SELECT statcategoryid, portal_stat_category.name, portal_config.configid, portal_config.name As ConfigName, portal_stat_category.verticalid FROM portal_stat_category, portal_config WHERE portal_stat_category.configid = portal_config.configid AND (verticalid = 0 Or verticalid = ?) AND portal_stat_category.configid IN " + configuration + " ORDER BY portal_stat_category.name, portal_stat_category.configid desc, portal_stat_category.verticalid desc", VerticalId);
			string rows = string.Empty;
			while (!recordSet.EOF)
			{
				string name = recordSet.GetString("name");
				if (last != name)
				{
					int value = recordSet.GetInt("statcategoryid");
					string encodedName = HttpUtility.HtmlEncode(name);
					categories += "<option value=" + value + ">" + HttpUtility.HtmlEncode(recordSet.GetString("name")) + "</option>";

					// firstElement toggles for each shown name. When true it opens a new TR for
					// the left entry; when false it adds the spacer cell before the right entry,
					// after which the row is closed and the flag reset. Example: names A, B, C, D
					// give one row with A and B and one row with C and D.
					rows += firstElement ? "<TR>" : "</TD><TD></TD>";
					rows += "<TD><div class='u8-ellipsis' title='" + encodedName + "'>" + encodedName + "</div></TD><td align='center'>";
					if (ConfigId == recordSet.GetInt("configid"))
					{
						rows += ImageTools.GetButtonHtml("edit", "edit_category(" + value + ");") + ImageTools.GetButtonHtml("delete", "delete_category (" + value + ");");
					}
					else
					{
						rows += ImageTools.GetButtonHtml("view", "edit_category(" + value + ");") + ImageTools.GetButtonHtml("copy", "copy_category (" + value + ");");
					}

					string encodedConfigName = HttpUtility.HtmlEncode(recordSet.GetString("ConfigName"));
					rows += "</TD><TD><div class='u8-ellipsis' title='" + encodedConfigName + "'>" + encodedConfigName + "</div></TD>";

					if (firstElement) 
						firstElement = false;
					else
					{
						firstElement = true;
						rows += "</TR>";
					}
					last = name;
				}
				recordSet.MoveNext();
			}
			// The select is finished only after the loop, because each distinct name added one
			// option while the rows were built.
			categories += "</SELECT>";
			writer.Write("<legend><h3>Explicit Analysis-Categories</h3></legend>");
			writer.Write("<TABLE style='width:100%; table-layout:fixed;'>");
			writer.Write("<colgroup><col width='24%' /><col width='38px' /><col width='24%' /><col /><col width='24%' /><col width='38px' /><col width='24%' /></colgroup>");
			writer.Write("<TR class='u8-designer-headline'><TD colspan='7' valign='middle'>");
			writer.Write("<span class='u8-label'>Name</span><INPUT type='text' id='newCategory' name='newCategory'>");
			writer.Write("<span class='u8-label' style='margin-left: 5px;'>Copy from</span>" + categories);
			writer.Write("<span style='margin-left: 5px;'>");
			writer.WriteButton("New", "add_category()", "btnNew");
			writer.Write("</span></td></tr>");

			writer.Write("<TR class='u8-designer-headline'><TD><div class='u8-ellipsis' title='Name'><b>Name</b></div></TD><TD></TD><TD><div class='u8-ellipsis' title='Configuration'><b>Configuration</b></div></TD><td></TD><TD><div class='u8-ellipsis' title='Name'><b>Name</b></div></TD><TD></TD><TD><div class='u8-ellipsis' title='Configuration'><b>Configuration</b></div></TD></TR>");
			writer.Write(rows);
			writer.Write("</TABLE>");
		}

		/// <summary>
		/// Uses the same two-per-row layout and toggle as the category panel but writes rows
		/// straight to the response, since no select has to precede them. Its query has no vertical
		/// filter and takes no parameters.
		/// </summary>
		private void WriteFunctions()
		{
			TextWriter writer = Response.Output;
			writer.Write("<legend><h3>Analysis Functions</h3></legend>");
			writer.Write("<TABLE style='width:100%; table-layout:fixed;'>");
			writer.Write("<colgroup><col width='24%' /><col width='38px' /><col width='24%' /><col /><col width='24%' /><col width='38px' /><col width='24%' /></colgroup>");
			
			writer.Write("<TR class='u8-designer-headline'><TD colspan='7' valign='middle'><span class='u8-label'>Name</span><INPUT type='text' id='newFunction' name='newFunction'>");
			writer.Write("<span style='margin-left: 5px'>");
			writer.WriteButton("New", "add_function()", "btnNew");
			writer.Write("</span></td></TR>");

			writer.Write("<TR class='u8-designer-headline'><TD><div class='u8-ellipsis' title='Name'><b>Name</b></div></TD><TD></TD><TD><div class='u8-ellipsis' title='Configuration'><b>Configuration</b></div></TD><td></TD><TD><div class='u8-ellipsis' title='Name'><b>Name</b></div></TD><TD></TD><TD><div class='u8-ellipsis' title='Configuration'><b>Configuration</b></div></TD></TR>");

			string last = string.Empty;
			bool firstElement = true;
			string configuration = GetConfigInClause();
			// Sorted by name and configid descending, so the row kept for each name is the one
			// with the highest configid in the IN clause.
			RecordSet recordSet = this.ExecuteQuery("SELECT statfunctionid, portal_stat_function.name, portal_config.configid, portal_config.name As ConfigName FROM portal_stat_function, portal_config WHERE portal_stat_function.configid = portal_config.configid AND portal_stat_function.configid IN " + configuration + " ORDER BY portal_stat_function.name, portal_stat_function.configid desc");
			
			while (!recordSet.EOF)
			{
				string name = recordSet.GetString("name");
				if (last != name)
				{
					int value = recordSet.GetInt("statfunctionid");

					writer.Write(firstElement ? "<TR>" : "</TD><TD></TD>");
					string encodedName = HttpUtility.HtmlEncode(name);
					writer.Write("<TD><div class='u8-ellipsis' title='" + encodedName + "'>" + encodedName + "</div></TD><td align='center'>");
					if (ConfigId == recordSet.GetInt("configid"))
					{
						writer.Write(ImageTools.GetButtonHtml("edit", "edit_function(" + value + ");") + ImageTools.GetButtonHtml("delete", "delete_function (" + value + ");"));
					}
					else
					{
						writer.Write(ImageTools.GetButtonHtml("view", "edit_function(" + value + ");") + ImageTools.GetButtonHtml("copy", "copy_function (" + value + ");"));
					}
					string encodedConfigName = HttpUtility.HtmlEncode(recordSet.GetString("ConfigName"));
					writer.Write("</TD><TD><div class='u8-ellipsis' title='" + encodedConfigName + "'>" + encodedConfigName + "</div></TD>");

					if (firstElement)
						firstElement = false;
					else
					{
						firstElement = true;
						writer.Write("</TR>");
					}
					last = name;
				}
				recordSet.MoveNext();
			}
			writer.Write("</TABLE>");
		}
	}
}
