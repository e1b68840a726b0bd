using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;

namespace update.Crm.BusinessObjects
{
    /// <summary>
    ///     Represents a volatile field schema.
    /// </summary>
    public class VolatileFieldSchema
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="VolatileFieldSchema" /> class.
        /// </summary>
        /// <param name="fieldLabel">The field label.</param>
        /// <param name="dataType">Type of the data.</param>
        public VolatileFieldSchema(string fieldLabel, FieldDataType dataType)
        {
            DataType = dataType;
            Label = fieldLabel;
            // A value of -1 marks the ID as unset, and Create then assigns the next synthetic ID
            // in its place.
            FieldId = -1;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="VolatileFieldSchema" /> class.
        /// </summary>
        /// <param name="fieldLabel">The field label.</param>
        public VolatileFieldSchema(string fieldLabel) : this(fieldLabel, FieldDataType.Text) {}

        /// <summary>
        ///     Gets the field label.
        /// </summary>
        public string Label
        {
            get;
            // The label is fixed at construction because it becomes both the field name and the
            // field label in the generated schema.
            private set;
        }

        /// <summary>
        /// Gets or sets the field id.
        /// </summary>
        public int FieldId { get; set; }

        /// <summary>
        ///     Gets the type of the data.
        /// </summary>
        public FieldDataType DataType { get; private set; }

        /// <summary>
        ///     Gets or sets the length of the field.
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        /// Gets or sets the format, i.e. the type of value in the UI (e.g. text, E-Mail, phone...).
        /// </summary>
        /// <value>The format of the field.</value>
        public FieldFormats Format { get; set; }
    }
}
