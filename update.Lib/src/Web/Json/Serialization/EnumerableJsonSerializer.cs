/*
 * Writes any IEnumerable as a JSON array and serializes each item through the context. Each item
 * is given an item type worked out from the declared collection type, so nested serializers can
 * compare it with the item's runtime type. When no single item type can be found, null is passed
 * instead.
 */
namespace update.Lib.Web.Json.Serialization {
    using System;
    using System.Collections;
    using System.Collections.Generic;

    internal class EnumerableJsonSerializer : IJsonTypeSerializer {
        public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value) {
            Type declaredItemType = null;
            var type = context.DeclaredType;
            if (type != null) {
                // Arrays give the element type directly; for example, string[] gives string.
                if (type.IsArray) {
                    declaredItemType = type.GetElementType();
                }
                else {
                    Type genericArgumentType;
                    // The declared type may itself be IEnumerable<T>; otherwise its interfaces are
                    // searched.
                    if (TryGetGeneric(type, out genericArgumentType)) {
                        declaredItemType = genericArgumentType;                        
                    }
                    else {
                        var interfaceTypes = type.GetInterfaces();
                        // Among several IEnumerable<T> interfaces, the most derived T wins: with
                        // IEnumerable<object> and IEnumerable<string>, string is kept whichever
                        // comes first. Two unrelated arguments reset the item type to null and end
                        // the search.
                        foreach (var interfaceType in interfaceTypes) {
                            if (TryGetGeneric(interfaceType, out genericArgumentType)) {
                                if (declaredItemType == null) {
                                    declaredItemType = genericArgumentType;
                                }
                                else if (declaredItemType.IsAssignableFrom(genericArgumentType)) {
                                    // Derived item type of type found.
                                    declaredItemType = genericArgumentType;
                                }
                                else if (!genericArgumentType.IsAssignableFrom(declaredItemType)) {
                                    // Generic arguments are not covariant/conjugative.
                                    declaredItemType = null;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            var enumerable = (IEnumerable) value;
            writer.WriteArrayStart();
            foreach (var item in enumerable) {
                context.Serialize(item, declaredItemType);
            }
            writer.WriteArrayEnd();
        }

        /// <summary>
        /// True only for a constructed IEnumerable&lt;T&gt; itself, not for types that merely
        /// implement it; genericType is then T.
        /// </summary>
        private static bool TryGetGeneric(Type type, out Type genericType) {
            var isEnumerable = type.IsGenericType && type.GetGenericTypeDefinition() == typeof (IEnumerable<>);
            genericType = isEnumerable ? type.GetGenericArguments()[0] : null;
            return isEnumerable;
        }
    }
}
