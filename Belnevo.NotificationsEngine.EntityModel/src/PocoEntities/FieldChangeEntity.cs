using Belnevo.Infrastructure.PersistenceModel;

namespace Belnevo.NotificationsEngine.EntityModel.PocoEntities
{
    /// <summary>
    /// Represents an CLR object with only property getters and setters.
    /// </summary>
    public class FieldChangeEntity : Entity, IFieldChange
    {
        /// <summary>
        /// Gets or sets the Id of the changed field.
        /// </summary>
        /// <value>The value.</value>
        public virtual long FieldChangeId { get; set; }

        /// <summary>
        /// Gets or sets the Definition Id of the field.
        /// </summary>
        /// <value>The value.</value>
        public virtual long FieldDefinitionId { get; set; }

        /// <summary>
        /// Gets or sets the definition name for the field.
        /// </summary>
        /// <value>The value.</value>
        public virtual string FieldDefinitionName { get; set; }

        /// <summary>
        /// Copied from the field definition so the change can be read without loading that
        /// definition.
        /// </summary>
        public virtual string FieldDefinitionType { get; set; }

        /// <summary>
        /// Gets or sets the updated value.
        /// </summary>
        /// <value>The value.</value>
        public virtual string UpdatedValue { get; set; }


        /// <summary>
        /// Gets or sets the old value.
        /// </summary>
        /// <value>The value.</value>
        public virtual string OldValue { get; set; }

        /// <summary>
        /// Gets or sets the related notification.
        /// </summary>
        /// <value>The value.</value>
        public virtual IChangeNotification RelatedNotification { get; set; }

        /// <summary>
        /// Id maps to FieldChangeId, which is a separate number from FieldDefinitionId; the latter
        /// refers to the field that changed.
        /// </summary>
        public override long Id { get { return this.FieldChangeId; } protected set { this.FieldChangeId = value; } }
    }
}
