using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs
{
    [Export(Name = "TodoJob/9", Scope = "$transient")]
    internal class ReportsExecuteBatchJob : TodoJobBase
    {
        /// <summary>
        /// Only the first parameter is checked for the markers, and everything before a marker is
        /// ignored. The text after it is taken as is, so "-xml MyReport" gives " MyReport" with a
        /// leading space.
        /// </summary>
        protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
        {
            var items = new List<ExecuteReportBatchRequestItem>();

            // use the first passed parameter to check if reports/document classes are defined as string or via file
            string reportFormatFileName = null;
            string parametersXml = null;
            if (request.Parameters.Length > 0)
            {
                string firstParam = request.Parameters[0];
                int xmlParamIndex = firstParam.IndexOf("-xml", StringComparison.Ordinal);
                if (xmlParamIndex >= 0)
                {
                    // Despite the variable name, this text is used as the format name of the
                    // single report. The request's remaining parameters become that report's
                    // options.
                    parametersXml = firstParam.Substring(xmlParamIndex + "-xml".Length);
                }
                else
                {
                    // Looked for only when "-xml" is absent, so "-xml" wins if the first parameter
                    // holds both markers.
                    int formatFileNameParamIndex = firstParam.IndexOf("-xfile", StringComparison.Ordinal);
                    if (formatFileNameParamIndex >= 0)
                        reportFormatFileName = firstParam.Substring(formatFileNameParamIndex + "-xfile".Length);
                }
            }

            if (parametersXml != null)
            {
                // one item - XML
                items.Add(ParseReportItem(parametersXml, request.Parameters.Skip(1)));
            }
            else if (reportFormatFileName != null)
            {
                // multiple items - text lines in a file
                foreach (string line in File.ReadAllLines(reportFormatFileName))
                {
                    // Blank lines come back as null and are skipped, so a file with only blank
                    // lines gives an empty batch.
                    ExecuteReportBatchRequestItem item = ParseReportItemOrDefault(line);
                    if (item != null)
                        items.Add(item);
                }
            }
            else
            {
                // Reached when there are no parameters at all, or when the first one holds neither
                // marker.
                throw new InvalidOperationException("Failed to executed report! Option '-xml' or '-xfile' must be specified.");
            }

            IBusinessObject linkedRecord = null;
            if (request.Todo != null)
            {
                linkedRecord = request.Todo.GetLinkedBusinessObject("$GenericLink");
            }

            var batchRequest = new ExecuteReportBatchRequest
            {
                Reports = items,
                Link = linkedRecord?.ToBaseRecordReference(),
                OnBehalfOfRepId = request.OnBehalfOfRepId
            };

            var session = services.Get<ISession>();
            var batchResponse = session.Reports.ExecuteBatch(batchRequest);

            // The service's result passes through unchanged, so this job adds no success rule of
            // its own.
            return new TodoExecutionResponse { Success = batchResponse.Success, Message = batchResponse.Summary };
        }

        private static ExecuteReportBatchRequestItem ParseReportItemOrDefault(string line)
        {
            if (String.IsNullOrWhiteSpace(line))
                return null;

            // The line is split at ';' by SplitWithEscape, with '\\' passed as the escape
            // character. The first part is the format name and the rest are options, for example
            // "Sales;1;0;DOC;kw".
            List<string> parameters = line.SplitWithEscape(";", '\\').ToList();
            return ParseReportItem(parameters.First(), parameters.Skip(1));
        }

        /// <summary>
        /// Always returns an item; the options can only change the four fields below.
        /// </summary>
        private static ExecuteReportBatchRequestItem ParseReportItem(string reportFormatName, IEnumerable<string> parameters)
        {
            var item = new ExecuteReportBatchRequestItem
            {
                FormatName = reportFormatName
            };

            // when not named return the 4 default values
            string[] possibleParamNames = { "save", "context", "doc.class", "keyword" };
            // A single parameter that starts with any of the four names, ignoring case, switches
            // every parameter to name=value parsing. This is a prefix test, so "savex=1" also
            // switches the mode, but the switch below then ignores the name "savex".
            bool areNamedFormat = false;
            foreach (string val in possibleParamNames)
            {
                if (parameters.Any(p => p.StartsWith(val, StringComparison.OrdinalIgnoreCase)))
                {
                    areNamedFormat = true;
                    break;
                }
            }

            if (!areNamedFormat)
            {
                List<string> parametersList = parameters.ToList();
                // The flags are parsed as ints and count as true only when above 0. In
                // "1;0;DOC;kw" SaveAsDocument is true and CreateLink false. A non-numeric value
                // such as "yes" makes int.Parse throw, and any parameters past the fourth are
                // ignored.
                if (parametersList.Count >= 1) item.SaveAsDocument = parametersList[0] != null && (int.Parse(parametersList[0], CultureInfo.CurrentCulture) > 0);
                if (parametersList.Count >= 2) item.CreateLink = parametersList[1] != null && (int.Parse(parametersList[1], CultureInfo.CurrentCulture) > 0);
                if (parametersList.Count >= 3) item.DocClassExternalKey = parametersList[2];
                if (parametersList.Count >= 4) item.Keyword = parametersList[3];
            }
            else
            {
                // named format
                foreach (string namedParams in parameters)
                {
                    // Only the part between the first and second '=' is kept, so "keyword=a=b"
                    // sets Keyword to "a".
                    var nameValue = namedParams.Split("=");
                    string name = nameValue[0].Trim().ToLower(CultureInfo.CurrentCulture);
                    // A parameter without '=' gets a null value, which makes the save and context
                    // flags false and clears doc.class or keyword.
                    string value = nameValue.Length > 1 ? nameValue[1].Trim() : null;

                    // Unknown names are ignored, and a name given twice keeps its last value
                    // because the parameters are applied in order.
                    switch (name)
                    {
                        case "save":
                            {
                                item.SaveAsDocument = value != null && int.Parse(value, CultureInfo.CurrentCulture) > 0;
                                break;
                            }
                        case "context":
                            {
                                item.CreateLink = value != null && int.Parse(value, CultureInfo.CurrentCulture) > 0;
                                break;
                            }
                        case "doc.class":
                            item.DocClassExternalKey = value;
                            break;
                        case "keyword":
                            item.Keyword = value;
                            break;
                    }
                }
            }

            return item;
        }
    }
}
