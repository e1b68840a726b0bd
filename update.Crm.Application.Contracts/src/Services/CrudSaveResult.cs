/*
 * Defines result types for create, read, update and delete calls, all implementing ICrudResult.
 * Create and update share a base carrying the saved business object and messages; read returns an
 * optional root entity plus entities keyed by string; delete reports whether a record was found,
 * with messages.
 */
namespace update.Crm.Contracts.Services
{
    public class CrudSaveResultBase : ICrudResultWithBusinessObject, ICrudResult
    {
        public update.Crm.Contracts.BusinessObjects.IBusinessObject BusinessObject { get; set; }
        public System.Collections.Generic.IList<update.Crm.Contracts.Data.Message> Messages { get; set; }
    }

    public class CrudCreateResult : CrudSaveResultBase
    {
    }

    public class CrudReadResult : ICrudResult
    {
        public CrudReadResult()
        {
            // Entities starts as an empty dictionary to honour its NotNull annotation, while Root
            // may stay null.
            Entities = new System.Collections.Generic.Dictionary<string, ICrudReadEntity>();
        }

        [update.Lib.Contracts.Annotations.CanBeNull]
        public ICrudReadEntity Root { get; set; }

        [update.Lib.Contracts.Annotations.NotNull]
        public System.Collections.Generic.IDictionary<string, ICrudReadEntity> Entities { get; set; }
    }

    public class CrudUpdateResult : CrudSaveResultBase
    {
    }

    public class CrudDeleteResult : ICrudResult
    {
        public bool Found { get; set; }
        public System.Collections.Generic.IList<update.Crm.Contracts.Data.Message> Messages { get; set; }
    }
}
