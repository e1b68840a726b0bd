/*
 * Exposes two channel calls that ask IKPIDefinitionService which info areas, and which fields of
 * an info area, may be used in a KPI definition, and write the answer to the channel writer as
 * flat arrays.
 */
using update.Crm.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Channels.Contracts
{
    [Channel]
    public class KPIChannel : Channel
    {
        /// <summary>
        /// Writes only the FieldId of each allowed field into "fieldIds"; an empty result still
        /// produces an empty array.
        /// </summary>
        public void GetFieldIdsAllowedForKPIDefinition(IChannelWriter writer, string infoAreaId)
        {
            var fields = Services.Get<IKPIDefinitionService>().GetFieldsAllowedForKPIDefinition(infoAreaId);
            writer.WriteArrayStart("fieldIds");
            foreach (var field in fields)
                writer.Write(field.FieldId);
            writer.WriteArrayEnd();
        }

        public void GetInfoAreasAllowedForKPIDefinition(IChannelWriter writer)
        {
            var fields = Services.Get<IKPIDefinitionService>().GetInfoAreasAllowedForKPIDefinition();
            writer.WriteArrayStart("infoAreaIds");
            foreach (var infoAreaId in fields)
                writer.Write(infoAreaId);
            writer.WriteArrayEnd();
        }
    }
}
