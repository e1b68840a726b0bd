/*
 * Resolves legacy form control entities by name and builds the matching contract units. The
 * internal static builder is also called by LegacyFormService for each form cell that names a
 * control class.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Units;

namespace update.Configuration.UnitServices
{
    [UnitService(typeof(IGenericControlService), typeof(Contracts.LegacyFormControl), UnitType.FormControl)]
    sealed class FormControlService : UnitServiceBase<Contracts.LegacyFormControl>, IGenericControlService
    {
        #region Construction

        public FormControlService()
            : base(UnitType.FormControl)
        {
        }

        #endregion

        #region UnitServiceBase Members

        public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
        {
            var entityLookupOptions = lookupOptions.ToEntityLookupOptions<Entities.LegacyFormControl>();

            var entities = Entities.EntityHierarchy.GetEntities<Entities.LegacyFormControl>(Configuration, entityLookupOptions);

            // Uids come from the names of all control entities visible under the lookup options,
            // converted together by NamesToUids.
            return NamesToUids(from entity in entities
                               select entity.Name);
        }

        public override Contracts.LegacyFormControl GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            return BuildFormControl(Configuration, unitName.UnitName, scope);
        }

        #endregion

        #region implementation helpers

        /// <summary>
        /// Being static, it works against whatever configuration is passed in, without a service
        /// instance. It returns null when no entity of that name exists in the given scope.
        /// </summary>
        internal static Contracts.LegacyFormControl BuildFormControl(IConfiguration config, string formControlName, UnitLookupOptions scope)
        {
            Entities.EntityLookupOptions<Entities.LegacyFormControl> entityScope = scope.ToEntityLookupOptions<Entities.LegacyFormControl>();
            Entities.LegacyFormControl formControlEntity;
            if (!Entities.EntityHierarchy.TryGetByName(config, formControlName, entityScope, out formControlEntity))
                return null;

            return BuildFormControl(config, formControlEntity);
        }

        static Contracts.LegacyFormControl BuildFormControl(IConfiguration config, Entities.LegacyFormControl formControlEntity)
        {
            var uc = new Contracts.LegacyFormControl();
            // Init sets the common unit fields first. UnitId, class name and name are then copied
            // from the entity.
            UnitTools.Init(uc, config, UnitType.FormControl, formControlEntity);
            uc.ClassName = formControlEntity.ClassName;
            uc.UnitId = formControlEntity.Id;
            uc.Name = formControlEntity.Name;

            return uc;
        }

        #endregion
    }
}
