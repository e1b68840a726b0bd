/*
 * Checks that the Bb plug-in's Init and Dispose change the shared services symmetrically. The test
 * builds a root container holding a ServiceFactory and a VerticalService, and the plug-in
 * registers its info-area services and fixed-catalog enum types into them. Registrations are
 * probed before and after Dispose through the factory and the vertical service.
 */
using System;
using update.Crm.Bb.Catalogs;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Services;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using Xunit;

namespace update.Crm.Bb.Tests
{
    /// <summary>
    /// Each check reuses the out variables registration and catalog; only the boolean results and
    /// the catalog types are asserted.
    /// </summary>
    public class PlugInTests
    {
        [Fact]
        public void PlugInRegistersItsInfoAreasAndBbCatalogsAndDisposeRemovesThem()
        {
            var root = ServiceContainerFactory.CreateRootContainer();
            // The plug-in registers its "InfoArea/..." services into this factory, so it must be
            // in the container before Init.
            var factory = new ServiceFactory();
            root.Add<IServiceFactory>(factory);
            // The second argument true lets Activator use a non-public constructor. The type is
            // looked up by name in the assembly of FixedCatalogTools, and the second argument to
            // GetType makes a missing type throw.
            var verticals = (IVerticalService)Activator.CreateInstance(
                typeof(update.Crm.Catalogs.FixedCatalogTools).Assembly.GetType("update.Crm.Services.VerticalService", true), true);
            root.Add<IVerticalService>(verticals);
            ServiceFactoryRegistration registration;
            Type catalog;

            IPlugIn plugIn = new PlugIn();
            // Init takes the root container; this test passes null as the second argument.
            plugIn.Init(root, null);

            Assert.True(factory.TryGetRegistration((ServiceId)"InfoArea/OJ", out registration));
            Assert.True(factory.TryGetRegistration((ServiceId)"InfoArea/AR", out registration));
            Assert.True(verticals.TryGetFixedCatalogEnumType((int)FixedCatalogBb.Purpose, out catalog));
            Assert.Equal(typeof(Purpose), catalog);
            // Besides its own FixedCatalogBb values, the plug-in maps a base FixedCatalog value
            // (ContactType) to an enum type.
            Assert.True(verticals.TryGetFixedCatalogEnumType((int)FixedCatalog.ContactType, out catalog));
            Assert.Equal(typeof(ContactType), catalog);

            // Dispose removes what Init added: the info-area registration and both catalog
            // mappings are gone afterwards.
            plugIn.Dispose();
            Assert.False(factory.TryGetRegistration((ServiceId)"InfoArea/OJ", out registration));
            Assert.False(verticals.TryGetFixedCatalogEnumType((int)FixedCatalogBb.Purpose, out catalog));
            Assert.False(verticals.TryGetFixedCatalogEnumType((int)FixedCatalog.ContactType, out catalog));
        }
    }
}
