/*
 * Keeps a per-user list of recently used record ids, stored as JSON in user settings with the
 * newest first. UseRecord loads the list, moves the given id to the front, trims the list and
 * saves it back. Get loads the list, can narrow it to chosen info areas, pages it and turns the
 * page into search result records. Both paths go through GetUids and Truncate, which drop invalid
 * ids, ids whose records no longer exist and entries beyond the configured maximum.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;
using update.Lib.Collections;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;
using update.Mobile.Models;
using update.Mobile.Models.Search;
using update.Crm.Extensions;

namespace update.Mobile.Services
{
    [Export(typeof(IRecentlyUsedService), Scope = "update/Session/CrmBase")]
    internal class RecentlyUsedService : IRecentlyUsedService
    {
        /// <summary>
        /// Fallback cap used when History.MaxEntries is missing or not positive.
        /// </summary>
        private const int DefaultMaxEntries = 100;

        private readonly IServiceLocator _services;

        public RecentlyUsedService([NotNull]IServiceLocator services)
        {
            if (services == null) { throw new ArgumentNullException("services"); }
            _services = services;
        }

        public RecentlyUsed Get(RecentlyUsedRecordsOptions options)
        {
            // With null options, every stored id is used, unfiltered and unpaged.
            IList<RecordUid> uids = GetUids(options?.InfoAreaFilterJson);
            bool moreExist = false;
            if (options != null)
            {
                int pageSize = options.PageSize;
                if (pageSize <= 0)
                {
                    pageSize = _services.Get<IConfigurationSession>().Configuration.GetWebConfigValue("Search.MaxResultsMobile", 5);
                }
                // Page numbers start at 1, and anything not positive counts as the first page;
                // Page 3 with pageSize 5 skips 10 ids, and more exist only if 15 is less than the
                // total.
                int skipRows = options.Page <= 0 ? 0 : ((options.Page - 1) * pageSize);
                moreExist = (skipRows + pageSize) < uids.Count;
                uids = uids.Skip(skipRows).Take(pageSize).ToList();
            }
            var result = _services.Get<ISearchService>().CreateResult(uids, ConstructSearchResultOptions(uids));
            if (moreExist)
            {
                // Page 0 and page 1 both show the first page, so the next page is at least 2.
                var moreOptions = new RecentlyUsedRecordsOptions(options) { Page = Math.Max(2, options.Page + 1) };
                result.Records.MoreAction = moreOptions.ToAction("recentlyused/morerecords");
            }
            return new RecentlyUsed() { Records = result.Records };
        }

        public void UseRecord(RecordUid uid)
        {
            if (!uid.IsValid)
            {
                return;
            }
            IList<RecordUid> uids = GetUids(null);
            // Removing before inserting keeps each id at most once, so reusing a record just moves
            // it to the front.
            uids.Remove(uid);
            uids.Insert(0, uid);
            // Trimming after the insert drops the oldest entries at the end, not the id just used.
            Truncate(uids);
            IUserSettingsService service = _services.Get<IUserSettingsService>();
            string json = new JsonSerializer().Serialize(uids);
            service.Save("Mobile/RecentlyUsed/Records", json);
        }

        private IList<RecordUid> GetUids(string infoAreaFilterJson)
        {
            string json = _services.Get<IUserSettingsService>().Load("Mobile/RecentlyUsed/Records");
            if (string.IsNullOrEmpty(json))
            {
                return new List<RecordUid>();
            }
            IList<RecordUid> uids = new JsonDeserializer().Deserialize<List<RecordUid>>(json);
            // Invalid ids read from settings are dropped here and stay stored until UseRecord
            // saves the cleaned list.
            if (uids.Any(uid => !uid.IsValid))
            {
                uids = uids.Where(u => u.IsValid).ToList();
            }
            // Filter JSON that is empty, is not JSON or has no Filter entries leaves the list
            // unfiltered.
            if (!string.IsNullOrEmpty(infoAreaFilterJson) && JsonConvert.IsJson(infoAreaFilterJson))
            {
                var deserializer = new JsonDeserializer();
                var infoAreaFilter = deserializer.Deserialize<InfoAreaFilter>(infoAreaFilterJson);
                if (infoAreaFilter != null && infoAreaFilter.Filter != null && infoAreaFilter.Filter.Length > 0)
                {
                    uids = uids.Where(u => infoAreaFilter.Filter.Contains(u.InfoAreaId)).ToList();
                }
            }
            // Truncation runs on the filtered list, so the existence checks and the cap apply only
            // to ids in the chosen info areas.
            Truncate(uids);
            return uids;
        }

        /// <summary>
        /// Target type for the filter JSON; its Filter array holds the info area ids to keep.
        /// </summary>
        [SuppressMessage("Microsoft.Performance","CA1812:AvoidUninstantiatedInternalClasses")]
        private class InfoAreaFilter
        {
            public string[] Filter { get; set; }
        }

        private void Truncate(IList<RecordUid> uids)
        {
            int maxEntries = _services.Get<IConfigurationSession>().Configuration.GetWebConfigValue("History.MaxEntries", DefaultMaxEntries);
            if (maxEntries <= 0)
            {
                maxEntries = DefaultMaxEntries;
            }
            // Each id costs one existence lookup, and ids of deleted records drop out here.
            uids.RemoveWhere(uid => !(new BusinessObject(uid).Exists()));
            // Removing from the end keeps the newest entries; with 120 ids and a maximum of 100,
            // the last 20 go.
            while (uids.Count > maxEntries)
            {
                uids.RemoveAt(uids.Count - 1);
            }
        }

        private static IDictionary<string, SearchResultOptions> ConstructSearchResultOptions(IEnumerable<RecordUid> uids)
        {
            // Builds one options entry per distinct info area and names its field group after the
            // area plus .RecentlyUsed, so ids in areas A, A and B give two entries; null input
            // returns null.
            return uids?.Select(uid => uid.InfoAreaId).Distinct().ToDictionary(infoAreaId => infoAreaId, infoAreaId => new SearchResultOptions() { FieldGroupName = infoAreaId + ".RecentlyUsed" });
        }
    }
}
