namespace update.Web.Channels
{
  using System;
  using System.CodeDom.Compiler;
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using System.Linq;
  using update.Configuration.Extensions;
  using update.Configuration.Web.Extensions;
  using update.Crm.Extensions;
  using update.Lib.Extensions;

  /// <summary>
  /// Provides functions from analysis folder.
  /// </summary>
  [update.Web.Base.Contracts.Channels.Channel]
  public class AnalysisChannel : Channel
  {
    /// <summary>
    /// The comparer for analysis list entries.
    /// </summary>
    private static readonly AnalysisListEntryComparer _listComparer =
      new AnalysisListEntryComparer();

    /// <summary>
    /// Seperator for the shareWitch tags.
    /// </summary>
    private const char IdSeparator = ';';

    /// <summary>
    /// The shared to all string.
    /// </summary>
    private const string SharedToAllString = "All";

    /// <summary>
    /// Gets a value indicating whether this instance is e sales or adept.
    /// </summary>
    private bool IsEnterpriseVersion
    {
      get { return Services.Get<update.Crm.Contracts.Services.ILicenseService>().IsEnterpriseVersion; }
    }

    /// <summary>
    /// Writes the analysis settings to the channel writer.
    /// </summary>
    /// <param name="writer">OutputWriter.</param>
    [update.Web.Base.Contracts.Channels.ChannelMethod]
    [update.Web.Base.Contracts.Caching.CacheOutput(
      ClientTimeSpan=3600,
      Private=true,
      MustRevalidate=true)]
    public void GetSettings(update.Web.Base.Contracts.Channels.IChannelWriter writer)
    {
      ConfigurationSession
        .GetUnitService<update.Configuration.Contracts.Services.IAnalysisService>()
        .GetSettings()
        .Feed(writer);
    }

    /// <summary>
    /// Deletes a saved analysis depending in the search lookup
    /// if configuration is analysis-depending.
    /// </summary>
    /// <param name="writer">Channel writer.</param>
    /// <param name="analysisName">Analysis name.</param>
    /// <param name="unitLookupScope">Scope.</param>
    [update.Web.Base.Contracts.Channels.ChannelMethod]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "writer")]
    [update.Web.Base.Contracts.Caching.InvalidateCacheOutput(
      MethodName = "GetAnalysis",
      ChannelType = typeof(AnalysisChannel))]
    [update.Web.Base.Contracts.Caching.InvalidateCacheOutput(
      MethodName = "GetSettings",
      ChannelType = typeof(AnalysisChannel))]
    [update.Web.Base.Contracts.Caching.InvalidateCacheOutput(
      MethodName = "GetTexts",
      ChannelType = typeof(update.Configuration.Web.Channels.ConfigurationChannel))]
    [update.Web.Base.Contracts.Caching.InvalidateCacheOutput(
      MethodName = "GetTextKeys",
      ChannelType = typeof(update.Configuration.Web.Channels.ConfigurationChannel))]
    public void DeleteAnalysis(update.Web.Base.Contracts.Channels.IChannelWriter writer, string analysisName, update.Configuration.Contracts.UnitLookupScope unitLookupScope)
    {
      var entityId = ConfigurationSession.GetUnitService<update.Configuration.Contracts.Services.IAnalysisService>()
                                         .DeleteUnit(update.Configuration.Units.UnitName.Create(update.Configuration.Contracts.UnitType.Analysis, analysisName), unitLookupScope);
      if (!IsEnterpriseVersion || entityId == 0)
      {
        return;
      }

      update.Crm.Data.FormatFlagWriter.DeleteQ5Record(
       Services,
       entityId,
       Crm.Contracts.Catalogs.QueryInformationType.SavedQueryAsDefaultResultList);
    }

    /// <summary>
    /// Gets a list of available exchange rates.
    /// </summary>
    /// <param name="writer">Channel writer.</param>
    [update.Web.Base.Contracts.Channels.ChannelMethod]
    public void GetExchangeRates(update.Web.Base.Contracts.Channels.IChannelWriter writer)
    {
      var res = Services.FromInfoArea(Crm.Schema.InfoAreaIds.ExchRateTable)
        .Select(
          4005,
          1,
          3)
        .ReturnCatalogsAs(Crm.Contracts.CatalogValueEncoding.Absolute)
        .Execute();

      writer.WriteArrayStart("exchangeRates");
      foreach (var exchRates in res)
      {
        writer.WriteElementStart("exchangeRate");
        writer.Write("currency", exchRates.GetInt32(4005, 0));
        writer.Write("baseCurrency", exchRates.GetInt32(1, 0));
        writer.Write("convFactor", exchRates.GetDouble(3));
        writer.WriteElementEnd();
      }

      writer.WriteArrayEnd();
    }

    /// <summary>
    /// Writes an analysis to the channel writer in the configured format.
    /// </summary>
    /// <param name="writer">OutputWriter.</param>
    /// <param name="analysisName">Name of the Analysis.</param>
    /// <param name="unitLookupScope">Search lookup options.</param>
    /// <param name="entityId">The unique ID.</param>
    [update.Web.Base.Contracts.Channels.ChannelMethod]
    [update.Web.Base.Contracts.Caching.CacheOutput(
      ClientTimeSpan=3600,
      Private=true,
      MustRevalidate=true)]
    public void GetAnalysis(update.Web.Base.Contracts.Channels.IChannelWriter writer, string analysisName, update.Configuration.Contracts.UnitLookupScope unitLookupScope, int entityId)
    {
      var ret = new Feeds.AnalysisFeed(Services);

      bool isEnterpriseVersion = IsEnterpriseVersion;

      update.Configuration.Contracts.Analysis analysisDefinition;
      if (isEnterpriseVersion && entityId > 0 && unitLookupScope == update.Configuration.Contracts.UnitLookupScope.Shared)
      {
        analysisDefinition = ret.SetAnalysis(Services, entityId, analysisName);
      }
      else
      {
        analysisDefinition = ret.SetAnalysis(analysisName, unitLookupScope);
      }

      if (isEnterpriseVersion && analysisDefinition != null)
      {
        var listItem = new update.Configuration.Contracts.UnitListItem
        {
          EntityId = analysisDefinition.UnitId,
          Name = analysisDefinition.Name,
          UserName = analysisDefinition.UserName
        };

        var entry = new AnalysisListEntry(listItem, unitLookupScope == update.Configuration.Contracts.UnitLookupScope.Private, CrmBaseSession);

        if (!Crm.Data.FormatFlagWriter.ReadQ5RecordDataForAnalysisWithoutRightsCheck(Services, analysisDefinition.UnitId, entry, Crm.Contracts.Catalogs.QueryInformationType.SavedQueryAsDefaultResultList))
        {
          CreateOrUpdateQ5(ConfigurationSession.GetUnitService<update.Configuration.Contracts.Services.IAnalysisService>(), Services.Get<update.Crm.Contracts.Services.IQueryService>(), listItem, entry, analysisDefinition, true);
        }

        if (entry.SharedToAll)
        {
          analysisDefinition.SharedWith = new string[]
          {
            SharedToAllString
          };
        }
        else if (string.IsNullOrWhiteSpace(entry.SharedWith))
        {
          analysisDefinition.SharedWith = new string[0];
        }
        else
        {
          analysisDefinition.SharedWith = entry.SharedWith.Split(
            new char[] { IdSeparator },
            StringSplitOptions.RemoveEmptyEntries);
        }

        analysisDefinition.Description = entry.Description;
        analysisDefinition.IsReadOnly = entry.IsReadOnly;
        analysisDefinition.UsedInfoAreaIds = entry.UsedInfoAreaIds;
        analysisDefinition.UsedFieldIds = entry.UsedFieldIds;
        analysisDefinition.SharedToAll = entry.SharedToAll;
      }

      ret.Feed(writer);
    }

    /// <summary>
    /// Saves or overwrite analysis.
    /// </summary>
    /// <param name="writer">The channel writer.</param>
    /// <param name="analysis">The analysis.</param>
    /// <param name="unitLookupScope">Search lookup options.</param>
    [update.Web.Base.Contracts.Channels.ChannelMethod]
    [update.Web.Base.Contracts.Caching.InvalidateCacheOutput(
      MethodName = "GetAnalysis",
      ChannelType = typeof(AnalysisChannel))]
    [update.Web.Base.Contracts.Caching.InvalidateCacheOutput(
      MethodName = "GetSettings",
      ChannelType = typeof(AnalysisChannel))]
    [update.Web.Base.Contracts.Caching.InvalidateCacheOutput(
      MethodName = "GetTexts",
      ChannelType = typeof(update.Configuration.Web.Channels.ConfigurationChannel))]
    [update.Web.Base.Contracts.Caching.InvalidateCacheOutput(
      MethodName = "GetTextKeys",
      ChannelType = typeof(update.Configuration.Web.Channels.ConfigurationChannel))]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "writer")]
    public void SaveAnalysis(update.Web.Base.Contracts.Channels.IChannelWriter writer, update.Configuration.Contracts.Analysis analysis, update.Configuration.Contracts.UnitLookupScope unitLookupScope)
    {
      var configurationService = ConfigurationSession.GetUnitService<update.Configuration.Contracts.Services.IAnalysisService>();

      bool isEnterpriseVersion = IsEnterpriseVersion;

      update.Crm.BusinessObjects.InfoAreas.InfoAreaQ5 dbAnalysis = null;
      if (isEnterpriseVersion && analysis.IsPrivateAnalysisSharedViaQ5)
      {
        dbAnalysis = Crm.Data.FormatFlagWriter
          .ReadQ5QueryRecordsSharedToCurrentRep(Services, -1, Crm.Contracts.Catalogs.QueryInformationType.SavedQueryAsDefaultResultList)
          .FirstOrDefault(x => x.Name == analysis.Name);

        if (dbAnalysis != null)
        {
          if (dbAnalysis.ReadOnly)
          {
            throw new Crm.Contracts.Exceptions.CrmBaseException("Can not change read only query.");
          }

          var existingAnalysis = configurationService.GetAnalysisDefinitionByEntityId((int)dbAnalysis.EntityId);
          if (existingAnalysis == null)
          {
            throw new Crm.Contracts.Exceptions.CrmBaseException("Can not read the origin of shared query to overwrite.");
          }

          analysis.ConfigurationId = existingAnalysis.ConfigurationId;
          analysis.ConfigurationName = existingAnalysis.ConfigurationName;
          analysis.UserName = existingAnalysis.UserName;
          analysis.UnitId = existingAnalysis.UnitId;
          analysis.UnitName = existingAnalysis.UnitName;
          analysis.UnitSubName = existingAnalysis.UnitSubName;

          analysis.IsReadOnly = dbAnalysis.ReadOnly && IsEnterpriseVersion;
        }
        else
        {
          analysis.IsPrivateAnalysisSharedViaQ5 = false;
        }
      }
      else
      {
        analysis.IsPrivateAnalysisSharedViaQ5 = false;
      }

      configurationService.UpdateUnit(analysis, unitLookupScope);

      if (!IsEnterpriseVersion)
      {
        return;
      }

      var item = new update.Configuration.Contracts.UnitListItem
      {
        EntityId = analysis.UnitId,
        Name = analysis.Name,
        UserName = analysis.UserName
      };

      var sharedToAll = unitLookupScope != update.Configuration.Contracts.UnitLookupScope.Public && analysis.SharedWith != null && analysis.SharedWith.Contains(SharedToAllString);

      var entry = new AnalysisListEntry(item, unitLookupScope == update.Configuration.Contracts.UnitLookupScope.Private, CrmBaseSession)
      {
        SharedWith = analysis.SharedWith == null || sharedToAll || unitLookupScope == update.Configuration.Contracts.UnitLookupScope.Public ? string.Empty : string.Join(IdSeparator.ToString(), analysis.SharedWith.Select(x => x.PadLeft(9, '0'))),
        Description = analysis.Description,
        IsReadOnly = analysis.IsReadOnly,
        SharedToAll = sharedToAll,
        Private = unitLookupScope == update.Configuration.Contracts.UnitLookupScope.Private || unitLookupScope == update.Configuration.Contracts.UnitLookupScope.Shared
      };
      if (analysis.IsPrivateAnalysisSharedViaQ5 && dbAnalysis != null)
      {
        entry.IsReadOnly = dbAnalysis.ReadOnly;
        entry.Private = dbAnalysis.IsPrivate;
        item.UserName = dbAnalysis.CreatedBy;
      }

      CreateOrUpdateQ5(configurationService, Services.Get<update.Crm.Contracts.Services.IQueryService>(), item, entry, analysis, false);
    }

    /// <summary>
    /// Adds the saved analysis list to the XmlWriter in the configured format.
    /// </summary>
    /// <param name="writer">The channel writer.</param>
    /// <param name="options">The get analyses options.</param>
    [update.Web.Base.Contracts.Channels.ChannelMethod]
    public void GetAnalyses(update.Web.Base.Contracts.Channels.IChannelWriter writer, GetAnalysesOptions options)
    {
      update.Configuration.Contracts.UnitList listPrivate = null;
      update.Configuration.Contracts.UnitList listShared = null;

      var session = CrmBaseSession;

      var configurationService = ConfigurationSession.GetUnitService<update.Configuration.Contracts.Services.IAnalysisService>();
      var queryService = Services.Get<update.Crm.Contracts.Services.IQueryService>();

      if (options == null)
      {
        options = new GetAnalysesOptions();
      }

      if (options.IncludePrivate)
      {
        listPrivate = configurationService.GetUnitList(update.Configuration.Contracts.UnitLookupOptions.Private);
      }

      if (options.IncludePublic)
      {
        listShared = configurationService.GetUnitList(update.Configuration.Contracts.UnitLookupOptions.Public);
      }

      SortedList<AnalysisListEntry, AnalysisListEntry> list =
        new SortedList<AnalysisListEntry, AnalysisListEntry>(_listComparer);

      if (listPrivate != null && listPrivate.Items != null)
      {
        foreach (update.Configuration.Contracts.UnitListItem item in listPrivate.Items)
        {
          AnalysisListEntry analysis = new AnalysisListEntry(item, true, session);
          MigrateAnalysisItem(configurationService, queryService, item, analysis);
          if (!list.ContainsKey(analysis))
          {
            list.Add(analysis, null);
          }
        }
      }

      if (listShared != null && listShared.Items != null)
      {
        foreach (update.Configuration.Contracts.UnitListItem item in listShared.Items)
        {
          AnalysisListEntry analysis = new AnalysisListEntry(item, false, session);
          MigrateAnalysisItem(configurationService, queryService, item, analysis);
          if (!list.ContainsKey(analysis))
          {
            list.Add(analysis, null);
          }
        }
      }

      GetConfigurationAnanlysisSharedViaQ5(list);

      writer.WriteElementStart("analyses");
      writer.WriteArrayStart("rows");
      foreach (AnalysisListEntry key in list.Keys)
      {
        writer.WriteArrayStart("row");
        writer.Write(key.Name);
        if (key.CreationTime != DateTime.MinValue)
        {
          writer.Write(key.CreationTime);
        }
        else
        {
          writer.WriteNull();
        }

        if (key.LastWriteTime != DateTime.MinValue)
        {
          writer.Write(key.LastWriteTime);
        }
        else
        {
          writer.WriteNull();
        }

        writer.Write(key.User);
        writer.Write(key.Private);
        writer.Write(key.Options);
        writer.Write(key.SharedToAll ? string.Empty : string.Join(IdSeparator.ToString(), new string[] { key.SharedWith }));
        writer.Write(key.IsReadOnly);
        writer.Write(key.UsedInfoAreaIds);
        var fieldNames = GetFieldNamesFromUsedFieldIds(session, key.UsedFieldIds);
        writer.Write(fieldNames);
        writer.Write(key.Description);
        writer.Write(key.SharedToAll);
        writer.Write(key.EntityId);
        writer.Write(key.SharedFromExternalStorage);
        writer.WriteArrayEnd();
      }

      writer.WriteArrayEnd();
      writer.WriteElementEnd();
    }

    private void GetConfigurationAnanlysisSharedViaQ5(IDictionary<AnalysisListEntry, AnalysisListEntry> list)
    {
      if (!Services.Get<update.Crm.Contracts.Services.ILicenseService>().IsEnterpriseVersion)
      {
        return;
      }

      var session = Services.Get<update.Crm.Contracts.ICrmBaseSession>();
      var q5Analyses = Crm.Data.FormatFlagWriter
        .ReadQ5QueryRecordsSharedToCurrentRep(Services, -1, Crm.Contracts.Catalogs.QueryInformationType.SavedQueryAsDefaultResultList)
        .Where(x => x.CreatedBy != session.User.UserName);

      if (!q5Analyses.Any())
      {
        return;
      }

      var analysisService = Services.Get<update.Configuration.Contracts.IConfigurationSession>().GetUnitService<update.Configuration.Contracts.Services.IAnalysisService>();
      var entityIds = q5Analyses.Select(x => x.EntityId).ToArray();

      var analysisQ5MapByEntityIds = q5Analyses.ToDictionary(
        x => x.EntityId,
        y => y);

      var unitList = analysisService.GetUnitListWihtoutAccessRights(entityIds);

      if (unitList == null)
      {
        return;
      }

      foreach (update.Configuration.Contracts.UnitListItem item in unitList)
      {
        var analysisQ5 = analysisQ5MapByEntityIds[item.EntityId];
        var analysis = new AnalysisListEntry(item, analysisQ5.IsPrivate, session)
        {
          Options = item.Options,
          User = analysisQ5.CreatedBy,
          Private = analysisQ5.IsPrivate,
          SharedToAll = analysisQ5.SharedToAll,
          CreationTime = item.CreationTime,
          Description = analysisQ5.Description,
          IsReadOnly = analysisQ5.ReadOnly,
          LastWriteTime = item.LastWriteTime,
          Name = analysisQ5.Name,
          SharedWith = analysisQ5.SharedWith,
          UsedFieldIds = analysisQ5.UsedFields,
          UsedInfoAreaIds = analysisQ5.UsedInfoArea,
          EntityId = item.EntityId,
          SharedFromExternalStorage = true
        };

        if (list.ContainsKey(analysis))
        {
          list.Remove(analysis);
        }

        list.Add(analysis, null);
      }
    }

    private string GetFieldNamesFromUsedFieldIds(Crm.Contracts.ICrmBaseSession session, string usedFieldIds)
    {
      if (string.IsNullOrWhiteSpace(usedFieldIds))
      {
        return string.Empty;
      }

      var fieldIds = usedFieldIds.Split(new[] { ';' });
      var fieldLabels = new List<string>();

      foreach (var fieldId in fieldIds)
      {
        var field = session.DatabaseSchema.GetField(fieldId.Replace(',', '/'));
        if (field != null
            && !string.IsNullOrWhiteSpace(field.Label))
        {
          fieldLabels.Add(field.Label);
        }
      }

      return fieldLabels.Join(", ");
    }

    private void MigrateAnalysisItem(update.Configuration.Contracts.Services.IAnalysisService analysisService, Crm.Contracts.Services.IQueryService queryService, update.Configuration.Contracts.UnitListItem item, Crm.Contracts.Data.Analysis.IAnalysisListEntry analysisListEntry)
    {
      if (!IsEnterpriseVersion)
      {
        return;
      }

      update.Configuration.Contracts.UnitLookupOptions lookupOptions = analysisListEntry.Private ? update.Configuration.Contracts.UnitLookupOptions.Private : update.Configuration.Contracts.UnitLookupOptions.Public;
      var analysisUnit = analysisService.GetUnit<update.Configuration.Contracts.Analysis>(item.Name, lookupOptions);
      if (item.MigrationVersion < update.Configuration.Contracts.Analysis.AnalysisMigrationVersion)
      {
        CreateOrUpdateQ5(analysisService, queryService, item, analysisListEntry, analysisUnit, true);
      }
      else
      {
        if (!Crm.Data.FormatFlagWriter.ReadQ5RecordDataForAnalysisWithoutRightsCheck(Services, item.EntityId, analysisListEntry, Crm.Contracts.Catalogs.QueryInformationType.SavedQueryAsDefaultResultList))
        {
          ////// Create Q5 item.
          CreateOrUpdateQ5(analysisService, queryService, item, analysisListEntry, analysisUnit, true);
        }
      }
    }

    private void CreateOrUpdateQ5(update.Configuration.Contracts.Services.IAnalysisService analysisService, update.Crm.Contracts.Services.IQueryService queryService, update.Configuration.Contracts.UnitListItem item, Crm.Contracts.Data.Analysis.IAnalysisListEntry analysisListEntry, update.Configuration.Contracts.Analysis analysisUnit, bool doNotOverwriteExistingValues)
    {
      var queryCommand = queryService.CreateCommand<Crm.Contracts.Data.IReadQueryCommand>();
      queryCommand.Name = analysisUnit.QueryName;
      queryCommand.Scope = analysisUnit.QueryLookupScope;
      var queryListResult = queryCommand.Execute();
      UpdateAnalysisListEntryViaQueryCommand(analysisListEntry, queryListResult);
      Crm.Data.FormatFlagWriter.SaveQ5RecordForAnalysisWithoutRightsCheck(
        Services,
        item,
        analysisListEntry,
        Crm.Contracts.Catalogs.QueryInformationType.SavedQueryAsDefaultResultList,
        doNotOverwriteExistingValues);

      analysisService.UpdateMigrationVersion(item.EntityId, update.Configuration.Contracts.Analysis.AnalysisMigrationVersion);
    }

    private static void UpdateAnalysisListEntryViaQueryCommand(Crm.Contracts.Data.Analysis.IAnalysisListEntry analysis, Crm.Contracts.Data.IQueryCommand queryCommand)
    {
      if (queryCommand == null || queryCommand.Statement == null)
      {
        return;
      }

      var queryStatement = queryCommand.Statement;
      var allNodes = queryStatement.AllNodes().ToArray();
      var usedInfoAreas = allNodes.Select(x => x.InfoAreaId).Distinct().ToArray();

      var aliasInfoAreaIdMap = allNodes.ToDictionary(x => x.Alias ?? x.InfoAreaId, y => y.InfoAreaId);
      var usedFieldIds = queryStatement.OutputFields.Select(x => aliasInfoAreaIdMap[x.Alias] + "," + x.FieldId);

      analysis.UsedInfoAreaIds = string.Join(",", usedInfoAreas);
      analysis.UsedFieldIds = string.Join(";", usedFieldIds);
    }

    /// <summary>
    /// Analysis list entry comparer.
    /// </summary>
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    private class AnalysisListEntryComparer : IComparer<AnalysisListEntry>
    {
      #region IComparer Members

      int IComparer<AnalysisListEntry>.
        Compare(AnalysisListEntry x, AnalysisListEntry y)
      {
        if (x.EntityId > 0 && y.EntityId > 0 && x.EntityId == y.EntityId)
        {
          return 0;
        }

        int c = string.Compare(x.Name, y.Name);
        if (c != 0)
        {
          return c;
        }

        if (x.Private && !y.Private)
        {
          return -1;
        }

        if (!x.Private && y.Private)
        {
          return 1;
        }

        if (x.Private && y.Private && x.User != y.User)
        {
          return 1;
        }

        return 0;
      }

      #endregion
    }

    /// <summary>
    /// List entry.
    /// </summary>
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    private class AnalysisListEntry : update.Crm.Contracts.Data.Analysis.IAnalysisListEntry
    {
      /// <summary>
      /// Initializes a new instance of the <see cref="AnalysisListEntry"/> class.
      /// </summary>
      /// <param name="item">List entry.</param>
      /// <param name="isPrivate">Flag for private or public search lookups.</param>
      /// <param name="session">The session.</param>
      /// <exception cref="ArgumentNullException">item.</exception>
      public AnalysisListEntry(update.Configuration.Contracts.UnitListItem item, bool isPrivate, Crm.Contracts.ICrmBaseSession session)
      {
        if (item == null)
        {
          throw new ArgumentNullException("item");
        }

        Name = item.Name;
        Private = isPrivate;
        CreationTime = session.ConvertUtcToLocal(item.CreationTime);
        LastWriteTime = session.ConvertUtcToLocal(item.LastWriteTime);
        User = item.UserName;
        Options = item.Options;
        EntityId = item.EntityId;
      }

      #region IAnalysisListEntry Members

      /// <summary>
      /// Gets a value indicating whether the saved analysis is a private analysis or a public analysis.
      /// </summary>
      /// <value>The private.</value>
      public bool Private { get; set; }

      /// <summary>
      /// Gets a value indicating when the saved analysis was last changed.
      /// </summary>
      /// <value>The while writable.</value>
      public DateTime LastWriteTime { get; set; }

      /// <summary>
      /// Gets the name of the user that saves the analysis.
      /// </summary>
      /// <value>The user.</value>
      public string User { get; set; }

      /// <summary>
      /// Gets the number of options.
      /// </summary>
      /// <value>The options.</value>
      public int Options { get; set; }

      /// <summary>
      /// Gets the name of the saved analysis.
      /// </summary>
      /// <value>The name.</value>
      public string Name { get; set; }

      /// <summary>
      /// Gets a value indicating when the saved analysis was cretaed.
      /// </summary>
      /// <value>The creation time.</value>
      public DateTime CreationTime { get; set; }

      /// <summary>
      /// Gets the description.
      /// </summary>
      /// <value>The description.</value>
      public string Description { get; set; }

      /// <summary>
      /// Gets the reps who can see the analysis (C/S)
      /// </summary>
      /// <value>The reps string.</value>
      public string SharedWith { get; set; }

      /// <summary>
      /// Gets a value indicating whether this instance is read only.
      /// </summary>
      /// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
      public bool IsReadOnly { get; set; }

      /// <summary>
      /// Gets a value indicating which areas are used in the query.
      /// </summary>
      /// <value>The used info area ids.</value>
      public string UsedInfoAreaIds { get; set; }

      /// <summary>
      /// Gets a value indicating which fields are used in the query.
      /// </summary>
      /// <value>The used fields.</value>
      public string UsedFieldIds { get; set; }

      /// <summary>
      /// Gets a value indicating whether this <see cref="IAnalysisListEntry"/> is shared to all.
      /// </summary>
      /// <value><c>true</c> if is shared to all; otherwise, <c>false</c>.</value>
      public bool SharedToAll { get; set; }

      /// <summary>
      /// Gets the entity id.
      /// </summary>
      /// <value>The entity id.</value>
      public int EntityId { get; set; }

      /// <summary>
      /// Gets a value indicating whether this <see cref="IAnalysisListEntry"/> is shared from external storage.
      /// </summary>
      /// <value><c>true</c> if is shared from external storage; otherwise, <c>false</c>.</value>
      public bool SharedFromExternalStorage { get; set; }

      #endregion
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class GetAnalysesOptions
    {
      #region fields
      private bool _includePrivate = true;        
      private bool _includePublic = true;
      #endregion

      #region properties
      /// <summary>
      /// Gets or sets a value indicating whether [include private].
      /// </summary>
      /// <value>
      ///   <c>true</c> if [include private] otherwise, <c>false</c>.
      /// </value>
      public bool IncludePrivate
      {
        get
        {
          return _includePrivate;
        }

        set
        {
          _includePrivate = value;
        }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [include public].
      /// </summary>
      /// <value>
      ///   <c>true</c> if [include public] otherwise, <c>false</c>.
      /// </value>
      public bool IncludePublic
      {
        get
        {
          return _includePublic;
        }

        set
        {
          _includePublic = value;
        }
      }
      #endregion
    }

    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class SaveAnalysisOptions
    {
      #region properties
      /// <summary>
      /// Gets or sets the analysis.
      /// </summary>
      /// <value>
      /// The analysis.
      /// </value>
      public update.Configuration.Contracts.Analysis Analysis
      {
        get;
        set;
      }
      #endregion
    }
  }
}
