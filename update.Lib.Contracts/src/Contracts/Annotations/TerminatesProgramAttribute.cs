using System;

namespace update.Lib.Contracts.Annotations {
    /// <summary>
    /// Marks a method that terminates the program.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class TerminatesProgramAttribute : Attribute {
    }
}
