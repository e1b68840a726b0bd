using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.CampaignManagement;
using update.Crm.Contracts.CampaignManagement.CampaignDesigner;
using update.Crm.Contracts.CampaignManagement.Lyris;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Formats;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Formats;
using update.Crm.InfoAreaServices;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// The activity format of an activity (AK) or of its execution (AD): the public mailing format (FT, type Mailing)
    /// that the execution names in its field ActivityFormat (the activity's and execution's IFormatOwner, alias
    /// "Mailing"). Its body lists the delivery channels:
    /// <c>&lt;Mailing&gt;&lt;Channels&gt;&lt;Channel name="Letter" active="true"&gt;&lt;Document&gt;A1-3&lt;/Document&gt;&lt;ExpandField infoAreaId="FI" fieldId="8" /&gt;&lt;/Channel&gt;&lt;Channel name="Email" order="1"&gt;…&lt;/Channel&gt;&lt;/Channels&gt;&lt;/Mailing&gt;</c>.
    /// A channel with an order is a variable channel (chosen by the target-group member's preference, in that order), the
    /// others are fixed. A channel is ready when the format holds a value at each XPath that the channel requires (the
    /// execution's documents: Letter and FaxOut a document, Email a subject and a body, SMS a body); its ExpandField
    /// elements name the CRM fields that a target-group member must hold to be addressed through it.
    /// </summary>
    [Export(typeof(IActivityFormatXmlHandler), Scope = "update/Session/CrmBase")]
    internal sealed class ActivityFormatXmlHandler : IActivityFormatXmlHandler, IInitAndDisposableService
    {
        /// <summary>The channels that an activity format may name.</summary>
        internal static readonly string[] Channels = { "Letter", "Email", "SMS", "FaxOut" };

        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            _services = services;
        }

        public void Dispose()
        {
        }

        private static string[] RequiredElements(string channel)
        {
            switch (channel)
            {
                case "Letter":
                case "FaxOut":
                    return new[] { "Document" };
                case "Email":
                    return new[] { "Subject", "Body" };
                case "SMS":
                    return new[] { "Body" };
                default:
                    return null;
            }
        }

        private static string ChannelPath(string channel)
        {
            return string.Format(CultureInfo.InvariantCulture, "Mailing/Channels/Channel[@name='{0}']", channel);
        }

        private static IEnumerable<string> RequiredPaths(string channel)
        {
            return RequiredElements(channel).Select(element => ChannelPath(channel) + "/" + element);
        }

        public string[] AllRequiredPaths
        {
            get { return Channels.SelectMany(RequiredPaths).ToArray(); }
        }

        /// <summary>The format of the activity (AK) or execution (AD) record; null when it names none.</summary>
        internal IFormatContents<XmlFormatBody> FormatContentsOf(RecordUid ownerUid, string infoAreaId)
        {
            if (!ownerUid.IsValid || ownerUid.InfoAreaId != infoAreaId)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "A valid {0} record uid must be given, not '{1}'.", infoAreaId, ownerUid), "ownerUid");
            }
            var area = _services.GetInfoAreaService(infoAreaId);
            if (!area.Exists(ownerUid.RecordId))
            {
                throw new RecordNotFoundException(ownerUid);
            }
            Format format = ((IFormatOwner)area).LoadOwnedFormat(ownerUid.RecordId, ActivitiesService.FormatAliasMailing);
            return format == null ? null : _services.Get<IFormatsService>().ReadContents<XmlFormatBody>(format.Uid.RecordId);
        }

        public IFormatContents<XmlFormatBody> GetFormatContents(RecordUid activityUid)
        {
            return FormatContentsOf(activityUid, "AK");
        }

        /// <summary>The format's root element (FormatDefinition), against which the channel XPaths are evaluated.</summary>
        private static XmlNode Root(IFormatContents<XmlFormatBody> contents)
        {
            XmlNode body = contents == null ? null : contents.Body.XmlNode;
            return body == null ? null : body.OwnerDocument.DocumentElement;
        }

        private static bool HoldsValue(XmlNode root, string path)
        {
            XmlNode node = root.SelectSingleNode(path);
            return node != null && node.InnerText.Trim().Length > 0;
        }

        private static ActivityFormatChannelStatus ChannelStatus(IFormatContents<XmlFormatBody> contents)
        {
            var fixedChannels = new List<ActivityFormatFixedChannelStatus>();
            var varChannels = new List<ActivityFormatVarChannelStatus>();
            XmlNode root = Root(contents);
            if (root != null)
            {
                foreach (XmlElement channel in root.SelectNodes("Mailing/Channels/Channel").OfType<XmlElement>())
                {
                    string name = channel.GetAttribute("name");
                    bool active = channel.GetAttribute("active") == "true";
                    // a channel that the CRM does not deliver through is never ready
                    bool ready = RequiredElements(name) != null && RequiredPaths(name).All(path => HoldsValue(root, path));
                    if (channel.HasAttribute("order"))
                    {
                        varChannels.Add(new ActivityFormatVarChannelStatus { Name = name, Active = active, Ready = ready, Order = XmlConvert.ToInt32(channel.GetAttribute("order")) });
                    }
                    else
                    {
                        fixedChannels.Add(new ActivityFormatFixedChannelStatus { Name = name, Active = active, Ready = ready });
                    }
                }
            }
            return new ActivityFormatChannelStatus { FixedChannels = fixedChannels, VarChannels = varChannels.OrderBy(c => c.Order).ToList() };
        }

        public ActivityFormatChannelStatus GetFormatChannelStatus(RecordUid activityUid)
        {
            return ChannelStatus(GetFormatContents(activityUid));
        }

        /// <summary>
        /// The XPaths that the activity's format must hold for its active channels; an activity with no format yet must
        /// hold those of every channel, whichever will be active.
        /// </summary>
        public FormatMandatoryXPathsDefinition GetFormatMandatoryXPathsDefinition(RecordUid activityUid)
        {
            IFormatContents<XmlFormatBody> contents = GetFormatContents(activityUid);
            if (contents == null)
            {
                return new FormatMandatoryXPathsDefinition { Paths = AllRequiredPaths };
            }
            ActivityFormatChannelStatus status = ChannelStatus(contents);
            return new FormatMandatoryXPathsDefinition
            {
                Paths = status.FixedChannels.Cast<ActivityFormatBaseChannelStatus>().Concat(status.VarChannels)
                    .Where(c => c.Active && RequiredElements(c.Name) != null).SelectMany(c => RequiredPaths(c.Name)).ToArray()
            };
        }

        /// <summary>The CRM fields that the execution's format names for the channel (none when the format lacks it).</summary>
        public FormatChannelMandatoryExpandFieldsDefinition GetFormatChannelMandatoryExpandFieldsDefinition(string channel, RecordUid activityExecutionUid)
        {
            if (!Channels.Contains(channel))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "'{0}' is not a channel of activity formats ({1}).", channel, string.Join(", ", Channels)), "channel");
            }
            XmlNode root = Root(FormatContentsOf(activityExecutionUid, "AD"));
            XmlNode element = root == null ? null : root.SelectSingleNode(ChannelPath(channel));
            return new FormatChannelMandatoryExpandFieldsDefinition
            {
                Channel = channel,
                Fields = element == null ? new CrmDataModelField[0] : element.SelectNodes("ExpandField").OfType<XmlElement>()
                    .Select(field => new CrmDataModelField { InfoAreaId = field.GetAttribute("infoAreaId"), FieldId = XmlConvert.ToInt32(field.GetAttribute("fieldId")) }).ToArray()
            };
        }

        public ActivityFormatEmailChannelStatus GetActivityFormatEmailChannelStatus(IFormatContents<XmlFormatBody> formatContents)
        {
            throw new NotSupportedException("The e-mail channel's Lyris state of activity formats is not written yet.");
        }
    }
}
