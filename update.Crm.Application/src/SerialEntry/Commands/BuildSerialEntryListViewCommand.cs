using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using update.Configuration.Extensions;
using update.Configuration.Contracts;
using update.Crm.Configuration;
using update.Crm.Contracts;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Views;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Schema;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Collections;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Reflection;
using Filter = update.Crm.Filters.Filter;
using ErrorUids = update.Crm.Contracts.ErrorUids;

namespace update.Crm.SerialEntry.Commands
{
	/// <summary>
	/// Provides the base implementation that is required to build a serial entry list view.
	/// </summary>
	public abstract class BuildSerialEntryListViewCommand : IBuildListViewCommand
	{
		#region members

		private readonly IServiceLocator _services;
		private ITargetPositionLoader _targetLoader;

		#endregion

		#region construction

		/// <summary>
		/// Constructor used for derived classes.
		/// </summary>
		/// <param name="services"></param>
		protected BuildSerialEntryListViewCommand([NotNull] IServiceLocator services)
		{
			if (services == null)
				throw new ArgumentNullException("services");
			
			_services = services;

			Options = new BuildSerialEntryListViewOptions();
			RecentFilterOptions = new RecentFilterOptions();
			
			// Half of int.MaxValue leaves headroom so MaxRows plus skip counts stays meaningful
			// before MaxRowsPlus clamps it.
			MaxRows = int.MaxValue / 2;
		}

		#endregion

		#region public

		/// <summary>
		/// Gets or sets the options.
		/// </summary>
		public BuildSerialEntryListViewOptions Options { get; set; }

		void ICommand.Execute()
		{
			Execute();
		}

		BuildListViewOptions IBuildListViewCommand.Options
		{
			get { return Options; }
			set
			{
				Options = (BuildSerialEntryListViewOptions) value;
			}
		}

		/// <summary>
		/// Gets the newly created list view. This may be NULL when the intialization has been aborted within
		/// a custom ListViewCreating handler.
		/// </summary>
		public ListView Results { get; private set; }

		/// <summary>
		/// Builds a new list view from the pre-defined view.
		/// </summary>
		/// <returns>The complete data required to initialize a list view.</returns>
		/// <exception cref="InvalidOperationException">Setup has been invoked without setting the required properties</exception>
		/// <exception cref="InvalidOperationException">The view's field control is invalid.</exception>
		/// <exception cref="InvalidOperationException">The view's configuration is invalid.</exception>
		public ListView Execute()
		{
			if (Options == null)
				throw new InvalidOperationException(
					"Failed to build serial entry list view! Missing options.");

			var args = new ListViewEventArgs(_services);

			OnPreExecute(args);
			// A PreExecute handler can supply its own results; with SkipAction they are returned
			// as-is and nothing else is built.
			Results = args.Results;
			
			if (args.ControlFlow == EventControlFlow.SkipAction)
				return Results;

			ListView listView = BuildDefaultListView();
			ApplyListView(listView);
			ApplyOptions(Options);

			AssertValid();
			Setup();

			IQueryResultSet resultSet = BuildResultSet();

			Results = BuildListView(listView, resultSet);

			OnPostExecute(args);
			
			// Results may differ from listView when a derived BuildListView returns a new object,
			// and handlers in PostExecute may replace args.Results; the caller still receives
			// listView.
			return listView;
		}

		/// <summary>
		/// Asynchronous execution is not supported by this command.
		/// </summary>
		/// <returns>The results.</returns>
		public IAsyncOperation<ListView> ExecuteAsync()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Occurs before the command's Execute method.
		/// </summary>
		public event EventHandler<ListViewEventArgs> PreExecute;

		/// <summary>
		/// Occurs after the command's Execute method.
		/// </summary>
		public event EventHandler<ListViewEventArgs> PostExecute;

		/// <summary>
		/// Gets or sets the source definition of the serial entry.
		/// </summary>
		public SerialEntrySource Source { get; set; }

		/// <summary>
		/// Gets or sets the target definition of the serial entry.
		/// </summary>
		public SerialEntryTarget Target { get; set; }

		#endregion

		#region properties

		/// <summary>
		/// Gets or sets the max rows.
		/// </summary>
		protected int MaxRows { get; set; }

		/// <summary>
		/// Gets or sets the skip rows.
		/// </summary>
		protected int SkipRows { get; set; }

		/// <summary>
		/// Gets or sets the filter type.
		/// </summary>
		protected SerialEntryFilterType FilterType { get; set; }

		/// <summary>
		/// Gets or sets the sort order.
		/// </summary>
		protected SerialEntrySortOrder SortOrder { get; set; }

		/// <summary>
		/// Gets or sets the link.
		/// </summary>
		protected LinkRecordUid Link { get; set; }

		/// <summary>
		/// Gets or sets the recent filter options.
		/// </summary>
		protected RecentFilterOptions RecentFilterOptions { get; set; }

		/// <summary>
		/// Gets or sets the fixed filter.
		/// </summary>
		protected IQueryStatement FixedFilter { get; set; }

		/// <summary>
		/// Gets or sets the query.
		/// </summary>
		public IQueryStatement Query { get; set; }

		/// <summary>
		/// Gets or sets the additional parameters for the source charge-on query.
		/// </summary>
		protected IList<Parameter> Parameters { get; set; }

		/// <summary>
		/// Gets or sets the command properties.
		/// </summary>
		protected IDictionary<string, object> Properties { get; set; }

		/// <summary>
		/// Gets or sets the strategy that is used to load the target positions. Default is 'All'.
		/// </summary>
		public string TargetPositionLoadStrategy
		{
			get { return _targetLoader.StrategyName; }
			set { _targetLoader = CreateTargetPositionLoader(value); }
		}

		#endregion

		#region event invocation

		private void OnPreExecute(ListViewEventArgs args)
		{
			args.Options = Options;

			if (PreExecute != null)
				PreExecute(this, args);

			var preExecute = _services.Get<IEventHub>().TryGetEvent<ListViewEventArgs>("/SerialEntryListView/PreExecute");
			if (preExecute != null)
				preExecute.Raise(this, args);

			if (args.ControlFlow == EventControlFlow.Abort)
				throw new OperationAbortedException(
					"Failed to build list view! The operation has been aborted by a 'PreExecute' event handler.");

			// Handlers may swap the options object; the cast throws if they put in options that
			// are not serial entry options.
			Options = (BuildSerialEntryListViewOptions) args.Options;
		}

		private void OnPostExecute(ListViewEventArgs args)
		{
			args.Results = Results;

			if (PostExecute != null)
				PostExecute(this, args);

			var postExecute = _services.Get<IEventHub>().TryGetEvent<ListViewEventArgs>("/SerialEntryListView/PostExecute");
			if (postExecute != null)
				postExecute.Raise(this, args);

			if (args.ControlFlow == EventControlFlow.Abort)
				throw new OperationAbortedException(
					"Failed to build serial entry list view! The operation has been aborted by a 'PostExecute' event handler.");
		}

		#endregion

		#region helpers

		private ListView BuildDefaultListView()
		{
			if (Query != null)
			{
				return new ListView
				{
					Query = new QueryCommand {Statement = Query}
				};
			}

			IBuildListViewCommand command = _services
				.Get<IViewService>()
				.CreateCommand<IBuildListViewCommand>();

			command.Options = Options;
			// The inner command only resolves the configured view definition; skipping its action
			// stops it from loading data that this command builds itself.
			command.PreExecute += (sender, args) => { args.ControlFlow = EventControlFlow.SkipAction; };

			return command.Execute();
		}

		private IQueryResultSet BuildResultSet()
		{
			var sourceData = BuildSourceData();
			if (sourceData == null)
				return null;

			IQueryResultSet result = BuildPositions(sourceData);
			return result;
		}

		/// <summary>
		/// Builds the final list view out of the result set provided.
		/// </summary>
		/// <param name="view">An initial list view that should be used as base object.</param>
		/// <param name="resultSet">The result set that should be the data container for the given list view.</param>
		/// <returns></returns>
		protected virtual ListView BuildListView(ListView view, IQueryResultSet resultSet)
		{
			if (view == null)
				view = new ListView();

			if (resultSet != null)
			{
				view.ResultSet = resultSet;
				view.NumberOfRows = resultSet.Rows.Count;
				view.MoreRowsExist = resultSet.MoreRowsExist;
			}
			else
			{
				view.ResultSet = null;
				view.NumberOfRows = 0;
				view.MoreRowsExist = false;
			}

			if (view.CustomData == null)
				view.CustomData = new Dictionary<string, string>();

			view.CustomData["sourceAlias"] = Source.Alias;
			view.CustomData["targetAlias"] = Target.Alias;

			if (Options.IncludeConditionalRights)
				view.ConditionalRights = BuildConditionalRights(view);

			view.Triggers = BuildTriggers(view);

			return view;
		}

		/// <summary>
		/// Applies the properties provided by the given listview to the command state.
		/// </summary>
		/// <param name="listView">The list view.</param>
		protected virtual void ApplyListView(ListView listView)
		{
			if (listView == null)
				return;

			IQueryStatement query = listView.Query.Statement;
			Query = query;

			// The root node is taken as the target and its first child as the source, so a query
			// with fewer than two nodes cannot describe a serial entry.
			if (query.Count < 2)
			{
				string message = string.Format(CultureInfo.InvariantCulture,
					"Failed to create serial entry! Query {0} must contain at least 2 nodes but had {1}, for the source- and target info area." +
					"\n\nThis serial entry is configured to use field control '{2}'. Field controls for serial entries are expected to contain fields from info areas, the source- and the target info area.",
					query, query.Count, listView.FieldControl.UnitName);

				throw new BusinessLogicException(ErrorUids.SerialEntry.InvalidQuery, message);
			}

			IQueryNode target = query.Root;
			// Node order is the contract: the first child of the root is the source, whatever its
			// alias.
			IQueryNode source = target.Children.First();

			Target = new SerialEntryTarget {Alias = target.Alias};
			Source = new SerialEntrySource {Alias = source.Alias};
		}

		/// <summary>
		/// Applies the properties provided by the given options to the command state.
		/// </summary>
		/// <param name="options">The serial entry options.</param>
		protected virtual void ApplyOptions(BuildSerialEntryListViewOptions options)
		{
			FilterType = options.FilterType;
			SkipRows = options.SkipRows;
			MaxRows = options.MaxRows;
			SortOrder = options.SortOrder;
			Link = options.Link;
			Properties = options.Properties;

			if (!String.IsNullOrEmpty(options.FixedFilterName))
			{
				var filter = _services.Get<IConfigurationSession>().GetUnit<update.Configuration.Contracts.Filter>(options.FixedFilterName);
				if (filter != null)
					FixedFilter = QueryDefinitionAdapter.ToQueryCommand(_services, filter).Statement;
			}

			if (!string.IsNullOrEmpty(options.SourceCopyFieldGroupName))
				Parameters = update.Crm.Data.Parameters.Builder.Build(_services, Link, options.SourceCopyFieldGroupName).ToList();

			RecentFilterOptions recentFilter = options.RecentFilter;
			if (recentFilter != null)
				RecentFilterOptions = recentFilter;
		}

		/// <summary>
		/// Gets the service locator.
		/// </summary>
		protected IServiceLocator Services
		{
			get { return _services; }
		}

		/// <summary>
		/// Builds the whole set of source data based on the current filter type.
		/// </summary>
		/// <returns>An instance of <see cref="SerialEntrySourceData"/> that may contain a reader and
		/// a target position builder or null in case the source is empty and an empty
		/// result is the desired outcome.</returns>
		[CanBeNull]
		protected virtual SerialEntrySourceData BuildSourceData()
		{
			switch (FilterType)
			{
				case SerialEntryFilterType.Overview:
					return BuildSourceDataOverview();

				case SerialEntryFilterType.Last:
					return BuildSourceDataRecent(RecentFilterOptions);

				default:
					return BuildSourceDataDefault();
			}
		}

		/// <summary>
		/// Builds the default source data based on the filter type "default". This is usually a plain query
		/// over the source of the serial entry.
		/// </summary>
		/// <returns>Source data instance that can be handled by <see cref="BuildPositions"/></returns>
		protected virtual SerialEntrySourceData BuildSourceDataDefault()
		{
			return new SerialEntrySourceData
			{
				Reader = BuildSourceDataReader()
			};
		}
		
		/// <summary>
		/// Sets up the serial entry. Usually, this would load the target header and initializes
		/// a specific loader strategy for the target positions.
		/// </summary>
		protected virtual void Setup()
		{
			LinkRecordUid link = Link;
			if (link == null || !link.IsValid)
				throw new SerialEntryException(
					ErrorUids.SerialEntry.Unspecified,
					"Failed to create default serial entry! Missing link record.");

			IBusinessObject target = Services
				.From(link)
				.ReturnCatalogsAs(CatalogValueEncoding.InternalIdentifier)
				.SelectAll()
				.Execute();

			if (target == null)
				throw new SerialEntryException(
					string.Format(
						CultureInfo.InvariantCulture,
						"Failed to setup serial entry! Unable to read header record {0}.",
						link));

			Target.Header = target;

			// Assigning the strategy creates the loader, and the "All" loader reads Source and
			// Target info areas in its constructor, so this must follow AssertValid and the header
			// load.
			TargetPositionLoadStrategy = "All";

			IQueryNode sourceNode = Query.At(Source.Alias);
			if (FixedFilter != null)
				sourceNode.ApplyFilter(FixedFilter.Root);

			// Additional parameters are applied by reflection after the default strategy, so a
			// TargetPositionLoadStrategy entry here replaces the "All" loader.
			IDictionary<string, object> properties = Options.AdditionalParameters;
			if (properties != null)
				ReflectionTools.SetProperties(this, properties);

			// The loader's source key fields must be in the query output, or the cache lookup
			// would see unset key values; the "Single" loader returns null here.
			if (_targetLoader.SourceKeyFields != null)
				Query.OutputFields.Add(Source.Alias, _targetLoader.SourceKeyFields);

			// Sorting by item name or number applies only when the source info area is "AR"; other
			// sort values fall through the switch with no ordering.
			if (Source.InfoAreaId == "AR"
				&& SortOrder != SerialEntrySortOrder.None)
				switch (SortOrder)
				{
					case SerialEntrySortOrder.ItemName:
						sourceNode.OrderBy(ItemMasterFieldIds.ItemName);
						break;

					case SerialEntrySortOrder.ItemNumber:
						sourceNode.OrderBy(ItemMasterFieldIds.ItemNo);
						break;
				}
		}

		private static void BuildMergedResult(
			IQueryResultSetReader reader,
			IQueryResultSetWriter writer,
			Func<IResultSetRow, IEnumerable<IBusinessObject>> targetPositionBuilder,
			Func<IResultSetRow, IBusinessObject, IBusinessObject[]> rowBuilder)
		{
			while (reader.Read())
			{
				IResultSetRow inputRow = reader.Row;

				// Build the row for the specific target position
				foreach (var targetPosition in targetPositionBuilder(inputRow))
				{
					var outputRow = rowBuilder(inputRow, targetPosition);
					// A false return from the writer means its row limit is reached; the method
					// returns without calling Close, so MoreRowsExist is left as the writer set
					// it.
					if (!writer.Write(outputRow))
						return;
				}
			}

			// Reached only when the reader is exhausted, so whether more rows exist comes from the
			// reader.
			writer.Close(reader.MoreRowsExist);
		}

		/// <summary>
		/// Creates the target position builder that is responsible for building a set of target positions
		/// given a source posiiton. The returned builder is the result of a transformation applied to the target position builder from the
		/// source data.
		/// </summary>
		/// <param name="sourceData">The source data.</param>
		/// <returns>The builder.</returns>
		protected virtual Func<IResultSetRow, IEnumerable<IBusinessObject>> CreateTargetPositionBuilder(SerialEntrySourceData sourceData)
		{
			// Source data can bring its own position builder; otherwise the loader chosen in Setup
			// is used.
			var result = sourceData.TargetPositionBuilder ?? new Func<IResultSetRow, IEnumerable<IBusinessObject>>(FindTargetPositions);

			// Outside the overview, a source position without target positions yields a single empty position.
			if (FilterType != SerialEntryFilterType.Overview)
				result = new NullPositionBuilder(result).Build;

			return result;
		}

		/// <summary>
		/// Finds the target positions.
		/// </summary>
		/// <param name="sourceRow">The source row from wich the target positions are dependent.</param>
		/// <returns>An enumeration of business objects or null. Null is supposed to be handled as a single missing position.</returns>
		protected virtual IEnumerable<IBusinessObject> FindTargetPositions(IResultSetRow sourceRow)
		{
			return _targetLoader.FindTargetPositions(sourceRow);
		}
		
		/// <summary>
		/// Builds the target position find command.
		/// </summary>
		/// <param name="sourceRow">The source row from wich the target positions are dependent.</param>
		/// <returns>An instance of IFindCommand or null. A NULL value is supposed to proceed like a query returning no records at all.</returns>
		/// <remarks>NULL is returned when the source row is not null and does not contain an entry of the source info area.</remarks>
		protected virtual update.Crm.Contracts.InfoAreaServices.IFindCommand BuildTargetPositionFindCommand(IResultSetRow sourceRow)
		{
			// fetch the row's business object. this is the last made charge on if not NULL
			IBusinessObject bo = null;
			if (sourceRow != null)
			{
				// Only the business object of the source info area is used; a row without one
				// yields no find command and thus no target positions.
				bo = sourceRow.FirstOrDefault(r => r != null && r.Uid.InfoAreaId == Source.InfoAreaId);
				if (bo == null)
					return null;
			}

			ILinkSchema link = null;
			SerialEntryTarget target = Target;

			IInfoAreaService targetInfoArea = _services.GetInfoAreaService(Target.InfoAreaId);
			IInfoAreaService sourceInfoArea = _services.GetInfoAreaService(Source.InfoAreaId);

			update.Crm.Contracts.InfoAreaServices.IFindCommand cmd = Query.Root.ToFindCommand(_services).ReturnCatalogsAs(CatalogValueEncoding.InternalIdentifier);
			
			IFilterNode filter = cmd.Filter;

			if (bo != null)
			{
				ILinkSchema forwardLink = sourceInfoArea.Schema.GetLinkedInfoArea(target.InfoAreaId);
				
				// either the execution area has no link to the target info area, or the target info area links itself to the execution area; in both cases
				// the inverse link has to be used in this case
				if(forwardLink == null  || forwardLink.LinkId == 127)
					link = targetInfoArea.Schema.GetLinkedInfoArea(sourceInfoArea.InfoAreaId);
				else
					LogExtensions.Warning(Log.Current, LogFacilities.Default, String.Format(CultureInfo.InvariantCulture, "SerialEntry: Ignoring missing link from {0} to {1}.", sourceInfoArea, targetInfoArea));

				if (link != null)
				{
					cmd.LinkedTo(Target.Header.AsLink());

					// read all fields that are part of the link and not set yet
					bo.ReadNotSet(link.LinkFields.Select((lf) => lf.TargetFieldId));

					// query all target positions with a identical business object relation only!
					bool boLinkExists = false;
					foreach (DataModelLinkField linkField in link.LinkFields)
					{
						string linkKey = bo.Get(linkField.TargetFieldId);
						if (!String.IsNullOrEmpty(linkKey))
							boLinkExists = true;

						// Every link field joins the filter, even ones with empty values; the
						// check below rejects only the case where all of them are empty.
						filter = Filter.And(filter, Filter.Equals(linkField.SourceFieldId, linkKey));
					}

					// a single bo link to the execution area is not sufficient
					if (!boLinkExists)
						return null;
				}
				else
				{
					cmd.LinkedTo(Target.Header.AsLink(), bo.AsLink());
				}

				cmd.Filter = filter;

				// Per-row lookups are capped at 100 positions; the header-wide query below, used
				// to fill the "All" cache, is not capped.
				cmd.MaxRows = 100;
			}
			else
			{
				// simple query for the target positions
				cmd.LinkedTo(Target.Header.AsLink());
				cmd.MaxRows = int.MaxValue;
			}

			return cmd;
		}

		/// <summary>
		/// Builds the source data object based on the 'Recent' serial entry filter type.
		/// </summary>
		/// <param name="options">The recent filter options' runtime configurations.</param>
		/// <returns>The source data.</returns>
		protected SerialEntrySourceData BuildSourceDataRecent(RecentFilterOptions options)
		{
			IQueryResultSet result = new RecentPositionsBuilder(Services)
			{
				BusinessObject = Target.Header,
				HistoryLength = options.HistoryLength,
				ParentInfoAreaId = options.ParentInfoAreaId,

				DateField = options.DateField,

				SkipRows = 0,
				MaxRows = MaxRowsPlus(SkipRows + 1),

				Source = Source,
				Target = Target,

				Query = Query
			}.Build();

			return new SerialEntrySourceData
			{
				Reader = new QueryResultSetReader(result)
			};
		}

		/// <summary>
		/// Builds the source data object based on the 'Overview' serial entry filter type.
		/// </summary>
		/// <returns>The source data.</returns>
		protected SerialEntrySourceData BuildSourceDataOverview()
		{
			IQueryResultSet result = new OverviewPositionsBuilder(Services)
			{
				BusinessObject = Target.Header,
				SkipRows = 0,
				MaxRows = MaxRowsPlus(SkipRows),

				Source = Source,
				Target = Target,

				Query = Query
			}.Build();

			return new SerialEntrySourceData
			{
				Reader = new QueryResultSetReader(result)
			};
		}

		/// <summary>
		/// Builds the source data reader.
		/// </summary>
		/// <param name="filter">The filter.</param>
		/// <returns>The source data reader.</returns>
		protected IQueryResultSetReader BuildSourceDataReader(IFilterNode filter = null)
		{
			var command = BuildSourceDataQuery(filter);
			return new QueryCommandReader(Services, command)
			{
				FirstChunkSize = MaxRowsPlus(SkipRows + 1),
				ChunkSize = MaxRowsPlus(1)
			};
		}

		/// <summary>
		/// Builds the source data query.
		/// </summary>
		/// <param name="filter">The filter.</param>
		/// <returns></returns>
		protected virtual IQueryCommand BuildSourceDataQuery(IFilterNode filter = null)
		{
			var sourceQueryNode = Query.At(Source.Alias);

			var queryCommand = new QueryCommand
			{
				CatalogValueEncoding = CatalogValueEncoding.InternalIdentifier,
				MaxRows = MaxRowsPlus(SkipRows + 1),
				Statement = sourceQueryNode.ToStatement(),
				Parameters = Parameters
			};

			// build the statement from the original query, which will do the filtering
			// also apply any children to the source query
			IQueryNode node = queryCommand.Statement.Root;
			foreach (IQueryNode child in Query.Root.Children)
			{
				// Other children of the root become filters on the source statement, so only
				// source records matching those sub-queries are read.
				if (child == sourceQueryNode) continue;

				var childClone = (IQueryNode) child.Clone();

				node.ApplyFilter(childClone);
			}

			// apply additional filter
			if (filter != null)
			{
				node.Filter = Filter.And(node.Filter, filter);
			}

			if (Options.SourceLink == null)
				return queryCommand;

			queryCommand.Links = queryCommand.Links ?? new List<IBusinessObjectLink>();
			// The source link restricts the source records to those linked to the given record, in
			// addition to any existing links.
			queryCommand.Links.Add(Options.SourceLink.AsLink());

			return queryCommand;
		}

		/// <summary>
		/// Asserts the source position.
		/// </summary>
		/// <param name="infoAreaId">The info area id.</param>
		protected void AssertSource(string infoAreaId)
		{
			if (Source.InfoAreaId != infoAreaId)
				throw new InvalidOperationException(
					String.Format(
						CultureInfo.InvariantCulture,
						"Failed to setup serial entry! The source position is expected to be '{0}'.",
						infoAreaId));
		}

		/// <summary>
		/// Asserts the target position.
		/// </summary>
		/// <param name="infoAreaId">The info area id.</param>
		protected void AssertTarget(string infoAreaId)
		{
			if (Target.InfoAreaId != infoAreaId)
				throw new InvalidOperationException(
					String.Format(
						CultureInfo.InvariantCulture,
						"Failed to setup serial entry! The target position is expected to be '{0}'.",
						infoAreaId));
		}

		/// <summary>
		/// Asserts an invalid link.
		/// </summary>
		/// <param name="infoAreaIds">The info area ids.</param>
		protected void AssertLink(params string[] infoAreaIds)
		{
			LinkRecordUid link = Link;
			if (link == null || !link.IsValid ||
				infoAreaIds.All(i => i != link.InfoAreaId))
			{
				throw new InvalidOperationException(
					String.Format(
						CultureInfo.InvariantCulture,
						"Failed to setup serial entry! The link record is expected to be a valid record from info areas '{0}'.",
						infoAreaIds.Join(",")));
			}
		}

		/// <summary>
		/// Handles the filter flag source position filter.
		/// </summary>
		/// <param name="flagFieldId">The flag fieldId.</param>
		/// <returns></returns>
		protected SerialEntrySourceData HandleFilterSourcePositionFlag(int flagFieldId)
		{
			var query = BuildSourceDataQuery();

			var queryNode = query.Statement.At(Source.Alias);
			queryNode.Filter = Filter.And(queryNode.Filter, Filter.Equals(flagFieldId, true));

			return new SerialEntrySourceData
			{
				Reader = new QueryCommandReader(_services, query)
				{
					FirstChunkSize = MaxRowsPlus(SkipRows + 1),
					ChunkSize = MaxRowsPlus(1)
				}
			};
		}

		/// <summary>
		/// Creates a query result set and passes it to a given delegate for further result processing.
		/// The <paramref name="buildResult"/> delegate is supposed to determine whether more results are required, and on
		/// adjust the query's skip rows property to retrieve the next set.
		/// </summary>
		/// <param name="query">The query that should be processed. Skip rows may be changed during the retrieveal.</param>
		/// <param name="buildResult">A delegate that is able to respond to a given query result set.</param>
		/// <remarks>This method is usefull when an initial result would take more time than required.</remarks>
		protected IQueryResultSet BuildIterativeResult(IQueryCommand query, Action<IQueryResultSet, IQueryResultSet> buildResult)
		{
			var final = BuildEmptyOutputResultSet();
			Assumes.NotNull(final);
			Assumes.NotNull(query);

			// Paging is done here rather than in the query, so the query always starts at 0 and
			// SkipRows is trimmed from the final set afterwards.
			query.SkipRows = 0;
			query.MaxRows = MaxRowsPlus(SkipRows);

			int remainingSkipRows = SkipRows;

			int actual = MaxRowsPlus(SkipRows);
			while (actual > 0)
			{
				var result = query.Execute(Services);

				// SkipRows is zeroed while the delegate runs so it collects rows from the
				// beginning; it is restored before trimming.
				SkipRows = 0;
				buildResult(result, final);

				// Stops once enough rows exist to cover skip plus max, or when the last result
				// reported no further rows.
				if (final.Rows.Count >= actual
					|| !final.MoreRowsExist)
					break;

				// continue requesting further rows
				query.SkipRows += query.MaxRows;
			}

			SkipRows = remainingSkipRows;
			final.TrimStart(SkipRows);
			return final;
		}

		/// <summary>
		/// Builds an empty result set based on this command instance's 'Query' property.
		/// </summary>
		/// <returns>The empty output result set.</returns>
		protected virtual IQueryResultSet BuildEmptyOutputResultSet()
		{
			return BuildEmptyOutputResultSet(null);
		}
		
		/// <summary>
		/// Builds an empty result set based on this command instance's Query property. All query
		/// nodes that apply to the specified <paramref name="predicate"/> are removed and NOT included
		/// in the output result set.
		/// </summary>
		/// <param name="predicate">Predicate that is applied to all nodes EXCEPT the source query node.</param>
		/// <returns>The empty output result set.</returns>
		protected IQueryResultSet BuildEmptyOutputResultSet(Func<IQueryNode, bool> predicate)
		{
			IQueryStatement query = (IQueryStatement) Query.Clone();

			// The first child is the source node and is always kept; the predicate only selects
			// which other children to drop.
			IEnumerable<IQueryNode> children = query.Root.Children.Skip(1);
			if (predicate != null)
				children = children.Where(node => !predicate(node));

			// The list is materialized before removing nodes, since removing during lazy
			// enumeration would change the collection being read.
			children = children.ToList();

			foreach (IQueryNode node in children)
				node.Remove();

			return new QueryResultSet(query);
		}

		private IQueryResultSet BuildPositions([NotNull]SerialEntrySourceData sourceData)
		{
			IQueryResultSet resultSet = BuildEmptyOutputResultSet();

			IQueryResultSetReader reader = sourceData.Reader;
			IQueryResultSetWriter writer =
				new QueryResultSetWriter(resultSet)
				{
					MaxRows = MaxRows,
					SkipRows = sourceData.ReaderIsSkippingRows ? 0 : SkipRows
				};

			// builds the input-to-output row map
			MappingRowBuilder builder = new MappingRowBuilder(resultSet.Columns, reader.Columns);
			Func<IResultSetRow, IEnumerable<IBusinessObject>> targetPositionBuilder = CreateTargetPositionBuilder(sourceData);
			BuildMergedResult(reader, writer, targetPositionBuilder, builder.Build);

			return resultSet;
		}
		
		private IDictionary<RecordUid, IList<ConditionalRight>> BuildConditionalRights(ListView view)
		{
			IQueryResultSet resultSet = view.ResultSet;

			// Rights are read only when there is a result set; without one no rights are set.
			return resultSet != null ? resultSet.ReadConditionalRights(Options.ConditionalRightsOptions) : null;
		}

		private TriggerFields BuildTriggers(ListView view)
		{
			// Without an info area id on the view there is no schema to ask, so no triggers are
			// returned.
			if (String.IsNullOrEmpty(view.InfoAreaId))
				return null;

			IInfoAreaSchema infoAreaSchema = _services.Get<IDatabaseSchema>()[view.InfoAreaId];

			var options = new GetTriggerFieldsOptions
			{
				IncludeRightsTriggers = Options.IncludeTriggers,
				IncludeManagedTriggers = Options.IncludeTriggers,
				IncludeCalculations = Options.IncludeCalculations
			};

			return infoAreaSchema.GetTriggerFields(options);
		}

		private void AssertValid()
		{
			if (Source == null)
				throw new InvalidOperationException(
					"Failed to initialize the serial entry! Missing value for property 'Source'.");

			if (Target == null)
				throw new InvalidOperationException(
					"Failed to initialize the serial entry! Missing value for property 'Target'.");

			if (Query == null)
				throw new InvalidOperationException(
					"Failed to initialize the serial entry! Missing value for property 'Query'.");

			var sourceNode = Query.TryAt(Source.Alias);
			if (sourceNode == null)
				throw new InvalidOperationException(
					"Failed to initialize the serial entry! Missing value for property 'Source.Alias'.");

			// Info area ids are filled from the query nodes only when not already set, so explicit
			// values win.
			if (Source.InfoAreaId == null)
				Source.InfoAreaId = sourceNode.InfoAreaId;

			var targetNode = Query.TryAt(Target.Alias);
			if (targetNode == null)
				throw new InvalidOperationException(
					"Failed to initialize the serial entry! Missing value for property 'Target.Alias'.");

			if (Target.InfoAreaId == null)
				Target.InfoAreaId = targetNode.InfoAreaId;
		}

		protected int MaxRowsPlus(int value)
		{
			if (value < 0)
				throw new ArgumentOutOfRangeException("value");

			// Widening to long keeps MaxRows + value from overflowing; the default MaxRows of
			// int.MaxValue / 2 plus a skip of, say, int.MaxValue / 2 + 10 is clamped to
			// int.MaxValue.
			long named = value;
			return (int) Math.Min(int.MaxValue, MaxRows + named);
		}

		/// <summary>
		/// Creates the target position loader that is responsible for handling the building of target positions given a source
		/// position.
		/// </summary>
		/// <param name="strategyName">Name of the target position load strategy to use.</param>
		/// <returns>The target position loader.</returns>
		/// <exception cref="ArgumentException">Unknown loader strategy</exception>
		protected virtual ITargetPositionLoader CreateTargetPositionLoader(string strategyName)
		{
			switch (strategyName)
			{
				case "Single":
					return new SingleTargetPositionLoader(this);
						
				case "All":
					return new AllTargetPositionLoader(this);

				default:
					throw new ArgumentException("Unknown loader strategy", "strategyName");
			}
		}

		#endregion

		#region nested types

		/// <summary>
		/// Contains the result of a source query.
		/// </summary>
		protected class SerialEntrySourceData
		{
			/// <summary>
			/// Gets the source reader.
			/// </summary>
			public IQueryResultSetReader Reader { get; set; }

			/// <summary>
			/// Gets whether the reader is skipping the command's SkipRows parameter.
			/// </summary>
			public bool ReaderIsSkippingRows { get; set; }
			
			/// <summary>
			/// Gets or sets the target position builder.
			/// </summary>
			/// <value>
			/// The target position builder.
			/// </value>
			public Func<IResultSetRow, IEnumerable<IBusinessObject>> TargetPositionBuilder { get; set; }
		}

		private class MappingRowBuilder
		{
			private readonly int[] _columnsMap;

			public MappingRowBuilder(IResultSetColumnCollection outputColumns, IResultSetColumnCollection inputColumns)
			{
				var map = new int[outputColumns.Count];

				for (int i = 0; i < outputColumns.Count; i++)
				{
					IResultSetColumn outputColumn = outputColumns[i];
					// IndexOf returns a negative index when the input lacks the alias; Build then
					// leaves that output cell null instead of failing.
					int originIndex = inputColumns.IndexOf(c => c.Alias == outputColumn.Alias);
					map[i] = originIndex;
				}

				_columnsMap = map;
			}

			public IBusinessObject[] Build(IResultSetRow inputRow, IBusinessObject targetPosition)
			{
				var newRow = new IBusinessObject[_columnsMap.Length];
					
				for (int i = 0; i < newRow.Length; i++)
				{
					int inputIndex = _columnsMap[i];
					newRow[i] = inputIndex < 0
						? null
						: inputRow[inputIndex];
				}

				// Column 0 always holds the target position, overriding whatever the alias mapping
				// put there; the output query root is the target node. It may be null when
				// NullPositionBuilder supplied the empty placeholder.
				newRow[0] = targetPosition;
				return newRow;
			}
		}

		private class NullPositionBuilder
		{
			private readonly Func<IResultSetRow, IEnumerable<IBusinessObject>> _innerPositionBuilder;

			public NullPositionBuilder(Func<IResultSetRow, IEnumerable<IBusinessObject>> innerPositionBuilder)
			{
				_innerPositionBuilder = innerPositionBuilder;
			}


			public IEnumerable<IBusinessObject> Build(IResultSetRow inputRow)
			{
				int count = 0;

				var targetPositions = _innerPositionBuilder(inputRow);
				if (targetPositions != null)
				{
					foreach (var bo in targetPositions)
					{
						++count;
						yield return bo;
					}
				}

				// A source row with no target positions, or a null enumeration from the inner
				// builder, still produces exactly one row whose target is null, so every source
				// item stays visible for entry.
				if (count <= 0)
					yield return null;
			}
		}
		
		private sealed class SingleTargetPositionLoader : ITargetPositionLoader
		{
			private readonly BuildSerialEntryListViewCommand _parent;

			public SingleTargetPositionLoader(BuildSerialEntryListViewCommand parent)
			{
				_parent = parent;
			}

			public IEnumerable<IBusinessObject> FindTargetPositions(IResultSetRow sourceRow)
			{
				update.Crm.Contracts.InfoAreaServices.IFindCommand cmd = _parent.BuildTargetPositionFindCommand(sourceRow);
				if (cmd == null)
					yield break;

				IFindResultsCollection results = cmd.Execute();

				foreach (IBusinessObject bo in results)
					yield return bo;
			}

			public string StrategyName
			{
				get { return "Single"; }
			}

			public int[] SourceKeyFields
			{
				get { return null; }
			}
		}

		/// <summary>
		/// Loads all target positions instead read them lazily
		/// </summary>
		protected sealed class AllTargetPositionLoader : ITargetPositionLoader
		{
			/// <summary>
			/// Composite keys join field values with this separator, so a value containing "/" can
			/// give the same key for different field combinations.
			/// </summary>
			private const string KeySeparator = ("/");

			private readonly BuildSerialEntryListViewCommand _parent;

			private ILookup<String, IBusinessObject> _cache;
			private int[] _sourceKeyFieldIds;
			private int[] _targetKeyFieldIds;

			public AllTargetPositionLoader(BuildSerialEntryListViewCommand parent)
			{
				_parent = parent;
				BuildKeyFields();
			}

			public IEnumerable<IBusinessObject> FindTargetPositions(IResultSetRow sourceRow)
			{
				// The cache is built on the first lookup, after Setup has loaded the header that
				// the find command links to.
				if (_cache == null)
					_cache = BuildCache();

				IBusinessObject sourceBo = sourceRow.FirstOrDefault(r => r != null && r.Uid.InfoAreaId == _parent.Source.InfoAreaId);

				if (_cache == null || sourceBo == null)
					return Enumerable.Empty<IBusinessObject>();
				
				// A lookup returns an empty sequence for a missing key, so unmatched sources yield
				// no positions rather than throwing.
				return _cache[GetSourceKey(sourceBo)];
			}

			public string StrategyName
			{
				get { return "All"; }
			}

			public int[] SourceKeyFields
			{
				get { return _sourceKeyFieldIds; }
			}

			private ILookup<string, IBusinessObject> BuildCache()
			{
				update.Crm.Contracts.InfoAreaServices.IFindCommand cmd = _parent.BuildTargetPositionFindCommand(null);

				var query = cmd.Query.Statement;
				// Target key fields are added to the output so GetTargetKey can read them from
				// each cached position.
				query.OutputFields.Add(query.Root.Alias, _targetKeyFieldIds);

				var resultSet = cmd.Execute();
				return resultSet.ToLookup(GetTargetKey);
			}

			private void BuildKeyFields()
			{
				SerialEntryTarget target = _parent.Target;
				SerialEntrySource source = _parent.Source;
				IServiceLocator services = _parent.Services;

				IInfoAreaService targetInfoArea = services.GetInfoAreaService(target.InfoAreaId);
				IInfoAreaService sourceInfoArea = services.GetInfoAreaService(source.InfoAreaId);

				ILinkSchema link = sourceInfoArea.Schema.GetLinkedInfoArea(target.InfoAreaId);

				// either the execution area has no link to the target info area, or the target info area links itself to the execution area; in both cases
				// the inverse link has to be used in this case
				if((sourceInfoArea.InfoAreaId == "AR" && targetInfoArea.InfoAreaId == "UP")
				   || link == null || link.LinkId == 127)
				{
					link = targetInfoArea.Schema.GetLinkedInfoArea(sourceInfoArea.InfoAreaId);
					if (link == null)
						throw new InvalidOperationException(
							String.Format(CultureInfo.InvariantCulture, "Serial entry: No link between {0} and {1}", sourceInfoArea.InfoAreaId, targetInfoArea.InfoAreaId));
					
					_sourceKeyFieldIds = link.LinkFields.Select(l => l.TargetFieldId).ToArray();
					_targetKeyFieldIds = link.LinkFields.Select(l => l.SourceFieldId).ToArray();
				}
				else
				{
					_sourceKeyFieldIds = link.LinkFields.Select(l => l.SourceFieldId).ToArray();
					_targetKeyFieldIds = link.LinkFields.Select(l => l.TargetFieldId).ToArray();
				}
			}
			
			private string GetSourceKey(IBusinessObject bo)
			{
				return GetKey(bo, _sourceKeyFieldIds);
			}

			private string GetTargetKey(IBusinessObject bo)
			{
				return GetKey(bo, _targetKeyFieldIds);
			}

			private static string GetKey(IBusinessObject bo, IReadOnlyList<int> keyFieldIds)
			{
				// A single key field is used as its raw value, with no separator involved.
				if (keyFieldIds.Count == 1)
					return bo.Get(keyFieldIds[0]);
				return String.Join(KeySeparator, keyFieldIds.Select(bo.Get));
			}
		}

		/// <summary>
		/// Used for loading the target positions.
		/// </summary>
		protected interface ITargetPositionLoader
		{
			/// <summary>
			/// Finds the target positions.
			/// </summary>
			/// <param name="sourceRow">The source row.</param>
			/// <returns></returns>
			IEnumerable<IBusinessObject> FindTargetPositions(IResultSetRow sourceRow);

			/// <summary>
			/// Gets the name of the strategy.
			/// </summary>
			string StrategyName { get; }

			/// <summary>
			/// Gets the source key fields.
			/// </summary>
			int[] SourceKeyFields { get; }
		}
		
		#endregion
	}
}
