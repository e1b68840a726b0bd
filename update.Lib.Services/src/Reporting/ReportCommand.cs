/*
 * Runs a report definition: it fills in default arguments, reads report data sources into
 * in-memory buffers, writes the output template with reporting-namespace elements replaced by
 * argument values and data source output, and can pipe the result through a chain of transformers.
 * Execute is the only entry point, and its order matters: arguments are filled before the
 * PreExecute handlers run, and all data sources are read before the template is walked, because
 * template elements look results up by id. The buffered results live in two dictionaries that
 * ProcessDataSourceOutputTemplate reads and that Cleanup disposes. Output must be assigned before
 * Execute.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using update.Lib.Contracts;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Reporting;
using update.Lib.Contracts.Services;
using update.Lib.Exports;
using update.Lib.Extensions;
using update.Lib.IO;
using update.Lib.Logging;
using update.Lib.Xml;

namespace update.Lib.Services.Reporting
{
    /// <summary>
    /// Disposing releases the buffered data source streams through the same Cleanup that Execute
    /// runs in its finally block.
    /// </summary>
    internal sealed class ReportCommand : IReportCommand, IDisposable
    {
        /// <summary>
        /// Both argument dictionaries compare keys case-insensitively, so "$now" and "$Now" are the
        /// same entry.
        /// </summary>
        private readonly IDictionary<string, object> _argumentValues;
        private readonly IDictionary<string, object> _defaultArgumentValues;
        /// <summary>
        /// Keyed by data source id and filled only by ReadDataSources, so it stays empty when the
        /// report has no output template.
        /// </summary>
        private readonly IDictionary<string, SmartStream> _dataSourceResult;
        /// <summary>
        /// Keyed by data source output id; an entry without transformations holds the very same
        /// stream object as the matching _dataSourceResult entry.
        /// </summary>
        private readonly IDictionary<string, SmartStream> _dataSourceOutputResult;
        private readonly IServiceLocator _services;
        private readonly Report _report;

        /// <summary>
        /// Fragment conformance lets StreamToXml read data source output that is not a
        /// single-rooted document.
        /// </summary>
        private static readonly XmlReaderSettings _xmlReaderSettings = new XmlReaderSettings
        {
            ConformanceLevel = ConformanceLevel.Fragment,
        };

        /// <summary>
        /// No argument is checked here, and Output is left unset; Execute, ReadDataSources and
        /// CreateIntermediateOutput all read Output, so it has to be assigned first.
        /// </summary>
        internal ReportCommand(Report report, IServiceLocator services)
        {
            _report = report;
            _argumentValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            _defaultArgumentValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            _dataSourceResult = new Dictionary<string, SmartStream>();
            _dataSourceOutputResult = new Dictionary<string, SmartStream>();
            _services = services;
        }

        public IReport Report
        {
            get { return _report; }
        }

        public IDictionary<string, object> ArgumentValues
        {
            get { return _argumentValues; }
        }

        public IDictionary<string, object> DefaultArgumentValues
        {
            get { return _defaultArgumentValues; }
        }

        public IOutput Output
        {
            get; set;
        }

        public event EventHandler<ReportCommandEventArgs> PreExecute;
        public event EventHandler<ReportCommandEventArgs> PostExecute;

        public IServiceLocator Services
        {
            get { return _services; }
        }

        #region Execution

        /// <summary>
        /// With no output template the single data source writes straight to the output; with a
        /// template, every data source is buffered first and the template is expanded. When the
        /// report has transformations, that result goes to an in-memory buffer and is then sent
        /// through the chain into Output. The data source count check and ReadDataSources run
        /// before the try block, so their exceptions propagate unwrapped and neither Cleanup nor
        /// PostExecute runs for them.
        /// </summary>
        public void Execute()
        {
            var success = false;

            // Defaults are written before PreExecute, so PreExecute handlers can see or replace
            // $Now, $Today and the report file values.
            FillDefaultArguments();
            OnPreExecute();

            var hasOutputTemplateElement = Report.OutputTemplateElement != null;
            if (hasOutputTemplateElement == false)
            {
                // Check there is exactly one data source
                if (Report.DataSources.Count != 1)
                {
                    // With exactly one data source, ReadDataSource(IOutput) later calls Single()
                    // on the data sources, and this check is what that call depends on.
                    throw new InvalidOperationException("Failed to execute report command! Multiple data source are only supported if an output template has been specified.");
                }
            }
            else
            {
                // All data sources are exported now, in the order the dictionary enumerates them,
                // because the template may refer to any of them in any order.
                ReadDataSources();
            }

            var hasTransformations = HasTransformations(Report);

            var xmlWriterSettings = new XmlWriterSettings
            {
                NamespaceHandling = NamespaceHandling.OmitDuplicates,
            };

            // Without transformations, Output is the final target and gets the report encoding and
            // the XML content type; with transformations, these values on Output are left to the
            // transformers.
            if (hasTransformations == false)
            {
                xmlWriterSettings.Encoding = Report.Encoding;
                Output.Encoding = Report.Encoding;
                Output.ContentType = "application/xml";
            }

            // The intermediate output is an in-memory buffer that shares Output's headers and
            // later serves as input to the transformation chain.
            var outputToUse = !hasTransformations
                ? Output
                : CreateIntermediateOutput();

            try
            {
                if (hasOutputTemplateElement == false)
                {
                    ReadDataSource(outputToUse);
                }
                else
                {
                    outputToUse.ContentType = "application/xml";
                    
                    var outputStream = outputToUse.GetOutputStream();
                    var outputXmlWriterSettings = new XmlWriterSettings
                    {
                        Encoding = outputToUse.Encoding,
                        NamespaceHandling = NamespaceHandling.OmitDuplicates,
                    };

                    // The writer uses the encoding of outputToUse, which is the report encoding
                    // only when there are no transformations.
                    using (var outputXmlWriter = XmlWriter.Create(outputStream, outputXmlWriterSettings))
                    {
                        outputXmlWriter.WriteStartDocument();

                        // The reader starts at the template element itself, so that element is
                        // copied to the output unless it is in the reporting namespace.
                        using (var reader = new XmlNodeReader(Report.OutputTemplateElement))
                        {
                            ProcessTemplateElements(reader, outputXmlWriter);
                        }

                        outputXmlWriter.WriteEndDocument();
                    }
                }

                if (hasTransformations)
                {
                    // The buffered template result becomes the chain's input, and the chain's last
                    // transformer writes into the real Output.
                    var transformationRequest = new TransformationRequest
                    {
                        Input = new StreamInput(outputToUse),
                        Output = Output,
                        Command = this,
                    };
                    ApplyTransformations(Report.Transformations, transformationRequest);
                }

                success = true;
            }
            catch (Exception exception)
            {
                // Corrupting-state exceptions are rethrown unchanged; any other exception is
                // wrapped in a BusinessLogicException that keeps the original as its inner
                // exception.
                if (exception.IsCorruptingState())
                {
                    throw;
                }

                throw new BusinessLogicException(ErrorUids.Reporting.Unspecified, "Failed to create report.", exception);
            }
            finally
            {
                // Only the intermediate buffer is disposed here; the caller's Output is never
                // disposed, but its stream is closed below, even after a failure.
                if (outputToUse != Output)
                {
                    outputToUse.Dispose();
                }

                if (Output != null)
                {
                    Output.GetOutputStream().Close();
                }

                Cleanup();
                // PostExecute runs last, after the buffers are released, and reports false when an
                // exception left the try block.
                OnPostExecute(success);
            }
        }

        /// <summary>
        /// The same args instance, with Successful set to true, goes first to the instance handlers
        /// and then to the optional "/Reports/PreExecute" hub event, so a handler sees changes made
        /// by earlier handlers.
        /// </summary>
        private void OnPreExecute()
        {
            var eventArgs = new ReportCommandEventArgs(this) { Successful = true };

            if (PreExecute != null)
            {
                PreExecute(this, eventArgs);
            }

            var eventHub = _services.TryGet<IEventHub>();
            if (eventHub != null)
            {
                var preExecuteEvent = eventHub.TryGetEvent<ReportCommandEventArgs>("/Reports/PreExecute");
                if (preExecuteEvent != null)
                {
                    preExecuteEvent.Raise(this, eventArgs);
                }
            }
        }

        /// <summary>
        /// Mirrors OnPreExecute, but Successful carries the result of Execute and the hub event is
        /// "/Reports/PostExecute".
        /// </summary>
        private void OnPostExecute(bool success)
        {
            var eventArgs = new ReportCommandEventArgs(this) { Successful = success };

            if (PostExecute != null)
            {
                PostExecute(this, eventArgs);
            }

            var eventHub = _services.TryGet<IEventHub>();
            if (eventHub != null)
            {
                var postExecuteEvent = eventHub.TryGetEvent<ReportCommandEventArgs>("/Reports/PostExecute");
                if (postExecuteEvent != null)
                {
                    postExecuteEvent.Raise(this, eventArgs);
                }
            }
        }

        #endregion
        #region Releasing resources

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Cleanup();
        }

        /// <summary>
        /// Null entries are skipped. Because an output entry can share its stream with a data
        /// source entry, one stream can be disposed by both loops. The dictionaries are not
        /// cleared.
        /// </summary>
        private void Cleanup()
        {
            foreach (var sharedStream in _dataSourceResult.Values.Where(v => v != null))
            {
                sharedStream.Dispose();
            }

            foreach (var sharedStream in _dataSourceOutputResult.Values.Where(v => v != null))
            {
                sharedStream.Dispose();
            }
        }

        #endregion
        #region Reading data sources

        /// <summary>
        /// Runs on every Execute and overwrites any caller value under these keys. $ReportFile and
        /// $ReportDirectory are set only when FileName is not null; for example, "C:\r\a.xml" gives
        /// "C:\r" as the directory.
        /// </summary>
        private void FillDefaultArguments()
        {
            _argumentValues["$Now"] = DateTime.Now;
            _argumentValues["$Today"] = DateTime.Today;
            if (_report.FileName != null)
            {
                _argumentValues["$ReportFile"] = _report.FileName;
                _argumentValues["$ReportDirectory"] = Path.GetDirectoryName(_report.FileName);
            }
        }

        /// <summary>
        /// The first pass exports each data source into its own buffer, which carries Output's
        /// headers. The second pass builds each named output. An output without transformations
        /// reuses the data source buffer. An output with transformations gets a new buffer with the
        /// transformed result. An output whose DataSourceId names no data source fails on the
        /// dictionary indexer.
        /// </summary>
        private void ReadDataSources()
        {
            foreach (var dataSource in Report.DataSources)
            {
                var dataSourceResult = new SmartStream { KeepOpen = true };
                ReadDataSource(dataSource.Key, dataSource.Value, new StreamOutput(dataSourceResult, Output.Headers));

                _dataSourceResult[dataSource.Key] = dataSourceResult;
            }

            foreach (var dataSourceOutput in Report.DataSourceOutputs)
            {
                if (HasTransformations(dataSourceOutput) == false)
                {
                    _dataSourceOutputResult[dataSourceOutput.Id] = _dataSourceResult[dataSourceOutput.DataSourceId];
                }
                else
                {
                    var resultStream = new SmartStream { KeepOpen = true };
                    ApplyTransformationsToText(_dataSourceResult[dataSourceOutput.DataSourceId], resultStream, dataSourceOutput.Transformations);

                    _dataSourceOutputResult[dataSourceOutput.Id] = resultStream;
                }
            }
        }

        /// <summary>
        /// Used only when there is no template. The host decides on the output lazily: when the
        /// single data source output (SingleOrDefault throws if there are several) has
        /// transformations, the data source gets an intermediate buffer that is then transformed
        /// into the given output. Otherwise it writes to that output directly.
        /// </summary>
        private void ReadDataSource(IOutput output)
        {
            var dataSourceData = Report.DataSources.Single();
            var dataSource = dataSourceData.Value;

            IOutput intermediateOutput = null;
            var dataSourceHost = new DataSourceHost(() =>
            {
                if (HasTransformations(Report.DataSourceOutputs.SingleOrDefault()))
                {
                    intermediateOutput = CreateIntermediateOutput();
                    return intermediateOutput;
                }

                return output;
            })
            {
                Command = this,
                DataSourceId = dataSourceData.Key,
            };

            try
            {
                ReadDataSource(dataSourceHost, dataSource);
                var dataSourceOutput = Report.DataSourceOutputs.SingleOrDefault();

                if (HasTransformations(dataSourceOutput))
                {
                    // This is also reached when the data source never calls GetOutput, because the
                    // intermediate output is created only inside that callback.
                    if (intermediateOutput == null)
                    {
                        throw new InvalidOperationException("Report data source must not add transformations after calling 'GetOutput()' on 'IReportDataSourceHost'.");
                    }

                    var transformationRequest = new TransformationRequest
                    {
                        Input = new StreamInput(intermediateOutput),
                        Output = output,
                        Command = this,
                    };

                    ApplyTransformations(dataSourceOutput.Transformations, transformationRequest);
                }
            }
            finally
            {
                // The intermediate buffer is released even when the export or a transformation
                // throws.
                if (intermediateOutput != null)
                {
                    intermediateOutput.Dispose();
                }
            }
        }

        /// <summary>
        /// Used for buffered multi-source reading; the host always hands out the given output,
        /// because per-output transformations are applied later in ReadDataSources.
        /// </summary>
        private void ReadDataSource(string dataSourceId, IReportDataSource dataSource, IOutput output)
        {
            var dataSourceHost = new DataSourceHost(() =>
            {
                return output;
            })
            {
                Command = this,
                DataSourceId = dataSourceId,
            };

            ReadDataSource(dataSourceHost, dataSource);
        }

        /// <summary>
        /// A loadable data source that has a parameters element under its id gets that element
        /// after template processing, so r:ArgumentValue inside it is already replaced; Load always
        /// runs before Export.
        /// </summary>
        private void ReadDataSource(IReportDataSourceHost host, IReportDataSource dataSource)
        {
            var loadableDataSource = dataSource as ILoadableReportDataSource;
            XmlElement configurationElement;
            if (loadableDataSource != null && Report.DataSourceParameters.TryGetValue(host.DataSourceId, out configurationElement))
            {
                loadableDataSource.Load(ProcessTemplateElements(configurationElement));
            }

            dataSource.Export(host);
        }

        #endregion
        #region Template handling

        /// <summary>
        /// Returns null for null. Otherwise the node is written through the template processor into
        /// a string and loaded into a new document with no XML resolver, and the root element of
        /// that document is returned. The result is therefore detached from the report document,
        /// and LoadXml throws if the processed output has no single root element.
        /// </summary>
        private XmlElement ProcessTemplateElements(XmlNode templateElement)
        {
            if (templateElement == null)
            {
                return null;
            }

            // NOTE: Must user XmlNodeReader to get xmlns attributes inherited from parent XML elements.
            //       Otherwise, namespaces could not be resolved below.
            var stringWriter = new StringWriter();
			using (var templateXmlWriter = new XmlTextWriter(stringWriter))
			using (var reader = new XmlNodeReader(templateElement))
            {
                ProcessTemplateElements(reader, templateXmlWriter);
            }

			var processedDoc = new XmlDocument { XmlResolver = null };
			processedDoc.LoadXml(stringWriter.ToString());

			return processedDoc.DocumentElement;
        }

        /// <summary>
        /// EndElement closes the current output element. WriteNode copies any other non-element
        /// node and itself advances the reader, so readNext is cleared to avoid skipping the
        /// following node. Elements go to ProcessTemplateElement first and are copied as a start
        /// tag with their attributes when it declines them.
        /// </summary>
        private void ProcessTemplateElements(XmlReader reader, XmlWriter writer)
        {
            var read = reader.Read();
            while (read)
            {
                var readNext = true;
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    writer.WriteEndElement();
                }
                else if (reader.NodeType != XmlNodeType.Element)
                {
                    writer.WriteNode(reader, true);
                    readNext = false;
                }
                else
                {
                    if (ProcessTemplateElement(reader, writer, ref readNext) == false)
                    {
                        writer.WriteStartElement(reader.LocalName, reader.NamespaceURI);
                        writer.WriteAttributes(reader, true);
                    }
                }

                if (readNext)
                {
                    read = reader.Read();
                }
            }
        }

        /// <summary>
        /// Returns true when the element was handled. Elements outside the reporting namespace, or
        /// with an unknown local name inside it, return false and are copied as-is.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "2#")]
        private bool ProcessTemplateElement(XmlReader reader, XmlWriter writer, ref bool readNext)
        {
            if (reader.NamespaceURI != XmlNamespaces.Reporting)
            {
                return false;
            }

            // NOTE: local names should be unique (which is required due to XPath)
            switch (reader.LocalName)
            {
                case "ArgumentValue":
                    ProcessArgumentValueTemplate(reader, writer);
                    return true;
                case "DataSourceOutput":
                    ProcessDataSourceOutputTemplate(reader, writer, ref readNext);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// A 'name' attribute is required. With 'attribute', the value goes onto the element the
        /// writer currently has open, which XmlWriter allows only before that element has any
        /// content. Without it, the value becomes element content through WriteArgument.
        /// </summary>
        private void ProcessArgumentValueTemplate(XmlReader reader, XmlWriter writer)
        {
            var argumentName = reader.GetAttribute("name");
            var targetAttributeName = reader.GetAttribute("attribute");

            if (argumentName == null)
            {
                throw new InvalidOperationException("<r:ArgumentValue> element must have a 'name' attribute.");
            }

            if (targetAttributeName != null)
            {
                // Output value instead of writing an element.
                var value = this.GetArgumentValue(argumentName);
                var stringValue = XmlTools.ToXmlString(value);

                if (stringValue == null)
                {
                    throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "Argument of type '{0}' cannot be written to attribute.", value.GetType()));
                }

                writer.WriteAttributeString(targetAttributeName, stringValue);
            }
            else
            {
                // Output element
                WriteArgument(argumentName, writer);
            }

            // Emptiness is checked after the value has been written, so a non-empty element fails
            // with partial output already in the writer.
            if (reader.IsEmptyElement == false)
            {
                throw new InvalidOperationException("<r:ArgumentValue> element must be empty.");
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "2#")]
        private void ProcessDataSourceOutputTemplate(XmlReader reader, XmlWriter writer, ref bool readNext)
        {
            var dataSourceId = reader.GetAttribute("dataSourceId");
            var dataSourceOutputId = reader.GetAttribute("id");

            if (string.IsNullOrEmpty(dataSourceOutputId) == false)
            {
                if (string.IsNullOrEmpty(dataSourceId) == false)
                {
                    throw new InvalidOperationException("Cannot specify both 'dataSourceId' and 'id' on <r:DataSourceOutput>");
                }

                var sharedStream = _dataSourceOutputResult[dataSourceOutputId];
                StreamToXml(sharedStream, writer);

                return;
            }

            if (string.IsNullOrEmpty(dataSourceId))
            {
                throw new InvalidOperationException("<r:DataSourceOutput> needs either 'dataSourceId' or 'id'");
            }

            if (_dataSourceResult.ContainsKey(dataSourceId) == false)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Data source '{0}' does not exist.", dataSourceId));
            }

            if (reader.IsEmptyElement)
            {
                var sharedStream = _dataSourceResult[dataSourceId];
                StreamToXml(sharedStream, writer);

                return;
            }

            // ReadInnerXml moves the reader past this element's end tag, which is why readNext is
            // cleared below. The <T> wrapper makes several children parse as one document.
            var innerXml = reader.ReadInnerXml();
            var innerDocument = new XmlDocument { XmlResolver = null };
            innerDocument.LoadXml(string.Format(CultureInfo.InvariantCulture, "<T>{0}</T>", innerXml));

            var namespaceManager = new XmlNamespaceManager(innerDocument.NameTable);
            // The prefix "r" is bound only for the XPath query, and it matches the reporting
            // namespace whatever prefix the template used; "//" finds transformations at any
            // depth.
            namespaceManager.AddNamespace("r", XmlNamespaces.Reporting);
            var transformations = new List<IReportTransformation>();

            var transformationElements = innerDocument.SelectNodes("//r:Transformation", namespaceManager);
            if (transformationElements != null)
            {
                foreach (var transformationElementAsObject in transformationElements)
                {
                    var transformationElement = transformationElementAsObject as XmlElement;
                    if (transformationElement != null)
                    {
                        transformations.Add(new ReportTransformation(transformationElement));
                    }
                }
            }

            readNext = false;

            // Without transformation children, any other child content is dropped and the raw data
            // source buffer is copied, as for an empty element.
            if (transformations.Count == 0)
            {
                var sharedStream = _dataSourceResult[dataSourceId];
                StreamToXml(sharedStream, writer);

                return;
            }

            using (var resultStream = new SmartStream { KeepOpen = true })
            {
                ApplyTransformationsToText(_dataSourceResult[dataSourceId], resultStream, transformations);
                StreamToXml(resultStream, writer);
            }
        }

        /// <summary>
        /// The input is labelled as XML. The output carries no headers, unlike the outputs made by
        /// CreateIntermediateOutput.
        /// </summary>
        private void ApplyTransformationsToText(Stream inputStream, Stream outputStream, ICollection<IReportTransformation> transformations)
        {
            var transformationRequest = new TransformationRequest
            {
                Command = this,
                Input = new StreamInput(inputStream)
                {
                    ContentType = "application/xml",
                },
                Output = new StreamOutput(outputStream),
            };

            ApplyTransformations(transformations, transformationRequest);
        }

        /// <summary>
        /// The buffer was just written, so it is rewound before it is read. The reader is moved to
        /// the first content node, and that node is copied with its default attributes into the
        /// open writer.
        /// </summary>
        private static void StreamToXml(Stream inputStream, XmlWriter outputXmlWriter)
        {
            // NOTE: replace stream position to start at the beginning.
            inputStream.Rewind();

            using (var xmlReader = XmlReader.Create(inputStream, _xmlReaderSettings))
            {
                if (xmlReader.MoveToContent() == XmlNodeType.XmlDeclaration)
                {
                    // Skip over XML declaration as it would make the output XML invalid.
                    xmlReader.Skip();
                }

                outputXmlWriter.WriteNode(xmlReader, true);
            }
        }

        /// <summary>
        /// The value is looked up by name and converted with XmlTools.ToXmlString; only string and
        /// char values are escaped.
        /// </summary>
        private void WriteArgument(string argumentName, XmlWriter outputXmlWriter)
        {
            var argumentValue = this.GetArgumentValue(argumentName);
            var valueString = XmlTools.ToXmlString(argumentValue);

            // Strings and chars are text and are escaped; the XML that ToXmlString gives for other
            // types is inserted into the output as markup.
            if (argumentValue is string || argumentValue is char)
            {
                outputXmlWriter.WriteString(valueString);
            }
            else
            {
                outputXmlWriter.WriteRaw(valueString);
            }
        }

        #endregion
        #region Transforms

        /// <summary>
        /// Chains the transformations. The first reads the outer input, each later one reads the
        /// previous request's output, and only the last writes to the outer output. Each step
        /// before the last writes into a new buffer that carries the outer output's headers. With
        /// one transformation, outer input goes straight to outer output. An empty collection
        /// throws ArgumentException, and the last buffer is disposed in finally.
        /// </summary>
        private void ApplyTransformations(ICollection<IReportTransformation> transformations, ITransformationRequest outerRequest)
        {
            if (transformations.Count == 0)
            {
                throw new ArgumentException("No transformations present.", "transformations");
            }

            TransformationRequest transformationRequest = null;
            SmartStream intermediateStream = null;

            try
            {
                var index = 0;

                foreach (var transformation in transformations)
                {
                    var previousTransformationRequest = transformationRequest;
                    transformationRequest = new TransformationRequest
                    {
                        Command = this,
                        Input = previousTransformationRequest != null ? new StreamInput(previousTransformationRequest.Output) : outerRequest.Input,
                    };

                    if (index == transformations.Count - 1)
                    {
                        transformationRequest.Output = outerRequest.Output;
                    }
                    else
                    {
                        if (intermediateStream != null)
                        {
                            intermediateStream.Dispose();
                        }

                        intermediateStream = new SmartStream { KeepOpen = true };
                        transformationRequest.Output = new StreamOutput(intermediateStream, outerRequest.Output.Headers);
                    }

                    ApplyTransformation(transformation, transformationRequest);
                    index++;
                }
            }
            finally
            {
                if (intermediateStream != null)
                {
                    intermediateStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Parameters go through template processing on each call, so argument values are replaced
        /// at transform time. The service locator is asked first; if it has no transformer, a
        /// ServiceId carrying a Type is instantiated directly. Name-only ids such as
        /// "Transformers/Csv" can therefore come only from the locator.
        /// </summary>
        private void ApplyTransformation(IReportTransformation transformation, TransformationRequest request)
        {
            request.ParametersElement = ProcessTemplateElements(transformation.ParametersElement);

            var serviceId = transformation.ServiceId;
            var transformer = _services.TryCreate<ITransformer>(serviceId);

            if (transformer == null && serviceId.Type != null)
            {
                transformer = ActivatorTools.CreateInstance(serviceId.Type) as ITransformer;
            }
            
            if (transformer == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Unknown transformer type '{0}'!", serviceId));
            }

            transformer.Transform(request);
        }

        #endregion
        #region Helpers

        /// <summary>
        /// Each call creates a new in-memory buffer that carries Output's headers, so Output must
        /// already be set.
        /// </summary>
        private StreamOutput CreateIntermediateOutput()
        {
            return new StreamOutput(new SmartStream { KeepOpen = true }, Output.Headers);
        }

        private static bool HasTransformations(IReport report)
        {
            return report.Transformations.Count > 0;
        }

        /// <summary>
        /// A null output or a null collection counts as having no transformations, which covers
        /// SingleOrDefault returning null when the report defines no data source output.
        /// </summary>
        private static bool HasTransformations(IReportDataSourceOutput dataSourceOutput)
        {
            return dataSourceOutput != null && dataSourceOutput.Transformations != null && dataSourceOutput.Transformations.Count > 0;
        }

        #endregion
        #region Helper classes

        /// <summary>
        /// A plain holder passed to each transformer: input, output, owning command, and processed
        /// parameters.
        /// </summary>
        private class TransformationRequest : ITransformationRequest
        {
            public IInput Input
            {
                get; set;
            }

            public IOutput Output
            {
                get; set;
            }

            public IReportCommand Command
            {
                get;
                set;
            }

            public XmlElement ParametersElement
            {
                get;
                set;
            }
        }

        /// <summary>
        /// The output comes from a factory that runs on each GetOutput call, so the choice between
        /// direct and intermediate output is made only when the data source asks for it.
        /// </summary>
        private class DataSourceHost : IReportDataSourceHost
        {
            private readonly Func<IOutput> _getOutput;

            public DataSourceHost(Func<IOutput> getOutput)
            {
                _getOutput = getOutput;
            }

            public IReportCommand Command
            {
                get;
                set;
            }

            public string DataSourceId
            {
                get;
                set;
            }

            public IOutput GetOutput()
            {
                return _getOutput();
            }
        }
        #endregion
    }
}
