/*
 * Supplies the values the main page's markup reads: a JSON snippet of the global header hotkeys,
 * the name of the right pane form, whether a phone service is enabled and the application name. A
 * GET request can replace the default form name from the RightPaneFormName request parameter. The
 * RightPaneFormName getter then checks once that a legacy form unit of that name exists. If it
 * does not, the getter drops the name. That check sees only a name set before its first read.
 */
using System;
using System.Diagnostics;
using System.IO;
using update.Configuration.Exceptions;
using update.Configuration.Extensions;
using update.Crm.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Channels.Feeds;
using update.Web.Contracts;

namespace update.Web.Pages
{
  public class Main : BasePage
  {
    #region Fields
    private string _rightPaneFormName = "RightPaneForm";
    /// <summary>
    /// Null means the existence check has not run yet; once it holds a value the check is never
    /// repeated.
    /// </summary>
    private bool? _rightPaneFormExists;
    #endregion

    #region Public Properties
    public string HotkeysHeader
    {
      get
      {
        using (var writer = new StringWriter())
        {
          using (var feedWriter = new JsonWriter(writer) { EmitRootAsVar = true })
          {
            try
            {
              var feed = Services.Create<HeaderFeed>();
              feed.Namespace = "headerHotKeys";
              feed.HeaderName = "Special:GlobalHotKeys";
              feed.Feed(feedWriter);
            }
            catch (ConfigurationUnitNotFoundException ex)
            {
              // A missing configuration unit writes a null under headerHotKeys in place of the
              // feed and is logged, so the property still returns text instead of throwing.
              feedWriter.WriteNull("headerHotKeys");
              System.Diagnostics.Trace.TraceError("Unable to configure header feed: {0}", ex);
            }
            return writer.ToString();
          }
        }
      }
    }

    public string RightPaneFormName
    {
      get
      {
        // Example: with the default "RightPaneForm" and no such unit, the first read stores false,
        // clears the name and returns null; every later read returns null without asking the
        // session again.
        if (!String.IsNullOrEmpty(_rightPaneFormName) && _rightPaneFormExists.HasValue == false)
        {
          _rightPaneFormExists = ConfigurationSession.HasUnit<Configuration.Contracts.LegacyForm>(_rightPaneFormName);
          if (_rightPaneFormExists.Value == false)
            _rightPaneFormName = null;
        }
        return _rightPaneFormName;
      }
    }
    
    public bool IsPhoneEnabled
    {
      get 
      { 
        var phoneService = Services.TryGet<IPhoneService>();
        // A missing phone service counts as disabled rather than as an error.
        return phoneService != null && phoneService.IsEnabled;
      }
    }
    #endregion

    #region Public Methods
    protected string ApplicationName
    {
      get { return WebSession.Application.Settings.Name; }
    }

    protected override void OnPostBack()
    {}

    protected override void OnGet()
    {
      // A missing or empty parameter keeps the default name.
      string formName = Request.Params["RightPaneFormName"];

      if (!String.IsNullOrEmpty(formName))
        _rightPaneFormName = formName;
    }
    #endregion
  }
}
