namespace Belnevo.NotificationsEngine.DomainModel
{
    /// <summary>
    /// FieldChange DataTransferObject.
    /// </summary>
    public class FieldChange
    {
        /// <summary>
        /// Gets or sets the field definition id.
        /// </summary>
        /// <value>
        /// The field definition id.
        /// </value>
        public long FieldDefinitionId { get; set; }
        /// <summary>
        /// Gets or sets the name of the field definition.
        /// </summary>
        /// <value>
        /// The name of the field definition.
        /// </value>
        public string FieldDefinitionName { get; set; }
        /// <summary>
        /// Gets or sets the type of the field definition.
        /// </summary>
        /// <value>
        /// The type of the field definition.
        /// </value>
        public string FieldDefinitionType { get; set; }
        /// <summary>
        /// Gets or sets the updated value.
        /// </summary>
        /// <value>
        /// The updated value.
        /// </value>
        public string UpdatedValue { get; set; }
        /// <summary>
        /// Gets or sets the old value.
        /// </summary>
        /// <value>
        /// The old value.
        /// </value>
        public string OldValue { get; set; }
    }
}
