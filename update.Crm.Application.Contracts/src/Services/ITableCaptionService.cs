using System.Collections.Generic;

using update.Crm.Contracts.Services.DataContracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Configuration.Contracts;

namespace update.Crm.Contracts.Services
{
    public interface ITableCaptionService
    {
        /// <summary>
        /// Takes several caption names and may return null, while the OrDefault overloads never
        /// return null.
        /// </summary>
        [CanBeNull]
        TableCaption GetConfigurationUnit(params string[] tableCaptionNames);

        [CanBeNull]
        TableCaption GetConfigurationUnit(IEnumerable<string> tableCaptionNames);
        
        /// <summary>
        /// Reads the configuration unit belonging to a child
        /// </summary>
        /// <param name="infoAreaId">
        /// The Child
        /// </param>
        /// <param name="tableCaptionNames">
        /// The table Caption Names.
        /// </param>
        /// <returns>
        /// The <see cref="TableCaption"/>.
        /// </returns>
        [NotNull]
        TableCaption GetConfigurationUnitOrDefault(string infoAreaId, params string[] tableCaptionNames);
        
        /// <summary>
        /// Reads the configuration unit belonging to a child
        /// </summary>
        /// <param name="infoAreaId">
        /// The Child
        /// </param>
        /// <param name="tableCaptionNames">
        /// The table Caption Names.
        /// </param>
        /// <returns>
        /// The <see cref="TableCaption"/>.
        /// </returns>
        [NotNull]
        TableCaption GetConfigurationUnitOrDefault(string infoAreaId, IEnumerable<string> tableCaptionNames);

        /// <summary>
        /// Each call returns a builder whose properties must then be configured.
        /// </summary>
        [NotNull]
        ITableCaptionBuilder CreateBuilder();

        /// <summary>
        /// Returns one result collection per request; parameters is optional and defaults to null.
        /// </summary>
        [NotNull]
        IEnumerable<ITableCaptionBuilderResultCollection> Read(
            IEnumerable<ReadTableCaptionsBase> requests,
            IDictionary<string, object> parameters = null);

        [NotNull]
        ITableCaptionBuilderResultCollection Read(
            ReadTableCaptionsBase request,
            IDictionary<string, object> parameters = null);
    }
}
