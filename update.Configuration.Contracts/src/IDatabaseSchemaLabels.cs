using System.Collections.Generic;

namespace update.Configuration.Contracts
{
    /// <summary>
    /// Provides metadata and labels required for a specific configuration of a database belonging to update (maintained in the 'Shell' database).
    /// </summary>
    public interface IDatabaseSchemaLabels
    {
        /// <summary>
        /// Enumerates all info area labels.
        /// </summary>
        IEnumerable<InfoAreaLabel> InfoAreaLabels { get; } 
 
        /// <summary>
        /// Gets the labels for the given info area.
        /// </summary>
        /// <param name="infoAreaId">The ID of the info area to enumerate all the fields for.</param>
        /// <returns>All field labels for the indicated info area which resulted from enumerating all the labels
        /// defined for the indicated configuration. The list is empty in case the indicated info area could not
        /// be found.</returns>
        IEnumerable<FieldLabel> GetLabelsForInfoAreaId(string infoAreaId);

        /// <summary>
        /// Enumerates all field labels stored in this object.
        /// </summary>
        IEnumerable<FieldLabel> FieldLabels { get; }

        /// <summary>
        /// Gets the field label for the given info area ID and field ID.
        /// </summary>
        /// <param name="infoAreaId">The ID of the info area to retrieve the field label for.</param>
        /// <param name="fieldId">The ID of the field to get the label for.</param>
        /// <returns>The label of the field corresponding to the given info area ID and field ID if any,
        /// <c>null</c> in case the indicated info area or field could not be found.</returns>
        FieldLabel this[string infoAreaId, int fieldId] { get; }

        /// <summary>
        /// Gets the labels for the given info area ID.
        /// </summary>
        /// <param name="infoAreaId">The ID of the info area to get the name and description for.</param>
        /// <returns>The name and description of the indicated info area corresponding to the current configuration ID.
        /// <c>null</c> in case the indicated info area could not be found.</returns>
        InfoAreaLabel GetInfoAreaLabel(string infoAreaId);
    }
}
