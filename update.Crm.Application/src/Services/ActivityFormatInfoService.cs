using System;
using System.Collections.Generic;
using System.Globalization;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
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
    /// The activity formats (public formats of type Mailing, see <see cref="ActivityFormatXmlHandler"/>) that the campaign
    /// designer writes and attaches to an activity's execution. Written: the members that the campaign management
    /// channel calls; the others refuse.
    /// </summary>
    [Export(typeof(IActivityFormatInfoService), Scope = "update/Session/CrmBase")]
    internal sealed class ActivityFormatInfoService : IActivityFormatInfoService, IInitAndDisposableService
    {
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

        /// <summary>The public activity format of that name; null when there is none.</summary>
        public IBusinessObject ReadFormat(string formatName)
        {
            if (string.IsNullOrEmpty(formatName))
            {
                throw new ArgumentException("An activity format name must be given.", "formatName");
            }
            return _services.Get<IFormatsService>().Read(FormatType.Mailing, formatName, update.Crm.Core.Contracts.FormatScope.FullFormat);
        }

        /// <summary>The contents of the format XML, which must be an activity format (type Mailing).</summary>
        public FormatContents<XmlFormatBody> ParseContents(string formatXml)
        {
            FormatContents<XmlFormatBody> contents = FormatTools.ParseFormatContents<XmlFormatBody>(_services, formatXml);
            if (contents.FormatType != FormatType.Mailing)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "An activity format is of type {0} ({1}), not {2}.", FormatType.Mailing, (int)FormatType.Mailing, contents.FormatType), "formatXml");
            }
            return contents;
        }

        /// <summary>
        /// The target (a stored format) takes the body of the source; its own record, header and version stay. The body is
        /// loaded from the raw XML, from which the source was parsed.
        /// </summary>
        public void ApplyFormatContents(FormatContents<XmlFormatBody> sourceContents, IFormatContents<XmlFormatBody> targetContents, string formatXml)
        {
            if (sourceContents == null)
            {
                throw new ArgumentNullException("sourceContents");
            }
            if (targetContents == null)
            {
                throw new ArgumentNullException("targetContents");
            }
            if (sourceContents.FormatType != targetContents.FormatType)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "A format of type {0} cannot take the contents of a format of type {1}.", targetContents.FormatType, sourceContents.FormatType), "sourceContents");
            }
            targetContents.Body.ReadXml(formatXml);
        }

        /// <summary>The owner (an activity, whose execution keeps the format's name) takes the format.</summary>
        public void AttachFormat(RecordUid activityUid, string formatOwnerAlias, RecordId formatRecordId)
        {
            var owner = activityUid.IsValid ? _services.GetInfoAreaService(activityUid.InfoAreaId) as IFormatOwner : null;
            if (owner == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "'{0}' is not a record that owns formats.", activityUid), "activityUid");
            }
            owner.TakeFormatOwnership(activityUid.RecordId, formatOwnerAlias, formatRecordId);
        }

        public bool AllChannelsAreProperlyConfigured(RecordUid activityUid) => throw NotWritten();
        public bool ActivityFormatExists(IBusinessObject execution) => throw NotWritten();
        public string[] GetActiveChannels(RecordUid activityUid) => throw NotWritten();
        public string GetDefaultActivityFormatName(RecordUid activityUid) => throw NotWritten();
        public string GetDefaultActivityDefaultValuesName(RecordUid activityUid) => throw NotWritten();
        public string GetDefaultActivityDefaultValuesMailingName(RecordUid activityUid) => throw NotWritten();
        public IBusinessObject GetDefaultValuesFormat(string formatName) => throw NotWritten();
        public IEnumerable<IBusinessObject> GetActivityExecutionsLinkedToFormat(IBusinessObject format) => throw NotWritten();
        public bool IsActivityFormat(IBusinessObject format) => throw NotWritten();
        public IBusinessObject LoadFormat(RecordUid formatUid) => throw NotWritten();

        private static NotSupportedException NotWritten()
        {
            return new NotSupportedException("This member of the activity format info service is not written yet.");
        }
    }
}
