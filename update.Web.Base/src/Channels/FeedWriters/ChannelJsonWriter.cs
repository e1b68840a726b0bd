/*
 * Adapts channel-writer calls onto an IJsonWriter and tracks which containers are open, so
 * property names go out only inside objects and mismatched closes are rejected. Every public write
 * method funnels into the private Write helper. That helper runs OnPreWrite, writes a property
 * name when the innermost open container is an object, invokes the supplied delegate to emit the
 * value or bracket, and then lets OnPostWrite update the token stack. The first named write on a
 * fresh writer wraps the output in an implicit root object, which Close later ends. After Close,
 * any further write throws.
 */
using System;
using System.Collections.Generic;
using update.Lib.Web.Json;

namespace update.Web.Base.Channels.FeedWriters
{
    public sealed class ChannelJsonWriter
        : Contracts.Channels.IChannelWriter
    {
        /// <summary>
        /// Open containers, innermost on top. The constructor seeds it with Token.None, so Peek at
        /// the top level sees a sentinel rather than an empty stack.
        /// </summary>
        readonly Stack<Token>   _stack = new Stack<Token>(20);
        readonly IJsonWriter    _writer;
        /// <summary>
        /// Token from the most recent write. It is Token.None only until the first write, which is
        /// how OnPreWrite detects the start of output.
        /// </summary>
        Token                   _lastToken;
        /// <summary>
        /// Set to ObjectEnd when OnPreWrite has opened an implicit root object, telling Close to
        /// emit the matching end.
        /// </summary>
        CloseAction             _closeAction;
        bool                    _isClosed;


        //-------------------------------------------------------------------
        //	ctor
        //-------------------------------------------------------------------

        public
        ChannelJsonWriter(IJsonWriter writer)
        {
            _writer     = writer;
            _lastToken  = Token.None;
            _stack.Push(Token.None);
        }


        //-------------------------------------------------------------------
        //	IChannelWriter implementation
        //-------------------------------------------------------------------

        public string
        ContentType
        {
            get { return "application/json"; }
        }

        public bool
        EmitRootAsVar
        {
            get;
            set;
        }

        public void
        Open()
        {
        }

        public void
        Close()
        {
            // Close is idempotent; a second call writes nothing.
            if (_isClosed)
                return;

            if (_closeAction == CloseAction.ObjectEnd)
            {
                // Ends the implicit root object directly on the IJsonWriter, so the token stack is
                // not updated here; _isClosed then blocks every later write.
                _writer.WriteObjectEnd();
            }

            _isClosed       = true;
            _closeAction    = CloseAction.None;
        }

        public void 
        WriteRaw(string valueName, string value)
        {
            // Raw text has no path through the IJsonWriter here; every call throws.
            throw new NotSupportedException();
        }

        public void
        Write(string valueName, long value)
        {
            Write(
                token       : Token.Property,
                valueName   : valueName,
                writer      : () => _writer.Write(value));
        }

        public void
        Write(string valueName, double value)
        {
            Write(
                token       : Token.Property,
                valueName   : valueName,
                writer      : () => _writer.Write(value));
        }

        public void
        Write(string valueName, int value)
        {
            Write(
                token       : Token.Property,
                valueName   : valueName,
                writer      : () => _writer.Write(value));
        }

        public void
        Write(string valueName, string value)
        {
            // A null string is written as JSON null under the same name instead of being handed to
            // the IJsonWriter.
            if (value == null)
            {
                WriteNull(valueName);
                return;
            }

            Write(
                token       : Token.Property,
                valueName   : valueName,
                writer      : () => _writer.Write(value));
        }

        public void
        Write(string valueName, bool value)
        {
            Write(
                token       : Token.Property,
                valueName   : valueName,
                writer      : () => _writer.Write(value));
        }

        public void
        Write(string valueName, DateTime value)
        {
            Write(
                token       : Token.Property,
                valueName   : valueName,
                writer      : () => _writer.Write(value));
        }

        public void
        WriteNull(string valueName)
        {
            Write(
                token       : Token.Property,
                valueName   : valueName, 
                writer      : () => _writer.WriteNull());
        }

        public void
        WriteElementStart(string elementName)
        {
            // A null elementName yields an unnamed object, which is how OnPreWrite opens the
            // implicit root without triggering itself again.
            Write(
                token       : Token.ObjectStart, 
                valueName   : elementName,
                writer      : () => _writer.WriteObjectStart());
        }

        public void 
        WriteElementEnd()
        {
            Write(
                token   : Token.ObjectEnd, 
                valueName: null,
                writer: () => _writer.WriteObjectEnd());
        }

        public void
        WriteArrayStart(string valueName)
        {
            Write(
                token       : Token.ArrayStart,
                valueName   : valueName,
                writer      : () => _writer.WriteArrayStart());
        }

        public void
        Write(bool value)
        {
            Write(
                token       : Token.Value,
                valueName   : null,
                writer      : () => _writer.Write(value));
        }

        public void 
        Write(DateTime value)
        {
            Write(
                token       : Token.Value,
                valueName   : null,
                writer      : () => _writer.Write(value));
        }

        public void 
        Write(string value)
        {
            Write(
                token       : Token.Value, 
                valueName   : null,
                writer      : () => _writer.Write(value));
        }

        public void
        WriteNull()
        {
            Write(
                token       : Token.Value, 
                valueName   : null,
                writer      : () => _writer.WriteNull());
        }

        public void
        Write(long value)
        {
            Write(
                token       : Token.Value, 
                valueName   : null, 
                writer      : () => _writer.Write(value));
        }

        public void 
        Write(int value)
        {
            Write(
                token       : Token.Value,
                valueName   : null, 
                writer      : () => _writer.Write(value));
        }

        public void 
        Write(Contracts.Channels.IChannelFeed feed)
        {
            feed.Feed(this);
        }

        public void 
        WriteArrayEnd()
        {
            Write(
                token       : Token.ArrayEnd,
                valueName   : null,
                writer      : () => _writer.WriteArrayEnd());
        }


        //-----------------------------------------------------------------------
        //	Internal
        //-----------------------------------------------------------------------

        void
        Write(Token token, string valueName, Action writer)
        {
            // Must run first: on the first named write it opens the root object, so the property
            // name below lands inside it.
            OnPreWrite(valueName);

            // Names are written only when the innermost open container is an object; inside an
            // array, or at the sentinel level, the name is dropped and only the value is emitted.
            // Trace for a fresh writer and Write("a", 1): OnPreWrite opens the root and pushes
            // ObjectStart, Peek returns ObjectStart, "a" is written as the property name, then 1,
            // and _lastToken becomes Property.
            if ((valueName != null) &&
                (_stack.Peek() == Token.ObjectStart))
            {
                if (_lastToken == Token.ArrayStart)
                    throw new InvalidOperationException("Cannot write a property within an array.");

                _writer.WritePropertyName(valueName);
            }

            if (writer != null)
                writer();

            // Stack bookkeeping happens after the output, so a mismatched close is detected only
            // after its bracket has already been sent to the IJsonWriter.
            OnPostWrite(token);
        }

        void
        OnPreWrite(string valueName)
        {
            if (_isClosed)
                throw new InvalidOperationException("Cannot write to a JSON writer that has already been closed.");

            // If we are starting with a value, explicitly add braces around it.
            if ((_lastToken == Token.None) &&
                (valueName != null))
            {
                // Add an obj start and then end and set close mode to ObjEnd so we emit a close when we finish.
                _closeAction = CloseAction.ObjectEnd;
                // The nested call passes a null name, so this branch does not fire again for the
                // root object itself.
                WriteElementStart(null);
            }
        }

        void
        OnPostWrite(Token token)
        {
            // Recorded for every token, values and properties included, so OnPreWrite stops
            // treating the output as empty after the first write.
            _lastToken = token;
            switch (token)
            {
                case Token.ObjectStart:
                case Token.ArrayStart:
                    _stack.Push(token);
                    break;

                case Token.ArrayEnd:
                    // A close must match the top of the stack. For example, WriteArrayStart
                    // followed by WriteElementEnd pops ArrayStart and throws. Popping the None
                    // sentinel also fails the comparison and throws.
                    if (_stack.Pop() != Token.ArrayStart)
                        throw new InvalidOperationException("Failed to write token! Expected array close but had object close.");
                    break;

                case Token.ObjectEnd:
                    if (_stack.Pop() != Token.ObjectStart)
                        throw new InvalidOperationException("Failed to write token! Expected object close but had array close.");
                    break;
            }
        }


        //-----------------------------------------------------------------------
        //	Nested types
        //-----------------------------------------------------------------------

        enum CloseAction
        {
            None,
            ObjectEnd
        }

        /// <summary>
        /// Token kinds kept in _lastToken and on _stack; only ObjectStart and ArrayStart are
        /// pushed, apart from the constructor's None sentinel.
        /// </summary>
        enum Token
        {
            None,
            ObjectStart,
            ObjectEnd,
            ArrayStart,
            ArrayEnd,
            Value,
            Property
        }
    }
}
