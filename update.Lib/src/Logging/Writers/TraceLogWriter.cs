using System.Diagnostics;

namespace update.Lib.Logging.Writers
{
    /// <summary>
    /// Log output to <see cref="Trace"/> output
    /// </summary>
    public class TraceLogWriter : LogWriterBase
    {
        /// <summary>
        /// Writes out message
        /// </summary>
        /// <param name="message"></param>
        public override void Write(object message)
        {
            if (message == null)
            {
                return;
            }

            // A string is written as it is, other objects through ToString(), and null is dropped.
            var log = message as string;
            if (log != null)
            {
                Trace.WriteLine(log);
                return;
            }

            Trace.WriteLine(message.ToString());
        }

        /// <summary>
        /// no implementation
        /// </summary>
        public override void Close()
        {
        }
    }
}
