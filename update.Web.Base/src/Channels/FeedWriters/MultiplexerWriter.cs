/*
 * Fans each channel-writer call out to every writer in a fixed array, so one feed can produce
 * several outputs at once. Calls reach the writers in array order. If one writer throws, the loop
 * stops there and later writers miss that call. ContentType is reported from the first writer
 * only.
 */
using System;

namespace update.Web.Base.Channels.FeedWriters
{
    public class MultiplexerWriter
        : Contracts.Channels.IChannelWriter
    {
        /// <summary>
        /// Kept as the array passed in; an empty array makes ContentType throw
        /// IndexOutOfRangeException.
        /// </summary>
        readonly Contracts.Channels.IChannelWriter[] _writers;


        //-------------------------------------------------------------------
        //	ctor
        //-------------------------------------------------------------------

        public
        MultiplexerWriter(Contracts.Channels.IChannelWriter[] writers)
        {
            // Only the array itself is checked; its elements are used as given.
            if (writers == null)
                throw new ArgumentNullException("writers");

            _writers = writers;
        }


        //-------------------------------------------------------------------
        //	IChannelWriter implementation
        //-------------------------------------------------------------------

        public string
        ContentType
        {
            // Content types of the other writers are not consulted.
            get { return _writers[0].ContentType; }
        }

        public void
        Open()
        {
            foreach (var writer in _writers)
                writer.Open();
        }

        public void
        Close()
        {
            foreach (var writer in _writers)
                writer.Close();
        }

        /// <summary>
        /// Forwarded as is; writers such as FilterChannelWriter and ChannelJsonWriter throw
        /// NotSupportedException here, which ends the fan-out at that writer.
        /// </summary>
        public void
        WriteRaw(string valueName, string value)
        {
            foreach (var writer in _writers)
                writer.WriteRaw(valueName, value);
        }

        public void
        Write(string valueName, long value)
        {
            foreach (var writer in _writers)
                writer.Write(valueName, value);
        }

        public void
        Write(string valueName, double value)
        {
            foreach (var writer in _writers)
                writer.Write(valueName, value);
        }

        public void
        Write(string valueName, int value)
        {
            foreach (var writer in _writers)
                writer.Write(valueName, value);
        }

        public void
        Write(string valueName, string value)
        {
            foreach (var writer in _writers)
                writer.Write(valueName, value);
        }

        public void
        Write(string valueName, bool value)
        {
            foreach (var writer in _writers)
                writer.Write(valueName, value);
        }

        public void
        Write(string valueName, DateTime value)
        {
            foreach (var writer in _writers)
                writer.Write(valueName, value);
        }

        public void
        WriteNull(string valueName)
        {
            foreach (var writer in _writers)
                writer.WriteNull(valueName);
        }

        public void
        WriteArrayStart(string valueName)
        {
            foreach (var writer in _writers)
                writer.WriteArrayStart(valueName);
        }

        public void
        Write(bool value)
        {
            foreach (var writer in _writers)
                writer.Write(value);
        }

        public void
        Write(DateTime value)
        {
            foreach (var writer in _writers)
                writer.Write(value);
        }

        public void
        Write(string value)
        {
            foreach (var writer in _writers)
                writer.Write(value);
        }

        public void
        Write(long value)
        {
            foreach (var writer in _writers)
                writer.Write(value);
        }

        public void
        Write(int value)
        {
            foreach (var writer in _writers)
                writer.Write(value);
        }

        public void
        WriteNull()
        {
            foreach (var writer in _writers)
                writer.WriteNull();
        }

        public void 
        Write(Contracts.Channels.IChannelFeed feed)
        {
            // Every writer gets the same feed object; writers such as JsonWriter call its Feed
            // with themselves, so the feed can run once per writer.
            foreach (var writer in _writers)
                writer.Write(feed);
        }

        public void
        WriteArrayEnd()
        {
            foreach (var writer in _writers)
                writer.WriteArrayEnd();
        }

        public void
        WriteElementStart(string elementName)
        {
            foreach (var writer in _writers)
                writer.WriteElementStart(elementName);
        }

        public void
        WriteElementEnd()
        {
            // End calls are forwarded to every writer; each one keeps its own nesting state.
            foreach (var writer in _writers)
                writer.WriteElementEnd();
        }
    }
}
