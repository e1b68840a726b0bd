using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Services;

namespace update.Lib.Contracts.Reporting {
    /// <summary>
    /// Creates and loads reports.
    /// </summary>
    public interface IReportingService {
        IReport CreateReport();
        IReport LoadReport(string fileName);
        IReport LoadReport(XmlElement reportXmlElement);
    }

    /// <summary>
    /// A report definition: arguments, data sources, an output template and transformations.
    /// </summary>
    public interface IReport {
        string ContentType { get; set; }
        Encoding Encoding { get; set; }
        string FileName { get; }
        IDictionary<string, IReportArgument> Arguments { get; }
        IDictionary<string, IReportDataSource> DataSources { get; }
        IDictionary<string, XmlElement> DataSourceParameters { get; }
        IList<IReportDataSourceOutput> DataSourceOutputs { get; }
        XmlElement OutputTemplateElement { get; set; }
        IList<IReportTransformation> Transformations { get; }
        IReportCommand CreateCommand(IServiceLocator services);
        IReportArgument CreateArgument(string name, object defaultValue);
        IReportTransformation CreateTransformation(ServiceId serviceId, XmlElement parametersElement);
        IReportDataSourceOutput CreateDataSourceOutput(string dataSourceId, string id);
    }

    /// <summary>
    /// One run of a report.
    /// </summary>
    public interface IReportCommand {
        IReport Report { get; }
        IServiceLocator Services { get; }
        IDictionary<string, object> ArgumentValues { get; }
        IDictionary<string, object> DefaultArgumentValues { get; }
        IOutput Output { get; set; }
        event EventHandler<ReportCommandEventArgs> PreExecute;
        event EventHandler<ReportCommandEventArgs> PostExecute;
        void Execute();
    }

    /// <summary>
    /// Arguments of the report command events.
    /// </summary>
    public class ReportCommandEventArgs : EventArgs {
        public ReportCommandEventArgs(IReportCommand command) {
            Command = command;
        }
        public IReportCommand Command { get; private set; }
        public bool Successful { get; set; }
    }

    /// <summary>
    /// A report argument.
    /// </summary>
    public interface IReportArgument {
        string Name { get; }
        object DefaultValue { get; }
    }

    /// <summary>
    /// A transformation step: the transformer's service id and its parameters.
    /// </summary>
    public interface IReportTransformation {
        ServiceId ServiceId { get; }
        XmlElement ParametersElement { get; }
    }

    /// <summary>
    /// The output of a data source, with its own transformations.
    /// </summary>
    public interface IReportDataSourceOutput {
        string DataSourceId { get; }
        string Id { get; }
        IList<IReportTransformation> Transformations { get; }
    }

    /// <summary>
    /// Writes report data to the output the host gives.
    /// </summary>
    public interface IReportDataSource {
        void Export(IReportDataSourceHost host);
    }

    /// <summary>
    /// A data source that is configured from its parameters element.
    /// </summary>
    public interface ILoadableReportDataSource : IReportDataSource {
        void Load(XmlElement parametersElement);
    }

    /// <summary>
    /// What a data source gets from the running report.
    /// </summary>
    public interface IReportDataSourceHost {
        IReportCommand Command { get; }
        string DataSourceId { get; }
        IOutput GetOutput();
    }

    /// <summary>
    /// Transforms report content (e.g. XSLT, PDF).
    /// </summary>
    public interface ITransformer {
        void Transform(ITransformationRequest request);
    }

    /// <summary>
    /// One transformation: input, output, the command and the parameters.
    /// </summary>
    public interface ITransformationRequest {
        IInput Input { get; }
        IOutput Output { get; }
        IReportCommand Command { get; }
        XmlElement ParametersElement { get; }
    }
}
