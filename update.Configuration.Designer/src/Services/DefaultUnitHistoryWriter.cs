/*
 * Records one history row per call. It stamps the row with the current UTC time, the operation
 * name and, when a principal provider is found, the caller's identity name, then copies
 * identifying fields from the target and the optional source entity and inserts the row through a
 * UnitHistoryItemDao bound to the caller's connection.
 */
using System;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Services;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Configuration.Designer.Services
{
    [Export(typeof(IUnitHistoryWriter))]
    internal sealed class DefaultUnitHistoryWriter : IUnitHistoryWriter
    {
        #region IUnitHistoryWriter Members

        public void Write(IDatabaseConnection connection, String operation, IEntity targetEntity, IEntity sourceEntity, UnitHistoryInfo info)
        {
            // set user
            string user = null;
            // When no principal provider is registered, User stays null and the row is still
            // written.
            var principalProvider = ServiceManager.BestLocator.TryGet<IPrincipalProvider>();
            if (principalProvider != null)
                user = principalProvider.Principal.Identity.Name;

            // set info
            var unitType = targetEntity.ToUnitType();
            UnitHistoryItem historyItem = new UnitHistoryItem
            {
                UnitType = unitType.ToString(), Operation = operation, Time = DateTime.UtcNow, User = user
            };
            // Without info, Text is left unset.
            if (info != null)
                historyItem.Text = info.Text;

            // set target entity
            if (targetEntity != null)
            {
                historyItem.VerticalId = targetEntity.VerticalId;
                historyItem.ConfigId = targetEntity.ConfigId;
                historyItem.Name = targetEntity.Name;
                historyItem.SubName = targetEntity.SubName;
                historyItem.UnitId = targetEntity.Id;
            }

            // set source entity
            if (sourceEntity != null)
            {
                // The From fields stay unset when no source entity is given, so such rows carry
                // only target data.
                historyItem.FromVerticalId = sourceEntity.VerticalId;
                historyItem.FromConfigId = sourceEntity.ConfigId;
                historyItem.FromUnitId = sourceEntity.Id;
                historyItem.FromName = sourceEntity.Name;
                historyItem.FromSubName = sourceEntity.SubName;
            }

            // save
            var dao = new UnitHistoryItemDao { Connection = connection };
            // The insert reuses the connection passed in rather than opening its own.
            dao.Create(historyItem);
        }

        #endregion
    }
}
