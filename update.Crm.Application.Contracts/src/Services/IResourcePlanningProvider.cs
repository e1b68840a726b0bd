using System.Collections.Generic;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services {
    public interface IResourcePlanningProvider {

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
        [System.Obsolete("Should not be used since eventual filters are not applied for the item. Use method 'ReadItems' instead and provide the single uid you want to read in the options object.")]
        ResourceUtilizationItem ReadItem(RecordUid uid, ReadUtilizationItemOptions options);

        /// <summary>
        /// Reads a range of resource utilization items.
        /// </summary>
        /// <param name="options">
        /// The options.
        /// </param>
        /// <returns>
        /// The enumerated range of <see cref="ResourceUtilizationItem"/>.
        /// </returns>
        IEnumerable<ResourceUtilizationItem> ReadItems(ReadSourceUtilizationOptions options);

        /// <summary>
        /// The info area this provider handles, together with the child info areas it also covers.
        /// </summary>
        string InfoAreaId { get; }

        IList<string> ChildInfoAreaIds { get; }
    }
}
