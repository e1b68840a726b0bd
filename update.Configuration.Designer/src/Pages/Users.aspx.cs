/*
 * Manages portal users and configurations on one designer page. OnLoad runs the action first: a
 * POST saves a configuration or a user and keeps the edit mode. GET modes create or delete users,
 * or delete configurations, and then clear Mode so the list view follows. Mode and CurrentId then
 * decide the title, the JSON written by WriteScript and the container markup written by WriteHtml.
 * Every change sets _usersHaveChanged, which is passed to the script.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web.UI.WebControls;
using update.Web.Base.Channels.FeedWriters;
using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Configuration.Contracts;
using update.Configuration.Entities;
using update.Configuration.Dao;
using User = update.Configuration.Entities.User;
using ConfigurationInfo = update.Configuration.Entities.ConfigurationInfo;

namespace update.Configuration.Designer.Pages {
  public partial class Users : DesignerPage {
    private string _applicationName;
    private bool _usersHaveChanged;

    /// <summary>
    /// Empty for the list view, otherwise Edit.Config or Edit.User.
    /// </summary>
    protected string Mode { get; private set; }

    protected int CurrentId {
      get;
      private set;
    }

    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);

      if (Request.ServerVariables["REQUEST_METHOD"] == "POST") {
        this.Mode=Request.Form.GetString("mode");
        this.CurrentId=Request.Form.GetInt32("id");
        this._applicationName=String.Empty; // No application name knowledge here. Must use default setting.

        // Any POST mode other than Edit.Config is saved as a user.
        if (this.Mode == "Edit.Config") {
          this.SaveConfig();
        }

        // type is not "Edit.Config" so it must be "Edit.User"
        else {
          this.SaveUser();
        }
      }
      else {
        // query string parameter
        this.Mode=Request.QueryString.GetString("mode", string.Empty);

        switch (this.Mode) {
          case "New.User":
            this.NewUser();
            this.Mode=String.Empty;
            break;

          case "Delete.User":
            this.DeleteUser();
            this.Mode=String.Empty;
            break;

          case "Delete.AllUserConfigs":
            this.DeleteAllUserConfigs();
            this.Mode=String.Empty;
            break;

          case "Edit.User":
          case "Edit.Config":
            // The edit modes keep Mode, so the edit view is rendered for this id.
            this.CurrentId=Request.QueryString.GetInt32("id");
            break;
        }
      }
		
      if (string.IsNullOrEmpty(this.Mode)) {
        base.PageTitle="Users / Configurations";
        return;
      }

      string stm;

      switch (this.Mode) {
        case "Edit.Config":
          stm="SELECT configid, name, parentid, description, updateable, OfflineName, processid FROM portal_config WHERE configid = ?";
          // Only the name column is read here, to build the title.
          using (RecordSet rs = this.ExecuteQuery(stm, this.CurrentId)) {
            // process fetched entry
            base.PageTitle="Configuration '"+rs.GetString("name")+"'";
          }
          break;

        case "Edit.User":
          stm="SELECT userid,loginname,configid,createnewgrouponchange,application,logintype,dynamicparent,processid FROM portal_user WHERE userid = ?";
          using (RecordSet rs = this.ExecuteQuery(stm, this.CurrentId)) {
            // process fetched entry
            base.PageTitle=string.Format(CultureInfo.InvariantCulture, "User '{0}'", rs.GetString("loginname"));
          }
          break;
      }

    }

    /// <summary>
    /// Updates the configuration whose id is CurrentId from the edit form. The parent id comes from
    /// the saveconfig field and the process id from roleid.
    /// </summary>
    private void SaveConfig() {
      ConfigurationInfoDao dao = this.CreateDao<ConfigurationInfoDao>();

      ConfigurationInfo configInfo = new ConfigurationInfo {
        Id = this.CurrentId,
        ConfigId = this.CurrentId,
        Name = Request.Form.GetString("name"),
        ParentId = Request.Form.GetInt32("saveconfig"),
        Description = Request.Form.GetString("txtDesc", null),
        OfflineConfigName = Request.Form.GetString("OfflineConfigName", null),
        ProcessId = Request.Form.GetInt32("roleid")
      };      

      dao.Update(configInfo, BuildUnitHistoryInfo("unitHistoryInfo"));
    }

    /// <summary>
    /// Saves only the user's configuration, auto-create mode and dynamic-parent flag. The login
    /// name and application are not set on the entity.
    /// </summary>
    private void SaveUser() {
      UserDao dao = new UserDao(this.Connection);

      User user = new User {
        Id = this.CurrentId,
        ConfigId = Request.Form.GetInt32("saveconfig")
      };

      int autoCreate = Request.Form.GetInt32("autocreate");
      int hasDynamicParent = Request.Form.GetInt32("dynamic");

      // When both flags are set they combine into auto-create mode 2. For example, autocreate 1
      // with dynamic 1 stores 2, while autocreate 1 with dynamic 0 stores 1.
      if (autoCreate > 0 & hasDynamicParent > 0) {
        autoCreate=2;
      }

      user.NewOnChange=autoCreate;
      // Any non-zero dynamic value becomes true.
      user.HasDynamicParent=Convert.ToBoolean(hasDynamicParent);

      dao.Update(user, null);
      _usersHaveChanged=true;
    }

    /// <summary>
    /// Creates a user from query values unless a user with the same login name and application
    /// already exists, in which case nothing happens.
    /// </summary>
    private void NewUser() {
      string actName = Request.QueryString.GetString("name");
      int configId = Request.QueryString.GetInt32("config");
      int autocreate = Request.QueryString.GetInt32("autocreate");
      int dynamicParent = Request.QueryString.GetInt32("dynamicparent");
      this._applicationName=Request.QueryString.GetString("saveapplication");

      // uppercase "DefaultUser" will be saved as "DefaultUser", rest of the string in upper case
      actName=actName.ToUpper(CultureInfo.CurrentCulture);

      // The duplicate check uses the normalized name. "guest" and "Guest" both become "GUEST" and
      // therefore collide.
      if (actName == "DEFAULTUSER") {
        actName="DefaultUser";
      }

      // check for duplicate user
      using (RecordSet rs = this.ExecuteQuery("SELECT userid FROM portal_user WHERE loginname = ? AND application = ?", actName, this._applicationName)) {
        if (rs.EOF) {
          // The duplicate-check reader is closed before the transaction opens and the insert runs.
          rs.Close();
          using (IDatabaseTransaction transaction = this.BeginTransaction()) {
            this.ExecuteIdentityInsert("portal_user", "userid",
              "loginname, configid, createnewgrouponchange, application, dynamicparent",
              " VALUES (",
              " ?, ?, ?, ?, ?)",
              actName, configId, autocreate, this._applicationName, dynamicParent
            );

            // The change flag is set only after the commit succeeds.
            transaction.Commit();

            this._usersHaveChanged=true;
          }
        }
      }
    }

    /// <summary>
    /// Deletes by the id in the query string inside a transaction. An id with no matching row
    /// deletes nothing but still reports a change.
    /// </summary>
    private void DeleteUser() {
      int id = Request.QueryString.GetInt32("id");
      using (IDatabaseTransaction tr = this.BeginTransaction()) {
        this.ExecuteStatement("DELETE FROM portal_user WHERE userid = ?", id);
        tr.Commit();
        this._usersHaveChanged=true;
      }
    }

    private void DeleteAllUserConfigs() {
      // Removes every configuration with id 100000 or more through the stored procedure, in
      // ascending id order. All calls share one transaction, which is committed only after the
      // last call returns.
      using (RecordSet rs = this.ExecuteQuery("SELECT configid FROM portal_config where configid >= 100000 ORDER BY configid")) {
        using (IDatabaseTransaction tr = this.BeginTransaction()) {
          while (!rs.EOF) {
            int result = rs.GetInt("configid");
            this.ExecuteStatement("EXECUTE PORTAL_DELETE_CONFIGURATION @config=" + result);
            rs.MoveNext();
          }

          tr.Commit();
          this._usersHaveChanged=true;
        }
      }
    }

    /// <summary>
    /// In list mode, emits all users sorted by login name. In Edit.User, emits only the selected
    /// user plus its process id. In Edit.Config, emits no user array. The common values follow in
    /// every mode.
    /// </summary>
    protected void WriteScript() {
      using (JsonWriter jsonWriter = new JsonWriter(Response.Output) {
        EmitRootAsVar = true
      }) {
        if (this.Mode != "Edit.Config") {
          string stm;
          RecordSet rs;
          if (this.Mode == "Edit.User") {
            stm="SELECT userid, loginname, configid, createnewgrouponchange, application, logintype, dynamicparent, processid FROM portal_user WHERE userid = ?";
            rs=this.ExecuteQuery(stm, this.CurrentId);
          }
          else {
            stm="SELECT userid, loginname, configid, createnewgrouponchange, application, logintype, dynamicparent FROM portal_user ORDER BY loginname";
            rs=this.ExecuteQuery(stm);
          }

          using (rs) {
            jsonWriter.WriteArrayStart("logins");
            while (!rs.EOF) {
              // A null application column is reported as "update." plus the default name. The
              // field keeps the last row's value, and that is what sCurrentApplication reports
              // afterwards.
              this._applicationName=rs.GetString("application", "update." + Settings.DefaultApplicationName);

              jsonWriter.WriteElementStart("element");
              jsonWriter.Write("userId", rs.GetInt("userid"));
              jsonWriter.Write("userName", rs.GetString("loginname"));
              jsonWriter.Write("configId", rs.GetInt("configid"));
              jsonWriter.Write("newOnChange", rs.GetInt("createnewgrouponchange"));
              jsonWriter.Write("applicationName", this._applicationName);
              jsonWriter.Write("loginType", rs.GetInt("logintype"));
              jsonWriter.Write("dynamicParent", rs.GetInt("dynamicparent"));

              if (this.Mode == "Edit.User") {
                // A null process id is written as -1.
                jsonWriter.Write("processId", rs.GetInt("processid", -1));
              }
              jsonWriter.WriteElementEnd();
              rs.MoveNext();
            }
            jsonWriter.WriteArrayEnd();
          }
        }

        jsonWriter.Write("mode", this.Mode);
        // With no rows, this is whatever OnLoad left: empty after a POST, the saveapplication
        // value after New.User, and otherwise null.
        jsonWriter.Write("sCurrentApplication", this._applicationName);
        jsonWriter.Write("defaultApplication", Settings.DefaultApplicationName);
        jsonWriter.Write("UWD_TABLE_HEADLINE", TableHeadline);
        jsonWriter.Write("UWD_TABLE_BACKGROUND", TableBackground);
        jsonWriter.Write("id", this.CurrentId);
        jsonWriter.Write("usersHaveChanged", this._usersHaveChanged);
      }
    }

    /// <summary>
    /// Writes only container markup: an empty panel for each edit mode, or, in list mode, the
    /// Users/Configurations radio buttons and an empty divConfigs.
    /// </summary>
    protected void WriteHtml() {
      switch (this.Mode) {
        case "Edit.Config":
          Response.Write("<div id='divEditConfig' class='u8-panel'></div>");
          break;

        case "Edit.User":
          Response.Write("<div id='divEditUser' class='u8-panel'></div>");
          break;

        default:
          Response.Write(
            "View <input type='radio' name='divtype' id='divTypeUser' value='1' checked onclick='radiobutton_onchange();' /><label for='divTypeUser'>Users</label>" +
            "<input type='radio' name='divtype' id='divTypeConfig' value='2' onclick='radiobutton_onchange();' /><label for='divTypeConfig'>Configurations</label>" +
            "<div id='divConfigs'></div>"
          );
          break;
      }
    }
  }
}
