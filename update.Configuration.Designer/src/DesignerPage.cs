using System;
using System.CodeDom.Compiler;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Routing;

using update.Configuration.Contracts.Services;
using update.Configuration.Dao;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;
using update.Configuration.Designer.Security;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Exceptions;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Web.Json.Serialization;
using update.Web.Base;
using update.Web.Base.Channels;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using Action = System.Action;

namespace update.Configuration.Designer
{
  [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
  public class DesignerPage : System.Web.UI.Page, Data.IDatabaseConnectionProvider, Contracts.IConfigAndVerticalId, Contracts.IConfigId, Contracts.IVerticalId
  {
    public const String CommonTextFile = "common_txt.inc";
    public const string CssFilename = "~/styles/current/u8.css";
    public const string ErrorMailTo = "";
    public const string JsCommonTextFile = "JScommon_txt.js";
    public const string JsVersionTextFile = "JSversion_text.js";
    public const string NotDefined = "<b><i>Select next step!</i></b>";
    public const string NoSubStepText = "no substep";
    public const string ReturnToCaller = "return to caller";
    public const string TmpPrefix = "tmp_";
    public const string TableBackground = "class='u8-designer-table'";
    public const string TableHeadline = "class='u8-designer-headline'";
    public const string VersionTextFile = "version_text.inc";
    public const String ConfigMsg = "<b>" + "This change will be applied to all configurations and verticals!" + "</b>";
    public const string SqlTablePrefix = "";
    private IDatabaseConnection _connection;
    private string _navigationTitle;
    private IDesignerSession _session;
    private Action _testAction;

    public object[] Array(params object[] arr)
    {
      return arr;
    }

    public void OpenDBConnection()
    {
      if (_connection != null)
      {
        throw new InvalidOperationException("A connection has already been opened.");
      }
      _connection = Database.OpenConnection(null);
    }

    /// <summary>Called in the processing of <see cref="OnUnload" />.</summary>
    protected override void OnUnload(EventArgs e)
    {
      CloseDBConnection();
      base.OnUnload(e);
    }

    public void CloseDBConnection()
    {
      if (_connection != null)
      {
        _connection.Close();
        _connection = null;
      }
    }

    public IDatabaseTransaction BeginTransaction()
    {
      return Connection.BeginTransaction();
    }

    public IDatabaseConnection Connection
    {
      get
      {
        if (_connection == null)
        {
          OpenDBConnection();
        }
        return _connection;
      }
    }

    public RecordSet GetDefaultText(int textId, int configId)
    {
      return this.ExecuteQuery("SELECT meaning, default_text, configid, is_sealed FROM portal_text WHERE textid = ?", Array(new object[] { textId }));
    }

    public RecordSet GetTextFromGroup(int textGroupId, int configId)
    {
      return this.ExecuteQuery("select nr, textid, configid from portal_textgroup_entry where textgroupid = ? order by nr", Array(new object[] { textGroupId }));
    }

    public string GetDefaultTextFromGroupId(int textGroupId, int textId)
    {
      using (RecordSet recordSet = this.ExecuteQuery("SELECT default_text FROM portal_textfromid WHERE textgroupid = ? AND nr = ?", Array(new object[] { textGroupId, textId })))
      {
        return recordSet.EOF ? null : recordSet.GetString("default_text");
      }
    }

    public RecordSet GetTextGroupByName(bool single, int configId, int verticalId, string name)
    {
      string text = single ? configId.ToString(System.Globalization.CultureInfo.InvariantCulture) : Sql.InClause(Lib.ConfigurationTools.GetHierarchy(configId, -1, false));
      string commandText = "SELECT * FROM portal_textgroup WHERE name = ? AND (verticalid = 0 OR verticalid = " + verticalId + ")";
      if (single)
      {
        commandText += " AND configid = " + text;
      }
      else
      {
        commandText += " AND configid IN " + text;
      }
      commandText += " ORDER BY configid";
      return this.ExecuteQuery(commandText, Array(new object[] { name }));
    }

    /// <summary>Gets the text group info.</summary>
    /// <returns>dataset with configid, vertikalid and description of the text group</returns>
    public RecordSet GetTextGroupInfo(int textGroupId, string configInClause, int verticalId, string groupName)
    {
      var parameters = new System.Collections.Generic.List<object> { verticalId };
      string commandText = "select textgroupid, name, extrainfo, extrainfo2, configid, description from portal_textgroup WHERE ";
      commandText += " configId in " + configInClause;
      commandText += " AND (verticalid = ? or verticalid = 0)";
      if (textGroupId >= 0)
      {
        commandText += " AND textgroupid = " + textGroupId;
      }
      if (!string.IsNullOrEmpty(groupName))
      {
        commandText += " AND name = ?";
        parameters.Add(groupName);
      }
      commandText += " order by portal_textgroup.name, portal_textgroup.configid ";
      return this.ExecuteQuery(commandText, parameters.ToArray());
    }

    public RecordSet GetLanguageText(int textId, int configId, int langId)
    {
      return this.ExecuteQuery("SELECT text, configid FROM portal_text_lang WHERE textid = ? AND langid = ?", Array(new object[] { textId, langId }));
    }

    public class TextUid
    {
      public int TextGroupId { get; set; }
      public int Nr { get; set; }
    }

    public TextUid CreateText(int textGroupId, string text, string meaning)
    {
      var textGroupDao = DaoTools.CreateDao<TextGroupDao>(Connection);
      var groupText = new TextGroupText { TextGroupId = textGroupId, DefaultText = text, Meaning = meaning, ConfigId = ConfigId, VerticalId = VerticalId };
      groupText = textGroupDao.AddText(groupText, null);
      return new TextUid { TextGroupId = textGroupId, Nr = groupText.Index };
    }

    public DesignerPage() : base()
    {
      VerticalId = -1;
      ConfigId = -1;
    }

    protected internal IDesignerSession Session
    {
      get { return _session ?? (_session = DesignerSession.Current); }
    }

    public bool NoIdents
    {
      get { return Database.IsOracle; }
    }

    public int VerticalId { get; private set; }
    public int ConfigId { get; private set; }
    public int PageCount { get; private set; }
    public string PageTitle { get; set; }
    public string NavigationTitle
    {
      get { return _navigationTitle ?? PageTitle; }
      set { _navigationTitle = value; }
    }
    public bool HasSessionChanged { get; private set; }

    public PackageContext PackageContext { get; set; }

    protected string Route { get; private set; }

    private bool IsNewSession()
    {
      return Session.IsNew;
    }

    private string BuildRoute()
    {
      return ChannelTools.WriteJson(
        writer =>
          {
            RouteData route = RouteData;
            if (route != null)
            {
              route.Feed(writer);
            }
            string query = Request.Url.Query;
            if (!String.IsNullOrEmpty(query))
            {
              writer.Write("query", query);
            }
          }) ?? "null";
    }

    private void PreventCaching()
    {
      Response.AppendHeader("Cache-Control", "no-cache, no-store, must-revalidate");
      Response.AppendHeader("Pragma", "no-cache");
      Response.AppendHeader("Expires", "0");
    }

    private void RedirectToLogin()
    {
      string loginPage = Settings.LoginPage;
      if (Request.Params.GetBool("expired") || Context.HasSessionExpired())
      {
        loginPage = update.Lib.UriTools.SetUrlParameter(loginPage, "expired", "true");
      }
      Response.Redirect(loginPage);
    }

    public Contracts.IConfigAndVerticalId ConfigAndVertical
    {
      get { return new ConfigAndVerticalId { ConfigId = ConfigId, VerticalId = VerticalId }; }
    }

    public string GetConfigInClause()
    {
      return GetConfigInClause(Session.ConfigurationHierarchy);
    }

    public string GetConfigInClause(ConfigData hierarchy)
    {
      return Sql.InClause(hierarchy);
    }

    public bool WriteInfoareaSelectBox(string name, string curType, int tableId, string currentValue, bool enableNotSelected = true)
    {
      var dbOk = true;
      var inClause = Sql.InClause(Session.ConfigurationHierarchy);

      RecordSet recordSet = GetRecordSet(inClause, curType, tableId, ref dbOk);

      Response.Write(string.Format("<select name='{0}' id='{1}' style='width:300px'>", HttpUtility.HtmlEncode(name), HttpUtility.HtmlEncode(name)));

      if (!dbOk)
      {
        Response.Write("<option id='' selected>no values</option>");
      }
      else
      {
        ProcessValues(enableNotSelected, currentValue, curType, recordSet);
      }

      Response.Write("</select>");

      return true;
    }

    private RecordSet GetRecordSet(string inClause, string curType, int tableId, ref bool isOk)
    {
      RecordSet recordSet = null;
      switch (curType)
      {
        case "TC":
          recordSet = this.ExecuteQuery("SELECT DISTINCT tablecaptionname As Id, tablecaptionname As Name, description, configid, verticalid FROM portal_table_caption WHERE tableid = ? AND (verticalid = 0 or verticalid = ?) AND configid IN " + inClause + " ORDER BY tablecaptionname, configid desc, verticalid desc",
            Array(new object[] { tableId, VerticalId }));
          break;
        case "HG":
          recordSet = this.ExecuteQuery("SELECT DISTINCT name As Id, name AS Name, description, configid, verticalid FROM portal_headergroup WHERE tableid = ? AND (verticalid = 0 or verticalid = ?) AND configid IN " + inClause + " ORDER BY name, configid desc, verticalid desc",
            Array(new object[] { tableId, VerticalId }));
          break;
        case "FG":
          recordSet = this.ExecuteQuery("SELECT DISTINCT name As Id, name As Name, description, configid, verticalid FROM portal_fieldgroup, portal_fieldgroup_info WHERE portal_fieldgroup.groupid = portal_fieldgroup_info.groupid AND portal_fieldgroup_info.tableid = ? AND portal_fieldgroup.multidimensional = 0 " + "AND (portal_fieldgroup.verticalid = 0 OR portal_fieldgroup.verticalid = ?) AND portal_fieldgroup.configid IN " + inClause + " ORDER BY name, configid desc, verticalid desc", Array(new object[] { tableId, VerticalId }));
          break;
        case "MENU":
          recordSet = this.ExecuteQuery("SELECT DISTINCT label As Id, label As Name, description, configid, verticalid FROM PORTAL_MENUITEM, PORTAL_MENU WHERE (PORTAL_MENUITEM.verticalid = ? OR PORTAL_MENUITEM.verticalid = 0) AND NOT label LIKE 'ID_%' AND PORTAL_MENUITEM.menuid = PORTAL_MENU.menuid AND NOT PORTAL_MENUITEM.label LIKE 'FRLEFT%' AND portal_menuitem.configid IN " + inClause + " ORDER BY label, configid desc, verticalid desc",
            Array(new object[] { VerticalId }));
          break;
        case "ACTION":
          recordSet = this.ExecuteQuery("SELECT DISTINCT label As Id, label As Name, description, configid, verticalid FROM PORTAL_MENUITEM, PORTAL_MENUACTION WHERE (PORTAL_MENUITEM.verticalid = ? OR PORTAL_MENUITEM.verticalid = 0) AND NOT label LIKE 'ID_%' AND PORTAL_MENUITEM.menuid = PORTAL_MENUACTION.menuid AND portal_menuitem.configid IN " + inClause + " ORDER BY label, configid desc, verticalid desc",
            Array(new object[] { VerticalId }));
          break;
        case "FIELDS":
          if (Database.IsOracle)
          {
            recordSet = this.ExecuteQuery("SELECT fieldid As Id, fieldname || ' (' || TO_CHAR(fieldid) || ')' As Name, fieldname As description FROM portal_field WHERE tableid = ? AND (verticalid = 0 or verticalid = ?) ORDER BY fieldid, verticalid desc", Array(new object[] { tableId, VerticalId }));
          }
          else
          {
            recordSet = this.ExecuteQuery("SELECT fieldid As Id, fieldname + ' (' + CONVERT(varchar(10), fieldid) + ')' As Name, fieldname As description FROM portal_field WHERE tableid = ? AND (verticalid = 0 or verticalid = ?) ORDER BY fieldid, verticalid desc", Array(new object[] { tableId, VerticalId }));
          }
          break;
        default:
          isOk = false;
          break;
      }
      return recordSet;
    }

    private void ProcessValues(bool enableNotSelected, string currentValue, string curType, RecordSet recordSet)
    {
      var currValue = currentValue ?? string.Empty;
      var processedValues = new System.Collections.Generic.HashSet<string>();

      if (enableNotSelected)
      {
        Response.Write("<option value=''");
        if (string.IsNullOrWhiteSpace(currentValue))
        {
          Response.Write(" selected");
        }
        Response.Write(">&lt;not selected&gt;</option>");
        processedValues.Add(string.Empty);
      }

      // Note: Do not handle non-existing values here -- this needs to be handled by each page individually!
      if (curType == "MENU")
      {
        Response.Write("<option value='Default'");
        if (currValue == "Default")
        {
          Response.Write(" selected");
        }
        Response.Write(">&lt;use default menu&gt;</option>");
        processedValues.Add("Default");
      }

      while (!recordSet.EOF)
      {
        string currentName = recordSet.GetString("Name");
        string currentNumber = recordSet.GetString("Id");

        if (!processedValues.Contains(currentNumber))
        {
          Response.Write(string.Format("<option value='{0}'", HttpUtility.HtmlEncode(currentNumber)));
          if (currValue.Equals(currentNumber, StringComparison.OrdinalIgnoreCase))
          {
            Response.Write(" selected");
          }
          Response.Write(string.Format(" title='{0}'>{1}</option>", HttpUtility.HtmlEncode(recordSet.GetString("description")), HttpUtility.HtmlEncode(currentName)));
          processedValues.Add(currentNumber);
        }
        recordSet.MoveNext();
      }
    }

    public void WriteLinkHtml(string name, string curtype)
    {
      if (string.IsNullOrWhiteSpace(name))
      {
        Response.Write("-");
        return;
      }
      Response.Write("<a");

      switch (curtype)
      {
        case "TC":
          WriteResponse(name, "TableCaption.aspx", "&mode=Edit");
          break;
        case "HG":
          WriteResponse(name, "HeaderGroup.aspx");
          break;
        case "FG":
          WriteResponse(name, "FieldGroup.aspx");
          break;
        case "MENU":
          WriteResponse(name, "MenuEdit.aspx");
          break;
      }

      Response.Write(string.Format(">Show {0}</a>", HttpUtility.HtmlEncode(name)));
    }

    private void WriteResponse(string name, string pageName, string editText = "")
    {
      Response.Write(string.Format(" href='javascript:parent.NavigateTo (\"{0}\", \"&name={1}{2}\");'", pageName, Uri.EscapeDataString(name), editText));
    }

    public int GetProcessRoleId(string processes, string name, int processType, int verticalId)
    {
      return CrmProcessDao.GetProcessRoleId(Connection, processes, name, processType, verticalId);
    }

    public int GetProcessId(string processes, string name, int verticalId)
    {
      return GetProcessRoleId(processes, name, 5, verticalId);
    }

    public int GetRoleId(string processes, string name)
    {
      return GetProcessRoleId(processes, name, 4, 0);
    }

    internal TDao CreateDao<TDao>() where TDao : IDataAccessObject, new()
    {
      return DaoTools.CreateDao<TDao>(Connection);
    }

    protected override void OnInit(EventArgs e)
    {
      base.OnInit(e);
      if (!Settings.EnableAnonymousAccess && !Session.IsAuthenticated && !(Session.TryLogin(Context.Request) || this is IAllowAnonymousAccess))
      {
        OnAccessDenied();
      }
      if (GetType().IsDefined(typeof(PageParametersAttribute), true))
      {
        PageParameterAttribute.ParseParameters(this);
      }
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      PreventCaching();
      var queryStringNameValueCollection = Request.Params;
      var configId = queryStringNameValueCollection.GetInt32("configurationid", -1);
      if (configId < 0)
      {
        configId = queryStringNameValueCollection.GetInt32("configid", -1);
      }
      if (configId < 0)
      {
        configId = Session.ConfigId;
      }
      ConfigId = configId;
      var verticalId = queryStringNameValueCollection.GetInt32("verticalid", -1);
      if (verticalId < 0)
      {
        verticalId = Session.VerticalId;
      }
      VerticalId = verticalId;
      PageCount = queryStringNameValueCollection.GetInt32("PageCount");
      Authorize();
      var application = queryStringNameValueCollection.GetString("application");
      bool? offline = null;
      var offline2 = queryStringNameValueCollection.GetInt32("offline", -1);
      if (offline2 >= 0)
      {
        offline = offline2 > 0;
      }
      HasSessionChanged = Session.Access(VerticalId, ConfigId, application, offline);

      if (IsNewSession())
      {
        OnNewSession();
      }
      else if (HasSessionChanged)
      {
        OnChangeSession();
      }

      if (!IsPostBack)
      {
        Route = BuildRoute();
      }
    }

    protected override void OnLoadComplete(EventArgs e)
    {
      base.OnLoadComplete(e);
      if (_testAction != null)
      {
        _testAction();
      }
    }

    protected virtual void OnNewSession()
    {
      Response.Redirect(Settings.StartPage + "?expired");
    }

    protected virtual void OnChangeSession()
    {
    }

    protected override void OnError(EventArgs e)
    {
      Exception exception = Server.GetLastError();
      if (exception is HttpUnhandledException)
      {
        Exception innerException = exception.InnerException;
        if (innerException != null)
        {
          exception = innerException;
        }
      }
      Log.Current.Error(LogFacilities.Default, string.Format("An unhandled exception occurred on page '{0}'.", GetType().Name), exception);
      base.OnError(e);
    }

    protected virtual void OnAccessDenied()
    {
      if (Settings.EnableInteractiveLogins)
      {
        RedirectToLogin();
      }
      else
      {
        Response.StatusCode = 403;
        Response.SetStatusDescription("Access denied.");
        Response.End();
      }
    }

    protected virtual void Authorize()
    {
      try
      {
        Session.Authorize(VerticalId, ConfigId);
        Permission.DemandAccess(this);
      }
      catch (AccessDeniedException exception)
      {
        Log.Current.Error(LogFacilities.Default, "Authorization failed.", exception);
        OnUnauthorized();
      }
    }

    protected virtual void OnUnauthorized()
    {
      Server.Transfer("Unauthorized.aspx");
    }

    [CanBeNull]
    internal UnitHistoryInfo BuildUnitHistoryInfo(string name = "unitHistoryInfo")
    {
      string query = Request.Form.GetString(name);
      if (String.IsNullOrEmpty(query))
      {
        return null;
      }
      return new JsonDeserializer().Deserialize<UnitHistoryInfo>(query);
    }

    internal void ExecuteInContext(System.Web.HttpContext context, Action action)
    {
      _testAction = action;
      ProcessRequest(context);
    }
  }
}
