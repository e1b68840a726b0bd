using update.Lib.Extensions;
using update.Lib.Services;
using update.Lib.Settings;
using update.Lib.Contracts;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using update.Web.Base.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Crm.Contracts.Data;
using System.Xml.XPath;
using System.Reflection;
using System.Security.Cryptography;
using System.Security;
using update.Web.Base.Contracts;
using update.Web.Base;
using update.Lib.Contracts.Settings;
using System.Linq.Expressions;
using update.Lib;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Crm.Base.Extensions;
using update.Crm.Contracts.Services;

namespace RenriRio
{
    /// <summary>
    /// the plug in
    /// </summary>
    public class PlugIn : IPlugIn
    {
        /// <summary>
        /// Server services,
        /// should not be used directly,
        /// instead use via the property "Services"
        /// </summary>
        public static IServiceContainer _services;
        

        /// <summary>
        /// frees all used resources
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize( this );
        }

        /// <summary>
        /// this is called when the plug-in is initialized
        /// </summary>
        /// <param name="services">services to use in this plug-in</param>
        /// <param name="settingsNavigator">plug-in settings</param>
        public void Init( IServiceContainer services, XPathNavigator settingsNavigator )
        {
            _services = services;

            IServiceFactory _factory = services.Get<IServiceFactory>();

            Assembly _myself = this.GetType().Assembly;
            _factory.Register( _myself, true );
            _factory.RegisterChannels( _myself );
        }

        /// <summary>
        /// this is raised when root container loaded all plugins and
        /// finished its loading phase.
        /// <para/>
        /// WARNING:
        /// <br/>
        /// Except of safety mechanisms like locks and SSMT services may not be
        /// used, since while calling this method the resolving of service
        /// factories is not fully completed.
        /// </summary>
        public void Load()
        {
        }
    }
}
