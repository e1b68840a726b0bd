using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;
using update.Lib.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Services;

namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Services
{
    [Export(typeof(ILyrisEventsValidator), Scope = "update/Application/CrmBase")]
    internal class LyrisEventsValidator : ILyrisEventsValidator
    {
        private readonly IServiceLocator _services;

        public LyrisEventsValidator(IServiceLocator services)
        {
            _services = services;
        }

        /// <summary>
        /// Determines whether received message was sent by current Lyris integration.
        /// </summary>
        /// <param name="receivedSiteId">SiteId value form received message.</param>
        /// <returns>
        /// True if SiteID (as transferred in the message from Lyris) is properly configurured.
        /// False otherwise
        /// </returns>
        public bool ValidateSiteId(string receivedSiteId)
        {
            var logger = _services.Get<ILyrisLogger>();

            // Ordinal, case-sensitive comparison; a null received id matches only when the
            // configured site id is also null.
            var siteId = _services.Get<ILyrisEventsConsumerConfigurationProvider>().SiteId;
            var siteIdOk = receivedSiteId == siteId;
            if (!siteIdOk)
            {
                logger.Debug(
                    $"Received event for irrelevant Lyris site id. Current configured site id is {siteId}, while received site id is {receivedSiteId}");
            }

            return siteIdOk;
        }

        /// <summary>
        /// Determines whether received message is valid activity execution.
        /// </summary>
        /// <param name="messageId">Id of message to be validated.</param>
        /// <returns>
        /// True if MessageID (as transferred in the message from Lyris) identifies valid assertion. 
        /// False otherwise.
        /// </returns>
        /// <exception cref="NotImplementedException"></exception>
        public bool ValidateMessageId(string messageId)
        {
            // This overload always throws; callers must use the overload that takes the activity
            // executions.
            throw new NotImplementedException("CRM-36958");
        }

        /// <summary>
        /// Determines whether received message is valid assertion.
        /// </summary>
        /// <param name="messageId">Id of message to be validated.</param>
        /// <param name="activityExecutions">Collection of <see cref="IBusinessObject"/>s related to given message.</param>
        /// <returns>
        /// True if MessageID (as transferred in the message from Lyris) identifies valid assertion. 
        /// False otherwise.
        /// </returns>
        public bool ValidateMessageId(string messageId, IEnumerable<IBusinessObject> activityExecutions)
        {
            // Only checks that at least one record was found; the message id itself is used only
            // in the log text. A null collection throws here.
            var result = activityExecutions.Any();

            if (!result)
            {
                _services.Get<ILyrisLogger>().Debug($"Could not find activity execution record associated with Lyris message with id {messageId}.");
            }

            return result;
        }
    }
}
