/*
 * Register maps the open generic IList<> to a factory that creates List<T> instances, so JSON
 * deserialization can build a concrete list when the target is typed as IList<T>. Unregister
 * removes the mapping.
 */
using System;
using System.Collections.Generic;
using update.Lib.Reflection;
using update.Lib.Web.Json.Serialization;

namespace update.Web.Json
{
	/// <summary>
	/// Built-in JSON deserializers.
	/// </summary>
	internal static class BuiltInJsonDeserializers
	{
		#region Public methods

		public static void Register()
		{
			JsonSerialization.InstanceCreatorFactories[typeof(IList<>)] = CreateGenericListInstance;
		}

		public static void Unregister()
		{
			JsonSerialization.InstanceCreatorFactories.Remove(typeof(IList<>));
		}

		#endregion

		#region Private methods

		private static Func<object> CreateGenericListInstance(Type type)
		{
			// For example, IList<int> gives int as the element type, which produces a creator for
			// List<int>.
			Type elementType = type.GetGenericArguments()[0];
			return ReflectionTools.BuildInstanceCreator(typeof(List<>).MakeGenericType(elementType));
		}

		#endregion
	}
}
