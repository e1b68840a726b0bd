/*
 * A position in a relation hierarchy: the root record Uid, the relation Uid and the level index.
 */
namespace update.Crm.Contracts.Services.DataContracts
{
    public class RelationHierarchyItem
    {
        #region Properties 
        public RecordUid RootUid { get; set; }
        public RecordUid RelationUid { get; set; }
        public int LevelIndex { get; set; }
        #endregion 
    }
}
