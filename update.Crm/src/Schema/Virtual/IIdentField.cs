/*
 * Contracts for virtual info areas. An ident field, tied to an info area id and a settable field
 * id, is set up through a VirtualInitializer. It can then build a filter, set a value on a
 * business object or return its value as a catalog value type.
 */
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Schema;
using update.Lib.Contracts.Services;

namespace update.Crm.Schema.Virtual
{
    internal interface IIdentField
    {
        string InfoAreaId { get; }

        int FieldId { get; set; }

        void Init(VirtualInitializer initializer);

        IFilterNode CreateFilter(IServiceLocator services);

        void SetValue(IBusinessObject bo);

        string GetValue(IServiceLocator services, CatalogValueType catalogValueType);
    }

    internal interface IVirtualInfoAreaSchema
    {
        VirtualInfoArea VirtualInfoArea { get; }
    }
}
