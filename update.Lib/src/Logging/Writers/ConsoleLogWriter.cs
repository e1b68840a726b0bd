/*
 * Writes log messages to the console and can colour them. Open reads the useColors attribute and
 * the Color child elements into a map from facility to colour. Write handles plain strings,
 * LogEntry objects and any other object in different ways. For entries it picks the stream from
 * the level and the colour from the level first, then the facility map. The colour is set on the
 * shared Console before the line is written and reset after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using update.Lib.Extensions;
using update.Lib.Logging.Formatters;
using update.Lib.Xml;

namespace update.Lib.Logging.Writers
{
    /// <summary>
    /// Writer, der die Log-Informationen in die Console schreibt: <see cref="Console.SetOut"/>
    /// </summary>
    public class ConsoleLogWriter : LogWriterBase
    {
        /// <summary>
        /// Keys are facility names as produced by LogFacility.ToString(), compared ordinally, so
        /// their case must match exactly.
        /// </summary>
        private readonly IDictionary<string, ConsoleColor> _colorsByFacility =
            new Dictionary<string, ConsoleColor>(StringComparer.Ordinal);

        /// <summary>
        /// Verwendet Farben.
        /// </summary>
        public bool UseColors { get; set; }

        /// <summary>
        /// Farben nach Log-Facility.
        /// </summary>
        public IDictionary<string, ConsoleColor> ColorsByFacility { get { return _colorsByFacility; } }

        /// <summary>
        /// Der Aufzeichnungsformatter.
        /// </summary>
        public ILogFormatter Formatter { get; set; }

        /// <summary>
        /// Flush console
        /// </summary>
        public static void Flush()
        {
            // Only standard output is flushed. Entries at Error severity or worse are written to
            // Console.Error, which this call does not touch.
            Console.Out.Flush();
        }

        /// <summary>
        /// Writes out message and its calling position
        /// </summary>
        /// <param name="message">The message to write</param>
        public override void Write(object message)
        {
            if (message == null)
            {
                return;
            }

            // A string is taken as already formatted. It always goes to standard output without
            // colour, whatever its severity.
            var log = message as string;
            if (log != null)
            {
                Console.Out.WriteLine(log);
                return;
            }

            var entry = message as LogEntry;
            
            if (entry != null)
            {
                if (UseColors)
                {
                    // The colour is global Console state, so it is reset after the line is written
                    // to limit it to this entry.
                    Console.ForegroundColor = GetColor(entry);
                }

                var writer = GetWriter(entry);

                // Without a formatter, WriteLine calls the entry's ToString(), which formats it
                // with DefaultLogFormatter.Default.
                if (Formatter != null)
                {
                    writer.WriteLine(entry.ToString(Formatter));
                }
                else
                {                    
                    writer.WriteLine(entry);
                }

                if (UseColors)
                {
                    Console.ResetColor();
                }
                return;
            }
            // Any other object is written to standard output through its ToString(), without
            // colour.
            Console.Out.WriteLine(message.ToString());
        }

        /// <summary>
        /// Opens the log provider based on XML settings.
        /// </summary>
        /// <param name="settingsNode">The XML settings node.</param>
        public override void Open(XmlNode settingsNode)
        {
            base.Open(settingsNode);

            // useColors defaults to true when the attribute is absent. XmlConvert.ToBoolean
            // accepts only XML boolean forms such as "true", "false", "1" and "0", and throws on
            // anything else.
            UseColors = XmlConvert.ToBoolean(
                settingsNode.GetAttributeValue("useColors", XmlConvert.ToString(true)));

            foreach (var item in settingsNode.SelectNodes("Color").Cast<XmlElement>().Select(ToFacilityAndColor))
            {
                // Dictionary.Add throws when two Color elements name the same facility, so
                // duplicates make Open fail.
                _colorsByFacility.Add(item);
            }

            // Configuring any facility colour turns colours on, even if useColors was set to
            // false.
            if (_colorsByFacility.Count > 0)
            {
                UseColors = true;
            }
        }

        private static KeyValuePair<string, ConsoleColor> ToFacilityAndColor(XmlElement node)
        {
            return new KeyValuePair<string, ConsoleColor>(
                node.GetAttributeValue("facility"),
                Enum<ConsoleColor>.Parse(node.GetAttributeValue("color")));
        }

        private static System.IO.TextWriter GetWriter(LogEntry entry)
        {
            // Levels that compare at or below Error go to standard error. All others go to
            // standard output.
            if (entry.LogLevel <= LogLevel.Error)
            {
                return Console.Error;
            }
            return Console.Out;
        }

        private ConsoleColor GetColor(LogEntry entry)
        {
            // Severity takes precedence over the facility map: errors are red and warnings yellow,
            // whatever facility colour is configured.
            if (entry.LogLevel <= LogLevel.Error)
            {
                return ConsoleColor.Red;
            }

            if (entry.LogLevel <= LogLevel.Warning)
            {
                return ConsoleColor.Yellow;
            }

            ConsoleColor color;
            if (_colorsByFacility.TryGetValue(entry.Facility.ToString(), out color))
            {
                return color;
            }

            // This is reached only for levels above Warning that have no facility colour. Debug
            // and anything comparing above it is dark magenta, Verbose and above is dark grey, and
            // the rest is gray.
            if (entry.LogLevel >= LogLevel.Debug)
            {
                return ConsoleColor.DarkMagenta;
            }

            if (entry.LogLevel >= LogLevel.Verbose)
            {
                return ConsoleColor.DarkGray;
            }

            return ConsoleColor.Gray;
        }

        /// <summary>
        /// no implementation
        /// </summary>
        public override void Close()
        {
        }
    }
}
