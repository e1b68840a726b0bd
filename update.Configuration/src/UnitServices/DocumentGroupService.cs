/*
 * Looks up document groups by name in the configuration entity hierarchy and turns them into
 * contract units, optionally with their documents. Name-based lookups pass through GetUnit into
 * the static BuildDocumentGroup pair: the first resolves the entity within the lookup scope, and
 * the second maps it. Single documents follow a parallel BuildDocument path that first finds the
 * group and then the document. Mapping reads the current table and language caches to translate
 * table, field and language ids. GetDependentUnits walks a built group's documents to collect
 * format, text and field dependencies.
 */
namespace update.Configuration.UnitServices
{
  using System.Collections.Generic;
  using System.Linq;
  using update.Configuration.Lib;
  using update.Configuration.Units;
  using update.Lib.Extensions;
  using contracts = update.Configuration.Contracts;
  using entities = update.Configuration.Entities;

  [UnitService(typeof(contracts.Services.IDocumentGroupService),
    typeof(contracts.DocumentGroup), contracts.UnitType.DocumentGroup)]
  internal sealed class DocumentGroupService :
    UnitServiceBase<contracts.DocumentGroup>,
    contracts.Services.IDocumentGroupService
  {
    public DocumentGroupService() : 
      base(contracts.UnitType.DocumentGroup)
    { }

    #region IDocumentGroupService

    /// <summary>Gets a document group unit from CRM.</summary>
    public contracts.DocumentGroup GetUnit(
      string name, bool includeDocuments, contracts.UnitLookupOptions lookupOptions)
    {
      // Wraps the plain name in a unit name of this service's unit type, so the string overload
      // and the unit-name overload share one lookup path.
      return GetUnit(
        update.Configuration.Units.UnitName.Create(UnitType, name),
        includeDocuments, lookupOptions);
    }

    /// <summary>Gets a document unit from CRM.</summary>
    public contracts.Document GetDocumentUnit(
      string documentGroupName, string documentId, contracts.UnitLookupOptions lookupOptions)
    {
      // Returns null when either the group or the document cannot be found in scope.
      return BuildDocument(Configuration, documentGroupName, documentId, lookupOptions);
    }

    #endregion

    #region IUnitService<DocumentGroup>

    /// <summary>Gets the uids of all document group units in CRM.</summary>
    public override IEnumerable<contracts.IUnitUid> GetUnitUids(contracts.UnitLookupOptions lookupOptions)
    {
      // The lookup scope is converted to entity lookup options for the document group entity type,
      // so enumeration sees the same entities that GetUnit would find.
      var docGroups = entities.EntityHierarchy.GetEntities<entities.DocumentGroup>(
        Configuration, lookupOptions.ToEntityLookupOptions<entities.DocumentGroup>());
      return NamesToUids(docGroups.Select(e => e.Name));
    }

    /// <summary>Gets a document group unit from CRM.</summary>
    public override contracts.DocumentGroup GetUnit(contracts.IUnitName unitName, contracts.UnitLookupOptions scope)
    {
      // Always asks for documents, so callers going through the generic unit service get the full
      // group regardless of the configuration's richness.
      return GetUnit(unitName, true, scope);
    }

    /// <summary>Gets the child unit names of a document group unit.</summary>
    public override IEnumerable<contracts.IUnitName> GetDependentUnits(contracts.UnitBase unit)
    {
      // A unit that is not already a built DocumentGroup is reloaded by name across the
      // configuration hierarchy, with documents; if that lookup fails, null is returned.
      var docGroup = unit as contracts.DocumentGroup;
      if (docGroup == null)
      {
        docGroup = GetUnit(unit, contracts.UnitLookupOptions.ConfigurationHierarchy);
        if (docGroup == null) return null;
      }

      var result = new update.Configuration.Units.UnitNameCollection();

      // Each document adds its current-language format and every per-language format as SingleDoc
      // formats, its label as a text, and each field id as a field of the group's info area. A
      // group without documents yields an empty collection.
      if(docGroup.Documents != null)
        foreach(var doc in docGroup.Documents)
        {
          UnitServiceTools.AddDependentFormat(result, "SingleDoc", doc.CrmFormatName);
          if(doc.LanguageFormatNames != null)
            foreach(var lang in doc.LanguageFormatNames)
              UnitServiceTools.AddDependentFormat(result, "SingleDoc", lang.CrmFormatName);
          UnitServiceTools.AddDependentText(Configuration, result, doc.Label);
          if(doc.FieldIds != null)
            foreach(var field in doc.FieldIds)
              UnitServiceTools.AddDependentField(result, docGroup.InfoAreaId, field);
        }

      return result;
    }

    #endregion

    #region Create ServiceFunctions

    private static contracts.DocumentGroup BuildDocumentGroup(
      contracts.IConfiguration config, string groupName, bool includeDocuments, contracts.UnitLookupOptions scope)
    {
      // The cast requires the concrete Configuration type; any other IConfiguration implementation
      // throws InvalidCastException.
      var configuration = (Configuration)config;

      var lookupOptions = scope.ToEntityLookupOptions<entities.DocumentGroup>();

      entities.DocumentGroup documentGroup;
      // A group that is missing from the scope gives null rather than an exception.
      if(!entities.EntityHierarchy.TryGetByName(configuration, groupName, lookupOptions, out documentGroup))
        return null;

      return BuildDocumentGroup(configuration, documentGroup, includeDocuments);
    }

    private static contracts.Document BuildDocument(
      contracts.IConfiguration config, string groupName, string documentId, contracts.UnitLookupOptions scope)
    {
      var lookupOptions = scope.ToEntityLookupOptions<entities.DocumentGroup>();

      var configuration = (Configuration)config;

      entities.DocumentGroup documentGroup;
      if(!entities.EntityHierarchy.TryGetByName(configuration, groupName, lookupOptions, out documentGroup))
        return null;

      entities.Document doc = null;
      // An id made of digits is tried as a document number first, and the name lookup runs only if
      // that finds nothing. For example, "12" looks for document 12 and then for a document named
      // "12". Other ids go straight to the name lookup. A digit string that fails to parse falls
      // back to -1.
      if(documentId.IsDigit())
        doc = documentGroup.GetDocumentById(documentId.TryParseInt32(-1));
      if(doc == null)
        doc = documentGroup.GetDocumentByName(documentId);

      if(doc == null)
        return null;

      // Passes the group's table id so that the document's field ids are translated against the
      // group's table.
      return BuildDocument(configuration, doc, documentGroup.TableId);
    }

    private static contracts.DocumentGroup BuildDocumentGroup(
      Configuration config, entities.DocumentGroup documentGroup, bool includeDocuments)
    {
      // Documents starts as null and stays null unless documents are requested and the group has
      // at least one.
      var result = new contracts.DocumentGroup
        {
          Name = documentGroup.Name,
          InfoAreaId = Caches.TableCache.Current.TableIdToInfoAreaId(documentGroup.TableId),
          UnitId = documentGroup.Id,
          Documents = null,
        };

      // Init runs after the group-specific properties are assigned and receives the entity as its
      // source.
      UnitTools.Init(result, config, contracts.UnitType.DocumentGroup, documentGroup);

      // Full richness includes documents even when includeDocuments is false.
      if (config.UnitRichness == contracts.UnitRichnessType.Full || includeDocuments)
      {
        var docs = documentGroup.Documents;
        if(docs != null && docs.Count > 0)
        {
          // The array has the same length and order as the entity's document list.
          result.Documents = new contracts.Document[docs.Count];
          for (var i = 0; i < result.Documents.Length; i++)
            result.Documents[i] = BuildDocument(config, docs[i], documentGroup.TableId);
        }
      }

      return result;
    }

    private static contracts.Document BuildDocument(
      contracts.IConfiguration config, entities.Document entity, int tableId)
    {
      // SaveMode is a direct cast of the entity's Flags, so stored flag values must match
      // DocumentSaveMode values.
      var result = new contracts.Document
        {
          Label = TextTools.BuildTextEntry(config, entity.TextGroupId, entity.TextId),
          Name = entity.Name,
          Nr = entity.DocumentId,
          SaveMode = (contracts.DocumentSaveMode)entity.Flags,
          FieldIds = null,
        };

      // LanguageFormatNames and CrmFormatName stay unset when the entity has no formats.
      var formats = entity.Formats;
      var languageCache = Caches.LanguageCache.Current;
      if (formats != null && formats.Count > 0)
      {
        result.LanguageFormatNames = new contracts.DocumentLanguageFormatNames[formats.Count];
        for (var i = 0; i < result.LanguageFormatNames.Length; i++)
        {
          var format = formats[i];
          var resultFormat = new contracts.DocumentLanguageFormatNames
            {
              CrmFormatName = format.CrmFormatName,
            };

          // A language id missing from the cache still produces an entry, marked
          // LanguageUid.Invalid, so the array stays aligned with the formats.
          var language = languageCache.TryGetLanguage(format.LanguageId);
          
          if (language != null)
            resultFormat.CrmLanguage = language.CrmLanguage;
          else
            resultFormat.CrmLanguage = update.Lib.Contracts.LanguageUid.Invalid;

          result.LanguageFormatNames[i] = resultFormat;

          // The format whose language matches the configuration language becomes the document's
          // main CrmFormatName. If several match, the last wins; if none match, it stays unset.
          if (config.LanguageId == format.LanguageId)
            result.CrmFormatName = format.CrmFormatName;
        }
      }

      var fields = entity.Fields;
      if (fields != null && fields.Count > 0)
      {
        var tableCache = Caches.TableCache.Current;
        // Each field is mapped to its CRM field id within the given table, keeping the entity's
        // order.
        result.FieldIds = fields.Select(f => tableCache.GetCrmFieldId(tableId, f.FieldId)).ToArray();
      }

      return result;
    }

    #endregion
    /// <summary>
    /// The shared name-based entry point used by the string overload, the interface override and
    /// GetDependentUnits.
    /// </summary>
    public contracts.DocumentGroup GetUnit(contracts.IUnitName unitName, bool includeDocuments, contracts.UnitLookupOptions options)
    {
      return BuildDocumentGroup(Configuration, unitName.UnitName, includeDocuments, options);
    }
  }
}
