using update.Crm.Contracts;
using update.Mobile.Models.Reps;

namespace update.Mobile.Services
{
    /// <summary>
    /// Creates instances of the <see cref="Reps"/> class and its related models.
    /// </summary>
    public interface IRepsService
    {
        /// <summary>
        /// Creates instance of <see cref="Reps" /> class with override of
        /// the <see cref="SearchActionMenuName" /> of <see cref="RepsOptions"/> property.
        /// </summary>
        /// <param name="options">A container of generation parameters.</param>
        /// <returns>Instance of <see cref="Reps"/> generated with included parameters.</returns>
        Reps CreateSelector(RepsOptions options);

        /// <summary>
        /// Creates collection of the <see cref="Reps" /> instances based by pagination enabler.
        /// </summary>
        /// <param name="options">A container of generation parameters.</param>
        /// <returns>Instance of <see cref="Reps"/> generated with included parameters.</returns>
        Reps CreateSearch(RepsOptions options);

        /// <summary>
        /// Creates instance of <see cref="RepList"/> class.
        /// </summary>
        /// <param name="options">A container of generation parameters.</param>
        /// <returns>Instance of <see cref="RepList"/> generated with included parameters.</returns>
        RepList CreateList(RepsOptions options);

        /// <summary>
        /// Creates a text value representing a given rep.
        /// </summary>
        /// <param name="rep">A rep descriptor to convert.</param>
        /// <returns>A string value representing a rep.</returns>
        string GetRepText(IRepDescriptorBase rep);
    }
}
