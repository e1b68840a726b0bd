using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using update.Configuration.Contracts;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Data.Queries;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Services;
using update.Crm.Schema;
using update.Crm.Schema.Virtual;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Services;
using update.Lib.Threading;
using ISession = update.Crm.Core.Contracts.ISession;
using SortField = update.Crm.Core.Contracts.SortField;
using Filter = update.Crm.Filters.Filter;

namespace update.Crm.Data
{
    /// <summary>
    /// Executes a query statement and optionally returns the results in a result set.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", 
        Justification = "QueryCommand does not own disposables, it uses it ... within a using {} block!")]
    public sealed class QueryCommand : IQueryCommand, ICloneable
    {
        #region Methods

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <returns>The results of the query; or <c>null</c>, if the query was cancelled by the event broker or has a non EOS result.</returns>
        /// <exception cref="OperationAbortedException">The operation was cancelled from within an event handler, see <see cref="PreExecute"/> for details.</exception>
        /// <remarks>
        /// Under normal circumstances the query result is never <c>null</c>, however it can be if the query was cancelled by implementing
        /// the <see cref="IQueryCommand.PreExecute"/> or <see cref="IQueryCommand.PostExecute"/> or by using a database schema event
        /// handler for <c>QueryCommand.PreExecute</c> or <c>QueryCommand.PostExecute</c>.
        /// You should check for that accordingly.
        /// </remarks>
        public IAsyncOperation<IQueryResultSet> ExecuteAsync(IServiceLocator services)
        {
            var args = PrepareExecute(services);

            AsyncOperation<IQueryResultSet> query;
            // When a pre-execute handler changed the control flow, the handler's results are
            // wrapped in an operation that runs no query. They may be null.
            if (args.ControlFlow != EventControlFlow.Default)
            {
                var results = args.Results;
                query = new AsyncOperation<IQueryResultSet>(job => results);
            }
            else
            {
                query = new AsyncOperation<IQueryResultSet>(job => Execute(services, args, job));
            }

            query.Execute();
            return query;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <returns>The results of the query; or <c>null</c>, if the query was cancelled by the event broker or has a non EOS result.</returns>
        /// <exception cref="OperationAbortedException">The operation was cancelled from within an event handler, see <see cref="PreExecute"/> for details.</exception>
        /// <remarks>
        /// Under normal circumstances the query result is never <c>null</c>, however it can be if the query was cancelled by implementing
        /// the <see cref="IQueryCommand.PreExecute"/> or <see cref="IQueryCommand.PostExecute"/> or by using a database schema event
        /// handler for <c>QueryCommand.PreExecute</c> or <c>QueryCommand.PostExecute</c>.
        /// You should check for that accordingly.
        /// </remarks>
        public IAsyncOperation<IQueryResultCount> ExecuteCountAsync(IServiceLocator services)
        {
            var args = PrepareExecute(services);

            AsyncOperation<IQueryResultCount> query;
            if (args.ControlFlow != EventControlFlow.Default)
            {
                // A cancelled count is derived from any rows the handler supplied. It is zero when
                // the handler supplied no results.
                var results = new QueryResultCount(Statement)
                {
                    NumberOfRows = args.Results == null ? 0 : args.Results.Rows.Count,
                    MoreRowsExist = args.Results != null && args.Results.MoreRowsExist
                };
                query = new AsyncOperation<IQueryResultCount>(job => results);
            }
            else
            {
                query = new AsyncOperation<IQueryResultCount>(job => ExecuteCount(services, args, job));
            }

            query.Execute();
            return query;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// </summary>
        public QueryCommand()
        {
            Statement = new QueryStatement();
        }

        /// <summary>
        /// </summary>
        public QueryCommand([NotNull] string statement)
        {
            if (statement == null)
            {
                throw new ArgumentNullException("statement");
            }

            Statement = QueryStatementParser.Parse(statement);
        }

        /// <summary>
        /// </summary>
        public QueryCommand(IQueryStatement statement)
        {
            if (statement == null)
            {
                throw new ArgumentNullException("statement");
            }

            Statement = statement;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <returns>The results of the query; or <c>null</c>, if the query was cancelled by the event broker or has a non EOS result.</returns>
        /// <exception cref="OperationAbortedException">The operation was cancelled from within an event handler, see <see cref="PreExecute"/> for details.</exception>
        /// <remarks>
        /// Under normal circumstances the query result is never <c>null</c>, however it can be if the query was cancelled by implementing
        /// the <see cref="IQueryCommand.PreExecute"/> or <see cref="IQueryCommand.PostExecute"/> or by using a database schema event
        /// handler for <c>QueryCommand.PreExecute</c> or <c>QueryCommand.PostExecute</c>.
        /// You should check for that accordingly.
        /// </remarks>
        public IQueryResultSet Execute(IServiceLocator services)
        {
            var args = PrepareExecute(services);
            var rs = args.ControlFlow == EventControlFlow.Default ? Execute(services, args, null) : args.Results;

            // A cancelled query, or one whose results were dropped, still returns an empty result
            // set here rather than null.
            return (rs ?? new QueryResultSet(Statement));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <returns>The results of the query; or <c>null</c>, if the query was cancelled by the event broker or has a non EOS result.</returns>
        /// <exception cref="OperationAbortedException">The operation was cancelled from within an event handler, see <see cref="PreExecute"/> for details.</exception>
        /// <remarks>
        /// Under normal circumstances the query result is never <c>null</c>, however it can be if the query was cancelled by implementing
        /// the <see cref="IQueryCommand.PreExecute"/> or <see cref="IQueryCommand.PostExecute"/> or by using a database schema event
        /// handler for <c>QueryCommand.PreExecute</c> or <c>QueryCommand.PostExecute</c>.
        /// You should check for that accordingly.
        /// </remarks>
        public IQueryResultCount ExecuteCount(IServiceLocator services)
        {
            var args = PrepareExecute(services);

            if (args.ControlFlow != EventControlFlow.Default)
            {
                return new QueryResultCount(Statement)
                {
                    NumberOfRows = args.Results.IsEmpty() ? 0 : args.Results.Rows.Count(),
                    MoreRowsExist = args.Results != null && args.Results.MoreRowsExist
                };
            }

            // This line has no effect on the returned count, since ExecuteCount builds its own
            // QueryResultCount. It only leaves Results cleared before the count runs.
            Results = null;
            return ExecuteCount(services, args, null);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Executes the command and return a forward only reader to read through the results.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <returns>
        /// A <see cref="IResultSetReader"/> forward only reader to iterate through a result set; or <c>null</c>,
        /// if the query was cancelled by the event broker or has a non EOS result.
        /// </returns>
        /// <remarks>
        /// Under normal circumstances the query result is never <c>null</c>, however it can be if the query was cancelled by implementing
        /// the <see cref="IQueryCommand.PreExecute"/> or <see cref="IQueryCommand.PostExecute"/> or by using a database schema event
        /// handler for <c>QueryCommand.PreExecute</c> or <c>QueryCommand.PostExecute</c>.
        /// You should check for that accordingly.
        /// </remarks>
        public IResultSetReader ExecuteReader(IServiceLocator services)
        {
            var args = PrepareExecute(services);

            if (args.ControlFlow != EventControlFlow.Default)
            {
                return new QueryResultSetReader(args.Results);
            }

            // PrepareExecute has already called Prepare, so this second call re-prepares only what
            // is still unprepared: links that were reset, or an unprepared statement.
            Prepare(services);

            var builder = new CursorBuilder();
            var cursor = builder.Build(services, this);
            IResultSetReader reader;
            try
            {
                reader = ExecuteReader(services, cursor, args);
                OnPostExecute(args);
            }
            catch
            {
                cursor.Dispose();
                throw;
            }

            // A post-execute handler that cancels the query or supplies its own Results replaces
            // the live reader. The cursor reader is closed and disposed, and the handler's results
            // are wrapped instead.
            if (args.ControlFlow != EventControlFlow.Default || Results != null)
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }

                return new QueryResultSetReader(Results);
            }

            return reader;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a <see cref="TimeSpan"/> value that indicates when the command execution should block
        /// in favor of other concurrent commands in case of a conflict. The value is considered a minimum only!
        /// If <see cref="TimeSpan.Zero"/> block execution while acquiring a server session.
        /// Note that conflicts will only happen on a database with infinite session amount.
        /// </summary>
        /// <value>A <see cref="TimeSpan"/> object that indicates the amount of time the command should block.
        /// The default value is <see cref="TimeSpan.Zero"/>.
        /// </value>
        public TimeSpan BlockExecutionFor { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the extra properties to request on query.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This is a set of well known properties to request on query, for example
        /// a recordset reader property <see cref="CursorProperties.IsDistinct"/> which
        /// indicate if the query should return duplicate rows or not. In order to
        /// filter duplicate rows you would set the property to <c>false</c>.
        /// </para>
        /// <para>
        /// Note that extended query results can be confusing if you set property <see cref="CursorProperties.IsDistinct"/>
        /// for example, because it can return less rows than asked - even zero rows - 
        /// although the query statement would normally match a lot more. Therefore
        /// only set this property if you are sure to understand all query consequences!
        /// </para>
        /// </remarks>
        public QueryProperties Properties { get; set; }

        #endregion

        #region Properties & Related Methods

        /// <summary>
        /// Gets a <see cref="QueryStatement"/> as defined by SQL grammar.
        /// </summary>
        /// <value>A <see cref="QueryStatement"/> object.</value>
        public IQueryStatement Statement { get; set; }

        /// <summary>
        /// Gets or sets the number of rows to skip from the beginning (zero based).
        /// </summary>
        public int SkipRows { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of rows the query should return.
        /// </summary>
        public int MaxRows { get; set; }

        /// <summary>
        /// Gets or sets a set of related business object (foreign key) links.
        /// </summary>
        /// <remarks>
        /// <para>The links returned by this property will make the command return one additional row for each related foreign link.
        /// Also see <see cref="QueryLink.FromLinkName(RecordUid,string,string)"/> for details how to build such a link.
        /// </para>
        /// <para>When enumerating over duplicate rows, you can use the <see cref="OrderedResultSetRow.RowNumber"/> to identify the current row number.</para>
        /// <example>
        /// The following example execute a query that will return one row for each contact with either its first or
        /// its highest ranked address. Because the cursor is executed on the client side and therefore the
        /// results are not generated by a server side SQL join, a row will be returned even if no address was found.
        /// <code>
        /// using (IQueryCommand query = session.CreateQuery())
        /// {
        ///   query.Statement = QueryStatementParser.Parse ("Contact.(LastName, FirstName)");
        ///   query.Links.Add (QueryLink.FromRelation ("ContactPartnerAddressREL", "Address", "City, ZipCode"));
        ///   query.MaxRows = 40; // just for fun
        ///
        ///   // Execute query
        ///   IResultSetReader rd = query.ExecuteReader();
        ///   while (rd.MoveNext())
        ///   {
        ///      Console.WriteLine ("Row {0}, Contact '{1} {2}', Address '{3}, {4}'.",
        ///         rd.RowNumber,
        ///         rd.InfoAreas("Contact").Get("LastName"),
        ///         rd.InfoAreas("Contact").Get("FirstName"),
        ///         rd.InfoAreas("Address").Get("ZipCode"),
        ///         rd.InfoAreas("Address").Get("City"));
        ///   }
        /// }
        /// </code>
        /// </example>
        /// </remarks>
        /// <seealso cref="QueryLink"/>
        /// <seealso cref="ICrmService.CreateQuery(string)"/>
        /// <seealso cref="ICrmService.CreateQuery(IQueryStatement)"/>
        /// <seealso cref="IResultSetRow.RowNumber"/>
        public IList<IBusinessObjectLink> Links
        {
            get { return _links; }
            set
            {
                _links = value;
                // Setting new links discards the prepared copy, so the next Prepare builds them
                // again from the new templates.
                _preparedLinks = null;
            }
        }

        /// <summary>
        ///   Gets or sets a value indicating whether the the query should return catalogs rather than catalog ids.
        /// </summary>
        /// <value>
        ///   <c>true</c> if to return catalogs; otherwise, <c>false</c>.
        /// </value>
        public CatalogValueEncoding CatalogValueEncoding { get; set; }

        public RecordId SelectionRecordId { get; set; }

        public IList<Parameter> Parameters { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Prepares the query.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="expressionEvaluationPolicy">The expression evaluation policy.</param>
        /// <exception cref="InvalidOperationException">Thrown in case invalid or missing information are encountered.</exception>
        public void Prepare(IServiceLocator services, ExpressionEvaluationPolicies expressionEvaluationPolicy = ExpressionEvaluationPolicies.ForceScript)
        {
            // Do not use the Application.Current.Setting properties here, as this may not be
            // fully initialized at this stage.

            var disableAutoAddArrayFields = false;
            var sessionContext = services.TryGet<IConfigurationSession>();
            if (sessionContext != null)
            {
                var value = sessionContext.Configuration.GetWebConfigValue("Query.DisableAutoAddArrayFields", "false");
                // Only the exact lowercase value "true" disables auto-adding array fields. Any
                // other value leaves the feature enabled.
                disableAutoAddArrayFields = String.Equals("true", value);
            }

            var options = new QueryPrepareOptions(expressionEvaluationPolicy, QueryPrepareOptions.Default.AutoAddOutputFields)
                {
                    DisableAutoAddArrayFields = disableAutoAddArrayFields
                };
            Prepare(services, options);
        }

        /// <summary>
        /// Prepares the query.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="options">The options.</param>
        /// <exception cref="InvalidOperationException">Thrown in case invalid or missing information are encountered.</exception>
        public void Prepare(IServiceLocator services, QueryPrepareOptions options)
        {
            // Links are prepared once per assignment. Prepare must see Links set, and
            // _preparedLinks still null, to build them.
            if (Links != null && _preparedLinks == null)
            {
                PrepareLinks(services);
            }

            if (Parameters != null)
            {
                // Parameters are exposed through a child container that only this preparation
                // uses. The caller's locator is not changed.
                var queryServices = ServiceContainerFactory.CreateContainer(services);
                queryServices.Add(typeof (IFilterParameterValueProvider), new FilterParameterValueProvider(services, Parameters));
                services = queryServices;
            }

            // An already prepared statement is not prepared again. Changed options or parameters
            // therefore do not take effect on a statement that is already prepared.
            if (!Statement.IsPrepared)
            {
                Statement.Prepare(services, options);
            }
        }

        /// <summary>
        /// Occurs before the query is executed. Note that this event is not added to the Server App event queue.
        /// </summary>
        /// <remarks>
        /// Event handlers engaging on this event must be registered using <see cref="ICrmService.RegisterPreEventHandler(IEventSelector,CrmEventHandler)"/>.
        /// Event selector for this event is <see cref="EventSelector.QueryPreExecute"/>.
        /// </remarks>
        public event EventHandler<QueryEventArgs> PreExecute;

        /// <summary>
        /// Occurs after the query was executed. Note that this event is not added to the Server App event queue.
        /// </summary>
        /// <remarks>
        /// Event handlers engaging on this event must be registered using <see cref="ICrmService.RegisterPostEventHandler(IEventSelector,CrmEventHandler)"/>.
        /// Event selector for this event is <see cref="EventSelector.QueryPostExecute"/>.
        /// </remarks>
        public event EventHandler<QueryEventArgs> PostExecute;

        #endregion

        #region Implementation (ICloneable)

        /// <summary>
        /// Creates a clone from this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="QueryCommand"/> object.
        /// </returns>
        /// <remarks>
        /// <para>This methods create a shallow copy of this instance, i.e. it
        /// copies query nodes, links, values but not the result set and result
        /// future set itself. After you have called this method you can modify
        /// the context properties and execute the cloned query, reusing all
        /// query nodes, links and values.
        /// </para>
        /// <note type="warning">Do not share the clone between any threads, this is still only an object, not
        /// a session alias! In fact, any query command object and its members are not thread safe.</note>
        /// </remarks>
        public object Clone()
        {
            var clone = new QueryCommand
            {
                Properties = Properties == null ? null : (QueryProperties)Properties.Clone(),
                Statement = Statement == null ? null : (IQueryStatement)Statement.Clone(),
                SkipRows = SkipRows,
                MaxRows = MaxRows,
                CatalogValueEncoding = CatalogValueEncoding,
                SelectionRecordId = SelectionRecordId,
                Parameters = Parameters,
                Flags = Flags,
                AssociationMode = AssociationMode,
                BlockingMode = BlockingMode,
                Results = Results,
            };

            // The clone gets its own list but shares the link objects, and so do Parameters and
            // Results. Prepared links are not copied and are built again when the clone is
            // prepared.
            if (Links != null)
            {
                clone.Links = new List<IBusinessObjectLink>();
                foreach (var link in Links)
                {
                    clone.Links.Add(link);
                }
            }

            return clone;
        }

        #endregion

        #region Properties (Core Cursor Passthrough)

        /// <summary>
        /// Gets or sets cursor flags.
        /// </summary>
        /// <value>A value of <see cref="CursorFlags"/></value>
        /// <remarks>
        /// <para>You will seldom need to use this method, and only if you know what you're
        /// doing!</para>
        /// </remarks>
        public CursorFlags Flags { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public CursorFlags2 Flags2 { get; set; }

        /// <summary>
        /// </summary>
        public QueryAssociationMode AssociationMode { get; set; }

        #endregion

        /// <summary>
        /// </summary>
        public IQueryResultSet Results { get; set; }

        /// <summary>
        /// </summary>
        public BlockingMode BlockingMode { get; set; }

        #region Overridden Methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return
                String.Format(CultureInfo.CurrentCulture, "Statement: {0}, MaxRows: {1}", Statement, MaxRows);
        }

        #endregion

        #region Private Methods

        private QueryEventArgs PrepareExecute(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            if (Statement == null)
            {
                throw new InvalidOperationException("Property 'Statement' must not be null when calling method Execute.");
            }

            if (Statement.Root == null)
            {
                throw new InvalidOperationException("Property 'Statement' must at least have a root node when calling method Execute.");
            }

            // Results from a previous run are cleared before the pre-execute handlers run.
            // Handlers therefore start from null and can set Results to supply their own rows.
            Results = null;

            Prepare(services);

            var args = new QueryEventArgs(services)
                {
                    ControlFlow = EventControlFlow.Default,
                    Results = Results,
                };

            OnPreExecute(args);

            // A non-default control flow skips Validate. A handler that cancels the query can do
            // so even when MaxRows or SkipRows are invalid.
            if (args.ControlFlow != EventControlFlow.Default)
            {
                return args;
            }

            Validate();
            return args;
        }

        [CanBeNull]
        private IQueryResultSet Execute(IServiceLocator services, QueryEventArgs args, AsyncOperation job)
        {
            Results = new QueryResultSet(Statement);

            Execute(services, job, builder => { using (var cursor = builder.Build(services, this)) { return Execute(services, cursor, job); } });

            OnPostExecute(args);

            return Results;
        }

        [CanBeNull]
        private IQueryResultCount ExecuteCount(IServiceLocator services, QueryEventArgs args, AsyncOperation job)
        {
            var numberOfRows = Execute(services, job, builder =>
                {
                    builder.CountOnly = true;
                    using (var cursor = builder.Build(services, this)) { return Execute(services, cursor, job); }
                });

            // limit
            var moreRowsExist = numberOfRows > MaxRows;
            if (moreRowsExist)
            {
                numberOfRows = MaxRows;
            }

            OnPostExecute(args);
            return new QueryResultCount(Statement) { NumberOfRows = numberOfRows, MoreRowsExist = moreRowsExist };
        }

        private int Execute(IServiceLocator services, AsyncOperation job, Func<CursorBuilder, int> action)
        {
            var session = services.Get<ISession>();
            // Asynchronous runs, and the Clone blocking mode, use a cloned session. The clone is
            // disposed in finally, but the caller's own session never is.
            var cloned = job != null || BlockingMode == BlockingMode.Clone;
            if (cloned)
            {
                session = (ISession)session.Clone();
            }

            try
            {
                // in case we're blocked
                if (BlockExecutionFor != TimeSpan.Zero)
                {
                    session.Sleep(BlockExecutionFor);
                }

                // now that we've got a session, we're ready to execute
                var builder = new CursorBuilder()
                {
                    CoreSession = session,
                };

                return action(builder);
            }
            finally
            {
                if (cloned)
                {
                    session.Dispose();
                }
            }
        }

        [SuppressMessage ("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", 
         Justification = "False positive!")]
        private void PrepareLinks(IServiceLocator services)
        {
            _preparedLinks = null;
            var links = Links;
            if (links == null)
            {
                return;
            }

            _preparedLinks = new List<IBusinessObjectLink>();

            var linkBuildersService = services.Get<ILinkBuildersService>();
            var infoArea = services.GetInfoAreaService(Statement.Root.InfoAreaId);
            var root = Statement.Root;
            foreach (var templateLink in links)
            {
                IBusinessObjectLink link = FinalizeLink(infoArea, templateLink);
                var handled = false;

                var linkBuilder = linkBuildersService.TryGet<ILinkRecordBuilder>(link);
                // A link is resolved in this order: a record builder; otherwise an extension
                // builder that rewrites the query; otherwise a query link builder. Only links none
                // of these consume are kept as prepared links.
                if (linkBuilder == null || !linkBuilder.CanBuildLinkRecords(infoArea, link))
                {
                    var extensionLinkBuilder = linkBuildersService.TryGet<IQueryExtensionLinkBuilder>(link);
                    if (extensionLinkBuilder != null && extensionLinkBuilder.ExtendQuery(infoArea, root, link))
                    {
                        // nothing to do here, the query has been extended!
                        // do not add the link to the prepared links
                        handled = true;
                    }

                    if (!handled)
                    {
                        var queryLinkBuilder = linkBuildersService.TryGet<IQueryLinkBuilder>(link);
                        if (queryLinkBuilder != null)
                        {
                            // A non-null built link replaces the template and is kept as a link. A
                            // null one means the builder supplies a query node, which is joined to
                            // the root instead.
                            var builtLink = queryLinkBuilder.BuildLink(infoArea, link);
                            if (builtLink != null)
                            {
                                link = builtLink;
                            }
                            else
                            {
                                // The link builder has built a query for us, which we need to join to the source.
                                // Populate the links array with links to the built query.
                                handled = true;

                                var builtNode = queryLinkBuilder.BuildQueryNode(infoArea, link);
                                if (builtNode != null)
                                {
                                    // The alias comes from the link's hash code, so each joined
                                    // node gets a distinct alias as long as the hash codes differ.
                                    builtNode.Alias = String.Format(CultureInfo.InvariantCulture, "_Link{0}", link.GetHashCode());
                                    root.Join(QueryLinkType.Unspecified, builtNode);
                                }
                            }
                        }
                    }
                }

                if (!handled)
                {
                    // if no record builder was found or the found record builder did not handle
                    // the source, then keep it as a link (this is ok despite we're using a template
                    // that could contain a relative known file name, because the final link
                    // is the aggregated result)
                    _preparedLinks.Add(link);
                }
            }
        }

        private static IBusinessObjectLink FinalizeLink(IInfoAreaService infoArea, IBusinessObjectLink link)
        {
            var linkName = link.LinkName;
            var comma = linkName.LastIndexOf(',');
            // With no comma, or a comma at position 0, the link name is used as given. Otherwise
            // the part before the last comma is resolved to a linked record, and the rest is
            // resolved again from that record's info area.
            if (comma <= 0)
            {
                return link;
            }

            var crumb = linkName.Substring(0, comma);
            var linkedRecord = infoArea.GetLinkedRecord(link.Uid.RecordId, crumb);
            if (!linkedRecord.IsValid)
            {
                // A link path that cannot be resolved gives null.
                return null;
            }

            var nextInfoArea = infoArea;
            var remainingLink = linkName.Substring(comma + 1);
            if (linkedRecord.InfoAreaId != infoArea.InfoAreaId)
            {
                nextInfoArea = infoArea.Services.GetInfoAreaService(linkedRecord.InfoAreaId);
            }

            // Each recursion step drops the last comma segment, so the recursion ends after as
            // many steps as the name has commas.
            return FinalizeLink(nextInfoArea, linkedRecord.AsLink(remainingLink));
        }

        private void ExecuteEventForNodeAndChildren(IEventHub events, QueryEventArgs args, IQueryNode node, String eventName, HashSet<string> raisedInfoAreaHashSet = null)
        {
            if (raisedInfoAreaHashSet == null)
            {
                raisedInfoAreaHashSet = new HashSet<string>();
            }

            // Each info area gets its event raised at most once per traversal, even when several
            // nodes use it.
            if (!raisedInfoAreaHashSet.Contains(node.InfoAreaId))
            {
                var cde = events.TryGetEvent<QueryEventArgs>(String.Format(CultureInfo.InvariantCulture, "/Queries/{0}/{1}", node.InfoAreaId, eventName));
                if (cde != null)
                {
                    // Post events receive the current Results before they are raised. Pre events
                    // get whatever results the args already hold.
                    if (eventName.StartsWith("Post"))
                    {
                        args.Results = Results;
                    }

                    cde.Raise(this, args);
                    // The handler's Results are taken back after every raise, so a handler can
                    // replace or clear the result set.
                    Results = args.Results;

                    switch (args.ControlFlow)
                    {
                        case EventControlFlow.Default:
                            break;

                        case EventControlFlow.CancelOperation:
                            break;

                        case EventControlFlow.CancelOperationWithNonEosResult:
                            Results = null;
                            break;

                        case EventControlFlow.CancelOperationAndThrow:
                            throw new OperationAbortedException(
                                String.Format(CultureInfo.InvariantCulture, "Command '{0}' was aborted by event handler '{1}/{2}'.", GetType().Name, node.InfoAreaId, eventName));

                        default:
                            throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, "Control flow '{0}' is not supported by command '{1}'.", args.ControlFlow, GetType().Name));
                    }
                }
                raisedInfoAreaHashSet.Add(node.InfoAreaId);
            }

            if (node.Children == null)
            {
                return;
            }

            foreach (var child in node.Children)
            {
                ExecuteEventForNodeAndChildren(events, args, child, eventName, raisedInfoAreaHashSet);
            }
        }

        private void OnPreExecute(QueryEventArgs args)
        {
            // local first
            if (PreExecute != null)
            {
                PreExecute(this, args);
                Results = args.Results;

                switch (args.ControlFlow)
                {
                    case EventControlFlow.Default:
                        break;

                    case EventControlFlow.CancelOperationWithNonEosResult:
                        Results = null;
                        break;

                    case EventControlFlow.CancelOperation:
                        return;

                    case EventControlFlow.CancelOperationAndThrow:
                        throw new OperationAbortedException(
                            String.Format(CultureInfo.CurrentCulture,
                                          "Command '{0}' was aborted by event handler 'PreExecute'.",
                                          GetType().Name));

                    default:
                        throw new NotSupportedException(
                            String.Format(CultureInfo.CurrentCulture,
                                          "Control flow '{0}' is not supported by command '{1}'.", args.ControlFlow,
                                          GetType().Name));
                }
            }

            // now ask the event broker
            var events = args.Services.Get<IEventHub>();
            var cde = events.TryGetEvent<QueryEventArgs>("/Queries/PreExecute");
            if (cde == null)
            {
                return;
            }

            cde.Raise(this, args);
            Results = args.Results;

            switch (args.ControlFlow)
            {
                case EventControlFlow.Default:
                // Unlike the local handler, a broker CancelOperation still goes on to the
                // per-info-area events.
                case EventControlFlow.CancelOperation:
                    break;

                case EventControlFlow.CancelOperationWithNonEosResult:
                    Results = null;
                    break;

                case EventControlFlow.CancelOperationAndThrow:
                    throw new OperationAbortedException(
                        String.Format(CultureInfo.CurrentCulture,
                                      "Command '{0}' was aborted by event handler 'PreExecute'.",
                                      GetType().Name));

                default:
                    throw new NotSupportedException(
                        String.Format(CultureInfo.CurrentCulture,
                                      "Control flow '{0}' is not supported by command '{1}'.", args.ControlFlow,
                                      GetType().Name));
            }

            if (Statement != null && Statement.Root != null)
            {
                ExecuteEventForNodeAndChildren(events, args, Statement.Root, "PreExecute");
            }
        }

        [SuppressMessage ("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", 
                          Justification = "There is already an event <PostExecute> for this method!")]
        private void OnPostExecute(QueryEventArgs args)
        {
            var events = args.Services.Get<IEventHub>();
            var cde = events.TryGetEvent<QueryEventArgs>("/Queries/PostExecute");
            if (cde != null)
            {
                args.Results = Results;
                cde.Raise(this, args);
                Results = args.Results;

                switch (args.ControlFlow)
                {
                    case EventControlFlow.Default:
                        break;

                    case EventControlFlow.CancelOperation:
                        break;

                    case EventControlFlow.CancelOperationWithNonEosResult:
                        Results = null;
                        break;

                    case EventControlFlow.CancelOperationAndThrow:
                        throw new OperationAbortedException(
                            String.Format(CultureInfo.CurrentCulture,
                                          "Command '{0}' was aborted by event handler '/Queries/PostExecute'.",
                                          GetType().Name));

                    default:
                        throw new NotSupportedException(
                            String.Format(CultureInfo.CurrentCulture,
                                          "Control flow '{0}' is not supported by command '{1}'.", args.ControlFlow,
                                          GetType().Name));
                }
            }

            if (Statement != null && Statement.Root != null)
            {
                ExecuteEventForNodeAndChildren(events, args, Statement.Root, "PostExecute");
            }

            // Read events are raised only when a result set exists, after the broker and node post
            // events and before the local PostExecute event.
            if (Results != null)
            {
                RaiseReadEvents(args, Results);
            }

            if (PostExecute != null)
            {
                args.Results = Results;
                PostExecute(this, args);

                Results = args.Results;

                switch (args.ControlFlow)
                {
                    case EventControlFlow.Default:
                        break;

                    case EventControlFlow.CancelOperation:
                        break;

                    case EventControlFlow.CancelOperationWithNonEosResult:
                        Results = null;
                        break;

                    case EventControlFlow.CancelOperationAndThrow:
                        throw new OperationAbortedException(
                            String.Format(CultureInfo.CurrentCulture,
                                          "Command '{0}' was aborted by event handler '/Queries/PostExecute'.",
                                          GetType().Name));

                    default:
                        throw new NotSupportedException(
                            String.Format(CultureInfo.CurrentCulture,
                                          "Control flow '{0}' is not supported by command '{1}'.", args.ControlFlow,
                                          GetType().Name));
                }
            }
        }

        private int Execute(IServiceLocator services, IReadCursorMD cursor, AsyncOperation job)
        {
            // log
            if (Log.Current.IsLogged(LogFacilities.Database))
            {
                var builder = new StringBuilder();
                using (TextWriter writer = new StringWriter(builder, CultureInfo.CurrentCulture))
                {
                    writer.Write("QueryCommand.Execute(");
                    cursor.WriteTo(writer);
                    writer.Write(")");
                }
                Log.Current.Info(LogFacilities.Database, builder.ToString());
            }


            try
            {
                try
                {
                    cursor.Open();
                }
                catch (CoreException e)
                {
                    // Only a CoreException with code EmptyTypeErrorCode on a cursor that has link
                    // records is turned into LinkRecordNotFoundException, reported against the
                    // first link reference. Any other error is rethrown unchanged.
                    if (e.ErrorCode != EmptyTypeErrorCode || cursor.LinkRecordReferences == null)
                    {
                        throw;
                    }

                    throw new LinkRecordNotFoundException(cursor.LinkRecordReferences[0].ToRecordUid(), e);
                }

                IReadCursorMDReader reader = job != null
                                                 ? WaitForResult(job, cursor)
                                                 : cursor;

                int rows;
                if ((cursor.Flags & CursorFlags.CountOnly) != 0)
                {
                    // we can return results now
                    Results = null;
                    if (job != null)
                    {
                        // With a job, the count comes from TotalRows of the finished job result.
                        // Without one, the cursor is read to get the count.
                        job.AssertNotAborted();
                        rows = reader.TotalRows;
                    }
                    else
                    {
                        rows = reader.ReadCount();
                    }
                }
                else
                {
                    BuildResultSet(services, reader, job);
                    // An empty result set counts as zero rows, even when Results.Rows is not set.
                    rows = Results.IsEmpty() ? 0 : Results.Rows.Count;
                }

                cursor.Close();
                return rows;
            }
            catch (Exception e)
            {
                var message = String.Format(CultureInfo.CurrentCulture,
                                            "Failed to execute query '{0}'.", Statement);

                // ThrowIfTransformed may rethrow a wrapped exception that carries this message.
                // When it does not throw, the original exception is rethrown with its stack
                // intact.
                ExceptionTools.ThrowIfTransformed(e, message, this);
                throw;
            }
        }

        private IResultSetReader ExecuteReader(IServiceLocator services, IReadCursorMD cursor, QueryEventArgs args)
        {
            // log
            if (Log.Current.IsLogged(LogFacilities.Database))
            {
                var builder = new StringBuilder();
                using (TextWriter writer = new StringWriter(builder, CultureInfo.CurrentCulture))
                {
                    writer.Write("QueryCommand.ExecuteReader(");
                    cursor.WriteTo(writer);
                    writer.Write(")");
                }
                Log.Current.Info(LogFacilities.Database, builder.ToString());
            }

            try
            {
                try
                {
                    cursor.Open();
                }
                catch (CoreException e)
                {
                    if (e.ErrorCode != EmptyTypeErrorCode || cursor.LinkRecordReferences == null)
                    {
                        throw;
                    }

                    throw new LinkRecordNotFoundException(cursor.LinkRecordReferences[0].ToRecordUid(), e);
                }

                var reader = cursor;
                return BuildReader(services, reader, args);
            }
            catch (Exception e)
            {
                var message = String.Format(CultureInfo.CurrentCulture,
                                            "Failed to execute query '{0}'.", Statement);

                ExceptionTools.ThrowIfTransformed(e, message, this);
                throw;
            }
        }

        [SuppressMessage ("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", 
         Justification = "False positive!!!")]
        private void BuildResultSet(IServiceLocator services, IReadCursorMDReader cursorReader, AsyncOperation job)
        {
            var eos = false;

            // nothing to do
            if (cursorReader == null)
            {
                return;
            }


            var rs = Results;
            var database = services.Get<IDatabaseService>() as DatabaseService;

            var virtualSchema = database == null ? null : database.VirtualSchema;
            var virtualSchemaFound = virtualSchema != null;
            long negativeRecordId = -1;

            var row = 0;
            // The CursorMDResult instance is used and recylced throughout all rows and infos areas
            // so do not keep a reference to this or individual info area results. Get what your need
            // from within this loop and don't keep it larger than this loop does.
            var rowResult = new CursorMDResultRow();

            // total number of info areas (including unmaterialized overhead nodes)
            var allQueryNodes = Statement.Root.AllNodes().ToArray();
            // The count covers all nodes, including ones that are not visible. InfoAreaResults is
            // indexed by this node order, so both must come from the same AllNodes() traversal.
            var currentInfoAreaIndex = allQueryNodes.Length;

            var columns = rs.Columns.Count;
            VirtualInfoAreaMapper[] virtualMappers = null;
            // The loop runs at most MaxRows times. Validate has already ensured MaxRows is between
            // 1 and MaxRowsLimit before any execution path reaches this point.
            for (; row < MaxRows; row++)
            {
                if (job != null)
                {
                    job.AssertNotAborted();
                }

                if (!cursorReader.Read(rowResult))
                {
                    eos = true;
                    break;
                }

                var ids = new RecordUid[columns];

                // VDS
                if (virtualSchemaFound && virtualMappers == null)
                {
                    // The virtual mappers are built once, on the first row read, because they need
                    // the per-node InfoAreaSettings found in rowResult. The array is indexed like
                    // allQueryNodes. An entry stays null for nodes that are not in Mapping read
                    // mode or have no base info area.
                    virtualMappers = new VirtualInfoAreaMapper[currentInfoAreaIndex];
                    for (var vDSTestAreaIndex = 0; vDSTestAreaIndex < currentInfoAreaIndex; vDSTestAreaIndex++)
                    {
                        var vDSTestNode = allQueryNodes[vDSTestAreaIndex];
                        if (vDSTestNode.VirtualInfoAreaReadMode != VirtualInfoAreaReadMode.Mapping)
                        {
                            continue;
                        }

                        var vDSTestBaseIfoArea = virtualSchema.GetBaseInfoAreaOrDefault(vDSTestNode.InfoAreaId);
                        if (vDSTestBaseIfoArea == null)
                        {
                            continue;
                        }

                        var vDSTestResult = rowResult.InfoAreaResults[vDSTestAreaIndex];
                        var vDSTestInfoAreaSettings = vDSTestResult.InfoAreaSettings;
                        virtualMappers[vDSTestAreaIndex] = new VirtualInfoAreaMapper(vDSTestBaseIfoArea, vDSTestInfoAreaSettings.FieldIds, CatalogValueEncoding, services);
                    }
                }

                // regular result read processing
                var infoAreaIndex = 0;
                for (var i = 0; i < currentInfoAreaIndex; i++)
                {
                    var result = rowResult.InfoAreaResults[i];
                    var infoAreaSettings = result.InfoAreaSettings;
                    var node = allQueryNodes[i];

                    // skip nodes that are not returned...
                    if (!node.Visible)
                    {
                        continue;
                    }

                    var crs = RecordUid.From(node.InfoAreaId, RecordId.FromInt64(result.RecordId));

                    // new record?
                    var recordIsNew = false;
                    if (!crs.IsValid)
                    {
                        recordIsNew = (infoAreaSettings.Flags & InfoAreaCursorFlags.OneToMany) != 0;
                        if (recordIsNew)
                        {
                            // An invalid record id on a OneToMany node still yields a business
                            // object. Each such row gets its own decreasing negative id (-1, -2,
                            // ...), so the placeholders stay distinct keys in rs.BusinessObjects.
                            crs.RecordId = RecordId.FromInt64(negativeRecordId--);
                        }
                        else
                        {
                            // fixup selection file
                            if (SchemaTools.IsSelectionInfoAreaId(crs.InfoAreaId))
                            {
                                if (SelectionRecordId.IsValid)
                                {
                                    // For a selection info area without its own record id, the row
                                    // is bound to SelectionRecordId under info area "FT". When no
                                    // selection id is set, the row is left as RecordUid.Invalid.
                                    crs = RecordUid.From("FT", SelectionRecordId);
                                }
                                else
                                {
                                    crs = RecordUid.Invalid;
                                }
                            }
                            else
                            {
                                crs = RecordUid.Invalid;
                            }
                        }
                    }

                    // VDS
                    if (virtualMappers != null && crs.IsValid | recordIsNew)
                    {
                        var virtualMapper = virtualMappers[i];
                        if (virtualMapper != null)
                        {
                            var virtualInfoArea = virtualMapper.MatchVirtualInfoArea(result.Values);
                            if (virtualInfoArea != null)
                            {
                                crs.InfoAreaId = virtualInfoArea.InfoAreaId;
                            }
                        }
                    }

                    // ids is filled only for visible nodes, so its used length can be shorter than
                    // columns. The remaining slots stay default RecordUid values.
                    ids[infoAreaIndex++] = crs;

                    IBusinessObject bo;
                    // A record that appears in several rows maps to one shared business object.
                    // Later rows overwrite its field values, and the row lists the same uid again.
                    rs.BusinessObjects.TryGetValue(crs, out bo);
                    if (bo == null && crs.IsValid | recordIsNew)
                    {
                        bo = new BusinessObject(services, crs.InfoAreaId, null)
                            {
                                Uid = crs,
                                CatalogValueEncoding = CatalogValueEncoding,
                            };

                        rs.BusinessObjects.Add(bo);
                    }

                    if (bo != null)
                    {
                        for (var j = 0; j < infoAreaSettings.FieldIds.Length; j++)
                        {
                            bo.Set(infoAreaSettings.FieldIds[j], result.Values[j]);
                        }
                    }
                }

                rs.Rows.Add(ids);
            }

            rs.SkippedRows = cursorReader.SkippedRows;

            // need to call MoveNext() only if we haven't reached the end or the query has not returned any records
            rs.MoreRowsExist = !eos && cursorReader.Read(rowResult);
        }

        private IResultSetReader BuildReader(IServiceLocator services, IReadCursorMDReader cursorReader, QueryEventArgs args)
        {
            var result = new CursorResultSetReader(services, Statement, cursorReader)
                {
                    CatalogValueEncoding = CatalogValueEncoding,
                    Properties = args.Properties
                };

            args.Reader = result;
            return result;
        }

        private IReadCursorMDReader WaitForResult(AsyncOperation job, IReadCursorMD cursor)
        {
            using (var cursorJob = cursor.CreateJob())
            {
                // make this abortable
                job.AbortHandler = cursorJob.Abort;

                try
                {
                    cursorJob.Execute();

                    if (cursorJob.IsAborted)
                    {
                        throw new OperationAbortedException(String.Format(CultureInfo.InvariantCulture, "Query '{0}' has been aborted.", this));
                    }

                    // Execute returned without being aborted, so the job is expected to be
                    // complete before its Result is read.
                    Assumes.IsTrue(cursorJob.IsComplete);

                    return cursorJob.Result;
                }
                finally
                {
                    job.AbortHandler = null;
                }
            }
        }

        private void Validate()
        {
            if (SkipRows < 0)
            {
                throw new InvalidOperationException("Property 'SkipRows' must be >= 0.");
            }

            // A negative MaxRows or one above MaxRowsLimit is silently clamped to the limit rather
            // than rejected. Only zero is treated as an error.
            if (MaxRows < 0 || MaxRows > MaxRowsLimit)
            {
                MaxRows = MaxRowsLimit;
            }

            if (MaxRows == 0)
            {
                throw new InvalidOperationException("Required property 'MaxRows' was not set or it was set to zero (which makes no sense).");
            }
        }

        [SuppressMessage ("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", 
            Justification = "This is a method that raises events.")]
        private void RaiseReadEvents(QueryEventArgs args, IResultSet rs)
        {
            var events = args.Services.Get<IEventHub>();

            String lastInfoAreaId = null;
            IEvent<ReadEventArgs> readEvent = null;
            ReadEventArgs readArgs = null;

            foreach (var businessObject in rs.BusinessObjects.Values)
            {
                // The read event is looked up again only when the info area changes from the
                // previous object. Consecutive objects of the same area share one lookup.
                if (String.CompareOrdinal(businessObject.InfoArea.InfoAreaId, lastInfoAreaId) != 0)
                {
                    lastInfoAreaId = businessObject.InfoArea.InfoAreaId;
                    var eventName = String.Format(CultureInfo.InvariantCulture, "/InfoAreas/{0}/Read", lastInfoAreaId);
                    readEvent = events.TryGetEvent<ReadEventArgs>(eventName);
                }

                if (readEvent != null)
                {
                    // creating new args is not very memory efficient, therefore we reuse the same...
                    if (readArgs == null)
                    {
                        readArgs = new ReadEventArgs(args.Services)
                            {
                                Properties = args.Properties,
                            };
                    }

                    readArgs.BusinessObject = businessObject;
                    // The single ReadEventArgs instance is reused, so ControlFlow is reset before
                    // each raise. Any flow other than Default or CancelOperationAndThrow is
                    // rejected.
                    readArgs.ControlFlow = EventControlFlow.Default;

                    readEvent.Raise(this, readArgs);

                    switch (readArgs.ControlFlow)
                    {
                        case EventControlFlow.CancelOperationAndThrow:
                            throw new OperationAbortedException(
                                String.Format(CultureInfo.CurrentCulture,
                                              "Query '{0}' was aborted by event handler 'Read'.",
                                              GetType().Name));

                        case EventControlFlow.Default:
                            break;

                        default:
                            throw new NotSupportedException(
                                String.Format(CultureInfo.CurrentCulture,
                                              "Control flow '{0}' is not supported in a query.",
                                              readArgs.ControlFlow));
                    }
                }
            }
        }

        private static IEnumerable<IReadCursorMDInfoAreaSettings> Enumerate(IReadCursorMDInfoAreaSettings infoAreaSettings)
        {
            if (infoAreaSettings == null)
            {
                yield break;
            }

            yield return infoAreaSettings;
            if (infoAreaSettings.Children == null)
            {
                yield break;
            }

            foreach (var btos in infoAreaSettings.Children)
            {
                foreach (var c in Enumerate(btos))
                {
                    yield return c;
                }
            }
        }

        #endregion

        #region Fields

        private const int EmptyTypeErrorCode = -24;
        /// <summary>
        /// MaxRowsLimit is 2^30 - 1. Adding SkipRows and 1 to it is still computed in long before
        /// the cursor cap is applied.
        /// </summary>
        private const int MaxRowsLimit = 1073741823;

        private IList<IBusinessObjectLink> _links;
        private IList<IBusinessObjectLink> _preparedLinks;

        #endregion

        #region CursorBuilder

        private class CursorBuilder
        {
            #region Private methods

            /// <summary>
            /// Converts the given association mode to the corresponding cursor flags.
            /// </summary>
            /// <param name="associationMode">The association mode.</param>
            /// <returns>The cursor flags corresponding to the given association mode.</returns>
            private static CursorFlags2 ToFlags2(QueryAssociationMode associationMode)
            {
                switch (associationMode)
                {
                    case QueryAssociationMode.UserLanguageAssociationCache:
                        return CursorFlags2.UserLanguageInfoAreaCache;

                    case QueryAssociationMode.DataQueryCache:
                        return CursorFlags2.DataQueryCache;

                    case QueryAssociationMode.MetaDataQueryCache:
                        return CursorFlags2.MetaDataQueryCache;

                    default:
                        return 0;
                }
            }

            #endregion

            #region Constructors

            /// <summary>
            /// Initializes a new instance of this class.
            /// </summary>
            public CursorBuilder()
            {
            }

            public IReadCursorMD Build(IServiceLocator services, QueryCommand query)
            {
                if (services == null)
                {
                    throw new ArgumentNullException("services");
                }

                if (query == null)
                {
                    throw new ArgumentNullException("query");
                }

                _services = services;
                _database = _services.Get<IDatabaseService>();
                _query = query;
                
                var coreSession = CoreSession ?? _services.Get<ISession>();
                _cursor = coreSession.CreateReadCursorMD();

                var infoAreaSettings = BuildInfoAreaSettings();
                _cursor.LinkRecordReferences = BuildLinks();
                // The cursor is asked for SkipRows + MaxRows + 1 records: the extra one lets
                // BuildResultSet detect MoreRowsExist. The sum is computed in long and capped at
                // Int32.MaxValue, so SkipRows = 10 and MaxRows = 1073741823 give 1073741834
                // records instead of overflowing.
                _cursor.MaxRecords = (int)Math.Min(Int32.MaxValue, (long)query.SkipRows + query.MaxRows + 1);
                _cursor.Flags = query.Flags;
                _cursor.Flags2 = ToFlags2(query.AssociationMode) | query.Flags2;
                _cursor.InfoAreaSettings = infoAreaSettings;
                _cursor.SkipRows = query.SkipRows;
               
                if (query.CatalogValueEncoding == CatalogValueEncoding.Id)
                {
                    _cursor.Flags |= CursorFlags.NoCatalogExpansion;
                }
                else if (query.CatalogValueEncoding == CatalogValueEncoding.IdAndTranslation)
                {
                    _cursor.Flags |= CursorFlags.TranslatedCatalogId;
                }

                if ((infoAreaSettings.Flags & InfoAreaCursorFlags.CreateSelection) != 0)
                {
                    _cursor.Flags |= CursorFlags.CreateSelection;
                }

                if (CountOnly)
                {
                    _cursor.Flags |= CursorFlags.CountOnly;
                }

                // SecureFlags is applied after every flag is added, so the flags added here pass
                // through it as well.
                _cursor.Flags = CursorTools.SecureFlags(_cursor.Flags);

                // In one-to-many mode, every info area setting in the tree is marked to suppress
                // empty association rows.
                if ((_cursor.Flags & CursorFlags.OneToMany) != 0)
                {
                    foreach (var setting in Enumerate(infoAreaSettings))
                    {
                        setting.Flags |= InfoAreaCursorFlags.AssociationNoEmptyRows;
                    }
                }

                if (query.SelectionRecordId.IsValid)
                {
                    _cursor.SelectionRecord = new RecordReference
                        {
                            InfoAreaIndex = infoAreaSettings.InfoAreaIndex,
                            RecordId = query.SelectionRecordId.ToInt64()
                        };
                }

                return _cursor;
            }

            #endregion

            #region Properties

            /// <summary>
            /// Gets or sets a value indicating whether the query should be executed in count only mode, which means no actual
            /// records should be returned, but the number of rows as Int32 value only.
            /// </summary>
            public bool CountOnly { get; set; }

            /// <summary>
            /// Gets or sets the CoreSession to use.
            /// </summary>
            /// <value>The core session.</value>
            public ISession CoreSession { get; set; }

            #endregion

            #region Private methods

            /// <summary>
            /// Builds the core cursor info area settings from the query.
            /// </summary>
            /// <returns>the info area settings of the root node, including its children.</returns>
            private IReadCursorMDInfoAreaSettings BuildInfoAreaSettings()
            {
                var root = _query.Statement.Root;
                var settings = BuildInfoAreaSettings(root);
                BuildInfoAreaSettingsRecursive(settings, root.Children);
                return settings;
            }

            /// <summary>
            /// Builds the core cursor info area settings recursive from the query children.
            /// </summary>
            private void BuildInfoAreaSettingsRecursive(IReadCursorMDInfoAreaSettings parentSettings, IEnumerable<IQueryNode> children)
            {
                if (children == null)
                {
                    return;
                }

                var settingsList = new List<IReadCursorMDInfoAreaSettings>();

                foreach (var child in children)
                {
                    var childSettings = BuildInfoAreaSettings(child);
                    settingsList.Add(childSettings);
                    if (child.Children != null)
                    {
                        BuildInfoAreaSettingsRecursive(childSettings, child.Children);
                    }
                }

                // Children is left null rather than set to an empty array when a node has no
                // children.
                parentSettings.Children = settingsList.Count > 0 ? settingsList.ToArray() : null;
            }


            /// <summary>
            /// Builds the core cursor info area settings.
            /// </summary>
            /// <param name="node">The query node.</param>
            /// <returns>a single info area settings object.</returns>
            private IReadCursorMDInfoAreaSettings BuildInfoAreaSettings(IQueryNode node)
            {
                var settings = _cursor.CreateInfoAreaSettings();

                // field ids
                if (CountOnly)
                {
                    // Count-only cursors request no output fields.
                    settings.FieldIds = new int[] { };
                }
                else
                {
                    settings.FieldIds = BuildOutputFields(node);
                }

                var infoArea = _database.Schema[node.InfoAreaId];

                // info area index
                settings.InfoAreaIndex = infoArea.BaseInfoAreaIndex();

                var filter = node.Filter;

                // VDS
                var virtualArea = infoArea as IVirtualInfoAreaSchema;
                if (virtualArea != null)
                {
                    var virtualFilter = virtualArea.VirtualInfoArea.CreateFilter(_services);
                    // The node filter is combined with the virtual info area's own filter, so
                    // virtual areas only read their own records.
                    filter = Filter.And(new[]
                        {
                            filter, virtualFilter
                        });
                }

                if (filter != null)
                {
                    settings.Filter = filter.ToString();
                }

                settings.MaxRecords = node.MaxRows;
                settings.ReadDirection = node.ReadDirection;

                if (node.Statement.SortFields != null && !CountOnly)
                {
                    settings.SortFields = BuildSortFields(node);
                }

                if (node.Key != null)
                {
                    settings.Key = BuildCursorKey(node);
                }

                var flags = node.CursorFlags | CursorTools.ToInfoAreaCursorFlags(node.LinkType);
                flags = CursorTools.SecureFlags(flags);

                // An empty filter becomes "1=1" only when the node flags allow an empty filter
                // statement. Otherwise the filter is left unset.
                if (string.IsNullOrEmpty(settings.Filter) && (flags & InfoAreaCursorFlags.AllowEmptyFilterStatement) == 
                    InfoAreaCursorFlags.AllowEmptyFilterStatement)
                {
                    settings.Filter = "1=1";
                }

                settings.Flags = flags;
                settings.Flags2 = node.CursorFlags2;
                settings.Alias = node.Alias;
                settings.ParentLinkId = node.LinkId;
                return settings;
            }


            /// <summary>
            /// Get a list of output field to retrieve from an info area.
            /// </summary>
            /// <param name="node">The query node of the info area.</param>
            /// <returns>
            /// An array of core cursor compatible field ids.
            /// </returns>
            /// <remarks>Variable link fields are not passed to the cursor.</remarks>
            private int[] BuildOutputFields(IQueryNode node)
            {
                var schema = _database.Schema[node.InfoAreaId];
                var fields = from f in from outputField in node.Statement.OutputFields
                                       where String.Compare(outputField.Alias, node.Alias, StringComparison.OrdinalIgnoreCase) == 0
                                       select new
                                           {
                                               outputField,
                                               field = schema[outputField.FieldId]
                                           }
                             where f.field.Category != FieldCategory.VariableLink
                             select f.outputField.FieldId;

                // VDS
                if (node.VirtualInfoAreaReadMode != VirtualInfoAreaReadMode.Mapping)
                {
                    return fields.ToArray();
                }

                var virtualSchema = DatabaseService.CurrentVirtualDatabaseSchema;
                if (virtualSchema == null)
                {
                    return fields.ToArray();
                }

                var virtualArea = virtualSchema.GetBaseInfoAreaOrDefault(node.InfoAreaId);
                if (virtualArea != null)
                {
                    // In Mapping mode the identifying fields are added as well, so
                    // VirtualInfoAreaMapper can match each row to a virtual info area.
                    fields = virtualArea.GetOutputFieldIdsIncludingIdentFields(fields);
                }

                return fields.ToArray();
            }

            private LinkRecordReference[] BuildLinks()
            {
                var links = _query._preparedLinks;
                // No prepared links, or an empty list, gives no link references at all rather than
                // an empty array.
                if (links == null || links.Count <= 0)
                {
                    return null;
                }

                var linkBuildersService = _services.Get<ILinkBuildersService>();
                var list = new List<LinkRecordReference>(links.Count);
                var infoAreaService = _services.GetInfoAreaService(_query.Statement.Root.InfoAreaId);

                foreach (var link in links)
                {
                    var linkBuilder = linkBuildersService.TryGet<ILinkRecordBuilder>(link);
                    if (linkBuilder != null && linkBuilder.CanBuildLinkRecords(infoAreaService, link))
                    {
                        list.AddRange(linkBuilder.BuildLinkRecords(infoAreaService, link));
                    }
                }

                return list.ToArray();
            }

            private CursorKey BuildCursorKey(IQueryNode node)
            {
                var key = node.Key;
                if (key == null)
                {
                    return null;
                }

                var coreCursorKey = new CursorKey
                    {
                        KeyId = key.KeyId,
                        KeySetLen = key.KeyLength,
                    };

                var keySchema = _database.Schema[node.InfoAreaId].Keys[key.KeyId];
                var f = 0;

                var keyRanges = new List<CursorKeyFieldRange>();
                // Key values are assigned to the key's fields in order as minimum values. Extra
                // schema fields beyond the supplied values are left without a range.
                foreach (var keyField in keySchema.Fields)
                {
                    if (key.KeyValues == null)
                    {
                        break;
                    }

                    if (f >= key.KeyValues.Length)
                    {
                        break;
                    }

                    keyRanges.Add(new CursorKeyFieldRange
                        {
                            FieldId = keyField.FieldId,
                            MinValue = key.KeyValues[f++]
                        });
                }

                coreCursorKey.KeyFieldRanges = keyRanges.ToArray();
                return coreCursorKey;
            }


            private SortField[] BuildSortFields(IQueryNode node)
            {
                var sortFields = node.Statement.SortFields;
                if (sortFields == null)
                {
                    return null;
                }

                // With catalog-code sorting configured, sort fields on catalog and fixed catalog
                // fields are sorted by catalog code.
                var sortAccordingToUserSetting =
                    ApplicationBase<ICrmBaseApplication>.Current.Settings.DefaultCatalogSortType == CatalogSortType.AccordingToCatalogCode;

                var infoAreaSchema = _database.Schema[node.InfoAreaId];
                var list = new List<SortField>();
                foreach (var sortField in sortFields)
                {
                    if (String.Compare(sortField.Alias, node.Alias, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        var sortFlags = sortField.Flags;
                        if (sortAccordingToUserSetting)
                        {
                            var fieldSchema = infoAreaSchema[sortField.FieldId];
                            if (fieldSchema.IsCatalog() || fieldSchema.IsFixedCatalog())
                            {
                                sortFlags |= SortFieldFlags.CatalogCode;
                            }
                        }

                        var coreCursorSortField = new SortField
                            {
                                FieldId = sortField.FieldId,
                                Descending = sortField.SortOrder == SortOrder.Descending,
                                Flags = sortFlags
                            };

                        list.Add(coreCursorSortField);
                    }
                }

                return list.ToArray();
            }


            #endregion

            #region Fields

            private IReadCursorMD _cursor;
            private IDatabaseService _database;
            private QueryCommand _query;
            private IServiceLocator _services;

            #endregion
        }

        #endregion
    }
}
