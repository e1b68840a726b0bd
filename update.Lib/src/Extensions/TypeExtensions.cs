/*
 * Reflection helpers that describe types and members and build fast getters and setters. Most
 * accessors are compiled from expression trees, taking the instance as object or as a typed or
 * by-ref parameter. CreateByRefSetter for MemberInfo instead emits IL into a DynamicMethod that
 * skips visibility checks and writes boxed structs back. Each call compiles a new delegate, so
 * reusing the result avoids repeated compilation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;

namespace update.Lib.Extensions
{
	public static class TypeExtensions
	{
		/// <summary>
		/// Parameter types (ref object, object) of the DynamicMethod built in CreateByRefSetter for
		/// MemberInfo; these form the signature that CreateDelegate must match.
		/// </summary>
		private readonly static Type[] _referenceSetterParamTypes = new[] { typeof(object).MakeByRefType(), typeof(object) };
		public static object GetDefaultValue(this Type type)
		{
			// Activator.CreateInstance of a value type yields its zeroed default, such as 0 for
			// int; reference types get null.
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}
		public static IEnumerable<T> AllAttributes<T>(this MemberInfo type) where T : Attribute
		{
			// Every returned element is already of type T, so the as-cast never gives null.
			var attributes = type.GetCustomAttributes(typeof(T), true);
			foreach (var attribute in attributes)
			{
				yield return attribute as T;
			}
		}
		public static bool IsDictionary(this Type type)
		{
			// Makes three checks: the non-generic IDictionary, the IDictionary<,> interface itself
			// (an interface's GetInterfaces does not list itself), and any implemented
			// IDictionary<,>.
			if (typeof(IDictionary).IsAssignableFrom(type))
			{
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IDictionary<,>))
			{
				return true;
			}
			return type.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>));
		}
		public static Type GetMemberType(this MemberInfo mi)
		{
			if (mi is FieldInfo)
			{
				return ((FieldInfo)mi).FieldType;
			}
			var propertyInfo = mi as PropertyInfo;
			if (propertyInfo != null)
			{
				return propertyInfo.PropertyType;
			}
			var eventInfo = mi as EventInfo;
			// Methods, constructors and other members give null.
			return eventInfo == null ? null : eventInfo.EventHandlerType;
		}

		public static Func<T, Object> CreateGetter<T>(this PropertyInfo propertyInfo)
		{
			// The typed parameter must be exactly the declaring type, so a derived T is refused.
			// TypeAs to object boxes property results of value type.
			if (typeof(T) != propertyInfo.DeclaringType)
			{
				throw new ArgumentException("Failed to create property getter! 'DeclaringType' must match the generic type <T>.", "propertyInfo");
			}

			var instance = Expression.Parameter(propertyInfo.DeclaringType, "i");
			var body = Expression.Property(instance, propertyInfo);
			var lambda = Expression.Lambda<Func<T, object>>(Expression.TypeAs(body, typeof(object)), instance);
			return lambda.Compile();
		}
		public static GetPropertyAction CreateGetter(this PropertyInfo propertyInfo)
		{
			var instance = Expression.Parameter(typeof(object), "i");
			// The object argument is cast to the declaring type when the getter runs, so a wrong
			// instance throws InvalidCastException at that point.
			var body = Expression.Property(Expression.Convert(instance, propertyInfo.DeclaringType), propertyInfo);
			var lambda = Expression.Lambda<GetPropertyAction>(Expression.TypeAs(body, typeof(object)), instance);
			return lambda.Compile();
		}
		public static GetPropertyAction CreateGetter(this FieldInfo fieldInfo)
		{
			var instance = Expression.Parameter(typeof(object), "i");
			var body = Expression.Field(Expression.Convert(instance, fieldInfo.DeclaringType), fieldInfo);
			var lambda = Expression.Lambda<GetPropertyAction>(Expression.TypeAs(body, typeof(object)), instance);
			return lambda.Compile();
		}

		public static Action<T, object> CreateSetter<T>(this PropertyInfo propertyInfo)
		{
			if (typeof(T) != propertyInfo.DeclaringType)
			{
				throw new ArgumentException("Failed to create property setter! 'DeclaringType' must match the generic type <T>.", "propertyInfo");
			}

			// Sadly dynamic methods don't support private members.
			var instance = Expression.Parameter(propertyInfo.DeclaringType, "i");
			var argument = Expression.Parameter(typeof(object), "a");

			// GetSetMethod() returns only a public setter, and a property without one makes
			// Expression.Call throw here.
			var setterCall = Expression.Call(
				instance,
				propertyInfo.GetSetMethod(),
				Expression.Convert(argument, propertyInfo.PropertyType));

			return Expression.Lambda<Action<T, object>>(setterCall, instance, argument).Compile();
		}
		public static SetPropertyAction CreateSetter(this PropertyInfo propertyInfo)
		{
			// Value types are refused because converting the object parameter unboxes a copy, so
			// the assignment would not reach the caller's boxed instance.
			if (propertyInfo.DeclaringType.IsValueType)
			{
				throw new NotSupportedException("'CreateSetter' is not supported for value types!");
			}

			// Sadly dynamic methods don't support private members.
			var instanceParameter = Expression.Parameter(typeof(object), "i");
			var instanceExpression = Expression.Convert(instanceParameter, propertyInfo.DeclaringType);
			var valueParameter = Expression.Parameter(typeof(object), "a");

			var setterCall = Expression.Call(
				instanceExpression,
				propertyInfo.GetSetMethod(),
				Expression.Convert(valueParameter, propertyInfo.PropertyType));

			var lambda = Expression.Lambda<SetPropertyAction>(
				setterCall,
				instanceParameter,
				valueParameter);

			return lambda.Compile();
		}
		public static SetPropertyAction CreateSetter(this FieldInfo fieldInfo)
		{
			if (fieldInfo.DeclaringType.IsValueType)
			{
				throw new NotSupportedException("'CreateSetter' is not supported for value types!");
			}

			// Sadly dynamic methods don't support private members.
			var instanceParameter = Expression.Parameter(typeof(object), "instance");
			var instanceExpression = Expression.Convert(instanceParameter, fieldInfo.DeclaringType);
			var valueParameter = Expression.Parameter(typeof(object), "value");

			var assignment = Expression.Assign(Expression.Field(instanceExpression, fieldInfo), Expression.Convert(valueParameter, fieldInfo.FieldType));
			var lambda = Expression.Lambda<SetPropertyAction>(assignment, instanceParameter, valueParameter);

			return lambda.Compile();
		}
		public static ByRefSetPropertyAction<T> CreateByRefSetter<T>(this FieldInfo fieldInfo)
		{
			// Sadly dynamic methods don't support private members.
			var instanceParameter = Expression.Parameter(typeof(T).MakeByRefType(), "instance");
			// Taking the instance as ref T lets the assignment reach the caller's variable, so
			// structs can be set too.
			var instanceExpression = instanceParameter;
			var valueParameter = Expression.Parameter(typeof(object), "value");

			var assignment = Expression.Assign(Expression.Field(instanceExpression, fieldInfo), Expression.Convert(valueParameter, fieldInfo.FieldType));
			var lambda = Expression.Lambda<ByRefSetPropertyAction<T>>(assignment, instanceParameter, valueParameter);

			return lambda.Compile();
		}
		public static ByRefSetPropertyAction<T> CreateByRefSetter<T>(this PropertyInfo propertyInfo)
		{
			// Sadly dynamic methods don't support private members.
			var instanceParameter = Expression.Parameter(typeof(T).MakeByRefType(), "instance");
			var instanceExpression = instanceParameter;
			var valueParameter = Expression.Parameter(typeof(object), "value");

			var assignment = Expression.Call(
				instanceExpression,
				propertyInfo.GetSetMethod(),
				Expression.Convert(valueParameter, propertyInfo.PropertyType));
			var lambda = Expression.Lambda<ByRefSetPropertyAction<T>>(assignment, instanceParameter, valueParameter);

			return lambda.Compile();
		}
		public static ByRefSetPropertyAction CreateByRefSetter(this MemberInfo memberInfo)
		{
			Type memberType;
			var property = memberInfo as PropertyInfo;
			var field = memberInfo as FieldInfo;
			if (property != null)
			{
				memberType = property.PropertyType;
			}
			else if (field != null)
			{
				memberType = field.FieldType;
			}
			else
			{
				throw new NotSupportedException("Can only create set methods for properties and fields.");
			}
			// Passing true skips visibility checks, and the ReflectedType's module hosts the
			// method. This lets the IL below touch non-public fields and the setters found by
			// GetSetMethod(true).
			var dymMethod = new DynamicMethod(string.Empty, typeof(void), _referenceSetterParamTypes, memberInfo.ReflectedType.Module, true);
			var il = dymMethod.GetILGenerator();
			il.Emit(OpCodes.Ldarg_0);
			// Loads the object held in the caller's ref argument.
			il.Emit(OpCodes.Ldind_Ref);
			if (memberInfo.DeclaringType.IsValueType)
			{
				il.DeclareLocal(memberInfo.DeclaringType.MakeByRefType());
				// For a struct, Unbox yields a managed pointer into the box, which is kept in
				// local 0 so it can be reused after the member is set.
				il.Emit(OpCodes.Unbox, memberInfo.DeclaringType);
				il.Emit(OpCodes.Stloc_0);
				il.Emit(OpCodes.Ldloc_0);
			}
			il.Emit(OpCodes.Ldarg_1);
			if (memberType.IsValueType)
			{
				// Members of value type are unboxed from the object argument; values of reference
				// type are passed on as they are.
				il.Emit(OpCodes.Unbox_Any, memberType);
			}
			if (property != null)
			{
				il.Emit(OpCodes.Callvirt, property.GetSetMethod(true));
			}
			else
			{
				il.Emit(OpCodes.Stfld, field);
			}
			if (memberInfo.DeclaringType.IsValueType)
			{
				il.Emit(OpCodes.Ldarg_0);
				il.Emit(OpCodes.Ldloc_0);
				// Copies the updated struct out, boxes it afresh and stores the new box through
				// the ref argument, so the caller's variable holds a new box with the change.
				il.Emit(OpCodes.Ldobj, memberInfo.DeclaringType);
				il.Emit(OpCodes.Box, memberInfo.DeclaringType);
				il.Emit(OpCodes.Stind_Ref);
			}
			il.Emit(OpCodes.Ret);
			return (ByRefSetPropertyAction)dymMethod.CreateDelegate(typeof(ByRefSetPropertyAction));
		}
	}
}
