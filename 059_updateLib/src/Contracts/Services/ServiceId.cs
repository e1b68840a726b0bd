using System;

namespace update.Lib.Contracts.Services {
    /// <summary>
    /// Identifies a service by type or by name. The string form is the registry key.
    /// </summary>
    [Serializable]
    public struct ServiceId : IEquatable<ServiceId> {
        private readonly Type _type;
        private readonly string _name;

        /// <summary>Initializes a new <see cref="ServiceId"/> for a type.</summary>
        public ServiceId(Type type) {
            _type = type;
            _name = null;
        }
        /// <summary>Initializes a new <see cref="ServiceId"/> for a name.</summary>
        public ServiceId(string name) {
            _type = null;
            _name = name;
        }
        /// <summary>Gets the service type (null for a named service).</summary>
        public Type Type {
            get { return _type; }
        }
        /// <summary>Gets the service name (null for a typed service).</summary>
        public string Name {
            get { return _name; }
        }
        /// <summary>Returns the registry key: the name, or the full name of the type.</summary>
        public override string ToString() {
            return _name ?? (_type != null ? _type.FullName : string.Empty);
        }
        public bool Equals(ServiceId other) {
            return string.Equals(ToString(), other.ToString(), StringComparison.Ordinal);
        }
        public override bool Equals(object obj) {
            return obj is ServiceId && Equals((ServiceId)obj);
        }
        public override int GetHashCode() {
            return ToString().GetHashCode();
        }
        public static bool operator ==(ServiceId left, ServiceId right) {
            return left.Equals(right);
        }
        public static bool operator !=(ServiceId left, ServiceId right) {
            return !left.Equals(right);
        }
        public static implicit operator ServiceId(Type type) {
            return new ServiceId(type);
        }
        public static implicit operator ServiceId(string name) {
            return new ServiceId(name);
        }
    }
}
