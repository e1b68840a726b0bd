using System;

namespace update.Lib.Contracts.Annotations {
    /// <summary>
    /// Marks a method as an assertion method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class AssertionMethodAttribute : Attribute {
    }
}
