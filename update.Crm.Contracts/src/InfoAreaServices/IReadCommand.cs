/*
 * Reads one record by RecordId using the chosen output fields, ReadFlags, catalog value encoding
 * and virtual info area mode. Execute is annotated CanBeNull, so callers must check the result for
 * null.
 */
using update.Crm.Contracts.BusinessObjects;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IReadCommand : IInfoAreaCommand
    {
        CatalogValueEncoding CatalogValueEncoding { get; set; }
        IOutputFieldsCollection OutputFields { get; set; }
        ReadFlags Flags { get; set; }
        RecordId RecordId { get; set; }
        IBusinessObject BusinessObject { get; set; }
        VirtualInfoAreaReadMode VirtualInfoAreaReadMode { get; set; }

        [CanBeNull]
        IBusinessObject Execute();
    }
}
