/*
 * Handles designer calls that copy, create, delete and save buttons, each on its own connection,
 * with ActionDao sharing that connection when a button's action is involved. Copy and Create check
 * the name first and return the existing button or null instead of writing a duplicate. Save runs
 * the button update and any action change in one transaction.
 */
using System;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Lib;
using update.Web.Base.Contracts.Channels;
using update.Lib.Extensions;
using update.Configuration.Contracts.Services;
using update.Configuration.Contracts;
using Button = update.Configuration.Entities.Button;

namespace update.Configuration.Designer.Channels
{
    [Channel]
    [DemandAccess(typeof(Button))]
    public class ButtonChannel : Channel
    {
        [ChannelMethod]
        [DemandAccess(typeof(Button), EntityAccessType.Write)]
        internal Button Copy(Button target, int copyFromId)
        {
            using(var connection = Database.OpenConnection())
            {
                var dao = CreateDao<ButtonDao>(connection);
                var originalButton = dao.ReadById(copyFromId);

                if (originalButton == null)
                    throw new InvalidOperationException("Failed to copy button! The source does not exist.");

                // An empty target name inherits the source's name, and the duplicate check below
                // then uses it.
                if (string.IsNullOrEmpty(target.Name))
                    target.Name = originalButton.Name;

                var existingButton = dao.ReadByName(target, target.Name);
                // An existing button with that name is returned, and nothing is copied.
                if (existingButton != null)
                    return existingButton;

                // Stays -1 when the source has no action (ActionId 0 or less); otherwise the
                // action is copied into the session's config and vertical first.
                int actionId = -1;
                if (originalButton.ActionId > 0)
                    actionId = CreateDao<ActionDao>(connection).Copy(originalButton.ActionId, new ConfigAndVerticalId { ConfigId = Session.ConfigId, VerticalId = Session.VerticalId });

                // The DAO gets the source id as Id, together with the target's scope, the name and
                // the new action id.
                return
                    dao.Copy(
                        new Button
                        {
                            ActionId = actionId,
                            Id = copyFromId,
                            ConfigId = target.ConfigId,
                            VerticalId = target.VerticalId,
                            Name = target.Name,
                        },
                        null);
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(Button), EntityAccessType.Write)]
        internal Button Create(Button button)
        {
            using (var connection = Database.OpenConnection())
            {
                var dao = CreateDao<ButtonDao>(connection);

                // A name clash returns null, unlike Copy, which returns the clashing button.
                if (dao.ReadByName(button, button.Name) != null)
                    return null;

                return dao.Create(button, null);
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(Button), EntityAccessType.Delete)]
        internal Button Delete(int id)
        {
            using (var connection = Database.OpenConnection())
            {
                var dao = CreateDao<ButtonDao>(connection);
                var button = dao.ReadById(id);
                // ReadNextParent runs before the delete, and its result is what the call returns.
                var result = dao.ReadNextParent(Session.ConfigurationHierarchy, button.Name);
                dao.Delete(id, null);
                return result;
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(Button), EntityAccessType.Modify)]
        internal Button Save(Button button, Entities.Action action, UnitHistoryInfo history)
        {
            // A button from GetAlreadyUpdatedEntity is returned without writing anything.
            var existingButton = GetAlreadyUpdatedEntity<Button>(button, "Button");
            if (existingButton != null)
                return existingButton;

            using (var connection = Database.OpenConnection())
            {
                using (var transaction = connection.BeginTransaction())
                {
                    var actionDao = CreateDao<ActionDao>(connection);
                    var buttonDao = CreateDao<ButtonDao>(connection);

                    // Cases: an action id but no action sent keeps the action; a sent action is
                    // written; otherwise the action is dropped.
                    if (button.ActionId > 0 && action == null)
                    {
                        button.MenuName = string.Empty;
                    }
                    else if (action != null)
                    {
                        button.MenuName = string.Empty;
                        action.VerticalId = button.VerticalId;
                        // The action id comes from the stored button, and CreateOrUpdateOrDelete's
                        // return value becomes the button's ActionId.
                        action.Id = buttonDao.GetActionId(button.Id);
                        action.OwnerType = "button";
                        button.ActionId = actionDao.CreateOrUpdateOrDelete(action.Id, action);
                    }
                    else
                    {
                        button.ActionId = -1;
                        buttonDao.DeleteAction(button.Id, null);
                    }

                    // If the transaction is disposed without reaching Commit, for example after an
                    // exception, both writes stay uncommitted.
                    buttonDao.Update(button, history);
                    transaction.Commit();
                }
                return button;
            }
        }
    }
}
