/*
 * Registers this module's info areas and its fixed catalogs for the Bb vertical when the plug-in
 * is initialized, and removes both again on dispose, using the same assembly each time so that
 * registration and unregistration match.
 */
using System.Xml.XPath;
using System.Reflection;
using update.Crm.Catalogs;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Lib.Extensions;

// ReSharper disable once CheckNamespace

namespace update.Crm.Bb
{
    public sealed class PlugIn : update.Lib.ComponentModel.PlugInBase
    {
        protected override void Init(XPathNavigator settingsNavigator)
        {
            // Get the assembly of this module. It is used to register the infoareas, dialogs and the like.
            var assembly = this.GetType().Assembly;

            this.Services.Get<update.Lib.Contracts.Services.IServiceFactory>().RegisterInfoAreas(assembly, true);
            this.Services.Get<IVerticalService>().RegisterFixedCatalogs(assembly, update.Lib.Contracts.VerticalType.Bb);
        }

        /// <summary>
        /// Intentionally empty: all registration already happens in Init.
        /// </summary>
        protected override void Load()
        {
        }

        protected override void Dispose(bool isDisposing)
        {
            // Must be the same assembly as in Init, or the unregister calls would not find the
            // entries Init registered.
            var assembly = this.GetType().Assembly;

            this.Services.Get<update.Lib.Contracts.Services.IServiceFactory>().UnregisterInfoAreas(assembly);
            this.Services.Get<IVerticalService>().UnregisterFixedCatalog(assembly, update.Lib.Contracts.VerticalType.Bb);
        }
    }
}
