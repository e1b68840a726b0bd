// Part of the Apache.NMS.ActiveMQ stand-in: reads one STOMP 1.2 frame (command, headers, body) from the broker stream.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Apache.NMS.ActiveMQ
{
    internal class Frame
    {
        public string Command;
        public readonly Dictionary<string, string> Headers = new Dictionary<string, string>();
        public byte[] Body;

        public string Get(string name) => Headers.TryGetValue(name, out var value) ? value : null;

        // Returns null when the broker closed the stream.
        public static Frame Read(Stream stream)
        {
            string line;
            do
            {
                line = ReadLine(stream);
                if (line == null) return null;
            } while (line.Length == 0); // heart-beats and the EOLs after a frame's NUL
            var frame = new Frame { Command = line };
            while ((line = ReadLine(stream)) != null && line.Length > 0)
            {
                var colon = line.IndexOf(':');
                var key = Unescape(line.Substring(0, colon));
                if (!frame.Headers.ContainsKey(key)) frame.Headers[key] = Unescape(line.Substring(colon + 1));
            }
            if (line == null) return null;
            var body = new MemoryStream();
            if (int.TryParse(frame.Get("content-length"), out var length))
            {
                var buffer = new byte[length];
                for (int read = 0, n; read < length; read += n)
                    if ((n = stream.Read(buffer, read, length - read)) <= 0) return null;
                body.Write(buffer, 0, length);
                if (stream.ReadByte() < 0) return null; // the closing NUL
            }
            else
            {
                int b;
                while ((b = stream.ReadByte()) > 0) body.WriteByte((byte)b);
                if (b < 0) return null;
            }
            frame.Body = body.ToArray();
            return frame;
        }

        private static string ReadLine(Stream stream)
        {
            var bytes = new MemoryStream();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n') bytes.WriteByte((byte)b);
            if (b < 0) return null;
            var line = Encoding.UTF8.GetString(bytes.ToArray());
            return line.EndsWith("\r") ? line.Substring(0, line.Length - 1) : line;
        }

        /// <summary>
        /// An escape other than \n, \r, \c or \\ gives the escaped character, and a lone trailing
        /// backslash is kept. STOMP 1.2 instead treats undefined escape sequences as a fatal
        /// protocol error.
        /// </summary>
        private static string Unescape(string value)
        {
            if (value.IndexOf('\\') < 0) return value;
            var text = new StringBuilder();
            for (var i = 0; i < value.Length; i++)
            {
                if (value[i] != '\\' || i + 1 == value.Length) { text.Append(value[i]); continue; }
                var c = value[++i];
                text.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 'c' ? ':' : c);
            }
            return text.ToString();
        }
    }
}
