/*
 * Keeps an in-memory phone book that maps normalized phone numbers to lists of PhonebookRecord
 * entries, shared through the runtime memory cache under one key. Init (or InitAsync on a
 * background thread) queries TN rows joined to CP, builds the table, caches it and subscribes to
 * post-new and post-update events for FI, PE, KP and CP so that changed business objects are
 * re-indexed. Search tries several spellings of a number against the table,
 * UpdateCacheWithNewSearch adds missing numbers from a filtered query, and PurgePhoneBookCache
 * evicts the oldest-stamped numbers. Writers lock the table's SyncRoot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib.Contracts;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Web.Base.Contracts.Caching;
using update.Web.Lib;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Web.Events
{
	[Export(typeof(IPhonebookMemoryCacheEventHandler), Scope = "update/Session")]
	public class PhonebookMemoryCacheEventHandler : IPhonebookMemoryCacheEventHandler, IDisposable
	{
    /// <summary>
    /// Numeric country code from the standard telephone profile with any leading '+' removed;
    /// Search combines it with _areaCode to build prefixed spellings of local numbers.
    /// </summary>
    private readonly int _countryCode;
		private readonly string _areaCode;
		/// <summary>
		/// Keys are normalized number strings and values are List&lt;PhonebookRecord&gt;;
		/// Initialized is true once this is not null.
		/// </summary>
		private Hashtable _hashtable;
		private readonly IEventHub _events;
		private readonly IRuntimeMemoryCache _cache;
		private readonly IServiceLocator _services;
		private readonly PhoneNumberTools _phoneTools;
		private const string TnKey = "RuntimeMemoryCache_TN_Hashtable";
		public PhonebookMemoryCacheEventHandler(IServiceLocator services)
		{
			_services = services;
			_events = update.Lib.Extensions.ServiceExtensions.Get<IEventHub>(_services);
			_cache = update.Lib.Extensions.ServiceExtensions.Get<IRuntimeMemoryCache>(_services);
			// Picks up a table that another instance already cached under TnKey, so this instance
			// can count as initialized without running its own query.
			_hashtable = _cache.Get<Hashtable>(TnKey);
      var countryCode = string.Empty;
      // When the profile is empty, the area and country codes keep their defaults and
      // PhoneNumberTools gets an empty country string.
      var telephoneProfile = update.Lib.Extensions.ServiceExtensions.Get<ISession>(_services).Telephone.GetStandardProfileXml();
      if (!string.IsNullOrEmpty(telephoneProfile))
      {
        var doc = new XmlDocument().LoadXmlEx(telephoneProfile);
        _areaCode = doc.ValueOf("FormatDefinition/PhoneProfile/Common/Location/AreaCode").ToStr();
        _countryCode = doc.ValueOf("FormatDefinition/PhoneProfile/Common/Location/CountryCode").ToStr().TrimStart('+').ToInt();
        // Only codes found in CountryCodes are passed to PhoneNumberTools; an unknown code leaves
        // the empty string.
        if (PhoneNumberTools.CountryCodes.ContainsKey(_countryCode))
        {
          countryCode = PhoneNumberTools.CountryCodes[_countryCode];
        }
      }
		  _phoneTools = new PhoneNumberTools(countryCode);
    }

		public void Init(IQueryCommand query, string phoneNumber="")
		{
			var book = GetPhoneBook(query, phoneNumber);
			// The table is built after the query returns and replaces the cached entry, with a
			// one-year expiry.
			_hashtable = new Hashtable();
			foreach (var item in book)
			{
				_hashtable[item.Key] = item.Value;
			}
      _cache.Add(TnKey, _hashtable, DateTimeOffset.Now.AddYears(1), null);

      _events.StartObserving<NewEventArgs>("/InfoAreas/FI/PostNew", OnNewObject);
      _events.StartObserving<UpdateEventArgs>("/InfoAreas/FI/PostUpdate", OnUpdateObject);

      _events.StartObserving<NewEventArgs>("/InfoAreas/PE/PostNew", OnNewObject);
      _events.StartObserving<UpdateEventArgs>("/InfoAreas/PE/PostUpdate", OnUpdateObject);

      _events.StartObserving<NewEventArgs>("/InfoAreas/KP/PostNew", OnNewObject);
      _events.StartObserving<UpdateEventArgs>("/InfoAreas/KP/PostUpdate", OnUpdateObject);

      _events.StartObserving<NewEventArgs>("/InfoAreas/CP/PostNew", OnNewObject);
      _events.StartObserving<UpdateEventArgs>("/InfoAreas/CP/PostUpdate", OnUpdateObject);
    }

    /// <summary>
    /// Reads row[0] as the TN record and row[1] as the joined CP record. The record id comes from
    /// TN fields 0/1 for FI, TN fields 2/3 for PE, or CP fields 4/5 for CP. Records that share a
    /// normalized number end up in the same list.
    /// </summary>
    private Dictionary<string, List<PhonebookRecord>> GetPhoneBook(IQueryCommand query, string phoneNumber)
    {
      var statement = query.Statement;
      statement.From("TN").As("TN").Plus("CP").As("CP");
      statement.Select(new QueryField("TN", 8));
      statement.Select(new QueryField("TN", 0));
      statement.Select(new QueryField("TN", 1));
      statement.Select(new QueryField("TN", 2));
      statement.Select(new QueryField("TN", 3));
      statement.Select(new QueryField("TN", 4006));
      statement.Select(new QueryField("TN", 5));
      statement.Select(new QueryField("CP", 4));
      statement.Select(new QueryField("CP", 5));
      if (!string.IsNullOrWhiteSpace(phoneNumber))
      {
        // Narrows the load to TN field 8 values that match phoneNumber with a case-insensitive
        // like comparison.
        query.Statement.Root.Filter = Filter.Compare(Filter.Field(8), ComparisonOperator.Ilike, Filter.Value(phoneNumber));
      }

      // Rows are appended in this order, so each number's list keeps the same ordering.
      statement.OrderDescendingBy("CP", 38);//sorting by fid38 descending
      var rs = query.Execute(_services);

      var book = new Dictionary<string, List<PhonebookRecord>>();

      foreach (var row in rs.Rows)
      {
        if (row[0] == null)
        {
          Log.Current.Write(LogFacilities.Default, LogLevel.Error, string.Format("{0}.Init: Unable to read the TN record.", GetType().Name));
          continue;
        }
        var infoAreaId = row[0].Get(4006);
        // LastUsed starts at load time, and PurgePhoneBookCache compares it.
        var item = new PhonebookRecord {InfoAreaId = infoAreaId, FieldId = row[0].Get(5).ToInt(), LastUsed = DateTime.Now };
        switch (infoAreaId)
        {
          case "FI":
            item.RecordId = RecordId.FromStatNoSeqNo(row[0].Get(0).ToInt(), row[0].Get(1).ToInt()).ToInt64();
            break;
          case "PE":
            item.RecordId = RecordId.FromStatNoSeqNo(row[0].Get(2).ToInt(), row[0].Get(3).ToInt()).ToInt64();
            break;
          case "CP":
            if (row[1] != null)
            {
              item.RecordId = RecordId.FromStatNoSeqNo(row[1].Get(4).ToInt(), row[1].Get(5).ToInt()).ToInt64();
            }
            //otherwise item.RecordId = 0, because CP record was removed
            break;
        }
        // This skips CP rows whose CP record is missing and any info area that no case handles,
        // such as KP, because both leave RecordId at 0.
        if (item.RecordId < 1)
        {
          Log.Current.Write(LogFacilities.Default, LogLevel.Error, string.Format("{0}.Init: Improper RecordId: {1}", GetType().Name, item.RecordId));
          continue;
        }

        var phone = row[0].Get(8);
        // GetTelephoneDetails normalizes the same way, so records loaded here and records added by
        // events share keys.
        var key = _phoneTools.Normalize(phone);
        if (book.ContainsKey(key))
        {
          book[key].Add(item);
        }
        else
        {
          book[key] = new List<PhonebookRecord> { item };
        }
      }
      return book;
    }

    /// <summary>
    /// Only numbers that are not already keys are inserted; an existing list is left as it is, even
    /// if the query found more records for it.
    /// </summary>
    public void UpdateCacheWithNewSearch(string phoneNumber)
    {
      if (string.IsNullOrWhiteSpace(phoneNumber)) return;

      var book = GetPhoneBook(new QueryCommand(), phoneNumber);

      foreach (var item in book)
      {
        // Locks the whole table, as every other writer does.
        lock (_hashtable.SyncRoot)
        {
          if (!_hashtable.ContainsKey(item.Key))
          {
            _hashtable[item.Key] = item.Value;
          }
        }
      }
    }

    /// <summary>
    /// Runs Init on a new thread and logs any exception as critical. The caller returns
    /// immediately, and Initialized becomes true once Init assigns the new table.
    /// </summary>
    public void InitAsync(IQueryCommand query, string phoneNumber = "")
		{
      var thread = new Thread(x=>
      {
        try
        {
          Init(query);
        }
        catch (Exception e)
        {
          Log.Current.Write(LogFacilities.Default, LogLevel.Critical, "Unable to cache the TN in memory", e);
        }
      });
      thread.Start();
		}

    /// <summary>
    /// Each pass scans every key and keeps the one whose records are all older than the best found
    /// so far, starting from now. For example, with A at 10:00 and B at 09:00, A becomes the
    /// candidate with 10:00, then B replaces it with 09:00, so B is removed. Passes repeat until
    /// Count is at most maxRecords.
    /// </summary>
    public void PurgePhoneBookCache(int maxRecords)
    {
      if (!Initialized || maxRecords <= 0) return;
      while (_hashtable.Count > maxRecords)
      {
        var phonebookClone = new ArrayList(_hashtable.Keys);
        var numberToDelete = "";
        var lastUsedValue = DateTime.Now;
        foreach (var key in phonebookClone)
        {
          var number = key.ToStr();
          var records = GetRecords(number);
          if (records == null) continue;
          if (records.Any(x=>x.LastUsed >= lastUsedValue)) continue;
          numberToDelete = number;
          lastUsedValue = records.First(x=>x.LastUsed < lastUsedValue).LastUsed;
        }
        // No key had all records older than now, so the loop stops instead of spinning.
        if (string.IsNullOrWhiteSpace(numberToDelete)) return;//do not delete anymore
        lock (_hashtable.SyncRoot)
        {
          _hashtable.Remove(numberToDelete);
        }
      }
    }

		/// <summary>
		/// Unsubscribes all eight handlers if Dispose never ran; Dispose suppresses this finalizer
		/// after doing the same.
		/// </summary>
		~PhonebookMemoryCacheEventHandler()
		{
			_events.StopObserving<NewEventArgs>("/InfoAreas/FI/PostNew", OnNewObject);
      _events.StopObserving<UpdateEventArgs>("/InfoAreas/FI/PostUpdate", OnUpdateObject);

      _events.StopObserving<NewEventArgs>("/InfoAreas/PE/PostNew", OnNewObject);
      _events.StopObserving<UpdateEventArgs>("/InfoAreas/PE/PostUpdate", OnUpdateObject);

      _events.StopObserving<NewEventArgs>("/InfoAreas/KP/PostNew", OnNewObject);
      _events.StopObserving<UpdateEventArgs>("/InfoAreas/KP/PostUpdate", OnUpdateObject);

      _events.StopObserving<NewEventArgs>("/InfoAreas/CP/PostNew", OnNewObject);
      _events.StopObserving<UpdateEventArgs>("/InfoAreas/CP/PostUpdate", OnUpdateObject);
    }

    public void Dispose()
    {
      if (_events == null) return;
      _events.StopObserving<NewEventArgs>("/InfoAreas/FI/PostNew", OnNewObject);
      _events.StopObserving<UpdateEventArgs>("/InfoAreas/FI/PostUpdate", OnUpdateObject);

      _events.StopObserving<NewEventArgs>("/InfoAreas/PE/PostNew", OnNewObject);
      _events.StopObserving<UpdateEventArgs>("/InfoAreas/PE/PostUpdate", OnUpdateObject);

      _events.StopObserving<NewEventArgs>("/InfoAreas/KP/PostNew", OnNewObject);
      _events.StopObserving<UpdateEventArgs>("/InfoAreas/KP/PostUpdate", OnUpdateObject);

      _events.StopObserving<NewEventArgs>("/InfoAreas/CP/PostNew", OnNewObject);
      _events.StopObserving<UpdateEventArgs>("/InfoAreas/CP/PostUpdate", OnUpdateObject);
      GC.SuppressFinalize(this);
    }

		public bool Initialized
		{
			get { return _hashtable!= null; }
		}

		/// <summary>
		/// Lookup order is international form, cleaned form, national form, then a local number
		/// prefixed with +country and area code. Next comes the international form with the area
		/// code stripped after the country code. Last, if the input starts with the country and
		/// area prefix, that prefix is trimmed and the search recurses. An empty list means no
		/// spelling matched.
		/// </summary>
		public List<PhonebookRecord> Search(string number)
		{
			var res = GetRecords(_phoneTools.ToInternational(number));
			if (res.Any()) return res;


			res = GetRecords(_phoneTools.Clean(number));
			if (res.Any()) return res;

			res = GetRecords(_phoneTools.ToNational(number));
			if (res.Any()) return res;

			if (!(number.StartsWith("+") || number.StartsWith("00")))
			{
				// With country 49 and area 89, the number "123456" is tried as the international
				// form of "+4989123456".
				res = GetRecords(_phoneTools.ToInternational(string.Format("+{0}{1}{2}", _countryCode, _areaCode, number)));
				if (res.Any()) return res;
			}

			// Turns, for example, "+4989123456" into "+49123456" for entries stored without the
			// area code.
			res = GetRecords(Regex.Replace(_phoneTools.ToInternational(number).ToStr(), string.Format(@"^\+{0}{1}", _countryCode, _areaCode), string.Format("+{0}", _countryCode)));
			if (res.Any()) return res;

			if (number.StartsWith(string.Format("+{0}{1}", _countryCode, _areaCode)))
			{
				return Search(number.TrimStart(string.Format("+{0}{1}", _countryCode, _areaCode)));
			}
			if (number.StartsWith(string.Format("00{0}{1}", _countryCode, _areaCode)))
			{
				return Search(number.TrimStart(string.Format("00{0}{1}", _countryCode, _areaCode)));
			}
			return new List<PhonebookRecord>();
		}

		/// <summary>
		/// Returns the stored list itself, not a copy, so Add and Remove change the table through
		/// it. A missing or empty number yields a new, unstored empty list.
		/// </summary>
		private List<PhonebookRecord> GetRecords(string number)
		{
			if (!string.IsNullOrEmpty(number) && _hashtable.ContainsKey(number))
			{
				return _hashtable[number] as List<PhonebookRecord>;
			}
			return new List<PhonebookRecord>();
		}

		/// <summary>
		/// Indexes the new object synchronously on the thread that raised the event.
		/// </summary>
		private void OnNewObject(object sender, NewEventArgs args)
		{
			if (!Initialized) return;
      Add(args.BusinessObject);
		}

    /// <summary>
    /// Re-indexes on a new thread: Remove and then Add, so a changed number moves to its new key.
    /// Failures are logged, not thrown.
    /// </summary>
    private void OnUpdateObject(object sender, UpdateEventArgs args)
    {
      if (!Initialized) return;
      var thread = new Thread(x =>
      {
        try
        {
          Remove(args.BusinessObject);
          Add(args.BusinessObject);
        }
        catch (Exception e)
        {
          Log.Current.Write(LogFacilities.Default, LogLevel.Critical, "Unable to update the cache", e);
        }
      });
      thread.Start();
    }

    /// <summary>
    /// Adds one record per phone field whose normalized value is non-empty; it does not check for
    /// an identical record already in the list.
    /// </summary>
    private void Add(IBusinessObject obj)
    {
      var details = GetTelephoneDetails(obj).Where(x => !string.IsNullOrEmpty(x.Value));
      foreach (var detail in details)
      {
        var item = new PhonebookRecord { FieldId = detail.Key, RecordId = obj.RecordId.ToInt64(), InfoAreaId = obj.InfoArea.InfoAreaId, LastUsed = DateTime.Now };
        lock (_hashtable.SyncRoot)
        {
          if (_hashtable.ContainsKey(detail.Value))
          {
            GetRecords(detail.Value).Add(item);
          }
          else
          {
            _hashtable[detail.Value] = new List<PhonebookRecord> { item };
          }  
        }
      }
    }

    /// <summary>
    /// Iterates over a copy of the keys so entries can be removed during the loop. It removes
    /// records that match the info area, record id and any of the object's phone field ids, then
    /// drops keys whose lists become empty.
    /// </summary>
    private void Remove(IBusinessObject bo)
    {
      foreach (string key in new ArrayList(_hashtable.Keys))
      {
        var list = GetRecords(key);
        foreach (var fieldId in GetTelephoneDetails(bo).Select(x => x.Key))
        {
          lock (_hashtable.SyncRoot)
          {
            list.RemoveAll(x => x.InfoAreaId == bo.InfoArea.InfoAreaId && x.RecordId == bo.RecordId.ToInt64() && x.FieldId == fieldId);
          }
        }
        if (!list.Any())
        {
          lock (_hashtable.SyncRoot)
          {
            _hashtable.Remove(key);
          }
        }
      }
    }

    /// <summary>
    /// Maps each field with schema TelephoneDetails to its normalized value; empty values are kept
    /// here, and Add filters them out.
    /// </summary>
    private Dictionary<int, string> GetTelephoneDetails(IBusinessObject bo)
    {
      var res = new Dictionary<int, string>();
      var schema = bo.InfoArea.Schema;
      foreach (var fieldId in bo.FieldIds)
      {
        if (schema[fieldId].TelephoneDetails == null) continue;
        var number = bo.Get(fieldId);
        var key = _phoneTools.Normalize(number);
        res.Add(fieldId, key);
      }
      return res;
    }

  }
}
