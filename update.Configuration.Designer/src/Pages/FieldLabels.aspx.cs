/*
 * Serves a page for editing alternate field labels of one table, selected by the "tableid" request
 * parameter. OnLoad first runs Update on a POST, then builds the configuration IN-list and the
 * page title, so anything the page writes afterwards reflects the saved state. WriteScript emits
 * JavaScript that declares three arrays: aAllFields for the table's fields, aAllFieldsIdToIndex as
 * a lookup into it, and aFieldDefs for the label rows with their configuration name and default
 * text. WriteScript depends on TableId and _configuration, which OnLoad sets.
 */
using System;
using System.Globalization;
using System.Collections.Specialized;
using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Lib.Web.Json;

namespace update.Configuration.Designer.Pages
{
	public class FieldLabels : DesignerPage
	{
    protected int TableId { get; private set; }
    private string _configuration;

		protected override void OnLoad(EventArgs e)
		{
      base.OnLoad(e);
      // Request.Params merges query string, form, cookies and server variables, so the table id
      // can arrive by either GET or POST.
      TableId = Request.Params.GetInt32("tableid");
      // Update runs before the title query and before any script output, so the arrays written
      // later already contain the posted labels.
      if (Request.ServerVariables["REQUEST_METHOD"] == "POST")
        Update();
      _configuration = GetConfigInClause();
      // Rows flagged Deleted = 1 are excluded, and a null flag counts as not deleted.
      RecordSet rs = this.ExecuteQuery(Sql.VerticalSql(VerticalId, "SELECT {InfoAreaId} as InfoAreaId, tablename FROM portal_table WHERE tableid = ? AND (Deleted = 0 OR Deleted Is Null)"), TableId);
      // If the table is unknown or deleted, this leaves PageTitle at whatever the base page set.
      if (rs.EOF)
        return;
      PageTitle = "Alternate Field-Labels for InfoArea " + rs.GetString("InfoAreaId") + " (" + rs.GetString("tablename") + ")";
		}

		protected void WriteScript()
		{
			Response.Write("var aAllFields = [];\n");
			Response.Write("var aAllFieldsIdToIndex = [];\n");
			Response.Write("var aFieldDefs = [];\n");
      RecordSet allFieldsRs = this.ExecuteQuery(Sql.VerticalSql(VerticalId, "SELECT fieldid, fieldname, {FieldId} as VerticalFieldId \r\nFROM portal_field \r\nWHERE tableid = ? \r\nAND (verticalid = 0 OR verticalid = ?) \r\nAND (Deleted = 0 OR Deleted IS NULL) \r\nAND NOT {FieldId} IS NULL \r\nORDER BY {FieldId}"), TableId, VerticalId);
			int i = 0;
      while (!allFieldsRs.EOF)
      {
        // Each field row becomes an object with an empty defs array, numbered in the query's
        // order. Single quotes in the name are backslash-escaped because the name sits inside a
        // single-quoted JavaScript literal.
        Response.Write("aAllFields[" + Convert.ToString(i, CultureInfo.CurrentCulture) + "]= {fieldid:" + allFieldsRs.GetIntAsString("fieldid") + ", uniquefieldid: " + allFieldsRs.GetIntAsString("VerticalFieldId") + ", name:'" + allFieldsRs.GetString("fieldname", String.Empty).Replace("'", "\\'") + "', defs:[]};\n");
        // Maps a database fieldid to its position in aAllFields. For example, if field 57 is the
        // third row, this writes aAllFieldsIdToIndex[57]=2, which gives a sparse JavaScript array.
        Response.Write("aAllFieldsIdToIndex[" + allFieldsRs.GetIntAsString("fieldid") + "]=" + Convert.ToString(i, CultureInfo.CurrentCulture) + ";\n");
        allFieldsRs.MoveNext();
        i++;
      }
      // Both branches run the same query. Oracle uses the (+) outer-join syntax, and the other
      // branch uses ANSI LEFT OUTER JOIN. In both, a label with no matching text row is kept and
      // gets a null default_text.
      if (Database.IsOracle)
      {
        allFieldsRs = this.ExecuteQuery("SELECT fieldid, portal_field_label.configid, portal_config.name As ConfigName, portal_field_label.textgroupid, portal_field_label.textid, portal_textfromid.default_text, verticalid \r\nFROM portal_field_label, portal_config, portal_textfromid \r\nWHERE portal_field_label.configid = portal_config.configid \r\nAND tableid = ? \r\nAND (verticalid = 0 OR verticalid = ?)  \r\nAND portal_field_label.configid IN " + _configuration + " AND portal_field_label.textgroupid = portal_textfromid.textgroupid(+) AND portal_field_label.textid = portal_textfromid.nr(+) ORDER BY fieldid, portal_field_label.configid DESC, verticalid DESC", TableId, VerticalId);
      }
      else
      {
        // The ordering keeps all rows for one field together, with higher configids first. When
        // VerticalId is positive, the vertical-specific row comes before the row with vertical 0.
        allFieldsRs = this.ExecuteQuery("SELECT fieldid, portal_field_label.configid, portal_config.name As ConfigName, portal_field_label.textgroupid, portal_field_label.textid, portal_textfromid.default_text, verticalid \r\nFROM portal_field_label \r\nINNER JOIN portal_config ON portal_field_label.configid = portal_config.configid \r\nLEFT OUTER JOIN portal_textfromid ON portal_field_label.textgroupid = portal_textfromid.textgroupid AND portal_field_label.textid = portal_textfromid.nr \r\nWHERE tableid = ? AND (verticalid = 0 OR verticalid = ?)  AND portal_field_label.configid IN " + _configuration + " ORDER BY fieldid, portal_field_label.configid DESC, verticalid DESC", TableId, VerticalId);
      }
			// The counter restarts, so aFieldDefs indexes are independent of aAllFields indexes.
			i = 0;
      while (!allFieldsRs.EOF)
      {
        string textgroupid, textid;
        // If either id is missing, both are written as the JavaScript literal null, so a half-set
        // pair never reaches the client.
        if (allFieldsRs.IsDBNull("textgroupid") || allFieldsRs.IsDBNull("textid"))
        {
          textgroupid = "null";
          textid = "null";
        }
        else
        {
          textgroupid = Convert.ToString(allFieldsRs["textgroupid"].Value, CultureInfo.CurrentCulture);
          textid = Convert.ToString(allFieldsRs["textid"].Value, CultureInfo.CurrentCulture);
        }
        // ConfigName and default_text go through JsonConvert.ToQuotedString, so they are emitted
        // as quoted string literals. The two text ids go in as bare numbers or null.
        Response.Write("aFieldDefs[" + JsonConvert.ToString(i) + "] = {fieldid: " + allFieldsRs.GetIntAsString("fieldid") + ", configid: " + allFieldsRs.GetIntAsString("configid") + ", ConfigName: " + JsonConvert.ToQuotedString(allFieldsRs.GetString("ConfigName", String.Empty)) + ", textgroupid:" + textgroupid + ", textid:" + textid + ", text:" + JsonConvert.ToQuotedString(allFieldsRs.GetString("default_text")) + ", verticalid: " + allFieldsRs.GetIntAsString("verticalid") + "};\n");
        allFieldsRs.MoveNext();
        i++;
      }
		}

    /// <summary>
    /// Replaces every label row for the current ConfigId, VerticalId and TableId inside one
    /// transaction. It deletes all of them first, then inserts one row per entry in the posted
    /// form.
    /// </summary>
    private void Update()
    {
      using (IDatabaseTransaction trans = BeginTransaction())
      {
        this.ExecuteStatement("DELETE FROM portal_field_label WHERE configid = ? AND verticalid = ? AND tableid = ?", ConfigId, VerticalId, TableId);
        NameValueCollection form = Request.Form;
        string strAllTexts = form.GetString("alltexts");

        // An empty or missing "alltexts" value commits the delete alone, which clears all labels
        // for this scope.
        if (String.IsNullOrEmpty(strAllTexts))
        {
          trans.Commit();
          return;
        }

        // "alltexts" is a ';'-separated list of ids. Each id names a form field "text_<id>" that
        // holds "fieldid;textgroupid;textid".
        foreach (string stridStr in strAllTexts.Split(';'))
        {
          // If the "text_" field is missing, Split yields [""]. Convert.ToInt32 then throws before
          // Commit is reached.
          string[] res = form.GetString("text_" + stridStr, String.Empty).Split(';');
          int fieldid = Convert.ToInt32(res[0], CultureInfo.CurrentCulture);
          object textgroupid, textid;
          int idText, idTextGroup;
          // For example, "57;12;3" stores group 12 and text 3. Entries such as "57;-1;-1" or
          // "57;x;" store a row for field 57 with both ids null.
          if (!Int32.TryParse(res[1], out idTextGroup) || !Int32.TryParse(res[2], out idText)
            || idTextGroup < 0 || idText < 0)
          {
            textgroupid = null;
            textid = null;
          }
          else
          {
            textgroupid = idTextGroup;
            textid = idText;
          }
          this.ExecuteStatement("INSERT INTO portal_field_label (configid, verticalid, tableid, fieldid, textgroupid, textid) VALUES (?,?,?,?,?,?)", ConfigId, VerticalId, TableId, fieldid, textgroupid, textid);
        }
        trans.Commit();
      }
    }
	}
}
