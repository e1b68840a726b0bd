/*
 * Describes a channel for clients by reflecting over an instance created through the registered
 * IChannelFactory. The private builder walks the channel type's public methods, records each
 * method's non-built-in parameters and return type as type-name strings, and registers each
 * referenced enum or class type once in a dictionary shared with the result's Types. Registration
 * recurses through generic arguments, array elements and properties, so one call to Create yields
 * the whole reachable type graph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Base.Channels.Metadata
{
	/// <summary>
	/// Channel metadata
	/// </summary>
	public class ChannelMetadata
	{
		/// <summary>
		/// Initialize ChannelMetadata
		/// </summary>
		public ChannelMetadata()
		{
			Methods = new List<ChannelMethodMetadata>();
		}

		/// <summary>
		/// Channel name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Type name
		/// </summary>
		public string TypeName { get; set; }

		/// <summary>
		/// Channel methods
		/// </summary>
		public IList<ChannelMethodMetadata> Methods { get; set; }

		/// <summary>
		/// Mapped types
		/// </summary>
		public IDictionary<string, ChannelTypeMetadata> Types { get; set; }

		/// <summary>
		/// Create channel metadata using channel name
		/// </summary>
		/// <param name="services">Service locator</param>
		/// <param name="channelName">Channel namespace</param>
		/// <returns></returns>
		public static ChannelMetadata Create(IServiceLocator services, string channelName)
		{
			var builder = new ChannelMetadataBuilder(services, channelName);

			return builder.Execute();
		}

		#region types

		class ChannelMetadataBuilder
		{
			readonly IServiceLocator _services;
			readonly string _channelName;
			/// <summary>
			/// Handed out as the returned metadata's Types; keyed ordinally by ToTargetType names,
			/// so each type is described once however often it is referenced.
			/// </summary>
			readonly IDictionary<string, ChannelTypeMetadata> _types = new Dictionary<string, ChannelTypeMetadata>(StringComparer.Ordinal);

			public ChannelMetadataBuilder(IServiceLocator services, string channelName)
			{
				_services = services;
				_channelName = channelName;
			}

			public ChannelMetadata Execute()
			{
				var ch = _services.Get<IChannelFactory>().CreateInstance(_services, _channelName);
				var type = ch.GetType();

				var metadata = new ChannelMetadata
				{
					Name = _channelName,
					TypeName = type.FullName,
					Types = _types
				};

				// Only public methods are listed, including inherited ones; members declared on
				// object, property accessors and generic methods are filtered out by IsChannelMethod.
				foreach (var method in type.GetMethods())
				{
					if (!IsChannelMethod(method))
						continue;

					var mm = CreateMethodMetadata(method);

					metadata.Methods.Add(mm);
				}

				return metadata;
			}

			ChannelMethodMetadata CreateMethodMetadata(MethodInfo method)
			{
				var parameters = new List<ChannelMethodParameterMetadata>();

				foreach (var parameter in method.GetParameters())
				{
					if (ChannelEndpoint.IsBuiltInParameter(parameter.Name))
						continue;

					parameters.Add(CreateParameterMetadata(parameter));
				}

				var ret = method.ReturnType;
				// A void method is reported with a null ReturnType and registers nothing.
				if (ret == typeof(void))
					ret = null;

				AssertType(ret);

				return new ChannelMethodMetadata
				{
					Name = method.Name,
					Parameters = parameters,
					ReturnType = ret != null ? ToTargetType(ret) : null
				};
			}

			ChannelMethodParameterMetadata CreateParameterMetadata(ParameterInfo parameter)
			{
				var type = parameter.ParameterType;
				AssertType(type);

				var pm = new ChannelMethodParameterMetadata
				{
					Name = parameter.Name,
					TypeName = ToTargetType(type)
				};

				return pm;
			}

			void AssertType(Type type)
			{
				if (type == null)
					return;

				if (IsPrimitive(type))
					return;

				// Arrays of primitives or strings need no entry; other arrays fall through and
				// register their element type.
				if (type.IsArray)
				{
					if (type.HasElementType)
					{
						if (IsPrimitive(type.GetElementType()))
							return;
					}
				}

				// Generic types themselves are never registered, only their arguments: List<Order>
				// registers Order, and Dictionary<string, Order> registers Order after string is
				// skipped.
				if (type.IsGenericType)
				{
					foreach (var genericType in type.GetGenericArguments())
					{
						AssertType(genericType);
					}

					return;
				}

				type = GetTargetType(type);
				var typeName = ToTargetType(type);

				// Already-seen names stop here, which ends recursion on repeated types.
				if (_types.ContainsKey(typeName))
					return;

				// Enums are described only by their member names, without numeric values.
				if (type.IsEnum)
				{
					var enumMeta = new ChannelEnumMetadata
					{
						Name = typeName,
						Values = Enum.GetNames(type)
					};

					_types[typeName] = enumMeta;
					return;
				}
				else
				{
					var meta = new ChannelClassMetadata
					{
						Name = typeName
					};
					// Stored before its properties are walked, so a class whose property refers
					// back to itself finds its own name and recursion stops.
					_types[typeName] = meta;

					var properties = new List<ChannelPropertyMetadata>();

					foreach (var property in type.GetProperties())
					{
						// mark properties with VolatileAttribute to prevent its export
						var attrs = property.GetCustomAttributes<VolatileAttribute>();
						if (attrs.Any() || property.IsSpecialName)
							continue;

						properties.Add(CreatePropertyMetadata(property));
					}

					meta.Properties = properties;
					return;
				}
			}

			ChannelPropertyMetadata CreatePropertyMetadata(PropertyInfo property)
			{
				var type = property.PropertyType;
				AssertType(type);

				var pm = new ChannelPropertyMetadata
				{
					Name = property.Name,
					TypeName = ToTargetType(type)
				};
				
				return pm;
			}

			/// <summary>
			/// Maps a collection to the type its items carry: the dictionary value type, the first
			/// generic argument of an enumerable, or the array element type.
			/// </summary>
			static Type GetTargetType(Type type)
			{
				if (type == null)
					return null;

				if (type.IsGenericType)
				{
					if (type.IsDictionary())
						return type.GetGenericArguments()[1];

					if (typeof(System.Collections.IEnumerable).IsAssignableFrom(type))
						return type.GetGenericArguments()[0];
				}

				if (type.IsArray)
					if (type.HasElementType)
						return type.GetElementType();

				return type;
			}

			static bool IsPrimitive(Type type)
			{
				return type != null &&
					(type.IsPrimitive ||
					 type == typeof(string));
			}

			static string ToTargetType(Type type)
			{
				// Examples: List<Order> becomes "Ns.Order[]", a dictionary accepted by
				// IsDictionary with Order values becomes "Ns.Order{}", List<List<int>> becomes
				// "System.Int32[][]", and int[] becomes "System.Int32[]".
				if (type.IsGenericType)
				{
					if (type.IsDictionary())
						return ToTargetType(type.GetGenericArguments()[1]) + "{}";

					if (typeof(System.Collections.IEnumerable).IsAssignableFrom(type))
						return ToTargetType(type.GetGenericArguments()[0]) + "[]";
				}

				if (type.IsArray)
					if (type.HasElementType)
						return type.GetElementType().FullName + "[]";

				return type.FullName;
			}

			static bool IsChannelMethod(MethodBase method)
			{
				// IsSpecialName also drops event accessors and operator methods, not only property
				// accessors.
				if (method.IsSpecialName || method.IsGenericMethodDefinition)
					return false;

				if (method.DeclaringType == typeof(object))
					return false;

				return true;
			}
		}


		#endregion
	}
}
