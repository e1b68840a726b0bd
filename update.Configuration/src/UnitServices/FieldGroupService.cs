#define CODE_ANALYSIS

namespace update.Configuration.UnitServices
{
    using update.Configuration.Contracts;
    using update.Configuration.Contracts.Services;
    using update.Configuration.Entities;
    using update.Configuration.Extensions;
    using update.Configuration.Units;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using FieldGroup = update.Configuration.Contracts.FieldGroup;
    using FieldControl = update.Configuration.Contracts.FieldControl;

    /// <summary>
    /// Provides access to FieldGroup units.
    /// </summary>
    [UnitService(typeof(IFieldGroupService), typeof(FieldGroup), UnitType.FieldGroup)]
    internal sealed class FieldGroupService : UnitServiceBase<FieldGroup>, IFieldGroupService
    {
        /// <summary>
        /// The priority of FieldControlType.
        /// </summary>
        private static readonly FieldControlType[] _fieldControlTypes = 
        {
            FieldControlType.Details,
            FieldControlType.List,
            FieldControlType.Search,
            FieldControlType.Edit,
            FieldControlType.Matchup,
            FieldControlType.MatchupList,
            FieldControlType.MiniDetails
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldGroupService"/> class.
        /// </summary>
        public FieldGroupService()
            : base(UnitType.FieldGroup)
        {
        }

        /// <summary>
        /// Gets the units for the given info area id.
        /// </summary>
        /// <param name="infoAreaId">The infoAreaId of the FieldGroup.</param>
        /// <param name="scope">The output scope.</param>
        /// <returns>An IEnumerable of all FieldGroups for the given infoAreaId.</returns>
        public IEnumerable<FieldGroup> GetUnitsForInfoAreaId(string infoAreaId, UnitLookupOptions scope)
        {
            // Every group returned here has passed through ApplyDefaultFieldGroup, and its
            // Controls hold all priority types that could be built.
            return this.BuildFieldGroupsForInfoAreaId(infoAreaId, scope);
        }

        /// <summary>
        /// Gets the unit for the given name.
        /// </summary>
        /// <param name="fieldGroupName">The name.</param>
        /// <param name="fieldControlType">The type for which a FieldControl has to be returned.</param>
        /// <param name="scope">The output scope.</param>
        /// <returns>The FieldGroup for the given name.</returns>
        public FieldGroup GetUnit(string fieldGroupName, FieldControlType fieldControlType, UnitLookupOptions scope)
        {
            // A type of Undefined builds every type from the priority list; any other value builds
            // at most that one control, so Controls may be empty.
            return this.BuildFieldGroup(fieldGroupName, fieldControlType, scope);
        }

        /// <summary>
        /// Gets the <see cref="FieldGroup"/> unit ids for the given name and state.
        /// </summary>
        /// <param name="lookupOptions"></param>
        /// <returns>The lists of the unit ids.</returns>
        public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
        {
            // Only the entity names are used, so two entities with the same name across
            // configurations give duplicate ids unless NamesToUids removes them.
            EntityLookupOptions<Entities.FieldGroup> o = lookupOptions.ToEntityLookupOptions<Entities.FieldGroup>();
            IEnumerable<Entities.FieldGroup> entries = this.Configuration.GetEntities<Entities.FieldGroup>(o);
            return NamesToUids(entries.Select(e => e.Name));
        }

        /// <summary>
        /// Gets the FieldGroup unit which is defined by the given unit name.
        /// </summary>
        /// <param name="unitName">FieldGroup name.</param>
        /// <param name="scope">Defines the output scope.</param>
        /// <returns>A FieldGroup instance for the given name.</returns>
        public override FieldGroup GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            // Undefined asks for all control types from the priority list, in priority order.
            return this.BuildFieldGroup(unitName.UnitName, FieldControlType.Undefined, scope);
        }

        /// <summary>
        /// Gets all the units the given <see cref="FieldGroup"/> depends on.
        /// </summary>
        /// <param name="unit"></param>
        /// <returns>Field controls of the given FieldGroup.</returns>
        public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
        {
            FieldGroup fieldGroup = unit as FieldGroup;
            // Null, a non-FieldGroup unit and a group without controls all return null rather than
            // an empty collection, so callers must check for null.
            if (fieldGroup == null || fieldGroup.Controls == null || fieldGroup.Controls.Length == 0)
            {
                return null;
            }

            var units = new UnitNameCollection();
            foreach (var fieldControl in fieldGroup.Controls)
            {
                // Each control becomes a dependency named by the group name plus the control type
                // as text, e.g. a DataControl control adds the sub-name "DataControl".
                units.AddDependentUnit(UnitType.FieldControl, fieldGroup.Name, fieldControl.ControlType.ToString());
            }

            return units;
        }

        /// <summary>
        /// Builds all field groups for the given infoAreaId, considering the configuration hierarchy.
        /// </summary>
        /// <param name="infoAreaId">The id of the info area.</param>
        /// <param name="scope">Defines the output scope.</param>
        /// <returns>All FieldGroups for the given infoArea.</returns>
        private IEnumerable<FieldGroup> BuildFieldGroupsForInfoAreaId(string infoAreaId, UnitLookupOptions scope)
        {
            // This service's own configuration is searched; how far up the hierarchy the search
            // goes depends on the scope passed in.
            IConfiguration groupConfig = this.Configuration;

            var lookupOptions = scope.ToEntityLookupOptions<Entities.FieldGroup>();
            IEnumerable<Entities.FieldGroup> entries = groupConfig.GetEntities(lookupOptions);

            // Field groups store a table id rather than an info area id, so the id is converted
            // once here and then compared with every entity.
            var tableId = update.Configuration.Caches.TableCache.Current.InfoAreaIdToTableId(infoAreaId);
            // The query is deferred: it is evaluated again, building every control again, each
            // time the result is enumerated.
            return from entity in entries
                   where entity.TableId == tableId
                   select ApplyDefaultFieldGroup(this.BuildFieldGroup(entity, FieldControlType.Undefined, scope));
        }

        /// <summary>
        /// Builds the FieldGroup for the transferred FieldGroup metadata name.
        /// Depending on the given type the returned FieldGroup contains one FieldControl or all FieldControl(s) of the corresponding FieldGroup.
        /// </summary>
        private FieldGroup BuildFieldGroup(string fieldGroupName, FieldControlType fieldControlType, UnitLookupOptions scope)
        {
            IConfiguration groupConfig = this.Configuration;

            var lookupOptions = scope.ToEntityLookupOptions<Entities.FieldGroup>();
            Entities.FieldGroup entity;
            // An unknown name gives null instead of an exception.
            if (!groupConfig.TryGetByName(fieldGroupName, lookupOptions, out entity))
            {
                return null;
            }

            return ApplyDefaultFieldGroup(this.BuildFieldGroup(entity, fieldControlType, scope));
        }

        /// <summary>
        /// Reads the default control of the given FieldGroup if it has controls.
        /// </summary>
        /// <param name="fieldGroup">The transferred FieldGroup.</param>
        /// <returns>The given FieldGroup.</returns>
        private static FieldGroup ApplyDefaultFieldGroup(FieldGroup fieldGroup)
        {
            if (fieldGroup != null && fieldGroup.Controls != null && fieldGroup.Controls.Length != 0)
            {
                // The default control is only read here and the group is returned unchanged, so
                // this does the same as returning the argument.
                var defaultControl = fieldGroup.DefaultControl;
                return fieldGroup;
            }

            return fieldGroup;
        }

        /// <summary>
        /// Builds a FieldGroup (and all aggretaged FieldControls if FieldControlType.Undefined)
        /// for the given FieldRoup entity.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1011:ConsiderPassingBaseTypesAsParameters",
            Justification = "Event though we do not use the properties of FieldGroup we do not want this method to be called with anything else but FieldGroup!")]
        private FieldGroup BuildFieldGroup(Entities.FieldGroup entity, FieldControlType fieldControlType, UnitLookupOptions scope)
        {
            var name = entity.Name;
            var fieldGroup = new FieldGroup
            {
                Name = name,
                Description = entity.Description
            };
            // The sub-name is always empty for field groups; the unit id set here is what the
            // control builds below look up.
            fieldGroup.Init(
                Configuration,
                UnitType.FieldGroup,
                entity.Id,
                entity.Name,
                string.Empty,
                entity.ConfigId);

            FieldControl[] controls;
            int count = 0;
            // The SystemDefault control is built separately and is never part of Controls, even
            // when all types are requested.
            fieldGroup.DefaultControl = FieldControlService.BuildFieldControl(
                this,
                fieldGroup.UnitId,
                FieldControlType.Default_,
                scope);
            if (fieldControlType == FieldControlType.Undefined)
            {
                // The array has one slot per priority type; count only moves forward for non-null
                // results, so a null slot is overwritten by the next type and the built controls
                // stay packed at the front.
                controls = new FieldControl[FieldControlTypes.Length];
                foreach (var ctrlType in FieldControlTypes)
                {
                    controls[count] = FieldControlService.BuildFieldControl(
                        this,
                        fieldGroup.UnitId,
                        ctrlType,
                        scope);
                    // Example: if only DataControl and Date can be built, count ends at 2 and
                    // Controls holds those two in priority order.
                    if (controls[count] != null)
                    {
                        count++;
                    }
                }
            }
            else
            {
                controls = new FieldControl[1];
                controls[count] = FieldControlService.BuildFieldControl(
                    this,
                    fieldGroup.UnitId,
                    fieldControlType,
                    scope);
                if (controls[count] != null)
                {
                    count++;
                }
            }

            // This copy trims the unused tail, so Controls never contains null entries and has
            // length 0 when nothing could be built.
            fieldGroup.Controls = new FieldControl[count];
            for (int i = 0; i < count; i++)
            {
                fieldGroup.Controls[i] = controls[i];
            }

            return fieldGroup;
        }

        #region Priority List for FieldControl Types when building an anonymous one.

        /// <summary>
        /// Gets all FieldControl types.
        /// </summary>
        private static FieldControlType[] FieldControlTypes
        {
            get
            {
                // The order of this array sets the order of Controls; a type missing from it is
                // never built for an anonymous request.
                return _fieldControlTypes;
            }
        }

        #endregion
    }
}
