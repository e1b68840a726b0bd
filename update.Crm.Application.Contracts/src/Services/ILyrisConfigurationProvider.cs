using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Contract specifiying the possibility to access the Lyris Service configuration
    /// </summary>
    public interface ILyrisConfigurationProvider
    {
        /// <summary>
        /// Gets the API host used when we call Lyris API
        /// </summary>
        string Host { get; }

        /// <summary>
        /// Gets the site id used when we call Lyris API methods
        /// </summary>
        string SiteId { get; }

        /// <summary>
        /// Gets the API password (used when calling Lyris)
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "API")]
        string APIPassword { get; }

        /// <summary>
        /// Flag specifying whether the Lyris integration is enabled
        /// </summary>
        bool Enabled { get; }

        /// <summary>
        /// Gets the language used for fetching demographic enumerated option values
        /// </summary>
        LanguageUid EnumeratedValuesLanguage { get; }

        /// <summary>
        /// URL template used for message urls (send link)
        /// </summary>
        string MessageUrlTemplate { get; }

        /// <summary>
        /// URL template used for mailing list urls (send link)
        /// </summary>
        string MailingListUrlTemplate { get; }

        /// <summary>
        /// URL template used for segment urls (send link)
        /// </summary>
        string SegmentUrlTemplate { get; }

        /// <summary>
        /// The demographic Id for the ActivityExecutionId datapoint that should be set on all recipients of some sendout.
        /// If the demographic doesn't exist in Lyris, it's created by the system (using the name it corresponds to).
        /// </summary>
        string ActivityExecutionIdDemographicId { get; }

        /// <summary>
        /// When user wants Lyris Mailing List Name suggestion, this configured value is prefixed on the suggestion.
        /// </summary>
        string SuggestedMailingListNamePrefix { get; }

        /// <summary>
        /// Sync Middleware Uri.
        /// </summary>
        string SyncMiddlewareUri { get; }

        /// <summary>
        /// Sync Middleware User name.
        /// </summary>
        string SyncMiddlewareUsername { get; }

        /// <summary>
        /// Sync Middleware Password.
        /// </summary>
        string SyncMiddlewarePassword { get; }

        /// <summary>
        /// Gets the field name from Lyris mapping which will eventually contain trigger if Email is Bounced.
        /// </summary>
        string TriggerOnLyrisContactBounced { get; }

        /// <summary>
        /// Gets the field name from Lyris mapping which will eventually contain trigger if contact is unsubscribed.
        /// </summary>
        string TriggerOnLyrisContactUnsubscribed { get; }

        /// <summary>
        /// Gets the field name from Lyris mapping which will eventually contain trigger if LyrisMessage is deleted.
        /// </summary>
        string TriggerOnLyrisMessageDeleted { get; }

        /// <summary>
        /// Gets the double opt in mapping.
        /// </summary>
        string DoubleOptinMapping { get; }
        
        /// <summary>
        /// Gets the segment generated notification email.
        /// </summary>
        string SegmentGeneratedNotificationEmail { get; }
    }
}
