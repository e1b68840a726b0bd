using System;

namespace update.Lib.Contracts.Services {
    /// <summary>
    /// Identifies a service by type or by name. The string form is the registry key.
    /// </summary>
    [Serializable]
    public struct ServiceId : IEquatable<ServiceId> {
        private Type _type;
        private string _name;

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
        /// <summary>Gets or sets the service type (null for a named service).</summary>
        public Type Type {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>Gets or sets the service name (null for a typed service); a name is the key even when a type is set.</summary>
        public string Name {
            get { return _name; }
            set { _name = value; }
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
