using System;
using System.IO;
using System.Messaging;
using System.Text;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;

namespace Belnevo.Infrastructure.Diagnostics.Log4Net
{
    /// <summary>
    /// Custom Log4Net MSMQ appender type able to log into MSMQ queue.
    /// </summary>
    public class MsmqAppender : AppenderSkeleton, IDisposable
    {
        private MessageQueue queue;
        /// <summary>
        /// Set by log4net from the appender configuration; a MessageQueue path.
        /// </summary>
        private string queueName;
        /// <summary>
        /// Optional; when null, messages are sent without a label.
        /// </summary>
        private PatternLayout labelLayout;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MsmqAppender()
        {

        }

        /// <summary>
        /// Name of message queue storing of what should be logged.
        /// </summary>
        public string QueueName
        {
            get { return queueName; }
            set { queueName = value; }
        }

        /// <summary>
        /// Layout used to format log content.
        /// </summary>
        public PatternLayout LabelLayout
        {
            get { return labelLayout; }
            set { labelLayout = value; }
        }

        #region IDisposable

        /// <summary>
        /// Destructor.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destructor logics implementation.
        /// </summary>
        /// <param name="disposing">Flag indicating if object is disposed of programmatically.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the managed MessageQueue is released; the finalizer path touches nothing.
            if(disposing && queue != null)
            {
                queue.Dispose();
            }
        }

        #endregion

        #region implementation of AppenderSkeleton

        /// <summary>
        /// Log operation handler.
        /// </summary>
        /// <param name="loggingEvent">Event which should be logged.</param>
        protected override void Append(LoggingEvent loggingEvent)
        {
            if(queue == null)
            {
                // The queue opens lazily on the first event, so an invalid QueueName surfaces only
                // when logging starts, and log4net's error handling of AppenderSkeleton catches
                // it.
                queue = new MessageQueue(queueName);
            }

            // Always true after the assignment above; the send path runs for every event.
            if (queue != null)
            {
                Message msg = new Message();
                msg.Label = RenderLabel(loggingEvent);

                using (MemoryStream stream = new MemoryStream())
                {
                    // UTF-8 without a byte order mark, and with throwOnInvalidBytes set, so
                    // invalid characters throw instead of being replaced silently.
                    StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false, true));

                    base.RenderLoggingEvent(writer, loggingEvent);
                    // Flush before rewinding, otherwise the buffered text has not reached the
                    // stream and the body is empty or cut short.
                    writer.Flush();

                    // Rewound so Send reads the body from the start.
                    stream.Position = 0;

                    msg.BodyStream = stream;

                    // Sent inside the using block because the message reads BodyStream during
                    // Send; the stream is disposed afterwards.
                    queue.Send(msg);
                }
            }
        }

        #endregion

        #region Destructor

        /// <summary>
        /// C# Destructor
        /// </summary>
        ~MsmqAppender()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }

        #endregion

        #region implementation

        private string RenderLabel(LoggingEvent loggingEvent)
        {
            if (labelLayout == null)
            {
                // A null Label leaves the message label at its default.
                return null;
            }

            StringWriter writer = new StringWriter();

            labelLayout.Format(writer, loggingEvent);
            return writer.ToString();
        }

        #endregion
    }
}
