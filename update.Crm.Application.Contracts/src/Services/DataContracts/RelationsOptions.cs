/*
 * Option types for relation queries, layered by inheritance. RelationOptions supplies relation and
 * node filter names, RelationsSortOptions adds sort fields, and RelationsReadOptions adds a parent
 * hierarchy item. Each concrete type chooses a level. Children and single-child reads get filters,
 * sorting and the parent hierarchy. Hierarchy reads get filters and sorting, and hierarchy path
 * reads get only filters.
 */
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.Filters;

namespace update.Crm.Contracts.Services.DataContracts
{
    public abstract class RelationOptions
    {
        #region Properties

        public string[] RelationFilterNames { get; set; }

        public string[] NodeFilterNames { get; set; }
        #endregion
    }

    /// <summary>
    /// The suppression silences only the one-class-per-file style rule for these related option
    /// types.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", 
        Justification = "These are all options for one single service.")]
    public abstract class RelationsSortOptions : RelationOptions
    {
        #region Properties

        public SortFieldUid[] SortFields{ get; set; }

        #endregion 
    }

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", 
        Justification = "These are all options for one single service.")]
    public abstract class RelationsReadOptions : RelationsSortOptions
    {
        #region Properties

        public RelationHierarchyItem ParentHierarchy{ get; set; }

        #endregion 
    }

    public class RelationChildrenOptions : RelationsReadOptions
    {
        #region Properties

        public RecordUid ParentUid{ get; set; }

        #endregion 
    }

    /// <summary>
    /// Targets a single relation through RelationUid, with all filter, sort and parent hierarchy
    /// settings inherited.
    /// </summary>
    public class RelationChildOptions : RelationsReadOptions
    {
        #region Properties

        public RecordUid RelationUid { get; set; }

        #endregion 
    }

    public class RelationHierarchyOptions : RelationsSortOptions
    {
        #region Properties

        public RecordUid Uid { get; set; }
        public RecordUid RootUid { get; set; }
        public int HierarchyIndex { get; set; }

        #endregion 
    }

    /// <summary>
    /// Has the same Uid, RootUid and HierarchyIndex as RelationHierarchyOptions but derives
    /// directly from RelationOptions, so it has no SortFields.
    /// </summary>
    public class RelationHierarchyPathsOptions : RelationOptions
    {
        #region Properties

        public RecordUid Uid { get; set; }
        public RecordUid RootUid{ get; set; }
        public int HierarchyIndex { get; set; }

        #endregion 
    }
}
