using System;

namespace update.Lib.Contracts.Services {
    /// <summary>
    /// A hierarchical service scope path such as "update/Session/CrmBase".
    /// </summary>
    /// <remarks>
    /// <para><c>a.IsMatch(b)</c> holds when a equals b or lies under b ("update/Session/CrmBase/Logout" matches
    /// "update/Session/CrmBase"). <see cref="None"/> matches every scope both ways. The session and operation scopes
    /// ("update/Session...", "update/Operation...") do not lie under the root scope alone: their services are created
    /// only in a session's or an operation's container, never in the application's.</para>
    /// <para>A path with a leading "/" is relative: it matches an absolute path that ends with it
    /// ("/Application/Designer" matches "update/Application/Designer").</para>
    /// <para>"$transient" (a new instance on every request) and "$local" (one instance per container) are special:
    /// they match only themselves and <see cref="None"/>.</para>
    /// </remarks>
    [Serializable]
    public struct ServiceScope : IEquatable<ServiceScope> {
        /// <summary>No scope; matches every scope.</summary>
        public static readonly ServiceScope None = new ServiceScope(null);
        /// <summary>The root scope, the default scope of exports.</summary>
        public static readonly ServiceScope Root = new ServiceScope("update");

        private const char Separator = '/';
        private readonly string _path;

        /// <summary>Initializes a new <see cref="ServiceScope"/> instance.</summary>
        public ServiceScope(string path) {
            _path = string.IsNullOrEmpty(path) ? null : (path.Length > 1 ? path.TrimEnd(Separator) : path);
        }

        private bool IsRelative {
            get { return _path != null && _path[0] == Separator; }
        }

        /// <summary>
        /// Returns true when this scope equals <paramref name="scope"/> or lies under it.
        /// </summary>
        public bool IsMatch(ServiceScope scope) {
            if (_path == null || scope._path == null) {
                return true;
            }
            if (IsRelative != scope.IsRelative) {
                return IsRelative ? EndsWithPath(scope._path, _path) : ContainsPath(_path, scope._path);
            }
            return string.Equals(_path, scope._path, StringComparison.Ordinal) || IsUnder(_path, scope._path);
        }

        private static bool IsUnder(string path, string parent) {
            return path.Length > parent.Length && path[parent.Length] == Separator
                && path.StartsWith(parent, StringComparison.Ordinal)
                && !(parent == RootPath && Array.Exists(ContextPaths, c => path == c || IsUnder(path, c)));
        }
        private const string RootPath = "update";
        // Sessions and operations open these scopes in their own containers.
        private static readonly string[] ContextPaths = { "update/Session", "update/Operation" };
        private static bool EndsWithPath(string path, string relative) {
            return path.EndsWith(relative, StringComparison.Ordinal);
        }
        private static bool ContainsPath(string path, string relative) {
            var index = path.IndexOf(relative, StringComparison.Ordinal);
            while (index >= 0) {
                var end = index + relative.Length;
                if (end == path.Length || path[end] == Separator) {
                    return true;
                }
                index = path.IndexOf(relative, index + 1, StringComparison.Ordinal);
            }
            return false;
        }

        public override string ToString() {
            return _path ?? string.Empty;
        }
        public bool Equals(ServiceScope other) {
            return string.Equals(_path, other._path, StringComparison.Ordinal);
        }
        public override bool Equals(object obj) {
            return obj is ServiceScope && Equals((ServiceScope)obj);
        }
        public override int GetHashCode() {
            return _path == null ? 0 : _path.GetHashCode();
        }
        public static bool operator ==(ServiceScope left, ServiceScope right) {
            return left.Equals(right);
        }
        public static bool operator !=(ServiceScope left, ServiceScope right) {
            return !left.Equals(right);
        }
        /// <summary>Appends a sub path: <c>"update/Session" + "/Logout"</c> is "update/Session/Logout".</summary>
        public static ServiceScope operator +(ServiceScope scope, string path) {
            if (string.IsNullOrEmpty(path)) {
                return scope;
            }
            return new ServiceScope((scope._path ?? string.Empty).TrimEnd(Separator) + Separator + path.TrimStart(Separator));
        }
        public static implicit operator ServiceScope(string path) {
            return new ServiceScope(path);
        }
        public static implicit operator ServiceScope(Type type) {
            return new ServiceScope(type == null ? null : type.FullName);
        }
    }
}
