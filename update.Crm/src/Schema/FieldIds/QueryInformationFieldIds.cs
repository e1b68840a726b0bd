/*
 * Field ids for the info area that the FieldIds attribute tags as "Q5". Each id is the previous id
 * plus one, so the ids run from 0 to 13 in declaration order.
 */
using update.Crm.Contracts.Schema;

namespace update.Crm.Schema.FieldIds
{
    [FieldIds("Q5")]
    public static class QueryInformationFieldIds
    {
        public const int StatNo = 0;
        /// <summary>
        /// Because each id is chained to the one before it, inserting or reordering a line
        /// renumbers every id after it. For example, ReferencedQ5 is 13 only while thirteen ids
        /// come before it.
        /// </summary>
        public const int SeqNo = StatNo + 1;
        public const int Type = SeqNo + 1;
        public const int EntityId = Type + 1;
        public const int SharedWith = EntityId + 1;
        public const int UsedInfoArea = SharedWith + 1;
        public const int ReadOnly = UsedInfoArea + 1;
        public const int Description = ReadOnly + 1;
        public const int Name = Description + 1;
        public const int CreatedBy = Name + 1;
        public const int IsPrivate = CreatedBy + 1;
        public const int UsedFields = IsPrivate + 1;
        public const int SharedToAll = UsedFields + 1;
        public const int ReferencedQ5 = SharedToAll + 1;
    }
}
