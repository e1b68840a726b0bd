/*
 * Renders an error page from up to three request parameters: a plain message, the key of an
 * exception held in the ASP.NET cache, and an error code turned into text through an error
 * messages service. On first load FillControls parses the parameters and lets each Show method
 * fill the shared display fields. It falls back to the unspecified error code when nothing was
 * shown, then copies the fields into labels and builds nested HTML for the exception chain.
 * OnError logs failures of this page itself and clears them.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Lib.Contracts;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Web.Base;
using update.Web.Base.Extensions;

namespace update.Web.Pages
{
  public class Error : Page
  {
    #region Constants
    private const string DefaultErrorMessage = "An unknown error occurred.";
    #endregion

    #region Public Properties
    [PageParameter(Name = "ExceptionId")]
    public string ExceptionId { get; set; }

    [PageParameter(Name = "ErrorCode")]
    public string ErrorCode { get; set; }

    [PageParameter(Name = "ErrorMessage")]
    public string ErrorMessage { get; set; }

    protected string ImageUri
    {
      get { return ResolveClientUrl("~/images/current/"); }
    }

    public string ExceptionHtml { get; private set; } 
    #endregion

    #region Private Fields
    /// <summary>
    /// Both start empty and are overwritten by the Show methods; FillControls reads them only after
    /// all sources have run.
    /// </summary>
    private string _displayCode = string.Empty, _displayMessage = string.Empty;
    private Exception _displayException; 
    #endregion

    #region Protected Methods
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      if (!IsPostBack)
        FillControls();
    }

    protected void FillControls()
    {
      PageParameterAttribute.ParseParameters(this);

      bool showMessage = false;
      // The compound OR keeps evaluating every source, so a message, an exception and a code can
      // all appear together; showMessage ends true if any of them produced output.
      showMessage |= ShowErrorMessage(ErrorMessage);
      if (!String.IsNullOrEmpty(ExceptionId))
        showMessage |= ShowErrorException(ExceptionId);
      if (!String.IsNullOrEmpty(ErrorCode))
        showMessage |= ShowErrorCode(ErrorCode);

      // ShowErrorCode as shown always returns true, so the unspecified code is what gets displayed
      // and the default message line is only reached if that return value changes.
      if (!showMessage)
      {        
        ErrorUid uid = ErrorUids.Default.Unspecified;
        if (ShowErrorCode(uid.ToString()) == false)
          ShowErrorMessage(DefaultErrorMessage);
      }

      // The exception's own message is used only when no explicit ErrorMessage was shown.
      if (string.IsNullOrEmpty(_displayMessage) && _displayException != null)
        _displayMessage = _displayException.Message;

      var label = this.FindControlRecursive("_errorMessage") as Label;
      // Line breaks in the message become HTML breaks so multi-line text keeps its layout in the
      // label.
      if (label != null && _displayMessage != null)
        label.Text = _displayMessage.Replace("\n", "<br />");

      label = this.FindControlRecursive("_errorCode") as Label;
      if (label != null)
        label.Text = _displayCode;

      ExceptionHtml = ToHtml(_displayException);
    }

    protected bool ShowErrorException(string exceptionId)
    {
      HttpContext context = HttpContext.Current;
      if (context == null)
        return false;

      // The id is a key into the application cache; a missing or expired entry, or one that is not
      // an Exception, returns false and leaves the display untouched.
      var exception = context.Cache.Get(exceptionId) as Exception;
      if (exception == null)
        return false;

      _displayException = exception;
      return true;
    }

    protected bool ShowErrorCode(string errorCode)
    {
      IErrorMessagesService errorsService = null;
      IServiceLocator serviceLocator = ServiceManager.BestLocator;
      if (serviceLocator != null)
        errorsService = serviceLocator.TryGet<IErrorMessagesService>();

      string errorMessage = null;
      if (errorsService != null)
        errorMessage = errorsService.Get(ErrorUid.From(errorCode));

      // Service text wins; if the locator, the service or the text is missing, the code itself is
      // HTML-encoded and shown, e.g. code "E42" with no registered text displays "E42".
      _displayCode = !String.IsNullOrEmpty(errorMessage) ? errorMessage : HttpUtility.HtmlEncode(errorCode);
      return true;
    }

    protected bool ShowErrorMessage(string message)
    {
      if (String.IsNullOrEmpty(message))
        return false;

      _displayMessage = HttpUtility.HtmlEncode(message);
      return true;
    }

    protected override void OnError(EventArgs e)
    {
      Exception exception = Server.GetLastError();

      // ASP.NET wraps page exceptions in HttpUnhandledException, so the inner exception is logged
      // as the real cause.
      if (exception is HttpUnhandledException && exception.InnerException != null)
        exception = exception.InnerException;

      Log.Current.Error(LogFacilities.Default, "An unhandled exception occurred on the error page.", exception);

      // Clearing the error ends ASP.NET's handling of it here, so the failure is only logged.
      Server.ClearError();
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Returns an empty string for null so the page can emit ExceptionHtml unconditionally.
    /// </summary>
    private static string ToHtml(Exception exception)
    {
      if (exception == null)
        return string.Empty;

      using (var sw = new StringWriter())
      {
        sw.Write("<div class=\"u8-error-exceptionbox\">");
        WriteException(sw, exception);
        sw.Write("</div>");
        return sw.ToString();
      }
    }

    /// <summary>
    /// Recurses into InnerException before closing its div, so a chain of three exceptions yields
    /// three nested boxes, outermost first; message and stack trace are HTML-encoded and stack
    /// trace newlines become breaks.
    /// </summary>
    private static void WriteException(TextWriter sw, Exception ex)
    {
      sw.Write("<div class='u8-error-exception'>");
      sw.Write("<h3>");
      sw.Write(HttpUtility.HtmlEncode(ex.Message));
      sw.Write("</h3>");
      sw.Write("<div class=\"stacktrace\">");
      if (ex.StackTrace != null)
        sw.Write(HttpUtility.HtmlEncode(ex.StackTrace).Replace("\n", "<br />"));
      sw.Write("</div>");
      if (ex.InnerException != null)
        WriteException(sw, ex.InnerException);
      sw.Write("</div>");
    } 
    #endregion
  }
}
