using System.CodeDom.Compiler;
using update.Crm.Contracts.Services;

using ChannelAttribute = update.Web.Base.Contracts.Channels.ChannelAttribute;
using ChannelMethodAttribute = update.Web.Base.Contracts.Channels.ChannelMethodAttribute;


using System;
using update.Crm.Contracts;
using update.Web.Base.Contracts.Caching;
using update.Web.Base.Contracts.Channels;
using update.Lib.Web.Json.Serialization;
using update.Web.Extensions;

namespace update.Web.Channels
{
    [Channel]
    public sealed class BuyingCenterChannel : Channel
    {
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class SuggestParticipantsOptionsBase
        {
            public RecordUid Uid { get; set; }
            public string[] SuggestedInfoAreaIds { get; set; }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class SuggestY2FromOtherY1Options : SuggestParticipantsOptionsBase
        {
            public string CompanyQuery { get; set; }
            public string PersonQuery { get; set; }
            public string ContactPersonQuery { get; set; }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class SuggestY2FromMAOptions : SuggestParticipantsOptionsBase
        {
            public string Query { get; set; }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class SuggestY2FromFIHierarchyOptions : SuggestParticipantsOptionsBase
        {
            public string OpportunityQuery { get; set; }
            public string ParticipantQuery { get; set; }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class SuggestY2FromFIOptions : SuggestParticipantsOptionsBase
        {
            public string Query { get; set; }
        }

        public ParticipantSuggestions SuggestY2FromOtherY1(SuggestY2FromOtherY1Options options)
        {
            var suggestParticipantsCommand = new SuggestY2FromOtherY1Command(Services)
            {
                Uid = options.Uid,
                Queries = new System.Collections.Generic.Dictionary<string, string> { { "FI", options.CompanyQuery }, { "PE", options.PersonQuery }, { "KP", options.ContactPersonQuery } },
            };

            if (options.SuggestedInfoAreaIds != null)
            {
                suggestParticipantsCommand.SuggestInfoAreaIds = options.SuggestedInfoAreaIds;
            }

            return suggestParticipantsCommand.Execute();
        }

        public ParticipantSuggestions SuggestY2FromMA(SuggestY2FromMAOptions options)
        {
            var suggestParticipantsCommand = new SuggestY2FromMACommand(Services)
            {
                Uid = options.Uid,
                Query = options.Query,
            };

            if (options.SuggestedInfoAreaIds != null)
            {
                suggestParticipantsCommand.SuggestInfoAreaIds = options.SuggestedInfoAreaIds;
            }

            return suggestParticipantsCommand.Execute();
        }

        public ParticipantSuggestions SuggestY2FromFIHierarchy(SuggestY2FromFIHierarchyOptions options)
        {
            var suggestParticipantsCommand = new SuggestY2FromFIHierarchyCommand(Services)
            {
                Uid = options.Uid,
                OpportunityQuery = options.OpportunityQuery,
                ParticipantQuery = options.ParticipantQuery,
            };

            if (options.SuggestedInfoAreaIds != null)
            {
                suggestParticipantsCommand.SuggestInfoAreaIds = options.SuggestedInfoAreaIds;
            }

            return suggestParticipantsCommand.Execute();
        }

        public ParticipantSuggestions SuggestY2FromFI(SuggestY2FromFIOptions options)
        {
            var suggestParticipantsCommand = new SuggestY2FromFICommand(Services)
            {
                Uid = options.Uid,
                Query = options.Query,
            };

            if (options.SuggestedInfoAreaIds != null)
            {
                suggestParticipantsCommand.SuggestInfoAreaIds = options.SuggestedInfoAreaIds;
            }

            return suggestParticipantsCommand.Execute();

        }

        [ChannelMethod]
        public JsonString GetMissingRoleGroups(string id)
        {
            if (string.IsNullOrEmpty(id)) { 
                throw new ArgumentException("The id must not be null or empty.");
            }

            return new JsonString(ConfigurationSession.Configuration.GetWebConfigJson("BuyingCenter.MissingRoles." + id + ".Definition"));
        }
    }
}
