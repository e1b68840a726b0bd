/*
 * Wraps an existing WatchlistSubscriptionDto and exposes its fields as data members. Every
 * property except WatchedItemCaption reads from and writes to the wrapped object rather than to
 * this instance's own inherited state. Edits made through the view model therefore show up on the
 * original DTO and on anything else holding it. WatchedItemCaption is the one value kept only on
 * the view model, so the wrapped object never receives it.
 */
using System;
using System.Collections.Generic;
using Belnevo.NotificationsEngine.ServiceModel;
using update.Lib.Extensions;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace update.Web.Channels
{
    /// <summary>
    /// The DataContract name and namespace set the serialized element names. Changing them changes
    /// the shape clients see, even though the class derives from the DTO.
    /// </summary>
    [Serializable]
    [CLSCompliant(false)]
    [DataContract(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.datacontracts", Name = "WatchlistSubscriptionDtoViewModel")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public class WatchlistSubscriptionDtoViewModel : WatchlistSubscriptionDto
    {
        /// <summary>
        /// This is the object every forwarding property reads and writes, held by reference rather
        /// than copied. It is set only by the constructor.
        /// </summary>
        private WatchlistSubscriptionDto _watchListSubscription;

        /// <summary>
        /// There is no null check here. A null argument is stored as is, and the first property get
        /// or set then throws NullReferenceException, so callers must pass a real DTO.
        /// </summary>
        public WatchlistSubscriptionDtoViewModel(WatchlistSubscriptionDto watchListSubscription)
        {
            _watchListSubscription = watchListSubscription;
        }

        /// <summary>
        /// These properties are declared without override, so they hide the base members of the
        /// same name. Through a WatchlistSubscriptionDtoViewModel reference, setting
        /// WatchlistSubscriptionId to 42 writes 42 into the wrapped object. Through a
        /// WatchlistSubscriptionDto-typed reference, the same assignment reaches the inherited
        /// storage instead.
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public long WatchlistSubscriptionId
        {
            get
            {
                return _watchListSubscription.WatchlistSubscriptionId;
            }

            set
            {
                _watchListSubscription.WatchlistSubscriptionId = value;
            }
        }

        [DataMember]
        public long CreatedBy
        {
            get
            {
                return _watchListSubscription.CreatedBy;
            }

            set
            {
                _watchListSubscription.CreatedBy = value;
            }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        public string CreatedByUsername
        {
            get
            {
                return _watchListSubscription.CreatedByUsername;
            }

            set
            {
                _watchListSubscription.CreatedByUsername = value;
            }
        }

        [DataMember]
        public string CreatedByFullName
        {
            get
            {
                return _watchListSubscription.CreatedByFullName;
            }

            set
            {
                _watchListSubscription.CreatedByFullName = value;
            }
        }

        [DataMember]
        public string CreatedByEmail
        {
            get
            {
                return _watchListSubscription.CreatedByEmail;
            }

            set
            {
                _watchListSubscription.CreatedByEmail = value;
            }
        }

        [DataMember]
        public DateTime CreatedDate
        {
            get
            {
                return _watchListSubscription.CreatedDate;
            }

            set
            {
                _watchListSubscription.CreatedDate = value;
            }
        }

        [DataMember]
        public string WatchedItemIdentifier
        {
            get
            {
                return _watchListSubscription.WatchedItemIdentifier;
            }

            set
            {
                _watchListSubscription.WatchedItemIdentifier = value;
            }
        }

        [DataMember]
        public string WatchedItemType
        {
            get
            {
                return _watchListSubscription.WatchedItemType;
            }

            set
            {
                _watchListSubscription.WatchedItemType = value;
            }
        }

        [DataMember]
        public NotifyOnOptions NotifyOnOption
        {
            get
            {
                return _watchListSubscription.NotifyOnOption;
            }

            set
            {
                _watchListSubscription.NotifyOnOption = value;
            }
        }

        [DataMember]
        public bool IsActive
        {
            get
            {
                return _watchListSubscription.IsActive;
            }

            set
            {
                _watchListSubscription.IsActive = value;
            }
        }

        [DataMember]
        public bool IsDashboardNotification
        {
            get
            {
                return _watchListSubscription.IsDashboardNotification;
            }

            set
            {
                _watchListSubscription.IsDashboardNotification = value;
            }
        }

        [DataMember]
        public bool IsPopupNotification
        {
            get
            {
                return _watchListSubscription.IsPopupNotification;
            }

            set
            {
                _watchListSubscription.IsPopupNotification = value;
            }
        }

        [DataMember]
        public bool IsEmailNotification
        {
            get
            {
                return _watchListSubscription.IsEmailNotification;
            }

            set
            {
                _watchListSubscription.IsEmailNotification = value;
            }
        }

        [DataMember]
        public bool IsRecordOnlyNotification
        {
            get
            {
                return _watchListSubscription.IsRecordOnlyNotification;
            }

            set
            {
                _watchListSubscription.IsRecordOnlyNotification = value;
            }
        }

        /// <summary>
        /// The getter returns the wrapped object's own list instance. Adding or removing items
        /// through it changes the original DTO's list. The setter replaces that list on the wrapped
        /// object, and a null value is passed through.
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<FieldDefinitionDto> NotifyOnSpecificFields
        {
            get
            {
                return _watchListSubscription.NotifyOnSpecificFields;
            }

            set
            {
                _watchListSubscription.NotifyOnSpecificFields = value;
            }
        }

        /// <summary>
        /// This auto-property is stored on the view model itself and is not forwarded. A caption
        /// set here is serialized with the view model but never copied into the wrapped DTO.
        /// </summary>
        [DataMember]
        public string WatchedItemCaption { get; set; }
    }
}
