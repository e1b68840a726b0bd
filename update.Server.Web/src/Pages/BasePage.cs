/*
 * Base for the server's pages. OnInit optionally logs the start of the request and, for types
 * marked with PageParametersAttribute, parses page parameters. OnLoad calls OnLogin, and if access
 * is granted it dispatches on the HTTP method to OnGet, OnPost, OnPut, OnDelete or OnHead.
 * OnUnload calls OnLogout and logs the elapsed time. Request, response and postback state are read
 * through internal virtual members, so a derived class can supply its own.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Web;
using System.Web.Routing;
using System.Web.UI;
using update.Lib.Contracts.Services;
using update.Lib.Logging;
using update.Server.Web.Interfaces;
using update.Web.Base;
using update.Web.Base.Contracts;

namespace update.Server.Web.Pages
{
   /// <summary>
   /// Represents a basis for every HTTP page in the <b>Server</b> solution.
   /// </summary>
   public abstract class BasePage : Page
   {
      /// <summary>
      /// Cached session locator, filled on the first read of Services.
      /// </summary>
      private IServiceLocator _services;
      /// <summary>
      /// Set only when request debug logging is on at OnInit; OnUnload subtracts it to get the
      /// duration.
      /// </summary>
      private int _startTicks;

      /// <summary>
      /// Observable. Gets a service locator that is attached to the service locator of the current session. Descending 
      /// classes can add services specific to this instance of <see cref="BasePage"/>.
      /// Can be used to easily access session as well as operation services via the <i>.Context</i> property.
      /// </summary>
      public IServiceLocator Services
      {
         // The session container is fetched once per page instance and then reused for the rest of
         // the request.
         get { return _services ?? (_services = ServerWebResolver.Get<IServiceExtensions>().SessionCurrent); }
      } // Services
      #region Protected Methods
      /// <summary>
      /// Gets called when a HTTP GET request arrives. 
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected virtual void OnGet()
      {
      } // OnGet

      /// <summary>
      /// Gets called when a HTTP POST request arrives. Default implementation calls <see cref="OnPostBack"/> if 
      /// this request is part of a postback.
      /// </summary>
      protected virtual void OnPost()
      {
         // A POST that is not a postback falls through and does nothing by default.
         if (_IsPostBack)
         {
            OnPostBack();
         }
      } // OnPost

      /// <summary>
      /// Gets called when a HTTP DELETE request arrives.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected virtual void OnDelete()
      {
      } // OnDelete

      /// <summary>
      /// Gets called when a HTTP PUT request arrives.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected virtual void OnPut()
      {
      } // OnPut

      /// <summary>
      /// Gets called when a POST request arrives which is part of a 
      /// <b>POST-BACK</b>.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected virtual void OnPostBack()
      {
      } // OnPostBack

      /// <summary>
      /// Gets called when a <b>HEAD</b> request arrives.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected virtual void OnHead()
      {
      } // OnHeader()

      /// <summary>
      /// Prepare all page controls.
      /// </summary>
      /// <remarks>
      /// This method gets called for each HTTP method. It checks if the current type is 
      /// annotated with a <see cref="PageParametersAttribute"/> instance and executes
      /// a subsequent parsing process.
      /// </remarks>
      /// <param name="e">
      /// An instance of <see cref="EventArgs"/>.
      /// </param>
      protected override void OnInit(EventArgs e)
      {
         base.OnInit(e);

         var log = ServerWebResolver.Get<ILogExtensions>();

         if (log.IsLogged(update.Web.Base.LogFacilities.Requests, LogLevel.Debug))
         {
            // With TickCount 1000 here and 1250 at unload, the unload log shows "250ms".
            _startTicks = Environment.TickCount;
            log.Debug(update.Web.Base.LogFacilities.Requests, 
               string.Format(CultureInfo.CurrentCulture, 
                 "Page.Load({0},{1},'{2}')", GetType().Name, _Request.RequestType, _Request.Url.Query));
         }

         // check if parameters have been explicitly requested
         if (GetType().IsDefined(typeof(PageParametersAttribute), true))
         {
            // Parsing happens during OnInit, so parameter properties are already set when OnLoad
            // dispatches to the handlers.
            ParseParameters();
         }
      } // OnInit

      /// <summary>
      /// Gets called on a per page basis when a page is loaded. Calls <see cref="OnLogin"/> to check if
      /// the page can be accessed.
      /// </summary>
      /// <param name="e">
      /// An <see cref="EventArgs"/> instance.
      /// </param>
      protected override void OnLoad(EventArgs e)
      {
         base.OnLoad(e);
         // A false result means access was refused and the response was already handled, so no
         // method handler runs.
         if (!OnLogin())
         {
            return;
         }

         // Methods other than these five, such as OPTIONS, get no handler call.
         switch (_Request.HttpMethod)
         {
            case "GET":
               OnGet();
               return;
            case "POST":
               OnPost();
               return;
            case "PUT":
               OnPut();
               return;
            case "DELETE":
               OnDelete();
               return;
            case "HEAD":
               OnHead();
               return;
         }
      } // OnLoad

      /// <summary>
      /// Gets called when the page gets unloaded by the framework.
      /// </summary>
      /// <param name="e">
      /// An <see cref="EventArgs"/> instance.
      /// </param>
      protected override void OnUnload(EventArgs e)
      {
         base.OnUnload(e);

         // OnLogout runs on every unload, whether or not the request was handled.
         OnLogout();

         var log = ServerWebResolver.Get<ILogExtensions>();

         if (log.IsLogged(update.Web.Base.LogFacilities.Requests, LogLevel.Debug))
         {
            var delta = Environment.TickCount - _startTicks;
            log.Debug(update.Web.Base.LogFacilities.Requests, string.Format(CultureInfo.CurrentCulture, "Page.Unload({0},{1}ms)", GetType().Name, delta));
         }
      } // OnUnload

      /// <summary>
      /// Gets called when the page gets unloaded.
      /// </summary>
      /// <returns>
      /// <b>True</b> by default.
      /// </returns>
      protected virtual bool OnLogout()
      {
         return true;
      } // OnLogout

      /// <summary>
      /// Called on a per request basis to check if the current request should be handled by this page.
      /// </summary>
      /// <returns>
      /// By default, either returns <b><i>True</i></b> (request will be handled) or 
      /// <b><i>False</i></b> (request seizes). If the current
      /// user is not allowed to access the current page, <see cref="OnAccessDenied"/>
      /// is called before the method returns itself.
      /// </returns>
      protected virtual bool OnLogin()
      {
         // Pages that implement IAllowAnonymousAccess skip Authenticate altogether.
         if (this is IAllowAnonymousAccess)
         {
            return true;
         }

         try
         {
            // Authenticate signals refusal by throwing; the default implementation never throws,
            // so every page is allowed.
            Authenticate();
         }
         catch (Exception ex)
         {
            // there might be a serious reason why the code fails - then it shouldn't
            // be catched here, but only the following exceptions.
            if (ServerWebResolver.Get<IExceptionExtensions>().IsCorruptingState(ex))
            {
               // Exceptions judged to corrupt process state are rethrown unchanged with "throw;",
               // which keeps the original stack trace.
               throw;
            }
            // Every other exception counts as an access refusal and becomes a 403.
            OnAccessDenied();
            return false;
         }
         return true;
      } // OnLogin

      /// <summary>
      /// Gets called when the current user is not authenticated
      /// to access a particular page. The user stays on the current
      /// top level route. 
      /// </summary>
      /// <remarks>
      /// If the MIME must be added to the response, override and call
      /// <see cref="HttpResponseBase.End"/> also.
      /// </remarks>
      protected virtual void OnAccessDenied()
      {
         _Response.StatusCode = 403;
         // End stops further processing of this request, so nothing else is written after the 403.
         _Response.End();
      } // OnAccessDenied

      [ExcludeFromCodeCoverage]
      protected virtual void Authenticate()
      {
      } // Authenticate

      [ExcludeFromCodeCoverage]
      internal virtual HttpResponseBase _Response
      {
         // Each read wraps the current Response in a new HttpResponseWrapper; every wrapper works
         // on the same underlying response.
         get { return new HttpResponseWrapper(Response); }
      } // _Response

      [ExcludeFromCodeCoverage]
      internal virtual HttpRequestBase _Request
      {
         get { return new HttpRequestWrapper(Request); }
      } // _Request

      [ExcludeFromCodeCoverage]
      internal virtual bool _IsPostBack
      {
         get { return IsPostBack; }
      } // _IsPostBack

      [ExcludeFromCodeCoverage]
      internal virtual void ParseParameters()
      {
         PageParameterAttribute.ParseParameters(this);
      } // ParseParameters
      #endregion
   } // class BasePage
} // namespace update.Server.Web.Pages
