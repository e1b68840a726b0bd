using System;
using System.Collections.Specialized;
using System.IO;
using System.Web;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Mobile.Services
{
	/// <summary>
	/// Holds a request context.
	/// </summary>
	public class RequestContext
	{
		private readonly NameValueCollection _parameters;

		/// <summary>Initializes a new instance of the <see cref="RequestContext"/> class.</summary>
		public RequestContext(HttpContext httpContext, NameValueCollection parameters, TextWriter output)
		{
			HttpContext = httpContext;
			_parameters = parameters;
			Output = output;
		}

		/// <summary>Gets or sets the name of the mobile service.</summary>
		public string ServiceName { get; set; }
		/// <summary>Gets the request parameters.</summary>
		public NameValueCollection Parameters { get { return _parameters; } }

		/// <summary>
		/// Gets a request parameter.
		/// </summary>
		public string this[string parameterValue]
		{
			// Returns null for a missing key, or when the context was built without parameters.
			get { return _parameters == null ? null : _parameters[parameterValue]; }
		}

		/// <summary>Gets the request output.</summary>
		public TextWriter Output { get; protected set; }
		/// <summary>Gets the service locator.</summary>
		public IServiceLocator Services { get; set; }
		/// <summary>Gets or sets the request error.</summary>
		public Exception Error { get; set; }
		/// <summary>Gets or sets the request type.</summary>
		public string RequestType { get; set; }
		/// <summary>Gets the HTTP context.</summary>
		public HttpContext HttpContext { get; protected set; }
		/// <summary>Gets the current configuration.</summary>
		public IConfiguration Configuration { get { return Session.Services.Get<IConfigurationSession>().Configuration; } }
		/// <summary>
		/// Gets the CRM session.
		/// </summary>
		public ICrmBaseSession Session
		{
			// Services must be assigned before this is read; the constructor leaves it unset.
			get { return Services.Get<ICrmBaseSession>(); }
		}
	}
}
