/*
 * Presents a change notification to a client by wrapping an existing ChangeNotificationDto. Every
 * data member except ChangedItemCaption reads and writes straight through to the wrapped instance
 * given to the constructor, so changes made through the view model land on that instance.
 * ChangedItemCaption is the only value kept on the view model itself, and the caller has to set it
 * before reading FullChangeDescription, or the description's first placeholder gets null and
 * renders as empty. FullChangeDescription combines caption, author name and date into one
 * localized sentence. It has no DataMember, so it is left out when the contract is serialized.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

using Belnevo.NotificationsEngine.ServiceModel;

using update.Configuration;

namespace update.Web.Channels
{
    [Serializable]
    [CLSCompliant(false)]
    [DataContract(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.datacontracts",
        Name = "ChangeNotificationViewModel")]
    public class ChangeNotificationViewModel : ChangeNotificationDto
    {
        /// <summary>
        /// Custom format with the month first and 24-hour time. In a custom format "/" stands for
        /// the current culture's date separator, so day 5 of month 3 at 14:07 becomes "03/05/" plus
        /// the four-digit year and "14:07" under an invariant culture, but may show another
        /// separator elsewhere.
        /// </summary>
        private const string StandardDateFormat = "MM/dd/yyyy HH:mm";

        /// <summary>
        /// The wrapped notification. Every forwarding accessor below dereferences it, so it must be
        /// non-null for them to work.
        /// </summary>
        private ChangeNotificationDto _changeNotification;

        /// <summary>
        /// Keeps a reference to the given notification instead of copying its values, so both
        /// objects share the same state afterwards.
        /// </summary>
        public ChangeNotificationViewModel(ChangeNotificationDto changeNotification)
        {
            _changeNotification = changeNotification;
        }

        /// <summary>
        /// This and the following data members up to NotificationSubscription only forward get and
        /// set to the wrapped notification. None of them reads or writes the state this instance
        /// inherits from its base class.
        /// </summary>
        [DataMember]
        public string AuthorFullName
        {
            get
            {
                return _changeNotification.AuthorFullName;
            }

            set
            {
                _changeNotification.AuthorFullName = value;
            }
        }

        [DataMember]
        public long AuthorId
        {
            get
            {
                return _changeNotification.AuthorId;
            }

            set
            {
                _changeNotification.AuthorId = value;
            }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        public string AuthorUsername
        {
            get
            {
                return _changeNotification.AuthorUsername;
            }

            set
            {
                _changeNotification.AuthorUsername = value;
            }
        }

        /// <summary>
        /// Hands out the wrapped notification's own list, so adding or removing items through it
        /// changes the wrapped notification.
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<FieldChangeDto> ChangedFields
        {
            get
            {
                return _changeNotification.ChangedFields;
            }

            set
            {
                _changeNotification.ChangedFields = value;
            }
        }

        [DataMember]
        public DateTime DateOfChange
        {
            get
            {
                return _changeNotification.DateOfChange;
            }

            set
            {
                _changeNotification.DateOfChange = value;
            }
        }

        [DataMember]
        public bool IsRead
        {
            get
            {
                return _changeNotification.IsRead;
            }

            set
            {
                _changeNotification.IsRead = value;
            }
        }

        [DataMember]
        public long NotificationId
        {
            get
            {
                return _changeNotification.NotificationId;
            }

            set
            {
                _changeNotification.NotificationId = value;
            }
        }

        [DataMember]
        public WatchlistSubscriptionDto NotificationSubscription
        {
            get
            {
                return _changeNotification.NotificationSubscription;
            }

            set
            {
                _changeNotification.NotificationSubscription = value;
            }
        }

        /// <summary>
        /// Auto-property stored on the view model only. It is not forwarded and starts as null.
        /// </summary>
        [DataMember]
        public string ChangedItemCaption { get; set; }

        public string FullChangeDescription
        {
            get
            {
                // Placeholders 0, 1 and 2 of the localized format receive the caption, the
                // author's full name and the formatted change date, in that order.
                return string.Format(Texts.Current.TXT_Watchlist_text_61, ChangedItemCaption, AuthorFullName, DateOfChange.ToString(StandardDateFormat));
            }
        }
    }
}
