/*
 * Gives field and property surrogates a shared rule for leaving default values out of the JSON.
 */
namespace update.Lib.Web.Json.Serialization {
    using System;
    using System.Reflection;
    using System.Runtime.Serialization;
    using Extensions;

    internal abstract class MemberSurrogateBase {
        private readonly bool _emitDefaultValue;
        private readonly object _defaultValue;

        protected MemberSurrogateBase(FieldInfo fieldInfo) : this(fieldInfo, fieldInfo.FieldType) {}

        protected MemberSurrogateBase(PropertyInfo propertyInfo) : this(propertyInfo, propertyInfo.PropertyType) {}

        private MemberSurrogateBase(MemberInfo memberInfo, Type type) {
            var attributes = memberInfo.GetCustomAttributes(typeof (DataMemberAttribute), false);

            // Members without DataMember always emit. With DataMember(EmitDefaultValue = false),
            // the type's default is computed once here.
            _emitDefaultValue = attributes.Length == 0 || ((DataMemberAttribute) attributes[0]).EmitDefaultValue;
            if (!_emitDefaultValue) {
                _defaultValue = type.GetDefaultValue();
            }
        }

        public abstract object GetValue(object instance);

        /// <summary>
        /// Always fills value, but returns false when defaults are suppressed and the value equals
        /// the default, for example an int holding 0. Equals compares boxed values by value.
        /// </summary>
        public bool TryGetValue(object instance, out object value) {
            value = GetValue(instance);

            return _emitDefaultValue || !Equals(value, _defaultValue);
        }
    }
}
