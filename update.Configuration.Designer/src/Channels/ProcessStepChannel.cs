/*
 * Serves the designer's client calls for process steps: create or copy with the step's own action,
 * create from a legacy step while renaming the steps it dispatches to, delete with its owned
 * actions, update with item and action reconciliation inside a transaction, and read the actions
 * of many steps at once. A step holds one action of its own plus one per data-provider or
 * dispatcher item, so creating, copying, saving and deleting a step also create, copy, reconcile
 * or delete those actions through ActionDao. Update reuses ProcessChannel.SaveRequest for items
 * that carry actions.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.XPath;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Configuration.Extensions;
using update.Configuration.UnitServices;
using update.Web.Base.Contracts.Channels;
using Action = update.Configuration.Entities.Action;

namespace update.Configuration.Designer.Channels
{
	[ Channel ]
	[ DemandAccess( typeof( ProcessStep ) ) ]
	public class ProcessStepChannel : Channel
	{
		[ ChannelMethod ]
		[ DemandAccess( typeof( ProcessStep ), EntityAccessType.Create ) ]
		internal ProcessStep Create( ProcessStep entity, int copyFromId, Action action )
		{
			using( var connection = Database.OpenConnection() )
			{
				var dao = CreateDao< ProcessStepDao >( connection );

				// A name clash returns null rather than throwing.
				if( dao.ReadByName( entity, entity.Name ) != null )
					return null;

				var newActionId = -1;
				var actionDao = CreateDao< ActionDao >( connection );

				// An action sent by the caller is created first with the step's config, vertical
				// and owner type "process-step", and its id becomes the new step's ActionId.
				if( action != null )
				{
					action.ConfigId = entity.ConfigId;
					action.VerticalId = entity.VerticalId;
					action.OwnerType = "process-step";
					newActionId = actionDao.Create( action );
				}

				if( copyFromId > -1 )
				{
					// When copying without a new action, the source step's action is duplicated
					// only if its id is above 0; ids 0 and -1 leave the copy with ActionId -1.
					if( newActionId == -1 )
					{
						var sourceActionId = dao.ReadById( copyFromId ).ActionId;

						if( sourceActionId > 0 )
							newActionId = actionDao.Copy( sourceActionId, entity );
					}

					// The DAO copy receives a fresh ProcessStep whose Id names the source step and
					// whose Name, ConfigId, VerticalId and ActionId describe the copy; the result
					// replaces entity.
					var copyFromEntity = new ProcessStep { ActionId = newActionId };
					copyFromEntity.VerticalId = entity.VerticalId;
					copyFromEntity.ConfigId = entity.ConfigId;
					copyFromEntity.Name = entity.Name;
					copyFromEntity.Id = copyFromId;

					entity = copyFromEntity;
					entity = dao.Copy( entity );
				}
				else
				{
					// A blank step keeps only Name, ConfigId, VerticalId and the action id from
					// the request.
					entity = new ProcessStep { Name = entity.Name, ConfigId = entity.ConfigId, VerticalId = entity.VerticalId, ActionId = newActionId };
					entity = dao.Create( entity );
				}

				return entity;
			}
		}

		/// <summary>
		/// Create a process step from a legacy process or a legacy process step
		/// </summary>
		[ ChannelMethod ]
		[ DemandAccess( typeof( ProcessStep ), EntityAccessType.Create ) ]
		internal ProcessStep CreateFromLegacy( string name, string legacyName )
		{
			if( String.IsNullOrEmpty( name ) )
				throw new ArgumentNullException( "name", "Failed to create a new process because no name was specified." );

			if( String.IsNullOrEmpty( legacyName ) )
				throw new ArgumentNullException( "legacyName", "Failed to create a new process because no wizard was selected." );

			// The name may list several comma-separated names: the first names the step itself,
			// the rest name dispatched steps in dispatcher order. Only a comma after the first
			// character splits, and parts are not trimmed, so "Main, A" yields " A".
			var names = ( name.IndexOf( ',' ) > 0 ) ? name.Split( ',' ) : new string[] { name };

			var service = ( ProcessStepService ) Session.ConfigurationSession.GetUnitService< IProcessStepService >();
			var unnamedStep = service.GetUnit( legacyName );

			if( unnamedStep.Dispatchers != null )
			{
				var nameIndex = 1;

				foreach( var dispatcher in unnamedStep.Dispatchers )
				{
					// Only dispatchers whose StepName contains '@' are renamed, and the target
					// unit and the dispatcher reference get the same new name. With name "Main,A"
					// and dispatchers "x@1", "y", "z@2": "x@1" becomes "A", "y" is left alone, and
					// "z@2" becomes "z_2" because nameIndex 2 has run past the two names.
					if( dispatcher.StepName.IndexOf( '@' ) >= 0 )
					{
						var createdStep = service.GetUnit( dispatcher.StepName );
						var createdStepName = ( nameIndex >= names.Length ) ? dispatcher.StepName.Replace( '@', '_' ) : names[ nameIndex ];
						dispatcher.StepName = createdStepName;
						createdStep.Name = createdStepName;
						nameIndex++;
						service.UpdateUnit( createdStep );
					}
				}
			}

			// The main step is saved last, which also stores the renamed dispatcher references it
			// holds.
			unnamedStep.Name = names[ 0 ];
			service.UpdateUnit( unnamedStep );

			using( var connection = Database.OpenConnection() )
			{
				// The result is read by the unit's id through the DAO, so it reflects the updated
				// name.
				return CreateDao< ProcessStepDao >( connection ).ReadById( unnamedStep.UnitId );
			}
		}

		[ ChannelMethod ]
		[ DemandAccess( typeof( ProcessStep ), EntityAccessType.Delete ) ]
		internal ProcessStep Delete( int id, string name )
		{
			using( var connection = Database.OpenConnection() )
			{
				var dao = CreateDao< ProcessStepDao >( connection );
				var actionDao = CreateDao< ActionDao >( connection );

				var entity = dao.ReadById( id );
				// The step's own action and each item's action are deleted before the step row; if
				// ReadById returns null, the ActionId access throws.
				actionDao.Delete( entity.ActionId );

				if( entity.Items != null )
				{
					foreach( var item in entity.Items )
						actionDao.Delete( item.ActionId );
				}

				dao.Delete( id );

				return dao.ReadNextParent( Session.ConfigurationHierarchy, name );
			}
		}

		[ ChannelMethod ]
		[ DemandAccess( typeof( ProcessStep ), EntityAccessType.Update ) ]
		internal ProcessStep Update( ProcessStep entity, Action action, ProcessChannel.SaveRequest[] itemsWithActions, ProcessStepItem[] items, UnitHistoryInfo historyInfo = null )
		{
			// When GetAlreadyUpdatedEntity returns an entity, it is handed back and nothing is
			// written.
			ProcessStep processStep = GetAlreadyUpdatedEntity< ProcessStep >( entity, "ProcessStep" );
			if ( processStep != null )
				return processStep;

			using( var connection = Database.OpenConnection() )
			{
				// The reconciliation, item rebuild, action writes and step update all run before
				// Commit; an exception before that point leaves the transaction uncommitted when
				// it is disposed.
				using( var transaction = connection.BeginTransaction() )
				{
					var actionDao = CreateDao< ActionDao >( connection );
					var dao = CreateDao< ProcessStepDao >( connection );
					var freshEntity = dao.ReadById( entity.Id );

					if( freshEntity.Items != null )
					{
						foreach( var item in freshEntity.Items )
						{
							if( item.Id != -1 || !String.IsNullOrEmpty( item.ItemType ) )
							{
								// Unlike ProcessChannel.Save, dispatcher items are purged too: a
								// stored data-provider or dispatcher item's action is deleted when
								// no incoming request carries an action with the same id.
								if( item.ItemType == "data-provider" ||item.ItemType == "dispatcher" )
								{
									var filterItem = item;

									if( !itemsWithActions.Any( iwa => iwa.Action != null && iwa.Action.Id == filterItem.ActionId ) )
										actionDao.Delete( item.ActionId );
								}
							}
						}
					}

					entity.Items = EntityCollection.Create< ProcessStepItem >();

					foreach( var item in itemsWithActions )
					{
						// Each request becomes a step item that also copies Expression,
						// ExpressionType, StepName and DataProvider; its action gets the step's
						// VerticalId and an owner type mapped from the item type before
						// CreateOrUpdateOrDelete returns the id to store.
						var newProcessItem = new ProcessStepItem { Flags = item.Flags, ItemType = item.ItemType, Name = item.Name, Nr = item.Nr, StepId = entity.Id, Expression = item.Expression, ExpressionType = item.ExpressionType, StepName = item.StepName, DataProvider = item.DataProvider };
						var itemAction = item.Action;
						var actionId = -1;

						if( itemAction != null )
						{
							itemAction.VerticalId = entity.VerticalId;
							itemAction.OwnerType = ProcessStep.ItemTypeToActionOwnerType( newProcessItem.ItemType );
							actionId = itemAction.Id;
						}

						newProcessItem.ActionId = actionDao.CreateOrUpdateOrDelete( actionId, itemAction );

						entity.Items.Add( newProcessItem );
					}

					// Plain items are appended after the action items with ExpressionType forced
					// to "text/javascript"; unlike ProcessChannel.Save, a null items array throws
					// here.
					foreach( var item in items )
					{
						item.ExpressionType = "text/javascript";
						entity.Items.Add( item );
					}

					if( action != null )
						action.OwnerType = "process-step";

					// The step's own action is reconciled from its current ActionId, and the
					// returned id is stored on the step before it is updated.
					entity.ActionId = actionDao.CreateOrUpdateOrDelete( entity.ActionId, action );
					entity = dao.Update( entity, historyInfo );

					transaction.Commit();

					// LastModifyTime is read after Commit so the returned entity carries the
					// timestamp of this save.
					entity.LastModifyTime = GetLastModifyTime( entity.Id, "ProcessStep" );
					return entity;
				}
			}
		}

		[ ChannelMethod ]
		internal System.Collections.Generic.Dictionary< string, Action > ReadStepActions( int[] stepIds )
		{
			// A null id list is treated as empty, giving an empty dictionary.
			if( stepIds == null )
				stepIds = new int[ 0 ];

			var actions = new System.Collections.Generic.Dictionary< string, Action >();

			using( var connection = Database.OpenConnection() )
			{
				var dao = CreateDao< ProcessStepDao >( connection );
				var actionDao = CreateDao< ActionDao >( connection );
				// This single default action with id -1 and an empty argument list is shared by
				// every step whose ActionId is -1 or whose action reads as null, so those entries
				// point to the same object.
				var defaultAction = new Action { Id = -1, ConfigId = Session.ConfigId, VerticalId = Session.VerticalId, TemplateName = string.Empty, Flags = 0, Arguments = EntityCollection.Create< ActionArgument >() };

				foreach( var id in stepIds )
				{
					var entity = dao.ReadById( id );

					if( entity != null )
					{
						var action = entity.ActionId == -1 ? defaultAction : ( actionDao.ReadById( entity.ActionId ) ?? defaultAction );

						if( action.Arguments == null )
							action.Arguments = EntityCollection.Create< ActionArgument >();

						// Results are keyed by step name; ids that read no step are skipped, and
						// when two steps share a name the first one read wins.
						if( !actions.ContainsKey( entity.Name ) )
							actions.Add( entity.Name, action );
					}
				}
			}

			return actions;
		}
	}
}
