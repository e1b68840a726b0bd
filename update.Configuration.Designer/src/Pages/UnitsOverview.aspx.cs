/*
 * Shows the configuration units of the current configuration. OnLoad checks that ConfigId exists,
 * which sets both the title and _valid, and reads the readonly flag. WriteScripts then emits a
 * model object with both flags. The units array is added only for a valid configuration.
 */
using System;
using update.Configuration.Designer.Data;
using update.Web.Base.Channels.FeedWriters;
using System.Data;

namespace update.Configuration.Designer.Pages {
  public partial class UnitsOverview : DesignerPage {
    private bool _valid;
    private bool _readonly;

    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);
      // Only the presence of the key matters; its value is never read.
      this._readonly=Request.QueryString.Contains("readonly");

      using (RecordSet rs = this.ExecuteQuery(
          "SELECT name FROM portal_config WHERE configid = ?", this.ConfigId
        )) {
        if (rs.EOF) {
          this.PageTitle="Configuration #" + this.ConfigId + " is invalid";
          this._valid=false;
        }
        else {
          this.PageTitle="Configuration '" + rs.GetString("name") + "'";
          this._valid=true;
        }
      }
    }

    protected void WriteScripts() {
      using (JsonWriter jsonWriter = new JsonWriter(Response.Output) {
        EmitRootAsVar = true
      }) {
        jsonWriter.WriteElementStart("model");
        jsonWriter.Write("readOnly", this._readonly);
        jsonWriter.Write("valid", this._valid);

        // For an invalid configuration the model holds only the two flags and no units array.
        if (this._valid) {
          // Units are limited to the current vertical plus those with vertical 0. The left join
          // keeps units that have no matching parent configuration. Rows are sorted by type, name
          // and sub-name, then by parent configuration and vertical in descending order.
          using (RecordSet rs = this.ExecuteQuery(
              "SELECT UnitType, PORTAL_CONFIGUNITS.Id, PORTAL_CONFIGUNITS.Name, SubName, verticalid, ParentConfigId, PORTAL_CONFIG.name As ParentConfigName FROM PORTAL_CONFIGUNITS LEFT OUTER JOIN PORTAL_CONFIG ON ParentConfigId = PORTAL_CONFIG.configid WHERE PORTAL_CONFIGUNITS.configid = ? AND (PORTAL_CONFIGUNITS.verticalid = ? OR PORTAL_CONFIGUNITS.verticalid = 0) ORDER BY UnitType, PORTAL_CONFIGUNITS.Name, SubName, PORTAL_CONFIG.configid DESC, verticalid DESC",
              this.ConfigId, this.VerticalId
            )) {
            jsonWriter.WriteArrayStart("units");

            while (!rs.EOF) {
              // Each unit becomes one element of the array, written in query order.
              jsonWriter.WriteElementStart("element");
              jsonWriter.Write("unitType", rs.GetString("UnitType"));
              jsonWriter.Write("id", rs.GetInt("Id"));
              jsonWriter.Write("name", rs.GetString("Name"));
              jsonWriter.Write("subName", rs.GetString("SubName"));
              jsonWriter.Write("verticalId", rs.GetInt("verticalid"));
              jsonWriter.Write("parentConfigId", rs.GetInt("ParentConfigId"));
              jsonWriter.Write("parentConfigName", rs.GetString("ParentConfigName"));
              jsonWriter.WriteElementEnd();
              rs.MoveNext();
            }

            jsonWriter.WriteArrayEnd();
          }
        }

        jsonWriter.WriteElementEnd();
      }
    }
  }
}
