using System.Diagnostics.CodeAnalysis;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Mobile.Models;
using update.Mobile.Models.Expand;
using Expand = update.Mobile.Models.Expand.Expand;

namespace update.Mobile.Services
{
    /// <summary>
    /// Creates expands.
    /// </summary>
    public interface IExpandService
    {
        /// <summary>
        /// Creates an expand by the specified options.
        /// </summary>
        /// <param name="options">Options which are used to create an instance of a model.</param>
        /// <returns>A model instance or <b>null</b> if it cannot create a valid object.</returns>
        [NotNull]
        Expand Create(ExpandOptions options);

        /// <summary>
        /// Creates a details expand by the specified options.
        /// </summary>
        /// <param name="options">Options which are used to create an instance of a model.</param>
        /// <returns>A model instance or <b>null</b> if it cannot create a valid object.</returns>
        [NotNull]
        Expand CreateDetails(ExpandOptions options);

        /// <summary>
        /// Creates an overview expand by the specified options.
        /// </summary>
        /// <param name="options">Options which are used to create an instance of a model.</param>
        /// <returns>A model instance or <b>null</b> if it cannot create a valid object.</returns>
        [NotNull]
        Expand CreateOverview(ExpandOptions options);
            
        /// <summary>
        /// Creates an edit expand by the specified options.
        /// </summary>
        /// <param name="options">Options which are used to create an instance of a model.</param>
        /// <returns>A model instance or <b>null</b> if it cannot create a valid object.</returns>
        [NotNull]
        Expand CreateEdit(ExpandOptions options);

        /// <summary>
        /// Creates a new expand which has an empty value for all fields.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "The suffix 'new' is perfect for this situation")]
        Expand CreateNew(ExpandOptions options);

        /// <summary>
        /// Returns the configured expand unit for the record, or null when none is configured for
        /// it.
        /// </summary>
        [CanBeNull]
        update.Configuration.Contracts.Expand GetExpandUnit(RecordUid uid);

        /// <summary>
        /// Builds a command that saves the expand; nothing is written until the command runs.
        /// </summary>
        ICommand<ExpandSaveResult> CreateSaveCommand(ExpandSave options);
        /// <summary>
        /// Action the client runs once a save has finished.
        /// </summary>
        UrlAction GetActionAfterSave(ExpandOptions options);
        /// <summary>
        /// Builds the confirmation question shown before a record is deleted.
        /// </summary>
        QuestionModel GetDeleteQuestion(DeleteOptions options);
    }
}
