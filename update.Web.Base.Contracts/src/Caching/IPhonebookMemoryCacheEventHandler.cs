/*
 * Describes a disposable phone-number lookup cache of PhonebookRecord entries, loaded from a query
 * by Init or InitAsync, with search, refresh and purge operations and an Initialized flag.
 */
using System;
using System.Collections.Generic;
using update.Crm.Contracts.Data;

namespace update.Web.Base.Contracts.Caching
{
    public interface IPhonebookMemoryCacheEventHandler : IDisposable
    {
        void Init(IQueryCommand query, string phoneNumber = "");
        void InitAsync(IQueryCommand query, string phoneNumber = "");
        bool Initialized { get; }
        List<PhonebookRecord> Search(string phonenumber);
        void UpdateCacheWithNewSearch(string phoneNumber);
        void PurgePhoneBookCache(int maxRecords);
    }
}
