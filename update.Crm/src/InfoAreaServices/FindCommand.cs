/*
 * Runs a find against one info area by wrapping a query command and routing its execution through
 * the event hub. Init creates the query for the info area, and most properties then read and write
 * that query or its root node. The nested collections wrap the statement's output and sort fields.
 * Execute clears earlier results, raises PreFind, and runs the query unless a handler stops it. It
 * then raises PostFind, a Read event for each business object, and finally the plain PostExecute
 * event. Results are held in _resultSet and shown through a lazily built view that is reset
 * whenever the set changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using update.Crm.Contracts;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Schema.Virtual;
using update.Lib;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Exceptions;
using update.Lib.Extensions;

namespace update.Crm.InfoAreaServices {
    /// <summary>
    /// Default implementation for <see cref="IFindCommand"/>.
    /// </summary>
    [update.Lib.Contracts.Export(typeof(IFindCommand))]
    internal sealed class FindCommand : IFindCommand {
        /// <summary>
        /// Set once by Init, and a second Init throws. Its Services supply the event hub and are
        /// passed to the query when it executes.
        /// </summary>
        private IInfoAreaService _infoArea;
        private bool _isDisposed;

        /// <summary>
        /// Every configuration property forwards to this query, so it is null until Init or
        /// SetQuery runs and those properties fail before then.
        /// </summary>
        private IQueryCommand _query;
        /// <summary>
        /// Raw result of the last run, or null before the first run and after a PreFind Abort;
        /// PreFind and PostFind handlers can replace it.
        /// </summary>
        private IQueryResultSet _resultSet;
        /// <summary>
        /// Cached wrapper over the statement's output fields; OutputFields rebuilds it when the
        /// statement's collection instance changes.
        /// </summary>
        private OutputFieldCollection _outputFieldsFacade;
        private SortFieldCollection _sortFieldsFacade;
        /// <summary>
        /// Cached view over _resultSet; it is nulled each time _resultSet is assigned so Results
        /// never shows an older set.
        /// </summary>
        private IFindResultsCollection _view;

        //
        // IFindCommand Members
        //

        public IInfoAreaService InfoArea {
            get { return _infoArea; }
        }

        public event EventHandler PreExecute;
        public event EventHandler PostExecute;

        public IQueryCommand Query {
            get { return _query; }
        }

        public CatalogValueEncoding CatalogValueEncoding {
            get { return _query.CatalogValueEncoding; }
            set { _query.CatalogValueEncoding = value; }
        }

        public VirtualInfoAreaReadMode VirtualInfoAreaReadMode {
            // The read mode is stored on the statement's root node; Init sets it to Detail.
            get { return _query.Statement.Root.VirtualInfoAreaReadMode; }
            set { _query.Statement.Root.VirtualInfoAreaReadMode = value; }
        }

        public int MaxRows {
            get { return _query.MaxRows; }
            set { _query.MaxRows = value; }
        }

        public int SkipRows {
            get { return _query.SkipRows; }
            set { _query.SkipRows = value; }
        }

        public IOutputFieldsCollection OutputFields {
            get {
                // Rebuilds the facade when none exists or when the statement now holds a different
                // collection instance, for example after SetQuery installs another query, so
                // additions never go into a detached collection.
                if ((_outputFieldsFacade == null) ||
                    (!ReferenceEquals(_outputFieldsFacade.Underlying, _query.Statement.OutputFields))) {
                    _outputFieldsFacade = new OutputFieldCollection(_query.Statement.Root);
                }
                return _outputFieldsFacade;
            }
        }

        public ISortFieldCollection SortFields {
            get {
                // Same rebuild rule as OutputFields: a new facade is created when the statement's
                // sort field collection is a different instance from the cached one.
                if ((_sortFieldsFacade == null) ||
                    (!ReferenceEquals(_sortFieldsFacade.Underlying, _query.Statement.SortFields))) {
                    _sortFieldsFacade = new SortFieldCollection(_query.Statement.Root);
                }
                return _sortFieldsFacade;
            }
        }

        public IFilterNode Filter {
            get { return _query.Statement.Root.Filter; }
            set { _query.Statement.Root.Filter = value; }
        }

        public IList<IBusinessObjectLink> Links {
            get { return _query.Links; }
            set { _query.Links = value; }
        }

        public IFindResultsCollection Results {
            get {
                // Null before the first Execute and after a PreFind Abort; a run that reaches the
                // query always leaves a non-null set.
                if (_resultSet == null)
                    return null;
                if (_view == null)
                    _view = new FindResultsCollection(_resultSet, null);
                return _view;
            }
        }

        /// <summary>
        /// Does not reset _resultSet or _view, so Results can still show the output of the previous
        /// query.
        /// </summary>
        public void SetQuery(IQueryCommand value) {
            _query = value;
        }

        public void Init(IInfoAreaService infoArea) {
            if (infoArea == null)
                throw new ArgumentNullException("infoArea");
            if (_infoArea != null) {
                throw new InvalidOperationException(
                    "This command has already been initialized.");
            }
            _infoArea = infoArea;

            // By default the query selects from this info area and reads virtual info areas in
            // Detail mode; callers can change the mode through VirtualInfoAreaReadMode.
            var qc = new QueryCommand();
            qc.Statement.From(_infoArea.InfoAreaId).ReadInfoAreasAs(VirtualInfoAreaReadMode.Detail);
            this.SetQuery(qc);
        }

        void update.Lib.Contracts.ICommand.Execute() {
            this.Execute();
        }

        /// <summary>
        /// Only drops references, so a second call does nothing.
        /// </summary>
        public void Dispose() {
            if (_isDisposed)
                return;
            _infoArea = null;
            _query = null;
            _resultSet = null;
            _outputFieldsFacade = null;
            _view = null;
            _isDisposed = true;
        }

        public IFindResultsCollection Execute() {
            // Cleared first so that a run stopped by a handler or failing in the query does not
            // leave the earlier results visible.
            _resultSet = null;
            _view = null;

            var preFindArgs = OnPreExecute();
            if (preFindArgs != null) {
                // StopPropagation and Abort both skip the query. StopPropagation returns whatever
                // results the handler supplied, while Abort returns null. Cancel has already
                // thrown inside OnPreExecute.
                if (preFindArgs.ControlFlow != EventControlFlow.Continue) {
                    return Results;
                }
            }

            // A MaxRows of zero or less is written back into the query as Int32.MaxValue / 2,
            // which is 1073741823, and it stays set for later runs.
            var query = Query;
            if (query.MaxRows <= 0) {
                query.MaxRows = Int32.MaxValue / 2;
            }
            var resultSet = query.Execute(_infoArea.Services);
            _resultSet = resultSet;
            // The view is reset because _resultSet was just replaced.
            _view = null;

            // PostFind handlers see the raw result and may replace it, and the Read events fire
            // here, before the empty-set fallback below.
            OnPostExecute(preFindArgs);

            // Covers a null result from the query and a PostFind Abort. Both get an empty set
            // built from the statement, so callers get a non-null Results after a full run. The
            // Read events and PostExecute have already seen null in these cases.
            if (_resultSet == null) {
                _resultSet = new QueryResultSet(query.Statement);
            }

            return Results;
        }

        /// <summary>
        /// Raises the plain PreExecute event first, then looks up the hub event
        /// "/InfoAreas/&lt;id&gt;/PreFind". When none is registered it returns null, which Execute
        /// treats as Continue.
        /// </summary>
        private PreFindEventArgs OnPreExecute() {
            if (PreExecute != null)
                PreExecute(this, EventArgs.Empty);

            PreFindEventArgs args = null;
            var eventHub = _infoArea.Services.Get<IEventHub>();
            var eventName = String.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/PreFind",
                InfoArea.InfoAreaId);
            var ev = eventHub.TryGetEvent<PreFindEventArgs>(eventName);
            if (ev != null) {
                args = new PreFindEventArgs(_infoArea.Services);
                ev.Raise(this, args);
                // Handler-supplied results become the current set, so a handler that stops
                // propagation can answer the find without a query.
                _resultSet = args.Results;
                switch (args.ControlFlow) {
                    case EventControlFlow.Continue:
                        return args;
                    case EventControlFlow.StopPropagation:
                        return args;
                    // Abort discards any results the handler supplied.
                    case EventControlFlow.Abort:
                        _resultSet = null;
                        return args;
                    case EventControlFlow.Cancel:
                        throw new OperationAbortedException(
                            String.Format(CultureInfo.CurrentCulture,
                                "Command '{0}' was aborted by event handler 'PreFind'.", GetType().Name)
                        );
                    default:
                        throw new NotSupportedException(
                            String.Format(CultureInfo.CurrentCulture,
                                "Control flow '{0}' is not supported by command '{1}'.",
                                args.ControlFlow, GetType().Name)
                        );
                }
            }

            // Nothing handled
            return args;
        }

        /// <summary>
        /// Raises PostFind and then the per-object Read events, with the property bag passed along
        /// from PreFind so handlers can share state across the stages.
        /// </summary>
        private void OnPostExecute(CommandEventArgs preFindArgs) {

            PostFindEventArgs args = null;
            var eventHub = _infoArea.Services.Get<IEventHub>();
            var eventName = String.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/PostFind",
                InfoArea.InfoAreaId);
            var ev = eventHub.TryGetEvent<PostFindEventArgs>(eventName);
            if (ev != null) {
                args = new PostFindEventArgs(_infoArea.Services) { Results = _resultSet };
                // Passes PreFind's property bag on, so state set by PreFind handlers is visible to
                // PostFind handlers.
                if (preFindArgs != null)
                    args.Properties = preFindArgs.Properties;
                ev.Raise(this, args);
                // The handler's Results replace the current set even if it did not change them,
                // and the view is rebuilt on the next access.
                _resultSet = args.Results;
                _view = null;
                switch (args.ControlFlow) {
                    case EventControlFlow.Continue:
                        break;
                    case EventControlFlow.StopPropagation:
                        break;
                    case EventControlFlow.Abort:
                        _resultSet = null;
                        break;
                    case EventControlFlow.Cancel:
                        throw new OperationAbortedException(
                            String.Format(CultureInfo.CurrentCulture,
                                "Command '{0}' was aborted by event handler 'PostFind'.", GetType().Name)
                        );
                    default:
                        throw new NotSupportedException(
                            String.Format(CultureInfo.CurrentCulture,
                                "Control flow '{0}' is not supported by command '{1}'.",
                                args.ControlFlow, GetType().Name)
                        );
                }
            }

            // Results builds the view here, so Read events fire only when a set exists, not after
            // a query returns null or after Abort.
            if (Results != null) {
                string readEventName = String.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/Read",
                    InfoArea.InfoAreaId);
                var readEvent = eventHub.TryGetEvent<ReadEventArgs>(readEventName);
                if (readEvent != null) {
                    var readEventArgs = new ReadEventArgs(_infoArea.Services);
                    // PostFind's properties are preferred and PreFind's are the fallback. Because
                    // PostFind copies PreFind's bag, both paths hand on the same properties.
                    if (args != null) {
                        readEventArgs.Properties = args.Properties;
                    } else if (preFindArgs != null) {
                        readEventArgs.Properties = preFindArgs.Properties;
                    }
                    // One ReadEventArgs instance is reused for every object, with only
                    // BusinessObject changed, so a handler that keeps the args sees later objects.
                    foreach (var bo in ((IResultSet)Results.ResultSet).BusinessObjects.Values) {
                        readEventArgs.BusinessObject = bo;
                        readEvent.Raise(this, readEventArgs);
                    }
                }
            }

            // Raised last, after all hub events, so its subscribers see the final result set.
            if (PostExecute != null)
                PostExecute(this, EventArgs.Empty);
        }

        //
        // Nested Types
        //

        private class OutputFieldCollection : IOutputFieldsCollection {
            /// <summary>
            /// The node whose alias is attached to every added field; the fields go into the
            /// statement's shared output list.
            /// </summary>
            private readonly IQueryNode _node;
            private readonly IQueryOutputFieldCollection _underlying;

            public OutputFieldCollection(IQueryNode node) {
                _node = node;
                _underlying = _node.Statement.OutputFields;
            }

            public IQueryOutputFieldCollection Underlying {
                get { return _underlying; }
            }

            /// <summary>
            /// Count, Contains and enumeration cover every entry in the statement's list, whatever
            /// its alias.
            /// </summary>
            public int Count {
                get { return _underlying.Count; }
            }

            public void Clear() {
                _underlying.Clear();
            }

            public void Add(params int[] fieldIds) {
                _underlying.Add(_node.Alias, fieldIds);
            }

            public void Add(IEnumerable<Int32> fieldIds) {
                _underlying.Add(_node.Alias, fieldIds);
            }

            public void Add(params String[] fieldNames) {
                // The cast selects the IEnumerable<String> overload of the underlying Add.
                _underlying.Add(_node.Alias, (IEnumerable<String>)fieldNames);
            }

            public void Insert(int index, params int[] fieldIds) {
                _underlying.Insert(index, _node.Alias, fieldIds);
            }

            public bool Contains(int fieldId) {
                foreach (var item in _underlying) {
                    if (item.FieldId == fieldId)
                        return true;
                }
                return false;
            }

            /// <summary>
            /// Adds the field only when no entry with that id exists; Add itself allows duplicates.
            /// </summary>
            public void Include(int fieldId) {
                if (!Contains(fieldId))
                    Add(fieldId);
            }

            public IEnumerator<int> GetEnumerator() {
                foreach (var item in _underlying)
                    yield return item.FieldId;
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                foreach (var item in _underlying)
                    yield return item.FieldId;
            }
        }

        private class SortFieldCollection : ISortFieldCollection {
            private readonly IQueryNode _node;
            /// <summary>
            /// Sort fields added here carry the root node's alias and a sort order.
            /// </summary>
            private readonly IQuerySortFieldCollection _underlying;

            public SortFieldCollection(IQueryNode node) {
                _node = node;
                _underlying = _node.Statement.SortFields;
            }

            public IQuerySortFieldCollection Underlying {
                get { return _underlying; }
            }

            public int Count {
                get { return _underlying.Count; }
            }

            public void Clear() {
                _underlying.Clear();
            }

            public void Add(int fieldId, SortOrder sortOrder) {
                _underlying.Add(new QuerySortField(_node.Alias, fieldId) { SortOrder = sortOrder });
            }

            public void Insert(int index, int fieldId, SortOrder sortOrder) {
                _underlying.Insert(index, new QuerySortField(_node.Alias, fieldId) { SortOrder = sortOrder });
            }

            /// <summary>
            /// Matches both alias and field id and returns -1 when nothing matches. The index
            /// counts every entry in the list, so it can be passed to RemoveAt or Insert.
            /// </summary>
            public int IndexOf(int fieldId) {
                int index = 0;
                foreach (var field in _underlying) {
                    if (field.Alias == _node.Alias && field.FieldId == fieldId)
                        return index;
                    index++;
                }
                return -1;
            }

            public void RemoveAt(int index) {
                _underlying.RemoveAt(index);
            }

            public IEnumerator<ISortField> GetEnumerator() {
                foreach (var item in _underlying)
                    yield return item;
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                foreach (var item in _underlying)
                    yield return item;
            }
        }
    }
}
