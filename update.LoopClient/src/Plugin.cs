/*
 * Plug-in entry point that wires the handlers to the host's event hub. Init keeps the service
 * container in a static field and registers this assembly's channels. Load subscribes each handler
 * to its info-area event path, and Dispose unsubscribes the same handler from the same path. Init
 * must run before Load or Dispose, since both read Services.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.XPath;
using update.Crm.Contracts.Events;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Extensions;

namespace update.LoopClient
{
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Instantiated using reflection.")]
    internal sealed class PlugIn : IPlugIn, IDisposable
    {
        /// <summary>
        /// Static so the container set in Init is reachable from Load and Dispose; it stays null
        /// until Init runs.
        /// </summary>
        internal static IServiceContainer Services;
        /// <summary>
        /// Each event path combines an info-area id with an event name and is bound to the handler
        /// of the matching name.
        /// </summary>
        const string ContactPreUpdate = "/InfoAreas/MA/PreUpdate";
        const string ContactPostNew = "/InfoAreas/MA/PostNew";
        const string IdeaPreUpdate = "/InfoAreas/IA/PreUpdate";
        const string ProblemResolutionPreUpdate = "/InfoAreas/KM/PreUpdate";

        public void Init(IServiceContainer services, XPathNavigator settingsNavigator)
        {
            Services = services;

            Services.Get<IServiceFactory>().RegisterChannels(GetType().Assembly);
        }

        public void Load()
        {
            var eventHub = Services.Get<IEventHub>();

            eventHub.StartObserving<UpdateEventArgs>(ContactPreUpdate, Handler.ContactPreUpdateEventHandler);
            eventHub.StartObserving<NewEventArgs>(ContactPostNew, Handler.ContactPostCreateEventHandler);
            eventHub.StartObserving<UpdateEventArgs>(IdeaPreUpdate, Handler.IdeaPreUpdateEventHandler);
            eventHub.StartObserving<UpdateEventArgs>(ProblemResolutionPreUpdate, Handler.ProblemResolutionPreUpdateEventHandler);
        }

        public void Dispose()
        {
            var eventHub = Services.Get<IEventHub>();

            // Unsubscribing passes the same static method groups and paths as Load, so the hub can
            // match and remove each registration.
            eventHub.StopObserving<UpdateEventArgs>(ContactPreUpdate, Handler.ContactPreUpdateEventHandler);
            eventHub.StopObserving<NewEventArgs>(ContactPostNew, Handler.ContactPostCreateEventHandler);
            eventHub.StopObserving<UpdateEventArgs>(IdeaPreUpdate, Handler.IdeaPreUpdateEventHandler);
            eventHub.StopObserving<UpdateEventArgs>(ProblemResolutionPreUpdate, Handler.ProblemResolutionPreUpdateEventHandler);
        }
    }
}
