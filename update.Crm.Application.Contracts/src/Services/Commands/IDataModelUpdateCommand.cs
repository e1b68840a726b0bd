/*
 * Command contract that carries a data model update request as a settable property.
 */
using update.Lib.Contracts;

namespace update.Crm.Contracts.Services.Commands
{
    public interface IDataModelUpdateCommand : ICommand
    {
        DataModelUpdateRequest Updates { get; set; }
    }
}
