using System;
using System.Web;
using update.Lib.ComponentModel;

namespace update.Server.Web
{
   /// <summary>
   /// The web program (web/Global.asax): starts the <see cref="AspNetHostingEnvironment"/> and gives each request
   /// the scopes of its session.
   /// </summary>
   public class Global : HttpApplication
   {
      private static AspNetHostingEnvironment Host
      {
         get { return HostingEnvironment.Current as AspNetHostingEnvironment; }
      } // Host

      public override void Init()
      {
         base.Init();
         PostAcquireRequestState += (sender, e) => Host?.BeginRequest(Context);
         PostRequestHandlerExecute += (sender, e) => Host?.EndHandler(Context);
         EndRequest += (sender, e) => Host?.EndRequest(Context);
      } // Init

      protected void Application_Start(object sender, EventArgs e)
      {
         HostingEnvironment.Create(() => new AspNetHostingEnvironment { Name = "update.Server.Web" });
      } // Application_Start

      protected void Session_End(object sender, EventArgs e)
      {
         Host?.EndSession(Session.SessionID);
      } // Session_End

      protected void Application_End(object sender, EventArgs e)
      {
         HostingEnvironment.Dispose();
      } // Application_End
   } // class Global
} // namespace update.Server.Web
