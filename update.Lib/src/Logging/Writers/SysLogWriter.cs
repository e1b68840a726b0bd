/*
 * Sends each log message to a syslog server over TCP or UDP. Open reads host, port and protocol
 * and builds one private IClient. Write feeds that client the message's ToString(), and Close or
 * Dispose shuts it down. An unrecognised protocol leaves no client, so writes and closes are
 * silently skipped. The nested TcpClient and UdpClient wrap the framework socket classes of the
 * same name, which is why their fields use fully qualified types.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using update.Lib.Xml;

namespace update.Lib.Logging.Writers
{
    /// <summary>
    /// SysLog UDP/TCP log provider
    /// </summary>
    public class SysLogWriter : LogWriterBase, IDisposable
    {
        private bool _disposed;
        /// <summary>
        /// This is null before Open runs or when the protocol is unknown. Every use goes through ?.
        /// so that those cases do nothing.
        /// </summary>
        private IClient _client;
        /// <summary>
        /// clean up
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Opens the log provider based on XML settings.
        /// </summary>
        /// <param name="settingsNode">The XML settings node.</param>
        public override void Open(XmlNode settingsNode)
        {
            base.Open(settingsNode);

            var host = settingsNode.GetAttributeValue("host", "127.0.0.1");
            // int.Parse throws when the port attribute is not a number, so a bad port makes Open
            // fail instead of falling back to 514.
            var port = int.Parse(settingsNode.GetAttributeValue("port", "514"));
            var protocol = settingsNode.GetAttributeValue("protocol", "udp");

            // For TCP the connection is made here, so an unreachable server makes Open throw. For
            // UDP no packet is sent until the first Write.
            _client = Clients.Create(protocol, host, port);
        }

        /// <summary>
        /// Sends the message to the syslog server.
        /// </summary>
        /// <param name="message">The message to write</param>
        public override void Write(object message)
        {
            if (message == null)
            {
                return;
            }

            _client?.Write(message.ToString());
        }

        /// <summary>
        /// closes the client connection
        /// </summary>
        public override void Close()
        {
            _client?.Close();
        }

        /// <summary>
        /// clean up
        /// </summary>
        /// <param name="disposing">flase if called from GC</param>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Is disposed by Close() method.")]
        protected virtual void Dispose(bool disposing)
        {
            // Only a call with disposing true closes the client, and only the first such call does
            // so.
            if (!disposing || _disposed)
            {
                return;
            }

            Close();

            _disposed = true;
        }

        private interface IClient : IDisposable
        {
            void Write(string message);

            void Close();
        }

        private static class Clients
        {
            public static IClient Create(string protocol, string host, int port)
            {
                // Matching ignores case, so "tcp", "Udp" and "UDP" all work. Any other value
                // returns null.
                switch (protocol.ToUpper(CultureInfo.CurrentCulture))
                {
                    case "TCP":
                        return new TcpClient(host, port);
                    case "UDP":
                        return new UdpClient(host, port);
                    default:
                        return null;
                }
            }
        }

        private class TcpClient : IClient
        {
            private readonly System.Net.Sockets.TcpClient _client;
            private readonly NetworkStream _networkStream;
            private bool _closed;

            public TcpClient(string host, int port)
            {
                _client = new System.Net.Sockets.TcpClient(host, port);
                _networkStream = _client.GetStream();
            }

            public void Write(string message)
            {
                // CRLF ends each message so the receiver can tell messages apart on the continuous
                // TCP stream.
                message += "\r\n";
                // ASCII encoding replaces every non-ASCII character with '?', so "Größe" is sent
                // as "Gr??e".
                var data = Encoding.ASCII.GetBytes(message);
                _networkStream.Write(data, 0, data.Length);
            }

            public void Close()
            {
                // The _closed flag makes repeated Close and Dispose calls do nothing after the
                // first.
                if (_closed)
                {
                    return;
                }

                // The network stream is closed before the socket client it was taken from.
                _networkStream.Close();
                _client.Close();
                _closed = true;
            }

            public void Dispose()
            {
                Close();
            }
        }

        private class UdpClient : IClient
        {
            private readonly System.Net.Sockets.UdpClient _client;
            private bool _closed;

            public UdpClient(string host, int port)
            {
                _client = new System.Net.Sockets.UdpClient(host, port);
            }

            public void Write(string message)
            {
                var data = Encoding.ASCII.GetBytes(message);
                // Each message goes out as a single datagram with no line terminator, because
                // datagram boundaries already separate messages.
                _client.Send(data, data.Length);
            }

            public void Close()
            {
                if (_closed)
                {
                    return;
                }

                _client.Close();
                _closed = true;
            }

            public void Dispose()
            {
                Close();
            }
        }
    } // class
} // ns
