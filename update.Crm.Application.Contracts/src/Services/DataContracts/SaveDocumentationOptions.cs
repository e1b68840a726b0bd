/*
 * Request for saving documentation: the field values to write, the format name, and Private and
 * Lock flags.
 */
namespace update.Crm.Contracts.Services.DataContracts
{
    public class SaveDocumentationOptions
    {
        #region Public properties
        public virtual CrudWriteField[] Values { get; set; }
        public virtual string  FormatName { get; set; }
        public virtual bool  Private { get; set; }
        public virtual bool  Lock { get; set; }        
        #endregion
    }
}
