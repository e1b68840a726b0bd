using System;
using System.Runtime.Remoting.Messaging;
using System.Web;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Services;
using update.Lib.Contracts.Sessions;
using update.Lib.Extensions;
using update.Server.Contracts;

namespace update.Server.Web
{
   /// <summary>
   /// The ASP.NET host: keeps the session and operation scopes in the request's <see cref="HttpContext.Items"/>,
   /// opens them for each request and ties the server sessions to the ASP.NET sessions.
   /// </summary>
   public class AspNetHostingEnvironment : HostingEnvironmentBase, IAspNetHostingEnvironment
   {
      private const string ScopesItem = "update.Server.Web.Scopes";

      private const string AbandonItem = "update.Server.Web.Abandon";

      public event EventHandler Request;

      public event EventHandler PostRequest;

      /// <summary>
      /// The last call of a request decides: a logout (true) followed by a login (false), as a second login does,
      /// keeps the session.
      /// </summary>
      public void AbandonSession(bool abandon = true)
      {
         var context = HttpContext.Current;
         if (context != null)
         {
            context.Items[AbandonItem] = abandon;
         }
      } // AbandonSession

      /// <summary>
      /// Abandons the ASP.NET session of the request when the last <see cref="AbandonSession"/> asked for it.
      /// </summary>
      internal void EndHandler(HttpContext context)
      {
         if (true.Equals(context.Items[AbandonItem]) && context.Session != null)
         {
            context.Session.Abandon();
         }
      } // EndHandler

      protected override void RegisterServices(IServiceContainer services)
      {
         services.Add<IServiceContextProvider>(new HttpContextServiceContextProvider());
      } // RegisterServices

      /// <summary>
      /// Opens the session scope of the request's ASP.NET session (once it is acquired) and an operation scope.
      /// </summary>
      internal void BeginRequest(HttpContext context)
      {
         var session = context.Session != null ? Session.EnsureScope(context.Session.SessionID) : null;
         var operation = Operation.CreateScope(session != null ? Session.Current : Services);
         context.Items[ScopesItem] = new[] { operation, session };
         Request?.Invoke(this, EventArgs.Empty);
      } // BeginRequest

      /// <summary>
      /// Closes the operation scope, then the session scope of the request.
      /// </summary>
      internal void EndRequest(HttpContext context)
      {
         var scopes = context.Items[ScopesItem] as IDisposable[];
         if (scopes == null)
         {
            return;
         }
         context.Items.Remove(ScopesItem);
         try
         {
            PostRequest?.Invoke(this, EventArgs.Empty);
         }
         finally
         {
            foreach (var scope in scopes)
            {
               scope?.Dispose();
            }
         }
      } // EndRequest

      internal void EndSession(string sessionId)
      {
         Services.Get<ISessionManager>().AbandonSession(sessionId);
      } // EndSession

      /// <summary>
      /// Keeps the containers of a request in its items; outside requests (start, session end) in the call context.
      /// </summary>
      private sealed class HttpContextServiceContextProvider : IServiceContextProvider
      {
         public IServiceContainer GetServices(string contextName)
         {
            var context = HttpContext.Current;
            return (context != null ? context.Items[contextName] : CallContext.LogicalGetData(contextName)) as IServiceContainer;
         } // GetServices

         public void SetServices(string contextName, IServiceContainer container)
         {
            var context = HttpContext.Current;
            if (context != null)
            {
               context.Items[contextName] = container;
            }
            else
            {
               CallContext.LogicalSetData(contextName, container);
            }
         } // SetServices
      } // class HttpContextServiceContextProvider
   } // class AspNetHostingEnvironment
} // namespace update.Server.Web
