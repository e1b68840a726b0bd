using System;

namespace update.Lib.Contracts.Web.Json {
    /// <summary>
    /// Names a type that JSON of the marked type may carry (by its alias or its name).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true, Inherited = false)]
    public sealed class JsonTypeAttribute : Attribute {
        public JsonTypeAttribute(Type type) {
            Type = type;
        }
        public Type Type { get; private set; }
        /// <summary>Gets or sets the name used in JSON instead of the type name.</summary>
        public string AliasName { get; set; }
    }
}
