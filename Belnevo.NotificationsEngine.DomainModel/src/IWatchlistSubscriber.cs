using System.Collections.Generic;
using Belnevo.NotificationsEngine.EntityModel;

namespace Belnevo.NotificationsEngine.DomainModel
{
    /// <summary>
    /// IWatchlistSubscriber interface you must implement if you want to have the
    /// ability of manipulate subscriptions of a specified item.
    /// </summary>
    public interface IWatchlistSubscriber
    {
        /// <summary>
        /// Subscribe to be alerted about changes occurred to an item.
        /// </summary>
        /// <param name="creator">The creator.</param>
        /// <param name="itemToSubscribe">The item to subscribe.</param>
        /// <param name="watchItemType">The item type.</param>
        /// <param name="notifyOnOption">NotifyOnOption enumeration value.</param>
        /// <param name="isDashboardNotification">if set to <c>true</c> [is dashboard notification].</param>
        /// <param name="isPopupNotification">if set to <c>true</c> [is pop up notification].</param>
        /// <param name="isEmailNotification">if set to <c>true</c> [is email notification].</param>
        /// <param name="isRecordOnlyNotification">if set to <c>true</c> [is record only notification].</param>
        /// <param name="notifyOnThisSpecificFields">A List of field definitions id that the user specifies to get alerted </param>
        /// <returns>
        /// The Subscription entity instance.
        /// </returns>
        IWatchlistSubscription Subscribe(long creator, string creatorUsername, string creatorFullname, string creatorEmail, string itemToSubscribe, string watchItemType,
            NotifyOnOptionEnumeration notifyOnOption, bool isDashboardNotification, bool isPopupNotification,
            bool isEmailNotification, bool isRecordOnlyNotification, List<FieldDefinition> notifyOnThisSpecificFields);

        /// <summary>
        /// Unsubscribe to not be alerted anymore about changes occurred to an item.
        /// </summary>
        /// <param name="creator">The creator.</param>
        /// <param name="itemToUnsubscribe">The item to unsubscribe.</param>
        /// <param name="watchItemType">The item type.</param>
        /// <returns>
        /// True / false indicating if the subscription is removed.
        /// </returns>
        bool Unsubscribe(long creator, string itemToUnsubscribe, string watchItemType);

        /// <summary>
        /// Activates a subscription to an item.
        /// </summary>
        /// <param name="creator">The creator.</param>
        /// <param name="itemToActivate">The item to activate.</param>
        /// <param name="watchItemType">The item type.</param>
        /// <returns>
        /// The Subscription entity instance.
        /// </returns>
        IWatchlistSubscription ActivateSubscription(long creator, string itemToActivate, string watchItemType);
        /// <summary>
        /// Deactivates a subscription to an item.
        /// </summary>
        /// <param name="creator">The creator.</param>
        /// <param name="itemToDeactivate">The item to deactivate.</param>
        /// <param name="watchItemType">The item type.</param>
        /// <returns>
        /// The Subscription entity instance.
        /// </returns>
        IWatchlistSubscription DeactivateSubscription(long creator, string itemToDeactivate, string watchItemType);
        /// <summary>
        /// Updates a subscription to an item.
        /// </summary>
        /// <param name="creator">The creator.</param>
        /// <param name="itemToUpdate">The item to update.</param>
        /// <param name="watchItemType">The item type.</param>
        /// <param name="notifyOnOption">NotifyOnOption enumeration value.</param>
        /// <param name="isDashboardNotification">if set to <c>true</c> [is dashboard notification].</param>
        /// <param name="isPopupNotification">if set to <c>true</c> [is pop up notification].</param>
        /// <param name="isEmailNotification">if set to <c>true</c> [is email notification].</param>
        /// <param name="isRecordOnlyNotification">if set to <c>true</c> [is record only notification].</param>
        /// <param name="notifyOnThisSpecificFields">A List of field definitions id that the user specifies to get alerted </param>
        /// <returns>
        /// The Subscription entity instance.
        /// </returns>
        IWatchlistSubscription UpdateSubscription(long creator, string itemToUpdate, string watchItemType,
            NotifyOnOptionEnumeration notifyOnOption, bool isDashboardNotification, bool isPopupNotification,
            bool isEmailNotification, bool isRecordOnlyNotification, List<FieldDefinition> notifyOnThisSpecificFields);
    }
}
