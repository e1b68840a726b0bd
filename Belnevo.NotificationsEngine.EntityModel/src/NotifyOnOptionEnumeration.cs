using System;
using System.Runtime.Serialization;

using Belnevo.Infrastructure.PersistenceModel;

namespace Belnevo.NotificationsEngine.EntityModel
{
    /// <summary>
    /// The exception thrown for an invalid value of NotifyOnOptionEnumeration.
    /// </summary>
    [Serializable]
    public class NotifyOnOptionEnumerationException : InvalidEnumerationException
    {
        /// <summary>
        /// Passes this enumeration's type to the base exception so the error identifies which
        /// enumeration received the invalid value.
        /// </summary>
        public NotifyOnOptionEnumerationException(object value, string description)
            : base(value, description, typeof (NotifyOnOptionEnumeration))
        {
        }

        /// <summary>
        /// Deserialization constructor; it must be present for the [Serializable] exception to be
        /// rebuilt when crossing an application domain or being read back from a stream.
        /// </summary>
        protected NotifyOnOptionEnumerationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Adds no fields of its own, so it only defers to the base; any new field added to this
        /// exception must be written here and read in the protected constructor.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }


    /// <summary>
    /// This enumeration represents the values used by WatchlistSubscriptionEntity instances, via the following properties:
    /// - IWatchlistSubscription.NotifyOnOption
    /// Usage:
    /// - Use the static instances of this class as values in the code.
    /// - Use the inherited properties in the string as list items.
    /// </summary>
    /// <remarks> For implementing enumerations, see: http://stackoverflow.com/questions/424366/c-sharp-string-enums </remarks>
    [Serializable]
    public class NotifyOnOptionEnumeration : Enumeration
    {
        /// <summary>
        /// Each value is a single shared instance built once by its own private nested subclass, so
        /// no other code can create further values.
        /// </summary>
        public static readonly NotifyOnOptionEnumeration EveryChange = new EveryChangeNotifyOnOptionsEnumeration();
    public static readonly NotifyOnOptionEnumeration ChangeOnSpecificField = new ChangeOnSpecificFieldNotifyOnOptionsEnumeration();

    /// <summary>
    /// Only the nested value classes call this; the numeric value and short name given here are
    /// what identify each option.
    /// </summary>
    protected NotifyOnOptionEnumeration(int value, string shortName, string longName)
            : base(value, shortName, longName)
        {
        }

        /// <summary>
        /// Parameterless constructor kept for serialization and persistence frameworks that need to
        /// create an instance without arguments.
        /// </summary>
        protected NotifyOnOptionEnumeration()
        {
        }


        /// <summary>
        /// The enumeration value class for "EveryChange".
        /// </summary>
        [Serializable]
        private class EveryChangeNotifyOnOptionsEnumeration : NotifyOnOptionEnumeration
        {
            /// <summary>
            /// Value 1. Changing this number or the short name changes what already-stored
            /// subscriptions map to.
            /// </summary>
            public EveryChangeNotifyOnOptionsEnumeration()
                : base(1, "EveryChange", "Every Change - notify watcher about changes on entire watched item.")
            {
            }
        }

        /// <summary>
        /// The enumeration value class for "ChangeOnSpecificField".
        /// </summary>
        [Serializable]
        private class ChangeOnSpecificFieldNotifyOnOptionsEnumeration : NotifyOnOptionEnumeration
        {
            /// <summary>
            /// Value 2. With this option the subscription's NotifyOnSpecificFields list holds the
            /// fields being watched.
            /// </summary>
            public ChangeOnSpecificFieldNotifyOnOptionsEnumeration()
                : base(2, "ChangeOnSpecificField", "Change On Specific Field - notify watcher about changes on specific field of watched item.")
            {
            }
        }
    }
}
