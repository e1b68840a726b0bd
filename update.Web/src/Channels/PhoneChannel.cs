namespace update.Web.Channels
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Globalization;
  using update.Crm.BusinessObjects;
  using update.Crm.Configuration;
  using update.Crm.InfoAreaServices;
  using update.Lib.Extensions;
  using update.Configuration;
  using update.Configuration.Contracts;
  using update.Configuration.Extensions;
  using update.Crm;
  using update.Crm.Contracts;
  using update.Crm.Contracts.BusinessObjects;
  using update.Crm.Contracts.Collections;
  using update.Crm.Contracts.Data;
  using update.Crm.Contracts.InfoAreaServices;
  using update.Crm.Contracts.Schema;
  using update.Crm.Contracts.Services.DataContracts;
  using update.Crm.Contracts.Services;
  using update.Crm.Contracts.Views;
  using update.Crm.Data;
  using update.Crm.Extensions;
  using update.Web.Base.Contracts.Caching;
  using update.Web.Base.Contracts.Channels;
  using update.Web.Channels.Feeds;
  using update.Web.Extensions;

  /// <summary>
  /// Represents the phone channel.
  /// </summary>
  [Channel]
  public sealed class PhoneChannel : Channel
  {
    /// <summary>
    /// Gets the results of looking up a phone number.
    /// </summary>
    /// <param name="writer">The target to where the results will be written.</param>
    /// <param name="options">How the results should be returned.</param>
    [ChannelMethod]
    public void Get(IChannelWriter writer, BuildQueryOptions options)
    {
      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      if (options.MaxRows < 0)
      {
        options.MaxRows = Convert.ToInt32(this.Configuration["Search.PhoneEmailMaxResults"]);
      }

      ListView lookupResults = this.Services.Get<IPhoneService>().CreateView(options);

      FieldControlType fieldControlType = options.FieldControlType;
      FieldControl mainFieldControl = FieldGroupTools.TryGetFieldControl(this.ConfigurationSession, fieldControlType, "EmailPhone");

      if (mainFieldControl != null && lookupResults.ResultSet != null)
      {
        List<FieldPanel> mainPanels = mainFieldControl.Panels.ToList();
        IEnumerable<string> listOfInfoAreaIdsInResultSet = lookupResults.ResultSet.Columns.Select(x => x.InfoAreaId);

        foreach (string infoAreaId in listOfInfoAreaIdsInResultSet)
        {
          string infoAreaFieldControlId = infoAreaId + ".EmailPhone";

          FieldControl infoAreaFieldControl = FieldGroupTools.TryGetFieldControl(this.ConfigurationSession, fieldControlType, infoAreaFieldControlId);

          if (infoAreaFieldControl != null && infoAreaFieldControl.Panels != null)
          {
            mainPanels.AddRange(infoAreaFieldControl.Panels);
          }
        }

        mainFieldControl.Panels = mainPanels.ToArray();
        lookupResults.FieldControl = mainFieldControl;
      }

      ListFeed listFeed = new ListFeed(this.Services, lookupResults);
      listFeed.Feed(writer);
    }

    /// <summary>
    /// Searches for a phone number.
    /// </summary>
    /// <returns>Returns the matching records.</returns>
    /// <param name="phoneNumber">The phone number to search for.</param>
    [ChannelMethod]
    public PhoneSearchResults Search(string phoneNumber)
    {
      int phoneBookCacheSetting = this.Configuration.GetWebConfigValue("Phone.PhoneBook.CacheSetting", -1);
      int phoneBookMaxRecords = this.Configuration.GetWebConfigValue("Phone.PhoneBook.CacheMaxRecord", 3000);

      if (phoneBookCacheSetting > -1)
      {
        IPhonebookMemoryCacheEventHandler phoneBookCache = this.Services.Get<IPhonebookMemoryCacheEventHandler>();

        if (!phoneBookCache.Initialized)
        {
          lock (phoneBookCache)
          {
            if (!phoneBookCache.Initialized)
            {
              QueryCommand queryCommand = new QueryCommand();
              queryCommand.MaxRows = phoneBookMaxRecords;

              if (phoneBookCacheSetting == 0)
              {
                phoneBookCache.InitAsync(queryCommand, phoneNumber);
              }
              else
              {
                phoneBookCache.InitAsync(queryCommand, string.Empty);
              }
            }
          }
        }

        if (phoneBookCache.Initialized)
        {
          List<PhonebookRecord> results = phoneBookCache.Search(phoneNumber);

          if (!results.Any())
          {
            lock (phoneBookCache)
            {
              phoneBookCache.UpdateCacheWithNewSearch(phoneNumber);
              phoneBookCache.PurgePhoneBookCache(phoneBookMaxRecords);
            }
          }

          results = phoneBookCache.Search(phoneNumber);

          if (results.Any())
          {
            IEnumerable<RecordUid> uids = results.DistinctBy(x => string.Format("{0}_{1}", x.InfoAreaId, x.RecordId)).Select(x => new RecordUid() { RecordId = RecordId.FromInt64(x.RecordId), InfoAreaId = x.InfoAreaId == "CP" ? "KP" : x.InfoAreaId });
            return new PhoneSearchResults() { SimilarHits = false, Uids = uids.ToArray() };
          }
        }
      }

      return this.Services.Get<IPhoneService>().SearchRecords(phoneNumber);
    }

    /// <summary>
    /// Gets the phone profile.
    /// </summary>
    /// <param name="writer">The target to where the results will be written.</param>
    [ChannelMethod]
    public void GetPhoneProfile(IChannelWriter writer)
    {
      IPhoneService phoneService = this.Services.Get<IPhoneService>();
      writer.Write("xml", phoneService.GetDefaultPhoneProfileXml());
    }

    /// <summary>
    /// Gets the phone settings.
    /// </summary>
    /// <param name="writer">The target to where the results will be written.</param>
    [ChannelMethod]
    public void GetPhoneSettings(IChannelWriter writer)
    {
      IPhoneService phoneService = this.Services.Get<IPhoneService>();

      writer.WriteElementStart("phoneSettings");
      writer.Write("profileXml", phoneService.GetDefaultPhoneProfileXml());
      writer.Write("isSupported", phoneService.IsSupported);
      writer.Write("isEnabled", phoneService.IsEnabled);
      writer.Write("IsMultisessionEnabled", phoneService.IsMultisessionEnabled);
      writer.WriteElementEnd();
    }

    /// <summary>
    /// Sets the phone track record.
    /// </summary>
    /// <param name="writer">The target to where the results will be written.</param>
    [ChannelMethod]
    public void SetPhoneTrackRecord(IChannelWriter writer)
    {
      bool success = this.Services.Get<IPhoneService>().SetPhoneTrackRecord();
      writer.Write("success", success);
    }

    /// <summary>
    /// Gets the telephone numbers.
    /// </summary>
    /// <param name="writer">The target to where the results will be written.</param>
    /// <param name="uid">The record uid.</param>
    /// <param name="options">The options.</param>
    [ChannelMethod]
    public void GetTelephoneNumbers(IChannelWriter writer, RecordUid uid, GetTelephoneNumbersOptions options)
    {
      IEnumerable<TelephoneNumbersCollection> telephoneNumbersCollection = this.Services.Get<IPhoneService>().GetTelephoneNumbers(uid, options);

      writer.WriteElementStart("telephoneNumbers");
      foreach (TelephoneNumbersCollection teleNumberCollection in telephoneNumbersCollection)
      {
        teleNumberCollection.Feed(writer, teleNumberCollection.Uid.InfoAreaId);
      }

      writer.WriteElementEnd();
    }

    /// <summary>
    /// Gets the number prefixes of a collection/telephone.
    /// </summary>
    /// <param name="uid">The record uid.</param>
    /// <param name="fieldId">The field id that must be a telephone field.</param>
    /// <param name="links">Links that may be used when working with non existing records.</param>
    /// <returns>The number prefixes that were found.</returns>
    [ChannelMethod]
    public TelephoneNumberPrefixes GetNumberPrefixes(RecordUid uid, int fieldId, RecordUid[] links)
    {
      IFieldSchema field;
      if (!this.Services.Get<ICrmBaseSession>().DatabaseSchema[uid.InfoAreaId].TryGetField(fieldId, out field))
      {
        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "FieldId {0} does not exsist in InfoArea {1}.", fieldId, uid.InfoAreaId));
      }

      TelephoneFieldSchemaDetails telDetails = field.TelephoneDetails;
      if (telDetails == null)
      {
        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Field {0} in InfoArea {1} is not a telephone field.", fieldId, uid.InfoAreaId));
      }

      IBusinessObject businessObject = null;
      string prefixInfoAreaId = field.TelephoneDetails.PrefixInfoAreaId;
      var numberPrefixes = new TelephoneNumberPrefixes() { AreaCode = string.Empty, CountryCode = string.Empty };
      int[] prefixFieldIds = new[] { field.TelephoneDetails.CountryCodeFieldId, field.TelephoneDetails.AreaCodeFieldId }.Where(id => id >= 0).ToArray();

      if (!prefixFieldIds.Any())
      {
        return numberPrefixes;
      }

      if (uid.IsNew)
      {
        if (uid.InfoAreaId != prefixInfoAreaId)
        {
          RecordUid linkUid = links.FirstOrDefault(l => l.InfoAreaId == prefixInfoAreaId);

          if (linkUid.IsValid)
          {
            businessObject = new BusinessObject(this.Services, linkUid);
          }
        }
      }
      else if (prefixInfoAreaId == uid.InfoAreaId)
      {
        businessObject = new BusinessObject(this.Services, uid);
      }
      else
      {
        businessObject = InfoAreaTools.FindLinkedVia(this.Services, uid, uid.InfoAreaId, new FindRelatedOptions() { InfoAreaId = prefixInfoAreaId, OutputFields = new OutputFieldsCollection { prefixFieldIds }, MaxRows = 1, SkipRows = 0, CatalogValueEncoding = CatalogValueEncoding.Array }).FirstOrDefault();
      }

      if (businessObject == null)
      {
        return numberPrefixes;
      }

      businessObject.Read(prefixFieldIds);

      if (telDetails.CountryCodeFieldId >= 0)
      {
        numberPrefixes.CountryCode = businessObject.Get(telDetails.CountryCodeFieldId);
      }

      if (telDetails.AreaCodeFieldId >= 0)
      {
        numberPrefixes.AreaCode = businessObject.Get(telDetails.AreaCodeFieldId);
      }

      return numberPrefixes;
    }

    /// <summary>
    /// Represents a telephone number's prefixes, country code and area code.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class TelephoneNumberPrefixes
    {
      /// <summary>
      /// The country code prefix.
      /// </summary>
      public string CountryCode;

      /// <summary>
      /// The area code prefix.
      /// </summary>
      public string AreaCode;
    }
  }
}
