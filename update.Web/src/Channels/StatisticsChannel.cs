/*
 * Compute maps the record's info area to a ComputeDataType and asks IStatisticsService to
 * recompute that record's statistics. It then writes a success flag and a localized success
 * message to the caller.
 */
using update.Configuration;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Web.Channels
{
    /// <summary>
    /// <para><c>StatisticsChannel</c> offers methods for interacting with statistics.</para>
    /// </summary>
    [Channel]
    public class StatisticsChannel : Channel
    {
        /// <summary>
        /// <para>Computes the statistics.</para>
        /// </summary>
        /// <param name="writer">Object for outputting the result.</param>
        /// <param name="uid">Source record UID.</param>
        [ChannelMethod]
        public void Compute(IChannelWriter writer, RecordUid uid)
        {
            var statisticsService = Services.Get<IStatisticsService>();

            // Only the AK, CM and B1 info areas trigger a computation. Any other info area matches
            // no case and skips the service call.
            switch (uid.InfoAreaId)
            {
                case "AK":
                    statisticsService.ComputeData(Crm.Core.Contracts.ComputeDataType.Contact, uid);
                    break;
                case "CM":
                    statisticsService.ComputeData(Crm.Core.Contracts.ComputeDataType.Company, uid);
                    break;
                case "B1":
                    statisticsService.ComputeData(Crm.Core.Contracts.ComputeDataType.Issue, uid);
                    break;
            }
            // The success flag and message are written in every case, including when no
            // computation ran for the info area.
            writer.Write("success", true);
            Messages.Write(update.Lib.Contracts.Severity.Success, (string)Texts.Current.TXT_save_text_15);
        }
    }
}
