/*
 * Merges values from an XML settings file into the workflow's parameter dictionary and returns
 * that same dictionary instance. The file is named by the "settings" parameter. Each child element
 * of the root settings element becomes a key named after the element, with its inner text as the
 * value. Every failure, from a missing parameter to unreadable XML, is logged and answered with
 * the parameters unchanged.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using update.Lib.Logging;

namespace update.Lib.Services.Activities
{
    /// <summary>
    /// Represents an activity that adds the values of a
    /// settings file to the workflow parameters.
    /// </summary>
    public sealed class WorkflowSettings : CodeActivity<IDictionary<string, string>>
    {
        /// <summary>
        /// Parameters of the workflow.
        /// </summary>
        public InArgument<IDictionary<string, string>> Parameters { get; set; }

        /// <summary>
        /// Executes the code of this activity.
        /// </summary>
        protected override IDictionary<string, string> Execute(CodeActivityContext context)
        {
            Log.Current.Info(LogFacilities.WorkflowSettingsActivity, "Compiling workflow settings list");

            var parameters = context.GetValue(Parameters);
            string settings;

            // Parameters must not be null, because TryGetValue is called on it directly; a missing
            // or blank "settings" entry ends the merge early.
            if (!parameters.TryGetValue("settings", out settings) || string.IsNullOrWhiteSpace(settings))
            {
                Log.Current.Info(LogFacilities.WorkflowSettingsActivity, "Workflow invoked without settings file parameter. Only URL parameters will be used.");
                return parameters;
            }

            var fileName = Environment.ExpandEnvironmentVariables(parameters["settings"]);

            if (!Path.IsPathRooted(fileName))
            {
                // Relative names resolve under the application's data/workflows folder, so
                // "site.xml" becomes BaseDirectory combined with data/workflows/site.xml.
                fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data/workflows", fileName);
            }

            Log.Current.Info(LogFacilities.WorkflowSettingsActivity, string.Format(CultureInfo.InvariantCulture, "Workflow settings source set to: {0}", fileName));

            // Reads the file by running the ReadFile activity synchronously through
            // WorkflowInvoker.
            var content = WorkflowInvoker.Invoke(new ReadFile { FileName = fileName });

            if (string.IsNullOrWhiteSpace(content))
            {
                Log.Current.Info(LogFacilities.WorkflowSettingsActivity, "File is empty or doesn't exist");
                return parameters;
            }

            // A null XmlResolver keeps LoadXml from fetching external resources such as DTDs.
            var xml = new XmlDocument { XmlResolver = null };

            try
            {
                xml.LoadXml(content);
            }
            catch (Exception ex)
            {
                Log.Current.Error(LogFacilities.WorkflowSettingsActivity, string.Format(CultureInfo.InvariantCulture, "Exception thrown when processing content of {0}: {1}", fileName, ex.Message));
                return parameters;
            }

            var nodes = xml.SelectNodes("/settings/*");
            if (nodes == null)
            {
                Log.Current.Info(LogFacilities.WorkflowSettingsActivity, string.Format(CultureInfo.InvariantCulture, "Could not find settings node in {0}", fileName));
                return parameters;
            }

            // Keys that already exist win, so values passed with the call override the file.
            // Because Where is evaluated lazily while Add runs, a name repeated in the file is
            // added only once, from its first element.
            foreach (var node in nodes.Cast<XmlNode>().Where(node => !parameters.ContainsKey(node.Name)))
            {
                parameters.Add(node.Name, node.InnerText);
                Log.Current.Info(LogFacilities.WorkflowSettingsActivity, string.Format(CultureInfo.InvariantCulture, "Parameter: {0} Value: {1}", node.Name, node.InnerText));
            }

            Log.Current.Info(LogFacilities.WorkflowSettingsActivity, "Processing of workflow settings finished.");

            return parameters;
        }
    }
}
