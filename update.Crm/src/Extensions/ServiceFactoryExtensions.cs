/*
 * Registers or unregisters an info-area service factory for each InfoAreaServiceAttribute found in
 * an assembly, keyed by the service id derived from the attribute's id or alias. Registration
 * builds a creator from the type's constructor that takes an IServiceLocator. It tags the factory
 * with InfoAreaServiceBase.Scope, which is the scope GetInfoAreaService searches for.
 */
using System;
using System.Reflection;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.InfoAreaServices;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Reflection;

namespace update.Crm.Extensions
{
    public static class ServiceFactoryExtensions
    {
        public static void RegisterInfoAreas(this IFactoryRegistry<ServiceId> factory, Assembly assembly, bool overwrite = true)
        {
            // Input validation
            if (assembly == null) throw new ArgumentNullException("assembly");
            if (factory == null) throw new ArgumentNullException("factory");

            var action = new Action<InfoAreaServiceAttribute, Type>((attribute, type) =>
            {
                // Don't register resolvers, that uses orignal info-area-ids only.
                if (string.IsNullOrEmpty(attribute.InfoAreaIdOrAlias)) return;

                var constructorArgTypes = new[] { typeof(IServiceLocator) };
                var constructor = type.GetConstructor(constructorArgTypes);

                var createInstance = ReflectionTools.BuildInstanceCreator<IInfoAreaService>(constructor);

                ServiceId factoryId = attribute.InfoAreaIdOrAlias.InfoAreaToServiceId();

                // With overwrite false, an existing registration under the same id is kept and
                // this type is skipped.
                if (!overwrite && factory.TryGetRegistration(factoryId, out _)) return;

                // The creator ignores its first two arguments and hands the third to the compiled
                // constructor call.
                ServiceFactoryRegistration registration = new ServiceFactoryRegistration()
                {
                    Id = factoryId,
                    Constructor = constructor,
                    Scope = InfoAreaServiceBase.Scope,
                    Creator = (s, r, a) => createInstance(a)
                };

                factory.Register(registration);});

            ReflectionTools.VisitAllAttributesIn(assembly, action);}

        public static void UnregisterInfoAreas(this IFactoryRegistry<ServiceId> factory, Assembly assembly)
        {
            // Input validation
            if (assembly == null) throw new ArgumentNullException("assembly");
            if (factory == null) throw new ArgumentNullException("factory");

            var action = new Action<InfoAreaServiceAttribute, Type>((attribute, type) =>
            {
                // Don't unregister resolvers, that uses orignal info-area-ids only.
                if (String.IsNullOrEmpty(attribute.InfoAreaIdOrAlias)) return;

                // The id is derived exactly as in RegisterInfoAreas, so the same assembly removes
                // the ids it registered. Attributes with an empty id or alias are skipped in both
                // methods.
                ServiceId factoryId = attribute.InfoAreaIdOrAlias.InfoAreaToServiceId();
                factory.Unregister(factoryId);
            });

            ReflectionTools.VisitAllAttributesIn(assembly, action);
        }
    }
}
