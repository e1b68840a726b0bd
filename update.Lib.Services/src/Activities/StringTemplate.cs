/*
 * Fills a text template with values from a dictionary of placeholders and returns the composed
 * string, logging the template, the pairs and the result when LoggingEnabled is set. The
 * substitution itself is delegated to the FormatVar extension.
 */
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Lib.Services.Activities
{
    /// <summary>
    /// Represents an activity that composes a string
    /// based on placeholders and values.
    /// </summary>
    public sealed class StringTemplate : CodeActivity<string>
    {
        /// <summary>
        /// Template containing placeholders, e.g. 'Hello ${name}'.
        /// </summary>
        public InArgument<string> Template { get; set; }

        /// <summary>
        /// Dictionary containing values for placeholders.
        /// </summary>
        public InArgument<IDictionary<string, string>> Placeholders { get; set; }

        /// <summary>
        /// Enables logging (default is false).
        /// </summary>
        [DefaultValue(false)]
        public InArgument<bool> LoggingEnabled { get; set; }

        /// <summary>
        /// Executes the code of this activity.
        /// </summary>
        protected override string Execute(CodeActivityContext context)
        {
            var template = context.GetValue(Template);
            // A null or empty template is returned unchanged before anything is logged, so null
            // stays null.
            if (string.IsNullOrEmpty(template))
            {
                return template;
            }

            // LoggingEnabled is read only after the template is known to be non-empty.
            var loggingEnabled = context.GetValue(LoggingEnabled);

            if (loggingEnabled)
            {
                Log.Current.Info(LogFacilities.StringTemplateActivity, "Parameters:");
                Log.Current.Info(LogFacilities.StringTemplateActivity, string.Format(CultureInfo.InvariantCulture, "Template: \n\r {0}", template));
            }

            // retrieve the placeholder values dictionary
            var placeholders = context.GetValue(Placeholders);
            // Without a Placeholders dictionary, no substitution takes place and the template
            // comes back as given.
            if (placeholders != null)
            {
                if (loggingEnabled)
                {
                    Log.Current.Info(LogFacilities.StringTemplateActivity, "Placeholders:");
                    // Every pair is written to the log together with its value, one entry per
                    // pair.
                    foreach (var pair in placeholders)
                    {
                        Log.Current.Info(LogFacilities.StringTemplateActivity, string.Format(CultureInfo.InvariantCulture, "Key: {0} Value: {1}", pair.Key, pair.Value));
                    }
                    Log.Current.Info(LogFacilities.StringTemplateActivity, "Applying values to template...");
                }

                // apply placeholders to template
                template = template.FormatVar(placeholders);
            }

            if (loggingEnabled)
            {
                Log.Current.Info(LogFacilities.StringTemplateActivity, string.Format(CultureInfo.InvariantCulture, "Result: \n\r {0}", template));
            }

            // Returns the substituted text, or the original template when no dictionary was
            // supplied.
            return template;
        }
    }
}
