using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Crm.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Contracts;
using LoginRequest = update.Crm.Contracts.LoginRequest;

namespace update.Web.Lib
{
    static class DesignerConnector
    {
        // ReSharper disable once InconsistentNaming
        private const string ConnectorServiceId = "Web/DesignerConnector";

        public static ConnectionDesignerResponse Connect(IServiceLocator services)
        {
            var configurationSession = services.Get<IConfigurationSession>();
            var crmBaseSession = services.Get<ICrmBaseSession>();

            var user = configurationSession.User;

            var response = new ConnectionDesignerResponse
            {
                UserName = user.Name,
                RepGroupId = user.RepGroupId,
                Vertical = crmBaseSession.Application.Vertical,
                ConfigId = GetSelfAdminConfigId(configurationSession.Configuration),
                ApplicationType = configurationSession.ApplicationType
            };

            var serviceContainer = services.Get<IWebSession>().Services;
            var connectedDesigner = serviceContainer.TryGet((ServiceId) ConnectorServiceId) as ConnectedDesigner;
            if (null == connectedDesigner)
            {
                connectedDesigner = new ConnectedDesigner();
                // ReSharper disable once PossibleNullReferenceException
                serviceContainer.Add((ServiceId) ConnectorServiceId, connectedDesigner);
            }

            return response;
        }

        public static AuthorizationResponse Authorize(IServiceLocator services, AuthorizationRequest request)
        {
            var crmBaseSession = services.Get<ICrmBaseSession>();

            var loginRequest = new LoginRequest
            {
                LoginName = request.UserName,
                Password = request.Password
            };
            crmBaseSession.Login(loginRequest);

            var configurationSession = services.Get<IConfigurationSession>();
            crmBaseSession = services.Get<ICrmBaseSession>();
            var user = configurationSession.User;

            return new AuthorizationResponse
            {
                UserName = user.Name,
                RepGroupId = user.RepGroupId,
                Vertical = crmBaseSession.Application.Vertical,
                ConfigId = configurationSession.Configuration.ConfigId,
                ApplicationType = configurationSession.ApplicationType,
                Realm = "crm"
            };
        }

        public static void UnitChange(IServiceLocator services, UnitChangeMessage message)
        {
            var serviceContainer = services.Get<IWebSession>().Services;
            var connectedDesigner = serviceContainer.TryGet((ServiceId) ConnectorServiceId) as ConnectedDesigner;

            if (null == connectedDesigner)
            {
                throw new InvalidOperationException(
                    "Failed to report unit change! The calling instance of CRM.designer is not connected to this instance of update.CRM web.");
            }

            var configuration = services.Get<IConfigurationSession>().Configuration;

            if (message.ConfigId >= 0)
            {
                var config = configuration;
                IConfiguration binderConfig = null;
                for (; null != config && null == binderConfig; config = config.Parent)
                {
                    if (config.ConfigId == message.ConfigId)
                        binderConfig = config;
                }
                if (null == binderConfig) return;
                configuration = binderConfig;
            }

            if (VerticalType.None != message.Vertical)
            {
                var crmBaseSession = services.Get<ICrmBaseSession>();
                if (message.Vertical != crmBaseSession.Application.Vertical) return;
            }

            services.Get<IConfigurationSession>().Application.InvalidateCache(ToInvalidateRequest(message));

            if (null != configuration)
            {
                if (UnitType.None != message.UnitType)
                {
                    configuration.Refresh(message.UnitType);
                }
                else
                {
                    configuration.Refresh();
                }
            }

            lock (connectedDesigner.Changes)
            {
                connectedDesigner.Changes.Add(message);
            }
        }

        public static IList<UnitChangeMessage> WaitForUnitChange(IServiceLocator services, TimeSpan duration)
        {
            var endTime = DateTime.Now.Add(duration);
            var sleepTime = TimeSpan.FromMilliseconds(250);
            var httpContext = HttpContext.Current;

            var serviceContainer = services.Get<IWebSession>().Services;
            do
            {
                var connectedDesigner = serviceContainer.TryGet((ServiceId)ConnectorServiceId) as ConnectedDesigner;
                if (null != connectedDesigner)
                {
                    lock (connectedDesigner.Changes)
                    {
                        if (connectedDesigner.Changes.Count > 0)
                        {
                            var changes = connectedDesigner.Changes.ToList();
                            connectedDesigner.Changes.Clear();
                            return changes;
                        }
                    }
                }

                if (null != httpContext && !httpContext.Response.IsClientConnected)
                {
                    break;
                }

                Thread.Sleep(sleepTime);
            } while (DateTime.Now <= endTime);

            if (null == serviceContainer.TryGet((ServiceId)ConnectorServiceId))
            {
                throw new InvalidOperationException(
                    "Failed to wait for changes to configuration units! No designer is connected to this instance of update.CRM web.");
            }
            return new UnitChangeMessage[0];
        }

        private static InvalidateCacheRequest ToInvalidateRequest(UnitChangeMessage message)
        {
            return new InvalidateCacheRequest
            {
                UnitType = message.UnitType,
                UnitName = message.UnitName,
                UnitSubName = message.UnitSubName,
                UnitId = message.UnitId,
                ConfigId = message.ConfigId,
                Vertical = message.Vertical
            };
        }

        private static int GetSelfAdminConfigId(IConfiguration configuration)
        {
            var fallbackConfigId = -1;

            while (null != configuration)
            {
                var configId = configuration.ConfigId;
                if (configuration.IsSelfAdminDevConfiguration)
                {
                    return configId;
                }
                if (fallbackConfigId < 0 && configuration.IsSelfAdminConfiguration)
                {
                    fallbackConfigId = configId;
                }
                configuration = configuration.Parent;
            }

            return fallbackConfigId;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        private class ConnectedDesigner
        {
            public ConnectedDesigner()
            {
                Changes = new List<UnitChangeMessage>();
            }

            public IList<UnitChangeMessage> Changes
            {
                get;
                private set;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class ConnectionDesignerResponse
        {
            public string UserName { get; set; }
            public int RepGroupId { get; set; }
            public int ConfigId { get; set; }
            public VerticalType Vertical { get; set; }
            public ApplicationType ApplicationType { get; set; }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class AuthorizationResponse : ConnectionDesignerResponse
        {
            public string Realm { get; set; }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class AuthorizationRequest
        {
            public string UserName { get; set; }
            public string Password { get; set; }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class UnitChangeMessage
        {
            public UnitChangeMessage()
            {
                ConfigId = -1;
                UnitId = -1;
            }

            public string Operation { get; set; }
            public UnitType UnitType { get; set; }
            public string UserName { get; set; }
            public int ConfigId { get; set; }
            public int UnitId { get; set; }
            public string UnitName { get; set; }
            public string UnitSubName { get; set; }
            public VerticalType Vertical { get; set; }
        }
    }
}
