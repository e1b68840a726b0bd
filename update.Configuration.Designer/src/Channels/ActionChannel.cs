/*
 * Exposes action entities to the designer client through channel calls, each of which opens its
 * own database connection, hands the work to an ActionDao and disposes the connection when the
 * call returns. Reads fall back to a blank action in the session's scope, and writes are gated by
 * per-method access demands on top of the class-wide one.
 */
using System;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Web.Base.Contracts.Channels;
using update.Configuration.Contracts;
using ActionArgument = update.Configuration.Entities.ActionArgument;

namespace update.Configuration.Designer.Channels
{
    [Channel]
    [DemandAccess(typeof(Entities.Action))]
    public class ActionChannel : Channel
    {
        /// <summary>
        /// Builds the placeholder returned when no stored action matches. Id -1 is the same value
        /// Copy treats as nothing to copy, and config and vertical come from the current session.
        /// </summary>
        private Entities.Action EmptyAction()
        {
            return new Entities.Action
            {
                Id = -1,
                ConfigId = Session.ConfigId,
                VerticalId = Session.VerticalId,
                TemplateName = string.Empty,
                Flags = 0,
                Arguments = EntityCollection.Create<ActionArgument>()
            };
        }

        [ChannelMethod]
        internal Entities.Action ReadById(int id)
        {
            // A missing action yields the placeholder rather than null, so callers always receive
            // an object.
            using (var connection = Database.OpenConnection())
                return CreateDao<ActionDao>(connection).ReadById(id) ?? EmptyAction();
        }

        [ChannelMethod]
        [DemandAccess(typeof(Entities.Action), EntityAccessType.Write)]
        internal int Copy(int actionId)
        {
            // -1 is the placeholder id from EmptyAction, so copying it returns -1 without opening
            // a connection.
            if (actionId == -1)
                return -1;

            // The target scope passed to the copy is the session's config and vertical, not the
            // source action's.
            using (var connection = Database.OpenConnection())
                return CreateDao<ActionDao>(connection).Copy(actionId, new ConfigAndVerticalId { ConfigId = Session.ConfigId, VerticalId = Session.VerticalId });
        }

        [ChannelMethod]
        [DemandAccess(typeof(Entities.Action), EntityAccessType.Write)]
        internal int Create(Entities.Action action)
        {
            using (var connection = Database.OpenConnection())
                return CreateDao<ActionDao>(connection).Create(action);
        }

        [ChannelMethod]
        [DemandAccess(typeof(Entities.Action), EntityAccessType.Delete)]
        internal void Delete(int actionId)
        {
            using (var connection = Database.OpenConnection())
                CreateDao<ActionDao>(connection).Delete(actionId);
        }

        [ChannelMethod]
        [DemandAccess(typeof(Entities.Action), EntityAccessType.Modify)]
        internal void Update(Entities.Action action)
        {
            using (var connection = Database.OpenConnection())
                CreateDao<ActionDao>(connection).Update(action);
        }
    }
}
