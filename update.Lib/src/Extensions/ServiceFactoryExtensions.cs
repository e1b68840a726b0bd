/*
 * Registers services with a factory, either by scanning an assembly for types marked with
 * ExportAttribute or one implementation or creator at a time, and creates typed instances from it.
 * Each scanned type gets one registration per export, keyed by the export's name or else its
 * contract, with the constructor chosen by GetConstructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

namespace update.Lib.Extensions
{
	public static class ServiceFactoryExtensions
	{
		// Types whose base types can't be loaded here (the WF4 activities on Mono) are passed over.
		private static Type[] GetLoadableTypes(Assembly assembly)
		{
			// ReflectionTypeLoadException carries the loaded types, with null in place of those
			// that failed, so dropping the nulls keeps the rest usable.
			try { return assembly.GetTypes(); }
			catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
		}

		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "False positive!")]
		public static void Register(this IServiceFactory factory, Assembly assembly, bool overwrite = true)
		{
			if (assembly == null)
			{
				throw new ArgumentNullException("assembly");
			}

			foreach (var type in GetLoadableTypes(assembly))
			{
				// Passing false means only attributes declared on the type itself count, not those
				// on its base classes.
				var exports = (ExportAttribute[])type.GetCustomAttributes(typeof(ExportAttribute), false);
				if (exports.Length == 0)
				{
					continue;
				}

				var constructor = GetConstructor(type);
				if (constructor == null)
				{
					continue;
				}

				foreach (var export in exports)
				{
					// With no contract the type registers as itself, and a scope of None falls
					// back to Root.
					var contract = export.Contract ?? type;
					var scope = ServiceTools.ToServiceScope(export.Scope);
					if (scope == ServiceScope.None)
					{
						scope = ServiceScope.Root;
					}
					ServiceFactoryRegistration registration;
					ServiceId id = export.Name != null ? (ServiceId)export.Name : (ServiceId)contract;
					// With overwrite set to false, an id that is already registered keeps its
					// existing registration.
					if (!overwrite && factory.TryGetRegistration(id, out registration))
					{
						continue;
					}
					factory.Register(new ServiceFactoryRegistration
										 {
											 Id = id,
											 Constructor = constructor,
											 Scope = scope
										 });
				}
			}
		}
		public static T CreateInstance<T>(this IFactory<ServiceId> factory)
			where T : class
		{
			return (T)factory.CreateInstance(typeof(T), new object[0]);
		}
		public static T CreateInstance<T>(this IFactory<ServiceId> factory, params object[] args)
			where T : class
		{
			return (T)factory.CreateInstance(typeof(T), args);
		}
		public static void Register(this IFactoryRegistry<ServiceId> factory, Type implementation)
		{
			factory.Register(new ServiceFactoryRegistration
			{
				Id = implementation,
				Constructor = GetConstructor(implementation)
			});
		}
		public static void Register(this IFactoryRegistry<ServiceId> factory, ServiceId id, Type implementation)
		{
			factory.Register(new ServiceFactoryRegistration
			{
				Id = id,
				Constructor = GetConstructor(implementation)
			});
		}
		public static void Register(this IFactoryRegistry<ServiceId> factory, ServiceId id, Type implementation, ServiceScope scope)
		{
			factory.Register(new ServiceFactoryRegistration
			{
				Id = id,
				Constructor = GetConstructor(implementation),
				Scope = scope
			});
		}
		public static void Register(this IFactoryRegistry<ServiceId> factory, ServiceId id, FactoryInstanceCreator creator)
		{
			factory.Register(new ServiceFactoryRegistration { Id = id, Creator = creator });
		}
		private static ConstructorInfo GetConstructor(Type implementation)
		{
			// Prefers the parameterless constructor and otherwise takes the first one returned by
			// GetConstructors. A type with no public constructor yields null, which the assembly
			// scan skips but the single-type overloads pass into the registration.
			return implementation.GetConstructor(Type.EmptyTypes) ?? implementation.GetConstructors().FirstOrDefault();
		}
	}
}
