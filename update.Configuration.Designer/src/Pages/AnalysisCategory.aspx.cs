/*
 * Serves the designer page for an analysis category. On POST it rebuilds an AnalysisCategory
 * entity, with its values and their criteria, from semicolon-separated form fields and saves it
 * through AnalysisCategoryDao.Update. On every request it then reads portal_stat_category to set
 * the title and package context. WriteJScriptConfiguration writes the stored category as a script
 * object aDef with nested values and criteria, the initial field type, a table and field for
 * catalog values, and a map of info areas, using JavaScriptText for each label triple. StatId, set
 * in OnLoad, keys all of these queries.
 */
using System;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;

using update.Configuration.Data;
using update.Lib.Web;
using update.Lib.Web.Json;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Configuration.Contracts;
using update.Configuration.Designer.Channels;
using update.Configuration.Designer.Data;
using UnitType = update.Configuration.Contracts.UnitType;

namespace update.Configuration.Designer.Pages
{


	public class AnalysisCategory : update.Configuration.Designer.DesignerPage
	{
		protected int StatId { get; private set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

		// Formdata parsen, falls vorhanden
			if(Request.ServerVariables["REQUEST_METHOD"] == "POST")
			{
				// On POST the id comes from the form; otherwise it comes from the query string in
				// the else branch.
				StatId = Request.Form.GetInt32("id");

			// Label
				string[] label = Request.Form.GetString("Label", string.Empty).Split(';');
			// sonstige Zuordnungen
				string[] sLabelOther = Request.Form.GetString("OtherLabel", string.Empty).Split(';');

			// Datentyp des Feldes
				string datatype = Request.Form.GetString("dataType");

				// Label fields arrive as "textgroupid;textid", so "5;12" gives TextGroupId 5 and
				// TextId 12; both parts must be present and numeric, or Convert or the index
				// throws.
				update.Configuration.Entities.AnalysisCategory analysisCategory = new update.Configuration.Entities.AnalysisCategory {
					Id = StatId,
					TextGroupId = Convert.ToInt32(label[0], CultureInfo.CurrentCulture),
					TextId = Convert.ToInt32(label[1], CultureInfo.CurrentCulture),
					OtherMode = 0,
					OtherTextGroupId = Convert.ToInt32(sLabelOther[0], CultureInfo.CurrentCulture),
					OtherTextId = Convert.ToInt32(sLabelOther[1], CultureInfo.CurrentCulture),
					TableId = Request.Form.GetInt32("selInfoArea", -1),
					FieldId = Request.Form.GetInt32("selFields", -1),
					Values = EntityCollection.Create<AnalysisCategoryValue>()
				};

				// AddInfo is a flat list read through the moving index nIdx: the count, then for
				// each value its id and criterion count, followed by that many criterion ids. For
				// example, "2;a;1;c1;b;0" gives value a with criterion c1 and value b with none.
				string[] sInfo = Request.Form.GetString("AddInfo", string.Empty).Split(';');
			// Eigenschaften der Rubriken
				for (int count = Convert.ToInt32(sInfo[0], CultureInfo.CurrentCulture), n = 0, nIdx = 1; n < count; n++)
				{
					string id = sInfo[nIdx++];
					int critcount = Convert.ToInt32(sInfo[nIdx++], CultureInfo.CurrentCulture);

				// Werte der (Sub-)Katgeorie
					string[] labelValue = Request.Form.GetString("ValueLabel_" + id, string.Empty).Split(';');

					// Value ids are renumbered 0 to count-1 in form order, and criterion ids 0 to
					// critcount-1 within each value; the form ids only select which form fields to
					// read.
					AnalysisCategoryValue analysisCategoryValue = new AnalysisCategoryValue {
						AnalysisCategoryId = analysisCategory.Id,
						AnalysisCategoryValueId = n,
						TextGroupId = Convert.ToInt32(labelValue[0], CultureInfo.CurrentCulture),
						TextId = Convert.ToInt32(labelValue[1], CultureInfo.CurrentCulture),
						Value = Request.Form.GetTrimmedString("ValueRefValue_" + id),
						SubAnalysisCategoryName = Request.Form.GetTrimmedString("ValueSubCategoryName_" + id),
						Criteria = EntityCollection.Create<AnalysisCategoryCriteria>()
					};

				// Ein- und Ausschlusskriterien der (Sub-)Kategorie
					for (int k = 0; k < critcount; k++)
					{
						string critid = sInfo[nIdx++];
						// Criterion field names carry the suffix _valueid_critid, e.g.
						// ValueFrom_a_c1 for value a and criterion c1.
						string p = "_" + id + "_" + critid;

						int valueFromCatalogValueId = Request.Form.GetInt32("CatValId" + p, -1);
						string valueFrom = Request.Form.GetTrimmedString("ValueFrom" + p);
						string valueTo = Request.Form.GetTrimmedString("ValueTo" + p);

						// For data type X with a chosen catalog value, the catalog value id itself
						// is stored as ValueFrom, ValueTo is cleared and the id field is reset to
						// -1.
						if (valueFromCatalogValueId >= 0 && datatype == "X")
						{ // special handling of catalog
							valueFrom = valueFromCatalogValueId.ToString(CultureInfo.InvariantCulture);
							valueTo = null;
							valueFromCatalogValueId = -1;
						}

						AnalysisCategoryCriteria analysisCategoryCriteria = new AnalysisCategoryCriteria {
							AnalysisCategoryId = analysisCategory.Id,
							AnalysisCategoryValueId = analysisCategoryValue.AnalysisCategoryValueId,
							AnalysisCategoryCriteriaId = k,
							ValueFrom = valueFrom,
							ValueTo = valueTo,
							CriteriaType = Request.Form.GetTrimmedString("CritType" + p),
							ValueFromCatalogValueId = valueFromCatalogValueId
						};

						analysisCategoryValue.Criteria.Add(analysisCategoryCriteria);
					}

					analysisCategory.Values.Add(analysisCategoryValue);
				}

				// Saves the whole entity, including its value and criterion collections, in one
				// call.
				CreateDao<AnalysisCategoryDao>().Update(analysisCategory, BuildUnitHistoryInfo("unitHistoryInfo"));
			}
			else
			{
				StatId = Request.QueryString.GetInt32("id");
			}

		// gespeicherte Daten laden
			RecordSet dr = this.ExecuteQuery("SELECT name, configid, verticalid FROM portal_stat_category WHERE statcategoryid = ?", new Object[] {StatId});
			// name is emptied when the record's configid differs from the page's ConfigId, so
			// PackageContext then gets an empty name.
			string name = string.Empty;

			int configId = -1;
			if (!dr.EOF)
			{
				name = dr.GetString("name");
				PageTitle = "Analysis-Category '" + name + "'";
				if(VerticalId != dr.GetInt("verticalid"))
				{
					PageTitle += " (Base)";
				}
				configId = dr.GetInt("configid");
				if(ConfigId != configId)
				{
					name = string.Empty;
				}
			}
			else
			{
				// For a missing record, configId stays -1 and name stays empty.
				PageTitle = "Analysis-Category with id #" +
					Convert.ToString(StatId, CultureInfo.CurrentCulture) + " does not exist";
			}

			PackageContext = new PackageContext {
				UnitType = UnitType.AnalysisCategory,
				Name = name,
				ConfigId = configId
			};
		}

		/// <summary>
		/// Builds the aDef object literal by string concatenation. It always has id; name, labels,
		/// values with nested criteria, tableid and fieldid are added only when the category row
		/// exists, so a missing id yields just {id:...}.
		/// </summary>
		public void WriteJScriptConfiguration()
		{
			int tableid, fieldid;
			RecordSet dr = this.ExecuteQuery("SELECT name, textgroupid, textid, othermode, othertextgroupid, othertextid, configid, tableid, fieldid FROM portal_stat_category WHERE statcategoryid = ?", new Object[] {StatId});

			Response.Write("var aDef = {id:" + Convert.ToString(StatId, CultureInfo.CurrentCulture));

		// Kategoriedaten
			string catType = "K";
			if (!dr.EOF)
			{
				Response.Write(", name:" + JsonConvert.ToQuotedString(dr.GetString("name")) +
				               ", label:" + JavaScriptText(dr.GetInt("textgroupid"), dr.GetInt("textid")) +
				               ", othermode:" + dr.GetIntAsString("othermode") +
				               ", otherlabel:" + JavaScriptText(dr.GetInt("othertextgroupid"), dr.GetInt("othertextid")) +
				               ", configid:" + dr.GetInt("configid") +
				               ", values:[");

				// Read before Close, because the record set variable is reused for the value
				// query.
				tableid = dr.GetInt("tableid", -1);
				fieldid = dr.GetInt("fieldid", -1);
				dr.Close();

			// Werte der Kategorie
				dr = this.ExecuteQuery("SELECT valnr, textgroupid, textid, refvalue, SubCategoryName FROM portal_stat_category_value WHERE statcategoryid = ? ORDER BY valnr", new Object[] {StatId});

				if (!dr.EOF)
				{
					int n = 0;

					while (!dr.EOF)
					{
						// Separators go before every value after the first and after every
						// criterion that has a successor, so no trailing commas are written.
						if(n > 0)
						{
							Response.Write(", \n");
						}

						Response.Write("{nr:" + dr.GetIntAsString("valnr") + ", label:" +
						               JavaScriptText(dr.GetInt("textgroupid", -1), dr.GetInt("textid", -1)) +
						               ", refvalue:" + JsonConvert.ToQuotedString(dr.GetString("refvalue")) +
						               ", subcategoryname: " + JsonConvert.ToQuotedString(dr.GetString("SubCategoryName")) +
						               ", criteria:[");

					// Kriterien des Wertes
						RecordSet crits = this.ExecuteQuery("SELECT critnr, valuefrom, valueto, crittype, valuefromcatvalid FROM portal_stat_category_crit WHERE statcategoryid = ? ANd valnr = ? ORDER BY critnr", new Object[] {StatId, dr.GetInt("valnr")});
						while (!crits.EOF)
						{
							int valuefromcatvalid = crits.GetInt("valuefromcatvalid", -1);
							Response.Write("{nr:" + crits.GetInt("critnr") +
								", valuefrom:" + JsonConvert.ToQuotedString(crits.GetString("valuefrom")) +
								", valueto:" + JsonConvert.ToQuotedString(crits.GetString("valueto")) +
								", crittype:" + JsonConvert.ToQuotedString(crits.GetString("crittype")) +
								", catvalid:" + JsonConvert.ToString(valuefromcatvalid) + "}");
							crits.MoveNext();
							if (!crits.EOF)
							{
								Response.Write(", \n");
							}
						}
						crits.Close();

						Response.Write("]}");
						dr.MoveNext();

						n++;
					}
				}

				Response.Write("], tableid:");

				// When both ids are stored, the field's type from portal_field becomes the initial
				// category type; otherwise catType stays K.
				if (tableid >= 0 && fieldid >= 0)
				{
					Response.Write(Convert.ToString(tableid, CultureInfo.CurrentCulture) + ", fieldid:" +
					               Convert.ToString(fieldid, CultureInfo.CurrentCulture));

					dr = this.ExecuteQuery("SELECT type FROM portal_field WHERE tableid = ? AND fieldid = ?", new object[] {tableid, fieldid});
					if (!dr.EOF)
					{
						catType = dr.GetString("type");
					}
				}
				else
				{
					Response.Write("null, fieldid: null");
				}
			}
			else
			{
				tableid = -1;
				fieldid = -1;
			}

			Response.Write("};\n");
			
			Response.Write("var sInitialCatType = " + JsonConvert.ToQuotedString(catType) + ";\n");

			// Without a stored table and field, takes the highest KatNr referenced by the
			// criteria's catalog values and uses the first field of this vertical or vertical 0
			// with that catalog, ordered by table and field; if nothing matches, both stay -1.
			if(tableid == -1 || fieldid == -1)
			{
				dr = this.ExecuteQuery("SELECT KatNr FROM portal_catalog_value, portal_stat_category_crit WHERE portal_catalog_value.catvalid = portal_stat_category_crit.valuefromcatvalid AND portal_stat_category_crit.statcategoryid = ? ORDER BY KatNr DESC", new Object[] {StatId});
				if(!dr.EOF)
				{
					int catalogNr = dr.GetInt("KatNr", -1);
					dr = this.ExecuteQuery("SELECT portal_table.tableid, portal_field.fieldid FROM portal_table, portal_field WHERE (portal_field.verticalid = ? OR portal_field.verticalid = 0) AND portal_table.tableid = portal_field.tableid AND portal_field.verticalid = portal_table.verticalid AND portal_field.CatalogNr = ? ORDER BY portal_table.tableid, portal_field.fieldid", new object[] {VerticalId, catalogNr});
					if(!dr.EOF)
					{
						fieldid = dr.GetInt("fieldid");
						tableid = dr.GetInt("tableid");
					}
				}
			}

			Response.Write("var catvalfieldid = " + Convert.ToString(fieldid, CultureInfo.CurrentCulture) + ";\n");
			Response.Write("var catvaltableid = " + Convert.ToString(tableid, CultureInfo.CurrentCulture) + ";\n");

			// aInfoAreas maps each tableid to "tablename (InfoAreaId)" for non-deleted tables of
			// this vertical or vertical 0 that have an info area id.
			dr = this.ExecuteQuery(Sql.VerticalSql(VerticalId, @"SELECT tablename, {InfoAreaId} as InfoAreaId, tableid FROM portal_table WHERE (verticalid = ? OR verticalid = 0) AND NOT {InfoAreaId} IS NULL AND (Deleted = 0 OR Deleted Is Null) ORDER BY {InfoAreaId}"), new object[] {VerticalId});

			Response.Write("var aInfoAreas = {};\n");

			while (!dr.EOF)
			{
				Response.Write("aInfoAreas[" + dr.GetIntAsString("tableid")
					+ "]= "
					+ JsonConvert.ToQuotedString(dr.GetString("tablename") + " (" + dr.GetString("InfoAreaId") + ")") + ";\n");
				dr.MoveNext();
			}
		}


		/// <summary>
		/// Returns a JavaScript triple [textgroupid, textid, default text]; negative ids or a text
		/// not found both give [-1,-1,''].
		/// </summary>
		private string JavaScriptText(int textGroupId, int textId)
		{
			if (textGroupId < 0 || textId < 0)
			{
				return "[-1,-1,'']";
			}

			RecordSet dr = this.ExecuteQuery("SELECT default_text FROM portal_textfromid WHERE textgroupid = ? AND nr = ?", new object[] {textGroupId, textId});
			if (!dr.EOF)
			{
				return "[" + textGroupId + ", " + textId + ", " + JsonConvert.ToQuotedString(dr.GetString("default_text")) + "]";
			}

			return "[-1,-1,'']";
		}

	}
}
