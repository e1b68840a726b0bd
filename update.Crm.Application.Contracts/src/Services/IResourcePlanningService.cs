using System;

using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
    public interface IResourcePlanningService
    {
        /// <summary>
        /// Unlike the provider, this returns a single ResourceUtilization object rather than an
        /// enumeration of items.
        /// </summary>
        ResourceUtilization ReadItems(ReadSourceUtilizationOptions options);

        /// <summary>
        /// Reads a resource utilization item.
        /// </summary>
        /// <param name="uid">
        /// The uid of the requested resource item.
        /// </param>
        /// <param name="options">
        /// The options.
        /// </param>
        /// <returns>
        /// The <see cref="ResourceUtilizationItem"/>.
        /// </returns>
        [Obsolete("Should not be used since eventual filters are not applied for the item. Use method 'ReadItems' instead and provide the single uid you want to read in the options object.")]
        ResourceUtilizationItem ReadItem(RecordUid uid, ReadUtilizationItemOptions options);

        RepsWithGroups ReadRepsGroupByValues(ReadRepsGroupByOptions options);
    }
}
