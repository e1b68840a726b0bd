using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Services.DataContracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// The hierarchy of relations (the service "PB/hierarchy" that the web application asks for hierarchical reads): from
    /// its root record (the options' RootUid, else their Uid) the relations of each record are read through the service
    /// "PB", and each related record not yet reached is the parent of the next level. A relation's hierarchy data names
    /// the root, the relation through which its record was reached (none on the first level) and its level.
    /// Init must run before any other member is used.
    /// </summary>
    [Export(typeof(IRelationService), Name = "PB/hierarchy", Scope = "update/Session/CrmBase")]
    internal sealed class RelationHierarchyService : IRelationService, IInitAndDisposableService
    {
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

        private IRelationService Relations
        {
            get { return _services.Get<IRelationService>(new ServiceId { Type = typeof(IRelationService), Name = "PB" }); }
        }

        /// <summary>
        /// The relations of the parent record, one level below the parent hierarchy's relation.
        /// </summary>
        public IList<RelationResult> GetChildren(RelationChildrenOptions options, RelationReadOptions readOptions)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            RelationHierarchyItem parent = options.ParentHierarchy ?? new RelationHierarchyItem { RootUid = options.ParentUid, LevelIndex = -1 };
            return Level(options.ParentUid, options, readOptions, new Node(parent.RootUid, parent.RelationUid.IsValid ? parent.RelationUid : (RecordUid?)null, parent.LevelIndex + 1))
                .Select(n => n.Result).ToList();
        }

        public RelationResult GetChild(RelationChildOptions options, RelationReadOptions readOptions)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            RelationResult result = Relations.GetChild(options, readOptions);
            if (result != null && options.ParentHierarchy != null)
            {
                result.Hierarchy = new RelationHierarchyData { RootUid = options.ParentHierarchy.RootUid, ParentUid = options.ParentHierarchy.RelationUid, RelationUid = options.RelationUid, LevelIndex = options.ParentHierarchy.LevelIndex + 1 };
            }
            return result;
        }

        public TableCaptionResultItem GetParent(RelationChildrenOptions options, RelationReadOptions readOptions)
        {
            return Relations.GetParent(options, readOptions);
        }

        /// <summary>
        /// Every relation of the hierarchy, level by level.
        /// </summary>
        public IList<RelationResult> GetHierarchy(RelationHierarchyOptions options, RelationReadOptions readOptions)
        {
            return Walk(options, readOptions).Select(n => n.Result).ToList();
        }

        /// <summary>
        /// The relations on the way from the root to the record.
        /// </summary>
        public IList<RelationResult> GetHierarchyParents(RelationHierarchyOptions options, RelationReadOptions readOptions)
        {
            return PathTo(Walk(options, readOptions), options.Uid).Select(n => n.Result).ToList();
        }

        /// <summary>
        /// The relations below the record: those of the record and of the records reached through them.
        /// </summary>
        public IList<RelationResult> GetHierarchyChildren(RelationHierarchyOptions options, RelationReadOptions readOptions)
        {
            return ChildrenOf(Walk(options, readOptions), options.Uid);
        }

        /// <summary>
        /// The relations on the way from the root to the record, then those below it, from one walk of the hierarchy.
        /// </summary>
        public IList<RelationResult> GetHierarchyParentsAndChildren(RelationHierarchyOptions options, RelationReadOptions readOptions)
        {
            IList<Node> nodes = Walk(options, readOptions);
            return PathTo(nodes, options.Uid).Select(n => n.Result).Concat(ChildrenOf(nodes, options.Uid)).ToList();
        }

        /// <summary>
        /// The relations of the first level: those of the root record (the first level of the walk, read alone).
        /// </summary>
        public IList<RelationResult> GetHierarchyRoots(RelationHierarchyOptions options, RelationReadOptions readOptions)
        {
            RecordUid root = Root(options);
            return Level(root, options, readOptions, new Node(root, null, 0)).Select(n => n.Result).ToList();
        }

        /// <summary>
        /// The records from the root to the record; none when the hierarchy does not reach it.
        /// </summary>
        public IList<IList<RecordUid>> GetHierarchyPaths(RelationHierarchyPathsOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            var hierarchy = new RelationHierarchyOptions { Uid = options.Uid, RootUid = options.RootUid, HierarchyIndex = options.HierarchyIndex, RelationFilterNames = options.RelationFilterNames, NodeFilterNames = options.NodeFilterNames };
            IList<Node> nodes = Walk(hierarchy, null);
            RecordUid root = Root(hierarchy);
            if (options.Uid != root && nodes.All(n => n.Related != options.Uid))
            {
                return new List<IList<RecordUid>>();
            }
            IList<RecordUid> path = new[] { root }.Concat(PathTo(nodes, options.Uid).Select(n => n.Related)).ToList();
            return new List<IList<RecordUid>> { path };
        }

        private static RecordUid Root(RelationHierarchyOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            RecordUid root = options.RootUid.IsValid ? options.RootUid : options.Uid;
            if (!root.IsValid)
            {
                throw new ArgumentException("Failed to read the hierarchy! A valid 'uid' or 'root uid' must be specified.", "options");
            }
            return root;
        }

        /// <summary>
        /// The relations of the hierarchy from its root, breadth first; a record is entered once.
        /// </summary>
        private IList<Node> Walk(RelationHierarchyOptions options, RelationReadOptions readOptions)
        {
            RecordUid root = Root(options);
            var reached = new HashSet<RecordUid> { root };
            var nodes = new List<Node>();
            var next = new Queue<Node>();
            next.Enqueue(new Node(root, null, 0) { Related = root });
            while (next.Count > 0)
            {
                Node parent = next.Dequeue();
                foreach (Node node in Level(parent.Related, options, readOptions, parent))
                {
                    nodes.Add(node);
                    if (node.Related.IsValid && reached.Add(node.Related))
                    {
                        next.Enqueue(new Node(root, node.Relation, node.Level + 1) { Related = node.Related });
                    }
                }
            }
            return nodes;
        }

        /// <summary>
        /// The relations below the record: those of the record and of the records reached through them.
        /// </summary>
        private static IList<RelationResult> ChildrenOf(IList<Node> nodes, RecordUid uid)
        {
            var below = new HashSet<RecordUid> { uid };
            var result = new List<RelationResult>();
            foreach (Node node in nodes.Where(n => below.Contains(n.Record)))
            {
                // Walk gives a node after the node of its record's relation, so one pass finds the whole subtree.
                result.Add(node.Result);
                below.Add(node.Related);
            }
            return result;
        }

        /// <summary>
        /// The nodes from the root's relation to the relation that reached the record.
        /// </summary>
        private static IEnumerable<Node> PathTo(IList<Node> nodes, RecordUid uid)
        {
            var path = new List<Node>();
            Node node = nodes.FirstOrDefault(n => n.Related == uid);
            while (node != null)
            {
                path.Insert(0, node);
                node = node.Parent == null ? null : nodes.FirstOrDefault(n => n.Relation == node.Parent.Value);
            }
            return path;
        }

        /// <summary>
        /// The relations of one record as nodes of the level: each reads its relation's and its related record's uid.
        /// </summary>
        private IEnumerable<Node> Level(RecordUid record, RelationOptions filters, RelationReadOptions readOptions, Node level)
        {
            var read = new RelationReadOptions
            {
                TableCaptionPostfix = readOptions == null ? null : readOptions.TableCaptionPostfix,
                RelationVariableFilters = readOptions == null ? null : readOptions.RelationVariableFilters,
                ReadNodeTableCaption = true,
                ReadRelationTableCaption = true,
            };
            var children = new RelationChildrenOptions { ParentUid = record, RelationFilterNames = filters.RelationFilterNames, NodeFilterNames = filters.NodeFilterNames, SortFields = (filters as RelationsSortOptions)?.SortFields };
            foreach (RelationResult result in Relations.GetChildren(children, read))
            {
                var node = new Node(level.Root, level.Parent, level.Level)
                {
                    Record = record,
                    Relation = result.RelationTableCaption.Uid,
                    Related = result.NodeTableCaption == null ? RecordUid.Invalid : result.NodeTableCaption.Uid,
                    Result = result,
                };
                result.Hierarchy = new RelationHierarchyData { RootUid = level.Root, ParentUid = level.Parent, RelationUid = node.Relation, LevelIndex = level.Level };
                if (readOptions == null || !readOptions.ReadRelationTableCaption)
                {
                    result.RelationTableCaption = null;
                }
                if (readOptions == null || !readOptions.ReadNodeTableCaption)
                {
                    result.NodeTableCaption = null;
                }
                yield return node;
            }
        }

        private sealed class Node
        {
            public Node(RecordUid root, RecordUid? parent, int level)
            {
                Root = root;
                Parent = parent;
                Level = level;
            }

            public RecordUid Root { get; }

            /// <summary>The relation through which the record was reached; none on the first level.</summary>
            public RecordUid? Parent { get; }

            public int Level { get; }

            public RecordUid Record { get; set; }

            public RecordUid Relation { get; set; }

            public RecordUid Related { get; set; }

            public RelationResult Result { get; set; }
        }
    }
}
