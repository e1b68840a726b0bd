using System;
using System.Web.Routing;
using update.Crm;
using update.Web.Base;
using update.Web.Base.Channels;
using update.Web.Base.Contracts;
using update.Web.Base.Extensions;
using update.Lib.Extensions;

namespace update.Web.Pages
{
    public class Crm : BasePage, IAllowAnonymousAccess // needed until login page is replaced
    {
        #region Private

        private string _route;

        #endregion Private

        #region Properties

        protected string Route
        {
            get
            {
                // The route JSON is built once per request and cached, since markup may read Route
                // more than once.
                if (_route == null)
                {
                    _route = BuildRoute();
                }

                return _route;
            }
        }

        protected string ApplicationPath
        {
            get
            {
                return Request.ApplicationPath.EndWith("/");
            }
        }

        #endregion Properties

        #region Private methods

        /// <summary>
        /// creates a route definition in JSON format. 
        /// will be used by the CRM-SPA.
        /// </summary>
        /// <returns>route definition</returns>
        private string BuildRoute()
        {
            string route = ChannelTools.WriteJson(writer =>
            {
                var routeData = RouteData;

                if (routeData != null)
                {
                    routeData.Feed(writer);
                }

                // a query wasn't extracted by a rule yet
                // add query route to be safe because it could be useful
                string query = Request.Url.Query;

                if (!String.IsNullOrEmpty(query))
                {
                    writer.Write("query", query);
                }
            });

            if (!String.IsNullOrEmpty(route))
            {
                return route;
            }

            // The JSON literal null keeps the page script valid when the writer produced nothing.
            return "null"; // in case of an empty json response. No guarantee for an array, but we expect only
            // an object here. Here we add the absolute minimum for a json response
        }

        #endregion Private methods

        #region Event handlers

        protected override void OnInit(EventArgs e)
        {
            // prevent caching
            PreventCaching();

            // make sure we're loading the right application for the user.
            AssertApplicationType();

            base.OnInit(e);
        }

        private void PreventCaching()
        {
            Response.AppendHeader("Cache-Control", "no-cache, no-store, must-revalidate"); // HTTP 1.1.
            Response.AppendHeader("Pragma", "no-cache"); // HTTP 1.0.
            // An Expires value of 0 is treated by HTTP clients as already expired.
            Response.AppendHeader("Expires", "0"); 
        }

        private void AssertApplicationType()
        {
            // CRM-SPA and CRMDesk share the same underlying session.
            // it's "back to normal" if ApplicationType is CrmSpa.
            var session = CrmBaseSession;

            if (session.ApplicationType == update.Crm.Core.Contracts.ApplicationType.CrmSpa)
            {
                return;
            }

            // A session with no user yet is claimed for the SPA; a logged-in session of another
            // application type is logged out.
            if (session.User == null)
            {
                // new session.
                session.ApplicationType = update.Crm.Core.Contracts.ApplicationType.CrmSpa;
                return;
            }

            // we're coming right from the desk. Logout!
            WebSession.Logout();
        }

        #endregion Event handlers
    }
}
