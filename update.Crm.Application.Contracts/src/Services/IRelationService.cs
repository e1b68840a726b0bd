/*
 * Contract for navigating record relations and hierarchies. Each read method pairs an options
 * object that selects the relation with RelationReadOptions that shape what is returned.
 * GetHierarchyPaths alone takes no read options and returns paths, each a list of RecordUid.
 */
using System.Collections.Generic;
using update.Crm.Contracts.Services.DataContracts;
using update.Crm.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
    public interface IRelationService
    {
        IList<RelationResult> GetChildren(RelationChildrenOptions options, RelationReadOptions readOptions);
        RelationResult GetChild(RelationChildOptions options, RelationReadOptions readOptions);
        IList<RelationResult> GetHierarchy(RelationHierarchyOptions options, RelationReadOptions readOptions);
        IList<RelationResult> GetHierarchyParents(RelationHierarchyOptions options, RelationReadOptions readOptions);
        IList<RelationResult> GetHierarchyChildren(RelationHierarchyOptions options, RelationReadOptions readOptions);
        IList<RelationResult> GetHierarchyParentsAndChildren(RelationHierarchyOptions options, RelationReadOptions readOptions);
        IList<RelationResult> GetHierarchyRoots(RelationHierarchyOptions options, RelationReadOptions readOptions);
        IList<IList<RecordUid>> GetHierarchyPaths(RelationHierarchyPathsOptions options);
        /// <summary>
        /// Takes the same RelationChildrenOptions as GetChildren but returns a single caption item
        /// instead of relation results.
        /// </summary>
        TableCaptionResultItem GetParent(RelationChildrenOptions options, RelationReadOptions readOptions);
    }
}
