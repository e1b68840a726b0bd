namespace Belnevo.NotificationsEngine.DomainModel
{
    /// <summary>
    /// FieldDefinition DataTransferObject.
    /// </summary>
    public class FieldDefinition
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
    }
}
