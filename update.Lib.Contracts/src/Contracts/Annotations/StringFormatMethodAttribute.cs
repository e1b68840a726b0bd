using System;

namespace update.Lib.Contracts.Annotations {
    /// <summary>
    /// Marks a method that builds a string from a format string and arguments.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class StringFormatMethodAttribute : Attribute {
        /// <summary>
        /// Initializes a new <see cref="StringFormatMethodAttribute"/> instance.
        /// </summary>
        /// <param name="formatParameterName">Name of the format string parameter.</param>
        public StringFormatMethodAttribute(string formatParameterName) {
            // This holds the parameter name as text, so a renamed parameter is not caught by the
            // compiler and has to be updated here by hand.
            FormatParameterName = formatParameterName;
        }
        /// <summary>
        /// Gets the name of the format string parameter.
        /// </summary>
        public string FormatParameterName { get; private set; }
    }
}
