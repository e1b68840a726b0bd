/*
 * Registers an executor plug-in through the ExecutorPlugIn attribute. Its Dispose, Init and Load
 * methods are all empty, so hosting it creates the instance and does nothing else.
 */
using update.Configuration.Contracts;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using update.Lib.Xml;


namespace update.Configuration
{
    [ExecutorPlugIn]
    internal sealed class PlugIn : IPlugIn
    {
        #region Public Methods

        public void Dispose()
        {
        }

        public void Init(IServiceContainer services, System.Xml.XPath.XPathNavigator settingsNavigator)
        {
        }
        
        public void Load()
        {
        }

        #endregion
    }
}
