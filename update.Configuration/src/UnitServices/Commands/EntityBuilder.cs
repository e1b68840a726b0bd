/*
 * Turns contract units (actions, processes, process steps, analyses, forms, queries, menu items
 * and field controls) into entity graphs bound to the target configuration held by the context.
 * Several conversions also write to the database while they run. ToTextUid inserts text entries
 * for texts that have no valid uid yet. Process and step conversions create their actions through
 * ActionDao before they link the new ids. Analysis, query and menu conversions read any existing
 * row with the same id to carry over fields such as description and process id. Query node trees
 * and filter trees are flattened depth-first, so each node's list position becomes its id and its
 * parent's position becomes its parent id. Field ids are mapped through TableCache.Current, and
 * catalog codes through CatalogCache.Current.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Configuration.Exceptions;
using update.Configuration.Lib;
using update.Lib.Contracts.Exceptions;
using update.Lib.Extensions;

#endregion

namespace update.Configuration.UnitServices.Commands
{
   /// <summary>
   /// Summary description for EntityBuilder.
   /// </summary>
   internal class EntityBuilder
   {
      /// <summary>
      /// Marker searched for, case-insensitively, inside a query node's link type. The first
      /// occurrence is removed from the stored link type, and finding it sets IsOptional on the
      /// info area.
      /// </summary>
      private const string LinkTypeOptional = "optional";
      /// <summary>
      /// 
      ///  Context providing target- and source-configuration infos and database access.
      /// 
      /// </summary>
      private readonly IDbAccessorContext _context;

      #region Public Methods

      /// <summary>
      ///  Copies values from the specified action unit to a action entity.
      /// </summary>
      public Entities.Action ToEntity(Contracts.Action actionUnit)
      {
         // A null unit gives a null entity instead of an exception. The process conversion relies
         // on this and then stores -1 as the action id.
         if (actionUnit == null)
         {
            return null;
         }
         // OwnerType is required, so every caller in this class sets it on the unit before
         // converting. A unit reaching here without it throws before any entity is built.
         if (actionUnit.OwnerType == null)
         {
            throw new ArgumentException("Failed to create an action! Property 'OwnerType' must be set.", "actionUnit");
         }
         // The entity is only built here, not persisted; callers pass it to ActionDao.Create to
         // get the action id they link. ConfigId is taken from TargetConfiguration.ConfigId.
         var actionEntity = new Entities.Action
         {
            Arguments = EntityCollection.Create<Entities.ActionArgument>(),
            Flags = (int)actionUnit.Flags,
            TemplateName = actionUnit.TemplateName,
            OwnerType = actionUnit.OwnerType,
            ConfigId = _context.TargetConfiguration.ConfigId,
            VerticalId = _context.TargetConfiguration.Vertical,
         };

         // Arguments is enumerated without a null check, so the unit must supply a collection,
         // which may be empty. Arguments keep the order of the unit, and enum values such as
         // Direction are stored as their integer values.
         foreach (Contracts.ActionArgument argUnit in actionUnit.Arguments)
         {
            actionEntity.Arguments.Add(new Entities.ActionArgument
            {
               ArgumentDirection = (int)argUnit.Direction,
               ArgumentName = argUnit.Name,
               ArgumentValue = argUnit.Value,
               DataProvider = argUnit.DataProvider,
            });
         }

         return actionEntity;
      }

      /// <summary>
      /// Copies values from the specified process unit to a process entity.
      /// </summary>
      public Entities.Process ToEntity(Contracts.Process processUnit)
      {
         // processUnit must be non-null, as it is dereferenced at once. ToTextUid may insert a
         // help text entry into the target configuration before the process entity exists, and the
         // entity then stores the returned group id and text id.
         var helpText = ToTextUid(processUnit.HelpText);
         // Copy scalar properties to entity
         var processEntity = new Entities.Process
         {
            ConfigId = _context.TargetConfiguration.Id,
            Description = processUnit.Description,
            Flags = (int)processUnit.Flags,
            Header = processUnit.Header,
            HelpTextGroupId = helpText.TextGroupId,
            HelpTextId = helpText.TextId,
            Items = EntityCollection.Create<ProcessItem>(),
            Name = processUnit.Name,
            ProcessId = -1,
            StepName = processUnit.StepName,
            VerticalId = _context.TargetConfiguration.Vertical,
         };

         // Copy process items
         if (processUnit.DataProviders != null)
         {
            // One dao on the context connection serves every data provider. Each provider's action
            // is written to the database as soon as that item is reached, before the process
            // entity is returned to the caller.
            var dao = new ActionDao { Connection = _context.Connection };
            foreach (Contracts.ProcessDataProvider itemUnit in processUnit.DataProviders)
            {
               if (itemUnit.Action != null)
               {
                  // This writes the owner type onto the caller's own unit, because the action
                  // conversion throws when OwnerType is missing.
                  itemUnit.Action.OwnerType = Entities.Process.ItemTypeToActionOwnerType("data-provider");
               }
               Entities.Action actionEntity = ToEntity(itemUnit.Action);
               // An item without an action is still added, with ActionId -1 in place of a created
               // action id.
               int actionId = (actionEntity != null)
                              ? dao.Create(actionEntity)
                              : -1;
               // Data-provider items are added first, then storages, then metrics, so Items keeps
               // that order. Each item gets Flags -1 and the target configuration's id and
               // vertical.
               processEntity.Items.Add(new ProcessItem
               {
                  ItemType = "data-provider",
                  Flags = -1,
                  Name = itemUnit.Name,
                  ActionId = actionId,
                  ConfigId = _context.TargetConfiguration.Id,
                  VerticalId = _context.TargetConfiguration.Vertical,
               });
            }
         }

         // Copy storages
         if (processUnit.StorageEntries != null)
         {
            foreach (Contracts.ProcessStorageEntry itemUnit in processUnit.StorageEntries)
            {
               processEntity.Items.Add(new ProcessItem
               {
                  ActionId = -1,
                  ItemType = "storage",
                  Flags = -1,
                  Name = itemUnit.Name,
                  DataProvider = itemUnit.DataProvider,
                  Expression = itemUnit.Expression,
                  ExpressionType = itemUnit.ExpressionType,
                  VerticalId = _context.TargetConfiguration.Vertical,
                  ConfigId = _context.TargetConfiguration.Id
               });
            }
         }

         // Copy metrics
         if (processUnit.Metrics != null)
         {
            // Metrics are numbered from 1 in enumeration order, so three metrics get Nr 1, 2 and
            // 3. Storages and data providers get no Nr.
            int nr = 0;
            foreach (Contracts.ProcessMetric itemUnit in processUnit.Metrics)
            {
               nr++;
               processEntity.Items.Add(new ProcessItem
               {
                  ActionId = -1,
                  ItemType = "metric",
                  Flags = -1,
                  View = itemUnit.View,
                  DataProvider = itemUnit.DataProvider,
                  Expression = itemUnit.Expression,
                  ExpressionType = itemUnit.ExpressionType,
                  ConfigId = _context.TargetConfiguration.Id,
                  VerticalId = _context.TargetConfiguration.Vertical,
                  Nr = nr,
               });
            }
         }


         // The process entity and its items are returned unsaved, although actions referenced by
         // data-provider items already exist in the database.
         return processEntity;
      }

      /// <summary>
      ///  Copies values from the specified process step unit to a process step entity.
      /// </summary>
      public Entities.ProcessStep ToEntity(Contracts.ProcessStep stepUnit)
      {
         // A single dao on the context connection creates the step's own action and the actions of
         // its data providers and dispatchers, each one at the moment it is reached.
         var 
         dao = new ActionDao { Connection = _context.Connection };

         // stepUnit must be non-null. Help text conversion may insert a text entry before any
         // action is created.
         var helpText = ToTextUid(stepUnit.HelpText);
         if (stepUnit.Action != null)
         {
            // The step's action gets the fixed owner type "process-step", set on the caller's
            // unit. Item actions get theirs from ItemTypeToActionOwnerType instead.
            stepUnit.Action.OwnerType = "process-step";
         }
         // The step action is created before any item action, so its database row is written
         // first.
         int actionId = (stepUnit.Action != null) 
                        ? dao.Create(ToEntity(stepUnit.Action))
                        : -1;
         // Name falls back to UnitName when Name is null. Description is always null, and ConfigId
         // comes from TargetConfiguration.ConfigId.
         var stepEntity = new Entities.ProcessStep
         {
            ActionId = actionId,
            ConfigId = _context.TargetConfiguration.ConfigId,
            Description = null,
            HelpTextGroupId = helpText.TextGroupId,
            HelpTextId = helpText.TextId,
            Items = EntityCollection.Create<ProcessStepItem>(),
            Name = stepUnit.Name ?? stepUnit.UnitName,
            ProcessId = -1,
            VerticalId = _context.TargetConfiguration.Vertical,
         };

         // Copy data-factories
         if (stepUnit.DataProviders != null)
         {
            foreach (Contracts.ProcessDataProvider itemUnit in stepUnit.DataProviders)
            {
               if (itemUnit.Action != null)
               {
                  itemUnit.Action.OwnerType = Entities.Process.ItemTypeToActionOwnerType("data-provider");
               }
               // actionId is reused for each item. The step's own ActionId was copied into the
               // entity above, so overwriting the variable here leaves the step unchanged.
               actionId = (itemUnit.Action != null)
                          ? dao.Create(ToEntity(itemUnit.Action))
                          : -1;
               // Data-provider step items carry only name, action id, type and Flags -1, with no
               // expression or text.
               stepEntity.Items.Add(new ProcessStepItem
               {
                  Name = itemUnit.Name,
                  ActionId = actionId,
                  ItemType = "data-provider",
                  Flags = -1
               });
            }
         }
         // Copy dispatchers
         if (stepUnit.Dispatchers != null)
         {
            // Dispatchers are numbered from 1 in enumeration order, and the number is stored as
            // Nr.
            int dispatchNr = 0;
            foreach (Contracts.ProcessStepDispatcher itemUnit in stepUnit.Dispatchers)
            {
               dispatchNr++;
               if (itemUnit.Action != null)
               {
                  itemUnit.Action.OwnerType = Entities.Process.ItemTypeToActionOwnerType("dispatcher");
               }
               // For each dispatcher, the action is created before its text is converted, so the
               // action row comes before any text entry the text creates.
               actionId = (itemUnit.Action != null)
                          ? dao.Create(ToEntity(itemUnit.Action))
                          : -1;
               var text = ToTextUid(itemUnit.Text);
               stepEntity.Items.Add(new ProcessStepItem
               {
                  ItemType = "dispatcher",
                  Flags = -1,
                  ActionId = actionId,
                  DataProvider = itemUnit.DataProvider,
                  Expression = itemUnit.Expression,
                  ExpressionType = itemUnit.ExpressionType,
                  StepName = itemUnit.StepName,
                  TextGroupId = text.TextGroupId,
                  TextId = text.TextId,
                  Nr = dispatchNr
               });
            }
         }
         // Copy Validations
         if (stepUnit.Validators != null)
         {
            // Validators never own an action (ActionId -1). Their error text goes through
            // ToTextUid, which may insert a text entry.
            foreach (ProcessStepValidator itemUnit in stepUnit.Validators)
            {
               // An error text that is null or empty gives TextUid.Invalid, and the validator
               // stores that uid's group and text ids.
               var errorText = ToTextUid(itemUnit.ErrorText);
               stepEntity.Items.Add(new ProcessStepItem
               {
                  ItemType = "validator",
                  Flags = -1,
                  ActionId = -1,
                  DataProvider = itemUnit.DataProvider,
                  Expression = itemUnit.Expression,
                  ExpressionType = itemUnit.ExpressionType,
                  TextGroupId = errorText.TextGroupId,
                  TextId = errorText.TextId
               });
            }
         }

         return stepEntity;
      }

      /// <summary>
      /// Copies values from the specified analysis unit to an analysis entity.
      /// </summary>
      /// <param name="unit">The analysis unit to copy.</param>
      /// <returns>The analysis entity being populated.</returns>
      public update.Configuration.Entities.Analysis ToEntity(update.Configuration.Contracts.Analysis unit)
      {
         // Scalar fields are copied from the unit. Flags come from the lookup scope through
         // ToFlags, and the options enum is stored as an int.
         var analysis = new update.Configuration.Entities.Analysis
         {
            Name = unit.Name,
            Id = unit.UnitId,
            QueryName = unit.QueryName,
            MaxBars = unit.MaxBars,
            Flags = ToFlags(unit.QueryLookupScope),
            Options = (int) unit.Options,
            CreationTime = unit.CreationTime,
            LastWriteTime = unit.LastWriteTime,
            UserName = unit.UserName,
            Description = unit.Description,
            MigrationVersion = unit.MigrationVersion
         };

         // Looks up an already stored analysis with the same id on the context connection, so that
         // values kept only in the database can be merged in.
         Entities.Analysis dbAnalysis = new AnalysisDao { Connection = _context.Connection }.ReadById(analysis.Id, false);

         // A description that is null or empty in the unit falls back to the stored one. ProcessId
         // is always taken from the stored analysis and stays at its default when none exists.
         if (dbAnalysis != null)
         {
            analysis.Description = String.IsNullOrEmpty(analysis.Description) ? dbAnalysis.Description : analysis.Description;
            analysis.ProcessId = dbAnalysis.ProcessId;
         }


         // Tables are built before values and defaults, because the default value conversion
         // searches analysis.Tables for the referenced table.
         var tables = unit.Tables;
         if (tables != null)
         {
            analysis.Tables = EntityCollection.Create<AnalysisTable>();
            foreach (var analysisFieldTable in tables)
            {
               var analysisTable = ToEntity(analysis, analysisFieldTable);
               analysis.Tables.Add(analysisTable);
            }
         }

         Contracts.AnalysisValue[] values = unit.Values;
         if (values != null)
         {
            analysis.Values = EntityCollection.Create<Entities.AnalysisValue>();
            // Value ids are renumbered 0, 1, 2 in unit order. This overwrites the unit's own Id
            // that the value conversion copied.
            int analysisValueId = 0;
            foreach (Contracts.AnalysisValue analysisValue in values)
            {
               var value = ToEntity(analysis, analysisValue);
               value.AnalysisValueId = analysisValueId++;
               analysis.Values.Add(value);
            }
         }

         var defaults = unit.DefaultValues;
         if (defaults != null)
         {
            analysis.DefaultValues = EntityCollection.Create<Entities.AnalysisDefaultValue>();
            // Default value ids are numbered the same way from 0, regardless of any id the unit
            // carries.
            int analysisDefaultValueId = 0;
            foreach (var analysisDefaultValue in defaults)
            {
               var value = ToEntity(analysis, analysisDefaultValue);
               value.AnalysisDefaultValueId = analysisDefaultValueId++;
               analysis.DefaultValues.Add(value);
            }
         }
         return analysis;
      }

      [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
      [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
      public AnalysisTable ToEntity(Entities.Analysis analysis, AnalysisFieldTable unit)
      {
         // The info area id is mapped to an internal table id. The field conversion below uses
         // that table id to resolve each CRM field id.
         var tableId = TableCache.Current.InfoAreaIdToTableId(unit.InfoAreaId);

         var analysisTable = new AnalysisTable
         {
            AnalysisId = analysis.Id,
            AnalysisTableId = unit.Id,
            TableId = tableId,
            Occurrence = unit.Occurrence
         };

         // Fields stay unset, not empty, when the unit has no field array.
         Contracts.AnalysisField[] fields = unit.Fields;
         if (fields != null)
         {
            analysisTable.Fields = EntityCollection.Create<Entities.AnalysisField>();
            foreach (var analysisField in fields)
            {
               // Each field receives this table's analysis id and table id, so the table entity
               // must be filled before its fields are converted.
               var field = ToEntity(analysisTable, analysisField);
               analysisTable.Fields.Add(field);
            }
         }

         return analysisTable;
      }

      [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
      public Entities.AnalysisValue ToEntity(Entities.Analysis analysis, Contracts.AnalysisValue unit)
      {
         var label = ToTextUid(unit.Label);
         var analysisValue = new Entities.AnalysisValue
            {
                AnalysisId = analysis.Id,
                AnalysisValueId = unit.Id,
                ValueName = unit.Name,
                ValueType = unit.Type,
                Formula = unit.Formula,
                TextGroupId = label.TextGroupId,
                TextId = label.TextId,
                FixedAnalysisType = unit.FixedStatType,
                Options = unit.Options
            };

         return analysisValue;
      }

      [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
      public Entities.AnalysisDefaultValue ToEntity(Entities.Analysis analysis, Contracts.AnalysisDefaultValue unit)
      {
         // The referenced table is matched by AnalysisTableId among the tables already built on
         // the analysis. Only a matched table allows the CRM field id to be turned into an
         // internal field id.
         var tableCache = TableCache.Current;
         int fieldId = -1;
         // Are we looking for default values on a specific table?
         int tableId = unit.TableId;
         AnalysisTable table = analysis.Tables.Where(t => t.AnalysisTableId == tableId).FirstOrDefault();
         // Example: unit TableId 2 with a built table whose AnalysisTableId is 2 and TableId 40
         // looks up the field in table 40. If the cache knows no such field, FieldId stays -1.
         if (table != null)
         {
            // If we know the table, try to find the field id for the field
            Entities.Field field = tableCache.GetFieldByCrmFieldId(table.TableId, unit.FieldId);
            if (field != null)
            {
               fieldId = field.Id;
            }
         }
         else
         {
            // We can not specify a value type without a table
            tableId = -1;
         }

         var analysisDefaultValue = new Entities.AnalysisDefaultValue
         {
             AnalysisId = analysis.Id,
             AnalysisType = unit.Type,
             AnalysisTableId = tableId,
             FieldId = fieldId,
             ValueName = unit.ValueName,
             CategoryName = unit.CategoryName
         };

         return analysisDefaultValue;
      }

      public static Entities.AnalysisField ToEntity(AnalysisTable table, Contracts.AnalysisField unit)
      {
         Entities.Field field = TableCache.Current.GetFieldByCrmFieldId(table.TableId, unit.FieldId);
         // An unknown CRM field gives FieldId -1 instead of an exception, unlike query output
         // fields, which throw.
         var fieldId = (field == null) ? -1 : field.Id;
         var result = new Entities.AnalysisField
         {
            AnalysisId = table.AnalysisId,
            AnalysisTableId = table.AnalysisTableId,
            FieldId = fieldId,
            DefaultStart = unit.DefaultStart,
            DefaultEnd = unit.DefaultEnd,
            Flags = unit.Flags,
            Slices = unit.Slices,
            ListColumnNo = unit.ListColNr,
            ListWidth = unit.ListWidth,
            Options = unit.Options,
            AnalysisCategoryName = unit.CategoryName
         };

         return result;
      }

      /// <summary>
      /// Maps the lookup scope to a flag word: FormsOnly gives 0x0002, QueriesOnly gives 0x0001,
      /// and any other scope leaves 0.
      /// </summary>
      private static int ToFlags(UnitLookupScope scope)
      {
         var flags = 0;
         switch (scope)
         {
            case UnitLookupScope.FormsOnly:
               flags = 0x0002;
               break;
            case UnitLookupScope.QueriesOnly:
               flags = 0x0001;
               break;
         }
         return flags;
      }

      /// <summary>
      /// Copies values from the specified form unit to a form entity.
      /// </summary>
      public Entities.Form ToEntity(Contracts.Form formUnit)
      {
         // formUnit must be non-null. Items start with one container item for the form itself,
         // followed by one item per unit item in order.
         var formEntity = new Entities.Form
         {
            Id = formUnit.UnitId,
            Name = formUnit.Name,
            ConfigId = _context.TargetConfiguration.Id,
            VerticalId = _context.TargetConfiguration.Vertical,
            Items = EntityCollection.Create<Entities.FormItem>(),
         };
         // The container item is marked with Kind 255 and empty class and name. It holds the
         // form-level attributes, events and options.
         var containerItem = new Entities.FormItem
         {
            Kind = 255,
            ItemClass = String.Empty,
            Name = String.Empty,
            Attributes = EntityCollection.Create<Entities.FormAttribute>(),
            Events = EntityCollection.Create<Entities.FormEvent>(),
         };

         // DOM element attributes are added first with Kind 0, then style attributes with Kind 1.
         // A null list contributes nothing.
         containerItem.Attributes.AddRange(BuildAttributeEntities(formUnit.DomElementAttributes, formUnit.StyleAttributes));
         containerItem.Events.AddRange(BuildEventEntities(formUnit.Events));

         // Options is stored as its Xml text only when present; otherwise the container item's
         // Options is left unset.
         if (formUnit.Options != null)
         {
            containerItem.Options = formUnit.Options.Xml;
         }

         formEntity.Items.Add(containerItem);

         // Items is enumerated without a null check. Each item's type enum is stored as its
         // integer Kind, and ItemId becomes the item name.
         foreach (Contracts.FormItem formItem in formUnit.Items)
         {
            var item = new Entities.FormItem
            {
               Kind = (int)formItem.ItemType,
               ItemClass = formItem.Type,
               Name = formItem.ItemId,
               Binding = (formItem.Binding == null) ? null : formItem.Binding.Xml,
               Options = (formItem.Options == null) ? null : formItem.Options.Xml,
               ProcessId = formItem.ProcessId,
               Attributes = EntityCollection.Create<Entities.FormAttribute>(),
               Events = EntityCollection.Create<Entities.FormEvent>(),
            };

            item.Attributes.AddRange(BuildAttributeEntities(formItem.DomElementAttributes, formItem.StyleAttributes));
            item.Events.AddRange(BuildEventEntities(formItem.Events));

            formEntity.Items.Add(item);
         }

         return formEntity;
      }

      /// <summary>
      /// Returns a lazy sequence, so the Select projections run when AddRange enumerates it. Null
      /// inputs are treated as empty, and when both are present the DOM attributes come before the
      /// style attributes.
      /// </summary>
      private static IEnumerable<Entities.FormAttribute> BuildAttributeEntities(IEnumerable<Contracts.FormAttribute> domElementAttributes,
                                                                               IEnumerable<Contracts.FormAttribute> styleAttributes)
      {
         var domEntities = (domElementAttributes == null)
                           ? null
                           : domElementAttributes.Select(attr => new Entities.FormAttribute { Key = attr.Key, Value = attr.Value, Kind = 0 });
         var styleEntities = (styleAttributes == null)
                             ? null
                             : styleAttributes.Select(attr => new Entities.FormAttribute { Key = attr.Key, Value = attr.Value, Kind = 1 });
         if (domEntities == null && styleEntities == null)
         {
            return Enumerable.Empty<Entities.FormAttribute>();
         }
         if (domEntities == null)
         {
            return styleEntities;
         }
         if (styleEntities == null)
         {
            return domEntities;
         }
         return domEntities.Concat(styleEntities);
      }

      /// <summary>
      /// A null event list gives an empty sequence. Otherwise each event is projected lazily, with
      /// its handler type enum stored as an int.
      /// </summary>
      private static IEnumerable<Entities.FormEvent> BuildEventEntities(IEnumerable<Contracts.FormEvent> events)
      {
         if (events == null)
         {
            return Enumerable.Empty<Entities.FormEvent>();
         }
         return events.Select(evt => new Entities.FormEvent
         {
            EventName = evt.EventName,
            HandlerType = (int)evt.HandlerType,
            Handler = evt.Handler
         });
      }


      /// <summary>
      /// Copies values from the specified query unit to a query entity.
      /// </summary>
      public Query ToEntity(Contracts.QueryDefinition unit)
      {
         // Only Filter units carry an info area for the query itself. Any other query definition
         // keeps TableId -1.
         Contracts.Filter filter = unit as Contracts.Filter;
         int tableId = -1;
         if (filter != null)
         {
            tableId = TableCache.Current.InfoAreaIdToTableId(filter.InfoAreaId);
         }
         // A label with text but no valid uid is inserted as a new text entry before the query
         // entity is built.
         TextUid label = ToTextUid(unit.Label);
         var queryEntity = new Query
         {
            Id = unit.UnitId,
            Name = unit.Name,
            SubName = unit.UnitSubName,
            Options = (int) unit.Options,
            CreationTime = unit.CreationTime,
            LastWriteTime = unit.LastWriteTime,
            UserName = unit.UserName,
            TableId = tableId,
            TextGroupId = label.TextGroupId,
            TextId = label.TextId,
            Description = unit.Description,
            MigrationVersion = unit.MigrationVersion
         };

         // The existing query is read by id from the source configuration, not the target
         // configuration. Its description fills a missing one, and its ProcessId is always carried
         // over.
         Entities.Query dbQuery = new QueryDao { Connection = _context.Connection }.ReadById(_context.SourceConfiguration, queryEntity.Id);

         if (dbQuery != null)
         {
            queryEntity.Description = String.IsNullOrEmpty(queryEntity.Description) ? dbQuery.Description : queryEntity.Description;
            queryEntity.ProcessId = dbQuery.ProcessId;
         }

         // The node tree is flattened depth-first, so the root gets id 0 and every info area knows
         // its parent's id. A null root gives an empty InfoAreas collection.
         var queryInfoAreas = ToList(unit.RootNode);
         queryEntity.InfoAreas = EntityCollection.Create<QueryInfoArea>();
         foreach (var node in queryInfoAreas)
         {
            QueryInfoArea queryInfoArea = ToEntity(unit, queryEntity, node);
            queryEntity.InfoAreas.Add(queryInfoArea);
         }

         return queryEntity;
      }

      [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
      static QueryInfoArea ToEntity(Contracts.QueryDefinition queryUnit, Query queryEntity, QueryNodeListItem node)
      {
         // Example of the link type handling: a link type "ABoptional" is stored as "AB" with
         // IsOptional true, while "AB" stays "AB" with IsOptional false. LinkType must be
         // non-null, as IndexOf is called on it.
         QueryNode unit = node.Unit;
         var tableId = TableCache.Current.InfoAreaIdToTableId(unit.InfoAreaId);
         string linkType = unit.LinkType;
         int optionalFlagPos = linkType.IndexOf(LinkTypeOptional, StringComparison.OrdinalIgnoreCase);
         if (optionalFlagPos >= 0)
         {
            linkType = linkType.Remove(optionalFlagPos, LinkTypeOptional.Length);
         }

         var areaEntity = new QueryInfoArea
         {
            QueryId = queryEntity.Id,
            QueryInfoAreaId = node.Id,
            ParentQueryInfoAreaId = (node.Parent == null) 
                                    ? -1 : node.Parent.Id,
            TableId = tableId,
            LinkType = linkType,
            IsOptional = optionalFlagPos >= 0,
            MaxRows = unit.MaxRows,
            LinkId = unit.LinkId,
         };

         if (queryUnit.OutputFields != null)
         {
            areaEntity.Fields = EntityCollection.Create<QueryField>();
            int queryFieldId = 0;
            // Output fields belong to the whole query and are assigned to this info area by
            // matching alias. Their ids restart at 0 for every info area.
            var outputFields = queryUnit.OutputFields.Where(of => of.Alias == unit.Alias);
            foreach (var field in outputFields)
            {
               var fieldEntity = ToEntity(areaEntity, field);
               fieldEntity.QueryFieldId = queryFieldId++;
               areaEntity.Fields.Add(fieldEntity);
            }
         }

         if (queryUnit.SortFields != null)
         {
            areaEntity.SortFields = EntityCollection.Create<Entities.QuerySortField>();
            int querySortFieldId = 0;
            // Sort fields are split by alias the same way, with ids restarting at 0 per info area.
            var sortFields = queryUnit.SortFields.Where(sf => sf.Alias == unit.Alias);
            foreach (var sortField in sortFields)
            {
               var entity = ToEntity(areaEntity, sortField);
               entity.QuerySortFieldId = querySortFieldId++;
               areaEntity.SortFields.Add(entity);
            }
         }

         // Each info area's filter tree is flattened separately, so filter ids restart at 0 per
         // info area, and the top filter node has parent -1.
         if (unit.Filter != null)
         {
            areaEntity.Filters = EntityCollection.Create<QueryFilter>();
            foreach (var filterNode in ToList(unit.Filter))
            {
               QueryFilter queryFilter = ToEntity(unit, areaEntity, filterNode);
               areaEntity.Filters.Add(queryFilter);
            }
         }

         return areaEntity;
      }

      static QueryField ToEntity(QueryInfoArea queryInfoAreaEntity, QueryOutputField unit)
      {
         // Unlike sort fields and analysis fields, an output field that does not resolve in the
         // table cache aborts the whole query conversion with InvalidOperationException.
         Entities.Field field = TableCache.Current.GetFieldByCrmFieldId(queryInfoAreaEntity.TableId, unit.FieldId);
         if (field == null)
         {
            throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "Invalid field id {0} in table {1}", unit.FieldId, queryInfoAreaEntity.TableId));
         }
         var entity = new QueryField
         {
            QueryId = queryInfoAreaEntity.QueryId,
            QueryInfoAreaId = queryInfoAreaEntity.QueryInfoAreaId,
            FieldId = field.Id,
            Flags = unit.Flags
         };

         return entity;
      }


      static Entities.QuerySortField ToEntity(QueryInfoArea queryInfoAreaEntity, Contracts.QuerySortField unit)
      {
         // Sort fields resolve through GetFieldIdOrDefault. The stored order is 0 for ascending
         // and 1 for any other order.
         var fieldId = TableCache.Current.GetFieldIdOrDefault(queryInfoAreaEntity.TableId, unit.FieldId);
         var entity = new Entities.QuerySortField
         {
             QueryId = queryInfoAreaEntity.QueryId,
             QueryInfoAreaId = queryInfoAreaEntity.QueryInfoAreaId,
             FieldId = fieldId,
             SortOrder = unit.SortOrder == QuerySortOrder.Ascending ? 0 : 1
         };

         return entity;
      }

      private static QueryFilter ToEntity(QueryNode nodeUnit, QueryInfoArea queryInfoAreaEntity,
                                          FilterNodeListItem node)
      {
         // Converts one flattened filter node. An expression node fills the comparison, function,
         // aggregation and field parts, while a link node fills only the boolean operator. Any
         // other node type throws NotSupportedException.
         FilterNode unit = node.Unit;
         TableCache table = TableCache.Current;
         string booleanOperator = null;
         string aggregate = null;
         string function = null;
         string comparisonType = null;
         int fieldId = -1;
         Entities.Field field = null, associatedCatalogField = null;


         // (possibly compound) comparison (<field> <comparison operator> <value>, <function> <field>)?
         var filterExpression = unit as FilterExpressionNode;
         if (filterExpression != null)
         {
            // A negative FieldId means the expression names no field, and FieldId stays -1.
            // Otherwise the field is resolved with GetField on the node's info area, and an
            // unknown field throws ConfigurationException.
            if (filterExpression.FieldId >= 0)
            {
               // ReSharper disable AssignNullToNotNullAttribute
               field = table.GetField(nodeUnit.InfoAreaId, filterExpression.FieldId);
               // ReSharper restore AssignNullToNotNullAttribute
               if (field == null)
               {
                  throw new ConfigurationException(String.Format(CultureInfo.InvariantCulture,
                                                                 "Field with infoarea id {0} and unique field id {1} is unknown in the web.designer datamodel, therefore the filter cannot be created.",
                                                                 nodeUnit.InfoAreaId, filterExpression.FieldId));
               }
               // When the field has an associated CRM field, that field is resolved too. The value
               // loop below uses it for the first catalog lookup.
               if (field.AssociatedCrmFieldId >= 0)
               {
                  // ReSharper disable AssignNullToNotNullAttribute
                  associatedCatalogField = table.GetField(nodeUnit.InfoAreaId, field.AssociatedCrmFieldId);
                  // ReSharper restore AssignNullToNotNullAttribute
               }
               fieldId = field.Id;
            }
            comparisonType = filterExpression.ComparisonOperator;
            function = filterExpression.FunctionName; // to be updated below
            // COUNT and SUM, in any letter case, move from Function to Aggregation. For example
            // "sum" gives Aggregation "sum" and Function null, while any other function name stays
            // in Function.
            if (String.Compare(function, "COUNT", StringComparison.OrdinalIgnoreCase) == 0 ||
               String.Compare(function, "SUM", StringComparison.OrdinalIgnoreCase) == 0)
            {
               aggregate = function;
               function = null;
            }
         }
         else
         {
            // linking (<logical operator> <link>)?
            var filterLink = unit as FilterLinkNode;

            // ReSharper disable SuspiciousTypeConversion.Global
            if (filterLink != null)
            {
               booleanOperator = filterLink.LinkOperator;
            }
            else
            {
               throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, "Filter nodes of type '{0}' cannot are not supported.", unit.GetType().FullName));
            }
            // ReSharper restore SuspiciousTypeConversion.Global
         }


         // Ids tie the filter to its query and info area. QueryFilterId and the parent id are
         // positions in this info area's flattened filter list.
         var queryFilterEntity = new QueryFilter
         {
            QueryId = queryInfoAreaEntity.QueryId,
            QueryInfoAreaId = queryInfoAreaEntity.QueryInfoAreaId,
            QueryFilterId = node.Id,
            ParentQueryFilterId = (node.Parent == null) ? -1 : node.Parent.Id, // the top-most node in the tree is not associated with any parent
            ComparisonOperator = comparisonType,
            BooleanOperator = booleanOperator,
            Aggregation = aggregate,
            Function = function,
            FieldId = fieldId,
         };


         if (filterExpression != null)
         {
            if (filterExpression.FilterValues != null)
            {
               // NOTE: associated catalog is the first catalog used for filter expressions
               // Any subsequent catalogs are ignored!

               bool getAssociatedCatalogValue = true;
               // photoId holds the id of the catalog value found through the associated field. It
               // is passed to every later catalog lookup in this loop.
               int photoId = -1;

               int filterValueid = 0;
               queryFilterEntity.Values = EntityCollection.Create<QueryFilterValue>();
               foreach (var unitValue in filterExpression.FilterValues)
               {
                  CatalogValue catalogValue = null;
                  // fieldId is reset for each value, so the expression's field id is never copied
                  // to its values. A value gets a field id only when it names its own field.
                  fieldId = -1;
                  string value = unitValue.Value;
                  int numericValue = int.MinValue;

                  var isParameter = false;

                  // A value that names a field resolves it with GetFieldByCrmFieldId and throws
                  // when the field is unknown. It also replaces the shared field variable, so
                  // later values without their own field use this field for catalog handling.
                  if (unitValue.FieldId >= 0)
                  {
                     // ReSharper disable AssignNullToNotNullAttribute
                     field = table.GetFieldByCrmFieldId(nodeUnit.InfoAreaId, unitValue.FieldId);
                     // ReSharper restore AssignNullToNotNullAttribute
                     if (field == null)
                     {
                        throw new ConfigurationException(String.Format(CultureInfo.InvariantCulture,
                                                                       "Field with infoarea id {0} and unique field id {1} is unknown in the web.designer datamodel, therefore the filter value cannot be saved",
                                                                       nodeUnit.InfoAreaId, unitValue.FieldId));
                     }
                     fieldId = field.Id;
                  }
                  else if (value != null && value.StartsWith("$par", StringComparison.OrdinalIgnoreCase))
                  {
                     isParameter = true;
                  }
                  else if (field != null && field.CatalogNo > 0 && value != null)
                  {
                     // For data type "K", a value such as "#12" whose rest passes IsDigit becomes
                     // catalog code 12. It is stored as NumericValue 12 with Value null. Any other
                     // value is kept as text, and no catalog lookup happens.
                     if (field.DataType == "K")
                     {
                        var catalogId = -1;
                        if (value.StartsWith("#", StringComparison.CurrentCulture))
                        {
                           string candidate = value.Substring(1);
                           if (candidate.IsDigit())
                           {
                              catalogId = candidate.TryParseInt32(-1);
                              numericValue = catalogId;
                              value = null;
                           }
                        }
                        if (catalogId >= 0)
                        {
                           // With an associated catalog field, the first catalog code is looked up
                           // on that field and its id becomes photoId. Every later code is looked
                           // up on the main field, with photoId passed along.
                           if (associatedCatalogField != null)
                           {
                              if (getAssociatedCatalogValue)
                              {
                                 // ReSharper disable AssignNullToNotNullAttribute
                                 catalogValue = CatalogCache.Current.AssertValueByCrmCode(associatedCatalogField, catalogId);
                                 // ReSharper restore AssignNullToNotNullAttribute
                                 photoId = catalogValue == null ? -1 : catalogValue.Id;
                                 getAssociatedCatalogValue = false;
                              }
                              else
                              {
                                 // ReSharper disable AssignNullToNotNullAttribute
                                 catalogValue = CatalogCache.Current.AssertValueByCrmCode(field, catalogId, photoId);
                                 // ReSharper restore AssignNullToNotNullAttribute
                              }
                           }
                           else
                           {
                              // ReSharper disable AssignNullToNotNullAttribute
                              catalogValue = CatalogCache.Current.AssertValueByCrmCode(field, catalogId);
                              // ReSharper restore AssignNullToNotNullAttribute
                           }
                        }
                     }
                     else if (field.DataType == "X" &&
                              value.StartsWith("#", StringComparison.CurrentCulture))
                     {
                        string candidate = value.Substring(1);
                        if (candidate.IsDigit())
                        {
                           value = candidate;
                        }
                     }
                     
                  }
                  // Value ids are numbered from 0 within each filter. CatalogValueId is -1 unless
                  // a catalog lookup returned a value.
                  var filterValueEntity = new QueryFilterValue
                  {
                     QueryId = queryFilterEntity.QueryId,
                     QueryInfoAreaId = queryFilterEntity.QueryInfoAreaId,
                     QueryFilterId = queryFilterEntity.QueryFilterId,
                     QueryFilterValueId = filterValueid++,
                     Value = value,
                     IsParameter = isParameter,
                     NumericValue = numericValue,
                     CatalogValueId = (catalogValue == null) ? -1 : catalogValue.Id,
                     FieldId = fieldId,
                  };

                  queryFilterEntity.Values.Add(filterValueEntity);
               }
            }
         }
         return queryFilterEntity;
      }

      /// <summary>
      /// Returns the tree as a flat list in depth-first pre-order, where each item's Id is its
      /// index.
      /// </summary>
      private static IEnumerable<QueryNodeListItem> ToList(QueryNode node)
      {
         var result = new List<QueryNodeListItem>();
         ToList(null, node, result);
         return result;
      }

      private static void ToList(QueryNodeListItem parentListItem, QueryNode node, ICollection<QueryNodeListItem> list)
      {
         if (node == null)
         {
            return;
         }
         // Id is taken from the list count before the add, so it equals the item's index. Example:
         // root A with children B (which has child C) and D gives A 0, B 1, C 2 and D 3, with
         // parents -, A, B and A.
         var listItem = new QueryNodeListItem
         {
            Id = list.Count,
            Unit = node,
            Parent = parentListItem
         };
         list.Add(listItem);
         if (node.Children != null)
         {
            foreach (var child in node.Children)
            {
               ToList(listItem, child, list);
            }
         }
      }

      /// <summary>
      /// Pairs a filter node with its flat-list index and the list item of its parent. The
      /// conversion uses it to set the filter id and the parent filter id.
      /// </summary>
      private class FilterNodeListItem
      {
         public int Id { get; set; }
         public FilterNode Unit { get; set; }
         public FilterNodeListItem Parent { get; set; }
      }
      private static IEnumerable<FilterNodeListItem> ToList(FilterNode node)
      {
         var result = new List<FilterNodeListItem>();
         ToList(null, node, result);
         return result;
      }

      /// <summary>
      /// Pairs a query node with its flat-list index and the list item of its parent. The
      /// conversion uses it to set the info area id and the parent info area id.
      /// </summary>
      private class QueryNodeListItem
      {
         public int Id { get; set; }

         public QueryNode Unit { get; set; }

         public QueryNodeListItem Parent { get; set; }
      }

      /// <summary>
      /// Same pre-order numbering as the query node walk. Only link nodes are descended into, so
      /// expression nodes are always leaves.
      /// </summary>
      private static void ToList(FilterNodeListItem parentListItem, FilterNode node, ICollection<FilterNodeListItem> list)
      {
         if (node == null)
         {
            return;
         }
         var listItem = new FilterNodeListItem
         {
            Id = list.Count,
            Unit = node,
            Parent = parentListItem
         };
         list.Add(listItem);
         // ReSharper disable SuspiciousTypeConversion.Global
         var filterLink = node as Contracts.FilterLinkNode;
         // ReSharper restore SuspiciousTypeConversion.Global
         if (filterLink != null)
         {
            if (filterLink.Children != null)
            {
               foreach (var child in filterLink.Children)
               {
                  ToList(listItem, child, list);
               }
            }
         }
      }


      /// <summary>
      /// Gets or sets the textgroup name to use for all created text-entries.
      /// </summary>
      public string TextGroupName { get; set; }

      /// <summary>
      /// The context supplies the connection and the source and target configurations used by every
      /// conversion. It is stored without a null check.
      /// </summary>
      public EntityBuilder(IDbAccessorContext context)
      {
         _context = context;
      }

      /// <summary>
      /// Copies values from the specified menu unit to a menu entity.
      /// </summary>
      public update.Configuration.Entities.MenuItem ToEntity(update.Configuration.Contracts.MenuItem unit)
      {
         // Label and headline may each insert a text entry before the existing menu item is read.
         var label = ToTextUid(unit.Label);
         var headline = ToTextUid(unit.Headline);
         var menuItem = new update.Configuration.Entities.MenuItem
         {
            Id = unit.UnitId,
            Name = unit.Name,
            Description = unit.Description,
            TextGroupId = label.TextGroupId,
            TextId = label.TextId,
            Visible = unit.Visible != 0,
            InfoAreaId = unit.InfoAreaId,
            ImageName = (unit.Image != null) 
                        ? unit.Image.Name 
                        : null,
            IsApplicationMenu = unit.IsApplicationMenu,
            ExternalKey = unit.ExternalKey,
            AttributeListName = unit.AttributeListName,
            AlternateImageName = (unit.AlternateImage != null) 
                                 ? unit.AlternateImage.Name : null,
            QuickLinkContext = unit.QuickLinkContext,
            CaptionTextGroupId = headline.TextGroupId,
            CaptionTextId = headline.TextId,
            ExtendsParent = unit.ExtendsParent,
            DefaultActionMenuName = unit.DefaultActionMenuName,
            ActionId = (unit.Action != null) ? unit.Action.Id : -1,
         };

         // Reads a stored menu item with the same id. HotKey, ProcessId, IsMainMenu and
         // DocumentGroupName always come from it, and it fills a null or empty description.
         Entities.MenuItem existingMenuItem = new MenuItemDao { Connection = _context.Connection }.ReadById(menuItem.Id);

         if (existingMenuItem != null)
         {
            menuItem.Description = String.IsNullOrEmpty(menuItem.Description) 
                                   ? existingMenuItem.Description 
                                   : menuItem.Description;
            menuItem.HotKey = existingMenuItem.HotKey;
            menuItem.ProcessId = existingMenuItem.ProcessId;
            // A unit without an action (-1) keeps the stored item's action id. A unit action
            // always replaces the stored one.
            menuItem.ActionId = menuItem.ActionId == -1 
                                ? existingMenuItem.ActionId 
                                : menuItem.ActionId;
            menuItem.IsMainMenu = existingMenuItem.IsMainMenu;
            menuItem.DocumentGroupName = existingMenuItem.DocumentGroupName;
         }

         if (unit.Children != null)
         {
            // Child menu items become entries numbered 0, 1, 2 in order, overwriting the -1 that
            // the entry conversion sets.
            menuItem.Entries = EntityCollection.Create<MenuEntry>();
            int index = 0;
            foreach (var child in unit.Children)
            {
               var entry = ToMenuEntryEntity(child);
               entry.MenuEntryId = index;
               menuItem.Entries.Add(entry);
               index++;
            }
         }

         return menuItem;
      }

      [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
      public MenuAction ToMenuActionEntity(Contracts.MenuItem unit)
      {
         // Builds the link between the menu item and its action, with -1 when the unit has no
         // action.
         var menuAction = new MenuAction
         {
            MenuId = unit.UnitId,
            ActionId = (unit.Action == null) ? -1 : unit.Action.Id,
         };

         return menuAction;
      }

      [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
      public MenuEntry ToMenuEntryEntity(Contracts.MenuItem unit)
      {
         // The entry takes the unit id and name of the child it was built from. MenuEntryId -1 is
         // a value the caller replaces.
         var menuEntry = new MenuEntry
         {
            MenuId = unit.UnitId,
            MenuEntryId = -1,
            MenuItemName = unit.Name
         };
         return menuEntry;
      }

      /// <summary>
      /// Builds a field control with its panels, fields, field attributes, sort fields and control
      /// attributes. The child collections on the result are added to directly.
      /// </summary>
      public Entities.FieldControl ToEntity(Contracts.FieldControl unit)
      {
         var tableId = TableCache.Current.InfoAreaIdToTableId(unit.InfoAreaId);
         var result = new Entities.FieldControl
         {
            Id = unit.UnitId,
            ConfigId = unit.ConfigurationId,
            FieldGroupId = unit.GroupId,
            FieldGroupInfoId = 1,
            FieldControlTypeId = (int)unit.FieldControlType,
            TableId = tableId,
            ExtendsParent = unit.ExtendsParent,
            Description = unit.Description
         };

         FieldPanel[] panels = unit.Panels;
         if (panels != null)
         {
            int nr = 1;
            foreach (var panelUnit in panels)
            {
               var panel = ToEntity(unit, panelUnit);
               // Panel ids are renumbered 1, 2, 3 in order, replacing the unit's panel id that the
               // panel conversion copied.
               panel.Id = nr++;
               result.Panels.Add(panel);
               FieldInfo[] fields = panelUnit.Fields;
               if (fields != null)
               {
                  // Field ids restart at 0 in each panel, while all fields go into one flat Fields
                  // collection. They are told apart by PanelId.
                  int fieldNr = 0;
                  foreach (var fieldUnit in fields)
                  {
                     var field = ToEntity(unit, panelUnit, fieldUnit);
                     field.Id = fieldNr++;
                     // The field conversion copied the unit panel's id, so this replaces it with
                     // the renumbered panel id.
                     field.PanelId = panel.Id;
                     result.Fields.Add(field);
                     Contracts.FieldAttribute[] attributes = fieldUnit.Attributes;
                     if (attributes != null)
                     {
                        // Attribute ids restart at 0 for each field. Each attribute copies its
                        // control, table, field and link ids from the finished field entity, so
                        // the field must be complete first.
                        int attrNr = 0;
                        foreach (var attrUnit in attributes)
                        {
                           var attr = ToEntity(field, attrUnit);
                           attr.Id = attrNr++;
                           result.FieldAttributes.Add(attr);
                        }
                     }
                  }
               }
            }
         }

         SortField[] sortFields = unit.SortFields;
         if (sortFields != null)
         {
            foreach (var sortField in sortFields)
            {
               // Sort fields are added in unit order, each resolved through the static conversion
               // below.
               result.SortFields.Add(ToEntity(unit, sortField));
            }
         }

         Contracts.FieldControlAttribute[] attributesx = unit.Attributes;
         if (attributesx != null)
         {
            foreach (var attributeUnit in attributesx)
            {
               result.Attributes.Add(ToEntity(unit, attributeUnit));
            }
         }
         return result;
      }

      [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
      [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
      public Entities.FieldControlAttribute ToEntity(Contracts.FieldControl control, Contracts.FieldControlAttribute unit)
      {
         // Copies a key/value attribute under the control's unit id.
         var attribute = new Entities.FieldControlAttribute
         {
            FieldControlId = control.UnitId,
            Name = unit.Key,
            Value = unit.Value
         };
         return attribute;
      }


      [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
      public static FieldControlSortField ToEntity(Contracts.FieldControl control, SortField unit)
      {
         // The field must resolve through GetField, as its id and table id are read straight from
         // the result. The table id comes from the resolved field, not from the info area.
         Entities.Field f = TableCache.Current.GetField(unit.InfoAreaId, unit.FieldId);
         var fieldSort = new FieldControlSortField
         {
            FieldControlId = control.UnitId,
            FieldId = f.Id,
            TableId = f.TableId,
            LinkId = unit.LinkId,
            SortOrder = unit.Ascending ? 0 : 1
         };
         return fieldSort;
      }

      [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
      public Entities.FieldAttribute ToEntity(Entities.FieldControlField fieldEntity, Contracts.FieldAttribute unit)
      {
         // All keys come from the converted field, and the edit mode and attribute id enums are
         // stored as ints.
         var attribute = new Entities.FieldAttribute
         {
            FieldControlId = fieldEntity.FieldControlId,
            TableId = fieldEntity.TableId,
            FieldId = fieldEntity.FieldId,
            LinkId = fieldEntity.LinkId,
            EditMode = (int)unit.EditMode,
            AttributeId = (int)unit.AttributeId,
            AdditionalValue = unit.AdditionalInfo,
         };
         return attribute;
      }

      [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
      public FieldControlField ToEntity(Contracts.FieldControl control, FieldPanel panel, FieldInfo unit)
      {
         var tableCache = TableCache.Current;
         var label = ToTextUid(unit.Label);
         var toolTip = ToTextUid(unit.ToolTip);
         int fieldId, tableId;
         // With an info area, the field must exist in the data model, otherwise
         // BusinessLogicException is thrown. Without one, FieldId is kept as given and TableId is
         // -1.
         if (unit.InfoAreaId != null)
         {
            Entities.Field field = tableCache.GetField(unit.InfoAreaId, unit.FieldId);
            if (field == null)
            {
               throw new BusinessLogicException(ErrorUids.Default.MissingDataModelField,
                                                string.Format(
                                                   CultureInfo.InvariantCulture,
                                                   "Failed to create field control field! Field {0}.#{1} is missing from the data model.\nUpgrading the datamodel of CRM.designer might solve the problem!",
                                                   unit.InfoAreaId, unit.FieldId));
            }
            fieldId = field.Id;
            tableId = field.TableId;
         }
         else
         {
            fieldId = unit.FieldId;
            tableId = -1;
         }
         
         var linkId = unit.LinkId;
         // A positive Nr is subtracted from LinkId. For example, LinkId 5 with Nr 2 stores 3, and
         // Nr 0 or below leaves LinkId unchanged.
         if (unit.Nr > 0)
         {
            linkId -= unit.Nr;
         }

         // Flags are always 0 and WebConfigName is always null. PanelId here is the unit panel's
         // id until the caller renumbers it.
         var result = new FieldControlField
         {
            FieldControlId = control.UnitId,
            Width = unit.Width,
            TableId = tableId,
            FieldId = fieldId,
            PanelId = panel.Id,
            LabelTextGroupId = label.TextGroupId,
            LabelTextId = label.TextId,
            Flags = 0,
            Function = unit.Function,
            WebConfigName = null,
            LinkId = linkId,
            ToolTipTextGroupId = toolTip.TextGroupId,
            ToolTipTextId = toolTip.TextId,
            Token = unit.Token
         };

         return result;
      }

      [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
      public FieldControlPanel ToEntity(Contracts.FieldControl control, FieldPanel unit)
      {
         // The panel label may insert a text entry. The unit's panel Id is copied, and the field
         // control conversion later replaces it.
         var name = ToTextUid(unit.Label);

         var panel = new FieldControlPanel
                        {
                           FieldControlId = control.UnitId,
                           Name = unit.Name,
                           Id = unit.Id,
                           TextGroupId = name.TextGroupId,
                           TextId = name.TextId,
                           Type_ = unit.Type,
                           ProcessId = unit.ProcessId,
                        };

         return panel;
      }

      public TextUid ToTextUid(TextEntry unit)
      {
         // A null entry gives TextUid.Invalid, and a valid existing uid is returned without
         // touching the database.
         if (unit == null)
         {
            return TextUid.Invalid;
         }
         if (unit.TextUid.IsValid)
         {
            return unit.TextUid;
         }
         // An entry with no valid uid and null or empty text also gives TextUid.Invalid, so no
         // empty text entry is ever created.
         if (String.IsNullOrEmpty(unit.Text))
         {
            return TextUid.Invalid;
         }
         // Inserts the text into the target configuration under TextGroupName. The uid is then
         // read back from the unit, so the result is whatever uid CreateTextEntry leaves on it.
         TextTools.CreateTextEntry(_context.Connection, _context.TargetConfiguration, unit, TextGroupName);
         return unit.TextUid;
      }


   } // class EntityBuilder

   #endregion
   // namespace update.Configuration.UnitServices.Commands
}
