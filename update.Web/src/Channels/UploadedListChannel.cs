using System.CodeDom.Compiler;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Views;
using update.Crm.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels.Feeds;
using update.Web.Contracts.Services;
using update.Web.Lib;

namespace update.Web.Channels
{
    /// <summary>
    /// Provides channel methods for uploaded lists.
    /// </summary>
    [Channel]
    public class UploadedListChannel : Channel
    {
        /// <summary>
        /// Gets the specified list.
        /// </summary>
        /// <param name="writer">The channel writer.</param>
        /// <param name="options">The list options.</param>
        [ChannelMethod]
        public void Get(IChannelWriter writer, GetListUploadOptions options)
        {
            if (options == null) throw new System.ArgumentNullException("options");

            var list = BuildListView(Services, options);
            var feed = new ListFeed(Services, list);
            feed.Feed(writer);
        }

        /// <summary>
        /// Exports an uploaded a list to a given file type.
        /// </summary>
        /// <param name="output">The output.</param>
        /// <param name="options">The options.</param>
        [ChannelMethod]
        public void Export(IOutput output, ExportListUploadOptions options)
        {
            var list = BuildListView(Services, options);

            var svc = Services.Get<IWebReportingService>();
            var request = new ExecuteReportRequest<ListView>
                {
                    Data = list,
                    Output = output,
                    Report = options.Report
                };
            svc.ExecuteReport(Services, request);
        }

        private static ListView BuildListView(IServiceLocator services, GetListUploadOptions options)
        {
            IQueryResultSet rs = ResultSetTools.CreateQueryResultSet(services, options.ResultSet);

            FieldControl FieldControl = null;
            if (!string.IsNullOrEmpty(options.FieldGroupName))
            {
                var config = services.Get<IConfigurationSession>();
                FieldControl = config.GetUnitService<IFieldControlService>()
                    .GetUnit(options.FieldGroupName, options.FieldControlType);
            }

            // if there is no FieldControl, then create it from the FieldInfos
            if (FieldControl == null) FieldControl = BuildFieldControl(options);

            AssociationModeTools.ApplyToFieldControl(FieldControl, options.AssociationMode);

            // generate ListView from FieldControl and results
            return new ListView
                {
                    FieldControl = FieldControl,
                    ResultSet    = rs,
                    Caption      = options.Caption,
                    InfoAreaId   = options.InfoAreaId,
                };
        }

        private static FieldControl BuildFieldControl(GetListUploadOptions options)
        {
            var fields = new System.Collections.Generic.List<FieldInfo>();
            foreach (var column in options.ResultSet.Columns)
            {
                fields.Add(new FieldInfo
                {
                    Alias = column.Alias,
                    FieldId = column.FieldId,
                    Attributes = column.Attributes,
                    InfoAreaId = column.InfoAreaId,
                    Label = new TextEntry { Text = column.Label }
                });
            }

            var panel = new FieldPanel { Fields = fields.ToArray() };
            return new FieldControl
            {
                UnitName = "Temp",
                UnitSubName = "List",
                Panels = new[] { panel }
            };
        }

        /// <summary>
        /// Provides options for retrieving a list.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class GetListUploadOptions
        {
            /// <summary>
            /// Gets or sets the list caption.
            /// </summary>
            /// <value>The list caption.</value>
            public string Caption { get; set; }

            /// <summary>
            /// Gets or sets the list info area id.
            /// </summary>
            /// <value>The list info area id.</value>
            public string InfoAreaId { get; set; }

            /// <summary>
            /// Gets or sets the result set.
            /// </summary>
            /// <value>The result set.</value>
            public UploadedResultSet ResultSet { get; set; }

            /// <summary>
            /// Gets or sets the catalog value transfer type.
            /// </summary>
            public CatalogValueEncoding CatalogValueEncoding { get; set; }

            /// <summary>Gets or sets the name of an information area's field control unit to which to limit the returned fields.</summary>
            /// <value>The name of an information area's field control unit to which to limit the returned fields.</value>
            public string FieldGroupName { get; set; }

            /// <summary>Gets or sets an unit type for which to look for.</summary>
            /// <value>An unit type.</value>
            public FieldControlType FieldControlType { get; set; }

            /// <summary>Gets or sets the association handling mode.</summary>
            /// <value>The association mode.</value>
            public QueryAssociationMode AssociationMode { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="GetListUploadOptions"/> class.
            /// </summary>
            public GetListUploadOptions() { }
        }

        /// <summary>
        /// Provides options for exporting a list.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class ExportListUploadOptions : GetListUploadOptions
        {
            /// <summary>Gets or sets the output Report parameters.</summary>
            public CreateReportCommandRequest Report { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="ExportListUploadOptions"/> class.
            /// </summary>
            public ExportListUploadOptions() { }
        }
    }
}
