/*
 * Plug-in entry point implementing IPlugIn and IDisposable. Init ignores the services and settings
 * it receives, Load does nothing, and Dispose only suppresses finalization, so the type keeps no
 * state between calls.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using update.Lib.Logging;
using System.Xml.XPath;
using update.Lib;
using System.Security.Cryptography;

namespace update.Crm.Social
{
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Instantiated using reflection.")]
    internal sealed class PlugIn : IPlugIn, IDisposable
    {
        #region ~

        public void Dispose()
        {
            // The class has no finalizer or held resource, so this call is all disposing does.
            GC.SuppressFinalize(this);
        }

        #endregion ~

        #region IPlugIn

        public void Init(IServiceContainer services, XPathNavigator settingsNavigator)
        {
        }

        public void Load()
        {
        }

        #endregion IPlugIn
    }
}
