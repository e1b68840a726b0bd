using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;

using update.Lib.Contracts.Annotations;

#pragma warning disable 0419

namespace update.Lib.Reflection
{
    /// <summary>
    /// Reflection helpers.
    /// </summary>
    public static class ReflectionTools
    {
        /// <summary>
        /// Sets the value of a field.
        /// </summary>
        /// <param name="field"></param>
        /// <param name="instance"></param>
        /// <param name="value"></param>
        public static void SetFieldValue(FieldInfo field, object instance, object value)
        {
            // Checked here because the enum test below reads field.FieldType before SetValue would
            // report the null.
            if (field == null) throw new ArgumentNullException("field");

            var s = value as string;

            // A string aimed at an enum field is parsed by member name or numeric text,
            // case-sensitively. A string that matches neither throws ArgumentException.
            if (field.FieldType.IsEnum && s != null)
            {
                field.SetValue(instance, Enum.Parse(field.FieldType, s));
            }
            else if (value == null)
            {
                field.SetValue(instance, null);
            }
            else
            {
                // Every other non-null value is converted to the field type first, so a string
                // "42" can be assigned to an int field.
                field.SetValue(instance, ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Sets the value of a property.
        /// </summary>
        /// <param name="property"></param>
        /// <param name="instance"></param>
        /// <param name="value"></param>
        public static void SetPropertyValue(PropertyInfo property, object instance, object value)
        {
            if (property == null) throw new ArgumentNullException("property");

            var s = value as string;

            // Same rules as SetFieldValue: strings go to enums through Enum.Parse, null is passed
            // through, and everything else goes through ChangeType.
            if (property.PropertyType.IsEnum && s != null)
            {
                property.SetValue(instance, Enum.Parse(property.PropertyType, s), null);
            }
            else if (value == null)
            {
                property.SetValue(instance, null, null);
            }
            else
            {
                // The trailing null is the index argument, so only non-indexed properties can be
                // set this way.
                property.SetValue(instance, ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture), null);
            }
        }

        /// <summary>
        /// Converts a value to the destination type.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="destinationType">Type of the destination.</param>
        /// <param name="provider">The provider.</param>
        /// <returns></returns>
        public static object ChangeType(object value, Type destinationType, IFormatProvider provider)
        {
            // The TypeDescriptor converter is tried first and is given the provider when it is a
            // CultureInfo. The Convert.ChangeType fallback uses the given provider.
            var converter = TypeDescriptor.GetConverter(destinationType);

            // value must not be null, because value.GetType() is called on it. Example: a string
            // converted to int takes the converter path, since Int32Converter accepts strings.
            if (converter.CanConvertFrom(value.GetType()))
                return converter.ConvertFrom(null, provider as CultureInfo, value);

            return Convert.ChangeType(value, destinationType, provider);
        }

        /// <summary>
        /// Puts all properties of an object into a dictionary.
        /// </summary>
        /// <param name="value">The object.</param>
        /// <returns></returns>
        public static IDictionary<string, object> PropertiesToDictionary(object value)
        {
            if (value == null) return null;

            var result = new Dictionary<string, object>();

            // Public instance properties, including inherited ones, keyed by property name.
            foreach (PropertyInfo property in value.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                // Write-only properties are skipped.
                if (property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    result.Add(property.Name, property.GetValue(value, null));
                }
            }

            return result;
        }

        /// <summary>
        /// Visits all attributes in assembly.
        /// </summary>
        /// <param name="assembly"></param>
        /// <param name="action"></param>
        public static void VisitAllAttributesIn<T>(Assembly assembly, Action<T, Type> action)
            where T : Attribute
        {
            if (assembly == null) throw new ArgumentNullException("assembly");

            // GetTypes throws ReflectionTypeLoadException if any type in the assembly cannot be
            // loaded.
            Type[] types = assembly.GetTypes();

            foreach (Type type in types)
            {
                // Inheritance is off, so attributes declared only on a base class are not reported
                // for derived types.
                if (type.IsDefined(typeof(T), false))
                {
                    var attributes = (T[])type.GetCustomAttributes(typeof(T), false);
                    if (attributes.Length > 0)
                    {
                        // The action runs once per attribute instance, so a type carrying an
                        // attribute several times is visited several times.
                        foreach (T attribute in attributes)
                        {
                            action(attribute, type);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Locates the IEnumerable&lt;T&gt; interface of a type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static Type FindIEnumerable(this Type type)
        {
            // string implements IEnumerable<char> but is treated as a scalar here.
            if (type == null || type == typeof(string))
                return null;

            // Example: int[] gives IEnumerable<int>.
            if (type.IsArray)
                return typeof(IEnumerable<>).MakeGenericType(type.GetElementType());

            // Example: List<int> gives IEnumerable<int>. Dictionary<string, int> matches neither
            // argument and is resolved through its interfaces below as
            // IEnumerable<KeyValuePair<string, int>>.
            if (type.IsGenericType)
            {
                foreach (Type arg in type.GetGenericArguments())
                {
                    Type enumerableType = typeof(IEnumerable<>).MakeGenericType(arg);
                    if (enumerableType.IsAssignableFrom(type))
                    {
                        return enumerableType;
                    }
                }
            }

            // Interfaces are searched recursively in GetInterfaces order, and the first match
            // wins.
            Type[] interfaces = type.GetInterfaces();
            if (interfaces.Length > 0)
            {
                foreach (Type iface in interfaces)
                {
                    Type enumerableType = FindIEnumerable(iface);
                    if (enumerableType != null) return enumerableType;
                }
            }

            // The base-class walk stops at object.
            if (type.BaseType != null && type.BaseType != typeof(object))
            {
                return FindIEnumerable(type.BaseType);
            }

            return null;
        }

        /// <summary>
        /// The get sequence type.
        /// </summary>
        /// <param name="elementType">
        /// The element type.
        /// </param>
        /// <returns>
        /// The <see cref="Type"/>.
        /// </returns>
        public static Type GetSequenceType(Type elementType)
        {
            return typeof(IEnumerable<>).MakeGenericType(elementType);
        }

        /// <summary>
        /// The get element type.
        /// </summary>
        /// <param name="seqType">The sequence type.</param>
        /// <returns>
        /// The <see cref="Type"/>.
        /// </returns>
        public static Type GetElementType(Type seqType)
        {
            Type ienum = FindIEnumerable(seqType);

            // Non-sequences return themselves. Example: List<int> gives int, int gives int, and
            // string gives string.
            return ienum == null ? seqType : ienum.GetGenericArguments()[0];
        }

        /// <summary>
        /// Sets the properties of an object.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="properties">The properties.</param>
        public static void SetProperties([NotNull] object instance, IDictionary<string, object> properties)
        {
            if (instance == null) throw new ArgumentNullException("instance");

            Type instanceType = instance.GetType();

            // Keys with no public property of that exact name are ignored silently.
            foreach (KeyValuePair<string, object> p in properties)
            {
                PropertyInfo property = instanceType.GetProperty(p.Key);
                if (property != null)
                {
                    SetPropertyValue(property, instance, p.Value);
                }
            }
        }

        // <summary> BEGIN FUNC/EXPRESSION SECTION </summary>

        /// <summary>
        /// Builds instance creator using LINQ expression
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static Func<T> BuildInstanceCreator<T>()
        {
            // Expression.New(Type) needs a parameterless constructor and throws ArgumentException
            // otherwise. Compiling is costly, so callers should reuse the returned delegate.
            Expression<Func<T>> expr = Expression.Lambda<Func<T>>(Expression.New(typeof(T)));

            return expr.Compile();
        }

        /// <summary>
        /// Builds instance creator using LINQ expression
        /// </summary>
        /// <param name="type">The type to build creator for.</param>
        /// <returns></returns>
        public static Func<object> BuildInstanceCreator(Type type)
        {
            // TypeAs to object boxes value types, so structs work here too.
            Expression<Func<object>> expr = Expression.Lambda<Func<object>>(Expression.TypeAs(Expression.New(type), typeof(object)));

            return expr.Compile();
        }

        /// <summary>
        /// Builds instance creator using LINQ expression
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static InstanceCreator<T> BuildInstanceCreator<T>(params Type[] parameterTypes)
        {
            // GetConstructor returns null when no public constructor has exactly these parameter
            // types. The overload below then throws ArgumentNullException.
            return BuildInstanceCreator<T>(typeof(T).GetConstructor(parameterTypes));
        }

        /// <summary>
        /// Builds instance creator using LINQ expression
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="constructor">The constructor to build creator for.</param>
        /// <returns></returns>
        public static InstanceCreator<T> BuildInstanceCreator<T>([NotNull] ConstructorInfo constructor)
        {
            if (constructor == null) throw new ArgumentNullException("constructor");

            ParameterInfo[] ctorParams = constructor.GetParameters();
            ParameterExpression argsExp = Expression.Parameter(typeof(object[]), "args");
            var exprs = new Expression[ctorParams.Length];

            // Each args[i] is cast to the matching parameter type when the delegate is called. Too
            // few elements throws IndexOutOfRangeException, and extra elements are ignored. A
            // wrong type throws InvalidCastException, and null for a value-type parameter throws
            // NullReferenceException.
            for (int i = 0; i < ctorParams.Length; i++)
            {
                Expression index = Expression.Constant(i);
                Type paramType = ctorParams[i].ParameterType;
                Expression paramAccessorExp = Expression.ArrayIndex(argsExp, index);
                Expression paramCastExp = Expression.Convert(paramAccessorExp, paramType);

                exprs[i] = paramCastExp;
            }

            NewExpression newExp = Expression.New(constructor, exprs);
            // Expression.Lambda throws unless InstanceCreator<T> takes exactly one object[]
            // parameter and returns a type assignable from T.
            var lambda = (Expression<InstanceCreator<T>>)Expression.Lambda(typeof(InstanceCreator<T>), newExp, argsExp);

            return lambda.Compile();
        }

        /// <summary>
        /// The build instance creator.
        /// </summary>
        /// <param name="constructor">
        /// The constructor.
        /// </param>
        /// <returns>
        /// The <see cref="InstanceCreator"/>.
        /// </returns>
        public static InstanceCreator BuildInstanceCreator(ConstructorInfo constructor)
        {
            ParameterInfo[] ctorParams = constructor.GetParameters();
            ParameterExpression argsExp = Expression.Parameter(typeof(object[]), "args");
            var exprs = new Expression[ctorParams.Length];

            for (int i = 0; i < ctorParams.Length; i++)
            {
                Expression index = Expression.Constant(i);
                Type paramType = ctorParams[i].ParameterType;
                Expression paramAccessorExp = Expression.ArrayIndex(argsExp, index);
                Expression paramCastExp = Expression.Convert(paramAccessorExp, paramType);

                exprs[i] = paramCastExp;
            }

            NewExpression newExp = Expression.New(constructor, exprs);
            // Same argument mapping as the generic overload, but the result is typed through the
            // non-generic InstanceCreator delegate.
            var lambda = (Expression<InstanceCreator>)Expression.Lambda(typeof(InstanceCreator), newExp, argsExp);

            return lambda.Compile();
        }

        // <summary> END FUNC/EXPRESSION SECTION </summary>
    }
}
