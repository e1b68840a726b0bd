using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using Filter = update.Crm.Filters.Filter;
using QuerySortField = update.Crm.Data.QuerySortField;
using update.Configuration.Contracts.Services;
using update.Configuration.Extensions;
using update.Crm.Configuration;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Services.DataContracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// The relations of companies and persons (the service "PB" that the web application asks for FI, KP, PE and CP):
    /// a relation record of info area PB is linked to its node (the company or person it belongs to) and names the
    /// related company (fields 7, 8) or person (fields 7 to 10). A relation's node caption is the related record's.
    /// Init must run before any other member is used.
    /// </summary>
    [Export(typeof(IRelationService), Name = "PB", Scope = "update/Session/CrmBase")]
    internal sealed class RelationService : IRelationService, IInitAndDisposableService
    {
        private const string RelationInfoAreaId = "PB";
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            if (_services != null)
            {
                throw new InvalidOperationException("The service has already been initialized.");
            }
            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        private IInfoAreaService Relations
        {
            get { return _services.GetInfoAreaService(RelationInfoAreaId); }
        }

        /// <summary>
        /// The relations of the parent record that pass the relation filters and whose related record passes the
        /// node filters, in the order of the sort fields.
        /// </summary>
        public IList<RelationResult> GetChildren(RelationChildrenOptions options, RelationReadOptions readOptions)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            if (!options.ParentUid.IsValid)
            {
                throw new ArgumentException("Failed to get relations! A valid 'parent uid' must be specified.", "options");
            }
            IFindCommand find = Relations.CreateCommand<IFindCommand>().LinkedTo(options.ParentUid.AsLink());
            IFilterNode filter = NamedFilter(options.RelationFilterNames);
            if (filter != null)
            {
                find.Where(filter);
            }
            foreach (SortFieldUid sortField in options.SortFields ?? new SortFieldUid[0])
            {
                find.Query.Statement.Root.OrderBy(new[] { new QuerySortField(find.Query.Statement.Root.Alias, sortField.Field.FieldId) { SortOrder = sortField.SortOrder } });
            }
            IFilterNode nodeFilter = NamedFilter(options.NodeFilterNames);
            var variables = new Variables(this, readOptions, options.ParentUid);
            var nodes = new Dictionary<string, HashSet<RecordUid>>();
            var results = new List<RelationResult>();
            foreach (IBusinessObject relation in find.Execute())
            {
                RecordUid node = ReadRelatedUid(relation.RecordId);
                if (nodeFilter != null && (!node.IsValid || !Matches(nodeFilter, node, nodes)))
                {
                    continue;
                }
                results.Add(BuildResult(relation.Uid, node, readOptions, variables));
            }
            return results;
        }

        /// <summary>
        /// The relation of the uid; null when there is no such relation.
        /// </summary>
        public RelationResult GetChild(RelationChildOptions options, RelationReadOptions readOptions)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            RecordUid uid = options.RelationUid;
            if (uid.InfoAreaId != RelationInfoAreaId || !Relations.Exists(uid.RecordId))
            {
                return null;
            }
            return BuildResult(uid, ReadRelatedUid(uid.RecordId), readOptions, new Variables(this, readOptions, RecordUid.Invalid));
        }

        /// <summary>
        /// The caption of the parent record of the relations.
        /// </summary>
        public TableCaptionResultItem GetParent(RelationChildrenOptions options, RelationReadOptions readOptions)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            return Caption(options.ParentUid);
        }

        public IList<RelationResult> GetHierarchy(RelationHierarchyOptions options, RelationReadOptions readOptions)
        {
            throw NotHierarchical();
        }

        public IList<RelationResult> GetHierarchyParents(RelationHierarchyOptions options, RelationReadOptions readOptions)
        {
            throw NotHierarchical();
        }

        public IList<RelationResult> GetHierarchyChildren(RelationHierarchyOptions options, RelationReadOptions readOptions)
        {
            throw NotHierarchical();
        }

        public IList<RelationResult> GetHierarchyParentsAndChildren(RelationHierarchyOptions options, RelationReadOptions readOptions)
        {
            throw NotHierarchical();
        }

        public IList<RelationResult> GetHierarchyRoots(RelationHierarchyOptions options, RelationReadOptions readOptions)
        {
            throw NotHierarchical();
        }

        public IList<IList<RecordUid>> GetHierarchyPaths(RelationHierarchyPathsOptions options)
        {
            throw NotHierarchical();
        }

        private static NotSupportedException NotHierarchical()
        {
            return new NotSupportedException("The relation service 'PB' reads the relations of a record; hierarchies are read by the service 'PB/hierarchy'.");
        }

        private RelationResult BuildResult(RecordUid relation, RecordUid node, RelationReadOptions readOptions, Variables variables)
        {
            return new RelationResult
            {
                Variables = variables.Of(relation),
                RelationTableCaption = readOptions != null && readOptions.ReadRelationTableCaption ? Caption(relation) : null,
                NodeTableCaption = readOptions != null && readOptions.ReadNodeTableCaption && node.IsValid ? Caption(node) : null,
            };
        }

        /// <summary>
        /// The related person of the relation (the person whose key is in fields 9, 10), or when it names none, the
        /// related company (whose key is in fields 7, 8).
        /// </summary>
        private RecordUid ReadRelatedUid(RecordId relation)
        {
            IBusinessObject bo = Relations.Read(relation, RelationFieldIds.RelCoGrp, RelationFieldIds.RelCoNo, RelationFieldIds.RelPeGrp, RelationFieldIds.RelPeNo);
            if (bo == null)
            {
                return RecordUid.Invalid;
            }
            RecordUid person = FindByKey("KP", bo.Get(RelationFieldIds.RelPeGrp), bo.Get(RelationFieldIds.RelPeNo));
            return person.IsValid ? person : FindByKey("FI", bo.Get(RelationFieldIds.RelCoGrp), bo.Get(RelationFieldIds.RelCoNo));
        }

        private RecordUid FindByKey(string infoAreaId, string group, string number)
        {
            if (string.IsNullOrEmpty(group) || string.IsNullOrEmpty(number))
            {
                return RecordUid.Invalid;
            }
            IInfoAreaService infoArea = _services.GetInfoAreaService(infoAreaId);
            int[] key = infoArea.ToFieldIds(new[] { "$PrimaryKey" }).ToArray();
            IBusinessObject found = infoArea.FindFirst(Filter.Equals(key[0], group) & Filter.Equals(key[1], number), key);
            return found == null ? RecordUid.Invalid : found.Uid;
        }

        /// <summary>
        /// The record's caption: its reference text (the core's text of its reference fields).
        /// </summary>
        private TableCaptionResultItem Caption(RecordUid uid)
        {
            IInfoAreaService infoArea = _services.GetInfoAreaService(uid.InfoAreaId);
            bool exists = uid.IsValid && infoArea.Exists(uid.RecordId);
            return new TableCaptionResultItem { Uid = uid, RecordExists = exists, Text = exists ? infoArea.ReadReferenceString(uid.RecordId) : null };
        }

        /// <summary>
        /// Whether the record passes the filter; the filter is run once for each info area.
        /// </summary>
        private bool Matches(IFilterNode filter, RecordUid uid, IDictionary<string, HashSet<RecordUid>> matches)
        {
            HashSet<RecordUid> found;
            if (!matches.TryGetValue(uid.InfoAreaId, out found))
            {
                found = new HashSet<RecordUid>(_services.GetInfoAreaService(uid.InfoAreaId).CreateCommand<IFindCommand>().Where(filter).Execute().Select(bo => bo.Uid));
                matches[uid.InfoAreaId] = found;
            }
            return found.Contains(uid);
        }

        /// <summary>
        /// The filters of the configuration's filter units of these names, all of which must hold; null for none.
        /// </summary>
        private IFilterNode NamedFilter(IEnumerable<string> names)
        {
            IFilterNode result = null;
            foreach (string name in names ?? new string[0])
            {
                update.Configuration.Contracts.Filter unit = _services.Get<IConfigurationSession>().GetUnitService<IFilterService>().GetUnit(name);
                if (unit == null)
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to read relations! The filter '{0}' does not exist.", name));
                }
                IFilterNode filter = QueryDefinitionAdapter.ToQueryCommand(_services, unit).Statement.Root.Filter;
                result = result == null ? filter : Filter.And(result, filter);
            }
            return result;
        }

        /// <summary>
        /// The read options' variables: each filter is run once over the relations (of the parent, when there is
        /// one), and a relation's variable tells whether it was found.
        /// </summary>
        private sealed class Variables
        {
            private readonly IDictionary<string, HashSet<RecordUid>> _matches = new Dictionary<string, HashSet<RecordUid>>();

            public Variables(RelationService service, RelationReadOptions readOptions, RecordUid parent)
            {
                if (readOptions == null || readOptions.RelationVariableFilters == null)
                {
                    return;
                }
                foreach (KeyValuePair<string, IFilterNode> variable in readOptions.RelationVariableFilters)
                {
                    IFindCommand find = service.Relations.CreateCommand<IFindCommand>().Where(variable.Value);
                    if (parent.IsValid)
                    {
                        find.LinkedTo(parent.AsLink());
                    }
                    _matches[variable.Key] = new HashSet<RecordUid>(find.Execute().Select(bo => bo.Uid));
                }
            }

            public IDictionary<string, bool> Of(RecordUid relation)
            {
                return _matches.ToDictionary(m => m.Key, m => m.Value.Contains(relation));
            }
        }
    }
}
