// Stand-in for the Apache.NMS.ActiveMQ client as update.PlugIns.Lyris.SyncMiddleware.Consumer uses it: a connection factory, connection, session and
// queue consumers. It speaks STOMP 1.2 over TCP to the broker named by BrokerUri (host and port; port 61613 when
// the URI gives none) and hands every MESSAGE frame to the consumer's listener on a reader thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Apache.NMS.ActiveMQ.Commands;

namespace Apache.NMS.ActiveMQ
{
    /// <summary>
    /// Opens a TCP connection, sends a STOMP CONNECT frame and fails unless the first reply is
    /// CONNECTED; Start then runs a single background reader that passes each MESSAGE frame to the
    /// consumer whose id matches the frame's subscription header, while all writes share one lock.
    /// </summary>
    public class ConnectionFactory : IConnectionFactory
    {
        public Uri BrokerUri { get; set; }

        public IConnection CreateConnection(string userName, string password)
        {
            if (BrokerUri == null) throw new InvalidOperationException("BrokerUri is not set.");
            return new Connection(BrokerUri, userName, password);
        }
    }

    internal class Connection : IConnection
    {
        private readonly TcpClient _client;
        private readonly Stream _stream;
        private readonly Stream _input;
        private readonly object _writeLock = new object();
        private readonly ConcurrentDictionary<string, MessageConsumer> _consumers = new ConcurrentDictionary<string, MessageConsumer>();
        private Thread _reader;
        private int _nextId;
        private volatile bool _closed;

        public Connection(Uri brokerUri, string userName, string password)
        {
            // The real Apache.NMS.ActiveMQ client speaks ActiveMQ's OpenWire protocol, on port
            // 61616 by default; this stub works only with a broker that has a STOMP connector
            // open.
            _client = new TcpClient(brokerUri.Host, brokerUri.Port > 0 ? brokerUri.Port : 61613);
            _stream = _client.GetStream();
            _input = new BufferedStream(_stream); // reads only; frames are written straight to the socket
            var headers = new List<KeyValuePair<string, string>>
            {
                Header("accept-version", "1.2"), Header("host", brokerUri.Host), Header("heart-beat", "0,0")
            };
            if (!string.IsNullOrEmpty(userName)) headers.Add(Header("login", userName));
            if (!string.IsNullOrEmpty(password)) headers.Add(Header("passcode", password));
            Send("CONNECT", headers, false);
            var reply = Frame.Read(_input);
            if (reply?.Command != "CONNECTED")
            {
                _client.Close();
                throw new IOException("Broker refused the connection: " + (reply?.Get("message") ?? "connection closed"));
            }
        }

        public void Start()
        {
            if (_reader != null) return;
            _reader = new Thread(ReadLoop) { IsBackground = true, Name = "STOMP reader" };
            _reader.Start();
        }

        public ISession CreateSession()
        {
            return new Session(this);
        }

        internal MessageConsumer Subscribe(ActiveMQQueue queue)
        {
            var consumer = new MessageConsumer(this, Interlocked.Increment(ref _nextId).ToString());
            _consumers[consumer.Id] = consumer;
            Send("SUBSCRIBE", new[] { Header("id", consumer.Id), Header("destination", "/queue/" + queue.PhysicalName), Header("ack", "auto") }, true);
            return consumer;
        }

        internal void Unsubscribe(MessageConsumer consumer)
        {
            if (_consumers.TryRemove(consumer.Id, out _) && !_closed)
                Send("UNSUBSCRIBE", new[] { Header("id", consumer.Id) }, true);
        }

        private void ReadLoop()
        {
            try
            {
                Frame frame;
                while (!_closed && (frame = Frame.Read(_input)) != null)
                {
                    if (frame.Command != "MESSAGE" || !_consumers.TryGetValue(frame.Get("subscription") ?? "", out var consumer)) continue;
                    var length = frame.Get("content-length");
                    var message = length != null
                        ? new ActiveMQMessage { Content = frame.Body }
                        : new ActiveMQTextMessage { Content = frame.Body, Text = Encoding.UTF8.GetString(frame.Body) };
                    message.NMSMessageId = frame.Get("message-id");
                    try
                    {
                        consumer.Dispatch(message);
                    }
                    catch (Exception)
                    {
                        // A listener's failure must not stop delivery of the next messages.
                    }
                }
            }
            catch (Exception) when (_closed)
            {
            }
            catch (IOException)
            {
            }
        }

        private void Send(string command, IEnumerable<KeyValuePair<string, string>> headers, bool escape)
        {
            var text = new StringBuilder(command).Append('\n');
            foreach (var header in headers)
                text.Append(escape ? Escape(header.Key) : header.Key).Append(':').Append(escape ? Escape(header.Value) : header.Value).Append('\n');
            text.Append('\n').Append('\0');
            var bytes = Encoding.UTF8.GetBytes(text.ToString());
            lock (_writeLock)
            {
                _stream.Write(bytes, 0, bytes.Length);
            }
        }

        private static KeyValuePair<string, string> Header(string key, string value) => new KeyValuePair<string, string>(key, value);

        private static string Escape(string value) =>
            value.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n").Replace(":", "\\c");

        public void Dispose()
        {
            if (_closed) return;
            try
            {
                Send("DISCONNECT", new KeyValuePair<string, string>[0], true);
            }
            catch (IOException)
            {
            }
            _closed = true;
            _client.Close();
        }
    }

    internal class Session : ISession
    {
        private readonly Connection _connection;

        public Session(Connection connection)
        {
            _connection = connection;
        }

        public IMessageConsumer CreateConsumer(IDestination destination)
        {
            var queue = destination as ActiveMQQueue ?? throw new NotSupportedException("Only queues are supported.");
            return _connection.Subscribe(queue);
        }

        public void Dispose()
        {
        }
    }

    internal class MessageConsumer : IMessageConsumer
    {
        private readonly Connection _connection;

        public MessageConsumer(Connection connection, string id)
        {
            _connection = connection;
            Id = id;
        }

        public string Id { get; }

        public event MessageListener Listener;

        internal void Dispatch(IMessage message)
        {
            Listener?.Invoke(message);
        }

        public void Dispose()
        {
            _connection.Unsubscribe(this);
        }
    }
}
