/*
 * Base for type surrogates, which describe a type to the serializer as a map of named property
 * surrogates. Derived classes fill SurrogateType and SurrogateProperties. Properties and
 * FindProperty read that map, so it must be set before either is used. CreateInstance returns a
 * plain object unless overridden, and FinalizeInstance returns the instance unchanged.
 */
using System.Collections.Generic;
using System.Reflection;

namespace update.Lib.Web.Json.Serialization {
    using System;

#pragma warning disable 1591
    public abstract class TypeSurrogateBase : ITypeSurrogate {
        protected Type SurrogateType;
        protected IDictionary<string, IPropertySurrogate> SurrogateProperties;

        public virtual object CreateInstance() {
            return new object();
        }

        public object FinalizeInstance(object instance) {
            return instance;
        }

        public IEnumerable<IPropertySurrogate> Properties {
            get { return SurrogateProperties.Values; }
        }

        /// <summary>
        /// Only string names are looked up; any other object, or an unknown name, gives null.
        /// </summary>
        public IPropertySurrogate FindProperty(object name) {
            var propertyName = name as string;
            if (propertyName == null) {
                return null;
            }

            IPropertySurrogate propertySurrogate;
            SurrogateProperties.TryGetValue(propertyName, out propertySurrogate);
            return propertySurrogate;
        }

        internal class PropertySurrogateBase : MemberSurrogateBase, IPropertySurrogate {
            public PropertySurrogateBase(PropertyInfo propertyInfo) : base(propertyInfo) {
                if (propertyInfo == null) {
                    throw new ArgumentNullException("propertyInfo");
                }
                PropertyInfo = propertyInfo;
            }

            protected PropertyInfo PropertyInfo { get; set; }

            public string Name {
                get { return PropertyInfo.Name; }
            }

            public Type Type {
                get { return PropertyInfo.PropertyType; }
            }

            /// <summary>
            /// True only when the property has a setter and that setter is public.
            /// GetSetMethod(true) also returns non-public setters, so their visibility can be
            /// checked.
            /// </summary>
            public bool HasSetter {
                get { return PropertyInfo.CanWrite && PropertyInfo.GetSetMethod(true).IsPublic; }
            }

            /// <summary>
            /// In this base class, SetValue does nothing and GetValue returns null for every
            /// instance.
            /// </summary>
            public virtual void SetValue(ref object instance, object value) {}
            public override object GetValue(object instance) {
                return null;
            }
        }
    }
#pragma warning restore 1591
}
