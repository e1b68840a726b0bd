/*
 * Serves the designer's client calls for processes: create or copy, create from a legacy process,
 * delete together with the actions its items own, save with item and action reconciliation, and
 * build graphs of a process or a process step. Database work goes through ProcessDao and ActionDao
 * on a per-call connection, while the legacy and graph paths use unit services from the
 * configuration session. SaveRequest carries one item plus its optional action from the client and
 * is also used by ProcessStepChannel.Update.
 */
using System;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Configuration.Extensions;
using update.Configuration.UnitServices;
using update.Lib.Contracts.Graphs;
using update.Web.Base.Contracts.Channels;
using Action = update.Configuration.Entities.Action;

namespace update.Configuration.Designer.Channels
{
	[ Channel ]
	[ DemandAccess( typeof( Process ) ) ]
	public class ProcessChannel : Channel
	{
		/// <summary>
		/// Save here reads only Action, Flags, ItemType, Name and Nr; Expression, ExpressionType,
		/// StepName and DataProvider are read by ProcessStepChannel.Update.
		/// </summary>
		internal class SaveRequest
		{
			public Action Action { get; set; }
			public int Flags { get; set; }
			public string ItemType { get; set; }
			public string Name { get; set; }
			public int Nr { get; set; }
			public int ProcessId { get; set; }
			public string DataProvider { get; set; }
			public string Expression { get; set; }
			public string ExpressionType { get; set; }
			public string StepName { get; set; }
		}

		[ ChannelMethod ]
		[ DemandAccess( typeof( Process ), EntityAccessType.Create ) ]
		internal Process Create( Process entity, int copyFromId )
		{
			using( var connection = Database.OpenConnection() )
			{
				var dao = CreateDao< ProcessDao >( connection );

				// A name clash returns null rather than throwing.
				if( dao.ReadByName( entity, entity.Name ) != null )
					return null;

				// A copy source of -1 or lower builds a new Process from only Name, ConfigId and
				// VerticalId with Flags 0, dropping any other fields the caller set; otherwise the
				// DAO copies process copyFromId under the new name.
				entity = copyFromId <= -1 ? dao.Create( new Process { Name = entity.Name, ConfigId = entity.ConfigId, VerticalId = entity.VerticalId, Flags = 0 } ) :
					dao.Copy( entity, copyFromId, entity.Name );

				return entity;
			}
		}

		/// <summary>
		/// Create a new process from a legacy process
		/// </summary>
		[ ChannelMethod ]
		[ DemandAccess( typeof( Process ), EntityAccessType.Create ) ]
		internal Process CreateFromLegacy( string name, string legacyName )
		{
			using( var connection = Database.OpenConnection() )
			{
				if( String.IsNullOrEmpty( name ) )
					throw new ArgumentNullException( "name", "Failed to create a new process because no name was specified." );

				if( String.IsNullOrEmpty( legacyName ) )
					throw new ArgumentNullException( "legacyName", "Failed to create a new process because no wizard was selected." );

				// GetProcessFromLegacy is called on the concrete ProcessService, so this cast
				// throws InvalidCastException if the session returns another IProcessService
				// implementation.
				var service = ( ProcessService ) Session.ConfigurationSession.GetUnitService< IProcessService >();
				var process = service.GetProcessFromLegacy( legacyName, Contracts.UnitLookupScope.ConfigurationHierarchy );

				if( process == null )
					throw new InvalidOperationException( string.Format( CultureInfo.InvariantCulture, "A legacy process with the name {0} doesn't exist in the current configuration hierarchy", legacyName ) );

				// The legacy process is renamed and stored through the unit service, then read
				// back through ProcessDao by its new name within this.Configuration so the caller
				// gets the DAO's entity.
				process.Name = name;
				service.UpdateUnit( process );

				return CreateDao< ProcessDao >( connection ).ReadByName( this.Configuration, name );
			}
		}

		[ ChannelMethod ]
		[ DemandAccess( typeof( Process ), EntityAccessType.Delete ) ]
		internal Process Delete( int id )
		{
			using( var connection = Database.OpenConnection() )
			{
				var dao = CreateDao< ProcessDao >( connection );
				var entity = dao.ReadById( id );

				// Each item's action is deleted before the process row itself; if ReadById returns
				// null, the Items access throws.
				if( entity.Items != null )
				{
					var actionDao = CreateDao< ActionDao >( connection );

					foreach( var item in entity.Items )
						actionDao.Delete( item.ActionId );
				}

				dao.Delete( id );

				// The deleted entity's name is used to fetch the ReadNextParent result from the
				// session's hierarchy.
				return dao.ReadNextParent( Session.ConfigurationHierarchy, entity.Name );
			}
		}

		[ ChannelMethod ]
		[ DemandAccess( typeof( Process ), EntityAccessType.Update ) ]
		internal Process Save( Process process, SaveRequest[] dataProviders, ProcessItem[] items, UnitHistoryInfo historyInfo = null )
		{
			Process lastProcess = GetAlreadyUpdatedEntity< Process >( process, "Process" );
			if ( lastProcess == null )
			{
				using( var connection = Database.OpenConnection() )
				{
					var dao = CreateDao< ProcessDao >( connection );
					var actionDao = CreateDao< ActionDao >( connection ); // purge stale data provider items and data provider actions
					var freshEntity = dao.ReadById( process.Id );

					if( freshEntity.Items != null )
					{
						foreach( var item in freshEntity.Items )
						{
							// Only items with Id -1 and an empty ItemType are skipped. A
							// data-provider item's action is deleted when no incoming request
							// carries an action with that id: a stored item with ActionId 12 keeps
							// its action if some request's Action.Id is 12, and loses it if the
							// requests carry only 15.
							if( item.Id != -1 || !String.IsNullOrEmpty( item.ItemType ) )
							{
								if( item.ItemType == "data-provider" )
								{
									var filterItem = item;

									if( !dataProviders.Any( dp => dp.Action != null && dp.Action.Id == filterItem.ActionId ) )
										actionDao.Delete( item.ActionId );
								}
							}
						}
					}

					// Items are rebuilt from scratch: first one per data-provider request, in
					// array order, then the plain items unchanged.
					process.Items = EntityCollection.Create< ProcessItem >();

					foreach( var item in dataProviders )
					{
						var newProcessItem = new ProcessItem { Flags = item.Flags, ItemType = item.ItemType, Name = item.Name, Nr = item.Nr, ProcessId = process.Id };
						var action = item.Action;
						var actionId = -1;

						// A present action takes the process's VerticalId and an OwnerType derived
						// from the item type; without one, -1 and null go to
						// CreateOrUpdateOrDelete, and whatever id it returns is stored on the
						// item.
						if( action != null )
						{
							action.VerticalId = process.VerticalId;
							action.OwnerType = Process.ItemTypeToActionOwnerType( newProcessItem.ItemType );
							actionId = action.Id;
						}

						newProcessItem.ActionId = actionDao.CreateOrUpdateOrDelete( actionId, action );

						process.Items.Add( newProcessItem );
					}


					// items may be null, but dataProviders may not, since the loop above iterates
					// it directly.
					if ( items != null )
					{
						foreach( var item in items )
						{
							process.Items.Add( item );
						}
					}

					dao.Update(process, historyInfo);

					// The process is read back after Update so the caller receives the stored
					// state rather than the request object.
					return dao.ReadById( process.Id );
				}
			}

			return lastProcess;
		}

		[ ChannelMethod ]
		public Graph GetProcessGraph( string processName )
		{
			// Both graph methods return null when the unit service finds no unit with that name.
			var service = ConfigurationSession.GetUnitService< IProcessService >();
			var unit = service.GetUnit( processName );

			if( unit != null )
				return service.BuildGraph( unit );

			return null;
		}

		[ ChannelMethod ]
		public Graph GetProcessStepGraph( string stepName )
		{
			var service = ConfigurationSession.GetUnitService< IProcessStepService >();
			var unit = service.GetUnit( stepName );

			if( unit != null )
				return service.BuildGraph( unit );

			return null;
		}
	}
}
