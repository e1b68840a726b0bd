using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Mono.Options;

namespace update.Lib
{
    /// <summary>
    /// A command line parser: options are added as "name|alias=" prototypes with a description and an
    /// action, "&lt;&gt;" takes the arguments that are no option. The parsing is Mono.Options'.
    /// </summary>
    public class CommandLineOptions : OptionSet
    {
        /// <summary>
        /// Parses the arguments and runs the actions of the options found; returns the arguments no
        /// option took. Invalid arguments throw a <see cref="CommandLineOptionException"/>.
        /// </summary>
        public new List<string> Parse(IEnumerable<string> arguments)
        {
            try
            {
                return base.Parse(arguments);
            }
            catch (OptionException error)
            {
                throw new CommandLineOptionException(error.Message, error.OptionName, error);
            }
        }
    }

    /// <summary>
    /// An option of <see cref="CommandLineOptions"/>.
    /// </summary>
    public abstract class CommandLineOption : Option
    {
        protected CommandLineOption(string prototype, string description, int maxValueCount)
            : base(prototype, description, maxValueCount)
        {
        }
    }

    /// <summary>
    /// The values given to the option of a <see cref="CommandLineOptionContext"/>.
    /// </summary>
    public class CommandLineOptionValueCollection : Collection<string>
    {
        public CommandLineOptionValueCollection(CommandLineOptionContext context)
        {
            Context = context;
        }

        public CommandLineOptionContext Context { get; private set; }
    }

    [Serializable]
    public class CommandLineOptionException : Exception
    {
        public CommandLineOptionException(string message, string optionName, Exception innerException)
            : base(message, innerException)
        {
            OptionName = optionName;
        }

        protected CommandLineOptionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public string OptionName { get; private set; }
    }
}
