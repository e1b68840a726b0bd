/*
 * Renders a channel feed as indented, human-readable text on System.Diagnostics.Trace, alongside a
 * writer that discards everything. TraceWriter keeps a NestedItemStack whose top item is the
 * innermost open object or array. Each item counts the entries written at its level, so a comma
 * can precede every entry after the first. Open must run before any write, since it creates that
 * stack, and Close removes the indent Open added. Named values at the top level appear on their
 * own line as name=value, values inside containers are written inline, and containers appear as
 * name=<...> for objects and name=[...] for arrays.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace update.Web.Base.Channels.FeedWriters
{
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    internal class NestedItemStack
        : IEnumerable<NestedStackItem>
    {
        /// <summary>
        /// Levels beneath TopItem, most recent on top; the stack is created only when a second
        /// level opens or the object is enumerated.
        /// </summary>
        Stack<NestedStackItem>  _stack;
        /// <summary>
        /// Entry count used while no level is open, so ItemCount also works at the top level.
        /// </summary>
        int                     _rootItemCount;


        /// <summary>
        /// The innermost open level, held outside _stack; null at the top level.
        /// </summary>
        public NestedStackItem
        TopItem
        {
            get;
            private set;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "For future use!")]
        public string
        ValueName
        {
            get
            {
                return (TopItem == null) ? null : TopItem.ValueName;
            }
        }

        public int
        ItemCount
        {
            get
            {
                // Example: with no level open, ItemCount reads _rootItemCount; after
                // StartNestingLevel(item) it reads item.ItemCount, so each level counts its own
                // entries.
                return (TopItem == null) ? _rootItemCount : TopItem.ItemCount;
            }
            set
            {
                if (TopItem != null)
                    TopItem.ItemCount = value;
                else
                    _rootItemCount = value;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "For future use!")]
        public object
        ItemData
        {
            get
            {
                return (TopItem == null) ? null : TopItem.ItemData;
            }
        }

        public int
        NestingDepth
        {
            get
            {
                if (_stack == null)
                {
                    // _stack is still null until a second level opens, so the depth here is 0 or
                    // 1.
                    return TopItem == null ? 0 : 1;
                }
                
                // Counts each saved outer level plus the top item; for example, two nested opens
                // give 1 + 1 = 2.
                return _stack.Count + (TopItem == null ? 0 : 1);
            }
        }

        public IEnumerator<NestedStackItem>
        GetEnumerator()
        {
            // Enumeration yields only the saved outer levels, newest first, and does not include
            // TopItem.
            if (_stack == null)
                _stack = new Stack<NestedStackItem>();

            return _stack.GetEnumerator();
        }

        System.Collections.IEnumerator
        System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void
        StartNestingLevel(NestedStackItem item)
        {
            // The current top is saved before it is replaced, so EndNestingLevel can restore it.
            if (TopItem != null)
            {
                if (_stack == null)
                    _stack = new Stack<NestedStackItem>();

                _stack.Push(TopItem);
            }

            TopItem = item;
        }

        public void
        EndNestingLevel()
        {
            // With nothing saved, ending returns to the top level; a further call at the top level
            // leaves TopItem null and changes nothing else.
            if ((_stack != null) && (_stack.Count > 0))
                TopItem = _stack.Pop();
            else
                TopItem = null;
        }
    }

    internal abstract class NestedStackItem
    {
        protected
        NestedStackItem(string valueName, object itemData)
        {
            ValueName = valueName;
            ItemData = itemData;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "For future use!")]
        public string
        ValueName
        {
            get;
            private set;
        }

        public int
        ItemCount
        {
            get;
            set;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "For future use!")]
        public object
        ItemData
        {
            get;
            private set;
        }

        public abstract
        void WriteValue(TextWriter writer, string valueName, string value);
    }

    /// <summary>
    /// Accepts every channel-writer call and discards it; a feed passed to Write is not run.
    /// </summary>
    public class NullWriter
        : Contracts.Channels.IChannelWriter
    {
        public string
        ContentType
        {
            get { return "text/plain"; }
        }

        public void
        Open()
        {
        }

        public void
        Close()
        {
        }

        public void
        WriteRaw(string valueName, string value)
        {
        }

        public void
        Write(string valueName, long value)
        {
        }

        public void
        Write(string valueName, double value)
        {
        }

        public void
        Write(string valueName, int value)
        {
        }

        public void
        Write(string valueName, string value)
        {
        }

        public void
        Write(string valueName, bool value)
        {
        }

        public void
        Write(string valueName, DateTime value)
        {
        }

        public void
        WriteNull(string valueName)
        {
        }

        public void
        WriteArrayStart(string valueName)
        {
        }

        public void
        Write(bool value)
        {
        }

        public void
        Write(DateTime value)
        {
        }

        public void
        Write(string value)
        {
        }

        public void
        WriteNull()
        {
        }

        public void
        Write(Contracts.Channels.IChannelFeed feed)
        {
        }

        public void
        Write(int value)
        {
        }

        public void
        Write(long value)
        {
        }

        public void
        WriteArrayEnd()
        {
        }

        public void
        WriteElementStart(string elementName)
        {
        }

        public void
        WriteElementEnd()
        {
        }
    }

    public class TraceWriter
        : Contracts.Channels.IChannelWriter
    {
        /// <summary>
        /// Created by Open, so Open must run before any write.
        /// </summary>
        NestedItemStack _nestingStack;


        //-------------------------------------------------------------------
        //	IChannelWriter implementation
        //-------------------------------------------------------------------

        public string
        ContentType
        {
            get { return "text/plain"; }
        }

        public void
        Open()
        {
            _nestingStack = new NestedItemStack();

            Trace.WriteLine("ChannelFeed()");
            Trace.WriteLine("{");
            // Trace.IndentLevel is shared by all Trace output, so this indent applies everywhere
            // until Close decrements it.
            ++Trace.IndentLevel;
        }

        public void
        Close()
        {
            --Trace.IndentLevel;
            Trace.WriteLine("}");
        }

        public void
        WriteRaw(string valueName, string value)
        {
            if (valueName != null)
                WriteInternal(valueName, value);
            else
                Trace.Write(value);
        }

        public void
        Write(string valueName, int value)
        {
            // Numbers get a # prefix, while strings and booleans are wrapped in single quotes; for
            // example, 5 becomes #5 and true becomes 'True'.
            WriteInternal(valueName, string.Format("#{0}", value));
        }

        public void
        Write(string valueName, long value)
        {
            WriteInternal(valueName, string.Format("#{0}", value));
        }

        public void
        Write(string valueName, double value)
        {
            WriteInternal(valueName, string.Format("#{0}", value));
        }

        public void
        Write(string valueName, string value)
        {
            WriteInternal(valueName, string.Format("'{0}'", value));
        }

        public void
        Write(string valueName, bool value)
        {
            WriteInternal(valueName, string.Format("'{0}'", value));
        }

        public void
        Write(string valueName, DateTime value)
        {
            // Uses the current culture's default DateTime format.
            WriteInternal(valueName, value.ToString());
        }

        public void
        WriteNull(string valueName)
        {
            WriteInternal(valueName, "null");
        }

        public void
        WriteArrayStart(string valueName)
        {
            // The comma separates this entry from an earlier one at the same level. The count is
            // raised before the new level opens, so it belongs to the enclosing level.
            if (_nestingStack.ItemCount > 0)
                Trace.Write(",");

            ++_nestingStack.ItemCount;
            Trace.Write(valueName + "=[");
            _nestingStack.StartNestingLevel(new ArrayItem(valueName));
        }

        public void
        Write(string value)
        {
            // Resolves to the named overload with a null name, so unnamed values share its
            // formatting.
            Write(null, value);
        }

        public void
        Write(bool value)
        {
            Write(null, value);
        }

        public void
        Write(DateTime value)
        {
            Write(null, value);
        }

        public void
        Write(int value)
        {
            Write(null, value);
        }

        public void
        Write(long value)
        {
            Write(null, value);
        }

        public void
        WriteNull()
        {
            WriteInternal(null, "null");
        }

        public void
        Write(Contracts.Channels.IChannelFeed feed)
        {
            // A nested feed writes the comma but, unlike containers, does not raise the enclosing
            // level's count.
            if (_nestingStack.ItemCount > 0)
                Trace.Write(",");

            Trace.WriteLine("{");
            ++Trace.IndentLevel;
            // The feed's output sits inside an unnamed element level, so its values are written
            // inline and counted there.
            _nestingStack.StartNestingLevel(new ElementItem(null));

            feed.Feed(this);

            --Trace.IndentLevel;
            // The enclosing level is restored before the closing brace is written.
            _nestingStack.EndNestingLevel();
            Trace.WriteLine(string.Empty);
            Trace.WriteLine("}");
        }

        public void
        WriteArrayEnd()
        {
            // Pops before writing the bracket; the closed level's count is discarded with it.
            _nestingStack.EndNestingLevel();
            Trace.Write("]");
        }

        public void
        WriteElementStart(string elementName)
        {
            if (_nestingStack.ItemCount > 0)
                Trace.Write(",");

            ++_nestingStack.ItemCount;
            Trace.Write(elementName + "=<");
            _nestingStack.StartNestingLevel(new ElementItem(elementName));
        }

        public void
        WriteElementEnd()
        {
            _nestingStack.EndNestingLevel();

            // Back at the top level, the closing > ends the line, so the next top-level entry
            // starts on a new line; nested closes stay inline.
            if (_nestingStack.NestingDepth == 0)
                Trace.WriteLine(">");
            else
                Trace.Write(">");
        }

        void
        WriteInternal(string valueName, string value)
        {
            if (_nestingStack.ItemCount > 0)
                Trace.Write(",");

            // Inside a container only the value is written and the name is dropped. At the top
            // level the name=value pair gets its own line and the count is not raised, so
            // consecutive top-level values get no comma. For example, Write("a", 1) and then
            // Write("b", 2) print a=#1 and b=#2 on separate lines.
            if (_nestingStack.NestingDepth > 0)
            {
                Trace.Write(value);
                ++_nestingStack.ItemCount;
            }
            else
                Trace.WriteLine(valueName + "=" + value);
        }

        /// <summary>
        /// Level records serve only to count entries and track depth; both kinds carry their name
        /// and null data.
        /// </summary>
        class ArrayItem : NestedStackItem
        {
            public
            ArrayItem(string valueName)
                : base(valueName, null)
            {
            }

            [ExcludeFromCodeCoverage]
            public override void
            WriteValue(TextWriter writer, string valueName, string value)
            {
            }
        }

        class ElementItem : NestedStackItem
        {
            public
            ElementItem(string valueName)
                : base(valueName, null)
            {
            }

            [ExcludeFromCodeCoverage]
            public override void
            WriteValue(TextWriter writer, string valueName, string value)
            {
            }
        }
    }
}
