using System;
using System.Collections.Generic;
using System.ComponentModel;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Crm.Contracts;
using update.Lib.Contracts.Services;
using update.Crm.Extensions;
using update.Lib.Extensions;

namespace update.Crm.Catalogs
{
    /// <summary>
    /// <para>This class is internally used to store catalog values for the duration of a request.</para>
    /// </summary>
    /// <remarks>
    /// This class should only be used internally within the crm core!
    /// </remarks>
    /// <seealso cref="LocalCatalogValueCache"/>
    [EditorBrowsable(EditorBrowsableState.Never)] // hide this API!
    public sealed class CatalogValuesCache : ICatalogValuesCache
    {
        #region Nested Types

        /// <summary>
        /// Identifies one cached value collection by catalog, parent value and language. Both
        /// equality and ordering are defined because the cache may be either a Dictionary or a
        /// SortedList.
        /// </summary>
        private sealed class CacheKey : IComparable, ICloneable, IEquatable<CacheKey>
        {
            #region Properties

            private CatalogUid Uid { get; set; }

            private string ParentValue { get; set; }

            private LanguageUid Language { get; set; }

            #endregion

            #region Constructors

            public CacheKey(CatalogUid uid, string parentValue, LanguageUid language)
            {
                Uid = uid;
                ParentValue = parentValue;
                Language = language;
            }

            #endregion

            #region Methods

            #region ICloneable

            public object Clone()
            {
                return new CacheKey(Uid, ParentValue, Language);
            }

            #endregion

            #region IComparable

            public int CompareTo(object obj)
            {
                var key = obj as CacheKey;
                // Any non-CacheKey, including null, sorts after this key.
                if ((object)key == null)
                    return -1;

                int compareTo;

                compareTo = Uid.CompareTo(key.Uid);
                if (compareTo != 0)
                    return compareTo;

                compareTo = Language.CompareTo(key.Language);
                if (compareTo != 0)
                    return compareTo;

                // A null ParentValue sorts before any string, so the lookup without a parent is a
                // distinct key from an empty parent.
                return string.CompareOrdinal(ParentValue, key.ParentValue);
            }

            #endregion

            #region IEquatable

            public bool Equals(CacheKey other)
            {
                // Check first if we have a null reference
                if ((object)other == null)
                    return false;

                // If we have two references to the same instance, we return true
                // without going on, we know that they are equal
                if (ReferenceEquals(this, other))
                    return true;

                // Language, not part of the hash order, still takes part in equality, so the same
                // catalog and parent in two languages are cached separately.
                return
                    Equals(other.Uid, Uid) &&
                    Equals(other.ParentValue, ParentValue) &&
                    Equals(other.Language, Language);
            }

            public override bool Equals(object obj)
            {
                // Check first if we have a null reference
                if (obj == null)
                    return false;

                // If we have two references to the same instance, we return true
                // without going on, we know that they are equal
                if (ReferenceEquals(this, obj))
                    return true;

                if (obj.GetType() != typeof(CacheKey))
                    return false;

                return Equals((CacheKey)obj);
            }

            /// <summary>
            /// A 397-based hash combine. An int multiply in the default unchecked context wraps
            /// around on overflow and does not throw.
            /// </summary>
            public override int GetHashCode()
            {
                // We just implement this method by doing a not not elegant but
                // very simple combination of the hash codes of our simple member
                // elements. (Dependending on the members, I will use different
                // combination techniques).
                // I know it may generate an overflow exception or a very large
                // hash code value, but that is the simpliest way and the performance
                // is good.

                return ((                          
                           Uid.GetHashCode() * 397) ^
                           (ParentValue != null ? ParentValue.GetHashCode() : 0)) * 397 ^
                       Language.GetHashCode();
            }

            /// <summary>
            /// This operator checks two references to this class for equality, using
            /// type CacheKey internally.
            /// </summary>
            /// <param name="key1">The first key</param>
            /// <param name="key2">The second key</param>
            /// <returns><b>true</b> if both references are equal or both are null, otherwise <b>false</b></returns>
            public static bool operator ==(CacheKey key1, CacheKey key2)
            {
                // At first we can ask for each value the Equals method
                // because the second operant may cause a invalid cast exception
                if ((object)key1 != null)
                    return key1.Equals(key2);

                // we are sure here, that key1 is null, but if key2 is null, too, we
                // also have to return true, so we have to test the second operand
                return (object)key2 == null;
            }

            /// <summary>
            /// This operator checks two references to this class for inequality, using
            /// type CacheKey internally.
            /// </summary>
            /// <param name="key1">The first key</param>
            /// <param name="key2">The second key</param>
            /// <returns><b>false</b> if both references are equal or both are null, otherwise <b>true</b></returns>
            public static bool operator !=(CacheKey key1, CacheKey key2)
            {
                return !(key1 == key2);
            }

            public static bool operator <(CacheKey key1, CacheKey key2)
            {
                // A null key is less than any non-null key and not less than another null key.
                if ((object)key1 != null)
                    return key1.CompareTo(key2) < 0;

                if ((object)key2 != null)
                    return true;

                return false;
            }

            public static bool operator >(CacheKey key1, CacheKey key2)
            {
                // A null key is never greater, matching the ordering used by operator <.
                return (object)key1 != null && (key1.CompareTo(key2) > 0);
            }

            #endregion

            #endregion
        }

        #endregion
        #region Fields

        private readonly IServiceLocator _services;
        private readonly ICatalogsService _catalogs;

        private IDictionary<CacheKey, ICatalogValueCollection> _catalogValues;
        private CacheKey _keyLast;
        private ICatalogValueCollection _lastValues;

        #endregion

        #region Constructors

        public CatalogValuesCache([NotNull] IServiceLocator services)
        {
            if (services == null)
                throw new ArgumentNullException("services");

            _services = services;

            // The catalogs service is resolved once here; the license service is resolved later,
            // on first GetValues.
            _catalogs = _services.Get<ICatalogsService>();
        }

        #endregion

        #region Methods

        public ICatalogValue ValueFromCode(IBusinessObject bo, int fieldId, int code)
        {
            ICatalogValueCollection values = GetValues(bo, fieldId);
            if (values == null)
                return null;

            ICatalogValue catalogValue;
            values.TryFromCode(code, out catalogValue);
            return catalogValue;
        }

        public ICatalogValue ValueFromExternalKey(IBusinessObject bo, int fieldId, string externalKey)
        {
            ICatalogValueCollection values = GetValues(bo, fieldId);
            if (values == null)
                return null;

            ICatalogValue catalogValue;
            values.TryFromExternalKey(externalKey, out catalogValue);
            return catalogValue;
        }

        public ICatalogValue ValueFromText(IBusinessObject bo, int fieldId, string text)
        {
            ICatalogValueCollection values = GetValues(bo, fieldId);
            if (values == null)
                return null;

            ICatalogValue catalogValue;
            values.TryFromText(text, out catalogValue);
            return catalogValue;
        }

        public ICatalogValue ValueFromCode(CatalogUid uid, int code, string parentValue = null)
        {
            ICatalogValueCollection values = GetValues(uid, parentValue);
            if (values == null) return null;

            ICatalogValue catalogValue;
            values.TryFromCode(code, out catalogValue);
            return catalogValue;
        }

        public ICatalogValue ValueFromExternalKey(CatalogUid uid, string externalKey, string parentValue = null)
        {
            ICatalogValueCollection values = GetValues(uid, parentValue);
            if (values == null)
                return null;

            ICatalogValue catalogValue;
            values.TryFromExternalKey(externalKey, out catalogValue);
            return catalogValue;
        }

        public ICatalogValue ValueFromText(CatalogUid uid, string text, string parentValue = null)
        {
            ICatalogValueCollection values = GetValues(uid, parentValue);
            if (values == null)
                return null;

            ICatalogValue catalogValue;
            values.TryFromText(text, out catalogValue);
            return catalogValue;
        }

        public ICatalogValueCollection GetValues(IBusinessObject bo, int fieldId)
        {
            if (bo == null) throw new ArgumentNullException("bo");

            string parentValue = null;
            // The parent value is read from the business object itself, so dependent catalogs are
            // cached per parent value.
            IFieldSchema fieldSchema = bo.InfoArea.Schema[fieldId];
            // for catalog fields, check if parent catalog is set and look up parent value
            if (fieldSchema.HasParentCatalog())
            {
                parentValue = bo.Get(fieldSchema.CatalogParentFieldId);
                // With UidList encoding the parent is prefixed with "#". For example, parent "12"
                // becomes key part "#12", so it is cached separately from the same parent in other
                // encodings.
                if (!string.IsNullOrEmpty(parentValue) && bo.CatalogValueEncoding == CatalogValueEncoding.UidList)
                    parentValue = "#" + parentValue;
            }

            CatalogUid uid = CatalogUid.From(fieldSchema);

            return GetValues(uid, parentValue);
        }

        public ICatalogValueCollection GetValues(IBusinessObject bo, int fieldId, LanguageUid language)
        {
            if (bo == null) throw new ArgumentNullException("bo");

            string parentValue = null;
            IFieldSchema fieldSchema = bo.InfoArea.Schema[fieldId];
            // for catalog fields, check if parent catalog is set and look up parent value
            if (fieldSchema.HasParentCatalog())
            {
                parentValue = bo.Get(fieldSchema.CatalogParentFieldId);
                // Same parent lookup as the overload without a language. The two must stay in
                // step, or the two paths would use different cache keys.
                if (!string.IsNullOrEmpty(parentValue) && bo.CatalogValueEncoding == CatalogValueEncoding.UidList)
                    parentValue = "#" + parentValue;
            }

            CatalogUid uid = CatalogUid.From(fieldSchema);

            return GetValues(uid, parentValue, language);
        }

        public ICatalogValueCollection GetValues(CatalogUid uid)
        {
            return GetValues(uid, null, LanguageUid.Invalid);
        }

        public ICatalogValueCollection GetValues(CatalogUid uid, string parentValue)
        {
            return GetValues(uid, parentValue, LanguageUid.Invalid);
        }

        public ICatalogValueCollection GetValues(CatalogUid uid, LanguageUid language)
        {
            return GetValues(uid, null, language);
        }

        public ICatalogValueCollection GetValues(CatalogUid uid, string parentValue, LanguageUid language)
        {
            // The choice between Dictionary and SortedList is made once, on the first call, from
            // the license; both rely on CacheKey equality, and the SortedList also relies on its
            // ordering.
            if (_catalogValues == null)
                if (_services.Get<ILicenseService>().IsEnterpriseVersion)
                    _catalogValues = new Dictionary<CacheKey, ICatalogValueCollection>();
                else
                    _catalogValues = new SortedList<CacheKey, ICatalogValueCollection>();


            // A fresh key is built on every call; the last-key shortcut compares it by value
            // through operator ==.
            var key = new CacheKey(uid, parentValue, language);

            //We do keep the last cached catalogvalues in an extra field. 
            //This improves the performance quite heavily.
            if (Application.IsEnterpriseVersion && (_keyLast != null) && (_lastValues != null)) 
                if (_keyLast == key)
                    return _lastValues; // returned previous cached catalogvalues (very performance friendly)


            ICatalogValueCollection values;
            // A null result from the catalogs service is cached too, so a missing catalog is not
            // asked for again within this cache.
            if (!_catalogValues.TryGetValue(key, out values))
            {
                // Without a valid language the service overloads without a language are used; the
                // key still holds LanguageUid.Invalid, so these entries differ from any
                // language-specific entry.
                if (language.IsValid)
                {
                    if (parentValue != null)
                        values = _catalogs.GetValues(uid, parentValue, language);
                    else
                        values = _catalogs.GetValues(uid, language);
                    
                }
                else
                {
                    if (parentValue != null)
                        values = _catalogs.GetValues(uid, parentValue);
                    else
                        values = _catalogs.GetValues(uid);                    
                }

                _catalogValues[key] = values;
            }

            // Updated on hits as well as misses, so repeated lookups of the same catalog can
            // return without a dictionary search.
            _keyLast = key;
            _lastValues = values;

            return values;
        }

        #endregion
    }
}
