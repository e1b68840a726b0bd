using Belnevo.Infrastructure.PersistenceModel;

namespace Belnevo.NotificationsEngine.EntityModel
{
    /// <summary>
    /// Represents an CLR object with only property getters and setters.
    /// </summary>
    public interface IFieldDefinition : IGenericEntity<long>
    {
        /// <summary>
        /// The parameter from EntityModel of the Object.
        /// </summary>
        long FieldDefinitionPrimaryKey { get; set; }

        /// <summary>
        /// Gets or sets the Id of the field definition.
        /// </summary>
        long FieldDefinitionId { get; set; }

        /// <summary>
        /// Gets or sets the name of field from Object's Field Definition.
        /// </summary>
        /// <value>The value.</value>
        string FieldDefinitionName { get; set; }

        /// <summary>
        /// Gets or sets the type of field from Object's Field Definition.
        /// </summary>
        /// <value>The value.</value>
        string FieldDefinitionType { get; set; }

        /// <summary>
        /// The owning subscription; definitions are listed per subscription.
        /// </summary>
        IWatchlistSubscription RelatedWatchlistSubscription { get; set; }
    }
}
