using System;

namespace update.Lib.Contracts {
    /// <summary>
    /// Marks a class that the service factory registers when it scans an assembly.
    /// The id is <see cref="Name"/>, else <see cref="Contract"/>, else the class; the scope defaults to the root scope.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class ExportAttribute : Attribute {
        public ExportAttribute() {
        }
        public ExportAttribute(Type contract) {
            Contract = contract;
        }
        public ExportAttribute(string name) {
            Name = name;
        }
        /// <summary>Gets the contract type the class is registered for.</summary>
        public Type Contract { get; private set; }
        /// <summary>Gets or sets the service name.</summary>
        public string Name { get; set; }
        /// <summary>Gets or sets the service scope, e.g. "update/Session/CrmBase" or "$transient".</summary>
        public string Scope { get; set; }
    }

    /// <summary>
    /// The special export scopes.
    /// </summary>
    public static class ExportScope {
        /// <summary>A new instance on every request.</summary>
        public const string Transient = "$transient";
        /// <summary>One instance per container.</summary>
        public const string Local = "$local";
    }

    /// <summary>
    /// Marks a property that the container sets when it composes the instance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ImportAttribute : Attribute {
        public ImportAttribute() {
        }
        public ImportAttribute(string name) {
            ServiceId = name;
        }
        public ImportAttribute(Type type) {
            ServiceId = type;
        }
        /// <summary>Gets the imported service id; empty means the property type.</summary>
        public Services.ServiceId ServiceId { get; private set; }
    }
}
