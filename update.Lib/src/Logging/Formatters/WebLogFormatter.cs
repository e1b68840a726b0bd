using System.Threading;
using System.Web;
using System.Xml;

using update.Lib.ComponentModel;
using update.Lib.Contracts.Sessions;
using update.Lib.Extensions;

using System;
using System.Text;

using update.Lib.Contracts.Services;

namespace update.Lib.Logging.Formatters
{
  /// <summary>
  /// Implements a simple custom log formatter for web application. 
  /// This log formatter creates log messages in form of character strings by combining several, separable information:
  /// <code>[<date>;][<ticks>;][<facility>;][<log-level>;][<memory>;][<process-id>;][<thread-id>;][<cpu>;][SID[<session-id>];TID[<thread-id>];]<message></code>
  /// </summary>
  public class WebLogFormatter : DefaultLogFormatter
  {
    #region constructors

    public WebLogFormatter()
    {
    }

    #endregion

    #region properties

    /// <summary>
    /// Session ids are logged unless configuration sets logSessionId to false.
    /// </summary>
    private bool _logSessionId = true;

    private bool _logOriginalSessionId;

    #endregion

    /// <summary>
    /// Creates a formatter instance using the specified xml node.
    /// </summary>
    /// <param name="nodeFormatter">The xml node used to instantiate a formatter instance.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="nodeFormatter"/> is <see langword="null"/>.</exception>
    public override void Create(XmlNode nodeFormatter)
    {
      base.Create(nodeFormatter);

      // The base call already threw for a null node, so only a missing attribute collection needs
      // checking here.
      if (nodeFormatter.Attributes == null) return;

      XmlAttribute attr = nodeFormatter.Attributes["logSessionId"];
      // An empty attribute value counts as absent instead of making Boolean.Parse throw.
      if (attr != null && !string.IsNullOrEmpty(attr.Value)) _logSessionId = Boolean.Parse(attr.Value);

      XmlAttribute orgSessionId = nodeFormatter.Attributes["originalSessionId"];
      if (orgSessionId != null && !string.IsNullOrEmpty(orgSessionId.Value))
      {
        _logOriginalSessionId = Boolean.Parse(orgSessionId.Value);
      }
    }

    #region other methods

    protected override void AppendSpecials(StringBuilder log)
    {
      base.AppendSpecials(log);

      if (_logSessionId)
      {
        string id = null;
        // The ASP.NET session id is used only when requested, and only if a request with a session
        // state is current.
        if (_logOriginalSessionId)
        {
          HttpContext httpCtx = System.Web.HttpContext.Current;
          if (httpCtx != null && httpCtx.Session != null) id = httpCtx.Session.SessionID;
        }

        // Falls back to the library's own session id when no ASP.NET id was found.
        if (id == null)
        {
          IServiceContainer serviceContainer = Session.IsInitialized ? Session.Current : null;
          if (serviceContainer != null)
          {
            try
            {
              var sessionId = serviceContainer.TryGet<ISessionId>();
              if (sessionId != null) id = sessionId.Id;
            }
            catch (ObjectDisposedException)
            {
            }
          }
        }

        log.Append("SID[");
        log.Append(id ?? "no session");
        log.Append("]");
        log.Append(Separator);

        // The managed thread id is written here regardless of the LogThreadId setting.
        log.Append("TID[");
        log.Append(Thread.CurrentThread.ManagedThreadId);
        log.Append("]");
        log.Append(Separator);
      }
    }

    #endregion
  }
}
