/*
 * Saves a menu item unit into the session's target configuration. The unit is converted to an
 * entity using the "user_menutexts" text group and stamped with the target's id and vertical. The
 * entity is then updated or created within one update scope.
 */
using System;

using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Lib;
using MenuItem = update.Configuration.Contracts.MenuItem;

namespace update.Configuration.UnitServices.Commands
{
    internal sealed class MenuItemUpdateCommand : IUpdateUnitCommand<MenuItem>
    {
        private readonly IConfigurationSession _session;

        public MenuItemUpdateCommand(IConfigurationSession session)
        {
            _session = session;
        }

        #region IDisposable Members

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IUnitCommand Members

        #region IUpdateUnitCommand<MenuItem> Members

        public UnitLookupScope UnitLookupScope { get; set; }

        public MenuItem Unit { get; set; }

        #endregion

        public void Execute()
        {
            DbAccessorContext context = new DbAccessorContext(_session);
            using (context.BeginUpdate())
            {
                Configuration configuration = (Configuration)context.TargetConfiguration;

                var menuItemDao = new MenuItemDao
                {
                    Connection = context.Connection
                };

                Entities.MenuItem entity = new EntityBuilder(context) { TextGroupName = "user_menutexts" }.ToEntity(this.Unit);
                entity.ConfigId = configuration.Id;
                entity.VerticalId = configuration.Vertical;
                // The item is updated in place only when it has an id and already belongs to the
                // target. For example, item 12 read from another configuration is created anew in
                // the target, and so is any item with a negative id.
                if (entity.Id >= 0 && configuration.Id == Unit.ConfigurationId)
                {
                    menuItemDao.Update(entity, null);
                }
                else
                {
                    menuItemDao.Create(entity, Unit.Action != null, null);
                }

                context.EndUpdate(false);
            }
        }

        #endregion
    }
}
