using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using update.Crm;
using update.Crm.BusinessObjects;
using update.Crm.Configuration;
using update.Crm.Contracts.Services;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Views;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels.Feeds;
using update.Web.Extensions;
using update.Web.Contracts.Services;
using update.Crm.Contracts.BusinessObjects;

namespace update.Web.Channels {

	/// <summary>
	/// Provides access to tree view data.
	/// </summary>
	[Channel]
	public class TreeChannel : Channel {

		[System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class GetRelationshipTreeRequest {

			/// <summary>
			/// The <see cref="IRelationshipTreeNode.Uid"/> of <see cref="IRelationshipTree.Root"/>.
			/// </summary>
			public RecordUid Uid {
				get;
				set;
			}


			/// <summary>
			/// <see cref="RelationshipTreeRequest.Flags"/>.
			/// </summary>
			public RelationshipTreeMask RelationTreeType {
				get;
				set;
			}

			/// <summary>
			/// <see cref="RelationshipTreeRequest.MaxRecursionDepth"/>.
			/// </summary>
			public int MaxRecursionDepth {
				get;
				set;
			}

			/// <summary>
			/// <see cref="RelationshipTreeRequest.CompanyFilter"/>.
			/// </summary>
			public string CompanyFilter {
				get;
				set;
			}

			/// <summary>
			/// <see cref="RelationshipTreeRequest.PersonFilter"/>.
			/// </summary>
			public string PersonFilter {
				get;
				set;
			}

			/// <summary>
			/// <see cref="RelationshipTreeRequest.RelationFilter"/>.
			/// </summary>
			public string RelationFilter {
				get;
				set;
			}
		}


		/// <summary>
		/// Writes a relationship tree for the specified info area ID and record ID.
		/// </summary>
		/// <param name="writer">The writer to use.</param>
		/// <param name="request">The request parameters.</param>
		[ChannelMethod]
		public void GetRelationshipTree(IChannelWriter writer, GetRelationshipTreeRequest request) {
			if(writer == null) {
				throw new ArgumentNullException("writer");
			}

			if(request == null) {
				throw new ArgumentNullException("request");
			}

			using(var stringWriter = new StringWriter()) {
				using(var xmlWriter = new System.Xml.XmlTextWriter(stringWriter)) {
					var treeRequest = new RelationshipTreeRequest {
						CompanyFilter = request.CompanyFilter,
						PersonFilter = request.PersonFilter,
						RelationFilter = request.RelationFilter,
						MaxRecursionDepth = request.MaxRecursionDepth,
						Flags = request.RelationTreeType
					};

					Services.Get<IAccountManagementService>().GetRelationshipTree(request.Uid, treeRequest, xmlWriter);
				}

				writer.Write("value", stringWriter.ToString());
			}
		}

		/// <summary>
		/// Writes out the path, which the relation tree of the specified uid hase
		/// </summary>
		/// <param name="writer">the writer to use</param>
		/// <param name="uid">the uid of the current business object</param>
		/// <param name="tableCaptionName">the name of the caption table</param>
		/// <param name="parentRelationName">the name of the parent relation</param>
		[ChannelMethod]
		public void GetPathToRoot(IChannelWriter writer, RecordUid uid, string tableCaptionName, string parentRelationName) {

			if(!uid.IsValid)
				throw new ArgumentException("The uid must be valid.", "uid");

			if(String.IsNullOrEmpty(tableCaptionName)) {
				tableCaptionName = uid.InfoAreaId;
			}

			if(String.IsNullOrEmpty(parentRelationName)) {
				parentRelationName = "$Parent";
			}

			var uids = new List<RecordUid>();
			var parentBusinessObjeect = new BusinessObject(Services, uid.InfoAreaId) { Uid = uid };
			IBusinessObject currentBo = parentBusinessObjeect;

			do {
				if(uid.InfoAreaId != currentBo.Uid.InfoAreaId) {
					break; //we don't want to find top parents in other infoareas
				}

				var currentUid = currentBo.Uid;

				if(uids.Contains(currentUid)) {
					break; // we don't want to have the same recordUid more than once
				}

				uids.Add(currentUid);
				currentBo = currentBo.GetLinkedBusinessObject(parentRelationName);
			} while(currentBo != null);

			Services.Get<ITableCaptionService>()
				.CreateBuilder(tableCaptionName)
				.Build(uids)
				.Feed(writer, "pathToRoot");
		}


		[System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class GetTreeViewOptions : Crm.Contracts.Views.BuildTreeViewOptions {

			public string HeaderName { get; set; }

		}

		/// <summary>
		/// Writes the tree view that is built using the specified options.
		/// </summary>
		[ChannelMethod]
		public void Get(IChannelWriter writer, GetTreeViewOptions options) {
			var viewService = Services.Get<IViewService>();
			var command = viewService.CreateCommand<IBuildTreeViewCommand>();
			command.Options = options;

			var treeView = command.Execute();

			new TreeViewFeed(Services) { View = treeView, HeaderName = options.HeaderName }.Feed(writer);
		}


		[System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class ExportTreeOptions : Crm.Contracts.Views.BuildTreeViewOptions {

			public CreateReportCommandRequest Report { get; set; }
		}


		/// <summary>
		/// Exports one or more related rows to an IOutput using the convigured treeView and View Template.
		/// </summary>
		/// <param name="output">the stream for the returned data.</param>
		/// <param name="options">the options to use</param>
		[ChannelMethod]
		public void Export(IOutput output, ExportTreeOptions options) {
			var services = Services;

			var hasTransformations = options.Report.Transformations != null;

			string suffix = null;
			string treeViewName = options.TreeViewName;
			if(treeViewName.IndexOf('.') < 0) {
				if(hasTransformations) {
					suffix = ".Report";
				} else {
					suffix = ".Export";
				}
			}

			var configurationSession = ConfigurationSession;
			update.Configuration.Contracts.TreeView treeViewConfiguration = null;

			if(suffix != null) {
				treeViewConfiguration = configurationSession.GetUnit<update.Configuration.Contracts.TreeView>(treeViewName + suffix);
			}
			if(treeViewConfiguration == null) {
				treeViewConfiguration = configurationSession.GetUnit<update.Configuration.Contracts.TreeView>(treeViewName);
			}
			if(treeViewConfiguration == null) {
				treeViewConfiguration = TreeViewTools.GetTreeViewConfiguration(services, options.Uid, treeViewName);
			}

			var viewService = services.Get<IViewService>();
			var command = viewService.CreateCommand<IBuildTreeViewCommand>();
			command.Options = new BuildTreeViewOptions {
				TreeView = treeViewConfiguration,
				Uid = options.Uid
			};

			var treeView = command.Execute();
			var reportRequest = new ExecuteReportRequest<update.Crm.Contracts.Views.TreeView> {
				Data = treeView,
				Output = output,
				Report = options.Report
			};

			services.Get<IWebReportingService>().ExecuteReport(services, reportRequest);
		}

		[System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class NodeConfigForUid {

			public Int32 ConfigId { get; set; }

			public String FilterName { get; set; }

		}

		[System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class GetNodeConfigForUidRequest {

			public RecordUid Uid {
				get;
				set;
			}

			public NodeConfigForUid[] Configs {
				get;
				set;
			}

		}


		/// <summary>
		/// Executes a filter request in specified order. If it returns an result, the respective config id will be written to the client
		/// </summary>
		[ChannelMethod]
		public void GetNodeConfigForUid(IChannelWriter writer, GetNodeConfigForUidRequest request) {
			if (request == null) {
				throw new ArgumentNullException("request");
			}
			var uid = request.Uid;
			if(!uid.IsValid) {
				throw new ArgumentException("The uid must be valid.", "uid");
			}
			if (request.Configs == null) {
				throw new ArgumentNullException("configs");
			}
			var services = Services;

			foreach (var n in request.Configs) {
				var filter = LoadFilter(services, n.FilterName);
				if (filter != null && !filter.IsPrepared) {
					filter.Prepare(Services, ExpressionEvaluationPolicies.AllowUsers);
				}
				var command = new QueryCommand(filter);
				command.MaxRows = 1;
				command.SkipRows = 0;
				command.Links = new IBusinessObjectLink[] { request.Uid.AsLink() };
				var result = command.Execute(Services);
				if (!result.IsEmpty()) {
					writer.Write("configId", n.ConfigId.ToString(CultureInfo.InvariantCulture));

					return;
				}
			}
		}

		private IQueryStatement LoadFilter(IServiceLocator services, String filterName) {

			if(String.IsNullOrEmpty(filterName))
				return null;

			var session = services.Get<IConfigurationSession>();
			var filterConfiguration = session.GetUnit<update.Configuration.Contracts.Filter>(filterName);

			if(filterConfiguration == null)
				return null;

			return update.Crm.Configuration.QueryDefinitionAdapter.ToQueryCommand(services, filterConfiguration).Statement;
		}
	}
}
