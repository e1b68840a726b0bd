namespace update.Configuration.UnitServices
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using update.Configuration.Caches;
  using update.Configuration.Contracts;
  using update.Configuration.Contracts.Services;
  using update.Configuration.Dao;
  using update.Configuration.Data;
  using update.Configuration.Entities;
  using update.Configuration.Exceptions;
  using update.Configuration.Extensions;
  using update.Configuration.Lib;
  using update.Configuration.Units;
  using update.Lib.Extensions;

  using Analysis = update.Configuration.Contracts.Analysis;
  using AnalysisCategory = update.Configuration.Contracts.AnalysisCategory;
  using AnalysisDefaultValue = update.Configuration.Contracts.AnalysisDefaultValue;
  using AnalysisField = update.Configuration.Contracts.AnalysisField;
  using AnalysisFieldTable = update.Configuration.Contracts.AnalysisFieldTable;
  using AnalysisFieldType = update.Configuration.Contracts.AnalysisFieldType;
  using AnalysisFlag = update.Configuration.Contracts.AnalysisFlag;
  using AnalysisFunction = update.Configuration.Contracts.AnalysisFunction;
  using AnalysisValue = update.Configuration.Contracts.AnalysisValue;

  /// <summary>
  /// The analysis service.
  /// </summary>
  [UnitService(typeof(IAnalysisService), typeof(Analysis), UnitType.Analysis)]
  internal sealed class AnalysisService : UnitServiceBase<Analysis>, IAnalysisService
  {
    #region Fields

    /// <summary>
    /// Default lookup options to load analysis categories
    /// </summary>
    private static readonly EntityLookupOptions<Entities.AnalysisCategory>
      _defaultAnalysisCategoryLookupOptions = new EntityLookupOptions<Entities.AnalysisCategory>(EntityLookupScope.ThisOrParentConfiguration);

    /// <summary>
    /// Default lookup options to load analysis functions
    /// </summary>
    private static readonly EntityLookupOptions<Entities.AnalysisFunction>
      _defaultAnalysisFunctionLookupOptions = new EntityLookupOptions<Entities.AnalysisFunction>(EntityLookupScope.ThisOrParentConfiguration);

    /// <summary>
    /// Default lookup options to load analysis field types
    /// </summary>
    private static readonly EntityLookupOptions<Entities.AnalysisFieldType>
      _defaultAnalysisFieldTypeLookupOptions = new EntityLookupOptions<Entities.AnalysisFieldType>(EntityLookupScope.ThisOrParentConfiguration);

    /// <summary>
    /// Default lookup options to load analysis flags
    /// </summary>
    private static readonly EntityLookupOptions<Entities.AnalysisFlag>
      _defaultAnalysisFlagLookupOptions = new EntityLookupOptions<Entities.AnalysisFlag>(EntityLookupScope.ThisOrParentConfiguration);

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Initializes a new instance of this class.
    /// </summary>
    public AnalysisService()
      : base(UnitType.Analysis)
    {
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Get list of analysis.
    /// </summary>
    /// <param name="scope">  The scope.</param>
    /// <returns>
    /// The <see cref="UnitList"/>.
    /// </returns>
    public UnitList GetUnitList(UnitLookupOptions scope)
    {
      return BuildAnalysisUnitList(scope);
    }

    /// <summary>
    /// Get analysis settings.
    /// </summary>
    /// <returns>
    /// The <see cref="AnalysisSettings"/>.
    /// </returns>
    public AnalysisSettings GetSettings()
    {
      return BuildAnalysisSettings(Configuration);
    }

    /// <summary>
    /// Create command of given type.
    /// </summary>
    /// <typeparam name="T">
    /// Type of the command to create.
    /// </typeparam>
    /// <returns>The <see cref="T"/>.</returns>
    public override T CreateCommand<T>()
    {
      // Both the generic update interface and the concrete command type map to the same analysis
      // update command, so UpdateUnit can request the concrete type. Any other type falls through
      // to the base implementation.
      if (typeof(T) == typeof(IUpdateUnitCommand<Analysis>) ||
        typeof(T) == typeof(Commands.AnalysisUpdateCommand))
      {
        return (T)(object)new Commands.AnalysisUpdateCommand(Services.Get<IConfigurationSession>());
      }

      if (typeof(T) == typeof(IDeleteUnitCommand))
      {
        return (T)(object)new Commands.AnalysisDeleteCommand(Services.Get<IConfigurationSession>());
      }

      return base.CreateCommand<T>();
    }

    /// <summary>
    /// Update a unit.
    /// </summary>
    /// <param name="unit">
    /// Unit to update.
    /// </param>
    /// <param name="scope">
    /// Parent scope.
    /// </param>
    public void UpdateUnit(Analysis unit, UnitLookupScope scope)
    {
      using (var cmd = CreateCommand<Commands.AnalysisUpdateCommand>())
      {
        cmd.Unit = unit;
        cmd.UnitLookupScope = scope;
        cmd.Execute();
      }
    }

    /// <summary>
    /// Delete a unit with given id.
    /// </summary>
    /// <param name="unitName">Unit to delete.</param>
    /// <param name="scope">Parent scope.</param>
    /// <returns>Id of the deleted record.</returns>
    public long DeleteUnit(IUnitName unitName, UnitLookupScope scope)
    {
      // The command is disposed even if Execute throws. DeletedRecordId is read only after Execute
      // has succeeded.
      using (var cmd = CreateCommand<IDeleteUnitCommand>())
      {
        cmd.UnitName = unitName;
        cmd.UnitLookupScope = scope;
        ((IUnitCommand)cmd).Execute();

        return cmd.DeletedRecordId;
      }
    }

    /// <summary>
    /// Update migration version of analysis with given entity id.
    /// </summary>
    /// <param name="entityId">Entity id of analysis.</param>
    /// <param name="analysisMigrationVersion">Migration version.</param>
    public void UpdateMigrationVersion(int entityId, int analysisMigrationVersion)
    {
      // Do not update entity, if database is offline
      if (Configuration.Application.IsOffline)
      {
        return;
      }

      var analysisDao = new AnalysisDao();
      analysisDao.UpdateMigrationVersion(entityId, analysisMigrationVersion);

      // invalidate entity cache
      ((Configuration)(object)Configuration).InvalidateEntityCache<Entities.Analysis>();
    }

    /// <summary>
    /// Retrieves all analysess from the given configurations, irrespective
    /// of any access rights.
    /// </summary>
    /// <param name="entityIds">Entity ids from analysess to be retrieved.</param>
    /// <returns>Analysess.</returns>
    public IReadOnlyList<UnitListItem> GetUnitListWihtoutAccessRights(IReadOnlyList<long> entityIds)
    {
      var analysisDao = new AnalysisDao();
      // This read goes straight to the DAO, not through Configuration, so access-right scoping is
      // not applied.
      return analysisDao.ReadAnalysisByEntityIds(entityIds);
    }

    /// <summary>
    /// Get analysis with given entity id.
    /// </summary>
    /// <param name="entityId">
    /// Entity id of analysis.
    /// </param>
    /// <returns>
    /// The <see cref="Analysis"/>.
    /// </returns>
    public Analysis GetAnalysisDefinitionByEntityId(int entityId)
    {
      using (IDatabaseConnection con = Database.OpenConnection())
      {
        var analysisDao = new AnalysisDao
        {
          Connection = con,
          EnterpriseDifferentiator = DaoTools.CreateEnterpriseDifferentiator()
        };

        // The entity is read by id from the database, not from the configuration cache.
        var analysisDataEntity = analysisDao.ReadById(entityId, true);
        return BuildAnalysis(analysisDataEntity);
      }
    }

    /// <summary>
    /// Retrieve all unit uids of contained in the configuration. Which unit uids are retrieved depends on
    /// the given options. Units may be target of security configuration.
    /// </summary>
    /// <param name="lookupOptions">
    /// The scope for which to get the unit uids.
    /// </param>
    /// <returns>
    /// The collection of unit uids.
    /// </returns>
    public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
    {
      var entityLookupOptions = lookupOptions.ToEntityLookupOptions<Entities.Analysis>();
      var allAnalysis = Configuration
                          .GetEntities<Entities.Analysis>(entityLookupOptions)
                          .Where(e => e.GetEntityState(Services) != ProcessState.New)
                          .Select(e => e.Name);
      return NamesToUids(allAnalysis);
    }

    /// <summary>
    /// Gets a unit.
    /// </summary>
    /// <param name="unitName">
    /// The name of the unit to get.
    /// </param>
    /// <param name="scope">
    /// Determines the scope in which the unit is to be retrieved.
    /// </param>
    /// <returns>
    /// The unit or null, if no unit for the given unit name exists.
    /// </returns>
    public override Analysis GetUnit(IUnitName unitName, UnitLookupOptions scope)
    {
      return BuildAnalysis(unitName.UnitName, scope);
    }

    /// <summary>
    /// Gets all units that depend on the given unit by the <see cref="IUnitName"/>
    /// the depending unit have set.
    /// </summary>
    /// <param name="unit">
    /// The unit depending on.
    /// </param>
    /// <returns>
    /// A list of unit <see cref="IUnitName"/>s describing the units that depend on
    /// the given unit.
    /// </returns>
    public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
    {
      var analysis = unit as Analysis;

      // A unit passed in as something other than an Analysis is reloaded by name across the
      // configuration hierarchy. If nothing is found, null is returned instead of an empty
      // collection.
      if (null == analysis)
      {
        analysis = GetUnit(unit, UnitLookupOptions.ConfigurationHierarchy);

        if (null == analysis)
        {
          return null;
        }
      }

      UnitNameCollection names = new UnitNameCollection();

      // Only an analysis whose query is looked up in Configuration scope adds the query as a
      // dependency. Queries in This or AppConfiguration scope are not reported.
      if (analysis.QueryLookupScope == UnitLookupScope.Configuration)
      {
        UnitServiceTools.AddDependentQuery(names, analysis.QueryName);
      }

      if (null != analysis.Tables)
      {
        foreach (var fieldTable in analysis.Tables)
        {
          if (null != fieldTable.Fields)
          {
            foreach (var field in fieldTable.Fields)
            {
              UnitServiceTools.AddDependentField(
                names,
                fieldTable.InfoAreaId,
                field.FieldId);

              // The category is added for every field, including fields with no category name.
              UnitServiceTools.AddDependentUnit(
                names,
                UnitType.Category,
                field.CategoryName);
            }
          }
        }
      }

      if (null != analysis.Values)
      {
        foreach (var value in analysis.Values)
        {
          // Each value's label text entry counts as a dependency.
          UnitServiceTools.AddDependentText(Configuration, names, value.Label);
        }
      }

      return names;
    }

    /// <summary>
    /// Build analysis unit list.
    /// </summary>
    /// <param name="scope">
    /// The scope.
    /// </param>
    /// <returns> The <see cref="UnitList"/>. </returns>
    private UnitList BuildAnalysisUnitList(UnitLookupOptions scope)
    {
      // Null is returned when the configuration is not the concrete Configuration type or the
      // scope gives no access, so callers must handle a null list.
      var configuration = Configuration as Configuration;
      if (configuration == null)
      {
        return null;
      }

      UnitConfigurationAccessInfo accessInfo = configuration.GetAccessInfo((UnitLookupScope)scope);

      if (null == accessInfo || null == accessInfo.Configuration)
      {
        return null;
      }

      var  analysisLookupOptions = scope.ToEntityLookupOptions<Entities.Analysis>();
      var allEntryList = accessInfo.Configuration
        .GetEntities<Entities.Analysis>(analysisLookupOptions)
        .Where(entity => (entity.Options & 512) == 0 &&
            (entity.ProcessId < 0 || entity.GetEntityState(Services) != ProcessState.New))
        .OrderBy(entity => entity.Name)
        .Select(analysis => BuildUnitListItem(analysis));

      return UnitTools.BuildUnitList(UnitType.Analysis, null, (UnitLookupScope)scope, allEntryList);
    }

    /// <summary>
    /// Build analysis settings.
    /// </summary>
    /// <param name="config">
    /// The configuration.
    /// </param>
    /// <returns> The <see cref="AnalysisSettings"/>. </returns>
    private static AnalysisSettings BuildAnalysisSettings(IConfiguration config)
    {
      var configuration = (Configuration)config;
      var settings = new AnalysisSettings();
      settings.ChartTypes = AnalysisChartTypeService.BuildAnalysisChartTypes(config).ToArrayOrNull();

      // Field types, flags and functions are looked up in this or a parent configuration through
      // the shared static lookup options.
      var fieldTypes = configuration.GetEntities<Entities.AnalysisFieldType>(_defaultAnalysisFieldTypeLookupOptions);
      settings.FieldTypes = fieldTypes.Select(fieldType => BuildAnalysisFieldType(fieldType)).ToArrayOrNull();

      var flags = configuration.GetEntities<Entities.AnalysisFlag>(_defaultAnalysisFlagLookupOptions);
      settings.Flags = flags.Select(flag => BuildAnalysisFlag(flag)).ToArrayOrNull();
      var functions = configuration.GetEntities<Entities.AnalysisFunction>(_defaultAnalysisFunctionLookupOptions);
      settings.Functions = functions.Select(function => AnalysisFunctionService.BuildAnalysisFunction(configuration, function)).ToArrayOrNull();

      // get all date anlysis categories
      var analysisCategories = new List<Entities.AnalysisCategory>();
      // Date categories come from a comma-separated setting. Names that are "$" or cannot be
      // resolved are skipped silently. An empty or missing setting leaves Categories unset.
      string dateCategoryNames = ((IWebConfigurationValueService)config)["Analysis.DateCategories"];
      if (!string.IsNullOrEmpty(dateCategoryNames))
      {
        // The parts are not trimmed, so a name with a surrounding space will not resolve.
        string[] categoryNames = dateCategoryNames.Split(',');
        foreach (string categoryName in categoryNames)
        {
          if (categoryName != "$"
              && configuration.TryGetByName(categoryName, _defaultAnalysisCategoryLookupOptions, out Entities.AnalysisCategory analysisCategory))
          {
            analysisCategories.Add(analysisCategory);
          }
        }
      }

      // Categories stays null rather than becoming an empty array when nothing resolves, matching
      // the ToArrayOrNull calls above.
      if (analysisCategories.Count > 0)
      {
        settings.Categories = new AnalysisCategory[analysisCategories.Count];

        int targetIndex = 0;
        foreach (var category in analysisCategories)
        {
          settings.Categories[targetIndex++] = AnalysisCategoryService.BuildAnalysisCategory(configuration, category, 10);
        }
      }

      return settings;
    }

    /// <summary>
    /// Build analysis for given analysis name.
    /// </summary>
    /// <param name="analysisName">Name of requested analysis.</param>
    /// <param name="scope">Scope.</param>
    /// <returns>
    /// The <see cref="Analysis"/>.
    /// </returns>
    private Analysis BuildAnalysis(string analysisName, UnitLookupOptions scope)
    {
      var configuration = Configuration as Configuration;
      if (configuration == null)
      {
        return null;
      }

      UnitConfigurationAccessInfo accessInfo = configuration.GetAccessInfo((UnitLookupScope)scope);

      // Unlike the list builder, this does not check accessInfo itself for null.
      if (null == accessInfo.Configuration)
      {
        return null;
      }

      var analysisLookupOptions = scope.ToEntityLookupOptions<Entities.Analysis>();
      if (!accessInfo.Configuration.TryGetByName(analysisName, analysisLookupOptions, out Entities.Analysis analysis))
      {
        return null;
      }

      return BuildAnalysis(analysis);
    }

    /// <summary>
    /// Build analysis flag from analysis flag.
    /// </summary>
    /// <param name="entity">
    /// The entity.
    /// </param>
    /// <returns> The <see cref="AnalysisFlag"/>. </returns>
    private static AnalysisFlag BuildAnalysisFlag(Entities.AnalysisFlag entity)
    {
      var flag = new AnalysisFlag();
      flag.DisplayOrder = entity.DisplayOrder;
      flag.FieldTypes = entity.FieldTypes;
      flag.Func = entity.Function;
      flag.Mask = entity.Mask;
      flag.Name = entity.Name;
      return flag;
    }

    /// <summary>
    /// Build analysis field type from analysis field type.
    /// </summary>
    /// <param name="entity">
    /// The entity.
    /// </param>
    /// <returns> The <see cref="AnalysisFieldType"/>. </returns>
    private static AnalysisFieldType BuildAnalysisFieldType(Entities.AnalysisFieldType entity)
    {
      var fieldType = new AnalysisFieldType();
      fieldType.Mask = entity.Mask;
      fieldType.Name = entity.Name;
      fieldType.Short = entity.ShortName;
      return fieldType;
    }

    /// <summary>
    /// Build analysis from analysis entity.
    /// </summary>
    /// <param name="entity">
    /// The entity.
    /// </param>
    /// <returns> The <see cref="Analysis"/>. </returns>
    private Analysis BuildAnalysis(Entities.Analysis entity)
    {
      // A draft analysis is hidden: when ProcessId is zero or positive and the process state is
      // New, the method returns null. A negative ProcessId skips that state check entirely, which
      // matches the filter used when building the unit list.
      if (entity.ProcessId >= 0 && entity.GetEntityState(Services) == ProcessState.New)
      {
        return null;
      }

      IConfiguration config = Configuration;

      Analysis analysis = new Analysis()
      {
        UnitName = entity.Name,
        MaxBars = entity.MaxBars,
        Options = (AnalysisOptions)entity.Options,
        UnitId = entity.Id,
        CreationTime = entity.CreationTime,
        LastWriteTime = entity.LastWriteTime,
        UserName = entity.UserName,
        Description = entity.Description,
        MigrationVersion = entity.MigrationVersion,
      };

      // copy base
      UnitTools.Init(analysis, config, UnitType.Analysis, entity);

      // Flags is compared against exact values, not tested bit by bit. Only exactly 0x01 or 0x02
      // selects another scope, so a value such as 0x03 falls back to This.
      switch (entity.Flags)
      {
        case 0x01:
          analysis.QueryLookupScope = UnitLookupScope.Configuration;
          break;
        case 0x02:
          analysis.QueryLookupScope = UnitLookupScope.AppConfiguration;
          break;
        default:
          analysis.QueryLookupScope = UnitLookupScope.This;
          break;
      }

      analysis.QueryName = entity.QueryName;

      var defaultValues = entity.DefaultValues;
      var values = entity.Values;
      var tables = entity.Tables;

      // map analysis table id to analysis table
      var analysisTableMap = new Dictionary<int, Entities.AnalysisTable>();

      // Null or empty collections leave Tables, DefaultValues and Values as null, never as empty
      // arrays.
      if (null != tables && tables.Count > 0)
      {
        TableCache tableCache = TableCache.Current;
        analysis.Tables = new AnalysisFieldTable[tables.Count];
        for (int tableIndex = 0; tableIndex < analysis.Tables.Length; tableIndex++)
        {
          var analysisTable = tables[tableIndex];
          analysis.Tables[tableIndex] = new AnalysisFieldTable();
          analysis.Tables[tableIndex].Id = analysisTable.AnalysisTableId;
          // Tables are stored by TableId, but the unit exposes InfoAreaId. GetDependentUnits
          // relies on this InfoAreaId together with the field's converted FieldId.
          analysis.Tables[tableIndex].InfoAreaId = tableCache.TableIdToInfoAreaId(analysisTable.TableId);
          analysis.Tables[tableIndex].Occurrence = analysisTable.Occurrence;
          // The map is keyed by AnalysisTableId so default values can find their table. If two
          // tables share an id, the later one wins.
          analysisTableMap[analysisTable.AnalysisTableId] = analysisTable;

          var analysisFields = analysisTable.Fields;
          if (null != analysisFields && analysisFields.Count > 0)
          {
            var fieldsForTable = new AnalysisField[analysisFields.Count];
            for (int fieldIndex = 0; fieldIndex < fieldsForTable.Length; fieldIndex++)
            {
              var analysisField = analysisFields[fieldIndex];
              AnalysisField field = new AnalysisField()
              {
                DefaultEnd = analysisField.DefaultEnd,
                DefaultStart = analysisField.DefaultStart,
                FieldId = tableCache.GetCrmFieldId(analysisTable.TableId, analysisField.FieldId),
                Flags = analysisField.Flags
              };

              // When flag bit 16 is set on a field, bit 128 is also set on the field sent out. For
              // example, stored flags 0x10 become 0x90. The stored entity is not changed, so this
              // mapping runs every time the analysis is built.
              if ((field.Flags & 16) != 0)
              {
                field.Flags |= 128;
              }

              field.ListColNr = analysisField.ListColumnNo;
              field.ListWidth = analysisField.ListWidth;
              field.Options = analysisField.Options;
              field.Slices = analysisField.Slices;

              // Only fields with a category name get a built Category. All other fields get null
              // explicitly.
              if (!string.IsNullOrEmpty(analysisField.AnalysisCategoryName))
              {
                field.CategoryName = analysisField.AnalysisCategoryName;
                field.Category = AnalysisCategoryService.BuildAnalysisCategory(config, analysisField.AnalysisCategoryName, UnitLookupOptions.ConfigurationHierarchy);
              }
              else
              {
                field.Category = null;
              }
              fieldsForTable[fieldIndex] = field;
            }

            analysis.Tables[tableIndex].Fields = fieldsForTable;
          }
        }
      }

      if (null != defaultValues && defaultValues.Count > 0)
      {
        analysis.DefaultValues = new AnalysisDefaultValue[defaultValues.Count];
        TableCache tableCache = TableCache.Current;
        for (int defaultValueIndex = 0; defaultValueIndex < analysis.DefaultValues.Length; defaultValueIndex++)
        {
          var entityDefaultValue = defaultValues[defaultValueIndex];
          var defaultValue = new AnalysisDefaultValue();
          defaultValue.TableId = entityDefaultValue.AnalysisTableId;
          defaultValue.Type = entityDefaultValue.AnalysisType;
          defaultValue.ValueName = entityDefaultValue.ValueName;
          defaultValue.CategoryName = entityDefaultValue.CategoryName;

          if (entityDefaultValue.AnalysisTableId >= 0)
          {
            // A default value with a non-negative AnalysisTableId must point to a table of this
            // analysis. This only works because the table loop above fills analysisTableMap first.
            // Moving this block ahead of the table loop would make every such default value throw.
            if (!analysisTableMap.TryGetValue(entityDefaultValue.AnalysisTableId, out Entities.AnalysisTable analysisTable))
            {
              throw new ConfigurationDatabaseException("Failed to build analysis! Invalid default value.");
            }

            // The table's TableId is used, not the analysis-local table id, because GetCrmFieldId
            // works with the table id.
            defaultValue.FieldId = tableCache.GetCrmFieldId(analysisTable.TableId, entityDefaultValue.FieldId);
          }
          else
          {
            // A negative AnalysisTableId means there is no table to map through, so FieldId is
            // copied as stored. There is no table-id lookup in this case.
            defaultValue.FieldId = entityDefaultValue.FieldId;
          }

          analysis.DefaultValues[defaultValueIndex] = defaultValue;
        }
      }

      if (null != values && values.Count > 0)
      {
        analysis.Values = values.Select(
            v =>
            new AnalysisValue
            {
              FixedStatType = v.FixedAnalysisType,
              Id = v.AnalysisValueId,
              Label = TextTools.BuildTextEntry(config, v.TextGroupId, v.TextId),
              Options = v.Options,
              Formula = v.Formula,
              Type = v.ValueType,
              Name = v.ValueName
            }).ToArray();
      }

      return analysis;
    }

    /// <summary>
    /// Build unit list item from analysis
    /// </summary>
    /// <param name="analysis">Analysis entity.</param>
    /// <returns>
    /// The <see cref="UnitListItem"/>.
    /// </returns>
    private static UnitListItem BuildUnitListItem(Entities.Analysis analysis)
    {
      if (null == analysis)
      {
        return null;
      }

      return new UnitListItem()
      {
        EntityId = analysis.Id,
        Name = analysis.Name,
        CreationTime = analysis.CreationTime,
        LastWriteTime = analysis.LastWriteTime,
        UserName = analysis.UserName,
        Options = analysis.Options,
        MigrationVersion = analysis.MigrationVersion,
      };
    }
    #endregion Methods
  }
}
