using System;

namespace update.Launcher.Contracts
{
    /// <summary>
    /// Denotes an argument to the executable in <see cref="IExecutionService"/>.
    /// </summary>
    public class ExecutionArgument
    {
        /// <summary>
        /// Gets or sets the name of the argument.
        /// </summary>
        /// <remarks>
        /// If argument name is not specified, the value is used as it is, e.g.
        /// <code>Name = null, Value = "-test"</code> will create an argument
        /// that is exactly <code>-test</code>.
        /// </remarks>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value of the argument.
        /// </summary>
        public object Value { get; set; }

        #region Object

        /// <summary>
        /// Gets a string representation of the object.
        /// </summary>
        public override string ToString()
        {
            // A blank name makes the value a raw argument; a null Value throws here.
            if (String.IsNullOrWhiteSpace(Name))
            {
                return Value.ToString();
            }
            // Gives -Name "Value", for example -lang "en"; quotes inside the value are not
            // escaped.
            return String.Format(@"-{0} ""{1}""", Name, Value);
        }

        #endregion
    }
}
