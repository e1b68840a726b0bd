/*
 * Turns tree view configuration entities into TreeView units and lists the other units a tree view
 * depends on. GetUnit resolves the entity by name and copies each node, then drops every node
 * marked for removal together with the nodes ForAllChildrenOf reports for it. It also copies the
 * ExistsNo state onto those reported nodes. Node info areas come from the current TableCache, and
 * each node's field group name comes from its expand. GetDependentUnits works only on an already
 * built unit, so its result reflects the pruning done during the build.
 */
namespace update.Configuration.UnitServices
{
    using System.Collections.Generic;
    using System.Linq;

    using update.Configuration.Contracts;
    using update.Configuration.Contracts.Services;
    using update.Configuration.Entities;
    using update.Configuration.Extensions;
    using update.Configuration.Lib;
    using update.Configuration.Units;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;

    using TreeView = update.Configuration.Contracts.TreeView;
    using TreeViewNode = update.Configuration.Contracts.TreeViewNode;

    [UnitService(typeof(ITreeViewService), typeof(TreeView), UnitType.TreeView)]
    internal sealed class TreeViewService : UnitServiceBase<TreeView>, ITreeViewService
    {
        /// <summary>
        /// Expands named by nodes are always looked up in this configuration or its parent,
        /// whatever scope the caller passed.
        /// </summary>
        private static readonly EntityLookupOptions<Entities.Expand> _defaultExpandLookupOptions =
            new EntityLookupOptions<Entities.Expand>(EntityLookupScope.ThisOrParentConfiguration);

        public TreeViewService()
            : base(UnitType.TreeView)
        {
        }

        /// <summary>
        /// Yields one uid per tree view entity visible under the options; uids are built from names
        /// only, so their UnitId is -1.
        /// </summary>
        public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
        {
            var options = lookupOptions.ToEntityLookupOptions<Entities.TreeView>();
            var entities = EntityHierarchy.GetEntities<Entities.TreeView>(this.Configuration, options);
            return NamesToUids(entities.Select(e => e.Name));
        }

        public override TreeView GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            return BuildTreeView(unitName.UnitName, scope);
        }

        /// <summary>
        /// Returns null, not an empty collection, when the unit is not a TreeView.
        /// </summary>
        public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
        {
            var tv = unit as TreeView;

            if (tv == null)
            {
                return null;
            }

            var res = new UnitNameCollection();

            UnitServiceTools.AddDependentInfoArea(res, tv.InfoAreaId);

            if (string.IsNullOrEmpty(tv.AttributeListName) == false)
            {
                UnitServiceTools.AddDependentAttributeList(res, tv.AttributeListName, tv.InfoAreaId);
            }

            if (tv.Nodes != null)
            {
                // The first node's RootMenuName is never recorded as a dependency; only later
                // nodes add theirs.
                bool firstNode = true;

                foreach (var node in tv.Nodes)
                {
                    if (string.IsNullOrEmpty(node.ExpandName) == false)
                    {
                        UnitServiceTools.AddDependentUnit(res, UnitType.Expand, node.ExpandName);
                    }

                    if (string.IsNullOrEmpty(node.FilterName) == false)
                    {
                        UnitServiceTools.AddDependentFilter(res, node.FilterName);
                    }

                    if (string.IsNullOrEmpty(node.FilterNameInfoArea) == false)
                    {
                        UnitServiceTools.AddDependentFilter(res, node.FilterNameInfoArea);
                    }

                    if (string.IsNullOrEmpty(node.MenuName) == false)
                    {
                        UnitServiceTools.AddDependentMenu(res, node.MenuName);
                    }

                    if (firstNode == false && string.IsNullOrEmpty(node.RootMenuName) == false)
                    {
                        UnitServiceTools.AddDependentMenu(res, node.RootMenuName);
                    }

                    if (string.IsNullOrEmpty(node.TableCaptionName) == false)
                    {
                        UnitServiceTools.AddDependentTableCaption(res, node.TableCaptionName);
                    }

                    // Added for every node without a check, including nodes whose InfoAreaId is
                    // "#children" or "#parent".
                    UnitServiceTools.AddDependentInfoArea(res, node.InfoAreaId);

                    firstNode = false;
                }
            }

            return res;
        }

        /// <summary>
        /// Returns null when no entity with this name is visible under the caller's scope.
        /// </summary>
        private TreeView BuildTreeView(string treeViewName, UnitLookupOptions scope)
        {
            var config = this.Configuration;
            var opt = scope.ToEntityLookupOptions<Entities.TreeView>();
            Entities.TreeView entity;

            if (EntityHierarchy.TryGetByName(config, treeViewName, opt, out entity) == false)
            {
                return null;
            }

            return BuildTreeView(entity, scope);
        }

        private TreeView BuildTreeView(Entities.TreeView entity, UnitLookupOptions scope)
        {
            // A removal-scoped lookup builds nothing, so a removed tree view reads as absent.
            if (scope.State == ProcessState.Remove)
            {
                return null;
            }

            var cfg = this.Configuration;
            var cache = Caches.TableCache.Current;
            // The entity stores a numeric table id; the TableCache maps it to the info area id
            // used on the unit.
            var retTreeView = new TreeView { Name = entity.Name, UnitId = entity.Id, InfoAreaId = cache.TableIdToInfoAreaId(entity.TableId), Description = entity.Description };

            UnitTools.Init(retTreeView, cfg, UnitType.TreeView, entity);

            retTreeView.AttributeListName = entity.AttributeListName;

            if (string.IsNullOrEmpty(retTreeView.AttributeListName) == false)
            {
                retTreeView.AttributeList = AttributeListService.BuildAttributeList(cfg, retTreeView.InfoAreaId, retTreeView.AttributeListName);
            }

            var nodes = entity.Nodes;

            if ((nodes != null) && (nodes.Count > 0))
            {
                var tables = new List<TreeViewNode>(nodes.Count);

                foreach (var t in nodes)
                {
                    // The node's own entity state, combined with the lookup state through Or,
                    // decides whether the node is kept in full or reduced to a placeholder.
                    var state = EntityExtensions.GetEntityState(t, this.Services).Or(scope.State);

                    if (state != ProcessState.Remove)
                    {
                        var ti = new TreeViewNode
                        {
                            MaxRows = t.MaxRows,
                            ExpandName = t.ExpandName,
                            FilterName = t.FilterName,
                            FilterNameInfoArea = t.FilterNameInfoArea,
                            Flags = t.Flags,
                            LinkId = t.LinkId,
                            Label = TextTools.BuildTextEntry(cfg, t.TextGroupId, t.TextId),
                            MenuName = t.MenuName,
                            RootMenuName = t.RootMenuName,
                            SortInfo = t.SortInfo,
                            TableCaptionName = t.TableCaptionName,
                            Id = t.TreeViewNodeId,
                            ParentId = t.ParentTreeViewNodeId,
                            RelationName = t.RelationName,
                            SearchAndListName = t.SearchAndListName,
                            RecordWidget = t.RecordWidget,
                            InfoAreaWidget = t.InfoAreaWidget,
                            RecordFormName = t.RecordFormName,
                            InfoAreaFormName = t.InfoAreaFormName,
                            State = state
                        };

                        if (state != ProcessState.Remove)
                        {
                            Entities.Expand expand;

                            // Two table ids get fixed marker values instead of a cache lookup:
                            // -1002 becomes "#children" and -1001 becomes "#parent".
                            switch (t.TableId)
                            {
                                case -1002:
                                    ti.InfoAreaId = "#children";
                                    break;
                                case -1001:
                                    ti.InfoAreaId = "#parent";
                                    break;
                                default:
                                    ti.InfoAreaId = cache.TableIdToInfoAreaId(t.TableId);
                                    break;
                            }

                            if (string.IsNullOrEmpty(ti.ExpandName) == false)
                            {
                                // A failing expand lookup does not fail the whole tree view; only
                                // this node loses its expand.
                                try
                                {
                                    EntityHierarchy.TryGetByName(cfg, ti.ExpandName, _defaultExpandLookupOptions, out expand);
                                    ti.FieldGroupName = expand != null ? expand.FieldGroupName : null;

                                    // With no field group on the expand, the node's info area id
                                    // is used; it is assigned by the switch above.
                                    if (string.IsNullOrEmpty(ti.FieldGroupName))
                                    {
                                        ti.FieldGroupName = ti.InfoAreaId;
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    // Corrupting-state exceptions are rethrown; for any other
                                    // exception, both ExpandName and FieldGroupName end up null.
                                    if (ex.IsCorruptingState())
                                    {
                                        throw;
                                    }

                                    ti.ExpandName = null;
                                    ti.FieldGroupName = ti.ExpandName;
                                }
                            }
                        }

                        tables.Add(ti);
                    }
                    else
                    {
                        // A removed node keeps its Id, ParentId and State, which are enough for
                        // the pruning pass below to find the nodes that depend on it.
                        tables.Add(new TreeViewNode { Id = t.TreeViewNodeId, ParentId = t.ParentTreeViewNodeId, State = state });
                    }
                }

                // Example: if node 1 is Remove and ForAllChildrenOf reports node 2 for it, then
                // both slots become null; nulling in place keeps indexes stable until RemoveWhere
                // compacts the list.
                for (var i = 0; i < tables.Count; i++)
                {
                    var ti = tables[i];

                    if (ti.State == ProcessState.Remove)
                    {
                        tables[i] = null;
                        tables.ForAllChildrenOf(ti, (j, t) => tables[j] = null);
                    }
                }

                tables.RemoveWhere(t => t == null);

                // Runs after pruning, so ExistsNo is copied only onto surviving nodes that
                // ForAllChildrenOf reports for an ExistsNo node.
                foreach (var ti in tables)
                {
                    if (ti.State == ProcessState.ExistsNo)
                    {
                        tables.ForAllChildrenOf(ti, (j, t) => t.State = ProcessState.ExistsNo);
                    }
                }

                // If every node was pruned, Nodes is null rather than an empty array.
                retTreeView.Nodes = tables.Count > 0 ? tables.ToArray() : null;
            }

            return retTreeView;
        }
    }
}
