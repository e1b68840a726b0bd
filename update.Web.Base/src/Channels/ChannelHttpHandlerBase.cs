using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Channels.Parsers;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Base.Channels
{
	/// <summary>
	/// Answers channel calls sent to "api/{channel}/{method}": a GET or form post is read from the
	/// URL and its values, an XML body as XML-RPC, and a JSON body as the method's arguments, or
	/// as JSON-RPC ({"n":"XChannel.Method","ps":[...]} or a batch under "is") when the URL names no
	/// method. Each call runs in its own operation scope; a batch answers with a JSON array holding
	/// one response per call. Failures are written by the request context as the error response.
	/// The instance keeps no per-request state, as routes share one handler.
	/// </summary>
	public abstract class ChannelHttpHandlerBase : IHttpHandler
	{
		public bool IsReusable
		{
			get { return true; }
		}

		public void ProcessRequest(HttpContext context)
		{
			ProcessRequest(new HttpContextWrapper(context));
		}

		public void ProcessRequest(HttpContextBase context)
		{
			var response = context.Response;
			// An empty content type lets the request context choose JSON, XML or HTML from the
			// request's Accept and Content-Type headers.
			response.ContentType = string.Empty;

			ChannelRequests requests;
			try
			{
				requests = Parse(context.Request);
			}
			catch (Exception ex)
			{
				if (ex.IsCorruptingState())
					throw;

				var request = new ChannelRequest { EndpointName = UrlRequestParser.UrlToEndpoint(context.Request.Url), Parameters = new Dictionary<string, object>() };
				new HttpChannelRequestContext(context, request) { Output = response.Output, ParentServices = Session.Current }.WriteError(ex);
				return;
			}

			IServiceContainer transactedServices = null;
			IChannelTransaction transaction = null;
			try
			{
				if (requests.Options.Transact)
				{
					transactedServices = ServiceContainerFactory.CreateContainer(Session.Current);
					transaction = transactedServices.Get<IChannelTransactionService>().BeginTransaction();
					transactedServices.Add(typeof(IChannelTransaction), transaction);
				}

				var isBatch = requests.Items.Count > 1;
				var output = response.Output;
				if (isBatch)
					output.Write("[");
				for (var i = 0; i < requests.Items.Count; i++)
				{
					if (i > 0)
						output.Write(",");
					Process(context, transactedServices, requests.Items[i], isBatch, output);
				}
				if (isBatch)
					output.Write("]");

				if (transaction != null && transaction.IsActive)
					transaction.Commit();
			}
			finally
			{
				if (transaction != null)
					transaction.Dispose();
				if (transactedServices != null)
					transactedServices.Dispose();
			}
		}

		/// <summary>
		/// The call writes into a buffer that reaches the response only on success, so a failure
		/// leaves no partial result; its error is then written in a new scope and rolls back an
		/// open batch transaction.
		/// </summary>
		private static void Process(HttpContextBase httpContext, IServiceContainer transactedServices, ChannelRequest request, bool isBatch, TextWriter output)
		{
			var error = request.Error;
			if (error == null)
			{
				try
				{
					var buffer = new StringWriter();
					using (var context = CreateContext(httpContext, transactedServices, request, buffer, isBatch))
					{
						Operation.Current.Get<IChannelRequestHandler>().ProcessRequest(context.Value);
					}
					output.Write(buffer.ToString());
					return;
				}
				catch (Exception ex) when (!ex.IsCorruptingState())
				{
					error = ex;
				}
			}

			using (var context = CreateContext(httpContext, transactedServices, request, output, isBatch))
			{
				context.Value.WriteError(error);
				var transaction = context.Value.Transaction;
				if (transaction != null && transaction.IsActive)
					transaction.Rollback();
			}
		}

		private static ContextScope CreateContext(HttpContextBase httpContext, IServiceContainer transactedServices, ChannelRequest request, TextWriter output, bool isBatch)
		{
			var parent = transactedServices ?? Operation.Current ?? Session.Current;
			var scope = Operation.CreateScope(parent);
			var services = Operation.Current;
			var context = new HttpChannelRequestContext(httpContext, request) { Output = output, Services = services, ParentServices = parent };
			// Exports stream straight into the response, which a batch shares between its calls.
			if (isBatch)
				context.CanExport = false;
			context.AddServicesTo(services);
			return new ContextScope(context, scope);
		}

		/// <summary>
		/// Picks the parser from the HTTP method, the content type and the URL.
		/// </summary>
		private static ChannelRequests Parse(HttpRequestBase request)
		{
			var contentType = request.ContentType;
			if (request.HttpMethod == "GET" || MimeTypes.IsUrlEncoded(contentType) || MimeTypes.IsMultipartFormData(contentType))
				return new UrlRequestParser().Parse(request);

			if (MimeTypes.IsXml(contentType))
				return new XmlRpcRequestParser().Parse(request.InputStream);

			var endpointName = UrlRequestParser.UrlToEndpoint(request.Url);
			if (endpointName != null && endpointName.IndexOf('.') > 0)
				return new JsonRequestParser().Parse(request.Url, request.InputStream);

			return new JsonRpcRequestParser().Parse(request.InputStream);
		}

		private sealed class ContextScope : IDisposable
		{
			private readonly IDisposable _scope;

			public ContextScope(HttpChannelRequestContext value, IDisposable scope)
			{
				Value = value;
				_scope = scope;
			}

			public HttpChannelRequestContext Value { get; private set; }

			/// <summary>
			/// The context is taken out of the operation before its scope ends, so the container
			/// does not dispose it; the request handler has already closed its writer.
			/// </summary>
			public void Dispose()
			{
				var services = Operation.Current;
				services.Detach(typeof(IChannelRequestContext));
				services.Detach(typeof(IExportDataService));
				_scope.Dispose();
			}
		}
	}
}
