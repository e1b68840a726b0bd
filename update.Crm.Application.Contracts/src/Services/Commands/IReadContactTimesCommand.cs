using update.Crm.Contracts.Services.DataContracts;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Services.Commands
{
    /// <summary>
    /// <para>Reads the contact times with Opening-from, Opening-to, Lunch-break-from
    /// and Lunch-break-to for the specified day of week.</para>
    /// <para>To query for a range of dates, see the overload for
    /// <c>ICrmServiceCommandProvider.CreateReadContactTimesCommand</c>.</para>
    /// </summary>
    public interface IReadContactTimesCommand : ICommand<ContactTimes>
    {
        /// <summary>
        /// Options for the read; the command's result is a single ContactTimes value holding the
        /// opening and lunch-break times for one day of week.
        /// </summary>
        ReadContactTimesOptions Options { get; }
    }
}
