/*
 * Three strings: department, value and relation type, all null until set.
 */
namespace update.Crm.Contracts.Services
{
    public class RelationInfo
    {
        public string Department { get; set; }
        public string Value { get; set; }
        public string RelationType { get; set; }
    }
}
