namespace update.Lib.Web.Pipes
{
    using System;
    using System.Web.Script.Serialization;

    using update.Lib.Web.Pipes.Shared;

    /// <summary>
    /// Message received event args. 
    /// </summary>
    public class MessageReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Defines the pipe message.
        /// </summary>
        private PipeMessage _pipeMessage;

        /// <summary>
        /// Message received into event args
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Client who sent the pipe message.
        /// </summary>
        public string ClientId
        {
            get
            {
                // This parses Message on first use and throws NullReferenceException when Message
                // is null or empty.
                return PipeMessage.ClientId;
            }
        }

        /// <summary>
        /// Internal pipe server who received the message.
        /// </summary>
        public string InternalServerId { get; set; }

        /// <summary>
        /// Inter process message Received via Json Serialization from Message.
        /// </summary>
        public PipeMessage PipeMessage
        {
            get
            {
                // Deserialization happens once and is cached; changing Message after the first
                // read does not refresh the cached PipeMessage.
                if (this._pipeMessage == null && !string.IsNullOrEmpty(this.Message))
                {
                    this._pipeMessage = new JavaScriptSerializer().Deserialize<PipeMessage>(this.Message);
                }

                return this._pipeMessage;
            }
        }
    }
}
