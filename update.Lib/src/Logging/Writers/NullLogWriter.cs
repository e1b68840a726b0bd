namespace update.Lib.Logging.Writers
{
    /// <summary>
    /// Log writer that does nothing with the log data.
    /// </summary>
    public class NullLogWriter : LogWriterBase
    {
        /// <summary>
        /// Dont log anything
        /// </summary>
        /// <param name="message">the message</param>
        public override void Write(object message)
        {
        }

        /// <summary>
        /// no implementation
        /// </summary>
        public override void Close()
        {
        }
    }
}
