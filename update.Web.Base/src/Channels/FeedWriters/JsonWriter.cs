/*
 * Serializes channel-writer calls straight to a TextWriter as JSON text, formatting values through
 * JsonConvert and inserting separators itself. Each public method turns its argument into a JSON
 * fragment and passes it to the private Write helper. That helper runs OnPreWrite to handle root
 * wrapping, the var form and commas, writes a quoted property name when inside an object, appends
 * the fragment and then updates the container stack in OnPostWrite. Close finishes whichever root
 * form was started, flushes the TextWriter and makes every later write throw; Dispose calls Close.
 * For example, WriteArrayStart("xs"), Write(1), Write(2), WriteArrayEnd() and Close() produce
 * {"xs":[1,2]}.
 */
using System;
using System.Collections.Generic;
using System.IO;
using update.Lib.Web.Json;

namespace update.Web.Base.Channels.FeedWriters
{
    public sealed class JsonWriter
        : Contracts.Channels.IChannelWriter,
          IDisposable
    {
        const string ArrayEnd = "]";
        const string ArrayStart = "[";
        const string ObjectEnd = "}";
        const string ObjectStart = "{";

        //-------------------------------------------------------------------
        //	Fields
        //-------------------------------------------------------------------

        readonly Stack<Token>   _stack = new Stack<Token>(20);
        readonly TextWriter     _writer;
        /// <summary>
        /// Kind of the previous token; it drives comma insertion, root detection and the semicolon
        /// between var-form values.
        /// </summary>
        Token                   _lastToken;
        /// <summary>
        /// What Close must append to finish the root: a closing brace for the implicit object, or a
        /// semicolon after var-form output.
        /// </summary>
        CloseAction             _closeAction;
        bool                    _isClosed;


        //-------------------------------------------------------------------
        //	ctor
        //-------------------------------------------------------------------

        public
        JsonWriter(TextWriter writer)
        {
            _writer     = writer;
            _lastToken  = Token.None;
            _stack.Push(Token.None);
            // Dates default to ISO 8601 text. The setting is read at each date write, so changing
            // it mid-stream affects only later values.
            DateTimeSerializationKind = JsonDateTimeSerializationKind.AsIso8601;
        }


        public JsonDateTimeSerializationKind
        DateTimeSerializationKind
        {
            get;
            set;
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
            // Open writes nothing; it only refuses reuse after Close.
            if (_isClosed)
                throw new InvalidOperationException("Cannot re-open a JSON writer that has already been closed.");
        }

        public void
        Close()
        {
            if (_isClosed)
                return;

            // Runs before _isClosed is set, because WriteElementEnd goes through OnPreWrite, which
            // throws once the writer is closed.
            if (_closeAction == CloseAction.ObjectEnd)
                WriteElementEnd();

            else if (_closeAction == CloseAction.Semicolon)
                _writer.Write(";");

            _isClosed = true;
            _closeAction = CloseAction.None;
            // The flush happens on the first Close whether or not a root form was pending.
            _writer.Flush();
        }

        public void 
        WriteRaw(string valueName, string value)
        {
            // With a name, the raw text takes the normal path (comma, property name, token
            // tracking) but is written as given, without quoting or escaping.
            if (valueName != null)
            {
                Write(Token.Property, valueName, value);
                return;
            }

            // Without a name, the text bypasses OnPreWrite and OnPostWrite: no comma, no closed
            // check, and _lastToken stays unchanged.
            _writer.Write(value);
        }

        public void
        Write(string valueName, long value)
        {
            Write(Token.Property, valueName, JsonConvert.ToString(value));
        }

        public void
        Write(string valueName, double value)
        {
            Write(Token.Property, valueName, JsonConvert.ToString(value));
        }

        public void
        Write(string valueName, int value)
        {
            Write(Token.Property, valueName, JsonConvert.ToString(value));
        }

        public void
        Write(string valueName, string value)
        {
            if (value == null)
            {
                WriteNull(valueName);
                return;
            }

            // Non-null strings are quoted by JsonConvert; null was already turned into the literal
            // null above.
            Write(Token.Property, valueName, JsonConvert.ToQuotedString(value));
        }

        public void
        Write(string valueName, bool value)
        {
            Write(Token.Property, valueName, JsonConvert.ToString(value));
        }

        public void
        Write(string valueName, DateTime value)
        {
            Write(Token.Property, valueName, JsonConvert.ToString(value, DateTimeSerializationKind));
        }

        public void 
        WriteNull(string valueName)
        {
            Write(Token.Property, valueName, "null");
        }

        public void
        WriteElementStart(string elementName = null)
        {
            Write(Token.ObjectStart, elementName, ObjectStart);
        }

        public void 
        WriteElementEnd()
        {
            Write(Token.ObjectEnd, null, ObjectEnd);
        }

        public void
        Dispose()
        {
            GC.SuppressFinalize(this);
            // Close is idempotent, so disposing after an explicit Close writes nothing more.
            Close();
        }

        public void
        WriteArrayStart(string valueName)
        {
            Write(Token.ArrayStart, valueName, ArrayStart);
        }

        public void
        Write(bool value)
        {
            Write(Token.Value, null, JsonConvert.ToString(value));
        }

        public void 
        Write(DateTime value)
        {
            Write(Token.Value, null, JsonConvert.ToString(value, DateTimeSerializationKind));
        }

        public void 
        Write(string value)
        {
            Write(Token.Value, null, value == null ? "null" : JsonConvert.ToQuotedString(value));
        }

        public void
        WriteNull()
        {
            Write(Token.Value, null, "null");
        }

        public void
        Write(long value)
        {
            Write(Token.Value, null, JsonConvert.ToString(value));
        }

        public void 
        Write(int value)
        {
            Write(Token.Value, null, JsonConvert.ToString(value));
        }

        public void 
        Write(Contracts.Channels.IChannelFeed feed)
        {
            feed.Feed(this);
        }

        public void 
        WriteArrayEnd()
        {
            Write(Token.ArrayEnd, null, ArrayEnd);
        }


        //-----------------------------------------------------------------------
        //	Internal
        //-----------------------------------------------------------------------

        void
        Write(Token token, string valueName, string value)
        {
            // Runs before the name is written, because it may emit a comma, an implicit root brace
            // or a var prefix, and all of these must come first.
            OnPreWrite(token, valueName);

            // The name is written only when the innermost open container is an object. In var mode
            // at the top level the stack top is the sentinel, so the var prefix takes the place of
            // the name.
            if ((valueName != null) &&
                (_stack.Peek() == Token.ObjectStart))
            {
                if (_lastToken == Token.ArrayStart)
                    throw new InvalidOperationException("Cannot write a property within an array.");

                _writer.Write(JsonConvert.ToQuotedString(valueName));
                _writer.Write(":");
            }

            // A null fragment writes nothing, but the token is still recorded.
            if (value != null)
                _writer.Write(value);

            OnPostWrite(token);
        }

        void
        OnPreWrite(Token token, string valueName)
        {
            if (_isClosed)
                throw new InvalidOperationException("Cannot write to a JSON writer that has already been closed.");

            if (valueName != null)
            {
                // If we are starting with a value, explicitly add braces around it.
                if ((_lastToken == Token.None) &&
                    (EmitRootAsVar == false))
                {
                    // Add an obj start and then end and set close mode to ObjEnd so we emit a close when we finish.
                    _closeAction = CloseAction.ObjectEnd;
                    // The nested call passes a null name, so it skips this block; it also adds no
                    // comma, since _lastToken is still None.
                    WriteElementStart(null);
                }

                // The var form applies when only the sentinel is on the stack. Example with
                // EmitRootAsVar set: Write("a", 1), Write("b", 2) and Close() produce var a=1;var
                // b=2; because the second call writes the semicolon (_lastToken is Property), and
                // resetting _lastToken to None suppresses the comma.
                if ((_stack.Count <= 1) &&
                    EmitRootAsVar)
                {
                    if (_lastToken != Token.None)
                        _writer.Write(";");

                    _writer.Write("var ");
                    // The name is written bare, unlike property names, which are quoted.
                    _writer.Write(valueName);
                    _writer.Write("=");

                    _lastToken      = Token.None;
                    _closeAction    = CloseAction.Semicolon;
                }
            }

            // If we have a last token and our last token isn't an start obj/array
            // then we need to add a comma.
            if (_lastToken != Token.ArrayStart &&
                _lastToken != Token.ObjectStart &&
                _lastToken != Token.None &&
                token != Token.ArrayEnd &&
                token != Token.ObjectEnd)
            {
                _writer.Write(",");
            }
        }

        void
        OnPostWrite(Token token)
        {
            // Only container starts and ends change the stack; values and properties just update
            // _lastToken.
            _lastToken = token;
            if (token == Token.ArrayStart || token == Token.ObjectStart)
            {
                _stack.Push(token);
            }
            else if (token == Token.ArrayEnd || token == Token.ObjectEnd)
            {
                _stack.Pop();
            }
        }


        //-----------------------------------------------------------------------
        //	Nested types
        //-----------------------------------------------------------------------

        enum CloseAction
        {
            None,
            ObjectEnd,
            Semicolon
        }

        /// <summary>
        /// Only ObjectStart and ArrayStart are pushed, apart from the constructor's None sentinel.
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
