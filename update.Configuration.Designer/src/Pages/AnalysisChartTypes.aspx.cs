/*
 * Serves a designer page that lists analysis chart types across the configuration chain and edits,
 * creates, copies or deletes them. OnLoad runs first: it performs the action chosen by a POST or
 * by the "mode" query value, then, in Show mode, loads the chart type with the requested name into
 * the fields. WriteHtml and WriteFormHtml render either the list or the edit form from those
 * fields. WriteScripts emits the editable flag and the id as a JSON variable. The form's hidden
 * inputs carry the id, name and text ids back, so the next POST updates the same row and shows it
 * again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using update.Configuration.Designer.Data;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Configuration.Contracts;
using update.Configuration.Designer.Lib;
using update.Web.Base.Channels.FeedWriters;
using AnalysisChartType = update.Configuration.Entities.AnalysisChartType;

namespace update.Configuration.Designer.Pages {
  public partial class AnalysisChartTypes : DesignerPage {
    /// <summary>
    /// Page mode from the query string, "All" by default. Only "Show" renders the form; every other
    /// value, including Delete, Copy and New, falls through to the list in WriteHtml.
    /// </summary>
    private string _mode;
    /// <summary>
    /// True unless Show finds no row, or finds the row in a configuration other than ConfigId. It
    /// gates the form element, the edit and Save buttons, and PackageContext.
    /// </summary>
    private bool _editable;
    /// <summary>
    /// Stays -1 until a row is loaded or posted. It is also written to the hidden charttypeid input
    /// and to the page script.
    /// </summary>
    private int _chartTypeId;
    /// <summary>
    /// Text group and text ids of the label. A null column gives -1, and the label text is looked
    /// up only when both ids are 0 or more.
    /// </summary>
    private int _textGroupId;
    private int _textId;
    /// <summary>
    /// Reset to empty on every load. When non-empty, it overrides the renderer of new types and
    /// makes the renderer field read-only in the form.
    /// </summary>
    private string _fixedChartSystem;
    private string _chartSystem;
    private string _displayTypeParameter;
    private int _flags;
    private int _displayOrder;
    private string _chartTypeOptions;
    private string _actName;
    /// <summary>
    /// Configuration that owns the loaded row. It may differ from ConfigId because Show searches
    /// the whole configuration chain.
    /// </summary>
    private int _actConfigId;

    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);

      RecordSet rs;
      this._mode=Request.QueryString.GetString("mode", "All");

      this._fixedChartSystem=string.Empty;
      this._editable=true;
      this._chartTypeId=-1;

      AnalysisChartTypeDao analysisChartTypeDao = this.CreateDao<AnalysisChartTypeDao>();

      // A POST comes from the edit form. It saves the row, then switches to Show so the page
      // reloads the saved type by its posted name.
      if (Request.ServerVariables["REQUEST_METHOD"] == "POST") {
        // Parameter von Post holen
        this._displayTypeParameter=Request.Form.GetString("DisplayTypeParameter");
        this._flags=Request.Form.GetInt32("Flags", 0);
        this._displayOrder=Request.Form.GetInt32("DisplayOrder", 0);
        this._chartSystem=Request.Form.GetString("chartsystem");
        // A missing options field becomes null rather than an empty string.
        this._chartTypeOptions=Request.Form.GetString("ChartTypeOptions", null);
        this._chartTypeId=Request.Form.GetInt32("charttypeid");
        // Missing text ids default to -1, the same value Show uses for a null column.
        int textGroupId = Request.Form.GetInt32("textgroupid", -1);
        int textId = Request.Form.GetInt32("textid", -1);

        // Updates the editable columns of the row selected by id. Name and configuration are not
        // set on the entity, so a save never moves or renames a type.
        analysisChartTypeDao.Update(new AnalysisChartType {
          Id = this._chartTypeId, DisplayType = this._chartSystem,
          DisplayTypeParameter = this._displayTypeParameter,
          DisplayOrder = this._displayOrder,
          Flags = this._flags, Options = this._chartTypeOptions,
          TextGroupId = textGroupId, TextId = textId
        });

        this._actName=Request.Form.GetString("name");
        this._mode="Show";
      }

      // Abhängige Aktionen ausführen, die nicht von einem Post ausgeführt werden müssen.
      else if (this._mode == "Delete") {
        // Delete and Copy read the numeric id from the query string and leave mode unchanged, so
        // the list is rendered afterwards.
        this._chartTypeId=Request.QueryString.GetInt32("id");
        analysisChartTypeDao.Delete(this._chartTypeId);
      }

      else if (this._mode == "Copy") {
        this._chartTypeId=Request.QueryString.GetInt32("id");
        // Copies the given chart type into the current configuration; the list offers this only
        // for types owned by another configuration.
        analysisChartTypeDao.Copy(this.ConfigId, this._chartTypeId);
      }

      else if (this._mode == "New") {
        this._actName=Request.QueryString.GetString("name");

        if (!string.IsNullOrEmpty(this._fixedChartSystem)) {
          this._chartSystem=this._fixedChartSystem;
        }

        // _chartSystem is still unset here unless a fixed renderer applies. An empty string is
        // turned into null before it is passed to Create.
        if (this._chartSystem == string.Empty) {
          this._chartSystem=null;
        }

        // if name was given
        if (!string.IsNullOrEmpty(this._actName)) {
          // check for anlysis chart type already existing
          using (rs=this.ExecuteQuery(
              "SELECT statcharttypeid FROM portal_stat_charttype WHERE name = ? AND configid = ?",
              this._actName, this.ConfigId
             )) {
            // if not exists, create it
            if (rs.EOF) {
              // Create runs only when no row with this name exists in the current configuration. A
              // duplicate name is ignored silently, and the list is shown in either case.
              analysisChartTypeDao.Create(this._actName, this._chartSystem, this.ConfigId);
            }
          }
        }
      }

      else if (this._mode == "Show") {
        this._actName=Request.QueryString.GetString("name");
      }

      string title = "Chart Types";
      if (this._mode == "Show") {
        title="Analysis Chart Type '" + this._actName + "'";
        // Aktuellen Typ holen
        rs=this.ExecuteQuery(
            "SELECT statcharttypeid, displaytype, displaytypeparameter, textgroupid, textid, flags, displayorder, charttypeoptions, configid FROM portal_stat_charttype WHERE configid IN " + this.GetConfigInClause() + " AND name = ? ORDER BY configid DESC",
            this._actName
          );

        // Only the first row is read. Because rows are sorted by configid descending, this is the
        // most specific one: with rows in configurations 5 and 120, the row from 120 wins.
        if (!rs.EOF) // Treffer
				{
          this._chartTypeId=rs.GetInt("statcharttypeid");
          this._actConfigId=rs.GetInt("configid");
          // Null text ids become -1, null flags 0 and a null display order -1, so the later checks
          // treat these columns as absent.
          this._textGroupId=rs.GetInt("textgroupid", -1);
          this._textId=rs.GetInt("textid", -1);
          this._chartSystem=rs.GetString("displaytype", string.Empty);
          this._displayTypeParameter=rs.GetString("displaytypeparameter", string.Empty);
          this._flags=rs.GetInt("flags", 0);
          this._displayOrder=rs.GetInt("displayorder", -1);
          // A row inherited from another configuration is shown read-only; only a row owned by
          // ConfigId can be edited.
          this._editable=(this._actConfigId == this.ConfigId);
          this._chartTypeOptions=rs.GetString("charttypeoptions", string.Empty);
        }
        else // nicht gefunden
        {
          // An unknown name leaves the page read-only with id -1.
          this._editable=false;
          this._chartTypeId=-1;
        }
      }

      base.PageTitle=title;

      // The package context is set only for an editable type in Show mode, and uses the
      // configuration that owns the row.
      if (this._editable & this._mode == "Show") {
        this.PackageContext=new PackageContext() {
          UnitType = UnitType.AnalysisChartType, Name = this._actName,
          ConfigId = this._actConfigId
        };
      }
    }

    /// <summary>
    /// Renders the edit form in Show mode, otherwise the list of all chart types with their action
    /// buttons.
    /// </summary>
    protected void WriteHtml() {
      if (this._mode == "Show") {
        if (this.ID != "-1") // temp work-around: see item 28158 in TFS (WSD issue; double call to OnLoad())
        {
          this.WriteFormHtml();
        }
        else {
          Response.Write("<h3>Chart Type '" + HttpUtility.HtmlEncode(this._actName) + "' not found!</h3>");
          Response.WriteButton("Back", "back();", "btnBack");
        }
      }
      else {
        Response.Write("<table><tr class='u8-designer-headline'><td style='width:200px'><b>Name</b></td><td>Type</td><td width=100 align=center>Position in List</td><td style='width:60px'></td><td style='width:150px'><b>Configuration</b></td></tr>");
        // Joins chart types to their configuration names across the chain. Sorting by name and
        // then configid descending puts each name's most specific row first.
        string stm = "SELECT statcharttypeid, portal_stat_charttype.name, displaytype, displayorder, portal_stat_charttype.configid, portal_config.name As ConfigName FROM portal_stat_charttype, portal_config" +
            " WHERE portal_stat_charttype.configid = portal_config.configid AND portal_stat_charttype.configid IN " + this.GetConfigInClause() +
            " ORDER BY portal_stat_charttype.name, portal_stat_charttype.configid DESC";

        using (RecordSet rs = this.ExecuteQuery(stm)) {
          string lastName = string.Empty;
          while (!rs.EOF) {
            string name = rs.GetString("name");
            // lastName skips later rows with the same name, so each name appears once, taken from
            // its highest configuration id. For example, "Pie" in configurations 120 and 5 lists
            // only the row from 120.
            if (lastName != name)
						{
              // The shared id field is reused for each row to build that row's delete and copy
              // buttons.
              this._chartTypeId=rs.GetInt("statcharttypeid");
              string tmpType = rs.GetString("displaytype", "?");
              Response.Write("<tr><td>" + HttpUtility.HtmlEncode(name) + "</td><td>" + HttpUtility.HtmlEncode(tmpType) + "</td><td align='center'>");
              int displayOrder = rs.GetInt("displayorder", -1);
              // A display order of 0 or less, including the -1 read from a null column, is shown
              // as not selectable.
              if (displayOrder > 0) {
                Response.Write(displayOrder);
              }
              else {
                Response.Write("not selectable");
              }
              Response.Write("</td><td align='center'>");

              // Rows owned by the current configuration get edit and delete buttons; inherited
              // rows get view and copy. Names are JavaScript-encoded for the onclick handlers.
              if (rs.GetInt("configid") == this.ConfigId) {
                Response.Write(
                    "<table><tr><td>" + ImageTools.GetButtonHtml("edit", "goto_charttype(\"" + HttpUtility.JavaScriptStringEncode(name) + "\");") +
                    "</td><td>" + ImageTools.GetButtonHtml("delete", "delete_charttype (" + this._chartTypeId + ");") +
                    "</td></tr></table>"
                  );
              }
              else {
                Response.Write(
                    "<table><tr><td>" + ImageTools.GetButtonHtml("view", "goto_charttype(\"" + HttpUtility.JavaScriptStringEncode(name) + "\");") +
                    "</td><td>" + ImageTools.GetButtonHtml("copy", "copy_charttype (" + this._chartTypeId + ");") +
                    "</td></tr></table>"
                  );
              }
              Response.Write("</td><td>" + HttpUtility.HtmlEncode(rs.GetString("ConfigName")) + "</td></tr>");
              lastName=name;
            }
            rs.MoveNext();
          }
        }
        Response.Write("</table>");
        // Text box for the name of a new type, placed next to the New Type button.
        Response.Write("<input type='text' id='newButton' name='newButton' style='width:200px' />&nbsp;");
        Response.WriteButton("New Type", "newbutton ();", "btnNew");
      }
    }

    /// <summary>
    /// Builds the edit form, or a read-only view of the same fields when _editable is false. The
    /// form element, Save button and hidden fields are written only when the type is editable.
    /// </summary>
    private void WriteFormHtml() {
      // Default label text is fetched only for a non-negative pair of group id and text id.
      string sText = (this._textGroupId >= 0 & this._textId >= 0 ? this.GetDefaultTextFromGroupId(this._textGroupId, this._textId) : string.Empty);

      // Write Edit Form
      if (this._editable) {
        Response.Write("<form id='frmEdit' method='post' action='AnalysisChartTypes.aspx'>");
      }
      Response.Write("<table style='table-layout:fixed'>");
      Response.Write("<colgroup><col style='width: 150px' /><col style='width: 400px' />");

      Response.Write("<tr><td class='u8-label'>Label</td><td><table><tr><td id='text'>");
      if (string.IsNullOrEmpty(sText)) {
        sText="no text";
      }
      else {
        // The label text is written without HTML encoding, in bold when it is present.
        sText="<b>" + sText + "</b>";
      }
      Response.Write(sText);

      Response.Write("</td><td>");
      if (this._editable) {
        Response.Write(ImageTools.GetButtonHtml("edit", "edit_text();"));
      }
      Response.Write("</td></tr></table></td></tr>");

      Response.Write("<tr><td class='u8-label'>Renderer</td><td>");
      // For a fixed renderer or a read-only view, the renderer is written as plain text plus a
      // hidden chartsystem input, so a POST still sends the current value.
      if (!string.IsNullOrEmpty(this._fixedChartSystem) || !this._editable) {
        //	Fester Typ oder read-only: auch in hidden schreiben, falls mit der Xml ChartSys geändert wird
        Response.Write("<b>" + HttpUtility.HtmlEncode(this._chartSystem) + "</b></td></tr><input type='hidden' name='chartsystem' value='" + HttpUtility.HtmlAttributeEncode(this._chartSystem) + "'");
      }
      else {
        bool bFound = false;
        // The select offers only FusionChart. A stored renderer that is not in this list is added
        // as an extra selected option, so saving does not silently replace it.
        string[] systems = { "FusionChart" };
        Response.Write("<select name='chartsystem'>");
        foreach (string sys in systems) {
          Response.Write("<option value='" + sys + "'");
          if (sys == this._chartSystem) {
            Response.Write(" selected");
            bFound=true;
          }
          Response.Write(">" + sys + "</option>");
        }
        if (!bFound & !string.IsNullOrEmpty(this._chartSystem)) {
          Response.Write("<option value='" + HttpUtility.HtmlAttributeEncode(this._chartSystem) + "' selected>" + HttpUtility.HtmlEncode(this._chartSystem) + "</option>");
        }
        Response.Write("</select></td></tr>");
      }
      Response.Write("<tr><td class='u8-label'>RendererOptions</td><td>");
      if (this._editable) {
        Response.Write("<input type='text' style='width:200px' name='DisplayTypeParameter' id='DisplayTypeParameter' value='" + HttpUtility.HtmlAttributeEncode(this._displayTypeParameter) + "'>");
      }
      else {
        Response.Write(HttpUtility.HtmlEncode(this._displayTypeParameter));
      }

      Response.Write("</td></tr><tr><td class='u8-label'>Display-Order</td><td>");
      if (this._editable) {
        Response.Write("<input type='text' style='width:200px' name='DisplayOrder' id='DisplayOrder' value='" + this._displayOrder + "'>");
      }
      else {
        Response.Write(this._displayOrder);
      }

      Response.Write("</td></tr><tr><td class='u8-label'>Options</td><td>");
      if (this._editable) {
        Response.Write("<textarea rows='12' style='width:400px' name='ChartTypeOptions' id='ChartTypeOptions' class='u8-sdk-code' data-code='javascript'>");
        Response.Write(HttpUtility.HtmlEncode(this._chartTypeOptions));
        Response.Write("</textarea>");
        Response.Write("<small class='u8-comment' style='font-size:inherit;'>These options will extend or override the renderer options!</small>");
      }
      else {
        Response.Write(HttpUtility.HtmlEncode(this._chartTypeOptions));
      }

      if (this._editable) {
        Response.Write("</td></tr><tr class='u8-designer-footerline'><td></td><td>");
        Response.WriteButton("Save", "save();", "btnCopy");
      }
      Response.Write("</td></tr></table>");

      if (this._editable) {
        // These hidden fields carry the name, id and text ids back to the POST branch of OnLoad,
        // which reads exactly these names. The configuration and vertical ids are posted as well.
        Response.Write(
              "<input type='hidden' id='name' name='name' value='" + HttpUtility.HtmlAttributeEncode(this._actName) + "'><input type='hidden' id='charttypeid' name='charttypeid' value='" + Convert.ToString(this._chartTypeId, CultureInfo.CurrentCulture) + "'>" +
              "<input type='hidden' id='textgroupid' name='textgroupid' value='" + Convert.ToString(this._textGroupId, CultureInfo.CurrentCulture) + "'><input type='hidden' id='textid' name='textid' value='" + Convert.ToString(this._textId) + "'>" +
              "<input type='hidden' id='configurationid' name='configurationid' value='" + Convert.ToString(this.ConfigId, CultureInfo.CurrentCulture) + "'>" +
              "<input type='hidden' id='verticalid' name='verticalid' value='" + Convert.ToString(this.VerticalId, CultureInfo.CurrentCulture) + "'></form>"
          );
      }
    }

    /// <summary>
    /// Emits editable as 1 or 0 and the chart type id as a root variable for the page script. Both
    /// values are the ones OnLoad set.
    /// </summary>
    public void WriteScripts() {
      using (JsonWriter jsonWriter = new JsonWriter(Response.Output) {
        EmitRootAsVar = true
      }) {
        jsonWriter.Write("editable", this._editable ? 1 : 0);
        jsonWriter.Write("charttypeid", this._chartTypeId);
      }
    }
  }
}
