/*
 * Passes each attribute and type pair that ReflectionTools visits in the assembly to the factory.
 * Each type is registered under the attribute's ContractType, UnitTypeType and UnitType.
 */
using System;
using System.Reflection;
using update.Configuration.UnitServices;
using update.Lib.Reflection;

namespace update.Configuration.Extensions
{
    internal static class UnitServiceFactoryExtensions
    {
        public static void Register(this IUnitServiceFactory factory, Assembly assembly)
        {
            Action<UnitServiceAttribute, Type> onType =
                delegate(UnitServiceAttribute attribute, Type type)
                {
                    factory.Register(attribute.ContractType, type, attribute.UnitTypeType, attribute.UnitType);
                };

            ReflectionTools.VisitAllAttributesIn(assembly, onType);
        }
    }
}
