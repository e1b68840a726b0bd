/*
 * Wraps another channel writer and forwards only the parts whose names pass a predicate. A
 * rejected named object or array switches the writer into a filtered state in which every call is
 * dropped, including nested containers and their values. A depth counter follows the skipped
 * container, so its matching end call turns filtering off again. Named scalar values are checked
 * one by one against the predicate, while unnamed values and container ends are forwarded without
 * consulting it. Open and Close are passed straight through.
 */
using System;

namespace update.Web.Base.Channels.FeedWriters
{
    public class FilterChannelWriter
        : Contracts.Channels.IChannelWriter
    {
        readonly Contracts.Channels.IChannelWriter  _underlying;
        readonly Func<string, bool>                 _namePredicate;
        /// <summary>
        /// True while inside a rejected container; every write checks it before the predicate.
        /// </summary>
        bool                                        _filtered;
        /// <summary>
        /// Depth within the rejected container, counting that container itself as 1; it has meaning
        /// only while _filtered is true.
        /// </summary>
        int                                         _filterLevel;


        //-----------------------------------------------------------------------
        //  Construction
        //-----------------------------------------------------------------------

        public
        FilterChannelWriter(Contracts.Channels.IChannelWriter underlying, Func<string, bool> namePredicate)
        {
            _underlying     = underlying;
            _namePredicate  = namePredicate;
        }


        //-----------------------------------------------------------------------
        //  IChannelWriter Implementation
        //-----------------------------------------------------------------------

        public string
        ContentType
        {
            get { return _underlying.ContentType; }
        }

        public void
        Open()
        {
            _underlying.Open();
        }

        public void
        Close()
        {
            _underlying.Close();
        }

        public void
        WriteRaw(string valueName, string value)
        {
            throw new NotSupportedException("FilterChannelWriter does not support WriteRaw()");
        }

        public void
        WriteArrayStart(string valueName)
        {
            // Nested starts inside a rejected container only deepen the counter; the predicate is
            // not called for them.
            if (_filtered)
            {
                PushFilterLevel();
                return;
            }

            // The predicate receives the name exactly as given, which can be null for an unnamed
            // container.
            if (_namePredicate(valueName))
            {
                _underlying.WriteArrayStart(valueName);
                return;
            }

            // The rejected start is not forwarded, and its matching end will not be forwarded
            // either.
            BeginFiltering();
        }

        public void
        WriteArrayEnd()
        {
            // Example: a rejected WriteElementStart("x") sets the level to 1 and an inner
            // WriteArrayStart raises it to 2. WriteArrayEnd brings it back to 1, and the final
            // WriteElementEnd reaches 0, clears _filtered and is itself swallowed.
            if (_filtered)
            {
                PopFilterLevel();
                return;
            }

            // With balanced calls, an end arriving here closes a container whose start was
            // forwarded, so the underlying output stays balanced.
            _underlying.WriteArrayEnd();
        }

        public void
        WriteElementStart(string elementName)
        {
            if (_filtered)
            {
                PushFilterLevel();
                return;
            }

            if (_namePredicate(elementName))
            {
                _underlying.WriteElementStart(elementName);
                return;
            }

            BeginFiltering();
        }

        public void
        WriteElementEnd()
        {
            if (_filtered)
            {
                PopFilterLevel();
                return;
            }

            _underlying.WriteElementEnd();
        }

        void
        BeginFiltering()
        {
            _filtered       = true;
            _filterLevel    = 1;
        }

        void
        PushFilterLevel()
        {
            ++_filterLevel;
        }

        void
        PopFilterLevel()
        {
            --_filterLevel;
            // Filtering ends when the rejected container's own end is reached; _filtered is then
            // false, so this method is not called again until the next rejection.
            if (_filterLevel <= 0)
                _filtered = false;
        }

        public void
        Write(string valueName, long value)
        {
            // A named value needs both conditions: no rejected container open and approval from
            // the predicate. A rejected value is dropped without changing the filtering state.
            if ((_filtered == false) &&
                _namePredicate(valueName))
            {
                _underlying.Write(valueName, value);
            }
        }

        public void
        Write(string valueName, int value)
        {
            if ((_filtered == false) &&
                _namePredicate(valueName))
            {
                _underlying.Write(valueName, value);
            }
        }

        public void
        Write(string valueName, bool value)
        {
            if ((_filtered == false) &&
                _namePredicate(valueName))
            {
                _underlying.Write(valueName, value);
            }
        }

        public void
        Write(string valueName, string value)
        {
            if ((_filtered == false) &&
                _namePredicate(valueName))
            {
                _underlying.Write(valueName, value);
            }
        }

        public void
        Write(string valueName, DateTime value)
        {
            if ((_filtered == false) &&
                _namePredicate(valueName))
            {
                _underlying.Write(valueName, value);
            }
        }

        public void
        Write(string valueName, double value)
        {
            if ((_filtered == false) &&
                _namePredicate(valueName))
            {
                _underlying.Write(valueName, value);
            }
        }

        public void
        WriteNull(string valueName)
        {
            if ((_filtered == false) &&
                _namePredicate(valueName))
            {
                _underlying.WriteNull(valueName);
            }
        }

        public void
        Write(long value)
        {
            // Unnamed values, such as array items, are not checked by name; they pass whenever no
            // rejected container is open.
            if (_filtered == false)
                _underlying.Write(value);
        }

        public void
        Write(int value)
        {
            if (_filtered == false)
                _underlying.Write(value);
        }

        public void
        Write(bool value)
        {
            if (_filtered == false)
                _underlying.Write(value);
        }

        public void
        Write(DateTime value)
        {
            if (_filtered == false)
                _underlying.Write(value);
        }

        public void
        Write(string value)
        {
            if (_filtered == false)
                _underlying.Write(value);
        }

        /// <summary>
        /// Inside a rejected container the feed is not run at all.
        /// </summary>
        public void
        Write(Contracts.Channels.IChannelFeed feed)
        {
            // The feed writes through this filter, so the names inside it are checked as well.
            if (_filtered == false)
                feed.Feed(this);
        }

        public void
        WriteNull()
        {
            if (_filtered == false)
                _underlying.WriteNull();
        }
    }
}
