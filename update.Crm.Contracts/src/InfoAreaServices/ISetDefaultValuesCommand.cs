/*
 * Command that carries field and value pairs and a catalog value encoding for setting defaults; it
 * declares no Execute of its own.
 */
using update.Crm.Core.Contracts;
using update.Lib.Contracts;

namespace update.Crm.Contracts.InfoAreaServices
{
    using FieldAndValue = update.Crm.Core.Contracts.FieldAndValue;

    public interface ISetDefaultValuesCommand : IInfoAreaCommand
    {
        FieldAndValue[] FieldsAndValues { get; set; }
        CatalogValueEncoding CatalogValueEncoding { get; set; }
    }
}
