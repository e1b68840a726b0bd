namespace update.Lib.Web.Pipes.Shared
{
    /// <summary>
    /// Pipe message to be transmitted over named pipes.
    /// </summary>
    public class PipeMessage
    {
        /// <summary>
        /// Client Id from whom pipe message is sent.
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Machine name sending the message.
        /// </summary>
        public string MachineName { get; set; }

        /// <summary>
        /// User Name who sends the message.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Version of process communicating on the pipe.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Message transmitted (JSON format)
        /// </summary>
        public string Message { get; set; }
    }
}
