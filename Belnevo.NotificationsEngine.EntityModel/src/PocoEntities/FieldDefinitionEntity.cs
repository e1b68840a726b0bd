using Belnevo.Infrastructure.PersistenceModel;

namespace Belnevo.NotificationsEngine.EntityModel.PocoEntities
{
    /// <summary>
    /// Represents an CLR object with only property getters and setters.
    /// </summary>
    public class FieldDefinitionEntity : Entity, IFieldDefinition
    {
        /// <summary>
        /// Field identifier that matches FieldChange.FieldDefinitionId; it is not the entity key.
        /// </summary>
        public virtual long FieldDefinitionId { get; set; }

        /// <summary>
        /// Gets or sets the name of field from Object's Field Definition.
        /// </summary>
        /// <value>The value.</value>
        public virtual string FieldDefinitionName { get; set; }

        /// <summary>
        /// The parameter from EntityModel of the Object.
        /// </summary>
        public virtual long FieldDefinitionPrimaryKey { get; set; }

        /// <summary>
        /// Type of the field.
        /// </summary>
        public virtual string FieldDefinitionType { get; set; }

        /// <summary>
        /// The subscription whose NotifyOnSpecificFields list contains this definition.
        /// </summary>
        public virtual IWatchlistSubscription RelatedWatchlistSubscription { get; set; }

        /// <summary>
        /// The entity key is FieldDefinitionPrimaryKey, not FieldDefinitionId, so the same field
        /// can be listed under several subscriptions, each with its own row.
        /// </summary>
        public override long Id { get { return this.FieldDefinitionPrimaryKey; } protected set { this.FieldDefinitionPrimaryKey = value; } }
    }
}
