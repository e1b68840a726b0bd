using System;
using System.Collections.Generic;
using System.Globalization;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using ApplicationType = update.Crm.Core.Contracts.ApplicationType;

namespace update.Crm.Services
{
    /// <summary>
    /// Builds the link of a record: the web application's page of the record ("crm/expand?uid=FI.x…", under the
    /// application's address when the property "HOST" holds it, as the web application adds), titled by the record's
    /// table caption. Every application type gets the web link.
    /// </summary>
    [Export(typeof(IUrlBuilderService), Scope = "update/Application")]
    internal sealed class UrlBuilderService : IUrlBuilderService
    {
        public IRecordUrl BuildUrl(IServiceLocator services, RecordUid uid, string tableCaptionName = null)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            var caption = string.IsNullOrEmpty(tableCaptionName) ? TableCaptionTools.Build(services, uid) : TableCaptionTools.Build(services, uid, tableCaptionName);
            return new RecordUrl { Uid = uid, Title = caption == null ? null : caption.Text, PrimaryKey = uid.RecordId.ToString() };
        }

        private sealed class RecordUrl : IRecordUrl
        {
            private readonly Dictionary<string, object> _properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

            public RecordUid Uid { get; set; }

            public string Title { get; set; }

            public string PrimaryKey { get; set; }

            public IDictionary<string, object> Properties
            {
                get { return _properties; }
            }

            public string Url
            {
                get { return UrlFor(ApplicationType.Web); }
            }

            public string UrlFor(ApplicationType applicationType)
            {
                object host;
                string path = string.Format(CultureInfo.InvariantCulture, "crm/expand?uid={0}.{1}", Uid.InfoAreaId, Uid.RecordId);
                return _properties.TryGetValue("HOST", out host) && host != null ? new Uri(new Uri(host.ToString()), path).ToString() : path;
            }
        }
    }
}
