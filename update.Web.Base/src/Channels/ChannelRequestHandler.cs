/*
 * Runs one channel endpoint call and picks how the response is written from the type of the
 * endpoint's writer parameter. Each path puts a writer into the call's parameters under that
 * parameter's name, runs pre-processing, invokes the endpoint, then runs post-processing.
 * Pre-processing registers per-call factories for a message service and an out-of-band data
 * service. For non-export requests, post-processing writes what those services collected into the
 * channel writer. Both steps raise a local event and then an event-hub event, and both log at
 * debug level.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using System.Web;
using update.Lib;
using update.Web.Base.Contracts.Channels;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Settings;
using update.Lib.Web.Json;
using update.Lib.Xml;
using update.Web.Base.Settings;

namespace update.Web.Base.Channels {
    [Export(typeof(IChannelRequestHandler), Scope = "update/Application/Web")]
    public class ChannelRequestHandler : IChannelRequestHandler {
        #region IChannelRequestHandler Members
        public event EventHandler<ProcessChannelEventArgs> PreProcessRequest;
        public event EventHandler<ProcessChannelEventArgs> PostProcessRequest;
        /// <summary>
        /// A parameter named "writer" is looked up first, then one named "output". Only an exact
        /// match on XmlWriter, IOutput, IJsonWriter or IChannelWriter selects a special path. Any
        /// other type, or no such parameter, takes the channel-writer path without injecting the
        /// writer, and the endpoint's result is then serialized for it.
        /// </summary>
        public void ProcessRequest([NotNull] IChannelRequestContext context) {
            var endpoint = context.Endpoint;
            var writerParameter = endpoint.GetParameterInfo("writer") ?? endpoint.GetParameterInfo("output");
            var writerType = writerParameter == null ? null : writerParameter.Type;
            if (writerType == typeof(XmlWriter)) {
                ProcessXmlWriter(writerParameter, context);
            }
            else if (writerType == typeof(IOutput)) {
                ProcessOutput(writerParameter, context);
            }
            else if(writerType == typeof(IJsonWriter)) {
                ProcessJsonWriter(writerParameter, context);
            }
            else if (writerType == typeof(IChannelWriter)) {
                ProcessChannelWriter(writerParameter, context);
            }
            else {
                ProcessNoWriter(context);
            }
        }
        #endregion


        #region Methods
        /// <summary>
        /// Factories are registered, not instances, so each service is built only when first
        /// requested from the context's services. With channel debug logging on, the start tick
        /// count is stored under "$Ticks" in the parameters so OnPostProcessRequest can compute the
        /// elapsed time. PreProcessRequest subscribers run before those of the hub's
        /// "/Channels/PreProcessRequest" event.
        /// </summary>
        protected virtual void OnPreProcessRequest(ProcessChannelEventArgs args) {
            var context = args.Context;
            var services = context.Services;
            if (services != null) {
                services.Add(typeof (IChannelMessageService), OnCreateMessageService);
                services.Add(typeof(IOutOfBandResponseDataService), OnCreateOutOfBandResponseDataService);
            }
            if (Log.Current.IsLogged(LogFacilities.Channels, LogLevel.Debug)) {
                context.Parameters["$Ticks"] = Environment.TickCount;
                Log.Current.Debug(LogFacilities.Channels, String.Format(CultureInfo.InvariantCulture, "Channel.Executing({0})", context.EndpointName));
            }

            if (PreProcessRequest != null)
                PreProcessRequest(this, args);

            var eventHub = context.Services.Get<IEventHub>();
            var process = eventHub.TryGetEvent<ProcessChannelEventArgs>("/Channels/PreProcessRequest");
            if(process != null)
                process.Raise(this, args);
        }
        /// <summary>
        /// Both events fire before the collected data and messages are written, so handlers can
        /// still add to them. Elapsed time is a difference of Environment.TickCount values. If
        /// "$Ticks" cannot be read as an int, "?" is logged instead.
        /// </summary>
        protected virtual void OnPostProcessRequest(ProcessChannelEventArgs args)
        {
            var context = args.Context;
            if (PostProcessRequest != null)
                PostProcessRequest(this, args);

            var eventHub = context.Services.Get<IEventHub>();
            var process = eventHub.TryGetEvent<ProcessChannelEventArgs>("/Channels/PostProcessRequest");
            if (process != null)
                process.Raise(this, args);

            // The cast to the private class means only services built by this handler's factories
            // are written. Each key becomes a named entry on the channel writer, after the
            // endpoint's own output.
            var dataService = context.Services.TryGet<IOutOfBandResponseDataService>() as OutOfBandResponseDataService;
            if (dataService != null && !context.IsExport ) {
                var writer = context.Writer;
                foreach (var data in dataService.Data)
                    Channels.ChannelTools.Serialize(writer, data.Key, data.Value, null);
            }
                
            var messageService = context.Services.TryGet<IChannelMessageService>() as ChannelMessageService;
            if (messageService != null && !context.IsExport)
                messageService.Close();

            if (Log.Current.IsLogged(LogFacilities.Channels, LogLevel.Debug)) {
                int t0;
                var elapsed = context.Parameters.TryGetValueAs<string, object, int>("$Ticks", out t0)
                    ? (Environment.TickCount - t0).ToString(CultureInfo.InvariantCulture)
                    : "?";
                Log.Current.Debug(LogFacilities.Channels, String.Format(CultureInfo.InvariantCulture, "Channel.Executed({0},{1}ms)", context.EndpointName, elapsed));
            }
        }

        /// <summary>
        /// The Accept header is checked before anything is written. A client that accepts neither
        /// XML nor everything gets an exception instead of partial XML.
        /// </summary>
        private void ProcessXmlWriter(IChannelParameterInfo writerType, IChannelRequestContext context) {
            const string contentType = "application/xml";
            if (!context.AcceptType.AcceptsXml() && !context.AcceptType.AcceptsEverything())
                throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "Failed to execute channel returning '{0}' ! The client does not accept '{0}' as a response format. The client accepts '{1}'.", contentType, context.AcceptType));
            context.ContentType = contentType;
            var args = new ProcessChannelEventArgs { Context = context };
            if (Log.Current.IsLogged(LogFacilities.Requests, LogLevel.Debug))
                Log.Current.Debug(LogFacilities.Requests, String.Format(CultureInfo.InvariantCulture, "Channel method {0} is returning xml.",context.EndpointName));
                
            // The shared settings set CloseOutput to false, so disposing this writer flushes it
            // but leaves context.Output open. Post-processing runs inside the using block, while
            // the writer is still open.
            using (var writer = XmlWriter.Create(context.Output, _xmlWriterSettings)) {
                context.Parameters[writerType.Name] = writer;
                OnPreProcessRequest(args);
                var throwOnError = false;
                var result = context.Endpoint.Invoke(context.Parameters, context, out throwOnError);
                if (result != null) {
                    // The serializer is built for the result's runtime type, so a derived object
                    // is written with its own members.
                    var xmlSerializer = new XmlSerializer(result.GetType());
                    xmlSerializer.Serialize(writer, result);
                }
                OnPostProcessRequest(args);
            }
        }
        /// <summary>
        /// The Accept check runs only after the endpoint has run. It therefore compares whatever
        /// ContentType holds after the call, not a value fixed beforehand.
        /// </summary>
        private void ProcessOutput(IChannelParameterInfo writerParameter, IChannelRequestContext context) {
            var args = new ProcessChannelEventArgs { Context = context };
            var output = new ChannelExportOutput(context);
            context.Parameters[writerParameter.Name] = output;
            OnPreProcessRequest(args);
            var throwOnError = false;
            context.Endpoint.Invoke(context.Parameters, context, out throwOnError);
            if (!context.AcceptType.Accepts(context.ContentType) && !context.AcceptType.AcceptsEverything())
                throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "Failed to execute channel returning '{0}' ! The client does not accept '{0}' as a response format. The client accepts '{1}'.", context.ContentType, context.AcceptType));
            OnPostProcessRequest(args);
        }
        /// <summary>
        /// Unlike the channel-writer path, this path discards the endpoint's return value. The
        /// endpoint must write its JSON through the injected writer, which keeps property names as
        /// given because camel casing is off.
        /// </summary>
        private void ProcessJsonWriter(IChannelParameterInfo writerType, IChannelRequestContext context) {
            if (!context.AcceptType.AcceptsJson() && !context.AcceptType.AcceptsEverything())
                throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "Failed to execute channel returning '{0}' ! The client does not accept '{0}' as a response format. The client accepts '{1}'.", "application/json", context.AcceptType));
            var args = new ProcessChannelEventArgs { Context = context };

            context.ContentType = "application/json";

            var writer = new JsonWriter(context.Output) {
                                                           CamelCasePropertiesNames = false
                                                       };

            context.Parameters[writerType.Name] = writer;
            OnPreProcessRequest(args);
            var throwOnError = false;
            context.Endpoint.Invoke(context.Parameters, context, out throwOnError);

            OnPostProcessRequest(args);
        }
        private void ProcessNoWriter(IChannelRequestContext context) {
            ProcessChannelWriter(null, context);
        }
        /// <summary>
        /// The writer is opened first and closed in the finally block. So it is closed, and
        /// OnPostProcessRequestAction runs, even when the access check, pre-processing or the
        /// endpoint throws.
        /// </summary>
        private void ProcessChannelWriter(IChannelParameterInfo writerType, IChannelRequestContext context) {
            var args = new ProcessChannelEventArgs { Context = context };

            var writer = context.Writer;
            writer.Open();
            try {
                context.ContentType = writer.ContentType;

                if(writerType != null)
                    context.Parameters[writerType.Name] = writer;
                
                // http-method protection
                if (!ChannelEndpointSettings.Settings.DisableHttpMethodTypeProtection) {
                    // The method comparison is ordinal and case-sensitive, so only the exact
                    // string "POST" passes. Outside an HTTP context, or when the setting disables
                    // protection, no check is made. A denied call throws before pre-processing, so
                    // it never registers the services or raises the pre events.
                    if (HttpContext.Current != null && String.CompareOrdinal(HttpContext.Current.Request.HttpMethod, "POST") != 0) {
                        if (context.Endpoint != null && context.Endpoint.Metadata != null) {
                            if (context.Endpoint.Metadata.HttpMethodProtection == HttpMethodProtectionOptions.NoGetRequest ||
                                context.Endpoint.Metadata.HttpMethodProtection == HttpMethodProtectionOptions.OnlyPostRequest) {
                                throw new AccessDeniedException("Access Denied! Channel Method is only allowed for POST request type.");
                            }
                        }
                    }
                }

                OnPreProcessRequest(args);
                var endpoint = context.Endpoint;
                var throwOnError = false;
                var result = endpoint.Invoke(context.Parameters, context, out throwOnError);
                // Nothing is written for a void endpoint, or when Invoke reports throwOnError as
                // true. Otherwise the result is serialized as an unnamed value using the
                // endpoint's declared type.
                if (endpoint.DeclaredType != typeof (void) && !throwOnError)
                    Channels.ChannelTools.Serialize(writer, null, result, endpoint.DeclaredType);
                OnPostProcessRequest(args);
            }
            finally {
                // The action runs after the writer is closed, so it cannot add to the channel
                // output.
                writer.Close();
                if (context.OnPostProcessRequestAction != null)
                    context.OnPostProcessRequestAction();
            }
        }
        #endregion


        #region Auxiliary
        /// <summary>
        /// Both factories ignore their arguments and return a new instance each time they are
        /// invoked.
        /// </summary>
        static object OnCreateOutOfBandResponseDataService(IServiceContainer container, Type serviceType) {
            return new OutOfBandResponseDataService();
        }
        static object OnCreateMessageService(IServiceContainer container, Type serviceType) {
            return new ChannelMessageService();
        }

        private class ChannelMessageService : IChannelMessageService {
            /// <summary>
            /// The debug setting is read once, from the session's services or else the
            /// application's, and then cached for the life of this service instance.
            /// </summary>
            private bool IsDebugModeActive {
                get {
                    if (!_isDebugModeActive.HasValue) {
                        IServiceContainer services = Session.Current ?? update.Lib.ComponentModel.Application.Current;
                        var sm = services.TryGet<ISettingsManager>();
                        var value = sm.GetValueAs<Boolean>(services, "update.Web.Base/System.Debug");
                        _isDebugModeActive = value;
                    }
                    return _isDebugModeActive.Value;
                }
            }

            #region IChannelMessageService Members
            public void Write(IChannelMessage message) {
                if (message.Severity <= Severity.Error && IsDebugModeActive) {
                    return;
                }
                if (_messages == null)
                    _messages = new System.Collections.Generic.List<IChannelMessage>();

                _messages.Add(message);
            }
            #endregion


            #region Methods
            /// <summary>
            /// Messages are written and then cleared, so a second Close adds nothing more.
            /// </summary>
            public void Close() {
                WriteMessages();
                ClearMessages();
            }
            void ClearMessages() {
                if (_messages != null)
                    _messages.Clear();
            }

            /// <summary>
            /// Writes a "messages" array with one "message" element per entry, severity as its
            /// integer value. Subject, target and tag are written only when set, and show only when
            /// it is not Auto. With no messages, not even an empty array is written.
            /// </summary>
            void WriteMessages(IChannelWriter writer) {
                if (_messages == null || _messages.Count <= 0)
                    return;

                writer.WriteArrayStart("messages");
                foreach (var message in _messages) {
                    writer.WriteElementStart("message");
                    writer.Write("severity", (int)message.Severity);
                    writer.Write("text", message.Text);
                    if (message.Subject != null)
                        writer.Write("subject", message.Subject);
                    if (message.Show != ShowMessageType.Auto)
                        writer.Write("show", message.Show.ToString());
                    if (message.Target != null)
                        writer.Write("target", message.Target);
                    if (message.Tag != null)
                        ChannelTools.Serialize(writer, "tag", message.Tag, null);
                    writer.WriteElementEnd();
                }
                writer.WriteArrayEnd();
            }
            /// <summary>
            /// XML form of the same data: a Messages element holding Message elements. Their
            /// attributes carry severity, popup type, subject and target; an optional Tag child
            /// follows, then the text as element content.
            /// </summary>
            void WriteMessages(XmlWriter writer) {
                if (_messages == null || _messages.Count <= 0)
                    return;

                writer.WriteStartElement("Messages");
                foreach (var message in _messages) {
                    writer.WriteStartElement("Message");
                    writer.WriteAttributeString("Severity", XmlConvert.ToString((int)message.Severity));
                    if (message.Show != ShowMessageType.Auto)
                        writer.WriteAttributeString("PopupType", message.Show.ToString());
                    writer.WriteAttributeStringIfNotNull("Subject", message.Subject);
                    writer.WriteAttributeStringIfNotNull("Target", message.Target);
                    if (message.Tag != null) {
                        var tagXmlSerializer = new XmlSerializer(message.Tag.GetType());
                        writer.WriteStartElement("Tag");
                        var namespaces = new XmlSerializerNamespaces();
                        // Mapping the empty prefix to the empty namespace stops XmlSerializer from
                        // adding its default xsi and xsd namespace declarations to the tag.
                        namespaces.Add(String.Empty, String.Empty);
                        tagXmlSerializer.Serialize(writer, message.Tag, namespaces);
                        writer.WriteEndElement();
                    }
                    writer.WriteString(message.Text);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            /// <summary>
            /// The context comes from the current operation, not from a parameter. For exports,
            /// only XML content types get messages, written through a new XmlWriter over
            /// ExportWriter that is flushed but not disposed. Other export formats get no messages,
            /// and non-export requests use the channel writer.
            /// </summary>
            void WriteMessages() {
                var context = Operation.Current.Get<IChannelRequestContext>();
                if (context.IsExport) {
                    if (context.ContentType.IsXml()) {
                        var xmlWriter = XmlWriter.Create(context.ExportWriter);
                        WriteMessages(xmlWriter);
                        xmlWriter.Flush();
                    }
                } else {
                    WriteMessages(context.Writer);
                }
            }
            #endregion


            #region Fields
            System.Collections.Generic.List<IChannelMessage> _messages;
            #endregion
            private bool? _isDebugModeActive;
        }
        /// <summary>
        /// Keys are unique: adding an existing key overwrites its value, and a null key throws
        /// ArgumentNullException. Values may be null.
        /// </summary>
        private class OutOfBandResponseDataService : IOutOfBandResponseDataService {
            #region IOutOfBandResponseDataService Members
            public System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>> Data { get { return _data; } }

            public void Add(string key, object value) {
                if (key == null)
                    throw new ArgumentNullException("key");
                _data[key] = value;
            }
            #endregion


            #region Fields
            readonly System.Collections.Generic.Dictionary<string, object> _data = new System.Collections.Generic.Dictionary<string, object>();
            #endregion
        }

        /// <summary>
        /// Shared by every XML response. No XML declaration is written, and the underlying output
        /// stays open when a writer built with these settings is disposed.
        /// </summary>
        static readonly XmlWriterSettings _xmlWriterSettings = new XmlWriterSettings {
                                                                                         OmitXmlDeclaration = true,
                                                                                         CloseOutput = false
                                                                                     };
        #endregion
    }
}
