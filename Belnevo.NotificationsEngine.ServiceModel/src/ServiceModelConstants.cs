/*
 * Holds the namespace strings that the contracts join to BaseNamespace at compile time, which
 * produces the XML namespaces of their messages, data and services.
 */
namespace Belnevo.NotificationsEngine.ServiceModel
{
    using System;

    public static class ServiceModelConstants
    {
        /// <summary>
        /// BaseNamespace ends with a slash so that a suffix can be appended directly. Editing any
        /// of these constants changes the wire namespaces and breaks existing clients.
        /// </summary>
        public const String BaseNamespace = "http://belnevo.notificationsengine.servicemodel/2016/";

        public const String MessagesNamespace = "notificationsengine.messages";
        public const String DataContractsNamespace = "notificationsengine.datacontracts";

        public const String WatchlistSubscriptionsNamespace = "belnevo.notificationsengine.watchlistsubscriptions";
        public const String NotificationsManagementNamespace = "belnevo.notificationsengine.notificationsmanagement";
    }
}
