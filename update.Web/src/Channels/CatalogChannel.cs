namespace update.Web.Channels
{
  using System;
  using System.Linq;
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using System.CodeDom.Compiler;
  using update.Lib;
  using update.Lib.Contracts;
  using update.Lib.Contracts.Services;
  using update.Lib.Logging;
  using update.Lib.Extensions;
  using update.Web.Base.Contracts.Channels;
  using update.Web.Base.Contracts.Caching;
  using update.Web.Base.Channels;
  using update.Web.Extensions;
  using update.Crm.Contracts;
  using update.Crm.Contracts.Schema;
  using update.Crm.Extensions;
  using update.Crm.Contracts.Services;
  using update.Crm.Contracts.Catalogs;
  using update.Crm.Core;
  using update.Crm.Core.Contracts;
  using LanguageText = update.Crm.Contracts.Services.LanguageText;

  [Channel]
  public class CatalogChannel : Channel
  {
    [ChannelMethod]
    [CacheOutput(ServerTimeSpan = 3600, ClientTimeSpan = 3600, Private = true, MustRevalidate = true)]
    public void GetCatalogs(IChannelWriter writer, GetCatalogRequest[] requests)
    {
      if (requests == null)
      {
        throw new ArgumentNullException("requests");
      }

      writer.WriteArrayStart("catalogs");
      var catalogsService = this.Services.Get<ICatalogsService>();

      foreach (var request in requests)
      {
        ICatalogValueCollection catalogValues;

        if (request.FieldId >= 0 && !string.IsNullOrEmpty(request.InfoAreaId))
        {
          var fieldUid = FieldUid.From(request.InfoAreaId, request.FieldId);

          if (!request.IsFixed && request.FetchAllChildCatalogValues)
          {
            var catalog = catalogsService.GetCatalog(fieldUid);
            PopulateAllChildValues(writer, catalogsService, catalog);
            continue;
          }

          if (!request.IsFixed && request.ParentCode >= 0)
          {
            catalogValues = catalogsService.GetValues(fieldUid, request.ParentCode);
          }
          else
          {
            catalogValues = catalogsService.GetValues(fieldUid);
          }
        }
        else
        {
          if (!request.IsFixed && request.FetchAllChildCatalogValues)
          {
            var childCatalog = catalogsService.GetCatalog(CatalogUid.Variable(request.CatalogNo));
            PopulateAllChildValues(writer, catalogsService, childCatalog);
            continue;
          }

          if (!request.IsFixed && request.ParentCode >= 0)
          {
            catalogValues = catalogsService.GetValues(CatalogUid.Variable(request.CatalogNo), request.ParentCode);
          }
          else
          {
            catalogValues = catalogsService.GetValues(CatalogUid.From(request.CatalogNo, request.IsFixed));
          }
        }

        if (catalogValues != null)
        {
          catalogValues.Catalog.Feed(writer, catalogValues, request.ParentCode);
        }
      }

      writer.WriteArrayEnd();
    }

    private static void PopulateAllChildValues(IChannelWriter writer, ICatalogsService catalogs, ICatalog childCatalog)
    {
      var parentCatalog = catalogs.GetCatalog(CatalogUid.Variable(childCatalog.ParentCatalogNo));

      foreach (var parentCode in Enumerable.Repeat(0, 1).Concat(catalogs.GetValues(CatalogUid.Variable(parentCatalog.CatalogNo)).Select(x => x.Code)))
      {
        ICatalogValueCollection childValues = catalogs.GetValues(CatalogUid.Variable(childCatalog.CatalogNo), parentCode);
        if (childValues != null)
        {
          childValues.Catalog.Feed(writer, childValues, parentCode);
        }
      }
    }

    [ChannelMethod]
    [InvalidateCacheOutput(MethodName = "GetCatalogs", ChannelType = typeof(CatalogChannel))]
    public void AddValue(IChannelWriter writer, AddValueOptions options)
    {
      try
      {
        var catalogsService = this.Services.Get<ICatalogsService>();

        string parentCatalogValueCode = null;
        if (options.ParentCode > -1)
        {
          parentCatalogValueCode = "#" + options.ParentCode;
        }

        var newCatalogValue = new NewCatalogValue
        {
          BaseLanguageText = options.BaseLanguageText,
          ParentCatalogValue = parentCatalogValueCode,
          LanguageTexts = options.LanguageTexts
        };

        ICatalogValue value = catalogsService.AddValue(options.Field, newCatalogValue);

        if (value != null)
        {
          value.Feed(writer, options.Field);
        }
      }
      catch (Exception ex)
      {
        if (ex.IsCorruptingState())
        {
          throw;
        }
        
        Log.Current.Error(LogFacilities.Default, "Failed to create new catalog value", ex);
      }
    }

    private static MaintenanceCatalogEntryLanguage[] GetMaintenanceLanguages(IEnumerable<MaintenanceLanguage> languages)
    {
      var retval = from l in languages
                   select
                     new MaintenanceCatalogEntryLanguage
                     {
                       CatalogLanguage = l.CatalogLanguage,
                       Locked = l.Locked,
                       AccessRights = l.AccessRights,
                       CatalogCode = l.CatalogCode,
                       ExternalKey = l.ExternalKey,
                       SortNumber = l.SortNumber,
                       Description = l.Description,
                       ValidFrom = l.ValidFrom,
                       ValidUntil = l.ValidUntil,
                       Text = l.Text
                     }
      ;

      return retval.ToArray();
    }

    [ChannelMethod, SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "writer"), InvalidateCacheOutput(MethodName = "GetCatalogs", ChannelType = typeof(CatalogChannel))]
    public void AddMaintenanceValue(IChannelWriter writer, AddMaintenanceValueOptions options)
    {
      var services = this.Services;
      var catalogsService = services.Get<ICatalogsService>();

      var req = new AddNewCatalogEntryRequest
      {
        CatalogNo = options.CatalogNo,
        ParentCatalogCode = options.ParentCatalogCode,
        TenantNo = options.TenantNo,
        Languages = GetMaintenanceLanguages(options.Languages),
      };

      var ent = catalogsService.AddValue(req);

      // Link the image if one was given and the value was created
      if (options.ImageUid.IsValid && ent != null)
      {
        var linkService = services.Get<ICatalogValueImageLinkService>();
        linkService.LinkImageToCatalogValue(ent.CatalogNo, ent.CatalogCode, options.BaseLanguageNumber, options.ImageUid);
      }
    }

    [ChannelMethod, SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "writer"), InvalidateCacheOutput(MethodName = "GetCatalogs", ChannelType = typeof(CatalogChannel))]
    public void UpdateMaintenanceValue(IChannelWriter writer, UpdateMaintenanceValueOptions options)
    {
      var services = this.Services;
      var catalogsService = services.Get<ICatalogsService>();

      var req = new UpdateCatalogEntryRequest
      {
        CatalogNo = options.CatalogNo,
        ParentCatalogCode = options.ParentCatalogCode,
        TenantNo = options.TenantNo,
        Languages = GetMaintenanceLanguages(options.Languages)
      };

      catalogsService.UpdateValue(req);
    }

    [ChannelMethod]
    public void GetMaintenanceStartupData(IChannelWriter writer)
    {
      var langService = this.Services.Get<ILanguagesService>();
      var confService = this.Services.Get<ICoreConfigurationService>();

      var autoGenerateExternalKeyOption = new ConfigurationEntryKey(
        ConfigurationSectionType.Catalogs,
        ConfigurationOptionType.AutomaticallyCreateExternalKey
      );

      ConfigurationEntry<bool> autoGenerateExternalKey = confService.GetBoolEntry(autoGenerateExternalKeyOption);

      // Get the catalog language of the current user
      langService.GetCatalogLanguage(CrmBaseSession.Language.No).Feed(writer, "currentCatalogLanguage");

      autoGenerateExternalKey.Feed(writer, "autoGenerateExternalKey");
    }

    [ChannelMethod]
    public void GetCatalogLanguage(IChannelWriter writer, GetCatalogLanguageOptions options)
    {
      var lang = this.Services.Get<ILanguagesService>().GetCatalogLanguage(options.LanguageNo);

      if (lang != null)
      {
        lang.Feed(writer);
      }
    }

    [ChannelMethod]
    public void GetCatalogBaseLanguage(IChannelWriter writer)
    {
      var lang = this.Services.Get<ILanguagesService>().Languages.SingleOrDefault(l => l.IsCatalogBaseLanguage);

      if (lang != null)
      {
        lang.Feed(writer);
      }
    }

    [ChannelMethod]
    public void FindCatalogs(IChannelWriter writer, FindCatalogsOptions options)
    {
      var services = this.Services;
      var catalogsService = services.Get<ICatalogsService>();

      ICollection<ICatalog> catalogs;
      if (string.IsNullOrEmpty(options.InfoAreaId))
      {
        catalogs = catalogsService.GetCatalogs();
      }
      else
      {
        var fields = services.Get<IDatabaseSchema>()[options.InfoAreaId].Fields;

        var catalogNos = from f in fields
                         where f.IsCatalog() && !f.IsFixedCatalog()
                         select f.CatalogNo;

        catalogs = new List<ICatalog>();
        foreach (var catalogNo in catalogNos.Distinct())
        {
          ICatalog catalog = catalogsService.GetCatalog(CatalogUid.Variable(catalogNo));
          catalogs.Add(catalog);
        }
      }

      catalogs.OrderBy(catalog => catalog.Text).Feed(writer);
    }

    [ChannelMethod]
    public void FindCatalog(IChannelWriter writer, FindCatalogOptions options)
    {
      var catalogsService = this.Services.Get<ICatalogsService>();
      var catalog = catalogsService.GetCatalog(new CatalogUid(options.CatalogNo, options.Fixed));

      catalog.Feed(writer);
    }

    [ChannelMethod]
    public void FindValues(IChannelWriter writer, FindValuesOptions options)
    {
      var catalogsService = this.Services.Get<ICatalogsService>();

      var catalogEntryOptions = new FindCatalogEntriesOptions
      {
        CatalogLanguages = options.CatalogLanguages,
        ExternalKey = options.ExternalKey,
        TenantNo = options.TenantNo,
        Text = options.Text
      };

      var result = options.CatalogNo != -1
        ? catalogsService.FindValues(CatalogUid.Variable(options.CatalogNo), catalogEntryOptions)
        : catalogsService.FindValues(catalogEntryOptions);

      result.Feed(writer);
    }

    [ChannelMethod]
    public void FindInfoAreas(IChannelWriter writer, FindValuesOptions options)
    {
      var services = this.Services;
      var schema = services.Get<IDatabaseSchema>();
      var infoAreas = schema.InfoAreaIds.Where(
        infoAreaId => (schema[infoAreaId].Fields.Any(
          fieldschema => (fieldschema.IsCatalog() && (fieldschema.DataType == FieldDataType.Catalog) && (fieldschema.CatalogNo == options.CatalogNo))))).Select(infoAreaId => schema[infoAreaId]).ToList();

      infoAreas.Feed(writer);
    }

    [ChannelMethod]
    [InvalidateCacheOutput(MethodName = "GetCatalogs", ChannelType = typeof(CatalogChannel))]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "writer")]
    public void UpdateValues(IChannelWriter writer, UpdateValuesOptions options)
    {
      var catalogsService = this.Services.Get<ICatalogsService>();

      foreach (var catalogValue in options.Values)
      {
        // Turn language into a MaintenanceCatalogEntryLanguage structure
        var languages =
          from l in catalogValue.Languages
          select new MaintenanceCatalogEntryLanguage
          {
            CatalogCode = (int)l.Language.Code,
            CatalogLanguage = l.Language.No,
            Locked = l.Locked,
            SortNumber = l.SortNumber
          }
        ;

        var req = new UpdateCatalogEntryRequest
        {
          CatalogNo = catalogValue.CatalogNo,
          ParentCatalogCode = catalogValue.ParentCatalogCode,
          TenantNo = catalogValue.TenantNo,
          Languages = languages.ToArray(),
        };

        catalogsService.UpdateValue(req);
      }
    }

    [ChannelMethod]
    public void LinkImageToCatalogValue(IChannelWriter writer, LinkImageToCatalogValueOptions options)
    {
      var service = this.Services.Get<ICatalogValueImageLinkService>();
      service.LinkImageToCatalogValue(options.CatalogNumber, options.CatalogCode, options.CatalogLanguageNumber, options.ImageUid);
    }

    [ChannelMethod]
    public void RemoveCatalogValueImageLink(IChannelWriter writer, RemoveCatalogValueImageLinkOptions options)
    {
      var service = this.Services.Get<ICatalogValueImageLinkService>();
      service.RemoveCatalogValueImageLink(options.CatalogNumber, options.CatalogCode, options.CatalogLanguageNumber);
    }

    [ChannelMethod]
    public void GetCatalogLinkedImage(IChannelWriter writer, GetLinkedImageOptions options)
    {
      var service = this.Services.Get<ICatalogValueImageLinkService>();
      var image = service.GetCatalogLinkedImage(options.CatalogNumber, options.CatalogCode, options.CatalogLanguageNumber);
      if (image == null)
      {
        writer.Write("imageData", null);
        return;
      }
      image.Feed(writer);
    }


    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class GetCatalogRequest
    {
      private int _fieldId = -1;

      private int _parentCode = -1;

      public int CatalogNo { get; set; }

      /// <remarks/>
      public bool IsFixed { get; set; }

      /// <remarks/>
      public int FieldId { get { return _fieldId; } set { _fieldId = value; } }

      /// <remarks/>
      public string InfoAreaId { get; set; }

      /// <remarks/>
      public bool FetchAllChildCatalogValues { get; set; }

      /// <remarks/>
      public int ParentCode { get { return _parentCode; } set { _parentCode = value; } }
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class AddValueOptions
    {
      public AddValueOptions()
      {
        ParentCode = -1;
      }

      /// <remarks/>
      public FieldUid Field { get; set; }

      /// <remarks/>
      public string BaseLanguageText { get; set; }

      /// <remarks/>
      public int ParentCode { get; set; }

      /// <remarks/>
      public LanguageText[] LanguageTexts { get; set; }
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class GetCatalogLanguageOptions
    {
      /// <remarks/>
      public int LanguageNo { get; set; }
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class FindCatalogsOptions
    {
      /// <remarks/>
      public string InfoAreaId { get; set; }
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class FindCatalogOptions
    {
      /// <remarks/>
      public int CatalogNo { get; set; }

      /// <remarks/>
      public bool Fixed { get; set; }
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class FindValuesOptions
    {
      private int _catalogNo = -1;

      private int _tenantNo = -1;

      public int CatalogNo { get { return _catalogNo; } set { _catalogNo = value; } }

      /// <remarks/>
      public int TenantNo { get { return _tenantNo; } set { _tenantNo = value; } }

      /// <remarks/>
      public string ExternalKey { get; set; }

      /// <remarks/>
      public int[] CatalogLanguages { get; set; }

      /// <remarks/>
      public string Text { get; set; }
    }

    public sealed class FindLinkedDocumentOptions
    {
      public int CatalogNo { get; set; }
      public int CatalogCode { get; set; }
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public sealed class UpdateValuesOptions
    {
      /// <remarks/>
      public CatalogValue[] Values { get; set; }

      public sealed class CatalogValue
      {
        public CatalogValue()
        {
          this.ParentCatalogCode = -1;
        }

        /// <remarks/>
        public int CatalogNo { get; set; }

        /// <remarks/>
        public int TenantNo { get; set; }

        /// <remarks/>
        public int ParentCatalogCode { get; set; }

        /// <remarks/>
        public CatalogValueLanguage[] Languages { get; set; }
      }

      public sealed class CatalogValueLanguage
      {
        /// <remarks/>
        public LanguageUid Language;

        /// <remarks/>
        public bool Locked;

        /// <remarks/>
        public int SortNumber;
      }
    }
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class MaintenanceValue
    {
      public MaintenanceValue()
      {
        ParentCatalogCode = -1;
      }

      /// <remarks/>
      public int CatalogNo { get; set; }

      /// <remarks/>
      public int TenantNo { get; set; }

      /// <remarks/>
      public int ParentCatalogCode { get; set; }

    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class MaintenanceLanguage
    {
      /// <remarks/>
      public int CatalogLanguage { get; set; }

      /// <remarks/>
      public int CatalogCode { get; set; }

      /// <remarks/>
      public string Text { get; set; }

      /// <remarks/>
      public string ExternalKey { get; set; }

      /// <remarks/>
      public int SortNumber { get; set; }

      /// <remarks/>
      public bool Locked { get; set; }

      /// <remarks/>
      public int AccessRights { get; set; }

      /// <remarks/>
      public string Description { get; set; }

      /// <remarks/>
      public DateTime ValidFrom { get; set; }

      /// <remarks/>
      public DateTime ValidUntil { get; set; }
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public sealed class AddMaintenanceValueOptions : MaintenanceValue
    {

      /// <remarks/>
      public MaintenanceLanguage[] Languages;

      public RecordUid ImageUid;
      public int BaseLanguageNumber;
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public sealed class UpdateMaintenanceValueOptions : MaintenanceValue
    {
      /// <remarks/>
      public MaintenanceLanguage[] Languages;
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public sealed class GetCatalogRightsOptions
    {
      /// <remarks/>
      public int CatalogNo { get; set; }
    }

    public sealed class GetLinkedImageOptions
    {
      public int CatalogNumber { get; set; }
      public int CatalogCode { get; set; }
      public int CatalogLanguageNumber { get; set; }
    }

    public sealed class LinkImageToCatalogValueOptions
    {
      public int CatalogNumber { get; set; }
      public int CatalogCode { get; set; }
      public int CatalogLanguageNumber { get; set; }
      public RecordUid ImageUid { get; set; }
    }

    public sealed class RemoveCatalogValueImageLinkOptions
    {
      public int CatalogNumber { get; set; }
      public int CatalogCode { get; set; }
      public int CatalogLanguageNumber { get; set; }
    }
  }
}
