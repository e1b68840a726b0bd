using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Crm.SerialEntry.Commands
{
    /// <summary>
    /// Builds the default serial entry list view
    /// </summary>
    internal class BuildDefaultSerialEntryListViewCommand : BuildSerialEntryListViewCommand
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="services">The service locator</param>
        public BuildDefaultSerialEntryListViewCommand([NotNull] IServiceLocator services) : base(services)
        {
        }
    }
}
