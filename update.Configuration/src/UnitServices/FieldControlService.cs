/*
 * Reads field control entities for a field group and control type across a configuration hierarchy
 * and merges them into one FieldControl unit. It also creates the update and delete commands for
 * those units. TryGetEntities collects the matching entities, most derived first, and
 * BuildFieldControl also collects the entities of the Default_ control type. FieldControlBuilder
 * then layers the entities from root to most derived. BuildPanels fills the builder's shared
 * _fields list, so the field attribute passes and the LinkId clean-up in Build must run after it.
 * The Default_ entities only fill in field attributes for keys that the control's own entities
 * leave undefined.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using update.Configuration.Caches;
using PanelId = System.Int32;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao;
using update.Configuration.Differentiator;
using update.Configuration.Entities;
using update.Configuration.Extensions;
using update.Configuration.Lib;
using update.Configuration.UnitServices.Commands;
using update.Configuration.Units;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using FieldId = System.Int32;
using FieldControl = update.Configuration.Contracts.FieldControl;
using FieldControlEntity = update.Configuration.Entities.FieldControl;
using FieldAttribute = update.Configuration.Contracts.FieldAttribute;
using FieldAttributeEntity = update.Configuration.Entities.FieldAttribute;
using FieldControlAttribute = update.Configuration.Contracts.FieldControlAttribute;
using FieldControlAttributeEntity = update.Configuration.Entities.FieldControlAttribute;
using FieldGroup = update.Configuration.Entities.FieldGroup;

namespace update.Configuration.UnitServices
{
  [UnitService(typeof(IFieldControlService), typeof(FieldControl), UnitType.FieldControl)]
  internal sealed class FieldControlService : UnitServiceBase<FieldControl>, IFieldControlService
  {
    #region Fields

    /// <summary>
    /// Lookup options for the Default_ entities in BuildFieldControl. They search this
    /// configuration or a parent configuration, with the NoCachePut cache policy, whatever scope
    /// the caller asked for.
    /// </summary>
    private static readonly EntityLookupOptions<FieldControlEntity>
      _defaultFieldControlLookupOptions =
        new EntityLookupOptions<FieldControlEntity>(EntityLookupScope.ThisOrParentConfiguration, CachePolicy.NoCachePut);

    /// <summary>
    /// Used for every field group lookup, by id or by name, so that field groups always resolve
    /// through the configuration hierarchy.
    /// </summary>
    private static readonly EntityLookupOptions<FieldGroup>
      _defaultFieldGroupLookupOptions =
        new EntityLookupOptions<FieldGroup>(EntityLookupScope.ThisOrParentConfiguration, CachePolicy.NoCachePut);

    #endregion Fields

    #region Constructors

    [System.Diagnostics.CodeAnalysis.SuppressMessage(
      "Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Cannot put the contents into a variable declaration because the type is a generic type.")]
    static FieldControlService()
    {
      // Runs once before the service is first used. Collections of field control entities then
      // take an entity's name from its Key.
      EntityCollection<FieldControlEntity>.NameProjector = fgc => fgc.Key;
    }

    public FieldControlService()
      : base(UnitType.FieldControl)
    {
    }

    #endregion Constructors

    #region Public methods

    /// <summary>
    /// Defaults to a lookup across the configuration hierarchy. Returns null when no entity matches
    /// the group and control type.
    /// </summary>
    public FieldControl GetUnit(string fieldGroupName, FieldControlType fieldControlType)
    {
      return BuildFieldControl(this, fieldGroupName, fieldControlType, UnitLookupOptions.ConfigurationHierarchy);
    }

    public FieldControl GetUnit(string fieldGroupName, FieldControlType fieldControlType, UnitLookupOptions lookupOptions)
    {
      return BuildFieldControl(this, fieldGroupName, fieldControlType, lookupOptions);
    }

    #endregion publicmethods

    #region UnitServiceBase<FieldControl> implementation

    public override T CreateCommand<T>()
    {
      // Any of the three update command types gets the same concrete command, which is bound to
      // the current configuration session. Other requested types fall through to the base class.
      if ((typeof(T) == typeof(IUpdateUnitCommand<FieldControl>))
        || (typeof(T) == typeof(FieldControlUpdateCommand)) || (typeof(T) == typeof(IFieldControlUpdateCommand)))
      {
        return (T)(object)new FieldControlUpdateCommand(Services.Get<IConfigurationSession>());
      }

      if (typeof(T) == typeof(IDeleteUnitCommand))
      {
        return (T)(object)new FieldControlDeleteCommand(Services.Get<IConfigurationSession>());
      }

      return base.CreateCommand<T>();
    }

    public void UpdateUnit(FieldControl unit)
    {
      // The using block disposes the command after Execute, including when Execute throws.
      using (var command = new FieldControlUpdateCommand(Services.Get<IConfigurationSession>()))
      {
        command.Unit = unit;
        command.Execute();
      }
    }

    public void DeleteUnit(string fieldGroupName, FieldControlType fieldControlType)
    {
      // The sub name is the enum name of the control type. GetUnit(IUnitName) parses it back with
      // FieldControl.ToFieldControlType.
      DeleteUnit(UnitName.Create(UnitType.FieldControl, fieldGroupName, fieldControlType.ToString()));
    }

    public void DeleteUnit(IUnitName unitName)
    {
      using (var command = new FieldControlDeleteCommand(Services.Get<IConfigurationSession>()))
      {
        command.UnitName = unitName;
        command.Execute();
      }
    }

    #endregion UnitServiceBase<FieldControl> implementation
    
    #region IFieldControlService implementation

    public void UpdateCustomization(string fieldGroupName, FieldControlType fieldControlType, IList<FieldControlCustomization> customizations)
    {
      var command = new FieldControlCustomizationUpdateCommand(Services.Get<IConfigurationSession>())
      {
        FieldGroupName = fieldGroupName,
        FieldControlType = fieldControlType
      };
      // The given customizations are copied into the command's own list before it executes.
      command.Customizations.AddRange(customizations);
      command.Execute();
    }

    public void DeleteCustomization(string fieldGroupName, FieldControlType fieldControlType)
    {
      DeleteCustomization(UnitName.Create(UnitType.FieldControl, fieldGroupName, fieldControlType.ToString()));
    }

    public void DeleteCustomization(IUnitName unitName)
    {
      new FieldControlCustomizationDeleteCommand(Services.Get<IConfigurationSession>())
      {
        UnitName = unitName
      }.Execute();
    }

    #endregion IFieldControlService implementation
    
    #region Protected methods

    public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
    {
      // Any scope other than Private throws, so listing unit ids is restricted to the current
      // configuration's cached entities.
      if ((UnitLookupScope)lookupOptions != UnitLookupScope.Private)
      {
        throw new NotSupportedException("Getting field configurations is only supported for scope 'Private'!");
      }

      Configuration configuration = Configuration as Configuration;
      if (configuration == null)
      {
        // A configuration that is not the concrete Configuration type has no entity cache to read,
        // so the result is empty.
        return new List<IUnitUid>();
      }

      IList<FieldControlEntity> controls =
        configuration.GetCachedEntities<FieldControlEntity>();
      // Evaluated lazily. Each cached entity gives one uid, made from its group name and its
      // control type name.
      return controls.Select(control => CreateUnitUid(control.FieldGroupName, control.ControlType.ToString()));
    }

    public override FieldControl GetUnit(IUnitName unitName, UnitLookupOptions scope)
    {
      // The unit name holds the field group name, and the sub name holds the control type as text.
      return BuildFieldControl(this, unitName.UnitName, FieldControl.ToFieldControlType(unitName.UnitSubName), scope);
    }

    public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
    {
      FieldControl fieldControl = unit as FieldControl;
      // Returns null for a unit that is not a FieldControl or that has no panels.
      if (fieldControl == null)
      {
        return null;
      }
      if ((fieldControl.Panels != null) && (fieldControl.Panels.Length > 0))
      {
        UnitNameCollection dependentUnits = new UnitNameCollection();
        // Walks the Panels array only, not the Children of each panel. Each label adds a text
        // dependency, and each field adds a field dependency keyed by info area and field id.
        foreach (var panel in fieldControl.Panels)
        {
          if(panel.Label != null)
          {
            UnitServiceTools.AddDependentText(Configuration, dependentUnits, panel.Label);
          }
          if ((panel.Fields != null) && (panel.Fields.Length > 0))
          {
            foreach (var field in panel.Fields)
            {
              UnitServiceTools.AddDependentField(dependentUnits, field.InfoAreaId, field.FieldId);
            }
          }
        }
        return dependentUnits;
      }
      return null;
    }

    #endregion Protected methods

    #region Internal methods

    internal static FieldControl BuildFieldControl(
      UnitServiceBase unitService, int fieldGroupId, FieldControlType fieldControlType, UnitLookupOptions scope)
    {
      FieldGroup fieldGroup;
      // Resolves the group id to its group, then builds by group name. Returns null when the group
      // cannot be found.
      if (!EntityHierarchy.TryGetById(unitService.Configuration, fieldGroupId, _defaultFieldGroupLookupOptions, out fieldGroup))
      {
        return null;
      }
      return BuildFieldControl(unitService, fieldGroup.Name, fieldControlType, scope);
    }

    internal static FieldControl BuildFieldControl(
      IList<FieldControlEntity> entities, IServiceLocator services, IConfiguration config, IList<FieldControlEntity> defaultEntities)
    {
      // The config argument must be the concrete Configuration type, or the cast throws. The
      // entities must be non-empty and ordered most derived first, because the builder treats the
      // first one as the primary entity.
      return new FieldControlBuilder(services, (Configuration)config, entities) { DefaultEntities = defaultEntities }.Build();
    }

    internal static FieldControl BuildFieldControl(
      UnitServiceBase unitService, string fieldGroupName, FieldControlType fieldControlType, UnitLookupOptions scope)
    {
      // Get the primary entities
      IConfiguration primaryConfig = unitService.Configuration;
      // The caller's scope applies only to the primary entities. Default entities always use the
      // hierarchy-wide options.
      var lookupOptions = Units.UnitTools.ToEntityLookupOptions<FieldControlEntity>(scope);
      List<FieldControlEntity> entities = TryGetEntities(primaryConfig, primaryConfig, fieldGroupName,
        fieldControlType, lookupOptions).ToList();
      // Returns null when no entity exists for the requested type, even if Default_ entities
      // exist.
      if (entities.Count == 0)
      {
        return null;
      }
      // Get the default entities
      List<FieldControlEntity> defaultEntities = TryGetEntities(primaryConfig, primaryConfig, fieldGroupName,
        FieldControlType.Default_, _defaultFieldControlLookupOptions).ToList();

      return BuildFieldControl(entities, unitService.Services, primaryConfig, defaultEntities);

    }

    /// <summary>
    /// A lazy recursive iterator that yields the chain of matching entities, most derived first. It
    /// tracks the field group configuration and the field control configuration separately, so each
    /// one can move up the hierarchy on its own. Nothing runs until the result is enumerated, and
    /// callers materialize it with ToList. When the field group is not found, the sequence is
    /// empty.
    /// </summary>
    internal static IEnumerable<FieldControlEntity> TryGetEntities(
      IConfiguration fieldControlConfiguration, IConfiguration fieldGroupConfiguration, string fieldGroupName, 
        FieldControlType fieldControlType, EntityLookupOptions<FieldControlEntity> entityLookupOptions)
    {
      // Get the FieldGroup from the FieldGroup configuration hierarchy
      FieldGroup fieldGroup;
      if (!EntityHierarchy.TryGetByName(fieldGroupConfiguration, fieldGroupName, _defaultFieldGroupLookupOptions,
        out fieldGroup))
      {
        yield break;
      }
      // Get the FieldControl from the FieldControl configuration hierarchy
      string name = FieldControlEntity.FormatName(fieldGroup.Id, fieldControlType);
      FieldControlEntity fieldControl;
      // The return value is ignored. The null check below treats a failed lookup as "not found in
      // this configuration".
      EntityHierarchy.TryGetByName(fieldControlConfiguration, name, entityLookupOptions, out fieldControl);

      if(fieldControl != null)
      {
        yield return fieldControl;
      }
      // No control was found here, but the group extends its parent. The search continues from the
      // configuration above the one that owns the group, while the control configuration stays the
      // same.
      if (fieldControl == null && fieldGroup.ExtendsParent)
      {
        var parent = fieldGroupConfiguration.FindParent(fieldGroup.ConfigId);
        // Recursion stops at the top of the hierarchy, when the owning configuration has no
        // parent.
        if (parent != null && parent.HasParent())
        {
          IEnumerable<FieldControlEntity> parentEntities = TryGetEntities(fieldControlConfiguration, (Configuration)parent.Parent,
            fieldGroupName, fieldControlType, entityLookupOptions);
          foreach (var entity in parentEntities)
          {
            yield return entity;
          }
        }
      }
      else if(fieldControl != null && fieldControl.ExtendsParent)
      {
        var parent = fieldControlConfiguration.FindParent(fieldControl.ConfigId);
        if (parent != null && parent.HasParent())
        {
          IEnumerable<FieldControlEntity> parentEntities = TryGetEntities((Configuration)parent.Parent, fieldGroupConfiguration,
            fieldGroupName, fieldControlType, entityLookupOptions);
          foreach (var entity in parentEntities)
          {
            yield return entity;
          }
        }
      }
    }
    #endregion Internal methods

    #region Nested classes

    /// <summary>
    /// Merges an ordered list of entities into one unit. _entity, the first and most derived,
    /// provides the unit's identity, its sort fields and the panel customizations. _entities is
    /// walked in reverse so that later, more derived entities change what earlier ones built.
    /// _fields gathers every FieldInfo that BuildFields creates, for the attribute passes that
    /// follow.
    /// </summary>
    private class FieldControlBuilder
    {
      private readonly Configuration _config;
      private readonly IList<FieldControlEntity> _entities;
      private readonly FieldControlEntity _entity;
      private readonly IList<FieldInfo> _fields = new List<FieldInfo>();
      private readonly IServiceLocator _services;
      private readonly FieldControl _unit;
      /// <summary>
      /// Set for each entity in BuildPanels so that the warning in BuildFields names the control
      /// whose fields were dropped.
      /// </summary>
      private FieldControlEntity _currentControlEntity;

      public FieldControlBuilder(IServiceLocator services, Configuration config, IList<FieldControlEntity> entities)
      {
        _services = services;
        _config = config;
        // First throws on an empty list, so callers must pass at least one entity.
        _entity = entities.First();
        _entities = entities;

        FieldControl unit = _unit = new FieldControl
          {
            GroupId = _entity.FieldGroupId,
            UnitId = _entity.Id,
            ControlType = _entity.ControlType,
            InfoAreaId = TableCache.Current.TableIdToInfoAreaId(_entity.TableId),
            Description = _entity.Description
          };
        // The unit's name, id and configuration id come from the most derived entity.
        UnitTools.Init(unit, config, UnitType.FieldControl, _entity.Id, _entity.FieldGroupName, 
          _entity.ControlType.ToString(), _entity.ConfigId);
      }

      /// <summary>
      /// Set after construction through an object initializer. When it is null, the default
      /// attribute pass is skipped.
      /// </summary>
      public IList<FieldControlEntity> DefaultEntities { get; set; }

      public FieldControl Build()
      {
        // The attributes and sort fields only read entities, but BuildPanels fills _fields. The
        // field attribute loop and the LinkId loop below therefore depend on it having run first.
        BuildAttributes();
        BuildSortFields();
        BuildPanels();

        foreach (var fieldControlEntity in _entities.Reverse())
        {
          BuildFieldAttributes(fieldControlEntity);
        }

        foreach (var field in _fields)
        {
          // Runs after the attributes are matched, because attribute keys use the raw LinkId. For
          // example, a field with LinkId -3 got Nr 2 in BuildFields and is now set to LinkId -1.
          if (field.LinkId < -1)
          {
            field.LinkId = -1;
          }
        }

        return _unit;
      }

      private void BuildPanels()
      {
        // panelsByName lives across all entities, so a descendant can extend a panel by name. The
        // generator issues ids starting at 1, which leaves 0 to mean "no parent" when the panels
        // are ordered at the end.
        var panelsByName = new Dictionary<string, FieldPanel>();
        int panelIdGenerator = 1;

        foreach (var fieldControlEntity in _entities.Reverse())
        {
          _currentControlEntity = fieldControlEntity;

          // panelsById maps this entity's own panel ids to the panels they resolved to, for
          // AddToPanel targets and for fallback panels.
          var panelsById = new Dictionary<PanelId, FieldPanel>();
          var fieldsForAddToPanel = new List<Tuple<PanelId, IEnumerable<FieldInfo>>>();

          // BuildFields also appends to _fields. The remainingFields list shrinks as panels claim
          // their fields, and whatever is left goes into fallback panels.
          var remainingFields = BuildFields(fieldControlEntity.Fields).ToList();

          IDifferentiatorProvider differentiator = DaoTools.CreateConfigurationFromDatabaseDifferentiator();
          // The filtered panels replace the entity's Panels, so the entity object itself is
          // changed.
          fieldControlEntity.Panels = differentiator.Filter(fieldControlEntity.Panels);

          foreach (FieldControlPanel panelEntity in fieldControlEntity.Panels)
          {
            {
              var constPanelEntity = panelEntity;
              // The fields are claimed by panel id and removed from remainingFields, so that they
              // never end up in a fallback panel as well.
              var fieldsForPanel = remainingFields.Where(f => f.PanelId == constPanelEntity.Id).ToList();
              remainingFields.RemoveAll(f => f.PanelId == constPanelEntity.Id);

              FieldPanel parent;
              // A name already built, by an earlier entity or earlier in this one, means this
              // panel is a patch. Its id now resolves to the existing panel.
              if (panelsByName.TryGetValue(panelEntity.Name, out parent))
              {
                panelsById[panelEntity.Id] = parent;
                switch ((FieldPanelExtendAction)panelEntity.ExtendAction)
                {
                  case FieldPanelExtendAction.Append:
                    // Append keeps the existing fields and adds the patch's fields after them.
                    parent.Fields = (parent.Fields ?? new FieldInfo[] { }).Concat(fieldsForPanel).ToArray();
                    break;

                  case FieldPanelExtendAction.Override:
                  {
                    // Remove the fields set in this patch from the panel
                    var keysToRemove = new HashSet<string>(fieldsForPanel.Select(f => Field.FormatKey(f.InfoAreaId, f.LinkId, f.FieldId)));
                    // Override drops every existing field whose key matches a patch field. For
                    // example, a patch field with InfoAreaId "KP", LinkId -1 and FieldId 5 removes
                    // the existing "KP_-1_5".
                    parent.Fields = parent.Fields.Select(field => new {field, key = Field.FormatKey(field.InfoAreaId, field.LinkId, field.FieldId)})
                      .Where(a => !keysToRemove.Contains(a.key)).Select(a => a.field).ToArray();
                  }
                    break;

                  case FieldPanelExtendAction.OverrideAll:
                    // Replace all fields with those set in this patch
                    parent.Fields = new FieldInfo[] { };
                    // OverrideAll clears the panel first, so the panel ends up with exactly the
                    // patch's fields.
                    parent.Fields = (parent.Fields ?? new FieldInfo[] { }).Concat(fieldsForPanel).ToArray();
                    break;

                  case FieldPanelExtendAction.Remove:
                    // Remove this panel completely
                    panelsByName.Remove(panelEntity.Name);
                    break;
                }
              }
              else if (panelEntity.AddToPanel > 0 && fieldControlEntity.Panels.Any(p => p.Id == constPanelEntity.AddToPanel)
                && panelEntity.AddToPanel != panelEntity.Id)
              {
                // A panel that points at another panel in the same entity, and not at itself,
                // gives its fields to that target instead of becoming a panel. Its fields get the
                // target's PanelId. They are appended only after every panel of this entity is
                // built, so the target's position in the list does not matter. A ProcessId below
                // zero counts as Unchanged without asking the service.
                if ((panelEntity.ProcessId < 0 ? ProcessState.Unchanged : panelEntity.GetEntityState(_services)) != ProcessState.Delete)
                {
                  // find panel that should get the fields in my fieldsForPanel list
                  fieldsForPanel.ForEach(f => f.PanelId = constPanelEntity.AddToPanel);
                  fieldsForAddToPanel.Add(new Tuple<PanelId, IEnumerable<FieldInfo>>(panelEntity.AddToPanel, fieldsForPanel));
                }
              }
              else
              {
                // new Panel
                var panelState = panelEntity.ProcessId < 0 ? ProcessState.Unchanged : panelEntity.GetEntityState(_services);
                // A deleted new panel is skipped, and the fields it claimed are dropped with it.
                if (panelState != ProcessState.Delete)
                {
                  // Set new ParentId in case the parent tab was patched along the way (has a another ID than in the DB)
                  var parentId = panelEntity.ParentId;
                  // SingleOrDefault throws if two panels share the id. For example, a parent
                  // entity panel with id 7 named "Main" that was built with generated id 3 makes
                  // parentId 3. If the name was never built, the raw entity id is kept.
                  var parentPanel = fieldControlEntity.Panels.SingleOrDefault(x => x.Id == panelEntity.ParentId);
                  if (parentPanel != null)
                  {
                    FieldPanel parentPanel2;
                    if (panelsByName.TryGetValue(parentPanel.Name, out parentPanel2))
                      parentId = parentPanel2.Id;
                  }

                  // The attributes combine the panel's own attribute entities with legacy control
                  // attributes named with a "Tab_<panel id>" suffix.
                  parent = new FieldPanel
                  {
                    Id = panelIdGenerator++,
                    Name = panelEntity.Name,
                    Label = TextTools.BuildTextEntry(_config, panelEntity.TextGroupId, panelEntity.TextId),
                    ProcessId = panelEntity.ProcessId,
                    Type = panelEntity.Type_,
                    ParentId = parentId,
                    DisplayAs = (FieldPanelDisplayType) panelEntity.DisplayAs,
                    State = panelState,
                    Order = panelEntity.Order,
                    Fields = fieldsForPanel.ToArray(),
                    Attributes = panelEntity.Attributes.Select(BuildPanelAttribute).Concat(BuildLegacyPanelAttributes(fieldControlEntity, panelEntity.Id)).ToArrayOrNull()
                  };
                  panelsByName[parent.Name] = parent;
                  panelsById[panelEntity.Id] = parent;
                }
              }
            }
          }

          foreach (var tuple in fieldsForAddToPanel)
          {
            // A target panel skipped as deleted is not in panelsById, so its added fields are
            // dropped with it.
            FieldPanel target;
            if (panelsById.TryGetValue(tuple.Item1, out target))
              target.Fields = target.Fields.Concat(tuple.Item2).ToArray();
          }

          // Remaining fields
          foreach (var g in remainingFields.GroupBy(f => f.PanelId))
          {
            // Fields whose PanelId matches no panel of this entity get a fallback panel. For
            // example, fields with PanelId 4 form "Panel-4" with Order 4 and ParentId 0, so it is
            // top level. A panel with that name from an earlier entity is replaced.
            var panel = new FieldPanel { Id = panelIdGenerator++, Name = String.Concat("Panel-", g.Key), Order = g.Key, Fields = g.ToArray() };
            panelsById[g.Key] = panel;
            panelsByName[panel.Name] = panel;
          }
        }

        // The comparison is case-sensitive on both the key "collapsed" and the value "true".
        foreach (var panel in panelsByName.Values)
        {
          // Check if the panel has a "Collapsed" attribute which is set to "true"
          if (panel.Attributes != null && panel.Attributes.Any(attr => attr.Key == "collapsed" && attr.Value == "true"))
            panel.Collapsed = true;
        }

        // Apply Changes to Panel Attributes
        if (_entity.PanelCustomizations != null)
        {
          // Only the most derived entity's customizations apply, and unknown panel names are
          // ignored. A negative DisplayAs or Order means "keep". Collapsed is always overwritten.
          foreach (var customization in _entity.PanelCustomizations)
          { 
            FieldPanel panel;
            if (panelsByName.TryGetValue(customization.PanelName, out panel))
            {
              if (customization.DisplayAs >= 0)
                panel.DisplayAs = (FieldPanelDisplayType) customization.DisplayAs;
              if (customization.Order >= 0)
                panel.Order = customization.Order;
              panel.Collapsed = customization.Collapsed;
            }
          }   
        }

        // Order panels
        foreach (var panel in panelsByName.Values)
        {
          var panel2 = panel; // To avoid side effects
          // Children are found through the generated ids and sorted by Order. A panel whose
          // ParentId matches no surviving panel appears in neither list.
          panel.Children = panelsByName.Values.Where(p => p.ParentId == panel2.Id).OrderBy(p => p.Order).ToArrayOrNull();
        }
        // Only panels with ParentId 0 become top level, and the rest are reached through Children.
        _unit.Panels = panelsByName.Values.Where(p => p.ParentId == 0).OrderBy(p => p.Order).ToArray();
      }

      /// <summary>
      /// The first loop sets InfoAreaId and FieldTextId on the entities themselves before
      /// filtering. The second loop skips and counts any field whose table or CRM field id cannot
      /// be resolved. The panelId argument overrides each entity's own PanelId, but the call in
      /// this file does not pass it.
      /// </summary>
      private IEnumerable<FieldInfo> BuildFields(IEntityCollection<FieldControlField> fieldEntities, 
        FieldId? panelId = null)
      {
        if (fieldEntities == null)
        {
          return Enumerable.Empty<FieldInfo>();
        }

        var fields = new List<FieldInfo>();

        TableCache tableCache = TableCache.Current;
        int missingFields = 0;

        foreach (var fieldEntity in fieldEntities)
        {
          // resolve the FieldId in case the fieldControlField is from the FieldGroupOld
          fieldEntity.InfoAreaId = tableCache.TableIdToInfoAreaId(fieldEntity.TableId);
          if (!String.IsNullOrEmpty(fieldEntity.InfoAreaId))
          {
            var f = tableCache.GetField(fieldEntity.TableId, fieldEntity.FieldId);
            if (f != null)
            {
              fieldEntity.FieldTextId = f.FieldTextId;
            }
          }
        }
        IDifferentiatorProvider differentiator = DaoTools.CreateConfigurationFromDatabaseDifferentiator();
        fieldEntities = differentiator.Filter(fieldEntities);

        foreach (var fieldEntity in fieldEntities)
        {
          string infoAreaIdN;
          FieldId fieldIdN;
          string aliasN = null;
          // A negative TableId keeps the raw field id and leaves both the info area and the alias
          // null.
          if (fieldEntity.TableId < 0)
          {
            infoAreaIdN = null;
            fieldIdN = fieldEntity.FieldId;
          }
          else
          {
            // Resolve table Id to info area Id
            infoAreaIdN = tableCache.TableIdToInfoAreaId(fieldEntity.TableId);

            // If resolving table Id to info area Id does not work, skip field and proceed with the next one
            if (String.IsNullOrEmpty(infoAreaIdN))
            {
              ++missingFields;
              continue;
            }

            fieldIdN = tableCache.GetCrmFieldId(fieldEntity.TableId, fieldEntity.FieldId);

            // If resolving crm field Id to the new info area Id does not work, skip field and proceed with the next one
            if (fieldIdN < 0)
            {
              ++missingFields;
              continue;
            }

            // For example, the unit's own info area with a negative LinkId gives "Root". Info area
            // "KP" with LinkId 2 gives "KP2", and another info area "FI" with LinkId -1 gives
            // "FI".
            if (infoAreaIdN != _unit.InfoAreaId || fieldEntity.LinkId >= 0)
            {
              aliasN = String.Format(CultureInfo.InvariantCulture, "{0}{1}",
                infoAreaIdN,
                fieldEntity.LinkId >= 0 ? "" + fieldEntity.LinkId : "");
            }
            else
            {
              aliasN = "Root";
            }
          }

          TextEntry label = TextTools.BuildTextEntry(_config, fieldEntity.LabelTextGroupId, fieldEntity.LabelTextId);
          TextEntry toolTip = TextTools.BuildTextEntry(_config, fieldEntity.ToolTipTextGroupId, fieldEntity.ToolTipTextId);

          var fieldInfo = new FieldInfo
          {
            Alias = aliasN,
            Function = fieldEntity.Function,
            InfoAreaId = infoAreaIdN,
            LinkId = fieldEntity.LinkId,
            FieldId = fieldIdN,
            Flags = fieldEntity.Flags,
            PanelId = panelId ?? fieldEntity.PanelId,
            Label = label,
            Width = fieldEntity.Width,
            ToolTip = toolTip, 
            Token = fieldEntity.Token,
            Nr = fieldEntity.LinkId < 0 ? fieldEntity.LinkId * -1 - 1 : 0
          };
          fields.Add(fieldInfo);
        }

        // Log a warning, if the configuration could not be retrieved completely
        if (missingFields > 0)
        {
          Log.Current.Warning(LogFacilities.Default, String.Format(CultureInfo.InvariantCulture,
            "{0} field(s) were removed from control '{1}' of field group '{2}'. They may no longer exist in the data model. Please check your designer configuration!",
            missingFields, _currentControlEntity.ControlType, _currentControlEntity.FieldGroupName));
        }

        // Every built field is recorded for the attribute passes, including fields whose panel is
        // later deleted or dropped.
        _fields.AddRange(fields);

        return fields;
      }

      private static FieldPanelAttribute BuildPanelAttribute(FieldControlPanelAttribute attr)
      {
        // A negative edit mode means the attribute applies in all edit modes.
        return new FieldPanelAttribute
        {
          EditMode = attr.EditMode < 0 ? EditModes.All : (EditModes) attr.EditMode,
          Key = attr.Key,
          Value = attr.Value,
          ValueType = attr.ValueType
        };
      }

      /// <summary>
      /// Legacy panel attributes live on the control, with names ending in "Tab_&lt;panel id&gt;".
      /// The suffix is stripped and the rest is camel-cased. For example, "CollapsedTab_3" for
      /// panel 3 gives the camel-cased "Collapsed".
      /// </summary>
      private static IEnumerable<FieldPanelAttribute> BuildLegacyPanelAttributes(FieldControlEntity control, int panelId)
      {
        string suffix = "Tab_" + panelId;
        foreach (FieldControlAttributeEntity attribute in control.Attributes)
        {
          if (attribute.Name.EndsWith(suffix))
          {
            var name = attribute.Name.Substring(0, attribute.Name.Length - suffix.Length).ToCamelCase();
            yield return new FieldPanelAttribute(EditModes.All, name, attribute.Value, null);
          }
        }
      }

      private void BuildSortFields()
      {
        // Sort fields come only from the most derived entity, and no inheritance applies to them.
        var sortFields = _entity.SortFields;
        if (sortFields == null || !sortFields.Any())
        {
          _unit.SortFields = null;
          return;
        }

        TableCache tableCache = TableCache.Current;
        var unitSortFields = new List<SortField>();

        foreach (var sortFieldEntity in sortFields)
        {
          // A negative TableId means the control's own table. Sort fields that cannot be resolved
          // are skipped.
          int tableId = sortFieldEntity.TableId < 0 ? _entity.TableId : sortFieldEntity.TableId;
          string infoAreaId = tableCache.TableIdToInfoAreaId(tableId);
          if (String.IsNullOrEmpty(infoAreaId))
          {
            continue;
          }
          FieldId fieldId = tableCache.GetCrmFieldId(tableId, sortFieldEntity.FieldId);
          if (fieldId < 0)
          {
            continue;
          }
          var sortField = new SortField
          {
            InfoAreaId = infoAreaId,
            FieldId = fieldId,
            LinkId = sortFieldEntity.LinkId,
            Ascending = (sortFieldEntity.SortOrder == 0)
          };
          unitSortFields.Add(sortField);
        }
        // An empty result is stored as null instead of an empty array.
        _unit.SortFields = unitSortFields.Any() ? unitSortFields.ToArray() : null;
      }

      private void BuildAttributes()
      {
        var attributes = new List<FieldControlAttribute>();
        // The primary entity's attributes come first, then those of every other entity in chain
        // order. Keys are not de-duplicated, so a name can appear more than once.
        foreach (FieldControlAttributeEntity attribute in _entity.Attributes)
        {
          attributes.Add(new FieldControlAttribute { Key = attribute.Name, Value = attribute.Value });
        }
        foreach (FieldControlEntity control in _entities)
        {
          if (control.Id != _entity.Id)
          {
            foreach (FieldControlAttributeEntity attribute in control.Attributes)
            {
              attributes.Add(new FieldControlAttribute { Key = attribute.Name, Value = attribute.Value });
            }
          }
        }

        _unit.Attributes = attributes.Any() ? attributes.ToArray() : null;
      }

      /// <summary>
      /// Collects the attributes for one field key during a single entity's pass.
      /// FromDefaultControl records whether the key was first created by the Default_ pass, which
      /// lets the entity's own definitions block defaults.
      /// </summary>
      private class Field
      {
        /// <summary>
        /// Stays null until the first attribute is added.
        /// </summary>
        private IList<FieldAttribute> _attributes;

        public bool FromDefaultControl { get; set; }

        public IEnumerable<FieldAttribute> Attributes
        {
          get { return _attributes; }
        }

        public void AddAttribute(FieldAttribute attribute)
        {
          if (attribute == null)
            return;

          if (_attributes == null)
          {
            _attributes = new List<FieldAttribute>();
          }
          _attributes.Add(attribute);
        }

        public static string FormatKey(string infoAreaId, int linkId, int fieldId)
        {
          // String.Format writes a null info area as empty. For example, InfoAreaId "KP", LinkId
          // -1 and FieldId 5 give "KP_-1_5", and a null info area gives "_-1_5".
          return String.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}", infoAreaId, linkId, fieldId);
        }
      }

      /// <summary>
      /// This is called once per entity, from the root to the most derived. Each call overwrites
      /// the Attributes of every field it matches, so the most derived entity that defines attributes
      /// decides the final result.
      /// </summary>
      private void BuildFieldAttributes(FieldControlEntity entity)
      {
        var fieldAttributes = entity.FieldAttributes;
        var fieldsByKey = new Dictionary<string, Field>();
        Field defaultField = null;
        // The entity's own attributes are keyed first. The default pass then cannot add to those
        // keys, because they carry FromDefaultControl false.
        if (fieldAttributes != null && fieldAttributes.Count > 0)
        {
          defaultField = BuildFieldAttributes(entity, fieldsByKey);
        }

        BuildDefaultFieldAttributes(entity, fieldsByKey);

        // With no keys, the fields keep what earlier entities assigned.
        if (fieldsByKey.Count > 0)
        {
          foreach (FieldInfo field in _fields)
          {
            Field f;
            string key = Field.FormatKey(field.InfoAreaId, field.LinkId, field.FieldId);
            if (fieldsByKey.TryGetValue(key, out f))
            {
              // A matching key replaces the field's attributes, even those set by an earlier
              // entity.
              field.Attributes = f.Attributes.ToArrayOrNull();
            }
            else if (defaultField != null)
            {
              // An unmatched field falls back to the entity's default attribute set, from
              // attributes with a negative field id. Without one, the field keeps its current
              // attributes.
              field.Attributes = defaultField.Attributes.ToArrayOrNull();
            }
          }
        }
      }

      /// <summary>
      /// The Default_ entities are applied root to most derived. Keys created by defaults stay
      /// marked FromDefaultControl, so the defaults from every level accumulate instead of
      /// replacing each other.
      /// </summary>
      private void BuildDefaultFieldAttributes(FieldControlEntity entity, IDictionary<string, Field> fieldsByKey)
      {
        var defaultEntities = DefaultEntities;
        if (defaultEntities == null)
          return;

        foreach (var defaultEntity in defaultEntities.Reverse())
        {
          BuildDefaultFieldAttributes(entity, defaultEntity, fieldsByKey);
        }
       }

      private static void BuildDefaultFieldAttributes(FieldControlEntity entity, FieldControlEntity defaultEntity, IDictionary<string, Field> fieldsByKey)
      {
        var fieldAttributes = defaultEntity.FieldAttributes;
        if (fieldAttributes == null || fieldAttributes.Count <= 0)
          return;

        EditModes editMode;
        // Maps the control type to the edit mode bit that a default attribute must carry. Building
        // the Default_ control itself takes nothing from the defaults.
        switch (entity.ControlType)
        {
          case FieldControlType.Search:
            {
              editMode = EditModes.Search;
              break;
            }
          case FieldControlType.List:
            {
              editMode = EditModes.SearchResultList;
              break;
            }
          case FieldControlType.Default:
            {
              editMode = EditModes.Default;
              break;
            }
          case FieldControlType.Filter:
            {
              editMode = EditModes.Filter;
              break;
            }
          case FieldControlType.Default_:
            {
              return;
            }
          default:
            {
              editMode = EditModes.All;
              break;
            }
        }

        var tableCache = TableCache.Current;
        foreach (FieldAttributeEntity attrEntity in fieldAttributes)
        {
          // An attribute applies only when its EditMode mask shares a bit with the control's mode.
          if ((attrEntity.EditMode & (int)editMode) == 0)
            continue;

          var infoAreaId = tableCache.TableIdToInfoAreaId(attrEntity.TableId);
          var fieldId = tableCache.GetCrmFieldId(attrEntity.TableId, attrEntity.FieldId);

          // Unlike the entity pass, there is no check for negative or unresolved ids here, so the
          // key uses whatever the cache returns.
          var key = Field.FormatKey(infoAreaId, attrEntity.LinkId, fieldId);
          Field field;
          if (!fieldsByKey.TryGetValue(key, out field))
          {
            field = new Field { FromDefaultControl = true };
            fieldsByKey.Add(key, field);
          }

          // A key already defined by the entity itself is left untouched by the defaults.
          if (field.FromDefaultControl)
          {
            var attribute = new FieldAttribute
              {
                AdditionalInfo = attrEntity.AdditionalValue,
                AttributeId = (FieldAttributeId)attrEntity.AttributeId,
                EditMode = (EditModes)attrEntity.EditMode
              };
            field.AddAttribute(attribute);
          }
        }
      }

      /// <summary>
      /// Returns the Field created for the last new key whose field id is negative, or null when
      /// there is none. A negative TableId gives a null info area, and a negative FieldId is kept
      /// unmapped. For example, TableId -1, LinkId -1 and FieldId -1 give the key "_-1_-1" and
      /// become the default field.
      /// </summary>
      private static Field BuildFieldAttributes(FieldControlEntity entity, IDictionary<string, Field> fieldsByKey)
      {
        var fieldAttributes = entity.FieldAttributes;
        if (fieldAttributes == null)
          return null;

        Field defaultField = null;
        TableCache tableCache = TableCache.Current;

        foreach (FieldAttributeEntity attrEntity in fieldAttributes)
        {
          string infoAreaId = null;
          int tableId = attrEntity.TableId;
          int fieldId = attrEntity.FieldId;

          if (tableId >= 0)
          {
            infoAreaId = tableCache.TableIdToInfoAreaId(tableId);

            if (fieldId >= 0)
            {
              fieldId = tableCache.GetCrmFieldId(tableId, attrEntity.FieldId);
              // A field id with no CRM mapping drops the attribute entirely.
              if (fieldId < 0) // No mapping from database id to CRM id
              {
                continue;
              }
            }
          }

          string key = Field.FormatKey(infoAreaId, attrEntity.LinkId, fieldId);
          Field field;

          if (!fieldsByKey.TryGetValue(key, out field))
          {
            field = new Field() { FromDefaultControl = false };
            fieldsByKey.Add(key, field);

            // A negative field id marks the control-wide fallback set, which applies to fields
            // without a key of their own.
            if (fieldId < 0)
            {
              defaultField = field;
            }
          }

          var attribute = new FieldAttribute
          {
            AdditionalInfo = attrEntity.AdditionalValue,
            AttributeId = (FieldAttributeId)attrEntity.AttributeId,
            EditMode = (EditModes)attrEntity.EditMode
          };

          field.AddAttribute(attribute);
        }

        return defaultField;
      }
    }

    #endregion Nested classes
  }
}
