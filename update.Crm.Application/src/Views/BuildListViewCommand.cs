using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Configuration;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Views;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Threading;
using Filter = update.Crm.Filters.Filter;
using QuerySortField = update.Crm.Data.QuerySortField;

namespace update.Crm.Views
{
    /// <summary>
    /// Builds a list view: the list field control of the options' field group, of the SearchAndList unit (named by the
    /// list name, else by the info area) or of the info area (all its fields when none is configured), the query over
    /// its fields with the options' filters, sort fields and link, and the rows that the query returns.
    /// </summary>
    internal sealed class BuildListViewCommand : IBuildListViewCommand
    {
        private readonly IServiceLocator _services;

        public BuildListViewCommand(IServiceLocator services)
        {
            _services = services;
        }

        public BuildListViewOptions Options { get; set; }

        public ListView Results { get; private set; }

        public event EventHandler<ListViewEventArgs> PreExecute;

        public event EventHandler<ListViewEventArgs> PostExecute;

        void ICommand.Execute()
        {
            Execute();
        }

        /// <summary>
        /// The view, with its field control and query, is set up before the PreExecute handlers run; a handler that sets
        /// another control flow than Continue gets the view without rows (Abort throws).
        /// </summary>
        public ListView Execute()
        {
            if (Options == null)
            {
                throw new InvalidOperationException("Failed to build list view! Missing options.");
            }

            var args = new ListViewEventArgs(_services) { Options = Options, Results = BuildView() };
            if (PreExecute != null)
            {
                PreExecute(this, args);
            }

            if (args.ControlFlow == EventControlFlow.Abort)
            {
                throw new OperationAbortedException("Failed to build list view! The operation has been aborted by a 'PreExecute' event handler.");
            }

            Results = args.Results;
            if (args.ControlFlow != EventControlFlow.Continue)
            {
                return Results;
            }

            // A PreExecute handler may supply the rows itself.
            if (Results.ResultSet == null)
            {
                ReadRows(Results);
            }
            else
            {
                Results.NumberOfRows = Results.ResultSet.Rows.Count;
            }

            args.Results = Results;
            if (PostExecute != null)
            {
                PostExecute(this, args);
            }

            if (args.ControlFlow == EventControlFlow.Abort)
            {
                throw new OperationAbortedException("Failed to build list view! The operation has been aborted by a 'PostExecute' event handler.");
            }

            return Results;
        }

        public IAsyncOperation<ListView> ExecuteAsync()
        {
            var operation = new AsyncOperation<ListView>(job => Execute());
            operation.Execute();
            return operation;
        }

        private ListView BuildView()
        {
            BuildListViewOptions options = Options;
            var session = _services.Get<IConfigurationSession>();

            string listName = options.ListName ?? options.InfoAreaId;
            SearchAndList searchAndList = string.IsNullOrEmpty(listName) ? null : session.GetUnit<SearchAndList>(listName);
            string infoAreaId = options.InfoAreaId ?? (searchAndList != null ? searchAndList.InfoAreaId : null);

            FieldControl fieldControl = FieldGroupTools.TryGetFieldControl(session, FieldControlType.List,
                options.FieldGroupName, searchAndList != null ? searchAndList.FieldGroupName : null, infoAreaId);
            if (string.IsNullOrEmpty(infoAreaId) && fieldControl != null)
            {
                infoAreaId = fieldControl.InfoAreaId;
            }

            if (string.IsNullOrEmpty(infoAreaId))
            {
                throw new InvalidOperationException("Failed to build list view! No info area id was specified.");
            }

            fieldControl = fieldControl ?? ExpandTools.BuildAllFieldsControl(_services, infoAreaId);

            var query = new QueryCommand
            {
                MaxRows = options.MaxRows,
                SkipRows = options.SkipRows,
                CatalogValueEncoding = options.CatalogValueEncoding,
                Parameters = Parameters.Builder.Build(options.Parameters).ToListOrNull()
            };
            IQueryStatement statement = query.Statement;
            // The root is named as the field control names the fields of its own info area.
            IQueryNode root = statement.From(infoAreaId).As("Root");

            foreach (FieldInfo field in fieldControl.GetFieldInfos())
            {
                statement.OutputFields.Add(NodeOf(root, field.InfoAreaId, field.LinkId).Alias, field.FieldId);
            }

            if (options.AdditionalFields != null)
            {
                foreach (string field in options.AdditionalFields)
                {
                    statement.OutputFields.Add(root.Alias, field);
                }
            }

            if (options.SortFields != null)
            {
                foreach (ListSortField sortField in options.SortFields)
                {
                    // A sort field named by the list's own info area sorts the root, as before the root was named "Root".
                    string alias = sortField.Alias == null || sortField.Alias == infoAreaId ? root.Alias : sortField.Alias;
                    statement.SortFields.Add(new QuerySortField(alias, sortField.FieldId) { SortOrder = sortField.SortOrder });
                }
            }
            else if (fieldControl.SortFields != null)
            {
                foreach (SortField sortField in fieldControl.SortFields)
                {
                    statement.SortFields.Add(new QuerySortField(NodeOf(root, sortField.InfoAreaId, sortField.LinkId).Alias, sortField.FieldId)
                    {
                        SortOrder = sortField.Ascending ? SortOrder.Ascending : SortOrder.Descending
                    });
                }
            }

            ApplyFilters(root, searchAndList);

            if (options.Link != null && options.Link.IsValid)
            {
                query.Links = new List<IBusinessObjectLink> { options.Link.AsLink() };
            }

            if (options.HintMode != QueryHintMode.None)
                query.SetHintMode(options.HintMode);
            if (options.ReadWithoutRights)
                query.SetIgnoreRights(true);
            if (options.ReadDeletedRecords)
                query.SetReadDeletedRecords(true);
            query.SetInfoAreaReadMode(options.VirtualInfoAreaReadMode);
            if (options.AssociationMode != QueryAssociationMode.None)
                query.AssociationMode = options.AssociationMode;
            if (options.CompanyRelated)
                root.TryEnableCompanyKey(_services.Get<IDatabaseSchema>()[infoAreaId], true);

            return new ListView
            {
                InfoAreaId = infoAreaId,
                FieldControl = fieldControl,
                Query = query,
                SkipRows = options.SkipRows
            };
        }

        /// <summary>
        /// The filters of the SearchAndList unit and the options' named filters, the options' filter statement (a query
        /// whose root filter applies to the list's root), and the field filters of the options.
        /// </summary>
        private void ApplyFilters(IQueryNode root, SearchAndList searchAndList)
        {
            BuildListViewOptions options = Options;
            if (searchAndList != null && !string.IsNullOrEmpty(searchAndList.FilterName))
            {
                root.ApplyFilter(_services, searchAndList.FilterName);
            }

            foreach (string filterName in new[] { options.FixedFilterName, options.FilterName }.Where(name => !string.IsNullOrEmpty(name)))
            {
                root.ApplyFilter(_services, filterName);
            }

            if (!string.IsNullOrEmpty(options.FilterStatement))
            {
                root.ApplyFilter(QueryStatementParser.Parse(options.FilterStatement).Root);
            }

            if (options.Filters == null)
            {
                return;
            }

            foreach (FieldFilter fieldFilter in options.Filters)
            {
                string value = fieldFilter.Value ?? string.Empty;
                if (fieldFilter.Wildcard == WildcardMode.Append)
                    value = value + "*";
                else if (fieldFilter.Wildcard == WildcardMode.Enclose)
                    value = "*" + value + "*";

                ComparisonOperator op = string.IsNullOrEmpty(fieldFilter.CompareOperator)
                    ? ComparisonOperator.Equal
                    : Filter.ParseComparisonOperator(fieldFilter.CompareOperator);
                NodeOf(root, fieldFilter.InfoAreaId, fieldFilter.LinkId)
                    .AndWhere(Filter.Compare(Filter.Field(fieldFilter.FieldId), op, Filter.Value(value)));
            }
        }

        /// <summary>
        /// The node of a field: the root for its own info area (with the default link), else the parent of that info
        /// area and link id, joined the first time.
        /// </summary>
        private static IQueryNode NodeOf(IQueryNode root, string infoAreaId, int linkId)
        {
            if (string.IsNullOrEmpty(infoAreaId) || (infoAreaId == root.InfoAreaId && linkId <= 0))
            {
                return root;
            }

            string alias = linkId > 0 ? infoAreaId + "_" + linkId : infoAreaId;
            IQueryNode node = root.Children == null ? null : root.Children.FirstOrDefault(child => child.Alias == alias);
            if (node == null)
            {
                node = root.Join(QueryLinkType.MustQuery, infoAreaId);
                node.Alias = alias;
                node.LinkId = linkId;
            }

            return node;
        }

        private void ReadRows(ListView view)
        {
            IQueryResultSet resultSet = view.Query.Execute(_services);
            view.ResultSet = resultSet;
            // A query that an event handler of its own cancelled has no result set.
            if (resultSet == null)
            {
                return;
            }


            view.MoreRowsExist = resultSet.MoreRowsExist;
            view.NumberOfRows = Options.CountRows ? view.Query.ExecuteCount(_services).NumberOfRows : resultSet.Rows.Count;

            if (Options.IncludeConditionalRights)
            {
                view.ConditionalRights = resultSet.ReadConditionalRights(Options.ConditionalRightsOptions);
            }

            if (Options.IncludeTriggers || Options.IncludeCalculations)
            {
                view.Triggers = _services.Get<IDatabaseSchema>()[view.InfoAreaId].GetTriggerFields(new GetTriggerFieldsOptions
                {
                    IncludeRightsTriggers = Options.IncludeTriggers,
                    IncludeManagedTriggers = Options.IncludeTriggers,
                    IncludeCalculations = Options.IncludeCalculations
                });
            }
        }
    }
}
