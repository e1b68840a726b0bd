/*
 * Serves channel RPC over a web socket: each text message is "key:payload", the payload is parsed
 * into requests, and each request runs through the application's request handler inside the
 * connection's session scope and its own operation scope. The outputs are joined into one reply
 * "key:{...}" sent back on the socket. Context adapts a ChannelRequest to the request-context and
 * export interfaces, and callers replace its Output with a fresh StringWriter before each step so
 * handler and error output can be captured as text. On error the error JSON becomes the response
 * data; if an active transaction is rolled back, an abort error is attached as well. The request
 * handler is resolved once and cached for all connections.
 */
namespace update.Web.Base.Channels.WebSockets {
	using System;
	using System.Globalization;
	using System.IO;
	using System.Reflection;
	using System.Web;
	using Contracts;
	using Contracts.Channels;
	using Extensions;
	using Lib.ComponentModel;
	using Lib.Contracts.Annotations;
	using Lib.Contracts.Exceptions;
	using Lib.Contracts.Export;
	using Lib.Contracts.Services;
	using Lib.Contracts.Sessions;
	using Lib.Extensions;
	using Lib.Logging;
	using Lib.Web.WebSockets;

	internal class Connection : WebSocketConnection {
		/// <summary>
		/// One instance per request; Output must be set before Writer or WriteError is used, and
		/// Services is set only while ProcessWithOperationContext runs.
		/// </summary>
		class Context : IChannelRequestContext, IExportDataService, IExportHeaders {
			private readonly ChannelRequest _request;
			private readonly IServiceContainer _parentServiceContainer;
			private IChannelWriter _channelWriter;

			public Context(ChannelRequest request, IServiceContainer parentServiceContainer) {
				_request = request;
				_parentServiceContainer = parentServiceContainer;
			}

			public IServiceContainer ParentServices {
				get { return _parentServiceContainer; }
			}

			public string AcceptType {
				get { return "application/json"; }
			}

			public object Channel {
				get { return _request.Endpoint == null ? null : _request.Endpoint.Instance; }
			}

			public IChannelEndpoint Endpoint {
				get { return _request.Endpoint; }
			}

			public string EndpointName {
				get { return _request.EndpointName; }
			}

			public string MapPath(string path) {
				throw new NotSupportedException("Mapping paths is not supported with web socket connections.");
			}

			public TextWriter Output { get; set; }

			public System.Collections.Generic.IDictionary<string, object> Parameters {
				get { return _request.Parameters; }
			}

			public IServiceContainer Services { get; set; }

			/// <summary>
			/// Outside ProcessWithOperationContext Services is null, so no transaction is reported.
			/// </summary>
			public IChannelTransaction Transaction {
				get {
					if(Services == null) {
						return null;
					}

					return Services.TryGet<IChannelTransaction>();
				}
			}

			/// <summary>
			/// The writer is built on first use and cached, bound to the Output current at that
			/// moment; setting a new Output later does not rebind it.
			/// </summary>
			public IChannelWriter Writer {
				get {
					if(_channelWriter == null) {
						_channelWriter = CreateChannelWriter();
					}

					return _channelWriter;
				}
			}

			public Action OnPostProcessRequestAction { get; set; }

			/// <summary>
			/// Headers are dropped because a socket reply has no HTTP headers to carry them.
			/// </summary>
			public void AddHeader(string headerName, string headerValue) {
			}

			public string ContentDisposition { get; set; }

			public System.Text.Encoding ContentEncoding { get; set; }

			public int ContentLength { get; set; }

			public string ContentType { get; set; }

			public bool CanExport {
				get { return false; }
			}

			public Stream ExportStream {
				get { throw new NotSupportedException(); }
			}

			public TextWriter ExportWriter {
				get { throw new NotSupportedException(); }
			}

			public IExportHeaders Headers {
				get { return this; }
			}

			public bool IsExport {
				get { return false; }
			}

			private IChannelWriter CreateChannelWriter() {
				TextWriter textWriter = this.Output;

				if(textWriter == null) {
					throw new InvalidOperationException("Failed to create a channel writer! No underlying output writer exists.");
				}

				return new Channels.FeedWriters.JsonWriter(textWriter);
			}

			/// <summary>
			/// Logs the failure, unwraps it, looks up a localized message and writes the error as
			/// JSON to the current Output through a new JsonWriter, independent of the cached
			/// Writer.
			/// </summary>
			public void WriteError(Exception ex) {
				object channel = Channel;
				string channelName = channel == null ? "???" : channel.GetType().Name;

				string message = (channel == null)
					? string.Format("An unhandled exception occurred while processing request {0}:", _request.EndpointName ?? "???")
					: string.Format("An unhandled exception occurred while processing channel '{0}':", channelName);

				Log.Current.Error(LogFacilities.Default, message, ex);

				// Unwrapping in this order turns HttpUnhandledException wrapping
				// TargetInvocationException wrapping X into X.
				if(ex is HttpUnhandledException && ex.InnerException != null) {
					ex = ex.InnerException;
				}

				if(ex is TargetInvocationException && ex.InnerException != null) {
					ex = ex.InnerException;
				}

				string localizedMessage = null;

				// Operation services are preferred; outside an operation the session's services
				// are used.
				IServiceContainer services = this.Services ?? this.ParentServices;
				if(services != null) {
					// A BusinessLogicException from the lookup leaves localizedMessage null and
					// the error is still written.
					try {
						var errorMessages = services.TryGet<IErrorMessagesService>();
						if(errorMessages != null) {
							localizedMessage = errorMessages.Get(ex);
						}
					} catch(BusinessLogicException) {
						// ignore
					}
				}

				this.ContentType = "application/json";
				var writer = new FeedWriters.JsonWriter(Output);
				writer.Open();
				ex.Feed(writer, localizedMessage, null);
				writer.Close();
			}

			public void AddServicesTo(IServiceContainer container) {
				container.Add<Context>(typeof(IChannelRequestContext), this);
				container.Add<Context>(typeof(IExportDataService), this);
			}
		}

		/// <summary>
		/// Id is written verbatim as a property key, while Data and AbortError hold ready-made JSON
		/// text.
		/// </summary>
		class Response {
			public string Id { get; set; }
			public string Data { get; set; }
			public string AbortError { get; set; }
		}

		/// <summary>
		/// Joins responses into one object: the first Write opens it with the protocol marker,
		/// later ones add a comma, e.g. ids 1 and 2 give {"channelrpc":"1.0",1:{...},2:{...}}.
		/// </summary>
		class ResponseWriter {
			private readonly TextWriter _writer;
			private bool _isFirst;

			public ResponseWriter(TextWriter writer) {
				_writer = writer;
				_isFirst = true;
			}

			public void Write(Response response) {
				if(_isFirst) {
					_writer.Write("{\"channelrpc\":\"1.0\",");
					_isFirst = false;
				} else {
					_writer.Write(",");
				}

				_writer.Write(response.Id);
				_writer.Write(":");
				// Empty data is written as {} so each key still has a value.
				_writer.Write(string.IsNullOrEmpty(response.Data) ? "{}" : response.Data);

				// A null AbortError means no abort; an empty one is written as {}.
				if(response.AbortError == null) {
					return;
				}

				_writer.Write(",abort:");
				_writer.Write(string.IsNullOrEmpty(response.AbortError) ? "{}" : response.AbortError);
			}

			public void Close() {
				// With no responses nothing was opened, so nothing is closed and the reply is just
				// "key:".
				if(!_isFirst) {
					_writer.Write("}");
				}
			}
		}

		private static readonly Parsers.JsonRpcRequestParser _parser = new Parsers.JsonRpcRequestParser();
		/// <summary>
		/// Static, so the handler resolved on first use is shared by every connection.
		/// </summary>
		private static Contracts.Channels.IChannelRequestHandler _requestHandler;
		private readonly IServiceContainer _services;
		private readonly string _sessionId;

		public Connection([NotNull] IServiceContainer services) {
			if(services == null) {
				throw new ArgumentNullException("services");
			}

			_services = services;
			// The session id is captured now so each later message can re-enter the same session.
			_sessionId = _services.Get<ISessionId>().Id;
		}

		private static IChannelRequestHandler RequestHandler {
			get {
				if(_requestHandler == null) {
					_requestHandler = AssertApplication().Get<IChannelRequestHandler>();
				}

				return _requestHandler;
			}
		}

		public override async void OnMessageReceived(string message) {
			// A message without ':' gives -1; it is logged and dropped instead of being split.
			int delimIndex = message.IndexOf(':');
			if(delimIndex < 0) {
				Log.Current.Error(LogFacilities.Requests, "Failed to process WS-request: the message has no channel key.", new FormatException("The message has no ':' delimiter."));
				return;
			}

			// Only the first ':' splits, e.g. "7:[1,\"a:b\"]" gives key "7" and payload [1,"a:b"].
			string channel = message.Substring(0, delimIndex);
			string payloadWithoutChannel = message.Substring(delimIndex + 1);
			// The key is echoed as the reply's prefix so the client can match reply to request.
			string requestKey = channel;

			Log.Current.DebugFormat(LogFacilities.Requests, "Processing WS-Request {0}", requestKey);

			string responseMessage = string.Empty;

			using(StringWriter responseWriter = new StringWriter()) {
				responseWriter.Write(requestKey);
				responseWriter.Write(":");

				try {
					using(Session.CreateScope(_sessionId)) {
						using(StringReader stringReader = new StringReader(payloadWithoutChannel)) {
							ChannelRequests requests = _parser.Parse(stringReader);
							var packetWriter = new ResponseWriter(responseWriter);

							foreach(var request in requests.Items) {
								var context = new Context(request, _services);
								// Requests that already carry a parse error skip the handler and
								// go straight to an error response.
								Response response = request.Error != null ? CreateErrorResponse(context, request, request.Error) : ProcessRequest(context, request);
								packetWriter.Write(response);
							}

							packetWriter.Close();

							Log.Current.DebugFormat(LogFacilities.Requests, "Sending WS-response {0}", requestKey);
						}
					}
				} catch(Exception ex) {
					// The failure is logged and rethrown, so no reply is sent for this message.
					Log.Current.Error(LogFacilities.Requests, string.Format(CultureInfo.InvariantCulture, "Failed to process WS-request {0}.", requestKey), ex);
					throw;
				}

				responseMessage = responseWriter.ToString();
			}

			await SendMessageAsync(responseMessage);
		}

		/// <summary>
		/// Runs the handler against a fresh StringWriter and returns its text as the data; any
		/// non-corrupting exception becomes an error response instead.
		/// </summary>
		private static Response ProcessRequest(Context context, ChannelRequest request) {
			try {
				string text = string.Empty;
				using(StringWriter writer = new StringWriter()) {
					context.Output = writer;
					ProcessWithOperationContext(context, RequestHandler.ProcessRequest);
					text = writer.ToString();
				}

				return new Response {
					Id = request.Id,
					Data = text
				};
			} catch(Exception ex) {
				if(ex.IsCorruptingState()) {
					throw;
				}

				return CreateErrorResponse(context, request, ex);
			}
		}

		/// <summary>
		/// The error is written first; if ProcessError aborts, the finally block still keeps what
		/// was written, and the abort exception is then written separately into AbortError.
		/// </summary>
		private static Response CreateErrorResponse(Context context, ChannelRequest request, Exception error) {
			var response = new Response { Id = request.Id };

			OperationAbortedException abortException = null;

			using(StringWriter writer = new StringWriter()) {
				context.Output = writer;

				try {
					ProcessError(context, error);
				} catch(OperationAbortedException abortEx) {
					abortException = abortEx;
				} finally {
					response.Data = writer.ToString();
				}
			}

			if(abortException != null) {
				using(StringWriter writer = new StringWriter()) {
					context.Output = writer;
					// This runs outside any operation scope, so WriteError uses the session's
					// services.
					context.WriteError(abortException);
					response.AbortError = writer.ToString();
				}
			}

			return response;
		}

		private static void ProcessError(Context context, Exception ex) {
			// The same unwrapping as in WriteError, so the abort exception wraps the inner
			// exception.
			if(ex is HttpUnhandledException && ex.InnerException != null) {
				ex = ex.InnerException;
			}

			if(ex is TargetInvocationException && ex.InnerException != null) {
				ex = ex.InnerException;
			}

			// The lambda ignores its argument and uses the captured context and exception; it runs
			// inside an operation scope, so Transaction can be seen.
			Action<object> processError = c => {
				context.WriteError(ex);

				var transaction = context.Transaction;

				// After the error is written, an active transaction is rolled back and the abort
				// exception thrown, which CreateErrorResponse catches.
				if(transaction != null && transaction.IsActive) {
					transaction.Rollback();
					throw new OperationAbortedException(ErrorUids.Channels.ChannelTransactionAborted, ex);
				}
			};

			// An Action<object> is accepted where Action<Context> is expected through delegate
			// contravariance.
			ProcessWithOperationContext(context, processError);
		}

		/// <summary>
		/// Opens an operation scope on the session's services, registers the context in it and
		/// exposes it as Services only while the action runs; the finally block clears it so
		/// Transaction returns null afterwards.
		/// </summary>
		private static void ProcessWithOperationContext(Context context, Action<Context> action) {
			using(Operation.CreateScope(context.ParentServices)) {
				var operation = Operation.Current;

				context.AddServicesTo(operation);
				context.Services = operation;

				try {
					action(context);
				} finally {
					context.Services = null;
				}
			}
		}

		/// <exception cref="System.InvalidOperationException">No application created.</exception>
		private static IServiceContainer AssertApplication() {
			// Throws InvalidOperationException when no application exists, instead of failing
			// later on a null container.
			var appService = global::update.Lib.ComponentModel.Application.Current;

			if(appService == null) {
				throw new InvalidOperationException("Failed to process a channel request. Belnevo CRM's application has not been created.");
			}

			return appService;
		}
	}
}
