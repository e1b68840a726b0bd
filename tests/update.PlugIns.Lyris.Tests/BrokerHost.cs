/*
 * Supports Lyris consumer tests that need a real message broker. BrokerFact skips them where the
 * broker is not installed. BrokerHost loads the consumer plug-in into a root service container
 * wired to the local broker and a fresh queue, and Send puts messages on that queue over STOMP.
 * Logger collects warnings in a blocking collection so a test can wait for them, and Recorder<T>
 * proxies any interface, recording each call and answering with default values. All services are
 * added before Init and Load run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Xml;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.PlugIns.Lyris.SyncMiddleware.Consumer;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Services;
using Xunit;

namespace update.PlugIns.Lyris.Tests
{
    // Runs only where Debian's activemq is installed; it must listen for STOMP on 127.0.0.1:61613.
    public sealed class BrokerFactAttribute : FactAttribute
    {
        public BrokerFactAttribute()
        {
            // The check looks only for the broker's jar on disk, not for whether the broker is
            // running.
            if (!File.Exists("/usr/share/activemq/bin/activemq.jar"))
                Skip = "ActiveMQ broker is not installed (apt-get install -y activemq, STOMP connector on 127.0.0.1:61613).";
        }
    }

    // Loads the update.PlugIns.Lyris.SyncMiddleware.Consumer plug-in into a root container in the CrmBase application scope, with the Lyris settings
    // pointing at the local broker and the given processor standing in for the CRM side.
    public sealed class BrokerHost : IDisposable
    {
        public const string BrokerUri = "stomp://127.0.0.1:61613";
        /// <summary>
        /// A new GUID per host gives each test its own queue, so messages left over from one test
        /// never reach another.
        /// </summary>
        public readonly string Queue = "lyris.test." + Guid.NewGuid().ToString("N");
        public readonly Logger Log = new Logger();
        private readonly IPlugIn _plugIn = new PlugIn();

        public readonly IServiceContainer Root = ServiceContainerFactory.CreateRootContainer();

        // A null processor leaves the plug-in's own LyrisEventsProcessor in place.
        public BrokerHost(ILyrisEventsProcessor processor, Action<IServiceContainer> addServices = null)
        {
            var root = Root;
            root.BeginScope((ServiceScope)"update/Application/CrmBase");
            var factory = new ServiceFactory();
            factory.Register(typeof(PlugIn).Assembly);
            root.Add<IServiceFactory>(factory);
            root.Add<ILyrisLogger>(Log);
            // Test services are added before the plug-in's Init so they are in place when it runs;
            // addServices lets a test add more at this same point.
            if (processor != null) root.Add<ILyrisEventsProcessor>(processor);
            addServices?.Invoke(root);
            root.Add<ILyrisEventsConsumerConfigurationProvider>(new Settings());
            var xml = new XmlDocument();
            // The section names the queue to consume, and XmlSettings returns it only for the
            // plug-in's own section path.
            xml.LoadXml($"<update.PlugIns.Lyris.SyncMiddleware.Consumer><consume>{Queue}</consume></update.PlugIns.Lyris.SyncMiddleware.Consumer>");
            root.Add<IXmlSettingsProvider>(new XmlSettings(xml.DocumentElement));
            _plugIn.Init(root, null);
            _plugIn.Load();
        }

        // Sends one text message to the test queue over STOMP.
        public void Send(string body)
        {
            using (var client = new TcpClient("127.0.0.1", 61613))
            {
                var stream = client.GetStream();
                // A STOMP frame is a command line, headers, a blank line and a body ended by a NUL
                // byte, so every string here ends in "\0".
                Write(stream, "CONNECT\naccept-version:1.2\nhost:127.0.0.1\n\n\0");
                if (!Read(stream).StartsWith("CONNECTED")) throw new IOException("broker refused the test connection");
                // The receipt header asks the broker to confirm the send; reading that answer
                // before DISCONNECT means the message has reached the broker by the time Send
                // returns.
                Write(stream, $"SEND\ndestination:/queue/{Queue}\nreceipt:1\n\n{body}\0");
                Read(stream);
                Write(stream, "DISCONNECT\n\n\0");
            }
        }

        private static void Write(Stream stream, string frame)
        {
            var bytes = Encoding.UTF8.GetBytes(frame);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string Read(Stream stream)
        {
            var text = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) > 0) text.Append((char)b);
            // Leading newlines are trimmed because STOMP allows end-of-line bytes between frames,
            // which would otherwise precede the command.
            return text.ToString().TrimStart('\n', '\r');
        }

        public void Dispose() => _plugIn.Dispose();

        public sealed class Logger : ILyrisLogger
        {
            /// <summary>
            /// Warnings go into a blocking collection so a test can wait with Take or TryTake for a
            /// warning raised on another thread.
            /// </summary>
            public readonly BlockingCollection<string> Warnings = new BlockingCollection<string>();
            public void Debug(string message) { }
            public void Warning(string message) => Warnings.Add(message);
            public void Warning(string message, Exception exception) => Warnings.Add(message + " " + exception);
        }

        private sealed class Settings : ILyrisEventsConsumerConfigurationProvider
        {
            public bool Enabled => true;
            public string SiteId => "site";
            public LanguageUid EnumeratedValuesLanguage => default(LanguageUid);
            public string SyncMiddlewareUri => BrokerUri;
            public string SyncMiddlewareUsername => "lyris";
            public string SyncMiddlewarePassword => "lyris";
            public string TriggerOnLyrisContactBounced => null;
            public string TriggerOnLyrisContactUnsubscribed => null;
            public string TriggerOnLyrisMessageDeleted => null;
        }

        private sealed class XmlSettings : IXmlSettingsProvider
        {
            private readonly XmlNode _section;
            public XmlSettings(XmlNode section) { _section = section; }
            /// <summary>
            /// Any other path yields null.
            /// </summary>
            public XmlNode GetSection(string path = null) => path == "update.PlugIns.Lyris.SyncMiddleware.Consumer" ? _section : null;
        }
    }

    // Records the calls made on any interface, answering with default values.
    public class Recorder<T> : RealProxy
    {
        /// <summary>
        /// A blocking collection lets a test wait for a call made on another thread.
        /// </summary>
        public readonly BlockingCollection<Tuple<string, object[]>> Calls = new BlockingCollection<Tuple<string, object[]>>();
        /// <summary>
        /// By default OnCall answers null, which Invoke replaces with a default for the return
        /// type.
        /// </summary>
        public Func<string, object[], object> OnCall = (name, args) => null;

        public Recorder() : base(typeof(T)) { }

        public T Instance => (T)GetTransparentProxy();

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            Calls.Add(Tuple.Create(call.MethodName, call.Args));
            try
            {
                var type = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                // When OnCall returns null, a value-type result gets a default instance (0 for
                // int, false for bool), while reference and void results get null.
                var result = OnCall(call.MethodName, call.Args) ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
            catch (Exception e)
            {
                // An exception thrown by OnCall is returned to the proxy's caller as the call's
                // exception instead of escaping Invoke.
                return new ReturnMessage(e, call);
            }
        }
    }
}
