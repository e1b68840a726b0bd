/*
 * Declares the "Default" serial entry, exported with transient scope; it sets no source or target
 * info area, so GetOptions in the base skips prefilling search and list field groups.
 */
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Crm.SerialEntry
{
    /// <summary>
    /// Default serial entry
    /// </summary>
    [Export(Name = "SerialEntry/Default", Scope = "$transient")]

    public class DefaultSerialEntry : SerialEntryBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="services">The service locator</param>
        public DefaultSerialEntry([NotNull]IServiceLocator services)
            : base(services, "Default")
        {
        }

        /// <inheritdoc />
        protected override ICommand CreateBuildListViewCommand(IServiceLocator services)
        {
            // The base class calls this only for IBuildListViewCommand requests, and each call
            // returns a new command.
            return new Commands.BuildDefaultSerialEntryListViewCommand(services);
        }
    }
}
