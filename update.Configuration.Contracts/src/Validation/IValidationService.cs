using System.Collections.Generic;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Export;

namespace update.Configuration.Contracts.Validation
{
	/// <summary>
	/// Validates a configuration hierarchy, deletes issues and exports the results.
	/// </summary>
	public interface IValidationService
	{
		///<summary>Gets all configuration validation results an issue identification IDs. Only members like elements with issues are reported back.</summary>
		///<returns>List of validation results</returns>
		[NotNull]
		IEnumerable<ValidationIssue> Validate(IConfigAndVerticalIdHierarchy configAndVerticalId);

		///<summary>Deletes some issues (most of the time this is hidden issues)</summary>
		///<param name="issues">List of issues to delete</param>
		///<exception cref="System.UnauthorizedAccessException">Thrown when the caller is unauthorized to delete issues</exception>
		void Delete(IConfigAndVerticalIdHierarchy configAndVerticalId, [NotNull] IEnumerable<ValidationIssue> issues);
			
		///<summary>
		/// This function exports given result set to outputStream
		/// </summary>
		/// <param name="output">The output to write the export to.</param>
		/// <param name="contentDisposition">What's the content disposition?</param>
		/// <param name="fileName">Suggested filename</param>
		void Export(IConfigAndVerticalIdHierarchy configAndVerticalId, IOutput output, string contentDisposition, string fileName);
	}
}
