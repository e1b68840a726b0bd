/*
 * Data type, length and decimal digits describing one column of an uploaded result set.
 */
using update.Crm.Contracts;
using update.Crm.Core.Contracts;

namespace update.Web.Lib
{
    public class UploadedResultSetColumnSchema
    {
        public FieldDataType DataType { get; set; }
        public int Length { get; set; }
        public int DecimalDigits { get; set; }
    }
}
