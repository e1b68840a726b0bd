using Belnevo.Infrastructure.PersistenceModel;

namespace Belnevo.NotificationsEngine.EntityModel
{
    /// <summary>
    /// Represents an CLR object with only property getters and setters.
    /// </summary>
    public interface IFieldChange : IGenericEntity<long>
    {
        /// <summary>
        /// Gets or sets the Id of the changed field.
        /// </summary>
        /// <value>The value.</value>
        long FieldChangeId { get; set; }

        /// <summary>
        /// Gets or sets the Definition Id of the field.
        /// </summary>
        /// <value>The value.</value>
        long FieldDefinitionId { get; set; }

        /// <summary>
        /// Gets or sets the definition name for the field.
        /// </summary>
        /// <value>The value.</value>
        string FieldDefinitionName { get; set; }

        /// <summary>
        /// Gets or sets the definition type for the field.
        /// </summary>
        /// <value>The value.</value>
        string FieldDefinitionType { get; set; }


        /// <summary>
        /// Gets or sets the updated value.
        /// </summary>
        /// <value>The value.</value>
        string UpdatedValue { get; set; }


        /// <summary>
        /// Gets or sets the old value.
        /// </summary>
        /// <value>The value.</value>
        string OldValue { get; set; }


        /// <summary>
        /// Gets or sets the related notification.
        /// </summary>
        /// <value>The value.</value>
        IChangeNotification RelatedNotification { get; set; }
    }
}
