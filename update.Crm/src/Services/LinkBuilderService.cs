namespace update.Crm.Services {
    #region Imports

    using System;
    using System.Collections.Concurrent;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using Contracts;
    using Contracts.Links;
    using Contracts.Services;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using BusinessObjects;
    using Extensions;

    #endregion

    [Export(typeof(ILinkBuildersService), Scope = @"update/Application/CrmBase")]
    internal class LinkBuilderService : ILinkBuildersService, IInitAndDisposableService {
        #region Fields

        private bool _isDisposed;

        /// <summary>
        /// Entries match by Key.Equals, which needs an exact, case-sensitive match on both
        /// InfoAreaId and LinkName. A null InfoAreaId marks a builder meant for that link name in
        /// any info area.
        /// </summary>
        private ConcurrentDictionary<Key, ILinkBuilder> _linkBuilders = new ConcurrentDictionary<Key, ILinkBuilder>();
        private IServiceLocator _services;
        /// <summary>
        /// Captures the first "$" followed by letters or underscores. In "x$Owner_2" the match is
        /// "$Owner_", including the dollar sign and without the digit.
        /// </summary>
        private static readonly Regex _rexLinkName = new Regex(@"(\$[a-zA-Z_]+)", RegexOptions.Singleline);

        #endregion

        #region Public Interface

        public void Init(IServiceLocator services) {
            this._services = services;
        }

        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public T Get<T>(IBusinessObjectLink link) where T : class, ILinkBuilder {
            var result = this.TryGet<T>(link);
            if (result == null) {
                throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, "No link builder could be found for link {0}.", link));
            }
            return result;
        }

        public T TryGet<T>(IBusinessObjectLink link) where T : class, ILinkBuilder {
            if (link == null) {
                throw new ArgumentNullException("link");
            }

            var linkBuilder = this.TryGetLinkBuilder(link, typeof(T)) as T;
            // The Parent chain is asked only when this service finds nothing of type T, and it may
            // in turn ask its own parent.
            if (linkBuilder == null && this.Parent != null) {
                return this.Parent.TryGet<T>(link);
            }
            return linkBuilder;
        }

        public void RegisterLinkBuilder(string linkName, ILinkBuilder linkBuilder) {
            var key = new Key { LinkName = linkName };

            // Registering again under the same name and info area replaces the earlier builder.
            this._linkBuilders.AddOrUpdate(key, linkBuilder, (keyIn, oldValue) => linkBuilder);
        }

        public void RegisterLinkBuilder(string linkName, string infoAreaId, ILinkBuilder linkBuilder) {
            var key = new Key { LinkName = linkName, InfoAreaId = infoAreaId };

            this._linkBuilders.AddOrUpdate(key, linkBuilder, (keyIn, oldValue) => linkBuilder);
        }

        /// <summary>
        /// Removes only the entry without an info area; entries registered for specific info areas
        /// under the same name stay.
        /// </summary>
        public void UnregisterLinkBuilder(string linkName) {
            var key = new Key { LinkName = linkName };

            ILinkBuilder lb;
            this._linkBuilders.TryRemove(key, out lb);
        }

        public void UnregisterLinkBuilder(string linkName, string infoAreaId) {
            var key = new Key { LinkName = linkName, InfoAreaId = infoAreaId };

            ILinkBuilder lb;
            this._linkBuilders.TryRemove(key, out lb);
        }

        /// <summary>
        /// You can specify a fallback for not found link builders. This 
        /// fallback will be asked
        /// </summary>
        public ILinkBuildersService Parent { get; set; }

        /// <summary>
        /// Throws ArgumentException when LinkName is null or holds no "$" token that the pattern
        /// matches.
        /// </summary>
        public static string ParseLinkName(IBusinessObjectLink link) {
            var linkName = link.LinkName;
            if (linkName == null) {
                throw new ArgumentException(@"Property 'LinkName' must not be null.", "link");
            }

            var result = TryParseLinkName(linkName);
            if (result == null) {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid link name '{0}'.", linkName));
            }
            return result;
        }

        public static string TryParseLinkName(string linkName) {
            if (linkName == null) {
                return null;
            }

            var match = _rexLinkName.Match(linkName);
            if (match.Success) {
                return match.Groups[1].Value;
            }
            return null;
        }

        #endregion


        #region Implementation Details

        protected virtual void Dispose(bool isDisposing) {
            if (this._isDisposed || !isDisposing) {
                return;
            }
            if (this._linkBuilders != null) {
                this._linkBuilders.Clear();
                this._linkBuilders = null;
            }
            this._isDisposed = true;
        }

        private ILinkBuilder TryGetLinkBuilder(IBusinessObjectLink link, Type type) {
            var linkName = ParseLinkName(link);
            ILinkBuilder linkBuilder;

            var key = new Key { LinkName = linkName, InfoAreaId = link.Uid.InfoAreaId };

            // step 1: bestimmte oder normale
            var hasLinkBuilder = this._linkBuilders.TryGetValue(key, out linkBuilder);

            // IsInstanceOfType(null) is false, so a missing entry also leaves linkBuilder null
            // here.
            if (type != null && !type.IsInstanceOfType(linkBuilder)) {
                linkBuilder = null;
            }

            if (linkBuilder != null) {
                return linkBuilder;
            }

            // step 2: generische
            if (key.InfoAreaId != null) {
                // Mutating key is harmless here because it is a fresh instance, never one stored
                // in the dictionary.
                key.InfoAreaId = null;
                hasLinkBuilder = this._linkBuilders.TryGetValue(key, out linkBuilder);
            }

            // A generic entry is returned only if it has the requested type, like the specific one.
            if (hasLinkBuilder && (type == null || type.IsInstanceOfType(linkBuilder))) {
                return linkBuilder;
            }

            // Restored so that steps 3 and 4 and the final registration use the record's info area
            // again.
            key.InfoAreaId = link.Uid.InfoAreaId;

            ServiceId serviceId;

            // step 3: bestimmte service?
            if (key.InfoAreaId != null) {
                // Example: info area "FI" and link name "$Parent" give the service id
                // "Link/FI/$Parent".
                serviceId = (ServiceId) String.Format(CultureInfo.CurrentCulture, @"Link/{0}/{1}", key.InfoAreaId, key.LinkName);
                linkBuilder = this._services.TryCreate(serviceId) as ILinkBuilder;

                if (type != null && !type.IsInstanceOfType(linkBuilder)) {
                    linkBuilder = null;
                }
            }

            // step 4: generische service?
            if (linkBuilder == null) {
                serviceId = (ServiceId) String.Format(CultureInfo.CurrentCulture, @"Link/*/{0}", key.LinkName);
                linkBuilder = this._services.TryCreate(serviceId) as ILinkBuilder;

                if (type != null && !type.IsInstanceOfType(linkBuilder)) {
                    linkBuilder = null;
                    key.InfoAreaId = null;
                }
            }

            // A builder created by either service is registered under the record's info area, so
            // later lookups for that info area stop at step 1.
            if (linkBuilder != null) {
                this.RegisterLinkBuilder(key.LinkName, key.InfoAreaId, linkBuilder);
            }

            return linkBuilder;
        }
        #endregion



        #region Nested Link Builder

        /// <summary>
        /// Equality and hashing compare both strings exactly. CompareTo and the &lt; and &gt;
        /// operators compare case-insensitively, by LinkName first and then by InfoAreaId. The
        /// dictionary uses only equality and the hash.
        /// </summary>
        class Key : IComparable, IEquatable<Key> {
            public string InfoAreaId { get; set; }
            public string LinkName { get; set; }

            #region Equality members

            #region IComparable members

            public int CompareTo(object obj) {
                var other = obj as Key;
                // This calls the overloaded ==, so any object that is not a Key sorts before this
                // one, which gets 1.
                if (other == (Key) null) {
                    return 1;
                }

                var comparedLinkName = String.Compare(this.LinkName, other.LinkName, StringComparison.OrdinalIgnoreCase);
                if (comparedLinkName != 0) {
                    return comparedLinkName;
                }

                return String.Compare(this.InfoAreaId, other.InfoAreaId, StringComparison.OrdinalIgnoreCase);
            }

            #endregion

            #region IEquatable members

            public bool Equals(Key other) {
                if (other == null) {
                    return false;
                }
                if (ReferenceEquals(this, other)) {
                    return true;
                }
                return Equals(other.InfoAreaId, this.InfoAreaId) && Equals(other.LinkName, this.LinkName);
            }

            #endregion

            public override int GetHashCode() {
                // Multiplying by 397 before the XOR makes swapped field values hash differently,
                // and a null field counts as 0.
                return ((this.InfoAreaId != null ? this.InfoAreaId.GetHashCode() : 0)*397) ^ (this.LinkName != null ? this.LinkName.GetHashCode() : 0);
            }

            public override bool Equals(object obj) {
                if (obj == null) {
                    return false;
                }
                if (ReferenceEquals(this, obj)) {
                    return true;
                }
                // This is an exact type check, so only instances of Key itself can compare equal.
                if (obj.GetType() != typeof(Key)) {
                    return false;
                }
                return this.Equals((Key) obj);
            }

            public static bool operator ==(Key left, Key right) {
                return Equals(left, right);
            }

            public static bool operator !=(Key left, Key right) {
                return !Equals(left, right);
            }

            public static bool operator >(Key left, Key right) {
                // A null left operand is never greater and is always less, even when right is null
                // too.
                return left != (Key) null ? left.CompareTo(right) > 0 : false;
            }

            public static bool operator <(Key left, Key right) {
                return left == (Key) null ? true : left.CompareTo(right) < 0;
            }


            #endregion
        }

        #endregion
    }

}
