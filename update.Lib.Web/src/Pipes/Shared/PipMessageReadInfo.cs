namespace update.Lib.Web.Pipes.Shared
{
    using System.Text;

    /// <summary>
    /// Message info we are receiving for pipe.
    /// </summary>
    public class PipMessageReadInfo
    {
        /// <summary>
        /// Buffer to read message.
        /// </summary>
        private byte[] _buffer;

        /// <summary>
        /// String builder to append messages.
        /// </summary>
        private StringBuilder _stringBuilder;

        /// <summary>
        /// Initializes a new instance of the <see cref="PipMessageReadInfo"/> class. 
        /// NamedPipe message read info is initialized with 2048 byte buffer
        /// </summary>
        public PipMessageReadInfo()
            : this(2048)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PipMessageReadInfo"/> class. 
        /// NamedPipe message read info is initialized with specified buffer size
        /// </summary>
        /// <param name="bufferSize">
        /// The buffer size.
        /// </param>
        public PipMessageReadInfo(int bufferSize)
        {
            // The buffer size must match the count passed to BeginRead, or the read can overrun
            // the buffer.
            this._buffer = new byte[bufferSize];
            // The StringBuilder collects the text of one message across several reads; a new
            // instance is used for each message.
            this._stringBuilder = new StringBuilder();
        }

        /// <summary>
        /// Gets a buffer of type byte[]
        /// </summary>
        public byte[] Buffer
        {
            get
            {
                return this._buffer;
            }
        }

        /// <summary>
        /// Gets a string builder of type StringBuilder
        /// </summary>
        public StringBuilder StringBuilder
        {
            get
            {
                return this._stringBuilder;
            }
        }
    }
}
