/*
 * Pair of field name and value that implements ICrudWriteField; SaveDocumentationOptions.Values is
 * an array of these.
 */
namespace update.Crm.Contracts.Services.DataContracts
{
    public class CrudWriteField : ICrudWriteField
    {
        #region Public properties
        public string Field { get; set; }
        public string Value { get; set; }
        #endregion
    }
}
