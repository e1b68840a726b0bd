namespace update.Configuration.Designer.Channels
{
    using System.Collections.Generic;
    using update.Configuration.Contracts.Validation;
    using update.Lib.Contracts;
    using update.Lib.Extensions;
    using update.Lib.Contracts.Export;
    using update.Web.Base.Contracts.Channels;

    /// <summary>
    /// Provides the validation channel.
    /// </summary>
    [Channel]
    public class ValidationChannel : Channel
    {
        /// <summary>
        /// Runs the configuration validation and returns the items found. 
        /// </summary>
        /// <returns>The items found during the validation.</returns>
        public IEnumerable<ValidationIssue> Validate()
        {
            // The validation runs against the whole hierarchy of the current configuration, not
            // only the active configuration.
            return ConfigurationSession.Services.Get<IValidationService>().Validate(this.Configuration.Hierarchy);
        }

        /// <summary>
        /// Removes the given issues.
        /// </summary>
        /// <param name="issues">The issues to remove.</param>
        public void Delete(ValidationIssue[] issues)
        {
            // The issues are removed within the same hierarchy that Validate uses.
            ConfigurationSession.Services.Get<IValidationService>().Delete(this.Configuration.Hierarchy, issues);
        }

        /// <summary>
        /// Exports the given configuration items.
        /// </summary>
        /// <param name="output">The output to export to.</param>
        public void Export(IOutput output)
        {
            // The output is sent as an attachment under the fixed file name "Configuration
            // issues.csv".
            ConfigurationSession.Services.Get<IValidationService>().Export(
                this.Configuration.Hierarchy,
                output,
                "attachment",
                "Configuration issues.csv");
        }
    }
}
