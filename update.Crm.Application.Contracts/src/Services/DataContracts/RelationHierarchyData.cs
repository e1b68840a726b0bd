/*
 * Hierarchy item extended with a nullable parent Uid.
 */
namespace update.Crm.Contracts.Services.DataContracts
{
    public class RelationHierarchyData : RelationHierarchyItem
    {
        #region Properties
        public RecordUid? ParentUid{ get; set; }
        #endregion
    }
}
