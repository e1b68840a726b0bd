using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using update.Configuration;
using update.Configuration.Contracts;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Threading;
using update.Lib.Cryptography;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Data.Queries;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Services.Commands;
using update.Crm.Contracts.Services.DataContracts;
using update.Crm.Contracts.Views;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Lib;
using update.Lib.Contracts.Collections;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.IO;
using update.Lib.Contracts.Services;
using update.Lib.Threading;
using update.Web.Base.Contracts.Caching;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;
using update.Web.Base.Extensions;
using update.Web.Channels.Feeds;
using update.Web.Contracts.Services;
using update.Web.Extensions;
using update.Web.Lib;
using Filter = update.Crm.Filters.Filter;
using UriTools = update.Lib.UriTools;
using QueryTools = update.Web.Lib.QueryTools;
using static update.Web.Lib.LanguageTransformation;

namespace update.Web.Channels
{
    [Channel]
    public class QueryChannel : Channel
    {
        #region Execute In Background

        [ChannelMethod]
        public virtual void ExecuteInBackground(IChannelWriter writer, string queryStatement, ExecuteQueryInBackgroundOptions options)
        {
            if (options == null)
                options = _defaultExecuteQueryInBackgroundOptions;

            var maxRows = options.MaxRows;
            if (maxRows == -1)
                maxRows = Configuration["Export.MaxRecords"].TryParseInt32(maxRows);           

            var query = new QueryCommand(queryStatement);

            ApplyExecuteOptions(query, options);
            query.MaxRows = maxRows;
            query.Prepare(Services, ExpressionEvaluationPolicies.Api);

            if (query.Links != null)
                throw new NotSupportedException("Failed to schedule query for being executed in the background. Link records are not supported!");


            var command = Services.Get<IQueryService>().CreateCommand<IExecuteQueryInBackgroundCommand>();
            command.QueryCommand = query;
            command.ResultSetIsPrivate = options.ResultSetIsPrivate;
            command.ResultSetName = options.ResultSetName;
            command.StorageMode = options.OutputType;
            command.Execute();

            var todoBo = command.Todo;

            writer.Write("todoRecordId", todoBo.RecordId.ToString());

            if (command.StartAt != null)
                writer.Write("resultsDueAt", todoBo.GetDateTime(7, 8));
        }

        #endregion

        #region Execute export

        [ChannelMethod]
        public virtual void ExecuteExport(IOutput output, string queryStatement, ExecuteExportOptions options)
        {
            if (options == null)
                options = _defaultExecuteExportOptions;

            var query = CreateQuery(queryStatement, options);
            query.CatalogValueEncoding = CatalogValueEncoding.UseNetLanguage;

            ExecuteExport(output, query, options);
        }

        #endregion Execute export

        #region Execute export by name

        [ChannelMethod]
        public virtual void ExecuteExportByName(IOutput output, string queryName, ExecuteExportByNameOptions options)
        {
            if (options == null)
                options = _defaultExecuteExportByNameOptions;

            var query = ReadQuery(queryName, options);

            if (query == null)
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to export query! Query '{0}' was not found.", queryName));

            query.CatalogValueEncoding = CatalogValueEncoding.UseNetLanguage;

            ExecuteExport(output, query, options);
        }

        #endregion Execute export by name

        #region Execute export snapshot

        [ChannelMethod]
        public virtual void ExecuteExportSnapshot(IOutput output, RecordUid uid, ExecuteExportSnapshotOptions options)
        {
            if (options == null)
                options = _defaultExportSnapshotOptions;

            var response = ExecuteSnapshot(ReadSnapshot(uid), options);
            var resultSet = response.ResultSet;
            var query = response.Query;

            var listView = new ListView
            {
                ResultSet = resultSet,
                Query = query,
                SkipRows = options.SkipRows,
                MoreRowsExist = resultSet.MoreRowsExist
            };

            var services = Services;

            var reportRequest = new ExecuteReportRequest<ListView>() {Data = listView, Output = output, Report = options.Report};
            services.Get<IWebReportingService>().ExecuteReport(services, reportRequest);
        }

        #endregion Execute export snapshot

        #region Execute Query By Name

        [ChannelMethod]
        public virtual void ExecuteByName(IChannelWriter writer, string queryName, ExecuteQueryByNameOptions options)
        {
            if (options == null)
                options = _defaultExecuteQueryByNameOptions;

            var query = ReadQuery(queryName, options);

            if (query != null)
                Execute(writer, query, options);
        }

        #endregion Execute query by name

        #region Execute Query Statement

        [ChannelMethod]
        public virtual void Execute(IChannelWriter writer, [NotNull] string queryStatement, ExecuteOptions options)
        {
            if (queryStatement == null) throw new ArgumentNullException("queryStatement");

            if(options == null)
                options = _defaultExecuteOptions;

            var query = CreateQuery(queryStatement, options);
            Execute(writer, query, options);
        }

		#endregion

		#region Execute Query With Filter

		[ChannelMethod]
		public virtual void ExecuteWithFilter(IChannelWriter writer, [NotNull] string queryStatement, string filter, ExecuteOptions options)
		{
			if (options == null)
				options = _defaultExecuteOptions;

			// we always need to filter on the client, so we request the max rccords possible
			var query = CreateQuery(queryStatement, options);
			query.MaxRows = int.MaxValue / 2;
			query.SkipRows = 0;
			var reader = CreateFilteredReader(query.ExecuteReader(ServiceManager.BestLocator), filter);
			var resultSet = ReadResultSet(query, reader, options);
			Feed(writer, query, resultSet);
		}

		#endregion Execute Query With Filter

		#region Execute Snapshot

		[ChannelMethod]
        public virtual void ExecuteSnapshot(IChannelWriter writer, RecordUid uid, ExecuteSnapshotOptions options)
        {
            if (options == null)
                options = _defaultExecuteSnapshotOptions;

            var response = ExecuteSnapshot(ReadSnapshot(uid), options);
            var resultSet = response.ResultSet;
            var query = response.Query;
            new ListFeed(Context.Services, new ListView { ResultSet = resultSet, MoreRowsExist = resultSet.MoreRowsExist, SkipRows = resultSet.SkippedRows }) {Namespace = "resultSet"}.Feed(writer);
            writer.Write("name", query.Properties.Name);
        }

        #endregion Execute Snapshot

        #region Get Async Results

        [ChannelMethod]
        public virtual void GetAsyncResult(IChannelWriter writer, string processId, bool abort)
        {
            AsyncProcessChannel.FeedAsyncResult(Services, writer, processId, abort);
        }

        #endregion Get Async Results

		#region Execute

		private void Execute(IChannelWriter writer, IQueryCommand query, ExecuteOptions options)
		{
			ApplyExecuteOptions(query, options);

			if (options.Timeout > 0)
			{
				this.ExecuteAsync(writer, query, options);
			}
			else
			{
				if (options.CountRows)
				{
					var result = query.ExecuteCount(Services);
					Feed(writer, result);
					return;
				}

				// QueryChannel.Execute call chain has synchronous methods,
				// but request timeout is mostly determined by async http methods (see CrmHttpRequestScope).
				// Async method IQuery.ExecuteAsync triggers query validation on
				// server and exception can be thrown. So we can handle this exception.

				IQueryResultSet resultSet = null;
				int syncExecutionTimeout = Configuration["Query.QuerySyncExecutionTimeout"].TryParseInt32();
				if (syncExecutionTimeout > 0)
				{
					var asyncOperation = query.ExecuteAsync(Services);
					if (!asyncOperation.Wait(TimeSpan.FromMilliseconds(syncExecutionTimeout)))
					{
						Log.Current.Warning(LogFacilities.Default, "Asynchronous query execution timed out!");
						Log.Current.Info(LogFacilities.Default, string.Format("Web configuration parameter 'Query.QuerySyncExecutionTimeout'={0}", syncExecutionTimeout));
						asyncOperation.Abort();
					}

					resultSet = asyncOperation.Result;
				}
				else
				{
					resultSet = query.Execute(Services);
				}

				if (options.PrepareResultsForMailMerge)
				{
					UpdateResultSetForMailMerge(resultSet);
				}

				LanguageTransformationResult transformationResult = null;
				if (options.LanguageTransformation != null)
				{
					if (String.IsNullOrEmpty(options.LanguageTransformation.InfoAreaId))
					{
						options.LanguageTransformation.InfoAreaId = query.Statement.Root.InfoAreaId;
					}

					var transformation = new LanguageTransformation(Services, CrmBaseSession.CatalogLanguage);
					transformationResult = transformation.Execute(resultSet, options.LanguageTransformation);
				}

				if (transformationResult == null)
				{
					Feed(writer, query, resultSet);
				}
				else
				{
					Feed(writer, query, resultSet, new Dictionary<string, string>() { { "languageTransformation", JsonConvert.SerializeObject(transformationResult) } });
				}
			}
		}

		private void UpdateResultSetForMailMerge(IQueryResultSet queryResultSet)
		{
			var documentService = Services.Get<IDocumentsService>();

			foreach (var businessObject in queryResultSet.BusinessObjects)
			{
				var bo = businessObject.Value;

				foreach (var fieldId in bo.FieldIds)
				{
					IFieldSchema field;
					if (Services.GetInfoAreaService(bo.InfoArea.InfoAreaId).Schema.TryGetField(fieldId, out field))
					{
						var value = bo.Get(fieldId);

						if ((field.Attributes & FieldAttributes._Document) != 0 && !string.IsNullOrEmpty(value))
						{
							var documentInfo = documentService.GetDocumentInfo(value);

							// we want to deliver the image in Base64 as datacontract, so that serializer can handle it
							var isImage = new[] { "image/gif", "image/jpeg", "image/png" }.Contains(documentInfo.ContentType);
							var mailMergeImage = new MailMergeImage()
							{
								Data = isImage ? documentService.LoadAllBytes(documentInfo.Uid) : null,
								Name = documentInfo.DocumentName,
								ContentType = documentInfo.ContentType
							};
							var mailMergeTransportObject = Base64Serializer.SerializeObject(mailMergeImage);

							bo.Set(fieldId, mailMergeTransportObject);
						}
					}
				}
			}
		}

		private void ExecuteAsync(IChannelWriter writer, IQueryCommand query, ExecuteOptions options)
        {
            var sessionContainer = Session.Services;

            var processService = sessionContainer.Get<IProcessService>();

			IAsyncProcess executeProcess;
			if (options.CountRows)
			{
				var executeOperation    = query.ExecuteCountAsync(sessionContainer);
				var executeCountProcess = processService.AsProcess(executeOperation);
				executeCountProcess.Tag = new ExecuteAsyncTag
				{
					Complete = responseWriter => Feed(responseWriter, executeCountProcess.AsyncOperation.Result)
				};
				executeProcess = executeCountProcess;
			}
			else
			{
				var executeOperation = query.ExecuteAsync(sessionContainer);
				var executeSetProcess = processService.AsProcess(executeOperation);
				executeSetProcess.Tag = new ExecuteAsyncTag
				{
					Complete = responseWriter => Feed(responseWriter, query, executeSetProcess.AsyncOperation.Result)
				};
				executeProcess = executeSetProcess;
			}

			var completed = executeProcess.AsyncOperation.Wait(TimeSpan.FromMilliseconds(options.Timeout));

			var context = HttpContext.Current;
			if (context != null && !context.Response.IsClientConnected)
				return;

			if (completed)
			{
				AsyncProcessChannel.FeedAsyncResult(Services, writer, executeProcess.Id, false);
			}
			else
			{
				if (options.AbortAfterTimeout)
				{
					AsyncProcessChannel.FeedAsyncResult(Services, writer, executeProcess.Id, true);
				}
				else
				{
					AsyncProcessChannel.Feed(writer, executeProcess);
				}
			}
		}

        #endregion

        #region Feed

        public static void Feed(IChannelWriter writer, IQueryCommand query, IQueryResultSet result, Dictionary<string, string> customData)
        {
            if (customData == null)
            {
                Feed(writer, query, result);
            }
            else
            { 	
                var services = ServiceManager.BestLocator;
                var listView = new ListView
                {
                    MoreRowsExist = result.MoreRowsExist,
                    NumberOfRows = result.Rows.Count,
                    SkipRows = result.SkippedRows,
                    Query = query,
                    ResultSet = result,
					CustomData = customData
				};
                new ListFeed(services, listView) { Namespace = "queryResult" }.Feed(writer);
            }
        }
        public static void Feed(IChannelWriter writer, IQueryCommand query, IQueryResultSet result)
        {
            var services = ServiceManager.BestLocator ;
            var listView = new ListView
            {
                MoreRowsExist = result.MoreRowsExist,
                NumberOfRows = result.Rows.Count,
                SkipRows = result.SkippedRows,
                Query = query,
                ResultSet = result
            };
            new ListFeed(services, listView) { Namespace = "queryResult" }.Feed(writer);
        }

        public static void Feed(IChannelWriter writer, IQueryResultCount result)
        {
            writer.WriteElementStart("queryResult");
            writer.Write("totalNumberOfRows", result.NumberOfRows);
            writer.Write("moreRowsExist", result.MoreRowsExist);
            writer.WriteElementEnd();
        }

        #endregion

        #region  Helper Methods

        private static IResultSetReader CreateFilteredReader(IResultSetReader reader, string filter)
		{
			var filterNode = Filter.Parse(filter);
			IResultSetReader rv = new FilteredResultSetReader(reader, row =>
			{
				return BusinessObjectFilter.IsMatch(filterNode, row[0]);

			});

			return rv;
		}

		private static IQueryResultSet ReadResultSet(IQueryCommand query, IResultSetReader reader, ExecuteOptions options)
        {
            bool moreRowsExist = false;
            int rowsFetched = 0;

            var result = new QueryResultSet(query.Statement);

            for (int i = 0; i < options.SkipRows; i++)
            {
                reader.Read();
            }
            result.SkippedRows = options.SkipRows;

            for (; rowsFetched < options.MaxRows; rowsFetched++)
            {
                if (!reader.Read())
                {
                    moreRowsExist = true;
                    break;
                }

                result.Rows.Add(reader.Row);
            }

            if (!moreRowsExist)
            {
                result.MoreRowsExist = reader.Read();
            }

            return result;
        }
        private void ApplyExecuteOptions(IQueryCommand query, ExecuteOptions options)
        {
            AddLinksToQuery(query, options);

            query.Parameters = Parameters.Builder.Build(options.Parameters).ToListOrNull();

			if (options.OutputFields != null)
			{
				query.Statement.OutputFields.Clear();
				foreach (var outputField in options.OutputFields)
				{
					query.Statement.OutputFields.Add(outputField.Alias, outputField.Field, outputField.ColumnAttributes);
				}
			}

			// reset the output fields in case of counting
			if (options.CountRows)
			{
				query.Statement.OutputFields.Clear();
			}

			if (options.HintMode != QueryHintMode.None)
				query.SetHintMode(options.HintMode);

			if (options.ReadWithoutRights)
				query.SetIgnoreRights(options.ReadWithoutRights);
			
			if(options.ReadDeletedRecords)
				query.SetReadDeletedRecords(options.ReadDeletedRecords);
			
			query.SetInfoAreaReadMode(options.VirtualInfoAreaReadMode);

            query.MaxRows = options.MaxRows;
            query.SkipRows = options.SkipRows;
            query.CatalogValueEncoding = options.CatalogValueEncoding;

            if (options.AssociationMode != QueryAssociationMode.None)
                query.AssociationMode = options.AssociationMode;

            if (options.CompanyRelated)
            {
                var queryNode = query.Statement.Root;
                var infoAreaId = queryNode.InfoAreaId;

                var databaseSchema = Services.Get<IDatabaseSchema>();
                var infoAreaSchema = databaseSchema[infoAreaId];

                queryNode.TryEnableCompanyKey(infoAreaSchema, true);
            }
        }

        private static IQueryCommand CreateQuery(string queryStatement, ExecuteOptions options)
        {
            var query = new QueryCommand(queryStatement)
            {
                MaxRows = options.MaxRows,
                SkipRows = options.SkipRows,
                CatalogValueEncoding = CatalogValueEncoding.UseNetLanguage
            };
            AddLinksToQuery(query, options);

            return query;
        }

        private static void AddLinksToQuery(IQueryCommand query, ExecuteOptions options)
        {
            var hasLink = options.Link != null && options.Link.IsValid;
            var hasLinks = !options.Links.IsNullOrEmpty() && options.Links.Any(link => link.IsValid);

            if (hasLink || hasLinks)
            {
                query.Links = new List<IBusinessObjectLink>();
                if (hasLink)
                    query.Links.Add(options.Link.AsLink());

                if (hasLinks)
                {
                    foreach (var link in options.Links)
                    {
                        if (link.IsValid)
                            query.Links.Add(link.AsLink());
                    }
                }
            }
        }

        private void ExecuteExport(IOutput output, IQueryCommand query, ExecuteExportOptions options)
        {
            ApplyExecuteOptions(query, options);

            var services = Services;

            var resultSet = query.Execute(Services);
            var listView = new ListView
            {
                MoreRowsExist = resultSet != null && resultSet.MoreRowsExist,
                SkipRows = options.SkipRows,
                Query = query,
                ResultSet = resultSet
            };

            var reportRequest = new ExecuteReportRequest<ListView>() { Data = listView, Output = output, Report = options.Report };
            services.Get<IWebReportingService>().ExecuteReport(services, reportRequest);
        }

        #endregion Helper methods 

        #region Get Query


        [ChannelMethod, CacheOutput(ServerTimeSpan = 3600, ClientTimeSpan = 3600, Private = true, MustRevalidate = true)]
        public virtual void GetQuery(IChannelWriter writer, string queryName, GetQueryOptions options)
        {
            if (options == null)
                options = _defaultGetQueryOptions;

            var query = this.ReadQuery(queryName, options);
            if (query != null)
            {
                query.Feed(Services, writer, "query");
            }
        }

        [ChannelMethod, CacheOutput(ServerTimeSpan = 3600, ClientTimeSpan = 3600, Private = true, MustRevalidate = true)]
        public virtual void GetFilter(IChannelWriter writer, string infoAreaId, string filterName)
        {
            var query = this.ReadFilter(infoAreaId, filterName);
            if (query == null)
            {
                return;
            }

            writer.WriteElementStart("filter");
            writer.Write("infoAreaId", infoAreaId);
            query.Feed(Services, writer, null);
            writer.WriteElementEnd();
        }

        [ChannelMethod, CacheOutput(ServerTimeSpan = 3600, ClientTimeSpan = 3600, Private = true, MustRevalidate = true)]
        public virtual void GetFilters(IChannelWriter writer, FilterName[] filterNames)
        {
            if (filterNames == null) throw new ArgumentNullException("filterNames");

            writer.WriteArrayStart("filters");
            foreach (var filterName in filterNames)
            {
                var query = this.ReadFilter(filterName.InfoAreaId, filterName.Name);

                writer.WriteElementStart("filter");
                if (query != null)
                {
                    writer.Write("infoAreaId", filterName.InfoAreaId);
                    writer.Write("name", filterName.Name);
                    query.Feed(Services, writer);
                }

                writer.WriteElementEnd();
            }

            writer.WriteArrayEnd();
        }

        [ChannelMethod]
        public virtual void HasQueryParameters(IChannelWriter writer, string queryName, GetQueryOptions options)
        {
            if (options == null)
                options = _defaultGetQueryOptions;

            var query = this.ReadQuery(queryName, options);
            writer.Write("hasParameters", query != null && query.Statement.HasFilterWithUserDefinedParameters());
        }

        private IQueryCommand ReadQuery(string queryName, IReadQueryOptions options)
        {
            var command = this.CreateReadQueryCommand(queryName, options);
            return command.Execute();
        }

        private IReadQueryCommand CreateReadQueryCommand(string name, IReadQueryOptions options)
        {
            var services = Services;
            var queryService = services.Get<IQueryService>();

            var command = queryService.CreateCommand<IReadQueryCommand>();
            if (UriTools.IsUri(name))
                command.Uri = new Uri(name, UriKind.Absolute);
            else
            {
                command.Name = name;
            }
            command.ReadFromSaveStorage = options.ReadFromSaveStorage;
            command.Scope = options.QueryLookupScope;
            
            return command;
        }

        private IQueryCommand ReadFilter(string infoAreaId, string name)
        {
            var services = Services;
            var queryService = services.Get<IQueryService>();

            var command = queryService.CreateCommand<IReadQueryCommand>();
            if (UriTools.IsUri(name))
            {
                command.Uri = new Uri(name, UriKind.Absolute);
            }
            else
            {
                command.Name = name;
                if (string.IsNullOrEmpty(infoAreaId)) 
                {
                    var parts = name.Split(".");
                    if (parts.Length > 1 && parts[0].Length > 0)
                    {
                        infoAreaId = parts[0];
                    }                    
                }
            }

            command.Scope = UnitLookupScope.IncludeSuperconfigUnits;
            command.InfoAreaId = infoAreaId;
            return command.Execute();
        }
        #endregion Get query

        #region Get query list

        [ChannelMethod]
        public virtual void GetQueryList(IChannelWriter writer, GetQueryListOptions options)
        {
            if (options == null)
                options = new GetQueryListOptions();

            var command = Services.Get<IQueryService>().CreateCommand<IFindQueriesCommand>();
            command.IncludePrivate = options.IncludePrivate;
            command.IncludePublic = options.IncludePublic;
            
            var bookmarks = command.Execute();

            if (options.MailMergeOnly)
                bookmarks = bookmarks.Where(x => x.IsUsedByMailMerge).ToList();

            bookmarks.FeedAsGrid(writer, "queries", Services);
        }

        [ChannelMethod, CacheOutput(ServerTimeSpan = 3600, ClientTimeSpan = 3600, Private = true, MustRevalidate = true)]
        public virtual void GetFilterList(IChannelWriter writer, string infoAreaId, GetFilterListOptions options)
        {
            if (infoAreaId == null) throw new ArgumentNullException("infoAreaId");
            if (options == null) options = _defaultGetFilterListOptions;

            var services = Services;
            var queryService = services.Get<IQueryService>();

            var command = queryService.CreateCommand<IFindQueriesCommand>();
            command.InfoAreaId = infoAreaId;

            var filters = command.Execute();

            var namePrefix = options.NamePrefix != null ? options.NamePrefix + "." : null;
            var data = namePrefix != null ? filters.Where(i => i.Name.StartsWith(namePrefix)).ToArray() : filters;

            foreach (var bookmark in data)
            {
                bookmark.Name = namePrefix != null ? bookmark.Name.Substring(namePrefix.Length) : bookmark.Name;
            }

            data.Feed(writer, "filters");
        }

        [ChannelMethod]
        public virtual void GetSnapshotList(IChannelWriter writer, GetSnapshotListOptions options)
        {
            IList<QueryResultSnapshotDescription> privateList = null;
            IList<QueryResultSnapshotDescription> publicList = null;

            var service = Services.Get<IQueryResultSnapshotsService>();
            if (options != null && options.IncludePrivate)
                privateList = service.GetList(true);

            if (options != null && options.IncludePublic)
                publicList = service.GetList(false);

            SortedList<SnapshotListEntry, SnapshotListEntry> entriesSortedByDescription = new SortedList<SnapshotListEntry, SnapshotListEntry>(_listComparer);
            if(privateList != null)
                foreach (QueryResultSnapshotDescription d in privateList)
                    entriesSortedByDescription.Add(new SnapshotListEntry(d), null);

            if (publicList != null)
                foreach (QueryResultSnapshotDescription d in publicList)
                    entriesSortedByDescription.Add(new SnapshotListEntry(d),  null);

            writer.WriteElementStart("snapshots");
            writer.WriteArrayStart("rows");
            foreach (SnapshotListEntry d in entriesSortedByDescription.Keys)
            {
                writer.WriteArrayStart("row");
                d.Uid.Feed(writer);
                writer.Write(d.Name);
                if (d.CreationTime != DateTime.MinValue)
                    writer.Write(d.CreationTime);
                else
                    writer.WriteNull();
                if (d.LastWriteTime != DateTime.MinValue)
                    writer.Write(d.LastWriteTime);
                else
                    writer.WriteNull();
                writer.Write(d.User);
                writer.Write(d.Private);
                writer.Write(d.NumberOfResults);
                writer.WriteArrayEnd();
            }
            writer.WriteArrayEnd();
            writer.WriteElementEnd();
        }

        #endregion Get query list

        [ChannelMethod]
        public virtual void ParseQueryStatement(IChannelWriter writer, string queryStatement)
        {
            if (queryStatement == null) 
                throw new ArgumentNullException("queryStatement");

            var queryDefinition = QueryStatementParser.Parse(queryStatement);
            queryDefinition.Prepare(Services, new QueryPrepareOptions(ExpressionEvaluationPolicies.Default));
            
            queryDefinition.Feed(Services, writer);
        }

        #region Save

        [ChannelMethod, InvalidateCacheOutput(MethodName = "GetQuery", ChannelType = typeof(QueryChannel))]
        public void Save(IChannelWriter writer, string queryStatement, SaveOptions options)
        {
            if (queryStatement == null) throw new ArgumentNullException("queryStatement");
            if (options == null) throw new ArgumentNullException("options");

            var query = new QueryCommand(queryStatement)
            {
                Properties = new Crm.Contracts.Data.QueryProperties
                {
                    Uri = options.Uri != null ? new Uri(options.Uri) : null,
                    Private = options.IsPrivate,
                    Name = options.Name,
                    QuickQuery = options.IsQuickQuery,
                    UsedByMailMerge = options.IsUsedByMailMerge,
                    Description = options.Description,
                    IsReadOnly = options.IsReadOnly && this.IsEnterpriseVersion,
                    SharedWith = !options.SharedToAll && options.IsPrivate && options.SharedWith != null ? string.Join(";", options.SharedWith.Where(i => i > 0).Select(x => x.ToString().PadLeft(9, '0'))) : string.Empty,
                    SharedToAll = options.SharedToAll && options.IsPrivate,
                    User = CrmBaseSession.User.UserName,
                    IsPrivateQuerySharedViaQ5 = options.IsPrivateQuerySharedViaQ5
                }
            };

            if (options.AssociationMode != QueryAssociationMode.None)
                query.AssociationMode = options.AssociationMode;

            var id = Services.Get<IQueryService>().Save(query);
            
            writer.Write("uri", id.ToString());
        }

        [ChannelMethod]
        public void SaveFilter(IChannelWriter writer, string queryStatement, SaveFilterOptions options)
        {
            if (queryStatement == null) throw new ArgumentNullException("queryStatement");
            if (options == null) throw new ArgumentNullException("options");

            var services = Services;

            var query = new QueryCommand(queryStatement) {
                Properties = new Crm.Contracts.Data.QueryProperties()
                {
                    Name = options.Name
                }
            };

            query.Prepare(services, ExpressionEvaluationPolicies.Api);
            
            var id = services.Get<IQueryService>().SaveFilter(query);

            writer.Write("uri", id.ToString());
        }

        #endregion save

        #region Delete

        [ChannelMethod]
        public void Delete(string queryName, DeleteQueryOptions options)
        {
            if (options == null)
                options = _defaultDeleteQueryOptions;

            var services = Services;

            var command = services.Get<IQueryService>().CreateCommand<IDeleteQueryCommand>();
            
            if (UriTools.IsUri(queryName))
                command.Uri = new Uri(queryName, UriKind.Absolute);
            else
                command.Name = queryName;

            command.Scope = options.QueryLookupScope;

            command.Execute();
        }

        #endregion delete

        #region Delete filter

        [ChannelMethod]
        public void DeleteFilter(string infoAreaId, string filterName, DeleteFilterOptions options)
        {
            if (options == null)
                options = _defaultDeleteFilterOptions;
            
            var services = Services;

            var command = services.Get<IQueryService>().CreateCommand<IDeleteQueryCommand>();

            if (UriTools.IsUri(filterName))
                command.Uri = new Uri(filterName, UriKind.Absolute);
            else
                command.Name = filterName;

            command.Scope = options.QueryLookupScope;

            command.InfoAreaId = infoAreaId;

            command.Execute();
        }

        #endregion

        #region Delete snapshot
        [ChannelMethod]
        public void DeleteSnapshot(RecordUid uid)
        {
            Services.Get<IQueryResultSnapshotsService>().Delete(uid);
            Messages.Write(Severity.Success, (string)Texts.Current.TXT_xsel_resultset_text_7, null, ShowMessageType.ShowAutomatically);
        }

        #endregion delete snapshot

        #region Save snapshot

        [ChannelMethod]
        public QueryResultSnapshotDescription SaveSnapshot(string queryStatement, SaveSnapshotOptions options)
        {
            // avoid script timeout on the ASP.NET server when exporting a query-list
            // note:    the value from the options will be used, if it's higher than the 90 default
            var context = HttpContext.Current;
            if (context != null)
                context.Server.ScriptTimeout = Math.Max(options.MaxRows, 90);

            var query = CreateQuery(queryStatement, options);
            query.Prepare(Services, ExpressionEvaluationPolicies.Api);

            return Services.Get<IQueryResultSnapshotsService>().New(options.Name, options.IsPrivate, query);
        }

        #endregion save snapshot

        #region Get Snapshot By Name

        [ChannelMethod]
        public QueryResultSnapshotDescription GetSnapshotByName(string name, bool isPrivate)
        {
            return Services.Get<IQueryResultSnapshotsService>().ReadDescription(name, isPrivate);
        }

        #endregion Get snapshot by name

        #region Get Snapshot

        [ChannelMethod]
        public QueryResultSnapshotDescription GetSnapshot(RecordUid uid)
        {
            return Services.Get<IQueryResultSnapshotsService>().ReadDescription(uid);
        }

        #endregion Get snapshot

        #region Send To Reps

        [ChannelMethod]
        public virtual void SendToReps(IChannelWriter writer, SendToRepsRequest request)
        {
            if (request == null) 
                throw new ArgumentNullException("request");
            if (request.ToRepIds == null || request.ToRepIds.Length == 0)
                return;

            var readCmd = CreateReadQueryCommand(request.QueryName, request);

            var query = readCmd.Execute();

            if (query == null)
            {
                string notFoundText = Texts.Current.TXT_notifications_6;
                Messages.Write(Severity.Information, notFoundText.FormatVar(request.QueryName), null, ShowMessageType.ShowAutomatically);
                return;
            }

            var cmd = Services.Get<IQueryService>().CreateCommand<ISendQueryCommand>();
            cmd.QueryCommand = query;
            cmd.OriginalQueryDefinition = readCmd.OriginalQueryDefinition;
            cmd.QueryTargetName = request.QueryTargetName;
            cmd.ToRepIds = request.ToRepIds;
            cmd.NotifyMessage = request.NotifyMessage;
            cmd.OverwriteExisting = request.OverwriteExisting;
            cmd.Sent += OnQuerySent;
            cmd.Execute();
        }

        private void OnQuerySent(object sender, SendQueryActionEventArgs e)
        {
            string messageText = null;
            string emailMessageText = Texts.Current.TXT_notifications_7;
            Severity notificationType = Severity.Success;
            switch (e.ActionType)
            {
                // CR-20024: If either the message template is missing or specifying empty text,
                //           then there should be no notification.
                case SendQueryActionType.Created:
                    messageText = Texts.Current.TXT_xsel_sendtoreps_text_11;
                    break;
                case SendQueryActionType.Updated:
                    messageText = Texts.Current.TXT_xsel_sendtoreps_text_14;
                    break;
                case SendQueryActionType.CreatedFolder:
                    messageText = Texts.Current.TXT_xsel_sendtoreps_text_12;
                    notificationType = Severity.Information;
                    emailMessageText = Texts.Current.TXT_notifications_8;
                    break;
            }

            if (string.IsNullOrEmpty(messageText))
                return;

            this.Messages.Write(notificationType, messageText.FormatVar(new Dictionary<string, object>()
                                                                                        {
                                                                                             {"QUERYNAME", e.QueryName}
                                                                                            ,{"USERNAME", e.RecipientUserName}
                                                                                            ,{"REPID", e.RecipientRepId}
                                                                        }), emailMessageText, ShowMessageType.ShowAutomatically);
        }

        #endregion

        [ChannelMethod]
        public virtual void GetLinksWithLabels(IChannelWriter writer, string parentInfoAreaId, string infoAreaId)
        {
            var links = QueryTools.GetLinksWithLabels(Services, parentInfoAreaId, infoAreaId);
            if (links == null)
            {
                writer.WriteNull("links");
                return;
            }
            var databaseSchema = CrmBaseSession.DatabaseSchema;

            writer.WriteArrayStart("links");
            foreach (var linkWithLabel in links)
            {
                if ((databaseSchema[linkWithLabel.DestinationInfoAreaId].Rights & update.Crm.Core.Contracts.InfoAreaRights.Private) != update.Crm.Core.Contracts.InfoAreaRights.Private)
                    linkWithLabel.Feed(writer);
            }
            writer.WriteArrayEnd();
        }

        [ChannelMethod]
        public virtual void GetOutputFieldsForInfoArea(IChannelWriter writer, string infoAreaId)
        {
            FieldGroup group = ConfigurationSession.GetUnit<FieldGroup>(string.Format("{0}.Query", infoAreaId), "List");
            if(group == null || group.IsEmpty())
            {
                writer.Write("outputFieldIds", "all");
                return;
            }

            var fields = group.Controls[0].Panels[0].Fields;

            writer.WriteArrayStart("outputFieldIds");
            if(fields != null && fields.Length > 0)
            {
                foreach (FieldInfo field in fields)
                {
                    if(field.InfoAreaId == infoAreaId)
                        writer.Write(field.FieldId);
                }
            }
            writer.WriteArrayEnd();
        }

        [ChannelMethod]
        public virtual void GetLinkedInfoAreas(IChannelWriter writer, string infoAreaId)
        {
            var linkedInfoAreas = QueryTools.GetLinkedInfoAreas(Services, infoAreaId);
            if (linkedInfoAreas == null)
                return;

            writer.WriteArrayStart("linkedInfoAreas");
            foreach (var linkedInfoArea in linkedInfoAreas)
            {
                if ((Services.GetInfoAreaService(linkedInfoArea.InfoAreaId).Schema.Rights & update.Crm.Core.Contracts.InfoAreaRights.Private) == 0)
                    writer.Write(linkedInfoArea.InfoAreaId);
            }

            var virtualLinkedInfoAreas = GetVirtualInfoArea(infoAreaId);
            if (virtualLinkedInfoAreas != null && virtualLinkedInfoAreas.Any())
            {
                foreach (var itemTable in virtualLinkedInfoAreas)
                {
                    if (linkedInfoAreas.Any(x => x.InfoAreaId == itemTable.InfoAreaId)) continue;

                    if ((Services.GetInfoAreaService(itemTable.InfoAreaId).Schema.Rights & update.Crm.Core.Contracts.InfoAreaRights.Private) == 0)
                        writer.Write(itemTable.InfoAreaId);
                }
            }
            writer.WriteArrayEnd();
        }

        [ChannelMethod]
        public virtual void GetLinkedInfoAreasWithLabels(IChannelWriter writer, string infoAreaId)
        {
            var linkedInfoAreas = QueryTools.GetLinkedInfoAreas(Services, infoAreaId);
            if (linkedInfoAreas != null)
            {
                writer.WriteArrayStart("linkedInfoAreas");
                foreach (var linkedInfoArea in linkedInfoAreas)
                {
                    if ((Services.GetInfoAreaService(linkedInfoArea.InfoAreaId).Schema.Rights & update.Crm.Core.Contracts.InfoAreaRights.Private) == 0)
                    {
                        writer.WriteElementStart("item");
                        writer.Write("id", linkedInfoArea.InfoAreaId);
                        writer.Write("label", linkedInfoArea.InfoAreaLabel);
                        writer.WriteElementEnd();
                    }
                }
                writer.WriteArrayEnd();
            }
        }

        [ChannelMethod, CacheOutput(ClientTimeSpan = 3600, ServerTimeSpan = 3600, Private = true, MustRevalidate = true)]
        public virtual void GetExpressionValues(IChannelWriter writer)
        {
            var services = Services;
            services.Get<IExpressionsService>().Feed(services, writer);
        }

        [ChannelMethod, CacheOutput(ClientTimeSpan = 3600, Private = true, MustRevalidate = true)]
        public void GetFilterSets(IChannelWriter writer, string filterSetContainerName)
        {
            if (string.IsNullOrEmpty(filterSetContainerName))
                throw new ArgumentException("You have to specify a filter set container name.", "filterSetContainerName");

            var filterSets = new List<FilterSet>();

            // Check default filters
            var container = ConfigurationSession.GetUnit<WebConfigParameter>(filterSetContainerName);
            if (container != null && container.Options != null)
            {
                filterSets.AddRange(container.Options.Select(FilterSetTools.Create).Where(filterSet => filterSet != null));
            }

            // Check user filters
            var resources = Services.Get<IUserSettingsService>().Find(string.Format("Web/FilterSets/{0}", filterSetContainerName));
            var serializer = new XmlSerializer(typeof(FilterSet), string.Empty);
            foreach (var resource in resources)
            {
                try
                {
                    FilterSet filterSet;
                    using (var reader = new StringReader(resource.Value))
                        filterSet = (FilterSet)serializer.Deserialize(reader);

                    if (filterSet != null)
                        filterSets.Add(filterSet);
                }
                catch (InvalidOperationException e)
                {
                    Log.Current.Warning(LogFacilities.Default, string.Format(System.Globalization.CultureInfo.InvariantCulture, "Ignoring invalid filter set '{0}'.", resource.Key), e);
                }
            }

            filterSets.Sort(update.Lib.Collections.Comparers.Create<FilterSet>
                (fs => fs.Name, StringComparison.OrdinalIgnoreCase));

            writer.WriteArrayStart("filterSets");
            foreach (var filterSet in filterSets)
            {
                filterSet.Feed(writer);
            }
            writer.WriteArrayEnd();
        }

        [ChannelMethod, InvalidateCacheOutput(MethodName = "GetFilterSets", ChannelType = typeof(QueryChannel))]
        public void SaveFilterSet(IChannelWriter writer, string filterSetContainerName, FilterSet filterSet)
        {
            if (string.IsNullOrEmpty(filterSetContainerName))
                throw new ArgumentException("You have to specify a filter set container name.", "filterSetContainerName");
            if (filterSet == null)
                throw new ArgumentNullException("filterSet");

            if (string.IsNullOrEmpty(filterSet.Id))
                filterSet.Id = RandomString.GenerateHex(20);     

            string data;
            using (StringWriter stringWriter = new StringWriter())
            {
                XmlWriterSettings settings = new XmlWriterSettings { OmitXmlDeclaration = true, Indent = false };
                XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings);
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add(string.Empty, string.Empty);
                XmlSerializer serializer = new XmlSerializer(typeof(FilterSet));
                serializer.Serialize(xmlWriter, filterSet, ns);
                xmlWriter.Close();
                data = stringWriter.ToString();
            }

            var userSettingsService = Services.Get<IUserSettingsService>();

            string resourceKey = string.Format("Web/FilterSets/{0}/{1}", filterSetContainerName, filterSet.Id);
            var existingFilter = userSettingsService.Load(resourceKey);
            userSettingsService.Save(resourceKey, data);
            
            if (!string.IsNullOrEmpty(existingFilter))
                writer.Write("isUpdate", true);
            else
                writer.Write("isNew", true);

            filterSet.Feed(writer);
        }

        [ChannelMethod, InvalidateCacheOutput(MethodName = "GetFilterSets", ChannelType = typeof(QueryChannel))]
        public void DeleteFilterSet(IChannelWriter writer, string filterSetContainerName, string filterSetId)
        {
            if (string.IsNullOrEmpty(filterSetContainerName))
                throw new ArgumentException("You have to specify a filter set container name.", "filterSetContainerName");
            if (string.IsNullOrEmpty(filterSetId))
                throw new ArgumentException("You have to specify a filter set id.", "filterSetId");

            var userSettingsService = Services.Get<IUserSettingsService>();

            bool success = true;
            string resourceKey = string.Format(CultureInfo.InvariantCulture, "Web/FilterSets/{0}/{1}", filterSetContainerName, filterSetId);
            try
            {
                userSettingsService.Delete(resourceKey);
            }
            catch (Exception e)
            {
                Log.Current.Error(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "Failed to delete filter set '{0}'.", resourceKey), e);
                success = false;
            }

            writer.Write("success", success);
        }

        #region Helper methods and data

        private IQueryResultSnapshot ReadSnapshot(RecordUid uid)
        {
            var services = Services;
            return services.Get<IQueryResultSnapshotsService>().Read(uid);
        }

        #region query execution

        private static readonly ExecuteExportByNameOptions _defaultExecuteExportByNameOptions = new ExecuteExportByNameOptions();
        private static readonly ExecuteExportOptions _defaultExecuteExportOptions = new ExecuteExportOptions();
        private static readonly ExecuteOptions _defaultExecuteOptions = new ExecuteOptions();
        private static readonly ExecuteQueryByNameOptions _defaultExecuteQueryByNameOptions = new ExecuteQueryByNameOptions();
        private static readonly ExecuteQueryInBackgroundOptions _defaultExecuteQueryInBackgroundOptions = new ExecuteQueryInBackgroundOptions();
        private static readonly ExecuteSnapshotOptions _defaultExecuteSnapshotOptions = new ExecuteSnapshotOptions();
        private static readonly ExecuteExportSnapshotOptions _defaultExportSnapshotOptions = new ExecuteExportSnapshotOptions();
        private static readonly DeleteFilterOptions _defaultDeleteFilterOptions = new DeleteFilterOptions();
        private static readonly DeleteQueryOptions _defaultDeleteQueryOptions = new DeleteQueryOptions();
        private static readonly GetFilterListOptions _defaultGetFilterListOptions = new GetFilterListOptions();
        private static readonly GetQueryOptions _defaultGetQueryOptions = new GetQueryOptions();

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        private class ExecuteResultSetResponse
        {
            public IQueryCommand Query { get; set; }
            public IQueryResultSet ResultSet { get; set; }
        }

        private static ExecuteResultSetResponse ExecuteSnapshot(IQueryResultSnapshot snapshot, ExecuteSnapshotOptions options)
        {
            var filter = options.Filter != null ? FilterParser.Parse(options.Filter) : null;

            var command = snapshot.CreateCommand<IQueryResultSnapshotFindCommand>();
            command.MaxRows = options.MaxRows;
            command.SkipRows = options.SkipRows;
            command.RowFilter = filter;
            command.VirtualInfoAreaReadMode = options.VirtualInfoAreaReadMode;
            var resultSet = command.Execute();

            var query = (IQueryCommand)snapshot.QueryCommand.Clone();
            if(!string.IsNullOrEmpty(options.Filter))
                query.Statement.Root.Filter = Filter.Combine(BooleanOperator.And, query.Statement.Root.Filter, Filter.Parse(options.Filter));
            var desc = snapshot.ReadDescription();
            query.Properties = new Crm.Contracts.Data.QueryProperties
            {
                Name = desc.Name,
                CreationTime = desc.CreationTime,
                LastWriteTime = desc.LastWriteTime,
                User = desc.User
            };

            return new ExecuteResultSetResponse { Query = query, ResultSet = resultSet };
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        private class SnapshotListEntry
        {
            public SnapshotListEntry(QueryResultSnapshotDescription description)
            {
                Uid = description.Uid;
                Name = description.Name;
                Private = description.Private;
                CreationTime = description.CreationTime;
                LastWriteTime = description.LastWriteTime;
                User = description.User;
                NumberOfResults = description.NumberOfResults;
            }

            public RecordUid Uid { get; private set; }
            public string Name { get; private set; }
            public bool Private { get; private set; }
            public DateTime CreationTime { get; private set; }
            public DateTime LastWriteTime { get; private set; }
            public string User { get; private set; }
            public int NumberOfResults { get; private set; }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        private class SnapshotListEntryComparer : IComparer<SnapshotListEntry>
        {
            #region IComparer<SnapshotDescription> Members

            int IComparer<SnapshotListEntry>.Compare(SnapshotListEntry x, SnapshotListEntry y)
            {
                //sort by name ignoring case
                int ns = string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase);
                if (ns != 0)
                    return ns;

                //put private snapshots above public ones
                if (x.Private && !y.Private)
                    return -1;
                else if (!x.Private && y.Private)
                    return 1;

                return x.Uid.CompareTo(y.Uid);
            }
            #endregion
        }

        private static readonly SnapshotListEntryComparer _listComparer = new SnapshotListEntryComparer();

        #endregion Query execution

        #region Send To Reps

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class SendToRepsRequest : IReadQueryOptions
        {
            public string NotifyMessage { get; set; }
            public string QueryName { get; set; }
            public string QueryTargetName { get; set; }

            [XmlArray, XmlArrayItem("Item", typeof(int))]
            public int[] ToRepIds { get; set; }

            public bool OverwriteExisting { get; set; }

            public bool ReadFromSaveStorage { get; set; }

            public UnitLookupScope? QueryLookupScope { get; set; }
        }

        #endregion Send To Reps

        #region Query Save

        
        /// <summary>
        /// This is a value class that is used to pass options to the query channel.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class SaveOptions
        {
            public SaveOptions()
            {
                IsPrivate = true;
            }

            public string Name { get; set; }
            public string Uri { get; set; }
            public bool IsPrivate { get; set; }
            public bool IsQuickQuery { get; set; }
            public bool IsUsedByMailMerge { get; set; }
            public string Description { get; set; }
            public bool IsReadOnly { get; set; }
   
            [XmlArray, XmlArrayItem("Item", typeof(int))]
            public int[] SharedWith { get; set; }

            public bool SharedToAll { get; set; }

            public QueryAssociationMode AssociationMode { get; set; }

            public bool IsPrivateQuerySharedViaQ5 { get; set; }
        }

        #endregion Query Save

        #region Query Save Filter

        /// <summary>
        /// This is a value class that is used to pass options to the query channel.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class SaveFilterOptions
        {
            public string Name { get; set; }
        }
        #endregion Query Save Filter

        #region Save and delete query lists

        /// <summary>
        /// This is a value class that is used to pass options to the query channel.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class GetFilterListOptions
        {
            public string NamePrefix { get; set; }
        }

        /// <summary>
        /// This is a value class that is used to pass options to the query channel.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class GetQueryListOptions
        {
            private bool _includePrivate = true;
            private bool _includePublic = true;
            private bool _mailMergeOnly;

            public bool IncludePrivate
            {
                get { return _includePrivate; }
                set { _includePrivate = value; }
            }

            public bool IncludePublic
            {
                get { return _includePublic; }
                set { _includePublic = value; }
            }

            public bool MailMergeOnly
            {
                get { return _mailMergeOnly; }
                set { _mailMergeOnly = value; }
            }
        }

        #endregion Save query lists

        #region Execute Query Statement

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class ExecuteOptions
        {
            public ExecuteOptions()
            {
                CatalogValueEncoding = CatalogValueEncoding.UseNetLanguage;
                VirtualInfoAreaReadMode = VirtualInfoAreaReadMode.None;
                AddParentFields = true;
            }

            public int SkipRows { get; set; }
            public int MaxRows { get; set; }
            public LinkRecordUid Link { get; set; }
            public IList<LinkRecordUid> Links { get; set; }
            public CatalogValueEncoding CatalogValueEncoding { get; set; }
            public bool CompanyRelated { get; set; }
            public bool AddParentFields { get; set; }
            public bool ReadWithoutRights { get; set; }
            public bool ReadDeletedRecords { get; set; }
            public QueryHintMode HintMode { get; set; }
            public VirtualInfoAreaReadMode VirtualInfoAreaReadMode { get; set; }
            public QueryAssociationMode AssociationMode { get; set; }
            public int Timeout { get; set; }
            public bool AbortAfterTimeout { get; set; }
            public bool CountRows { get; set; }
            public int BlockExecutionFor { get; set; }
            public IDictionary<string, object> Parameters { get; set; }
            public IList<OutputField> OutputFields { get; set; }
            public bool PrepareResultsForMailMerge { get; set; }
            public LanguageTransformationOptions LanguageTransformation { get; set; }

            public class LanguageTransformationOptions
            {
                public bool UseLanguageFromInfoArea { get; set; }
                public String InfoAreaId { get; set; }
                public LanguageCode Language { get; set; }
                public bool UseSpecificLanguage { get; set; }
            }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class ExecuteQueryByNameOptions : ExecuteOptions, IReadQueryOptions
        {
            public ExecuteQueryByNameOptions()
            {
                QueryLookupScope = UnitLookupScope.LocalOnly;
            }
            public UnitLookupScope? QueryLookupScope { get; set; }

            public bool ReadFromSaveStorage { get; set; }
        }
        #endregion Execute query statement

        #region Execute Query in the Background

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class ExecuteQueryInBackgroundOptions : ExecuteOptions
        {
            public ExecuteQueryInBackgroundOptions()
            {
                OutputType = QueryResultStorageMode.Todo;
            }

            public string ResultSetName { get; set; }
            public bool ResultSetIsPrivate { get; set; }
            public QueryResultStorageMode OutputType { get; set; }
        }

        #endregion Execute Query In Background  

        #region Execute Snapshot

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class ExecuteSnapshotOptions
        {
            public ExecuteSnapshotOptions()
            {
                VirtualInfoAreaReadMode = VirtualInfoAreaReadMode.None;
            }
            public int SkipRows { get; set; }
            public int MaxRows { get; set; }
            public string Filter { get; set; }
            public VirtualInfoAreaReadMode VirtualInfoAreaReadMode { get; set; }
        }

        #endregion Execute snapshot

        #region Export

        #region Execute Export

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class ExecuteExportOptions : ExecuteOptions
        {
            public CreateReportCommandRequest Report { get; set; }
        }

        #endregion Exceute export

        #region Execute Export By Name
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class ExecuteExportByNameOptions : ExecuteExportOptions, IReadQueryOptions
        {
            public ExecuteExportByNameOptions()
            {
                QueryLookupScope = UnitLookupScope.LocalOnly;
            }

            public UnitLookupScope? QueryLookupScope { get; set; }

            public bool ReadFromSaveStorage { get; set; }
        }
        #endregion Execute Export By Name

        #region Execute Export Snapshot

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class ExecuteExportSnapshotOptions : ExecuteSnapshotOptions
        {   
            public CreateReportCommandRequest Report { get; set; }
        }

        #endregion Execute Export Snapshot

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class OutputField
        {
            public String Alias { get; set; }
			public String Field { get; set; }
			public IDictionary<string, string> ColumnAttributes { get; set; }
        }

        #endregion Export

        #region Get snapshots

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class GetSnapshotListOptions
        {
            public GetSnapshotListOptions()
            {
                IncludePrivate = true;
                IncludePublic = true;
            }

            public bool IncludePublic { get; set; }
            public bool IncludePrivate { get; set; }
        }

        #endregion Get snapshots

        #region Save snapshots

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class SaveSnapshotOptions : ExecuteOptions
        {
            public SaveSnapshotOptions()
            {
                IsPrivate = true;
            }

            public string Name { get; set; }
            public bool IsPrivate { get; set; }

        }

        #endregion

        #region Get query

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class GetQueryOptions : IReadQueryOptions
        {
            public GetQueryOptions()
            {
                QueryLookupScope = null;
            }

            public UnitLookupScope? QueryLookupScope { get; set; }

            public bool ReadFromSaveStorage { get; set; }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class FilterName
        {
            public string InfoAreaId { get; set; }
            public String Name { get; set; }
        }

        #endregion

        #region Delete query

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class DeleteQueryOptions
        {
            public DeleteQueryOptions()
            {
                QueryLookupScope = UnitLookupScope.LocalOnly;
            }
            public UnitLookupScope QueryLookupScope { get; set; }
        }

        #endregion

        #region Delete filter
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class DeleteFilterOptions
        {
            public DeleteFilterOptions()
            {
                QueryLookupScope = UnitLookupScope.LocalOnly;
            }
            public UnitLookupScope QueryLookupScope { get; set; }
        }

        #endregion

        #region Helper methods for query execution

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public interface IReadQueryOptions
        {
            UnitLookupScope? QueryLookupScope { get; }
            bool ReadFromSaveStorage { get; }
        }
        #endregion

        #endregion

        private bool IsEnterpriseVersion
        {
            get
            {
                return Services.Get<ILicenseService>().IsEnterpriseVersion;
            }
        }

        #region Helper methods for retrieving external tables if possible

        private LinkedInfoAreaCollection GetVirtualInfoArea(string infoAreaId)
        {
            if (string.IsNullOrEmpty(infoAreaId))
            {
                return null;
            }
            return QueryTools.GetVirtualLinkedInfoAreas(Services, infoAreaId);
        }

        #endregion

    }
}
