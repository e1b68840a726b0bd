/*
 * Exposes ProcessAsk entities to the designer client: reads by id, by name within the session's
 * configuration hierarchy and by item type, plus create, copy, delete and save. Each method opens
 * its own connection, creates a ProcessAskDao on it and returns the entities directly rather than
 * writing them to a channel writer. Save can also create or update the Action record behind each
 * option and relink the option to it before the ProcessAsk itself is updated.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Web.Base.Contracts.Channels;
using update.Configuration.Dao;
using ProcessAsk = update.Configuration.Entities.ProcessAsk;
using ProcessAskItemType = update.Configuration.Entities.ProcessAskItemType;
using ProcessAskItem = update.Configuration.Entities.ProcessAskItem;

namespace update.Configuration.Designer.Channels
{
    [Channel]
    [DemandAccess(typeof(ProcessAsk))]
    internal class ProcessAskChannel : Channel
    {
        [ChannelMethod]
        internal ProcessAsk ReadById(int id)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                ProcessAskDao dao = CreateDao<ProcessAskDao>(connection);
                return dao.ReadById(id);
            }
        }

        [ChannelMethod]
        internal ProcessAsk ReadByName(string name)
        {
            IDesignerSession session = Session;

            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                ProcessAskDao dao = CreateDao<ProcessAskDao>(connection);

                return dao.ReadByName(session.ConfigurationHierarchy, name);
            }
        }

        [ChannelMethod]
        internal IEntityCollection<ProcessAskItemType> ReadTypes()
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                ProcessAskDao dao = CreateDao<ProcessAskDao>(connection);

                return dao.FindTypes();
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(ProcessAsk), EntityAccessType.Create)]
        internal ProcessAsk Create(ProcessAsk entity)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                ProcessAskDao dao = CreateDao<ProcessAskDao>(connection);

                return dao.Create(entity, entity.Name);
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(ProcessAsk), EntityAccessType.Create)]
        internal ProcessAsk Copy(int sourceId, ProcessAsk target)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                ProcessAskDao dao = CreateDao<ProcessAskDao>(connection);

                return dao.Copy(target, sourceId, target.Name);
            }
        }

        /// <summary>
        /// Returns null when the DAO's Delete returns null. Otherwise it returns the next parent
        /// entity with the deleted one's name in the session's configuration hierarchy.
        /// </summary>
        [ChannelMethod]
        [DemandAccess(typeof(ProcessAsk), EntityAccessType.Delete)]
        internal ProcessAsk Delete(int id)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                ProcessAskDao dao = CreateDao<ProcessAskDao>(connection);

                ProcessAsk entity = dao.Delete(id);

                return (entity == null) ? null : dao.ReadNextParent(Session.ConfigurationHierarchy, entity.Name);
            }
        }

        [ChannelAttribute]
        internal class SaveRequest
        {
        }

        /// <summary>
        /// Each action is paired with an OptionIndex, which indexes entity.Items.
        /// </summary>
        public class SaveOptions
        {
            public SaveAction[] Actions { get; set; }
        }

        public class SaveAction
        {
            public int OptionIndex { get; set; }

            public Entities.Action Action { get; set; }
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "request", Justification = "Please use, remove or write some documentation for internal class SaveRequest")]
        [ChannelMethod]
        [DemandAccess(typeof(ProcessAsk), EntityAccessType.Modify)]
        internal ProcessAsk Save(ProcessAsk entity, SaveOptions options, UnitHistoryInfo historyInfo = null)
        {
            // When GetAlreadyUpdatedEntity yields an entity, that entity is returned as is and
            // nothing is written.
            ProcessAsk result = GetAlreadyUpdatedEntity<ProcessAsk>(entity, "ProcessAsk");

            if (result != null)
            {
                return result;
            }

            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                if (options != null && options.Actions != null && options.Actions.Length > 0)
                {
                    ActionDao dao = CreateDao<ActionDao>(connection);

                    foreach (var saveOption in options.Actions)
                    {
                        Entities.Action action = saveOption.Action;
                        // Every action saved through this path gets its OwnerType set to
                        // "wizard-continue" before it is created or updated.
                        action.OwnerType = "wizard-continue";

                        // A negative id marks a new action, and the id assigned by Create is
                        // stored back on it. Zero and positive ids are updated.
                        if (action.Id < 0)
                        {
                            action.Id = dao.Create(action);
                        }
                        else
                        {
                            dao.Update(action);
                        }

                        // OptionIndex must be a valid index into entity.Items.
                        ProcessAskItem option = entity.Items[saveOption.OptionIndex];

                        // The action the option pointed to before is deleted, then the option
                        // points to this one. When the same action id is saved again, nothing is
                        // deleted.
                        if (option.ActionId > 0 && option.ActionId != action.Id)
                        {
                            dao.Delete(option.ActionId);
                        }

                        option.ActionId = action.Id;
                    }
                }

                // The ProcessAsk is updated after the actions, so its items are saved with the
                // relinked ActionIds. It is then read back and given its last modify time before
                // being returned.
                ProcessAskDao processAskDao = CreateDao<ProcessAskDao>(connection);
                processAskDao.Update(entity, historyInfo);
                ProcessAsk updatedEntity = processAskDao.ReadById(entity.Id);
                updatedEntity.LastModifyTime = GetLastModifyTime(entity.Id, "ProcessAsk");
                return updatedEntity;
            }
        }
    }
}
