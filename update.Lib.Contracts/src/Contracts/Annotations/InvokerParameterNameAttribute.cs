using System;

namespace update.Lib.Contracts.Annotations {
    /// <summary>
    /// Marks a parameter that expects the name of a parameter of the calling method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public sealed class InvokerParameterNameAttribute : Attribute {
    }
}
