/*
 * Resolves a CRM record to a postal address and optional coordinates, and exposes the geolocation
 * settings. FindAddressFor collects candidates in a fixed order: the record itself, then its
 * linked company when its info area links to the company info area. Each candidate comes from
 * Read, which fetches only those address and coordinate fields that the info area's schema
 * actually has. The strategy then picks the first complete candidate, falling back to the first
 * with any address field. Settings are parsed from configuration on each access, with enum
 * defaults when a value is missing or unknown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Geolocation;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Lib.Contracts;
using update.Lib.Contracts.Geolocation;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// A record's address is read from its own fields Street, ZipCode, City, Country and its coordinates from Latitude
    /// and Longitude; when the record does not hold what the strategy asks for, from its company (FI). The settings
    /// are the web configuration values Geolocation.Provider, Geolocation.LicenseKey, Geolocation.LicenseMode and
    /// Geolocation.FindAddressStrategy. Init must run before any other member is used.
    /// </summary>
    [Export(typeof(IGeolocationService), Scope = "update/Session/CrmBase")]
    internal sealed class GeolocationService : IGeolocationService, IInitAndDisposableService
    {
        /// <summary>
        /// All four must be filled for an address to count as complete under StopOnAddressFields.
        /// </summary>
        private static readonly string[] AddressFields = { "Street", "ZipCode", "City", "Country" };
        private const string LatitudeField = "Latitude", LongitudeField = "Longitude", CompanyInfoAreaId = "FI";
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            if (_services != null)
            {
                throw new InvalidOperationException("The service has already been initialized.");
            }
            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        public GeolocationSettings Settings
        {
            get
            {
                // The configuration must also implement IWebConfigurationValueService, or the cast
                // throws.
                var configuration = (IWebConfigurationValueService)_services.Get<IConfigurationSession>().Configuration;
                return new GeolocationSettings
                {
                    Provider = configuration.GetWebConfigValue("Geolocation.Provider"),
                    LicenseKey = configuration.GetWebConfigValue("Geolocation.LicenseKey"),
                    LicenseMode = Parse(configuration.GetWebConfigValue("Geolocation.LicenseMode"), LicenseMode.None),
                    FindAddressStrategy = Parse(configuration.GetWebConfigValue("Geolocation.FindAddressStrategy"), FindAddressStrategy.StopOnAddressFields)
                };
            }
        }

        /// <summary>
        /// The address of the record, else of its company: with <see cref="FindAddressStrategy.StopOnAddress"/> the first
        /// that has coordinates, with <see cref="FindAddressStrategy.StopOnAddressFields"/> the first whose address
        /// fields are all filled; else the first with any address field. Null for <see cref="FindAddressStrategy.None"/>
        /// and when neither holds an address.
        /// </summary>
        public Address FindAddressFor(RecordUid uid, FindAddressStrategy strategy)
        {
            if (!uid.IsValid)
            {
                throw new ArgumentException("Failed to find the address! A valid record uid must be specified.", "uid");
            }
            // None returns before the record is read, so even a nonexistent uid yields null.
            if (strategy == FindAddressStrategy.None)
            {
                return null;
            }
            var addresses = new List<Address>();
            // The record is its own target, so Uid and ForUid of this address are equal.
            Address address = Read(uid, uid);
            if (address == null)
            {
                // Only a missing record itself is an error; a missing company is simply left out.
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to find the address! The record {0} does not exist.", uid), "uid");
            }
            addresses.Add(address);
            // A company is not searched for its own company, and info areas without a link to FI
            // contribute only their own address.
            if (uid.InfoAreaId != CompanyInfoAreaId && _services.GetInfoAreaService(uid.InfoAreaId).Schema.GetLinkedInfoArea(CompanyInfoAreaId) != null)
            {
                IBusinessObject company = new BusinessObject(_services, uid).GetLinkedBusinessObject(LinkTools.FormatLinkName(CompanyInfoAreaId));
                if (company != null)
                {
                    // ForUid stays the original record, so the company's address is reported for
                    // it.
                    addresses.Add(Read(company.Uid, uid));
                }
            }
            // StopOnAddress asks only for coordinates; every other strategy asks for all four
            // address fields.
            Func<Address, bool> complete = strategy == FindAddressStrategy.StopOnAddress
                ? (Func<Address, bool>)(a => a.Location.HasValue)
                : a => AddressFields.All(a.FieldValues.ContainsKey);
            // Example under StopOnAddressFields: a person with only City filled and a company with
            // all four fields yields the company. If the company also lacked a field, the person's
            // address would be returned, since it has one field. If neither has any field, the
            // result is null.
            return addresses.FirstOrDefault(complete) ?? addresses.FirstOrDefault(a => a.FieldValues.Count > 0);
        }

        /// <summary>
        /// The address fields (those filled) and coordinates of the record; null when it does not exist.
        /// </summary>
        private Address Read(RecordUid uid, RecordUid forUid)
        {
            IInfoAreaService infoArea = _services.GetInfoAreaService(uid.InfoAreaId);
            var fields = new Dictionary<string, int>();
            // Fields the schema lacks are left out silently, so the read below asks only for
            // existing field ids.
            foreach (string name in AddressFields.Concat(new[] { LatitudeField, LongitudeField }))
            {
                int fieldId;
                if (infoArea.Schema.TryGetFieldId(name, out fieldId))
                {
                    fields.Add(name, fieldId);
                }
            }
            IBusinessObject bo = infoArea.Read(uid.RecordId, fields.Values);
            if (bo == null)
            {
                return null;
            }
            // Empty values are dropped, so FieldValues holds only filled address fields, and its
            // count drives the fallback in FindAddressFor.
            var values = AddressFields.Where(name => fields.ContainsKey(name) && !string.IsNullOrEmpty(bo.Get(fields[name])))
                .ToDictionary(name => name, name => bo.Get(fields[name]));
            // A missing coordinate field reads as 0.
            double latitude = fields.ContainsKey(LatitudeField) ? bo.GetDouble(fields[LatitudeField]) : 0;
            double longitude = fields.ContainsKey(LongitudeField) ? bo.GetDouble(fields[LongitudeField]) : 0;
            string street = Value(values, "Street"), zipCity = string.Join(" ", new[] { Value(values, "ZipCode"), Value(values, "City") }.Where(v => v.Length > 0));
            return new Address
            {
                Uid = uid,
                ForUid = forUid,
                Title = infoArea.ReadReferenceString(uid.RecordId),
                Location = latitude != 0 || longitude != 0 ? new Location(latitude, longitude) : (Location?)null,
                FieldValues = values,
                QueryString = string.Join(", ", new[] { street, zipCity, Value(values, "Country") }.Where(v => v.Length > 0))
            };
        }

        /// <summary>
        /// Absent keys read as empty, so the joins above can filter them out by length.
        /// </summary>
        private static string Value(IDictionary<string, string> values, string name)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : string.Empty;
        }

        private static T Parse<T>(string value, T defaultValue) where T : struct
        {
            T result;
            return Enum.TryParse(value, true, out result) ? result : defaultValue;
        }
    }
}
