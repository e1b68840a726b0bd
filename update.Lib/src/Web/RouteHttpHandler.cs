using System;
using System.Security.Principal;
using System.Web;
using System.Web.Routing;
using System.Web.Security;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;

namespace update.Lib.Web
{
    /// <summary>
    /// "<c>IHttpHandler</c>" bridge to be used as "<c>IRouteHandler</c>"
    /// in ASP.NET MVC route tables.
    /// </summary>
    
    public class RouteHttpHandler<T> : IRouteHandler where T : class, IHttpHandler, new()
    {
        /// <summary>
        /// The same handler instance is returned for every request, so T is shared across requests.
        /// </summary>
        readonly T _httpHandler;
        readonly bool _useRouteVirtualPath;

        /// <summary>
        /// This instance is only used if VirtualPath contains route parameters ('{' and '}' characters).
        /// </summary>
        private Route _routeVirtualPath;
        
        /// <summary>
        /// One 401 handler shared by all instances. It keeps no state.
        /// </summary>
        private static readonly IHttpHandler _unauthorizedHttpHandler = new UnauthorizedHttpHandler();

        /// <summary>
        /// Initializes a new instance of the <see cref="RouteHttpHandler{T}"/> class.
        /// </summary>
        [Obsolete("Use overloads with 'virtualPath' instead.")]
        public RouteHttpHandler() : this(new T()) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RouteHttpHandler{T}"/> class
        /// using another object to provide the <see cref="IRouteHandler"/> implementation.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="handler"/> is <c>null</c> reference.
        /// </exception>
        [Obsolete("Use overloads with 'virtualPath' instead.")]
        public RouteHttpHandler([NotNull] T handler) : this(handler, null) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RouteHttpHandler{T}"/> class
        /// with the virtual path to check access to.
        /// </summary>
        public RouteHttpHandler(string virtualPath) : this(new T(), virtualPath) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RouteHttpHandler{T}"/> class
        /// using another object to provide the <see cref="IRouteHandler"/> implementation.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="handler"/> is <c>null</c> reference.
        /// </exception>
        public RouteHttpHandler([NotNull] T handler, [CanBeNull] string virtualPath)
        {
            if (handler == null) 
                throw new ArgumentNullException("handler");

            _httpHandler = handler;

            // Null or empty means no path. Anything else must start with "~/".
            if (!string.IsNullOrEmpty(virtualPath) && !virtualPath.StartsWith("~/", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid virtual path! The virtual path has to start with '~/'", "virtualPath");

            VirtualPath = virtualPath;
            // Placeholders are only substituted when the path contains '{'.
            _useRouteVirtualPath = virtualPath != null && (virtualPath.IndexOf('{') >= 0);
            CheckAccessToPath = true;
        }

        /// <summary>
        /// Gets or sets the virtual path to check access to (when authorizing), it can contain routes, that means {parameters}.
        /// </summary>
        public string VirtualPath { get; private set; }

        /// <summary>
        /// A value indicating whether to check access to "VirtualPath" (when authorizing).
        /// Default value is true.
        /// </summary>
        public bool CheckAccessToPath { get; set; }

        /// <summary>
        /// Gets the route instance used only when VirtualPath contains route parameters.
        /// </summary>
        private Route RouteVirtualPath
        {
            get
            {
                // "~/" is stripped because Route URLs may not start with '~' or '/'. Creation is
                // not synchronized, so concurrent first requests may each build an equivalent
                // Route.
                if (_routeVirtualPath == null)
                    _routeVirtualPath = new Route(VirtualPath.Substring(2), this);

                return _routeVirtualPath;
            }
        }

        /// <summary>
        /// Provides the object that processes the request.
        /// </summary>
        /// <returns>
        /// An object that processes the request.
        /// </returns>
        /// <param name="requestContext">
        /// An object that encapsulates information about the request.
        /// </param>
        
        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            // With no VirtualPath, or when CheckAccessToPath is false, the handler is returned
            // without any authorization.
            if (CheckAccessToPath && VirtualPath != null) 
            {
                var substitutedVirtualPath = GetSubstitutedVirtualPath(requestContext);

                // Removing query string from the VirtualPath (some browsers-robots? do that)
                var indexOfQuestionMark = substitutedVirtualPath.IndexOf('?');

                // "~/docs/{id}?x=1" with id=5 is checked as "~/docs/5".
                if (indexOfQuestionMark >= 0)
                    substitutedVirtualPath = substitutedVirtualPath.Substring(0, indexOfQuestionMark);

                if (!CheckUrlAccess(substitutedVirtualPath, requestContext))
                    return _unauthorizedHttpHandler;
            }
            
            // The handler only receives HttpContext, so route values are handed over through Items
            // under "RouteData".
            requestContext.HttpContext.Items["RouteData"] = requestContext.RouteData;

            return _httpHandler; // Return the HttpHandler instance
        }

        private static bool CheckUrlAccess(string virtualPath, RequestContext requestContext)
        {
            // When no user is set, an anonymous principal with an empty name and no roles is
            // checked.
            var user = requestContext.HttpContext.User ??
                       new GenericPrincipal(new GenericIdentity(string.Empty, string.Empty), new string[0]);

            // The request's HTTP method is passed, so verb-specific authorization rules apply.
            return UrlAuthorizationModule.CheckUrlAccessForPrincipal(virtualPath, 
                                                                     user, 
                                                                     requestContext.HttpContext.Request.HttpMethod);
        }

        /// <summary>
        /// Gets the substituted virtual path, if VirtualPath contains route parameters it will be populated with correct values.
        /// </summary>
        /// <param name="requestContext">The request context.</param>
        public string GetSubstitutedVirtualPath(RequestContext requestContext)
        {
            if (requestContext == null) 
                throw new ArgumentNullException("requestContext");

            if (!_useRouteVirtualPath)
                return VirtualPath;

            // The current request's route values fill the placeholders: "~/files/{id}" with id=7
            // gives "~/files/7". If values are missing, GetVirtualPath returns null and the
            // unsubstituted template is checked.
            var result = RouteVirtualPath.GetVirtualPath(requestContext, requestContext.RouteData.Values);

            if (result == null)
                return VirtualPath;

            return "~/" + result.VirtualPath;
        }

        class UnauthorizedHttpHandler : IHttpHandler
        {
            public void ProcessRequest(HttpContext context)
            {
                // Only the status is set; no body is written.
                context.Response.StatusCode = 401;
                context.Response.SetStatusDescription("Unauthorized");
            }

            public bool IsReusable
            {
                get { return true; }
            }
        }
    }
}
