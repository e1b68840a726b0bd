using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Filters
{
    /// <summary>
    /// Represents a value of a filter. This can be a simple value, or a function.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1040:AvoidEmptyInterfaces", Justification="This interface acts as a marker and therefore has no members!")]
    public interface IFilterValue : System.ICloneable
    {
        /// <summary>
        /// Called before the value is used, with the field it filters on taken from the context, so
        /// function values can resolve themselves against that field.
        /// </summary>
        void Prepare(IServiceLocator services, IFilterValuePrepareContext context);
    }

    /// <summary>
    /// Adds the id of the filtered field to the node prepare context.
    /// </summary>
    public interface IFilterValuePrepareContext : IFilterNodePrepareContext
    {
        int FieldId { get; }
    }
}
