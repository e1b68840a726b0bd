/*
 * Loads an attribute list by the id in the query string and builds the page title and package
 * context from its name and table. The sub-name is the table's og value within the current
 * vertical. It becomes "???" when that table is missing, or "global" when the row has no table id.
 */
using System;
using System.Data;
using update.Configuration.Designer.Data;
using update.Configuration.Contracts;

namespace update.Configuration.Designer.Pages {
  public partial class AttributeList : DesignerPage {
    /// <summary>
    /// AttributeId from database
    /// </summary>
    protected int AttributeId { get; private set; }

    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);

      string sLongName = string.Empty;
      string actName = string.Empty;
      string sSubName = string.Empty;
      int actConfigId = -1;

      this.AttributeId=Request.QueryString.GetInt32("id");

      RecordSet rs = this.ExecuteQuery("SELECT name, tableid, configid FROM portal_attributelist WHERE attributeid = ?",
          this.AttributeId
        );

      if (!rs.EOF) {
        actName = rs.GetString("name");
        actConfigId = rs.GetInt("configid");

        sLongName = actName;

        // Tabelle holen
        int iTableID = rs.GetInt("tableid", -1);
        // A null tableid is read as -1 and takes the global branch.
        if (iTableID >= 0) {
          rs = this.ExecuteQuery("SELECT og FROM portal_table WHERE tableid = ? AND verticalid = ?", iTableID, this.VerticalId);

          if (!rs.EOF) {
            sSubName = rs.GetString("og");
            sLongName += " (" + sSubName + ")";
          }
          else {
            sSubName = "???";
          }
        }
        else {
          sSubName = "global";
        }
      }

      // Single quotes in the title are escaped with a backslash. An unknown id leaves the name
      // empty and the configuration at -1 in the package context.
      base.PageTitle = "Attribute List '" + sLongName.Replace("'", "\\'") + "'";
      this.PackageContext = new PackageContext {
        UnitType = UnitType.AttributeList, Name = actName,
        SubName = sSubName, ConfigId = actConfigId
      };
    }
  }
}
