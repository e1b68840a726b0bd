/*
 * Deletes a menu item from the target configuration's hierarchy inside an update scope. The item
 * id comes straight from the unit name when it carries one; otherwise it comes from a name lookup
 * in the source configuration. A name that resolves to nothing ends the command without deleting
 * anything or calling EndUpdate.
 */
using System;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;

namespace update.Configuration.UnitServices.Commands
{
    internal sealed class MenuItemDeleteCommand : IDeleteUnitCommand
    {
        private readonly IConfigurationSession _session;

        public MenuItemDeleteCommand(IConfigurationSession session)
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

        #region IDeleteUnitCommand Members

        public IUnitName UnitName { get; set; }

        public UnitLookupScope UnitLookupScope { get; set; }

        public long DeletedRecordId { get; set; }

        #endregion

        public void Execute()
        {
            DbAccessorContext context = new DbAccessorContext(_session);

            using (context.BeginUpdate())
            {
                // The cast requires the target to be the concrete Configuration type; any other
                // implementation throws InvalidCastException.
                Configuration configuration = (Configuration)context.TargetConfiguration;

                var menuItemDao = new MenuItemDao
                {
                    Connection = context.Connection
                };

                int unitId;
                IUnitUid unitUid = UnitName as IUnitUid;
                if (unitUid != null)
                {
                    unitId = unitUid.UnitId;
                }
                else
                {
                    string name = UnitName.UnitName;
                    var key = menuItemDao.NameToId(context.SourceConfiguration, name);
                    if (key == null)
                    {
                        return;
                    }
                    unitId = key.UnitId;
                }

                // The lookup used the source configuration, but the delete runs against the
                // target's hierarchy.
                menuItemDao.Delete(configuration.Hierarchy, unitId, null);
                context.EndUpdate(false);
            }
        }

        #endregion
    }
}
